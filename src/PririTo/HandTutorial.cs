/*
 * Shows a hand-gesture hint on a TutorialHandPanel and finishes when the player performs the
 * matching pointer action. OnStart opens the panel, starts a tap or swipe animation at the given
 * positions, then wires the panel's click, down and up callbacks. A Tap step finishes on click,
 * SwipeOut on pointer up and SwipeBetween on pointer down. Each finishing handler calls OnFinish
 * before closing the panel.
 */
using UnityEngine;

namespace PririTo
{   
    public class HandTutorial : BaseTutorial
    {
        GameObject handGo;

        eTutorialHandType type;

        Vector3 pos1;

        Vector3 pos2;

        TutorialHandPanel handPnl;

        Vector3 handPos1;

        Vector3 handPos2;
        public HandTutorial(eTutorialHandType t, Vector3 p1, Vector3 p2, bool force = true) : base(force)
        {

            type = t;
            pos1 = p1;
            pos2 = p2;

        }



        public override void OnStart()
        {
            MakeHandUI();
            RegisterListener();
        }

        private void MakeHandUI()
        {
            handPnl = Mgr.uiMgr.Add<TutorialHandPanel>();
            switch (this.type)
            {
                case eTutorialHandType.Tap:
                    handPnl.Click(this.pos1);
                    break;
                case eTutorialHandType.SwipeBetween:
                    // Yoyo moves the hand back and forth between the two points, while Restart
                    // below snaps it back to pos1 at the start of each loop.
                    handPnl.WaveFromTo(pos1, pos2, DG.Tweening.LoopType.Yoyo);
                    break;
                case eTutorialHandType.SwipeOut:
                    handPnl.WaveFromTo(pos1, pos2, DG.Tweening.LoopType.Restart);
                    break;
                default:
                    break;
            }
        }



        void RegisterListener()
        {
            // Must run after MakeHandUI, because handPnl is only assigned there and would still be
            // null before it.
            handPnl.onClick = OnClick;
            handPnl.onClickUp = OnClickUp;
            handPnl.onClickDown = OnClickDown;
        }

        void OnClick()
        {
            if (this.type == eTutorialHandType.Tap)
            {
                OnFinish();
                Mgr.uiMgr.Close<TutorialHandPanel>(false);
            }
        }

        void OnClickUp()
        {
            // Records the hand container's local position at release, before the finish check.
            this.handPos2 = this.handPnl.GetHandPos();
            if (this.type == eTutorialHandType.SwipeOut)
            {
                OnFinish();
                Mgr.uiMgr.Close<TutorialHandPanel>(false);
            }
        }

        void OnClickDown()
        {
            this.handPos1 = this.handPnl.GetHandPos();
            if (this.type == eTutorialHandType.SwipeBetween)
            {
                OnFinish();
                Mgr.uiMgr.Close<TutorialHandPanel>(false);
            }
        }

    }
}
