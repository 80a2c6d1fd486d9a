/*
 * Blinks the attached Image by toggling its alpha between 0 and 1 every 2 seconds of game time. It
 * starts in Hide, so the first change, about 2 seconds after Awake, sets alpha to 0. Each change
 * flips the state and restarts the timer, which gives a 4-second full cycle.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UfoLightCom : MonoBehaviour {
    private enum UfoLightState
    {
        None,
        Light,
        Hide
    }
    private Image ufoImg;
    private float startTime;
    private UfoLightState currentLightState;
    private void Awake()
    {
        startTime = TimeScaleStatic.inst.GetGameTime();
        currentLightState = UfoLightState.Hide;
        ufoImg = GetComponent<Image>();
    }

    void Start () {
		
	}
	
	void Update () {
        switch (currentLightState)
        {
            case UfoLightState.Hide:
                if (TimeScaleStatic.inst.GetGameTime() - startTime > 2f)
                {
                    Color c = ufoImg.color;
                    c.a = 0;
                    ufoImg.color = c;
                    startTime = TimeScaleStatic.inst.GetGameTime();
                    currentLightState = UfoLightState.Light;
                }
                break;
            case UfoLightState.Light:
                if (TimeScaleStatic.inst.GetGameTime() - startTime > 2f)
                {
                    Color c = ufoImg.color;
                    c.a = 1;
                    ufoImg.color = c;
                    startTime = TimeScaleStatic.inst.GetGameTime();
                    currentLightState = UfoLightState.Hide;
                }
                break;
            default:
                break;
        }
    }

}
