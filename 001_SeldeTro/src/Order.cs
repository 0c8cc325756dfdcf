/*
 * Holds an order's id, product name and quantity in private fields.
 */
namespace SeldeTro
{
    public class Order
    {
        private int orderId;
        private string productName;
        private int quantity;
    }
}
