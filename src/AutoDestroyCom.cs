using UnityEngine;

/// <summary>
/// Destroys its object after a delay in game time.
/// </summary>
public class AutoDestroyCom : MonoBehaviour
{
    float m_sec;

    public static void AutoDestroy(GameObject go, float sec)
    {
        go.GetMissingComponent<AutoDestroyCom>().m_sec = sec;
    }

    void Update()
    {
        m_sec -= Time.deltaTime;
        if (m_sec <= 0)
        {
            Destroy(gameObject);
        }
    }
}
