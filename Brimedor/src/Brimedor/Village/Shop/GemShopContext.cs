/*
 * Holds a minimum value passed as context to the gem shop.
 */
namespace Brimedor.Village.Shop {
    public class GemShopContext {
        public int MinimumValue { get; set; }
    }
}
