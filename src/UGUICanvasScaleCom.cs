/*
 * Stretches the object once at Start so a pixWidth by pixHeight layout fills the screen, scaling
 * each axis independently; e.g. 960x540 on a 1920x1080 screen gives scale (2, 2, 1).
 */
using UnityEngine;

public class UGUICanvasScaleCom : MonoBehaviour
{
    public int pixWidth;
    public int pixHeight;

    void Start()
    {
        Resize();
    }
    void Resize()
    {
        float scaleWidth = (float)Screen.width / (float)pixWidth;
        float scaleHeight = (float)Screen.height / (float)pixHeight;
        transform.localScale = new Vector3(scaleWidth, scaleHeight, 1);
    }
}
