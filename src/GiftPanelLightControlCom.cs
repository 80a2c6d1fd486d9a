/*
 * One light with a closed visual (child 0) and an open visual (child 1), switched by OpenLight and
 * CloseLight. When a 2D collider enters its trigger, it invokes CloseAll, which its group wires to
 * close every light. It then opens itself if ReadyToShowOneByOne was called, which leaves it the
 * only lit light.
 */
using UnityEngine;

public class GiftPanelLightControlCom : MonoBehaviour
{
    private Transform lightOpen;
    private Transform lightClose;
    private bool canShowOneByOne;

    public System.Action CloseAll;

    public void ReadyToShowOneByOne()
    {
        canShowOneByOne = true;
    }

    void Awake()
    {
        lightClose = transform.GetChild(0);
        lightOpen = transform.GetChild(1);
    }
    public void OpenLight()
    {
        lightOpen.gameObject.SetActive(true);
        lightClose.gameObject.SetActive(false);
    }
    public void CloseLight()
    {
        lightOpen.gameObject.SetActive(false);
        lightClose.gameObject.SetActive(true);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (CloseAll != null)
        {
            CloseAll();
        }
        if (canShowOneByOne)
        {
            OpenLight();
        }
    }
}
