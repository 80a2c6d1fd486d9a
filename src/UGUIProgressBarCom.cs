/*
 * Shows a 0 to 1 value by resizing a foreground Image along one axis. Start records the full size
 * of the foreground and moves its pivot to the edge the bar grows from. SetProgress stores a
 * clamped target and, when smooth is zero, applies it at once. Update measures the current
 * fraction from the rect every frame and moves the size toward the target. Both SetProgress and
 * Update assume Start has already recorded the full size.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUIProgressBarCom : MonoBehaviour
{
    /// <summary>
    /// The fraction of the remaining gap covered per frame by Mathf.Lerp. For example, 0.1 closes
    /// 10% each frame, so the motion slows as it nears the target.
    /// </summary>
    public float smooth;
    public Image fg;
    public Image bg;
    /// <summary>
    /// Zero means the size is read from fg's rect at Start; a non-zero inspector value is kept as
    /// the full length.
    /// </summary>
    public float fgHeight = 0;
    public float fgWidth = 0;
    public float targetProgress = 0;

    public eProgressDirection directionType;

    // Use this for initialization
    void Start()
    {
        InitBG();
        InitFG();
    }

    private void InitBG()
    {
        if (fgWidth == 0)
        {
            fgWidth = fg.rectTransform.rect.width;
        }
        if (fgHeight == 0)
        {
            fgHeight = fg.rectTransform.rect.height;
        }
    }

    private void InitFG()
    {
        // For left-to-right, the pivot sits on the left edge at x = -fgWidth/2. For example, with
        // width 200 the edge is at -100, the left side of a 200-wide area centred on the parent
        // origin, so changing the width moves only the right edge. The other directions mirror
        // this on their own edge and axis.
        Vector3 pos = fg.rectTransform.localPosition;
        if (directionType == eProgressDirection.Horizontal_LeftToRight)
        {
            fg.rectTransform.pivot = new Vector2(0, 0.5f);
            fg.rectTransform.localPosition = new Vector3(-fgWidth / 2, pos.y, pos.z);
        }
        else if (directionType == eProgressDirection.Horizontal_RightToLeft)
        {
            fg.rectTransform.pivot = new Vector2(1, 0.5f);
            fg.rectTransform.localPosition = new Vector3(fgWidth / 2, pos.y, pos.z);
        }
        else if (directionType == eProgressDirection.Vertical_BottomToTop)
        {
            fg.rectTransform.pivot = new Vector2(0.5f, 0);
            fg.rectTransform.localPosition = new Vector3(pos.x, -fgHeight / 2, pos.z);
        }
        else if (directionType == eProgressDirection.Vertical_TopToBottom)
        {
            fg.rectTransform.pivot = new Vector2(0.5f, 1);
            fg.rectTransform.localPosition = new Vector3(pos.x, fgHeight / 2, pos.z);
        }
    }

    public void SetProgress(float v)
    {
        // The instant path changes only the size on the bar's axis and keeps the other dimension
        // as it is.
        targetProgress = Mathf.Clamp(v, 0f, 1f);
        if (smooth == 0)
        {
            var fgsize = fg.rectTransform.sizeDelta;
            if (directionType == eProgressDirection.Horizontal_RightToLeft || directionType == eProgressDirection.Horizontal_LeftToRight)
            {
                fg.rectTransform.sizeDelta = new Vector2(fgWidth * targetProgress, fgsize.y);
            }
            else if (directionType == eProgressDirection.Vertical_BottomToTop || directionType == eProgressDirection.Vertical_TopToBottom)
            {
                fg.rectTransform.sizeDelta = new Vector2(fgsize.x, fgHeight * targetProgress);
            }
        }
    }

    /// <summary>
    /// Any direction that is not horizontal is treated as vertical here. For example, width 50 of
    /// fgWidth 200 reads as 0.25. With a target of 0.8 and smooth 0.1, sizeDelta.x moves toward 160
    /// by 10% of the gap each frame. Once the fraction is within 0.01 of the target it snaps to the
    /// exact size, so the equality check stops further changes.
    /// </summary>
    void Update()
    {
        float p = 0;
        if (directionType == eProgressDirection.Horizontal_RightToLeft || directionType == eProgressDirection.Horizontal_LeftToRight)
        {
            p = fg.rectTransform.rect.width / fgWidth;
        }
        else
        {
            p = fg.rectTransform.rect.height / fgHeight;
        }

        if (p != targetProgress)
        {
            var fgsize = fg.rectTransform.sizeDelta;
            if (Mathf.Abs(p - targetProgress) < 0.01f)
            {
                if (directionType == eProgressDirection.Horizontal_RightToLeft || directionType == eProgressDirection.Horizontal_LeftToRight)
                {
                    fgsize.x = fgWidth * targetProgress;
                }
                else
                {
                    fgsize.y = fgHeight * targetProgress;
                }
            }
            else
            {
                if (directionType == eProgressDirection.Horizontal_RightToLeft || directionType == eProgressDirection.Horizontal_LeftToRight)
                {
                    fgsize.x = Mathf.Lerp(fgsize.x, fgWidth * targetProgress, smooth);
                }
                else
                {
                    fgsize.y = Mathf.Lerp(fgsize.y, fgHeight * targetProgress, smooth);
                }
            }
            fg.rectTransform.sizeDelta = fgsize;
        }
    }
}
