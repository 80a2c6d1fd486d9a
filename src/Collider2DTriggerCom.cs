/*
 * Relays Unity's 2D trigger and collision messages on this GameObject to public delegates, so
 * other code can subscribe to physics events without writing its own MonoBehaviour. Each message
 * is passed on only when its delegate is set; unset ones are ignored. Unity sends these messages
 * only when the object has a Collider2D and a Rigidbody2D takes part in the contact.
 */
using UnityEngine;

public class Collider2DTriggerCom : MonoBehaviour
{
    public System.Action<Collider2D> OnTriggerEnter;
    public System.Action<Collider2D> OnTriggerStay;
    public System.Action<Collider2D> OnTriggerExit;
    public System.Action<Collision2D> OnCollisionEnter;
    public System.Action<Collision2D> OnCollisionStay;
    public System.Action<Collision2D> OnCollisionExit;


    #region Monobehaviour
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (OnTriggerEnter != null) { OnTriggerEnter(collision); }
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        if (OnTriggerStay != null) { OnTriggerStay(collision); }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (OnTriggerExit != null) { OnTriggerExit(collision); }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (OnCollisionEnter != null) { OnCollisionEnter(collision); }
    }
    void OnCollisionStay2D(Collision2D collision)
    {
        if (OnCollisionStay != null) { OnCollisionStay(collision); }
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        if (OnCollisionExit != null) { OnCollisionExit(collision); }
    }
    #endregion
}
