/*
 * Drives a group of child lights in two modes. Awake collects the child lights and gives each one
 * the group's CloseAll. ShowAllBlink makes Update close every light and then switch all of them
 * open and closed every 0.5 seconds of game time, with no end. ShowOneByOne closes and arms every
 * light and leaves Update idle, so lights change only when their triggers fire.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiftPanelLightGroupControlCom : MonoBehaviour
{
    List<GiftPanelLightControlCom> lightList;

    private enum LightGroupState
    {
        None,
        ReadyToShowAllBlink,
        ShowAllBlinkOpen,
        ShowAllBlinkClose,
        ShowOneByOne,
        Finish,
    }
    private LightGroupState currentState;
    private float startTime;
    private const float SHOWALLBLINK_CD = 0.5f;
    // Use this for initialization
    void Awake()
    {
        lightList = new List<GiftPanelLightControlCom>();
        // GetComponentsInChildren without includeInactive skips inactive objects, so lights that
        // are inactive at Awake never join the group.
        var list = this.GetComponentsInChildren<GiftPanelLightControlCom>();
        for (int i = 0; i < list.Length; i++)
        {
            list[i].CloseAll = CloseAll;
            lightList.Add(list[i]);
        }
    }

    private void CloseAll()
    {
        for (int i = 0; i < lightList.Count; i++)
        {
            lightList[i].CloseLight();
        }
    }

    public void ShowAllBlink()
    {
        startTime = TimeScaleStatic.inst.GetGameTime();
        currentState = LightGroupState.ReadyToShowAllBlink;
    }

    public void ShowOneByOne()
    {
        for (int i = 0; i < lightList.Count; i++)
        {
            lightList[i].CloseLight();
            lightList[i].ReadyToShowOneByOne();
        }
        currentState = LightGroupState.ShowOneByOne;
    }

    // Update is called once per frame
    void Update()
    {
        switch (currentState)
        {
            case LightGroupState.None:
                break;
            case LightGroupState.ReadyToShowAllBlink:
                for (int i = 0; i < lightList.Count; i++)
                {
                    lightList[i].CloseLight();
                }
                // The timer restarts here, so the first all-open comes 0.5 seconds after this
                // frame, whatever time ShowAllBlink recorded. A full open-and-close cycle takes
                // one second.
                startTime = TimeScaleStatic.inst.GetGameTime();
                currentState = LightGroupState.ShowAllBlinkOpen;
                break;
            case LightGroupState.ShowAllBlinkOpen:
                if (TimeScaleStatic.inst.GetGameTime() - startTime >= SHOWALLBLINK_CD)
                {
                    for (int i = 0; i < lightList.Count; i++)
                    {
                        lightList[i].OpenLight();
                    }
                    startTime = TimeScaleStatic.inst.GetGameTime();
                    currentState = LightGroupState.ShowAllBlinkClose;
                }
                break;
            case LightGroupState.ShowAllBlinkClose:
                if (TimeScaleStatic.inst.GetGameTime() - startTime >= SHOWALLBLINK_CD)
                {
                    for (int i = 0; i < lightList.Count; i++)
                    {
                        lightList[i].CloseLight();
                    }
                    startTime = TimeScaleStatic.inst.GetGameTime();
                    currentState = LightGroupState.ShowAllBlinkOpen;
                }
                break;
            // Nothing happens per frame in this state; switching here from blinking stops the
            // blink, with every light closed by ShowOneByOne.
            case LightGroupState.ShowOneByOne:
                break;
            case LightGroupState.Finish:
                break;
            default:
                break;
        }
    }
}
