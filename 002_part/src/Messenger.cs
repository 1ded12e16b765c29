/*
 * Routes messages by listener type to registered GameObjects. Objects register under a type name
 * with Listen, and Send looks up that type's list and calls the message's function name on each
 * object through SendMessage. The first instance is kept as a static singleton that survives scene
 * loads, so registrations persist until StopListen removes them or their objects are destroyed.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[AddComponentMenu("Library/Messenger")]
public class Messenger : MonoBehaviour
{
    public Hashtable listeners;
    private Hashtable messageTypeCount;
    [NonSerialized]
    public static Messenger instance;
    [NonSerialized]
    public static Messenger use;

    public Messenger()
    {
        listeners = new Hashtable();
        messageTypeCount = new Hashtable();
    }

    public void Awake()
    {
        if (instance == null)
        {
            instance = this;
            use = this;
        }
        else
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        UnityEngine.Object.DontDestroyOnLoad(this);
    }

    public void Listen(string listenerType, GameObject go)
    {
        // A list is created for a type the first time that type is used, and the Contains check
        // keeps at most one entry per object.
        if (listeners[listenerType] == null)
        {
            listeners[listenerType] = new ArrayList();
        }
        var list = listeners[listenerType] as ArrayList;
        if (!list.Contains(go))
        {
            list.Add(go);
        }
    }

    public void Listen(string listenerType, Component component)
    {
        Listen(listenerType, component.gameObject);
    }

    public void StopListen(string listenerType, GameObject go)
    {
        var list = listeners[listenerType] as ArrayList;
        if (list != null)
        {
            list.Remove(go);
        }
    }

    public void Send(Message msg)
    {
        var list = listeners[msg.listenerType] as ArrayList;
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                var go = list[i] as GameObject;
                // A destroyed object tests false here and is pruned, and i-- keeps the next entry
                // from being skipped. DontRequireReceiver lets objects without the method ignore
                // the message.
                if (go)
                {
                    go.SendMessage(msg.functionName, msg, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    list.RemoveAt(i);
                    i--;
                }
            }
        }
    }
}
