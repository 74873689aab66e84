namespace OxygenApi.Models
{
    public class mMasSending : mLogin
    {
        //flag de activacion
        public int FLG_Act { get; set; }
    }
}
