// Stand-in for Unity In-App Purchasing's Product: only its definition's id. Nothing here completes a
// purchase; a Product is made only by a test's own call.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; }

        public ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }

        public Product(string id)
        {
            definition = new ProductDefinition(id);
        }
    }
}
