/*
 * Wraps Unity IAP for one non-consumable product, premium_user. The object persists across scene
 * loads, registers the product in Start, and passes itself to UnityPurchasing as the store
 * listener. On initialization it keeps the controller and extensions and copies the product's
 * receipt status into the profile's premium flag. OnPurchaseClicked remembers the requested
 * product; when ProcessPurchase later arrives for that same id, OnPurchaseSuccess subscribers
 * receive it. Every purchase is reported to the store as Complete.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class InAppPurchase : MonoBehaviour, IStoreListener {

    IStoreController controller;
    IExtensionProvider extensions;


    ConfigurationBuilder builder;

    InAppProduct inAppProduct;

    private static InAppPurchase _instance;
    public static InAppPurchase Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InAppPurchase>();
            }
            return _instance;
        }
    }


    public static event Action<InAppProduct> OnPurchaseSuccess;
	
    /// <summary>
    /// The first instance becomes the singleton, and any later copy destroys its game object.
    /// </summary>
    void Awake()
    {
        if (!_instance)
        {
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }

        
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        Init();
    }


    void Init()
    {
        
         builder= ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

         builder.AddProduct("premium_user", ProductType.NonConsumable);
         UnityPurchasing.Initialize(this, builder);

    }


    public void OnInitialized(IStoreController controller,IExtensionProvider extensions)
    {

        this.controller = controller;
        this.extensions = extensions;

        // For a non-consumable, hasReceipt marks an earlier purchase, so the premium flag is reset
        // from store data each time the store initializes.
        PlayerData.Instance.playerProfile.isPremiumMember = controller.products.WithID("premium_user").hasReceipt;

    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {

    }


	public void OnPurchaseClicked(InAppProduct inAppProduct){
        this.inAppProduct = inAppProduct;
		try{
			// A purchase is attempted only after OnInitialized has set both controller and
			// extensions, and only for a product the store lists as purchasable.
			if(IsInitialized())
			{
				Product product = controller.products.WithID(inAppProduct.itemId);
				if(product != null && product.availableToPurchase)
				{
					controller.InitiatePurchase(product);
				}
				else
				{
					
				}
			}
			else
			{
				
			}
			
		}catch(Exception e){
			Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
		}
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The id must match the last requested product exactly, by ordinal comparison. Any other
        // product is completed without raising the event.
        if ((inAppProduct.itemId != null) && (string.Equals(args.purchasedProduct.definition.id, inAppProduct.itemId, StringComparison.Ordinal)))
        {
            if( OnPurchaseSuccess!=null)
                OnPurchaseSuccess(inAppProduct);
        }
        else
        {

        }

        return PurchaseProcessingResult.Complete;
    }

   

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        if (failureReason == PurchaseFailureReason.PurchasingUnavailable)
        {
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            return;
        }

        // Restore is requested only on iOS and macOS players, and its result is not used.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.OSXPlayer)
        {
            IAppleExtensions apple = extensions.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {

            });
        }
        else
        {
        }

    }

    bool IsInitialized()
    {
        return controller != null && extensions != null;
    }
}
