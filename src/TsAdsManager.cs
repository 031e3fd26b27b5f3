using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Copies inspector IDs and enum names into statics, so the static ad methods can use them from any
/// scene.
/// </summary>
public class TsAdsManager : MonoBehaviour
{
    [Header("Google Ad Id's")]
    public string PSBannerID = string.Empty;
    [Space(8)]
    public string PSInterstitialID = string.Empty;
    [Space(8)]
    public string PSUnityID = string.Empty;
    [Space(20)]
    public string GooglePackage = string.Empty;
    [Header("Apple Ad Id's")]
    [Space(8)]
    public string APBannerID = string.Empty;
    [Space(8)]
    public string APInterstitialID = string.Empty;
    [Space(8)]
    public string APUnityID = string.Empty;
    [Space(8)]
    public string AppleURL = string.Empty;


    [Space(20)]
    public AMPosition BannerPosition;
    [Space(20)]
    public AccountName GameAccount;
    [Space(20)]
    public GameType GameGenre;
    public bool IOSBannerTest;

    private static string AMBannerLoc;
    private static string AMInterstitialLoc;
    private static string AndroidUnityIDLoc;
    private static string IOSUnityIDLoc;
    private static string AppleUrlLoc;
    private static string BannerPosLoc;
    private static string GooglePackageLoc;
    public string deviceTestID = "YOUR_TEST_DEVICE_ID";

    private static string AccountNameLoc;
    private static string GameGenreLoc;

    private static bool BannerTestLoc;

    public static bool FirstTimeFlag;
    // Use this for initialization
    void Start()
    {
        // FirstTimeFlag is static, so only the first instance's inspector values are kept for the
        // process. Later instances leave the statics and initialization alone.
        if (!FirstTimeFlag)
        {
            FirstTimeFlag = true;
            BannerPosLoc = BannerPosition.ToString();
            AccountNameLoc = GameAccount.ToString();
            GameGenreLoc = GameGenre.ToString();

            AMBannerLoc = PSBannerID;
            AMInterstitialLoc = PSInterstitialID;
            AndroidUnityIDLoc = PSUnityID;
            IOSUnityIDLoc = APUnityID;
            GooglePackageLoc = GooglePackage;
            InitializeAdmobBanner();
            InitializeAdmobInterstitial();
            InitializeUnityAds();
            InitializeChartboost();
        }
    }


    /// <summary>
    /// Runs analytics setup, then the same initializers Start calls.
    /// </summary>
    public static void initializeAllAds()
    {
        Analytics.init();

        InitializeAdmobBanner();
        InitializeAdmobInterstitial();
        InitializeUnityAds();
        InitializeChartboost();

    }




    /// <summary>
    /// The consent-free path swaps in the second variant of each initializer except Chartboost.
    /// </summary>
    public static void initializeAllAdsWithoutConsent()
    {

        InitializeAdmobBanner2();
        InitializeAdmobInterstitial2();
        InitializeUnityAds2();
        InitializeChartboost();
    }


    // Initialize Admob Banner
    public static void InitializeAdmobBanner()
    {
       



       


    }



    public static void InitializeAdmobBanner2()
    {



       
    }





    // Initialize admob Interstitial
    public static void InitializeAdmobInterstitial()
    {

    }


    public static void InitializeAdmobInterstitial2()
    {


       
    }

    // show the Admob Interstitial
    public static void ShowAdmobInterstitial()
    {
        
    }

    public static void VisibleAdmob()
    {
    }

    public static void HideAdmob()
    {
       
    }




    // Initialize UnityAds

    public static void InitializeUnityAds()
    {
        // Uses the ID captured in Start, so an instance must have started before this is called.
        string gameId = AndroidUnityIDLoc;
#if UNITY_IOS
        gameId = IOSUnityIDLoc;
#endif
        // A stored removeAds of 1 skips initialization. A missing key reads as 0, so ads
        // initialize by default. The second if is the body of the first.
        if(PlayerPrefs.GetInt(GameConstants.removeAds, 0) != 1)
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(gameId);
        }
    }


    public static void InitializeUnityAds2()
    {
        string gameId = AndroidUnityIDLoc;
#if UNITY_IOS
        gameId = IOSUnityIDLoc;
#endif
        if (PlayerPrefs.GetInt(GameConstants.removeAds, 0) != 1)
            if (Advertisement.isSupported)
            {
                // Sets the Unity Ads GDPR consent metadata to "false" ahead of Initialize.
                MetaData gdprMetaData = new MetaData("gdpr");
                gdprMetaData.Set("consent", "false");
                Advertisement.SetMetaData(gdprMetaData);

                Advertisement.Initialize(gameId);
            }
    }

    // show UnityAd
    public static void ShowUnityAd()
    {
        if (PlayerPrefs.GetInt(GameConstants.removeAds, 0) != 1)
        {
            // Falls back to the interstitial when no Unity ad is ready. With removeAds set,
            // neither is shown.
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            else
            {
                ShowAdmobInterstitial();
            }
        }
    }






    // initialize chartboost
    public static void InitializeChartboost()
    {
        if (PlayerPrefs.GetInt(GameConstants.removeAds, 0) != 1)
        {

        }
    }



    public static void InitializeChartboost2()
    {
        if (PlayerPrefs.GetInt(GameConstants.removeAds, 0) != 1)
        {
         
        }
    }





    // show chartboost Ad
    public static void ShowChartboost()
    {
        if (PlayerPrefs.GetInt(GameConstants.removeAds, 0) != 1)
        {

        }
    }


}
