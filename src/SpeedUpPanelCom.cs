/*
 * Looks up the speed-up window's background, image, watch and close buttons, progress bar,
 * progress text and award container by fixed child paths on wake, for SpeedUpPanel to read; each
 * of these paths has to exist in the prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedUpPanelCom : MonoBehaviour
{
    public Image BgImg;
    public Image GameObjectImg;
    public Button WatchVideoBtn;
    public Button CloseBtn;
    public Image ProgressImg;
    public Text ProgressText;
    public Transform MoneyGroupContent;

    private void Awake()
    {
        BgImg = transform.Find("Bg").GetComponent<Image>();

        GameObjectImg = transform.Find("Middle/GameObject").GetComponent<Image>();
        WatchVideoBtn = transform.Find("Middle/WatchVideoBtn").GetComponent<Button>();

        CloseBtn = transform.Find("Down/CloseBtn").GetComponent<Button>();
        ProgressImg = transform.Find("Middle/Progress/ProgressImg").GetComponent<Image>();
        ProgressText = transform.Find("Middle/Progress/Text").GetComponent<Text>();
        MoneyGroupContent = transform.Find("Middle/MoneyGroupContent");
    }
}
