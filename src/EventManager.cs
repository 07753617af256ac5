/*
 * Keeps, for each EM_GAMEEVENT value, a list of EventHandler objects and dispatches events to
 * them. RegisterEvent adds a handler, and the two unregister methods remove it. SendEvent calls
 * HandleEventMsg on each handler for that event in registration order, passing up to two optional
 * parameters. Registering the same handler twice for one event is refused. Each scene load wipes
 * all registrations, so handlers must register again afterwards.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class EventManager : MonoBehaviour
{
    /// <summary>
    /// The key is the integer value of EM_GAMEEVENT. A list is created on first registration and
    /// stays, possibly empty, until the next scene load.
    /// </summary>
    private Dictionary<int, List<EventHandler>> m_EventList = new Dictionary<int, List<EventHandler>>();

    void Start()   
    {  
    }

    void OnLevelWasLoaded(int level)
    {
        // Handlers from the previous scene stop receiving events here, and any that should keep
        // listening must register again.
        CleanAllHandle();
    }

    public bool RegisterEvent(EM_GAMEEVENT eventId, EventHandler obj)
    {
        if (obj == null)
        {
            Debug.Log("Register obj is null");
            return false;
        }

        int nEventId = (int)eventId;

        if (m_EventList.ContainsKey(nEventId) == true)
        {
            // Handlers are compared with ==. The same handler may sit under several events but
            // only once per event.
            if (FindSameObj(nEventId, obj) == -1)
            {
                m_EventList[nEventId].Add(obj);
            }
            else
            {
                Debug.Log("插入已经拥有的事件,event id = " + nEventId);
                return false;
            }
        }
        else
        {
            m_EventList.Add(nEventId, new List<EventHandler>());
            m_EventList[nEventId].Add(obj);
        }
        
        return true;
    }

    public bool UnregisterEvent(EM_GAMEEVENT eventId, EventHandler obj)
    {
        if (obj == null)
        {
            return false;
        }

        int nEventId = (int)eventId;
        if (m_EventList.ContainsKey(nEventId) == true)
        {
            // Only the first match is removed; because RegisterEvent refuses duplicates, there is
            // at most one.
            int index = FindSameObj(nEventId, obj);

            if (-1 == index)
            {
                return false;
            }

            m_EventList[nEventId].RemoveAt(index);

            return true;
        }
        else
        {
            return false;
        }
    }

    public bool UnregisterObjForAllEvent(EventHandler obj)
    {
        if (obj == null)
        {
            return false;
        }

        // Returns true even when obj was never registered.
        foreach (KeyValuePair<int, List<EventHandler>> entry in m_EventList)
        {
            for (int i = 0; i < entry.Value.Count; ++i)
            {
                if (entry.Value[i] == obj)
                {
                    entry.Value.Remove(entry.Value[i]);   
                }

            }
        }

        return true;
    }

    public void SendEvent(EM_GAMEEVENT eventId, object Parameter1 = null, object Parameter2 = null)
    {
        int nEventId = (int)eventId;
        // Event ids with no registrations are ignored. Count is read again on each pass, so
        // handlers added during dispatch are also called.
        if (m_EventList.ContainsKey(nEventId) == true)
        {
            for (int i = 0; i < m_EventList[nEventId].Count; ++i)
            {
                
                m_EventList[nEventId][i].HandleEventMsg(eventId, Parameter1, Parameter2);
            }
        }
        else
        {
            // 没有用到的事件
        }
    }

    private int FindSameObj(int evId, EventHandler handler)
    {
        // The caller must make sure the evId key exists, since the indexer throws
        // KeyNotFoundException otherwise. The result is the index or -1.
        for (int i = 0; i < m_EventList[evId].Count; ++i)
        {
            if (m_EventList[evId][i] == handler)
            {
                return i;   
            }
        }

        return -1;
    }

    void CleanAllHandle()
    {
        foreach (KeyValuePair<int, List<EventHandler>> entry in m_EventList)
        {
            entry.Value.Clear();
        }

        m_EventList.Clear();
    }
}
