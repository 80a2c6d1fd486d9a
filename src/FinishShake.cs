using UnityEngine;

public class FinishShake : StateMachineBehaviour
{
    public FinishShake() {}
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
        // Reset before the event so listeners see the shake already finished; the event carries
        // the animator's parent transform.
        animator.SetBool("canShake", false);
        EvtDispatcher.Trigger(Events.OnClickPackageFirework, animator.transform.parent);
    }
}
