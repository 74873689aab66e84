/*
 * Outcomes of a login attempt; values are implicit and start at 0, so Success is the default and
 * reordering members changes every stored number.
 */
using System;

namespace OxygenApi.Models
{
    public enum InstaLoginResult
    {
        Success,
        BadPassword,
        InvalidUser,
        TwoFactorRequired,
        Exception,
        ChallengeRequired,
        LimitError,
        InactiveUser,
        CheckpointLoggedOut,
        UnusablePassword,
    }
}
