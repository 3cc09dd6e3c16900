// Stand-in for Unity IAP's ProductCatalog, ProductCatalogItem and StoreID: reads Resources/IAPProductCatalog.json.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace UnityEngine.Purchasing {

	public class StoreID {
		public string store;
		public string id;

		public StoreID(string store, string id) {
			this.store = store;
			this.id = id;
		}
	}

	public class ProductCatalogItem {
		public string id;
		public ProductType type;
		internal List<StoreID> storeIDs = new List<StoreID>();
		internal string title = string.Empty;
		internal string description = string.Empty;
		internal decimal price;

		public ICollection<StoreID> allStoreIDs {
			get { return storeIDs; }
		}
	}

	// Format (Unity's catalogue, the fields used): {"products":[{"id":"...","type":0 or "Consumable",
	// "storeIDs":[{"store":"AppleAppStore","id":"..."}],"defaultDescription":{"title":"...","description":"..."},
	// "googlePrice":{"num":0.99}}]}; storeIDs, defaultDescription and googlePrice may be left out.
	public class ProductCatalog {
		private List<ProductCatalogItem> products = new List<ProductCatalogItem>();

		public ICollection<ProductCatalogItem> allProducts {
			get { return products; }
		}

		public static ProductCatalog LoadDefaultCatalog() {
			ProductCatalog catalog = new ProductCatalog();
			TextAsset asset = Resources.Load("IAPProductCatalog") as TextAsset;
			if (asset == null || string.IsNullOrEmpty(asset.text)) {
				Debug.Log("ProductCatalog: no IAPProductCatalog resource, empty catalogue");
				return catalog;
			}
			using (JsonDocument doc = JsonDocument.Parse(asset.text)) {
				JsonElement list;
				if (!doc.RootElement.TryGetProperty("products", out list)) {
					return catalog;
				}
				foreach (JsonElement p in list.EnumerateArray()) {
					catalog.products.Add(ParseItem(p));
				}
			}
			return catalog;
		}

		private static ProductCatalogItem ParseItem(JsonElement p) {
			ProductCatalogItem item = new ProductCatalogItem();
			item.id = p.GetProperty("id").GetString();
			JsonElement e;
			if (p.TryGetProperty("type", out e)) {
				item.type = e.ValueKind == JsonValueKind.Number ? (ProductType)e.GetInt32()
					: (ProductType)Enum.Parse(typeof(ProductType), e.GetString(), true);
			}
			if (p.TryGetProperty("storeIDs", out e)) {
				foreach (JsonElement s in e.EnumerateArray()) {
					item.storeIDs.Add(new StoreID(s.GetProperty("store").GetString(), s.GetProperty("id").GetString()));
				}
			}
			if (p.TryGetProperty("defaultDescription", out e)) {
				JsonElement text;
				if (e.TryGetProperty("title", out text)) {
					item.title = text.GetString();
				}
				if (e.TryGetProperty("description", out text)) {
					item.description = text.GetString();
				}
			}
			if (p.TryGetProperty("googlePrice", out e) && e.TryGetProperty("num", out e)) {
				item.price = e.GetDecimal();
			}
			return item;
		}
	}
}
