// Stand-in for DOTween Pro's DOTweenAnimation component: one tween set up in the inspector (here:
// prefab lines) on its object, created on Start and replayed by DORestart.
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public enum DOTweenAnimationType { None, Scale, Fade }
}

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public float duration = 1;
        public float delay;
        public float endValueFloat; // Fade: the end alpha
        public Vector3 endValueV3;  // Scale
        public Tween tween;

        void Start()
        {
            if (tween == null) DORestart(true);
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
            Transform tr = transform;
            switch (animationType)
            {
                case DOTweenAnimationType.Scale: tween = tr.DOScale(endValueV3, duration); break;
                case DOTweenAnimationType.Fade: tween = tr.GetComponent<Graphic>().DOFade(endValueFloat, duration); break;
                default: return;
            }
            tween.SetDelay(delay);
        }
    }
}
