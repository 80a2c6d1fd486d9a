/*
 * Logs the object's name followed by its local position once, when the component starts.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    private void Start()
    {
        Debug.Log(gameObject.name + transform.localPosition);
    }

    private void Update()
    {
    }
}
