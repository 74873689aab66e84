/*
 * Wraps an AudienceSourceStatus so it travels as one object.
 */
using OxygenApi.Enum;

namespace OxygenApi.Models
{
    public class mClientAudienceStatus
    {
        public AudienceSourceStatus status { get; set; }
    }
}
