namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A callback into Unity load InAppPurchase requests.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product id representing the IAP class 
        /// to consume or grant.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }

        /// <summary>
        /// Finishes the Succesfull InAppPurchase and records this
        /// event within the user's Purchase history.
        /// </summary>
        /// <remarks>
        /// Calling this method unnecessarily could lead to your users
        /// being banned from purchasing any products in the app.
        /// Asynchronously consumption and granting of user entitlements
        /// within your app's UI thread is required before calling this
        /// method.
        /// </remarks>
        void FinishPurchase();
    }

    /// <summary>
    /// Purchase resolution types.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Purchase origniates from a source that does not conform
        /// to Purchase resolution types which are implemented by the
        /// developer.
        /// </summary>
        Failure,

        /// <summary>
        /// A Purchase resulted in a Successful end-user transaction.
        /// </summary>
        Success,

        /// <summary>
        /// A Purchase was cancelled by the end-user prior to completion.
        /// </summary>
        Cancelled,

        /// <summary>
        /// A Purchase request that originates from the Ad SDK that failed
        /// SDK level validation.
        /// </summary>
        InvalidProduct
    }

    /// <summary>
    /// Developer implemented callbacks in order to consume or grant
    /// an InAppPurchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product id representing an provide
        /// product id which is needed to determine whether purchase
        /// resolution is required.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }

        /// <summary>
        /// Record the outcome of a state of resolution responsible for the consumption 
        /// and granting of an end-user's entitlement.
        /// </summary>
        /// <remarks>
        /// Changes within the application state are expected to be aware of a transactions
        /// resolution type.
        /// </remarks>
        /// <param name="resolution">Resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    /// Developer implemented callbacks made to perform
    /// resolution for Purchases not covered by the <see cref="IDefaultInAppPurchaseProcessor"/>
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Indicates a custom purchase was attempted.
        /// </summary>
        /// <param name="purchase">Purchase.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    /// <summary>
    /// Developer implemented callbacks made to perform
    /// resolution for Purchases by the <see cref="IDefaultInAppPurchaseProcessor"/>.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Indicates a successfull purchase was made.
        /// </summary>
        /// <param name="result">Result.</param>
        /// <remarks>
        /// Success indicates the processor has confirmed validating for a purchase.
        /// Processing is not handled until this method is called.
        /// </remarks>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines whether the processor is valid purchase the specified SKU.
        /// </summary>
        /// <returns><c>true</c> if is valid purchase the specified SKU; otherwise, <c>false</c>.</returns>
        /// <param name="sku">Product identifier.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets a value which contains a public key required
        /// to verify in-app purchases on Google Android devices.
        /// </summary>
        /// <value>The android public key.</value>
        string AndroidPublicKey { get; }
    }
}
