/*
 * Drives a circular cut-out in a shader on this object's Image to highlight one or two UI targets
 * during a guide step. A start method sets the shader's _Center to the target's canvas position
 * and sets _Silder to the largest distance from that center to a canvas corner. It also points the
 * required EventPermeate at the first target, so touches pass through the overlay to it. Update
 * then eases _Silder toward diameter, which is half the target's diagonal or half the span across
 * both targets. FinishStepGuide stops the easing and sets _Silder to 0, and OnDestroy also sets it
 * to 0.
 */
using UnityEngine;
using UnityEngine.UI;

//用着色器实现圆环裁剪
[RequireComponent(typeof(EventPermeate))]
public class Guide : MonoBehaviour
{
    public GameObject target;
    public GameObject targetSecond;

    /// <summary>
    /// Taken from the Image in a start method and null until one runs. Update and FinishStepGuide
    /// touch it only after canGuide is set.
    /// </summary>
    private Material material; //材质球
    //target中心到对角线的距离
    private float diameter;
    /// <summary>
    /// Ring value last sent to _Silder; only FinishStepGuide resets it to 0.
    /// </summary>
    private float current;
    private bool canGuide = false;
    private float yVelocity;
    private Vector3[] corners = new Vector3[4];
    //targetSecond的四个角
    private Vector3[] cornersSecond = new Vector3[4];

    /// <summary>
    /// 单击光圈引导（对齐target的上下左右）
    /// </summary>
    public void StartGuideSingle(GameObject g)
    {
        target = g;
        gameObject.GetComponent<EventPermeate>().target = target.gameObject;
        Canvas canvas = GameObject.Find("UI").GetComponent<Canvas>();

        // GetWorldCorners fills bottom-left, top-left, top-right and bottom-right, so corners[0]
        // and corners[2] are diagonal opposites. The midpoints below come from the bottom and left
        // edges.
        target.GetComponent<RectTransform>().GetWorldCorners(corners);
        //target中心到对角线的距离
        diameter = Vector2.Distance(WorldToCanvasPos(canvas, corners[0]), WorldToCanvasPos(canvas, corners[2])) / 2;

        //target的屏幕坐标
        var posX = corners[0].x + (corners[3].x - corners[0].x) / 2;
        var posY = corners[0].y + (corners[1].y - corners[0].y) / 2;

        var targetWorldPos = new Vector3(posX, posY, 0);
        //target的ui坐标
        var pos = Vector2.zero;
        // The world point is passed as a screen point, with the Camera taken from the canvas
        // object, to get canvas-local coordinates for the shader.
        RectTransformUtility.ScreenPointToLocalPointInRectangle((canvas.transform as RectTransform), targetWorldPos, canvas.GetComponent<Camera>(), out pos);
        targetWorldPos = new Vector4(pos.x, pos.y, 0, 0);

        //取出该板布材质球
        material = GetComponent<Image>().material;
        material.SetVector("_Center", targetWorldPos);

        (canvas.transform as RectTransform).GetWorldCorners(corners); //引导区所占的ui对应的屏幕四个角
        //计算碰到的最大距离
        for (var i = 0; i < corners.Length; i++)
        {
            // corners now holds the canvas corners, overwriting the target's. current is not reset
            // here, so a larger value left by a guide that was never finished still wins the max.
            current = Mathf.Max(Vector3.Distance(WorldToCanvasPos(canvas, corners[i]), targetWorldPos), current);
        }

        material.SetFloat("_Silder", current);

        canGuide = true;
    }

    /// <summary>
    /// 双击光圈引导（能同时照顾两个target)
    /// </summary>
    public void StartGuideDouble(GameObject g1, GameObject g2)
    {
        target = g1;
        targetSecond = g2;
        // Only g1 receives forwarded touches; g2 is highlighted, but EventPermeate ignores it.
        gameObject.GetComponent<EventPermeate>().target = target.gameObject;
        Canvas canvas = GameObject.Find("UI").GetComponent<Canvas>();

        target.GetComponent<RectTransform>().GetWorldCorners(corners);
        targetSecond.GetComponent<RectTransform>().GetWorldCorners(cornersSecond);

        //target的屏幕坐标
        var posX = corners[0].x + (corners[3].x - corners[0].x) / 2;
        var posY = corners[0].y + (corners[1].y - corners[0].y) / 2;

        //targetSecond的屏幕坐标
        var posXSecond = cornersSecond[0].x + (cornersSecond[3].x - cornersSecond[0].x) / 2;
        var posYSecond = cornersSecond[0].y + (cornersSecond[1].y - cornersSecond[0].y) / 2;

        //target的ui坐标
        var targetWorldPos = new Vector3(posX, posY, 0);
        var pos = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle((canvas.transform as RectTransform), targetWorldPos, canvas.GetComponent<Camera>(), out pos);
        targetWorldPos = new Vector4(pos.x, pos.y, 0, 0);


        //targetSecond的ui坐标
        var targetSecondWorldPos = new Vector3(posXSecond, posYSecond, 0);
        var posSecond = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle((canvas.transform as RectTransform), targetSecondWorldPos, canvas.GetComponent<Camera>(), out posSecond);
        targetSecondWorldPos = new Vector4(posSecond.x, posSecond.y, 0, 0);

        //两个target的中点，既是光圈中心
        Vector4 shaderCenter = new Vector4((targetWorldPos.x + targetSecondWorldPos.x) / 2, (targetWorldPos.y + targetSecondWorldPos.y) / 2, 0, 0);

        // Picks the two outer corners that span both rectangles. For example, with the second
        // target up and to the right of the first, the span runs from the first's bottom-left to
        // the second's top-right.
        if (targetSecondWorldPos.x > targetWorldPos.x)//在第一，或第四象限
        {
            if (targetSecondWorldPos.y >= targetWorldPos.y)
            {
                diameter = Vector2.Distance(WorldToCanvasPos(canvas, corners[0]), WorldToCanvasPos(canvas, cornersSecond[2])) / 2;
            }
            else
            {
                diameter = Vector2.Distance(WorldToCanvasPos(canvas, corners[1]), WorldToCanvasPos(canvas, cornersSecond[3])) / 2;
            }
        }
        else//在第二，第三象限
        {
            if (targetWorldPos.y >= targetSecondWorldPos.y)
            {
                diameter = Vector2.Distance(WorldToCanvasPos(canvas, cornersSecond[0]), WorldToCanvasPos(canvas, corners[2])) / 2;
            }
            else
            {
                diameter = Vector2.Distance(WorldToCanvasPos(canvas, cornersSecond[1]), WorldToCanvasPos(canvas, corners[3])) / 2;
            }
        }

        //取出该板布材质球
        material = GetComponent<Image>().material;
        material.SetVector("_Center", shaderCenter);

        (canvas.transform as RectTransform).GetWorldCorners(corners); //引导区所占的ui对应的屏幕四个角
        //计算碰到的最大距离
        for (var i = 0; i < corners.Length; i++)
        {
            current = Mathf.Max(Vector3.Distance(WorldToCanvasPos(canvas, corners[i]), shaderCenter), current);
        }
        // cornersSecond still holds the second target's corners, so they also enter the starting
        // maximum.
        for (int i = 0; i < cornersSecond.Length; i++)
        {
            current = Mathf.Max(Vector3.Distance(WorldToCanvasPos(canvas, cornersSecond[i]), shaderCenter), current);
        }

        material.SetFloat("_Silder", current);

        canGuide = true;
    }

    private void Update()
    {
        if (!canGuide) return;
        //慢慢放大引导区，让引导更清晰
        var value = Mathf.SmoothDamp(current, diameter, ref yVelocity, 0.3f);

        // value comes from SmoothDamp with a 0.3 second smoothing time, moving current toward
        // diameter each frame with its speed carried in yVelocity. The shader is set only while
        // the value still changes.
        if (!Mathf.Approximately(value, current))
        {
            current = value;
            material.SetFloat("_Silder", current);
        }

    }

    /// <summary>
    /// 完成引导之后，要调用此方法让引导区回去
    /// </summary>
    public void FinishStepGuide()
    {
        if (canGuide)
        {
            canGuide = false;
            material.SetFloat("_Silder", 0);
            current = 0;
        }
    }

    /// <summary>
    /// Converts a point to canvas-local coordinates the same way as the centers, so all distances
    /// and centers share one space.
    /// </summary>
    private Vector2 WorldToCanvasPos(Canvas canvas, Vector3 world)
    {
        var re = Vector2.zero;

        RectTransformUtility.ScreenPointToLocalPointInRectangle((canvas.transform as RectTransform), world, canvas.GetComponent<Camera>(), out re);

        return re;
    }


    private void OnDestroy()
    {
        if (material != null)
        {
            material.SetFloat("_Silder", 0);
        }
    }
}
