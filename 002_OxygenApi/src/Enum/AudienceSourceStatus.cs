/*
 * Processing states of an audience source; NoProcesado is 0, so an unassigned field of this type
 * reads as NoProcesado.
 */
namespace OxygenApi.Enum
{
    public enum AudienceSourceStatus
    {
        Analizado = 1,
        Procesando = 2,
        NoProcesado = 0
    }
}
