/*
 * Gets its blast_7Com from m_go on Init and adds nothing to base closing.
 */
using PririTo;
using UnityEngine;

public class blast_7 : UIObject
{
    public blast_7Com m_panel;

    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<blast_7Com>();
    }

    public override void Close()
    {
        base.Close();
    }
}
