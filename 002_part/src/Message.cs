using System;
using UnityEngine;

[Serializable]
public class Message
{
    public string listenerType;
    public string functionName;

    public Message(string type)
    {
        listenerType = type;
        // The name is "_" plus the type name minus its first seven characters, so MessageBoss
        // gives "_Boss".
        functionName = "_" + GetType().ToString().Substring(7);
    }

    // The message is sent on construction, by the subclass once its fields are set (C# runs this
    // constructor first). Without a Messenger it is dropped.
    protected void send()
    {
        if (Messenger.instance)
        {
            Messenger.instance.Send(this);
        }
    }
}
