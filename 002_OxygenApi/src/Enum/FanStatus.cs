/*
 * Fan availability; unavaiable is -1 and no member is 0, so a default value matches no named
 * member.
 */
namespace OxygenApi.Enum
{
    public enum FanStatus
    {
        free = 1,
        busy = 2,
        unavaiable = -1
    }
}
