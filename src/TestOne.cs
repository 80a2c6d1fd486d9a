/*
 * Deactivates its own GameObject on start, so Update's log runs only once the object is
 * reactivated.
 */
using UnityEngine;

public class TestOne : MonoBehaviour
{
    private void Start()
    {
        gameObject.SetActive(false);
    }

    private void Update()
    {
        Debug.Log("运行");
    }
}
