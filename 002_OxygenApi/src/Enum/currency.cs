/*
 * Currency codes with implicit values 0 to 4 in declared order, so eur is the default.
 */
using OxygenApi.Models;
using System;

namespace OxygenApi.Enum
{
    public enum currency
    {
        eur,
        usd,
        lib,
        cuc,
        mn
    }
}
