// Replacement for NGUI's UIPopupList (NGUI can't be had here), written from what the game's scripts call:
// a list of items, one of them chosen.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    // The list whose onChange runs.
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private string m_value;

    public string value
    {
        get { return m_value; }
        set
        {
            if (m_value == value) return;
            m_value = value;
            UIPopupList previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}
