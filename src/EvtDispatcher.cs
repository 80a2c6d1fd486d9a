using System;
using System.Collections.Generic;

/// <summary>
/// Global event bus keyed by Events; handlers get the trigger's arguments unchanged.
/// </summary>
public static class EvtDispatcher
{
    static Dictionary<Events, List<Action<object[]>>> m_listeners = new Dictionary<Events, List<Action<object[]>>>();

    public static void AddListener(Events evt, Action<object[]> handler)
    {
        List<Action<object[]>> list;
        if (!m_listeners.TryGetValue(evt, out list))
        {
            list = new List<Action<object[]>>();
            m_listeners.Add(evt, list);
        }
        list.Add(handler);
    }

    public static void RemoveListener(Events evt, Action<object[]> handler)
    {
        List<Action<object[]>> list;
        if (m_listeners.TryGetValue(evt, out list))
        {
            list.Remove(handler);
        }
    }

    public static void Trigger(Events evt, params object[] args)
    {
        List<Action<object[]>> list;
        if (!m_listeners.TryGetValue(evt, out list))
        {
            return;
        }
        // Handlers add and remove listeners while the event runs, so it walks a copy and skips
        // those removed meanwhile.
        Action<object[]>[] handlers = list.ToArray();
        for (int i = 0; i < handlers.Length; i++)
        {
            if (list.Contains(handlers[i]))
            {
                handlers[i](args);
            }
        }
    }
}
