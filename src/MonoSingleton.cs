/*
 * Gives each MonoBehaviour subclass one lazily created instance that survives scene loads.
 */
#pragma warning disable 0649
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T m_inst = null;
    private static readonly object m_lock = new object();
    public static T inst
    {
        get
        {
            // The check is repeated inside the lock so only one caller creates the instance.
            // Unity's equality also treats a destroyed instance as null, so it is recreated.
            if (m_inst == null)
            {
                lock (m_lock)
                {
                    if (m_inst == null)
                    {
                        // Reuses a GameObject named after the type's full name, or creates one
                        // with that name.
                        GameObject go = GameObject.Find(typeof(T).ToString());
                        if (go == null)
                        {
                            go = new GameObject(typeof(T).ToString());
                        }
                        GameObject.DontDestroyOnLoad(go);
                        m_inst = go.GetMissingComponent<T>();
                        // OnInit runs once per created instance, before inst returns it.
                        m_inst.OnInit();
                    }
                }
            }

            return m_inst;
        }
    }
    public virtual void OnInit()
    {

    }
}
