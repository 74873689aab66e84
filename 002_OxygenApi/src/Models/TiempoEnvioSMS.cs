/*
 * SMS timing limits, injected into AudienceSourceController as IOptions and handed on to
 * InstaApiController; all values are strings.
 */
namespace OxygenApi.Models
{
    public class TiempoEnvioSMS : ITiempoEnvioSMS
    {
        public string tiempo_entre_sms { get; set; }

        public string cantidad_sms_porhora { get; set; }

        public string cantidad_smsm_dia { get; set; }
    }
}
