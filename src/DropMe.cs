/*
 * Receives UI drop events, but its handlers do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropMe : MonoBehaviour, IDropHandler
{
    public void OnEnable()
    {

    }

    public void OnDrop(PointerEventData data)
    {
       
    }
}
