/*
 * Serves the plugin's custom purchase interface by forwarding each call, by Java method name, to a
 * wrapped Android object.
 */
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Android
{
    internal class CustomInAppPurchase : ICustomInAppPurchase
    {

        private AndroidJavaObject purchase;
       
        public CustomInAppPurchase(AndroidJavaObject purchase)
        {
            this.purchase = purchase;
        }

        public string ProductId
        {
            get
            {
                return purchase.Call<string>("getProductId");
            }
        }

        public void RecordResolution(PurchaseResolutionType resolution) {
            // Casts to int so the Java method receives the enum's underlying number, not a C#
            // type.
            purchase.Call("recordResolution", (int)resolution);
        }
    }
}
