using UnityEngine;

/// <summary>
/// Quadratic Bezier curve from start to end through ctrl, travelled in sec seconds.
/// </summary>
public class Bezier
{
    Vector3 m_start;
    Vector3 m_end;
    Vector3 m_ctrl;
    float m_sec;

    public Bezier(Vector3 start, Vector3 end, Vector3 ctrl, float sec)
    {
        m_start = start;
        m_end = end;
        m_ctrl = ctrl;
        m_sec = sec;
    }

    /// <summary>
    /// The point t seconds after the start; it stays at end once t reaches sec.
    /// </summary>
    public Vector3 GetPointAt(float t)
    {
        float k = Mathf.Clamp01(t / m_sec);
        float u = 1 - k;
        return m_start * (u * u) + m_ctrl * (2 * u * k) + m_end * (k * k);
    }
}
