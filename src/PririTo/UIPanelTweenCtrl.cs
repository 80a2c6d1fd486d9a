/*
 * Starts panel entry and exit animations with DOTween, chosen from a list of eUIEffect values.
 * Each matching effect is applied in turn rather than only one. PushTweenInHandler handles the
 * "in" effects, and PopTweenOutHandler handles the "out" effects and reports whether any matched.
 * Each position and scale tween first snaps the object to its start value and then tweens for 0.8
 * seconds with SetUpdate(true), so it runs on unscaled time and keeps playing while Time.timeScale
 * is zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace PririTo
{
    public class UIPanelTweenCtrl
    {
        public static float m_fCommonDuration = 1.5f;

        /// <summary>
        /// Horizontal entry starts one screen width to the right in local space and slides to zero;
        /// for example, on a 1920-wide screen it starts at x = 1920. Vertical entry starts one
        /// screen height up. If both are present, the vertical call resets the position last.
        /// </summary>
        public static void PushTweenInHandler(GameObject go, List<eUIEffect> options)
        {
            if (options.Contains(eUIEffect.TweenAlphaIn))
            {
                AnimObjAlpha(go, 0, 1);
            }
            if (options.Contains(eUIEffect.TweenHorizontalIn))
            {
                AnimObjPos(go, new Vector3(Screen.width, 0), Vector3.zero);
            }
            if (options.Contains(eUIEffect.TweenVerticalIn))
            {
                AnimObjPos(go, new Vector3(0, Screen.height), Vector3.zero);
            }
            if (options.Contains(eUIEffect.TweenScaleIn))
            {
                AnimObjScale(go, Vector3.zero, Vector3.one);
            }
        }

        public static bool PopTweenOutHandler(GameObject go, List<eUIEffect> options)
        {
            // A null or empty list starts nothing and returns false; the return value is true only
            // when at least one "out" effect matched.
            if (options == null || options.Count == 0)
            {
                return false;
            }

            bool has = false;
            if (options.Contains(eUIEffect.TweenAlphaOut))
            {
                has = true;
                AnimObjAlpha(go, 1, 0);
            }
            if (options.Contains(eUIEffect.TweenHorizontalOut))
            {
                has = true;
                // Horizontal exit leaves toward the left, opposite to the horizontal entry, and
                // vertical exit leaves downward.
                AnimObjPos(go, Vector3.zero, new Vector3(-Screen.width, 0));
                AnimObjAlpha(go, 1, 0);
            }
            if (options.Contains(eUIEffect.TweenVerticalOut))
            {
                has = true;
                AnimObjPos(go, Vector3.zero, new Vector3(0, -Screen.height));
                AnimObjAlpha(go, 1, 0);
            }
            if (options.Contains(eUIEffect.TweenScaleOut))
            {
                has = true;
                AnimObjScale(go, Vector3.one, Vector3.zero);
                AnimObjAlpha(go, 1, 0);
            }
            return has;
        }

        public static void AnimObjAlpha(GameObject obj, float from, float to)
        {

        }

        /// <summary>
        /// When a UGUIScaleWithCom is present, it is disabled for the duration of the tween. The
        /// target is multiplied by its GetScale ratio with z fixed at 1; for example, a target of
        /// one with ratio (0.8, 0.9) tweens to (0.8, 0.9, 1). The starting scale is not multiplied.
        /// onComplete re-enables the component and calls Resize.
        /// </summary>
        public static void AnimObjScale(GameObject obj, Vector3 from, Vector3 to)
        {
            if (obj.GetComponent<UGUIScaleWithCom>() != null)
            {
                obj.GetComponent<UGUIScaleWithCom>().enabled = false;
                var ratio = obj.GetComponent<UGUIScaleWithCom>().GetScale();
                to = new Vector3(to.x * ratio.x, to.y * ratio.y, 1);
            }
            // The start value is assigned before DOScale so the tween begins from it rather than
            // from the current scale.
            obj.transform.localScale = from;
            Tweener tweenScale = obj.transform.DOScale(to, 0.8f);
            tweenScale.SetUpdate(true);
            tweenScale.onComplete = () =>
            {
                if (obj.GetComponent<UGUIScaleWithCom>() != null)
                {
                    obj.GetComponent<UGUIScaleWithCom>().enabled = true;
                    obj.GetComponent<UGUIScaleWithCom>().Resize();
                }
            };
        }

        public static void AnimObjPos(GameObject obj, Vector3 from, Vector3 to)
        {
            obj.transform.localPosition = from;
            Tweener tweenPos = obj.transform.DOLocalMove(to, 0.8f);
            tweenPos.SetUpdate(true);
        }

        // 弹出样式动画时参数设置。数据可修改调试 
        public static AnimationCurve _curve1 = new AnimationCurve(new Keyframe(0, 0, 1.238284f, 1.238284f), new Keyframe(0.2262819f, 0.9365636f, 1.463579f, 1.463579f), new Keyframe(0.5467752f, 1f, 0.0411272f, 0.0411272f));
        public static AnimationCurve _curve2 = new AnimationCurve(new Keyframe(0, 0, -0.008f, 0), new Keyframe(0.7f, 1.06f, 0.8485f, 1.092f), new Keyframe(0.75f, 1.055f, 0, 0), new Keyframe(1, 1, 1, 1));
    }
}
