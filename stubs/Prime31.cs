// Stand-in for the Prime31 Google in-app billing plugin (namespace Prime31). No store is reached and it answers unpaid:
// a purchase fails unless its sku is in paidSkus, which only a test's own call fills, and the inventory lists only those skus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31 {
	public class GooglePurchase {
		public string productId;
		public override string ToString() { return productId; }
	}

	public class GoogleSkuInfo {
		public string productId;
		public override string ToString() { return productId; }
	}

	public static class GoogleIAB {
		public static readonly HashSet<string> paidSkus = new HashSet<string>();
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
#pragma warning disable CS0067 // the stand-in's inventory query does not fail
		public static event Action<string> queryInventoryFailedEvent;
#pragma warning restore CS0067

		public static void purchaseProduct(string sku) {
			Debug.Log("purchaseProduct: " + sku);
			if (paidSkus.Contains(sku)) purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
			else purchaseFailedEvent?.Invoke("unpaid: " + sku);
		}

		public static void queryInventory(string[] skus) {
			List<GooglePurchase> purchases = skus.Where(paidSkus.Contains).Select(sku => new GooglePurchase { productId = sku }).ToList();
			queryInventorySucceededEvent?.Invoke(purchases, skus.Select(sku => new GoogleSkuInfo { productId = sku }).ToList());
		}
	}

	public static class Utils {
		public static void logObject(object obj) { Debug.Log(obj is IEnumerable list ? string.Join(", ", list.Cast<object>()) : obj); }
	}
}
