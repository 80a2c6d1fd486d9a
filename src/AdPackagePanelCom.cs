/*
 * Caches the panel's background image, shown-object image, close button and watch-video button in
 * Awake by looking up fixed child paths, so those paths must exist in the prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdPackagePanelCom : MonoBehaviour
{
    public Image BgImg;
    public Image ShowObjImg;
    public Button CloseBtn;
    public Button WatchVideoBtn;

    private void Awake()
    {
        BgImg = transform.Find("Bg").GetComponent<Image>();
        ShowObjImg = transform.Find("Middle/ShowObj").GetComponent<Image>();
        CloseBtn = transform.Find("Down/CloseBtn").GetComponent<Button>();
        WatchVideoBtn= transform.Find("Middle/ShowObj/WatchVideoBtn").GetComponent<Button>();
    }
}
