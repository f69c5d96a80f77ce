using UnityEngine;

public class InAppManager : MonoBehaviour
{
    private DataManager dataManager;
    private PlayerDataManager playerDataManager;
    public SocialManager socialManager;

    public GameObject waitingForBuyingToBeComplete;
    public GameObject waitingForRestoreToBeComplete;

    public string androidSKU;
    public string iosSKU;
    void Awake()
    {
        waitingForBuyingToBeComplete.SetActive(false);
        waitingForRestoreToBeComplete.SetActive(false);

        dataManager = DataManager.GetInstance();
        playerDataManager = PlayerDataManager.GetInstance();

        string[] androidSKUs = { androidSKU };
        string[] iosSKUs = { iosSKU };

        IAP.init(dataManager.googlePublicKey);

        IAP.requestProductData(iosSKUs, androidSKUs, productList =>
        {
            Debug.Log("Product list received");
            Prime31.Utils.logObject(productList);
        });
    }

    private void Buy()
    {
        waitingForBuyingToBeComplete.SetActive(true);

        var productId = string.Empty;
        #if UNITY_ANDROID
        productId = androidSKU;
        #elif UNITY_IPHONE
        productId = iosSKU;
        #endif

        IAP.purchaseNonconsumableProduct(productId, didSucceed =>
        {
            if (didSucceed)
            {
                Debug.Log("purchasing product " + productId + " result: " + didSucceed);

                socialManager.OnSucceedRemoveAds();
                playerDataManager.UpdateAchievements(AchievementType.REMOVE_ADS, 1);
            }
            else
            {
                Debug.Log("purchase error: ");
            }
            waitingForBuyingToBeComplete.SetActive(false);
        });
    }

    public void OnBuyremoveAds()
    {
        Buy();

    }


    public void OnRestoreInApps()
    {

    }










}
