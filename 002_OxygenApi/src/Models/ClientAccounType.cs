namespace OxygenApi.Models
{
    //Tipo de cuenta de instagram del cliente
    public class ClientAccounType
    {
    }
}
