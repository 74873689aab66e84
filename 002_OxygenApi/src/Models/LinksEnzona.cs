/*
 * Empty class, the element type of the payment model's links.
 */
namespace OxygenApi.Models
{
    public class LinksEnzona
    {
    }
}
