// Stand-in for DOTween (Demigiant): Tween, Tweener, TweenerCore, the shortcut, settings and UI
// module extensions src calls, and the hidden [DOTween] runner that updates every live tween on the
// frame loop (Time.deltaTime, or Time.unscaledDeltaTime after SetUpdate(true)).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// Only these two eases exist here; the DOTween Ease enum has many more, with OutQuad as its
    /// default, as in this stub.
    /// </summary>
    public enum Ease { InOutSine, OutQuad }

    public enum RotateMode { FastBeyond360 }

    public abstract class Tween
    {
        public float timeScale = 1;
        public TweenCallback onComplete;
        internal UnityEngine.Object target;
        internal float duration, delay, position;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool isIndependentUpdate, started, killed;

        internal abstract void Startup();      // reads the start value, on the first update after the delay
        internal abstract void Apply(float t); // sets the target at eased progress t (0 = start, 1 = end)

        internal void Update(float dt)
        {
            dt *= timeScale;
            if (delay > 0) { delay -= dt; if (delay > 0) return; dt = -delay; delay = 0; }
            if (!started) { started = true; Startup(); }
            position += dt;
            while (duration > 0 && position >= duration && (loops < 0 || completedLoops < loops - 1)) { position -= duration; completedLoops++; }
            bool complete = loops >= 0 && completedLoops >= loops - 1 && position >= duration;
            float u = duration > 0 ? Math.Min(position / duration, 1f) : 1f;
            Apply(EaseValue(ease, loopType == LoopType.Yoyo && completedLoops % 2 == 1 ? 1 - u : u));
            if (complete) Complete();
        }

        internal void KillTween(bool complete)
        {
            if (killed) return;
            if (complete) { if (!started) { started = true; Startup(); } Apply(1); Complete(); }
            killed = true;
        }

        // As DOTween's safe mode: an exception in a callback is logged and the tweens go on.
        void Complete()
        {
            killed = true;
            try { if (onComplete != null) onComplete(); }
            catch (Exception e) { Debug.LogWarning("DOTween: an error inside a tween callback was taken care of > " + e); }
        }

        static float EaseValue(Ease e, float t)
        {
            switch (e)
            {
                case Ease.InOutSine: return (1 - (float)Math.Cos(t * Math.PI)) / 2;
                default: return t * (2 - t); // OutQuad
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public static class ShortcutExtensions
    {
        // snapping (always false in src) is not applied.
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return To<Vector3, Vector3, VectorOptions>(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, ValuePlugins.Vector);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To<Vector3, Vector3, VectorOptions>(target, () => target.localPosition,
                v => { Vector3 p = target.localPosition; p.y = v.y; target.localPosition = p; }, new Vector3(0, endValue, 0), duration, ValuePlugins.Vector);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To<Vector3, Vector3, VectorOptions>(target, () => target.localScale, v => target.localScale = v, endValue, duration, ValuePlugins.Vector);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        // mode: FastBeyond360 (the only one src uses) goes the whole way, angle by angle.
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return To<Quaternion, Vector3, QuaternionOptions>(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, ValuePlugins.Vector);
        }

        // Kills the tweens whose target is this component; returns how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTweenComponent.Kill(target, complete);
        }

        internal static TweenerCore<T1, T2, TPlugOptions> To<T1, T2, TPlugOptions>(UnityEngine.Object target, Func<T2> getter, Action<T2> setter,
            T2 endValue, float duration, ValuePlugin<T2> plugin) where TPlugOptions : struct
        {
            TweenerCore<T1, T2, TPlugOptions> t = new TweenerCore<T1, T2, TPlugOptions>
            { target = target, getter = getter, setter = setter, endValue = endValue, duration = duration, plugin = plugin };
            DOTweenComponent.Add(t);
            return t;
        }
    }

    public static class DOTweenModuleUI
    {
        // Fades the alpha only, as DOTween does.
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
        {
            return ShortcutExtensions.To<Color, Color, ColorOptions>(target, () => target.color,
                c => { Color k = target.color; k.a = c.a; target.color = k; }, new Color(0, 0, 0, endValue), duration, ValuePlugins.Alpha);
        }
    }

    public static class TweenSettingsExtensions
    {
        // loops: number of cycles, -1 = infinite.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            t.KillTween(complete);
        }
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal Func<T2> getter;
        internal Action<T2> setter;
        internal T2 startValue, endValue;
        internal ValuePlugin<T2> plugin;

        internal override void Startup()
        {
            startValue = getter();
        }

        internal override void Apply(float t)
        {
            setter(plugin.Evaluate(startValue, endValue, t));
        }
    }

    // The hidden runner on the [DOTween] object (DontDestroyOnLoad), made on the first tween.
    internal class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent inst;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (inst == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                inst = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        internal static int Kill(UnityEngine.Object target, bool complete)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || t.target != target) continue;
                t.KillTween(complete);
                n++;
            }
            return n;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed) continue;
                if (t.target == null) t.killed = true;
                else t.Update(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            tweens.RemoveAll(t => t.killed);
        }
    }
}

namespace DG.Tweening.Plugins
{
    // How a tween's value goes from start to end.
    internal class ValuePlugin<T>
    {
        internal Func<T, T, float, T> Evaluate;
    }

    internal static class ValuePlugins
    {
        internal static readonly ValuePlugin<Vector3> Vector = new ValuePlugin<Vector3>
        { Evaluate = (a, b, t) => a + (b - a) * t };

        internal static readonly ValuePlugin<Color> Alpha = new ValuePlugin<Color>
        { Evaluate = (a, b, t) => new Color(a.r, a.g, a.b, a.a + (b.a - a.a) * t) };
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
    }

    public struct QuaternionOptions
    {
    }

    public struct ColorOptions
    {
    }
}
