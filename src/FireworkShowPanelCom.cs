/*
 * Caches the confirm button, the new and next firework images, and the revenue and cooldown
 * sliders in Awake by child path; FireworkShowPanel reads these public fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireworkShowPanelCom : MonoBehaviour
{
    public Button EnsureBtn;
    public Image NewFireworkImg;
    public Slider RevenueSlider;
    public Slider CdSlider;
    public Image NextFireworkImg;

    private void Awake()
    {
        EnsureBtn = transform.Find("Bottom/EnsureBtn").GetComponent<Button>();
        NewFireworkImg = transform.Find("Middle/NewFirework/NewFireworkImg").GetComponent<Image>();
        RevenueSlider = transform.Find("Middle/Revenue/RevenueSlider").GetComponent<Slider>();
        CdSlider = transform.Find("Middle/Cd/CdSlider").GetComponent<Slider>();
        NextFireworkImg = transform.Find("Middle/NextFireworkShow/FireworkImg").GetComponent<Image>();
    }
}
