/*
 * Empty class, the type of the payment model's amount property.
 */
namespace OxygenApi.Models
{
    public class AmountEnzona
    {
    }
}
