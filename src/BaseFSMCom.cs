using UnityEngine;

/// <summary>
/// Base component of state-machine controllers such as ChapterCom.
/// </summary>
public class BaseFSMCom : MonoBehaviour
{
    protected virtual void Awake()
    {
    }
}
