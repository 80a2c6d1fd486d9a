// Stand-in for DOTween Pro's DOTweenAnimation component: one tween set up in the inspector (here:
// prefab lines) on its object, created on Start when autoPlay and replayed by DORestart.
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public enum DOTweenAnimationType { None, Move, LocalMove, Rotate, LocalRotate, Scale, Fade }
}

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public Component target; // null: its own transform, or its own Graphic for Fade
        public float duration = 1;
        public float delay;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        public float endValueFloat; // Fade: the end alpha
        public Vector3 endValueV3;  // Move, LocalMove, Rotate, LocalRotate (euler), Scale
        public bool isRelative;
        public bool autoPlay = true;
        public bool autoKill = true; // a finished tween is dropped either way; DORestart makes a new one
        public Tween tween;

        void Start()
        {
            if (autoPlay && tween == null) DORestart(true);
        }

        public void DORestart()
        {
            DORestart(false);
        }

        // Rewinds the target to the start value of the last play (fromHere: starts from where it
        // is now) and plays the tween again.
        public void DORestart(bool fromHere)
        {
            if (tween != null)
            {
                if (!fromHere && tween.started) tween.Apply(0);
                tween.KillTween(false);
            }
            Transform tr = (target != null ? target : this).transform;
            switch (animationType)
            {
                case DOTweenAnimationType.Move: tween = tr.DOMove(endValueV3, duration); break;
                case DOTweenAnimationType.LocalMove: tween = tr.DOLocalMove(endValueV3, duration); break;
                case DOTweenAnimationType.Rotate: tween = tr.DORotate(endValueV3, duration); break;
                case DOTweenAnimationType.LocalRotate: tween = tr.DOLocalRotate(endValueV3, duration); break;
                case DOTweenAnimationType.Scale: tween = tr.DOScale(endValueV3, duration); break;
                case DOTweenAnimationType.Fade: tween = (target as Graphic ?? tr.GetComponent<Graphic>()).DOFade(endValueFloat, duration); break;
                default: return;
            }
            tween.isRelative = isRelative;
            tween.SetDelay(delay).SetEase(easeType).SetLoops(loops, loopType);
        }
    }
}
