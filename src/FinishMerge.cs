using UnityEngine;

public class FinishMerge : StateMachineBehaviour
{
    public FinishMerge() {}
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
        // Cleared on entry, not exit, so the merge cannot retrigger while its own animation plays.
        animator.SetBool("CanMerge", false);
        // Both events receive the ItemCom found from the animator upward, which is null if none
        // exists.
        EvtDispatcher.Trigger(Events.OnMergeChangeImg, animator.GetComponentInParent<ItemCom>());
        EvtDispatcher.Trigger(Events.OnShowGetExperienceEff, animator.GetComponentInParent<ItemCom>());
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
    }
}
