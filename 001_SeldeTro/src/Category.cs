/*
 * Holds a category id and name in private fields without accessors.
 */
namespace SeldeTro
{
    public class Category
    {
        private int categoryId;
        private string categoryName;
    }
}
