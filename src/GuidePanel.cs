/*
 * Runs a numbered forced tutorial whose current step is kept in SaveStatic. ShowGuide reads the
 * step, hides every hint and draws the hint for that step. OnJudgeCurrentStep moves the saved step
 * forward and redraws once that step's condition holds. Taps on Bg and the merge and launcher
 * finish events lead into the judge. For some steps ShowGuide raises an event instead, and outside
 * code answers by calling AddGuideObject and then a ReadyTo... or OnFinishAsk... method.
 * guideObjList and the finish flags are the state these calls share, and ShowShopGuide switches to
 * a separate shop hint that stops the numbered steps.
 */
using PririTo;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuidePanel : UIObject
{
    public GuidePanelCom m_panel;
    GameObject buyFireworkBtnObj;
    public Guide guideController;
    /// <summary>
    /// Taps counted toward step 3 by the buy-button listener and InitAddClickBtnNum. HideAll sets
    /// it back to 0 each time a step is drawn, so only taps made after step 3 appears count toward
    /// its threshold of 2.
    /// </summary>
    int clickBtnNum;
    /// <summary>
    /// Targets that outside code registers for the current highlight. Steps 4 and 6 need exactly
    /// two and the single-highlight steps need exactly one. The OnFinishAsk... methods read index
    /// 0, so the list must be filled before they are called.
    /// </summary>
    List<GameObject> guideObjList;
    /// <summary>
    /// Each finish flag unlocks one conditional case of OnJudgeCurrentStep. This class only ever
    /// sets them to true and never clears them while the panel lives.
    /// </summary>
    bool finishGuideMerge;
    bool finishGuideLauncher;
    bool finishCallBack;
    bool finishSpeedUp;
    bool finishSpeedUpClose;
    bool finishAskForSpeedUp;
    bool finishOpenTurntable;
    bool finishTurntable;
    bool finishCloseTurntableShow;
    bool finishCloseTurntable;
    /// <summary>
    /// Bg image colour captured in Init. ShowBg restores it, and HideBg keeps its RGB but sets
    /// alpha to 0.
    /// </summary>
    Color initColor;
    /// <summary>
    /// Once true, ShowGuide returns at once, so no numbered step is drawn again for the rest of
    /// this panel's life.
    /// </summary>
    bool isShowShopGuide;
    /// <summary>
    /// Kept so that Close can detach OpenShopGuide. It stays null unless ShowShopGuide ran.
    /// </summary>
    Button shopButton;
    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<GuidePanelCom>();
        AddListener();
        guideController = m_panel.GuideController;
        guideObjList = new List<GameObject>();
        // The first step is drawn 0.5 s after opening. Close removes this callback in case the
        // panel closes before it fires.
        SupportBehavior.inst.AddCbAfter(0.5f, ShowGuide);

        // Opening with the saved step at 7 presets the launcher flag, so the first Bg tap on step
        // 7 advances to 8 without waiting for OnFinishLauncherGuide.
        if (SaveStatic.GetForceGuideStep() == 7)
        {
            finishGuideLauncher = true;
        }
        initColor = m_panel.BgImg.color;
    }

    /// <summary>
    /// Enters shop hint mode. It highlights g, places the GuideShop pointer at g's position
    /// converted into the pointer parent's local space, and waits for g's own Button click to call
    /// OpenShopGuide. g needs a Button component.
    /// </summary>
    public void ShowShopGuide(GameObject g)
    {
        isShowShopGuide = true;
        // The hint leaves the saved tutorial step alone: taps on Bg no longer judge it.
        m_panel.StepContinueBtn.onClick.RemoveListener(OnJudgeCurrentStep);
        guideController.StartGuideSingle(g);
        m_panel.GuideShop.gameObject.SetActive(true);
        Vector3 g1Pos = m_panel.GuideShop.parent.InverseTransformPoint(g.transform.position);
        m_panel.GuideShop.localPosition = g1Pos;
        shopButton = g.GetComponent<Button>();
        shopButton.onClick.AddListener(OpenShopGuide);

    }
    /// <summary>
    /// Runs when the highlighted shop button is clicked. It ends the highlight, swaps the pointer
    /// for the talk bubble and pet, and lifts the canvas 10 above the current UI layer after 0.1 s.
    /// The closing Bg handler is attached only after 0.3 s, so until then this class has no handler
    /// on Bg.
    /// </summary>
    void OpenShopGuide()
    {
        m_panel.GuideController.FinishStepGuide();
        m_panel.GuideShop.gameObject.SetActive(false);
        m_panel.GuideShopTalk.gameObject.SetActive(true);
        m_panel.Pet.gameObject.SetActive(true);
        SupportBehavior.inst.AddCbAfter(0.1f, () =>
        {
            m_panel.GetComponent<Canvas>().sortingOrder = Mgr.uiMgr.GetCurrentUILayer() + 10;

        });
        SupportBehavior.inst.AddCbAfter(0.3f, AddShopGuideBtn);
    }
    /// <summary>
    /// Adds the continue button's only listener in shop mode (ShowShopGuide removed
    /// OnJudgeCurrentStep).
    /// </summary>
    void AddShopGuideBtn()
    {
        m_panel.StepContinueBtn.onClick.AddListener(() =>
        {
            SaveStatic.FinishNeedToShowShopGuide();
            Mgr.uiMgr.Close<GuidePanel>();
        });
    }
    /// <summary>
    /// Does the same delayed re-sort as ChangeCanvasSortOrder but 30 above the current UI layer.
    /// The layer is read when the 0.1 s callback fires, not when this is called.
    /// </summary>
    public void SetCanvasLayer()
    {
        SupportBehavior.inst.AddCbAfter(0.1f, () =>
        {
            m_panel.GetComponent<Canvas>().sortingOrder = Mgr.uiMgr.GetCurrentUILayer() + 30;

        });
    }
    /// <summary>
    /// Adds one tap toward step 3's threshold without a click. Like the button taps, it is reset by
    /// the next HideAll.
    /// </summary>
    public void InitAddClickBtnNum()
    {
        clickBtnNum++;
    }
    /// <summary>
    /// Stores the button that Step3 highlights and counts each of its clicks. Step3 reads
    /// buyFireworkBtnObj, so this must be called before step 3 is drawn.
    /// </summary>
    public void AddBuyFireworkBtn(GameObject btn)
    {
        buyFireworkBtnObj = btn;
        buyFireworkBtnObj.GetComponent<Button>().onClick.AddListener(() =>
        {
            clickBtnNum++;
        });
    }
    /// <summary>
    /// Appends without checking for duplicates, so registering one object twice still counts as two
    /// targets.
    /// </summary>
    public void AddGuideObject(GameObject g)
    {
        guideObjList.Add(g);
    }
    /// <summary>
    /// Detaches the Bg judge handler, the shop button handler and the two dispatcher events, and
    /// cancels a pending ShowGuide, before the base close.
    /// </summary>
    public override void Close()
    {
        EvtDispatcher.RemoveListener(Events.OnFinishGuideMerge, OnFinishGuideMerge);
        EvtDispatcher.RemoveListener(Events.OnFinishLauncherGuide, OnFinishLauncherGuide);
        SupportBehavior.inst.RemoveCb(ShowGuide);
        SupportBehavior.inst.RemoveCb(SetCanvasLayer);

        m_panel.StepContinueBtn.onClick.RemoveListener(OnJudgeCurrentStep);
        if (shopButton != null)
        {
            shopButton.onClick.RemoveListener(OpenShopGuide);

        }
        base.Close();
    }
    /// <summary>
    /// Bg taps and both finish events all lead into OnJudgeCurrentStep. Close removes these three.
    /// </summary>
    void AddListener()
    {
        m_panel.StepContinueBtn.onClick.AddListener(OnJudgeCurrentStep);
        EvtDispatcher.AddListener(Events.OnFinishGuideMerge, OnFinishGuideMerge);
        EvtDispatcher.AddListener(Events.OnFinishLauncherGuide, OnFinishLauncherGuide);
    }
    /// <summary>
    /// Answers the OnAskForLauncherGuide event raised at step 6. It draws the two-target drag hint
    /// once the caller has registered both objects with AddGuideObject.
    /// </summary>
    public void ReadyToShowLauncherGuide()
    {
        Step6();

    }
    /// <summary>
    /// Unlocks step 8. The next call of OnJudgeCurrentStep, such as a Bg tap, then advances to 9.
    /// </summary>
    public void OnFinishCallBack()
    {
        finishCallBack = true;
    }
    /// <summary>
    /// Answers the step 12 request by hooking a flag setter onto the registered target's Button and
    /// drawing the highlight. guideObjList[0] must exist, or the indexer throws before Step12's
    /// count check runs.
    /// </summary>
    public void OnFinishAskForReadyForSpeedUpAdsGuide()
    {
        guideObjList[0].GetComponent<Button>().onClick.AddListener(() =>
        {
            finishAskForSpeedUp = true;
        });
        Step12();

    }
    /// <summary>
    /// Follows the same pattern for step 13, whose flag finishSpeedUp unlocks case 13.
    /// </summary>
    public void OnFinishAskForSpeedUpAdsGuide()
    {
        guideObjList[0].GetComponent<Button>().onClick.AddListener(() =>
        {
            finishSpeedUp = true;
        });
        Step13();
    }
    /// <summary>
    /// Follows the same pattern for step 14, with finishSpeedUpClose.
    /// </summary>
    public void OnFinishAskForCloseSpeedUpGuide()
    {
        guideObjList[0].GetComponent<Button>().onClick.AddListener(() =>
        {
            finishSpeedUpClose = true;
        });
        Step14();

    }
    /// <summary>
    /// The flag stays set, and the judge call here acts on whatever step is current, just like a Bg
    /// tap. At step 4 this advances without a tap.
    /// </summary>
    void OnFinishGuideMerge(params object[] args)
    {
        finishGuideMerge = true;
        OnJudgeCurrentStep();
    }
    /// <summary>
    /// Works the same way for the launcher event. At step 6 it moves the saved step straight to 9.
    /// </summary>
    void OnFinishLauncherGuide(params object[] args)
    {
        finishGuideLauncher = true;
        OnJudgeCurrentStep();
    }
    /// <summary>
    /// Answers the step 18 request. The listener is a named method so that it can remove itself
    /// after its first click.
    /// </summary>
    public void OnFinishAskForReadyForTurntableGuide()
    {
        guideObjList[0].GetComponent<Button>().onClick.AddListener(OnClickFinishAskForReadyForTurntableGuide);
        Step18();
    }
    /// <summary>
    /// Sets the flag, schedules the +10 canvas re-sort, then detaches itself so later clicks on the
    /// target do nothing here.
    /// </summary>
    void OnClickFinishAskForReadyForTurntableGuide()
    {
        finishOpenTurntable = true;
        ChangeCanvasSortOrder();
        guideObjList[0].GetComponent<Button>().onClick.RemoveListener(OnClickFinishAskForReadyForTurntableGuide);
    }
    /// <summary>
    /// Sets the canvas 10 above the UI layer that the manager reports when the 0.1 s callback
    /// fires.
    /// </summary>
    public void ChangeCanvasSortOrder()
    {
        SupportBehavior.inst.AddCbAfter(0.1f, () =>
        {
            m_panel.GetComponent<Canvas>().sortingOrder = Mgr.uiMgr.GetCurrentUILayer() + 10;

        });
    }
    /// <summary>
    /// Follows the step 13 pattern for step 19, with finishTurntable.
    /// </summary>
    public void OnFinishAskForTurntableGuide()
    {
        guideObjList[0].GetComponent<Button>().onClick.AddListener(() =>
        {
            finishTurntable = true;
        });
        Step19();
    }
    /// <summary>
    /// Answers the step 20 request. It also lifts the canvas 10 above the current UI layer after
    /// 0.1 s.
    /// </summary>
    public void OnFinishAskForCloseTurntableGuide()
    {
        SupportBehavior.inst.AddCbAfter(0.1f, () =>
        {
            m_panel.GetComponent<Canvas>().sortingOrder = Mgr.uiMgr.GetCurrentUILayer() + 10;
        });
        guideObjList[0].GetComponent<Button>().onClick.AddListener(() =>
        {
            finishCloseTurntableShow = true;
        });
        Step20();
    }
    /// <summary>
    /// Follows the same pattern for step 21, with finishCloseTurntable.
    /// </summary>
    public void OnFinishCloseTurntableGuide()
    {
        guideObjList[0].GetComponent<Button>().onClick.AddListener(() =>
        {
            finishCloseTurntable = true;
        });
        Step21();

    }
    /// <summary>
    /// Adds one to the saved step and redraws. Steps 1, 2, 5, 9, 10, 11, 15, 16 and 17 advance
    /// unconditionally; the others advance only when their flag or count is satisfied. If the
    /// condition fails, nothing changes. Step 22 and above fall to default and never advance here.
    /// </summary>
    void OnJudgeCurrentStep()
    {
        switch (SaveStatic.GetForceGuideStep())
        {
            case 1:
                SaveStatic.AddForceGuideStep();
                ShowGuide();
                break;
            case 2:
                SaveStatic.AddForceGuideStep();
                ShowGuide();
                break;
            case 3:
                // For example, two buy taps since step 3 was drawn give clickBtnNum 2, and two
                // registered objects give Count 2. The next judge call then moves to 4, and Step4
                // highlights both objects.
                if (clickBtnNum >= 2 && guideObjList.Count == 2)
                {
                    SaveStatic.AddForceGuideStep();
                    ShowGuide();
                }
                break;
            case 4:
                if (finishGuideMerge)
                {
                    SaveStatic.AddForceGuideStep();
                    ShowGuide();
                    // ShowGuide runs before the list is emptied, so the new step is drawn first
                    // and the merge targets are dropped afterwards.
                    guideObjList.Clear();
                }
                break;
            case 5:
                SaveStatic.AddForceGuideStep();
                ShowGuide();
                break;
            case 6:
                // Three increments move the saved step from 6 straight to 9, so ShowGuide draws
                // Step9. This class reaches steps 7 and 8 only when the saved step is already 7 at
                // Init.
                if (finishGuideLauncher)
                {
                    SaveStatic.AddForceGuideStep();
                    SaveStatic.AddForceGuideStep();
                    SaveStatic.AddForceGuideStep();
                    ShowGuide();
                    guideObjList.Clear();
                }
                break;
            case 7:
                if (finishGuideLauncher)
                {
                    SaveStatic.AddForceGuideStep();
                    ShowGuide();
                }
                break;
            case 8:
                // finishCallBack is set only through OnFinishCallBack.
                if (finishCallBack)
                {
                    SaveStatic.AddForceGuideStep();
                    ShowGuide();
                }
                break;
            case 9:
                SaveStatic.AddForceGuideStep();
                ShowGuide();
                guideObjList.Clear();
                break;
            case 10:
                SaveStatic.AddForceGuideStep();
                ShowGuide();
                break;
            case 11:
                SaveStatic.AddForceGuideStep();
                ShowGuide();
                guideObjList.Clear();
                break;
            case 12:
                if (finishAskForSpeedUp)
                {
                    SaveStatic.AddForceGuideStep();
                    ShowGuide();
                    guideObjList.Clear();
                }
                break;
            case 13:
                if (finishSpeedUp)
                {
                    SaveStatic.AddForceGuideStep();
                    ShowGuide();
                    guideObjList.Clear();
                }
                break;
            case 14:
                if (finishSpeedUpClose)
                {
                    SaveStatic.AddForceGuideStep();
                    ShowGuide();
                }
                break;
            case 15:
                SaveStatic.AddForceGuideStep();
                ShowGuide();
                guideObjList.Clear();
                break;
            case 16:
                SaveStatic.AddForceGuideStep();
                ShowGuide();
                break;
            case 17:
                SaveStatic.AddForceGuideStep();
                ShowGuide();
                break;
            case 18:
                if (finishOpenTurntable)
                {
                    SaveStatic.AddForceGuideStep();
                    ShowGuide();
                }
                break;
            case 19:
                if (finishTurntable)
                {
                    SaveStatic.AddForceGuideStep();
                    ShowGuide();
                }
                break;
            case 20:
                if (finishCloseTurntableShow)
                {
                    SaveStatic.AddForceGuideStep();
                    ShowGuide();
                }
                break;
            case 21:
                if (finishCloseTurntable)
                {
                    SaveStatic.AddForceGuideStep();
                    ShowGuide();
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Hides all hints, then draws the current step directly. For steps 6, 12, 13, 14 and 18 to 21
    /// it raises an event instead, and a responder registers targets and calls back. Steps 10, 16
    /// and 22 close the panel, and the last two first save a finished flag.
    /// </summary>
    void ShowGuide()
    {
        if (isShowShopGuide)
        {
            return;
        }
        HideAll();
        switch (SaveStatic.GetForceGuideStep())
        {
            case 1:
                Step1();
                break;
            case 2:
                Step2();
                break;
            case 3:
                Step3();
                break;
            case 4:
                Step4();
                break;
            case 5:
                Step5();
                break;
            case 6:
                EvtDispatcher.Trigger(Events.OnAskForLauncherGuide);
                break;
            case 7:
                Step7();
                break;
            case 8:
                Step8();
                break;
            case 9:
                Step9();
                break;
            case 10:
                Step10();
                break;
            case 11:
                Step11();
                break;
            case 12:
                EvtDispatcher.Trigger(Events.OnAskForReadyForSpeedUpAdsGuide);
                break;
            case 13:
                // The list is emptied before asking, so targets from earlier steps do not push the
                // count past the one that the single-highlight steps check for. The panel itself
                // is passed as the event argument.
                guideObjList.Clear();
                EvtDispatcher.Trigger(Events.OnAskForSpeedUpAdsGuide,this);
                break;
            case 14:
                guideObjList.Clear();
                EvtDispatcher.Trigger(Events.OnAskForCloseSpeedUpGuide,this);
                break;
            case 15:
                Step15();
                break;
            case 16:
                Step16();
                break;
            case 17:
                Step17();
                break;
            case 18:
                EvtDispatcher.Trigger(Events.OnAskForReadyForTurntableGuide, this);
                break;
            case 19:
                guideObjList.Clear();
                EvtDispatcher.Trigger(Events.OnAskForTurntableGuide, this);
                break;
            case 20:
                guideObjList.Clear();
                EvtDispatcher.Trigger(Events.OnAskForCloseTurntableShowGuide, this);
                break;
            case 21:
                guideObjList.Clear();
                EvtDispatcher.Trigger(Events.OnAskForCloseTurntableGuide, this);
                break;
            case 22:
                Step22();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// For example, initColor (0, 0, 0, 0.6) becomes (0, 0, 0, 0), which leaves the Bg image in
    /// place but invisible.
    /// </summary>
    public void HideBg()
    {
        Color a = initColor;
        a.a = 0;
        m_panel.BgImg.color = a;
    }
    public void ShowBg()
    {
        m_panel.BgImg.color = initColor;
    }

    /// <summary>
    /// Resets the screen before each step. It hides the numbered hints and the pet, kills the
    /// looping Guide4 and Guide6 moves without jumping them to their end, ends the controller's
    /// highlight, and zeros clickBtnNum. GuideShop and GuideShopTalk are left as they are.
    /// </summary>
    void HideAll()
    {
        m_panel.Guide1.gameObject.SetActive(false);
        m_panel.Guide2.gameObject.SetActive(false);
        m_panel.Pet.gameObject.SetActive(false);
        m_panel.Guide3.gameObject.SetActive(false);
        m_panel.Guide4.gameObject.SetActive(false);
        m_panel.Guide4.DOKill(false);
        m_panel.GuideController.FinishStepGuide();
        m_panel.Guide5.gameObject.SetActive(false);
        m_panel.Guide6.gameObject.SetActive(false);
        m_panel.Guide6.DOKill(false);
        m_panel.Guide7.gameObject.SetActive(false);
        m_panel.Guide8.gameObject.SetActive(false);
        m_panel.Guide9.gameObject.SetActive(false);
        m_panel.Guide11.gameObject.SetActive(false);
        m_panel.Guide12.gameObject.SetActive(false);
        m_panel.Guide13.gameObject.SetActive(false);
        m_panel.Guide14.gameObject.SetActive(false);
        m_panel.Guide15.gameObject.SetActive(false);
        m_panel.Guide17.gameObject.SetActive(false);
        m_panel.Guide18.gameObject.SetActive(false);
        m_panel.Guide19.gameObject.SetActive(false);
        m_panel.Guide20.gameObject.SetActive(false);
        m_panel.Guide21.gameObject.SetActive(false);

        clickBtnNum = 0;
    }
    void Step1()
    {
        m_panel.Pet.gameObject.SetActive(true);
        m_panel.Guide1.gameObject.SetActive(true);
    }
    void Step2()
    {
        m_panel.Pet.gameObject.SetActive(true);
        m_panel.Guide2.gameObject.SetActive(true);
    }
    void Step3()
    {
        // Places Guide3 at the buy button's top edge. The button's position is converted into
        // Guide3's parent space and raised by half its rect height, for example +60 for a button
        // 120 units high.
        guideController.StartGuideSingle(buyFireworkBtnObj);
        m_panel.Guide3.gameObject.SetActive(true);
        Vector3 g3Pos = m_panel.Guide3.transform.parent.InverseTransformPoint(buyFireworkBtnObj.transform.position);
        g3Pos.y += buyFireworkBtnObj.GetComponent<RectTransform>().rect.height / 2;
        m_panel.Guide3.transform.localPosition = g3Pos;
    }
    void Step4()
    {
        // Needs exactly two targets. Otherwise it logs an error and draws nothing, leaving the
        // screen as HideAll left it.
        if (guideObjList.Count != 2)
        {
            Debug.LogError("Wrong guide obj num" + guideObjList.Count);
            return;
        }
        guideController.StartGuideDouble(guideObjList[0], guideObjList[1]);
        m_panel.Guide4.gameObject.SetActive(true);
        Vector3 g4Pos = m_panel.Guide4.transform.parent.InverseTransformPoint(guideObjList[0].transform.position);
        Vector3 g42Pos = m_panel.Guide4.transform.parent.InverseTransformPoint(guideObjList[1].transform.position);
        m_panel.Guide4.transform.localPosition = g4Pos;
        // Loops forever from the first target to the second, taking one second per pass and
        // restarting at the first each time. HideAll kills the tween.
        m_panel.Guide4.transform.DOLocalMove(g42Pos, 1).SetLoops(-1);
    }
    void Step5()
    {
        m_panel.Pet.gameObject.SetActive(true);
        m_panel.Guide5.gameObject.SetActive(true);
    }
    /// <summary>
    /// Draws the same two-target drag hint as Step4, using Guide6. It is called from
    /// ReadyToShowLauncherGuide, not from ShowGuide.
    /// </summary>
    void Step6()
    {
        if (guideObjList.Count != 2)
        {
            Debug.LogError("Wrong guide obj num");
            return;
        }
        guideController.StartGuideDouble(guideObjList[0], guideObjList[1]);
        m_panel.Guide6.gameObject.SetActive(true);
        Vector3 g6Pos = m_panel.Guide6.transform.parent.InverseTransformPoint(guideObjList[0].transform.position);
        Vector3 g62Pos = m_panel.Guide6.transform.parent.InverseTransformPoint(guideObjList[1].transform.position);
        m_panel.Guide6.transform.localPosition = g6Pos;
        m_panel.Guide6.transform.DOLocalMove(g62Pos, 1).SetLoops(-1);
    }
    void Step7()
    {
        m_panel.Pet.gameObject.SetActive(true);
        m_panel.Guide7.gameObject.SetActive(true);
    }
    void Step8()
    {
        if (guideObjList.Count != 1)
        {
            Debug.LogError("Wrong guide obj num");
            return;
        }
        guideController.StartGuideSingle(guideObjList[0]);
        m_panel.Guide8.gameObject.SetActive(true);
        m_panel.Guide8.localPosition = m_panel.Guide8.parent.InverseTransformPoint(guideObjList[0].transform.position);
    }
    void Step9()
    {
        m_panel.Pet.gameObject.SetActive(true);
        m_panel.Guide9.gameObject.SetActive(true);
    }
    void Step10()
    {
        // ShowGuide calls this whenever the saved step is 10, so opening the panel at step 10
        // closes it again once the 0.5 s first draw runs.
        Mgr.uiMgr.Close<GuidePanel>();
    }
    void Step11()
    {
        m_panel.Pet.gameObject.SetActive(true);
        m_panel.Guide11.gameObject.SetActive(true);
    }
    void Step12()
    {
        if (guideObjList.Count != 1)
        {
            Debug.LogError("Wrong guide obj num");
            return;
        }
        guideController.StartGuideSingle(guideObjList[0]);     
        m_panel.Guide12.gameObject.SetActive(true);
        Vector3 g12Pos = m_panel.Guide12.parent.InverseTransformPoint(guideObjList[0].transform.position);
        // Raised by half the target's rect height, as in Step3.
        g12Pos.y += guideObjList[0].GetComponent<RectTransform>().rect.height/2;
        m_panel.Guide12.localPosition = g12Pos;
    }
    void Step13()
    {
        // Only a count of exactly one passes. Any other count logs an error and returns without
        // drawing a highlight.
        if (guideObjList.Count != 1)
        {
            Debug.LogError("Wrong guide obj num" + guideObjList.Count);
            Debug.Log("第一" + guideObjList[0].gameObject.name);
            Debug.Log("第二" + guideObjList[1].gameObject.name);
            return;
        }
        guideController.StartGuideSingle(guideObjList[0]);
        m_panel.Guide13.gameObject.SetActive(true);
        Vector3 g13Pos = m_panel.Guide13.parent.InverseTransformPoint(guideObjList[0].transform.position);
        m_panel.Guide13.localPosition = g13Pos;
    }
    void Step14()
    {
        if (guideObjList.Count != 1)
        {
            Debug.LogError("Wrong guide obj num" + guideObjList.Count);
            return;
        }
        guideController.StartGuideSingle(guideObjList[0]);
        m_panel.Guide14.gameObject.SetActive(true);
        Vector3 g14Pos = m_panel.Guide14.parent.InverseTransformPoint(guideObjList[0].transform.position);
        m_panel.Guide14.localPosition = g14Pos;
    }
    void Step15()
    {
        m_panel.Pet.gameObject.SetActive(true);
        m_panel.Guide15.gameObject.SetActive(true);
    }
    void Step16()
    {
        // Saves the ads guide as done before closing. The saved step stays at 16.
        SaveStatic.SetIsFinishAdsGuide(true);
        Mgr.uiMgr.Close<GuidePanel>();
    }
    void Step17()
    {
        m_panel.Pet.gameObject.SetActive(true);
        m_panel.Guide17.gameObject.SetActive(true);
    }
    void Step18()
    {
        if (guideObjList.Count != 1)
        {
            Debug.LogError("Wrong guide obj num" + guideObjList.Count);
            Debug.Log("第一" + guideObjList[0].gameObject.name);
            Debug.Log("第二" + guideObjList[1].gameObject.name);
            return;
        }
        guideController.StartGuideSingle(guideObjList[0]);
        m_panel.Guide18.gameObject.SetActive(true);
        Vector3 g18Pos = m_panel.Guide18.parent.InverseTransformPoint(guideObjList[0].transform.position);
        m_panel.Guide18.localPosition = g18Pos;
    }
    void Step19()
    {
        if (guideObjList.Count != 1)
        {
            Debug.LogError("Wrong guide obj num" + guideObjList.Count);
            Debug.Log("第一" + guideObjList[0].gameObject.name);
            Debug.Log("第二" + guideObjList[1].gameObject.name);
            return;
        }
        guideController.StartGuideSingle(guideObjList[0]);
        m_panel.Guide19.gameObject.SetActive(true);
        Vector3 g19Pos = m_panel.Guide19.parent.InverseTransformPoint(guideObjList[0].transform.position);
        m_panel.Guide19.localPosition = g19Pos;
    }
    void Step20()
    {
        if (guideObjList.Count != 1)
        {
            Debug.LogError("Wrong guide obj num" + guideObjList.Count);
            Debug.Log("第一" + guideObjList[0].gameObject.name);
            Debug.Log("第二" + guideObjList[1].gameObject.name);
            return;
        }
        guideController.StartGuideSingle(guideObjList[0]);
        m_panel.Guide20.gameObject.SetActive(true);
        Vector3 g20Pos = m_panel.Guide20.parent.InverseTransformPoint(guideObjList[0].transform.position);
        m_panel.Guide20.localPosition = g20Pos;
    }
    void Step21()
    {
        if (guideObjList.Count != 1)
        {
            Debug.LogError("Wrong guide obj num" + guideObjList.Count);
            Debug.Log("第一" + guideObjList[0].gameObject.name);
            Debug.Log("第二" + guideObjList[1].gameObject.name);
            return;
        }
        guideController.StartGuideSingle(guideObjList[0]);
        m_panel.Guide21.gameObject.SetActive(true);
        Vector3 g21Pos = m_panel.Guide21.parent.InverseTransformPoint(guideObjList[0].transform.position);
        m_panel.Guide21.localPosition = g21Pos;
    }
    void Step22()
    {
        // Marks the whole forced guide finished before closing. OnJudgeCurrentStep has no case for
        // 22, so the step never moves past it here.
        SaveStatic.SetIsFinishGuide(true);
        Mgr.uiMgr.Close<GuidePanel>();
    }
}
