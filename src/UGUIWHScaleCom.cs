/*
 * Sets a RectTransform's sizeDelta to the screen's pixel width, height or both, as mode says, at
 * Start and 0.01 seconds after each enable, also in edit mode. Objects without a RectTransform are
 * left alone. sizeDelta matches the rect size only when the anchors meet at a point.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UGUIWHScaleCom : MonoBehaviour
{
    public eUGUIRectTransformScaleMode mode = eUGUIRectTransformScaleMode.withWidth;

    // Use this for initialization
    void Start()
    {
        Resize();
    }
    void OnEnable()
    {
        Invoke("Resize", 0.01f);        
    }
    void Resize()
    {
        RectTransform rect = gameObject.GetComponent<RectTransform>();
        if (rect != null)
        {
            if (mode == eUGUIRectTransformScaleMode.withHeight)
            {
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, Screen.height);
            }
            else if (mode == eUGUIRectTransformScaleMode.withWidth)
            {                
                rect.sizeDelta = new Vector2(Screen.width, rect.sizeDelta.y);
            }
            else if(mode == eUGUIRectTransformScaleMode.both)
            {        
                rect.sizeDelta = new Vector2(Screen.width, Screen.height);
            }
        }
    }
}
