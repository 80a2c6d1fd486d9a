/*
 * Fits a UI element to the screen along one axis. It either scales the element uniformly from a
 * reference screen size or resizes its RectTransform to keep a width to height ratio. Resize runs
 * at Start and again 0.01 seconds after each enable, also in edit mode, and a pending call is
 * cancelled on disable.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UGUIScaleWithCom : MonoBehaviour
{
    public int width = 0;
    public int height = 0;
    public int screenWidth = 0;
    public int screenHeight = 0;
    public eUGUIRectTransformScaleMode mode = eUGUIRectTransformScaleMode.withWidth;

    public bool doScale = false;
    public bool fixRectAsFullFill = false;

    /// <summary>
    /// width / height, set on enable and used when resizing without scaling.
    /// </summary>
    private float whRatio;
    /// <summary>
    /// Set by GetScale and read by FixRectTransform, so GetScale must run first, as Resize does.
    /// </summary>
    private float screenRatio = 1f;

    // Use this for initialization
    void Start()
    {
        Resize();
    }
    void OnEnable()
    {
        whRatio = (float)width/(float)height;
        Invoke("Resize", 0.01f);        
    }
    void OnDisable()
    {
        CancelInvoke();
    }
    public Vector3 GetScale()
    {
        if (mode == eUGUIRectTransformScaleMode.withHeight)
        {
            screenRatio = (float)Screen.height / (float)screenHeight;
        }
        else if (mode == eUGUIRectTransformScaleMode.withWidth)
        {
            screenRatio = (float)Screen.width / (float)screenWidth;
        }
        else if (mode == eUGUIRectTransformScaleMode.both)
        {
            
        }
        return new Vector3(screenRatio, screenRatio, screenRatio);

    }
    public void Resize()
    {
        if (doScale)
        {
            transform.localScale = GetScale();
            // Sets the other axis so the scaled rect spans the screen. E.g. withWidth and
            // screenWidth 1080 on a 2160 by 3840 screen gives scale 2 and height 3840 / 2 = 1920,
            // which is 3840 once scaled.
            if (fixRectAsFullFill)
            {
                FixRectTransform();
            }
        }
        else
        {
            float whScale = 1f;
            RectTransform rect = gameObject.GetComponent<RectTransform>();
            if (rect != null)
            {
                if (mode == eUGUIRectTransformScaleMode.withHeight)
                {
                    whScale = Screen.height / rect.sizeDelta.y;
                    rect.sizeDelta = new Vector2(rect.rect.size.y * whRatio * whScale, rect.sizeDelta.y * whScale);
                }
                else if (mode == eUGUIRectTransformScaleMode.withWidth)
                {
                    // E.g. rect width 540 on a 1080-wide screen with whRatio 0.5 gives whScale 2
                    // and height 540 / 0.5 * 2 = 2160.
                    whScale = Screen.width / rect.rect.size.x;
                    rect.sizeDelta = new Vector2(rect.sizeDelta.x * whScale, rect.rect.size.x / whRatio * whScale);
                }
            }
        }
    }
    void FixRectTransform()
    {
        RectTransform rect = gameObject.GetComponent<RectTransform>();
        if (mode == eUGUIRectTransformScaleMode.withHeight)
        {
            rect.sizeDelta = new Vector2(Screen.width/screenRatio, rect.sizeDelta.y);
        }
        else if (mode == eUGUIRectTransformScaleMode.withWidth)
        {
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, Screen.height / screenRatio);
        }
    }
}
