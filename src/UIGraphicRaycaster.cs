/*
 * A GraphicRaycaster whose protected blocking mask can be replaced from code at runtime.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIGraphicRaycaster : GraphicRaycaster
{
    public void SetLayerMask(LayerMask m)
    {
        this.m_BlockingMask = m;
    }
}
