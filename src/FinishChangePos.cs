using UnityEngine;

public class FinishChangePos : StateMachineBehaviour
{
    public FinishChangePos() {

    }
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
        // Clearing the flag on exit keeps the transition from firing again after the state ends.
        animator.SetBool("ChangePos", false);  
    }
}
