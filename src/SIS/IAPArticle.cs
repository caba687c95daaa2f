/*
 * Copies the id, title, description and price strings from a OnePF SkuDetails product into a plain
 * object in the constructor.
 */
using OnePF;
using UnityEngine;

namespace SIS
{
    public class IAPArticle {
        public string id;
        public string title;
        public string description;
        public string price;
        

        public IAPArticle(SkuDetails prod)
        {
            this.id = prod.Sku;
            this.title = prod.Title;
            this.description = prod.Description;
            this.price = prod.Price;
        }
    }
}
