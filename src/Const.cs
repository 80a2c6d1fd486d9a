/// <summary>
/// Holds compile-time constants: numeric tuning values (INIT_ bases with FRICTION_ companions,
/// cooldowns and level thresholds), user-facing message text, service and ad identifiers, reward
/// event names, product ids and app display settings. Every member is a const, so it is implicitly
/// static, read as Const.NAME, and its value is copied into each referencing assembly at compile
/// time, so changing a value requires rebuilding those assemblies.
/// </summary>
public class Const {

    public const float INIT_CREATEFIREWORKCD = 5;
    public const float FRICTION_CREATEFIREWORK = 0.1f;

    public const float INIT_PLAYFIREWORKCD = 8;
    public const float FRICTION_PLAYFIREWORKCD = 0.1f;

    /// <summary>
    /// The cost base and its FRICTION_ companion are ints, while FRICTION_FIREWORKGET is a float,
    /// so the members of this group do not share one numeric type.
    /// </summary>
    public const int INIT_FIREWORKCOSTINIT = 50;
    public const int FRICTION_FIREWORKCOSTINIT = 6;
    public const float FRICTION_FIREWORKGET = 1.2f;

    public const int INIT_OFFLINE = 10;
    public const int FRICTION_OFFLINE = 2;

    public const int INIT_SHOPREWARD = 10;
    public const int FRICTION_SHOPREWARD = 2;

    public const int INIT_SHOPCD = 10;
    public const int FRICTION_SHOPCD = 2;

    public const float INIT_TOTALEXPERIENCE = 10;
    public const float FRICTION_TOTALEXPERIENCE = 2;
    public const float FRICTION_MERGEEXPERIENCE = 1.5f;

    public const int SENDFIREWORK_ADD_PER_LEVEL = 2;
    public const float SENDFIREWORK_CD = 30;

    public const float RECYCLE_RATE = 0.2f;


    /// <summary>
    /// Both cooldowns are 300, so changing one does not change the other.
    /// </summary>
    public const float FIREWORK_UP_CD = 300;
    public const float NEWEST_FIREWORK_GET_CD = 300;

    public const int FIREWORK_UP_INIT_LEVEL = 6;
    public const int NEWEST_FIREWORK_GET_INIT_LEVEL = 8;


    /// <summary>
    /// These messages are English literals, matching APP_LANG being eLanguage.En below.
    /// </summary>
    public const string NOENOUGH_PARKSPACE = "No More Parking Spaces";
    public const string NOENOUGH_MONEY = "No Enough Money";
    public const string REMOVENEWESTFIREWORK = "We Suggest You Don't Remove Newest Firework";
    public const string REGION_OTHER = "Functions are under construction...";

    /// <summary>
    /// 2 * 60 gives 120 and 20 * 60 gives 1200, so the maximum is ten times a single duration.
    /// </summary>
    public const float CONST_SPEEDUPDURATIONTIME = 2 * 60;
    public const float CONST_MAX_SPEEDUPDURATIONTIME = 20 * 60;

    public const float CONST_ADDREVENUEDURATIONTIME = 80;

    public const float RATE_ADDREVENUE = 5;
    public const float RATE_SPEEDUP = 2;

    public const string BANNER_AD1 = "YOUR_BANNER_AD_UNIT_ID";
    public const string REWARD_VIDEO_AD1 = "YOUR_REWARD_VIDEO_AD_UNIT_ID";
    public const string INTERSTITIAL_AD1 = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public const string UNIONPLATFORM_REWARD_VIDEO_AD = "YOUR_UNIONPLATFORM_REWARD_VIDEO_AD_ID";
    public const string UNIONPLATFORM_INTERSTITIAL_AD = "YOUR_UNIONPLATFORM_INTERSTITIAL_AD_ID";
    public const string APPLOVIN_ID = "";
    public const string BUGLY_ID = "";
    public const string UMENG_ID = "YOUR_UMENG_APP_KEY";
    public const string ADJUST_ID = "";
    public const string FACEBOOK_ID = "";

    /// <summary>
    /// Each event name is a distinct literal, so string comparison can tell them apart.
    /// </summary>
    public const string UFO_REWARD_EVT = "UFORewardVideo";
    public const string SPEEDUP_REWARD_EVT = "SpeedUpRewardVideo";
    public const string BUYFIREWORK_REWARD_EVT = "BuyFireworkRewardVideo";
    public const string BUYTOTALREVENUEUP_REWARD_EVT = "BuyTotalRevenueUpRewardVideo";
    public const string OFFLINE_REWARD_EVT = "OfflineRewardVideo";
    public const string LEVELUP_REWARD_EVT = "LevelUpRewardVideo";
    public const string ADFIREWORKUP_REWARD_EVT = "AdFireworkUpPanelRewardVideo";
    public const string NEWEST_FIREWORK_GET_REWARD_EVT = "NewestFireworkGetRewardVideo";


    public const string PRODUCT_VIP_ID = "vip";
    public const string PRODUCT_NOAD_ID = "noad";

    public const string EMAIL = "support@studio.example";
    public const string APP_NAME = "";
    /// <summary>
    /// 720 by 1280 is a portrait size with a width-to-height ratio of 9:16 (720 / 1280 = 0.5625).
    /// </summary>
    public const int APP_WIDTH = 720;
    public const int APP_HEIGHT = 1280;
    public const string APP_SECRET = "xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx";
    /// <summary>
    /// An enum value can be a const in C#, so these settings are fixed at compile time like the
    /// numbers above.
    /// </summary>
    public const eUIType UITYPE = eUIType.UGUI;
    public const eUIMatchType UIMATCH = eUIMatchType.Dock;
    public const eLanguage APP_LANG = eLanguage.En;
    public const int MAX_LOAD = 2;
}
