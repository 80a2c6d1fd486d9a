/*
 * Looks up the popup's images and buttons by child path on Awake so AdFireworkUpPanel can use
 * them.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdFireworkUpPanelCom : MonoBehaviour
{
    public Image BgImg;
    public Image FireworkCurrent;
    public Image FireworkNext;
    public Button EnsureBtn;
    public Button WatchVideoBtn;

    void Awake()
    {
        // Each path must exist under this transform, or Find returns null and GetComponent throws.
        BgImg = transform.Find("Bg").GetComponent<Image>();
        FireworkCurrent = transform.Find("Middle/FireworkCurrent").GetComponent<Image>();
        FireworkNext = transform.Find("Middle/Firework/FireworkNext").GetComponent<Image>();
        EnsureBtn = transform.Find("Down/EnsureBtn").GetComponent<Button>();
        WatchVideoBtn = transform.Find("Middle/WatchVideoBtn").GetComponent<Button>();
    }
}
