/*
 * Shows a child window-light Image for one timed window set by OpenLight, at a random alpha from
 * 0.4 to 1. It is idle until then, because the default state is None. Update steps the state
 * machine once per frame: wait until open time, show, wait until close time, hide, then return to
 * None.
 */
using PririTo;
using UnityEngine;
using UnityEngine.UI;
public class WindowLightCom : MonoBehaviour {

    private enum LightState
    {
        None,
        WaitToOpen,
        Open,
        WaitToClose,
        Close
    }
    private Image windowLightImg;

    private float closeLightTime;

    private float openLightTime;

    private LightState currentLightState;


    private void Awake()
    {
        windowLightImg = transform.GetComponentInChildren<Image>();
    }

    public void Hide()
    {
        windowLightImg.enabled = false;
    }

    void Start () {
		
	}
	
	void Update () {
        switch (currentLightState)
        {
            case LightState.WaitToOpen:
                if (TimeScaleStatic.inst.GetGameTime() >= openLightTime)
                {
                    currentLightState = LightState.Open;
                }
                break;
            case LightState.Open:
                // Showing and hiding each take their own frame after the wait ends, so the light
                // stays visible for at least a couple of frames even when the close time has
                // already passed.
                currentLightState = LightState.WaitToClose;
                WindowLightOpen();
                break;
            case LightState.WaitToClose:
                if (TimeScaleStatic.inst.GetGameTime() >= closeLightTime)
                {
                    currentLightState = LightState.Close;
                }
                break;
            case LightState.Close:
                WindowLightClose();
                currentLightState = LightState.None;
                break;
            default:
                break;
        }
	}

    /// <summary>
    /// Both delays are measured from the same call time, so waitCloseTime is counted from now
    /// rather than from when the light opens. With 1 and 3, the light shows from about 1 s to 3 s.
    /// </summary>
    public void OpenLight(float waitOpenTime,float waitCloseTime)
    {
        currentLightState = LightState.WaitToOpen;
        float time = TimeScaleStatic.inst.GetGameTime();
        openLightTime = time+ waitOpenTime;
        closeLightTime = time + waitCloseTime;
    }

    private void WindowLightOpen()
    {
        windowLightImg.enabled = true;
        Color c = windowLightImg.color;
        c.a = Random.Range(0.4f, 1f);
        windowLightImg.color = c;
    }

    private void WindowLightClose()
    {
        Hide();
    }



    
}
