// Replacement for NGUI's EventDelegate (NGUI can't be had here), written from what the game's scripts call:
// a list of callbacks, such as a button's onClick.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback m_callback;

    public EventDelegate(Callback callback)
    {
        m_callback = callback;
    }

    // Adds no duplicate of a callback that the list holds.
    public static void Add(List<EventDelegate> list, Callback callback)
    {
        if (list.Exists(del => del.m_callback == callback)) return;
        list.Add(new EventDelegate(callback));
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray())
        {
            del.m_callback();
        }
    }
}
