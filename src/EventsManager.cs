/*
 * Keeps a lazily created singleton that maps event names to lists of callbacks. RegisterEvent
 * appends a callback under a name, and PlayEvent calls that name's callbacks in registration
 * order, passing each the same parameter.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventsManager : MonoBehaviour
{
    public delegate void EventDelegate(object obj);

    private static EventsManager s_instance;
    private Dictionary<string, List<EventDelegate>> m_events;

    public static EventsManager Instance
    {
        get
        {
            // Unity runs Awake during AddComponent on the new active GameObject, so m_events
            // exists before the instance is returned.
            if (s_instance == null)
            {
                GameObject go = new GameObject();
                s_instance = go.AddComponent<EventsManager>();

                go.name = "EventsManager";
            }
            return s_instance;
        }
    }

    private void Awake()
    {
        m_events = new Dictionary<string, List<EventDelegate>>();
    }

    public void RegisterEvent(string eventName, EventDelegate function)
    {
        List<EventDelegate> list;
        if (!m_events.TryGetValue(eventName, out list))
        { 
            list = new List<EventDelegate>();
            m_events.Add(eventName, list);
        }

        // Registering the same delegate twice under one name is logged and ignored, so it fires
        // once per PlayEvent.
        if (list.Contains(function))
        {
            Logger.LogError(eventName + " is already registered");
        }
        else
        {
            list.Add(function);
        }
    }

    public void PlayEvent(string eventName, object parameter = null)
    {
        List<EventDelegate> list;
        if (!m_events.TryGetValue(eventName, out list))
        {
            Logger.LogError("the event " + eventName + " is not used");
            return;
        }

        foreach (EventDelegate function in list)
        {
            function.Invoke(parameter);
        }
    }

    private void OnDestroy()
    {
        m_events.Clear();
        s_instance = null;
    }
}
