/*
 * Three SMS sending settings, all held as strings, so any numeric use has to parse them first.
 */
namespace OxygenApi.Models
{
    public interface ITiempoEnvioSMS
    {
        string tiempo_entre_sms { get; set; }
        string cantidad_sms_porhora { get; set; }
        string cantidad_smsm_dia { get; set; }
    }
}
