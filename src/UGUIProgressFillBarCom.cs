/*
 * Shows progress through the fill amount of the Image on the same GameObject, with values clamped
 * to 0..1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUIProgressFillBarCom : MonoBehaviour
{
    public Image img;
    // Use this for initialization
    void Awake()
    {
        img = gameObject.GetComponent<Image>();
    }

    public void SetProgress(float v)
    {
        img.fillAmount = Mathf.Clamp(v, 0, 1);
    }
}
