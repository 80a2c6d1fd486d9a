/*
 * Provides one lazily created instance per plain C# subclass, built with its parameterless
 * constructor.
 */
namespace PririTo
{
    public class Singleton<T> where T : Singleton<T>,new()
    {
        private static T m_inst = null;
        private static readonly object m_lock = new object();

        public static T inst
        {
            get
            {
                if (m_inst == null)
                {
                    lock (m_lock)
                    {
                        // The repeated check under the lock lets only one thread construct it, and
                        // OnInit runs right after construction, still inside the lock.
                        if (m_inst == null)
                        {
                            m_inst = new T();
                            m_inst.OnInit();
                        }
                    }
                }
                return m_inst;
            }
        }
        public virtual void OnInit() { }
    }
}
