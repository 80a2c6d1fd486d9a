/*
 * Keeps a shadow object under a target on a Ground surface and sizes it by the target's height.
 * Each FixedUpdate puts the shadow at the target's x and z, 0.01 above the ground height at the
 * shadow's current position. It shrinks the shadow as the target rises, or sets its scale to zero
 * when the target is inactive. CreateShadow loads the shadow prefab and wires the target, ground
 * and scale factor.
 */
using UnityEngine;

public class ShadowCom : MonoBehaviour
{
    const string SHADOW_PREFAB_PATH = "BallShadow";
    public Ground m_ground;
    public Vector3 m_defaultScale = Vector3.one;
    public Transform m_selfTrans;
    public Transform m_target;

    public float m_plusValue = 2.5f;
    float groundLayer = 0;
    public void SetGroundLayer(int l)
    {
        groundLayer = l;
    }
    void Awake()
    {
        m_selfTrans = transform;
    }

    void FixedUpdate()
    {
        if (m_target != null && m_ground != null)
        {
            // Ground height is sampled at the shadow's position before this move, i.e. where it
            // stood after the last physics step.
            m_selfTrans.position =
                new Vector3(
                    m_target.position.x,
                    m_ground.GetYByPos(m_selfTrans.position)+.01f,
                    m_target.position.z);

            if (m_target.gameObject.activeInHierarchy)
            {
                // Scale is m_plusValue / (height + 1): with 2.5, a target on the ground gives
                // about 2.5 and one 1.5 units up gives about 1.
                transform.localScale = Vector3.one * (1f / (m_target.position.y - transform.position.y + 1f) * m_plusValue);
            }
            else
            {
                transform.localScale = Vector3.zero;
            }
        }
    }

    static public GameObject CreateShadow(float p, Transform t, Ground g)
    {
        GameObject s = Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Prefab, SHADOW_PREFAB_PATH);
        s.GetMissingComponent<ShadowCom>().m_plusValue = p;
        s.GetComponent<ShadowCom>().m_target = t;
        s.GetComponent<ShadowCom>().m_ground = g;
        return s;
    }
}
