/// <summary>
/// Names game events, from app lifecycle and touch input through purchases, guides, ads, plane
/// upgrades and saved-progress changes. No member has an explicit value, so each one takes its
/// position counted from zero. Inserting or reordering a member changes the number of every later
/// member, which matters wherever the numbers are stored or compared instead of the names.
/// </summary>
public enum Events {
    RecordEvent,
    OnSceneInit,
    OnAppPause,
    OnAppAwake,
    OnAppQuit,
    OnTouchStart,
    OnTouch,
    OnTouchEnd,
    OnEndDrag,
    OnStartDrag,

    OnPointerDown,
    OnPointerUp,

    OnBuyFirework,

    OnChangeCoin,
    OnGetExperience,
    OnRecycleItem,
    OnMergeChangeImg,

    OnShowGetExperienceEff,
    OnBuyFireworkResult,
    OnClickPackageFirework,

    OnShowSpeedUpBuff,
    OnShowAddRevenueBuff,
    OnFinishGuideMerge,

    OnAskForLauncherGuide,
    OnFinishLauncherGuide,

    OnShowAdsGuide,
    OnAskForReadyForSpeedUpAdsGuide,
    OnAskForSpeedUpAdsGuide,
    OnAskForCloseSpeedUpGuide,

    OnCloseShowOtherPanel,
    
    OnGetAdPackage,
    OnReadyToGetAdPackage,

    OnAskForReadyForTurntableGuide,
    OnAskForTurntableGuide,
    OnAskForCloseTurntableShowGuide,
    OnAskForCloseTurntableGuide,

    OnChangeShowCoinPerMin,

    OnPlaneColorChange,
    OnBulletPerSecLvChange,
    OnBulletAtkLvChange,
    OnRewardLvChange,
    OnSkillLevelUp,

    OnUnLockedPlanesChange,
    OnCurrentPlaneChange,
    OnCurrentChapterIdChange,

    OnUnLockedItemsChange,
    OnHighestScoreChange,
    OnRewardVideoWatchedNumChange,
    OnRewardVideoWatchedListChange,
    OnFreeUpgradeTimeChange,

    OnNoADChange,
    OnVIPChange,
}
