/*
 * Registers one ad-free product with the Android in-app purchase client, subscribes static
 * handlers and connects. Connecting leads to OnBillingConnected, which on success requests product
 * details; OnRetrieveProductsFinised then checks the inventory through UpdateStoreData and sets
 * isInited. A successful purchase reaches OnProcessingPurchasedProduct, which stores the ad-free
 * flag in PlayerPrefs and in the static isAdFree. All state is static, so it is shared by every
 * instance.
 */
using UnityEngine;

public class GameBillingManager : MonoBehaviour {

    public const string SwagflipAdFree= "swagflipadfree";
    static bool _isInited = false;


    /// <summary>
    /// Static, so the guard in init holds across instances and repeated Start calls, and the
    /// product and handlers are registered once.
    /// </summary>
    static bool ListnersAdded = false;

    /// <summary>
    /// Set true by the stored PlayerPrefs flag, a successful purchase or an owned product in the
    /// inventory; nothing here sets it back to false.
    /// </summary>
    public static bool isAdFree = false;

    public UnityEngine.UI.Text labelBillConnect;

    void Start() {
        init();
        // Restores ad-free status from the saved flag without waiting for the billing connection
        // to answer.
        if (PlayerPrefs.GetInt("isAdFree", 0) == 1) isAdFree = true;
    }
    public static void init() {

        if (ListnersAdded)
        {
            return;
        }

        // The SKU is added before Connect, so it is already registered when product details are
        // requested after connecting.
        AndroidInAppPurchaseManager.Client.AddProduct(SwagflipAdFree);

        //Events
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

        //Connecting to Billing service
        AndroidInAppPurchaseManager.Client.Connect();

        // Set only after subscribing and connecting, so any later init call returns early and adds
        // no second set of handlers.
        ListnersAdded = true;



    }


    public void purchase() {

        AndroidInAppPurchaseManager.Client.Purchase(SwagflipAdFree);
    }

    public static void consume(string SKU) {
        AndroidInAppPurchaseManager.Client.Consume(SKU);
    }

    /// <summary>
    /// Becomes true only when product retrieval succeeds; a failed connect or retrieval leaves it
    /// false.
    /// </summary>
    public static bool isInited {
        get {

            return _isInited;
        }



    }

    //Private methods

    static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
        // Only the ad-free SKU is handled; any other SKU falls through and changes nothing.
        switch (purchase.SKU)
        {
            case SwagflipAdFree:
                // Saved so Start restores the flag on the next launch.
                PlayerPrefs.SetInt("isAdFree", 1);
                isAdFree = true;

                break;
        }


    }


    static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {

    }
    //Listeners

    static void OnProductPurchased(BillingResult result) {

        // A failed purchase leaves all state unchanged.
        if (result.IsSuccess)
        {
            OnProcessingPurchasedProduct(result.Purchase);
        }
        else
        {
        }


    }


    static void OnProductConsumed(BillingResult result) {
        if (result.IsSuccess)
        {
            OnProcessingConsumeProduct(result.Purchase);
        }
        else
        {
            AndroidMessage.Create("Product Cousume Failed", result.Response.ToString() + " " + result.Message);
        }

        Debug.Log("Cousume Responce: " + result.Response.ToString() + " " + result.Message);

    }

    static void OnBillingConnected(BillingResult result) {
        // The handler removes itself, so it runs once for each time it is subscribed.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

        if (result.IsSuccess)
        {

            //Store connection is Successful. Next we loading product and customer purchasing details

                AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
                // The answer arrives in OnRetrieveProductsFinised, which was subscribed just
                // before this request.
                AndroidInAppPurchaseManager.Client.RetrieveProducDetails();

        }


        Debug.Log("Connection Responce: " + result.Response.ToString() + " " + result.Message);
    }

    public void DisplayBilling(string result) {

    }




    static void OnRetrieveProductsFinised(BillingResult result) {

        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;


        if (result.IsSuccess) {
            UpdateStoreData();
            _isInited = true;
        } else {
        }




    }

    static void UpdateStoreData() {

        foreach(GoogleProductTemplate product in AndroidInAppPurchaseManager.Client.Inventory.Products) {
            Debug.Log("Loaded product: " + product.Title);
        }

        // A purchase the inventory already reports as owned sets the flag even when PlayerPrefs
        // does not have it.
        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(SwagflipAdFree)) {
            PlayerPrefs.SetInt("isAdFree", 1);
            isAdFree = true;
        } else {

        }


    }

}
