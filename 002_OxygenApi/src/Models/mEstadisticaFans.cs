/*
 * One fan's user name and profile picture, for statistics lists.
 */
namespace OxygenApi.Models
{
    public class mEstadisticaFans
    {
        public string Username { get; set; }
        public string Perfil_pictury { get; set; }
    }
}
