/*
 * Builds and runs a Unity UGUI hierarchy for UI panels: a screen-space camera canvas, its own
 * camera, a scaler or follow component, a "UIRoot" container, a raycaster and an event system.
 * Panels are opened by C# type or by name as UILuaPanel; each prefab is taken from the cache
 * manager or loaded through the asset manager, parented under uiRoot, and given its own Canvas
 * whose sortingOrder comes from the panel or from the rising currentUILayer counter. Open panels
 * are tracked in m_currentUI. One shared dimming mask object sits behind the masked panels listed
 * in maskUIs. Init must run before any Add call, because AddToRoot parents under uiRoot and
 * AddCanvas uses uiCam, which only CreateUGUICamera assigns.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace PririTo
{
    public class UIManager : IUIManager, IMgr
    {

        IAssetManager assetMgr;
        ICacheManager cacheMgr;

        public GameObject root;
        public GameObject uiRoot;
        public GameObject mask;

        public eUIType uiType;
        public eUIMatchType matchType;

        public Camera uiCam;

        /// <summary>
        /// Open panels in opening order; type lookups match the exact runtime type, so a subclass
        /// of T is not found by Get&lt;T&gt; or Add&lt;T&gt;.
        /// </summary>
        public List<UIObject> m_currentUI = new List<UIObject>();
        public List<UIObject> maskUIs = new List<UIObject>();
        /// <summary>
        /// Last sort order handed out; it only grows, so after opening panels at 10 and 20 and
        /// closing the second, the next one gets 30.
        /// </summary>
        private int currentUILayer = 0;
        private int totalUILayer = 0;

        public UIManager(IAssetManager _assetMgr, ICacheManager _cacheMgr, eUIType _uiType, eUIMatchType _matchType)
        {
            assetMgr = _assetMgr;
            cacheMgr = _cacheMgr;
            uiType = _uiType;
            matchType = _matchType;
        }

        public void Init()
        {
            // If a "UIRoot" object already exists, nothing is built and its top object is the
            // root. The NGUI branch builds nothing either.
            uiRoot = GameObject.Find("UIRoot");
            if (uiRoot == null)
            {
                if (uiType == eUIType.UGUI)
                {
                    CreateUGUIRoot();
                }
                else if (uiType == eUIType.NGUI)
                {

                }
            }
            else
            {
                root = uiRoot.transform.root.gameObject;
            }
        }

        public bool IsInited()
        {
            // Sizes are compared with exact float equality, so any difference from APP_WIDTH by
            // APP_HEIGHT keeps this false.
            return assetMgr.IsInited() && uiRoot != null && root.GetComponent<RectTransform>().sizeDelta.x == Const.APP_WIDTH &&
                root.GetComponent<RectTransform>().sizeDelta.y == Const.APP_HEIGHT;
        }

        public bool CanSkip()
        {
            return false;
        }

        public void Dispose()
        {

        }

        public Camera GetUICam()
        {
            return uiCam;
        }

        public int GetCurrentUILayer()
        {
            return currentUILayer;
        }

        public int GetTotalUILayer()
        {
            return totalUILayer;
        }


        private void CreateUGUIRoot()
        {
            // Canvas is added first so the scaler and raycaster added later attach to an existing
            // Canvas.
            root = new GameObject("UI");
            root.Reset();
            root.AddComponent<DontDestroyCom>();
            CreateCanvas(root);
            if (matchType == eUIMatchType.Default)
            {
                CreateCanvasScaler(root);
            }
            else
            {
                CreateCanvasFollow(root);
            }
            CreateRoot(root);
            CreateGraphicRay(root);
            CreateEventSystem(root);
        }

        /// <summary>
        /// 创建Canvas
        /// </summary>
        private Canvas CreateCanvas(GameObject r)
        {
            Canvas canvas = r.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            // The camera sits at local z -1000 and the plane at distance 100, so UI is drawn well
            // in front of it.
            canvas.worldCamera = CreateUGUICamera(r);
            canvas.planeDistance = 100;
            canvas.sortingOrder = 0;
            // The root goes on the UI layer, which the camera's culling mask includes.
            r.layer = LayerMask.NameToLayer("UI");
            RectTransform rect = canvas.gameObject.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(Const.APP_WIDTH, Const.APP_HEIGHT);
            return canvas;
        }

        private Camera CreateUGUICamera(GameObject r)
        {
            GameObject go = new GameObject("UICamera");
            go.transform.SetParent(r.transform, false);
            go.Reset();
            // Tagged MainCamera, so Camera.main returns this UI camera.
            go.tag = "MainCamera";
            go.transform.localPosition = new Vector3(0, 0, -1000);
            uiCam = go.AddComponent<Camera>();
            uiCam.cullingMask = LayerMask.GetMask(new string[] { "UI", "Game" });
            uiCam.clearFlags = CameraClearFlags.SolidColor;
            uiCam.backgroundColor = Color.black;
            uiCam.orthographic = true;
            uiCam.orthographicSize = 5.0f;
            return uiCam;
        }

        private void CreateCanvasScaler(GameObject root)
        {
            CanvasScaler scaler = root.AddComponent<CanvasScaler>();
            scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            scaler.referenceResolution = new Vector2(Const.APP_WIDTH, Const.APP_HEIGHT);
            // A value of 0 makes scaling follow width only: a screen twice APP_WIDTH wide scales
            // the UI by 2 whatever its height.
            scaler.matchWidthOrHeight = 0;
            scaler.scaleFactor = 1.0f;
            scaler.referencePixelsPerUnit = 100;
        }

        /// <summary>
        /// 创建Canvas跟随组件
        /// </summary>
        private void CreateCanvasFollow(GameObject root)
        {
            UGUIWHScaleCom follow = root.AddComponent<UGUIWHScaleCom>();
            follow.mode = eUGUIRectTransformScaleMode.both;
        }

        /// <summary>
        /// 创建GUI根对象
        /// </summary>
        private void CreateRoot(GameObject r)
        {
            uiRoot = new GameObject("UIRoot");
            uiRoot.layer = LayerMask.NameToLayer("UI");
            uiRoot.AddComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
            uiRoot.transform.SetParent(r.transform);
            uiRoot.Reset();
        }

        /// <summary>
        /// 创建射线投射
        /// </summary>
        private void CreateGraphicRay(GameObject r)
        {
            GraphicRaycaster ray = r.AddComponent<GraphicRaycaster>();
            // Back-facing graphics get no hits, and with BlockingObjects.None no 2D or 3D
            // colliders stop UI raycasts.
            ray.ignoreReversedGraphics = true;
            ray.blockingObjects = GraphicRaycaster.BlockingObjects.None;
        }

        private void CreateEventSystem(GameObject r)
        {
            GameObject go = new GameObject("EventSystem");
            go.AddComponent<EventSystem>();
            go.AddComponent<StandaloneInputModule>();
            go.transform.SetParent(r.transform);
        }


        public T Add<T>() where T : UIObject, new()
        {
            for (int i = 0; i < m_currentUI.Count; i++)
            {
                // A panel already open is shown again and returned as it is; it gets no new prefab
                // and no new sort order.
                if (m_currentUI[i].GetType() == typeof(T))
                {
                    m_currentUI[i].Show();
                    return m_currentUI[i] as T;
                }
            }
            T newUI = new T();
            // Type.ToString gives the namespace-qualified name, which Add(string) lowercases to
            // find the prefab.
            GameObject go = Add(newUI.GetType().ToString());
            UIConfigData data = UIConfig.GetUIConfig<T>();
            if (data != null && data.m_inEffects.Count > 0)
            {
                UIPanelTweenCtrl.PushTweenInHandler(go, data.m_inEffects);
            }

            // A panel reporting -1 gets the next step of 10 above currentUILayer; any other value
            // is used as a fixed order and leaves both counters unchanged.
            int layer = newUI.GetCurrentSortLayer();
            //如果是置顶则要生产一个新的Layer
            if (newUI.GetCurrentSortLayer() == -1)
            {
                layer = currentUILayer += 10;
                totalUILayer += 10;
                newUI.SetCurrentSortLayer(layer);
            }
            // The canvas and m_go are set before Init, so Init already sees the instantiated
            // object with its canvas.
            AddCanvas(go, layer);
            newUI.m_go = go;
            newUI.Init();
            m_currentUI.Add(newUI);
            return newUI;
        }

        private void AddCanvas(GameObject go, int layer)
        {
            Canvas canvas = go.AddComponent<Canvas>();
            // overrideSorting lets this nested canvas sort by its own sortingOrder instead of the
            // root canvas's order 0.
            canvas.overrideSorting = true;
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = uiCam;
            canvas.sortingOrder = layer;
            LayerMask mask = new LayerMask();
            mask.value = LayerMask.GetMask(new string[] { "UI" });
            go.GetMissingComponent<UIGraphicRaycaster>().SetLayerMask(mask);
        }

        public GameObject CreateMask(int layer)
        {
            //已经有缓存了，直接返回
            if (mask != null)
            {
                // A reused mask only changes its sort order; its parent and sibling position stay
                // where they were.
                mask.GetMissingComponent<Canvas>().sortingOrder = layer;
                return mask;
            }
            mask = new GameObject("Mask");
            GameObject bg = new GameObject("BG");
            bg.transform.SetParent(mask.transform);
            bg.transform.localPosition = Vector3.zero;
            bg.transform.localScale = Vector3.one;
            Image img = bg.AddComponent<Image>();
            // Black at 75% opacity with raycastTarget on, so the mask dims and catches clicks
            // meant for panels behind it.
            img.color = new Color(0, 0, 0, 0.75f);
            img.rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height);
            img.raycastTarget = true;
            // Here the second argument is the Unity layer applied to every descendant, while
            // AddCanvas takes a canvas sortingOrder.
            AddToRoot(mask, GetLayer());
            AddCanvas(mask, layer);
            return mask;
        }

        public T Get<T>() where T : UIObject
        {
            for (int i = 0; i < m_currentUI.Count; i++)
            {
                if (m_currentUI[i].GetType() == typeof(T))
                {
                    return m_currentUI[i] as T;
                }
            }
            return null;
        }

        public void Close<T>(bool force = false) where T : UIObject
        {
            T ui = Get<T>();
            if (ui != null)
            {
                // A system panel that is only hidden keeps its layer.
                if (!ui.isSystemUI || force)
                    totalUILayer -= 10;
                // Close<T> adjusts totalUILayer first; currentUILayer is never lowered.
                Close(ui, force);
            }
        }

        private void Close(UIObject ui, bool force = false)
        {
            // A system panel closed without force stays in m_currentUI hidden, so a later Add<T>
            // shows the same instance again.
            if (ui.isSystemUI && !force)
                ui.Hide();
            else
            {
                m_currentUI.Remove(ui);
                ui.Close();
            }
        }

        public UILuaPanel AddLuaPanel(string name)
        {
            // Unlike Add<T>, no open panel with this name is looked up, so calling twice opens two
            // panels with the same name.
            GameObject go = Add(name);
            UILuaPanel ui = new UILuaPanel();
            ui.m_go = go;
            ui.Init();
            ui.name = name;
            m_currentUI.Add(ui);
            int layer = ui.GetCurrentSortLayer();
            if (ui.GetCurrentSortLayer() == -1)
            {
                // Panels from this path reporting -1 advance the counters by 2, not by 10 as in
                // Add<T>.
                layer = currentUILayer += 2;
                totalUILayer += 2;
            }

            AddCanvas(go, layer);
            // The chosen order is stored back on the panel even when it came from the panel
            // itself.
            ui.SetCurrentSortLayer(layer);
            return ui;
        }

        public GameObject Add(string name)
        {
            return Add(name, GetLayer());
        }

        public GameObject Add(string name, int layer)
        {
            GameObject go = null;
            // Resource names are looked up lowercased in both sources; the cache wins, and the
            // instance keeps the caller's spelling as its name.
            if (cacheMgr.GetResource(name.ToLower()) != null)
            {
                go = (GameObject)GameObject.Instantiate(cacheMgr.GetResource(name.ToLower()));
            }
            else
            {
                go = GameObject.Instantiate(assetMgr.LoadFromResource<GameObject>(eAssetType.UI, name.ToLower()));
            }
            go.name = name;
            AddToRoot(go, layer);
            return go;
        }

        private void AddToRoot(GameObject ui, int layer)
        {
            ui.transform.SetParent(uiRoot.transform);
            ui.transform.localPosition = Vector3.zero;
            ui.transform.localScale = Vector3.one;
            ui.IterateGameObject((go) =>
            {
                go.layer = layer;
            });
        }

        public UILuaPanel Get(string name)
        {
            for (int i = 0; i < m_currentUI.Count; i++)
            {
                // The is test also matches subclasses of UILuaPanel, while CloseLuaPanel requires
                // the exact type.
                if (m_currentUI[i] is UILuaPanel && ((UILuaPanel)m_currentUI[i]).name.Equals(name))
                {
                    return (UILuaPanel)m_currentUI[i];
                }
            }
            return null;
        }

        public void CloseLuaPanel(string name)
        {
            // The list is searched from its end, so of several panels sharing a name the most
            // recently added one is closed, and the break stops after it.
            for (int i = m_currentUI.Count - 1; i > -1; i--)
            {
                if (i > m_currentUI.Count - 1)
                    continue;
                if (m_currentUI[i].GetType() == typeof(UILuaPanel) && ((UILuaPanel)m_currentUI[i]).name.Equals(name))
                {
                    UIObject ui = m_currentUI[i];
                    // The panel leaves m_currentUI before its Close runs.
                    m_currentUI.Remove(ui);
                    ui.Close();
                    break;
                }
            }
        }

        private int GetLayer()
        {
            // Unity layer index of "UI", used for GameObject.layer; unrelated to the canvas
            // sortingOrder values.
            return LayerMask.NameToLayer("UI");
        }

        public void AddMask(UIObject uiObj)
        {
            // The local variable refers to the same object CreateMask stores in the field. The
            // mask sorts one below the panel, so a panel at 30 gets a mask at 29.
            GameObject mask = CreateMask(uiObj.GetCurrentSortLayer() - 1);
            //放最后
            mask.transform.SetAsLastSibling();
            int uiIndex = uiObj.m_go.transform.GetSiblingIndex();
            mask.transform.SetSiblingIndex(uiIndex);
            // Entries are appended without a duplicate check; the last entry is the panel
            // CloseMask moves the mask back to.
            maskUIs.Add(uiObj);
        }

        public void CloseMask(UIObject uiObj)
        {
            if (maskUIs.Count > 0)
            {
                if (maskUIs.Contains(uiObj))
                {
                    maskUIs.Remove(uiObj);
                    // When other masked panels remain, the mask is moved in front of the most
                    // recently added one and sorts one step below it. Only the last removal
                    // destroys it. A panel that was never masked leaves everything unchanged.
                    if (maskUIs.Count > 0)
                    {
                        UIObject latestObj = maskUIs[maskUIs.Count - 1];
                        int maskIndex = latestObj.m_go.transform.GetSiblingIndex();
                        mask.transform.SetSiblingIndex(maskIndex);
                        mask.GetComponent<Canvas>().sortingOrder = latestObj.GetCurrentSortLayer() - 1;
                    }
                    else
                    {
                        GameObject.Destroy(mask);
                        mask = null;
                    }
                }
            }
        }

        public void ClearAll()
        {
            for (int i = m_currentUI.Count - 1; i > -1; i--)
            {
                // Walking backwards keeps removals from skipping entries; without force, system
                // panels are only hidden and stay in the list. Counters and the mask are left
                // unchanged.
                Close(m_currentUI[i]);
            }
        }
    }
}
