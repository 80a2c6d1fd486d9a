/*
 * Passes a click on the first Button found on this object or its children to onClickItemStop, with
 * itself as the argument; when no callback is set, the click is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemStopCom : MonoBehaviour
{
    private Button clickBtn;
    public System.Action<ItemStopCom> onClickItemStop;
    public Item ownItem;
    void Awake()
    {
        clickBtn = transform.GetComponentInChildren<Button>();
        clickBtn.onClick.AddListener(OnClickBtn);
    }

    private void OnClickBtn()
    {
        if (onClickItemStop == null)
        {
            return;
        }
        onClickItemStop(this);
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
