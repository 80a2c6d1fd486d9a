/*
 * Builds one object for each game subsystem and keeps each in a static field so other code can
 * reach it. Each object is also appended to a linked list in the order it is built. Several
 * constructors take managers built earlier, so that list order also makes dependencies initialise
 * before the managers that use them. Init hooks InitUpdate into the per-frame update callbacks of
 * SupportBehavior.inst. InitUpdate then initialises the list one node at a time, possibly over
 * many frames, and runs the queued callbacks when it reaches the end. Dispose unhooks that update
 * and disposes every manager in the same list order.
 */
using PririTo;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Mgr {
    static Mgr m_inst;
    /// <summary>
    /// Creates the instance on the first read of inst and returns that same instance afterwards.
    /// </summary>
    public static Mgr inst {
        get {
            if (m_inst == null) m_inst = new Mgr();
            return m_inst;
        }
    }

    /// <summary>
    /// These stay null until Init has run.
    /// </summary>
    public static IWebManager webMgr;
    public static ILoadManager loadMgr;
    public static IAssetManager assetMgr;
    public static ISaveManager saveMgr;
    public static IEffectManager effectMgr;
    public static ICacheManager cacheMgr;
    public static IUIManager uiMgr;
    public static ISceneManager sceneMgr;
    public static IProtoManager protoMgr;
    public static ILocalizationManager localizationMgr;

    public static GameAudioManager audioMgr;
    public static TutorialManager tutorialMgr;
    public static GameADManager adMgr;
    public static AnalyticsManager analyMgr;

    /// <summary>
    /// Order here is both initialisation order and disposal order.
    /// </summary>
    public LinkedList<IMgr> mgrList = new LinkedList<IMgr>();
    /// <summary>
    /// Each call to Init appends its callback, and all of them run in order once every manager has
    /// been walked.
    /// </summary>
    public List<Action> onInitedCb = new List<Action>();
    LinkedListNode<IMgr> currentNode;
    /// <summary>
    /// Remembers which node already had Init called, so a node that is still waiting is not
    /// re-initialised on later frames.
    /// </summary>
    LinkedListNode<IMgr> lastInitedNode;
    /// <summary>
    /// Never reset, so the 5-second limit counts all waiting managers together.
    /// </summary>
    float loadingSec = 0;

    public void Add(IMgr m) {
        mgrList.AddLast(m);
    }

    public void Init(Action _onInitedCb) {
        onInitedCb.Add(_onInitedCb);

        webMgr = new WebManager();
        Add(webMgr);
        loadMgr = new LoadManager();
        Add(loadMgr);
        assetMgr = new AssetManager(loadMgr);
        Add(assetMgr);

        protoMgr = new StaticProtoDataManager();
        Add(protoMgr);
        saveMgr = new SaveManager(loadMgr, new SaveFactory());
        Add(saveMgr);

        effectMgr = new EffectManager(assetMgr);
        Add(effectMgr);
        cacheMgr = new CacheManager(assetMgr);
        Add(cacheMgr);
        uiMgr = new UIManager(assetMgr, cacheMgr, eUIType.UGUI, eUIMatchType.Dock);
        Add(uiMgr);

        sceneMgr = new SceneManager(cacheMgr);
        Add(sceneMgr);

        localizationMgr = new LocalizationManager(assetMgr, eUIType.UGUI);
        Add(localizationMgr);

        List<string> bannerIdList = new List<string>() {
            Const.BANNER_AD1,
        };
        List<string> interstitialIdList = new List<string>() { Const.INTERSTITIAL_AD1 };
        List<string> rewardedVideoIdList = new List<string>() { Const.REWARD_VIDEO_AD1 };
        Add(adMgr = new GameADManager(bannerIdList, interstitialIdList, rewardedVideoIdList));
        Add(audioMgr = new GameAudioManager(assetMgr, saveMgr));
        Add(tutorialMgr = new TutorialManager(saveMgr));
        Add(analyMgr = new AnalyticsManager());

        SupportBehavior.inst.m_onUpdate.Add(InitUpdate);
        currentNode = mgrList.First;
    }

    void InitUpdate() {
        if (currentNode != null) {
            if (lastInitedNode != currentNode) {
                lastInitedNode = currentNode;
                currentNode.Value.Init();
            }

            // The walk waits on a node only when it is not inited and CanSkip returns true;
            // otherwise it moves on in the same frame.
            if (!currentNode.Value.IsInited() && currentNode.Value.CanSkip()) {
                loadingSec += Time.deltaTime;
                // At 60 frames per second (deltaTime about 0.0167), this limit is hit after about
                // 300 waiting frames.
                if (loadingSec >= 5) {
                    string error = currentNode.Value.GetType().ToString() + " Init cost too much time!(5s)";
                    Debug.LogError(error);
                    SupportBehavior.inst.m_onUpdate.Remove(InitUpdate);
                    throw new Exception(error);
                }
                return;
            }
            currentNode = currentNode.Next;
        }
        else {
            // Unhooks first so the callbacks run only once.
            SupportBehavior.inst.m_onUpdate.Remove(InitUpdate);
            if (onInitedCb != null) {
                for (int i = 0; i < onInitedCb.Count; ++i) {
                    onInitedCb[i].Invoke();
                }
            }
        }
    }

    /// <summary>
    /// Also unhooks InitUpdate, so disposing mid-walk stops any further Init calls.
    /// </summary>
    public void Dispose() {
        SupportBehavior.inst.m_onUpdate.Remove(InitUpdate);
        var node = mgrList.First;
        while (node != null) {
            node.Value.Dispose();
            node = node.Next;
        }
    }
}
