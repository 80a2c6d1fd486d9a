/*
 * Holds references to the level-up screen's images, texts, buttons, reward groups and animators,
 * which LevelUpPanel reads after getting this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpPanelCom : MonoBehaviour
{
    public Image BgImg;

    public Button EnsureBtn;
    public Image LevelImg;
    public Text LevelUpTxt;

    public Transform ItemReward;
    public Transform LauncherReward;
    public Transform MoneyReward;

    public Text MoneyRewardText;

    public Button WatchVideoBtn;

    public Text ItemRewardNumText;
    public Text LauncherRewardNumText;

    public Animator ItemRewardAnimator;
    public Animator LauncherRewardAnimator;
    /// <summary>
    /// Each reference is found by a fixed child path under this object, overwriting anything set in
    /// the Inspector. If a child is renamed or moved, Find returns null and the chained
    /// GetComponent calls then throw.
    /// </summary>
    private void Awake()
    {
        BgImg = transform.Find("Bg").GetComponent<Image>();
        EnsureBtn = transform.Find("Down/EnsureBtn").GetComponent<Button>();
        LevelImg = transform.Find("Up/Level/LevelImg").GetComponent<Image>();
        LevelUpTxt = transform.Find("Up/Level/LevelImg/LevelText").GetComponent<Text>();

        ItemReward = transform.Find("Middle/Reward/RewardGroup/ItemReward");
        LauncherReward = transform.Find("Middle/Reward/RewardGroup/LauncherReward");
        MoneyReward = transform.Find("Middle/Reward/MoneyReward");
        MoneyRewardText = transform.Find("Middle/Reward/MoneyReward/MoneyReward/Text").GetComponent<Text>();

        ItemRewardNumText = transform.Find("Middle/Reward/RewardGroup/ItemReward/ItemReward/ItemRewardImg/ItemRewardNum/ItemRewardNumText").GetComponent<Text>();
        LauncherRewardNumText = transform.Find("Middle/Reward/RewardGroup/LauncherReward/LauncherReward/LauncherRewardImg/LauncherRewardNum/LauncherRewardNumText").GetComponent<Text>();

        // The animators sit on the inner reward nodes that also contain the number texts, so
        // hiding an animator's object hides its count as well.
        ItemRewardAnimator = transform.Find("Middle/Reward/RewardGroup/ItemReward/ItemReward").GetComponent<Animator>();
        LauncherRewardAnimator = transform.Find("Middle/Reward/RewardGroup/LauncherReward/LauncherReward").GetComponent<Animator>();
        WatchVideoBtn= transform.Find("Down/WatchVideoBtn").GetComponent<Button>(); 
    }
}
