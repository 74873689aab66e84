namespace OxygenApi.Models
{
    public class ChangeIndustriaModel
    {
        public string Email { get; set; }
        public string Industria { get; set; }
        public string SubIndustria { get; set; }
        //pais objetivo
        public string Pais { get; set; }

        //Codigo de audiencia: INDUSTRIA_SUBINDUSTRIA_PAIS
        public override string ToString()
        {
            return (Industria + "_" + SubIndustria + "_" + Pais).ToUpper();
        }
    }
}
