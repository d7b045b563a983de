// Stand-in for the C# messenger script: listeners by event name, called on broadcast.
using System.Collections.Generic;

public delegate void Callback();

public static class Messenger
{
    private static readonly Dictionary<string, Callback> listeners_ = new Dictionary<string, Callback>();

    public static void AddListener(string event_type, Callback handler)
    {
        Callback listeners;
        listeners_.TryGetValue(event_type, out listeners);
        listeners_[event_type] = listeners + handler;
    }

    public static void RemoveListener(string event_type, Callback handler)
    {
        Callback listeners;
        if (listeners_.TryGetValue(event_type, out listeners)) listeners_[event_type] = listeners - handler;
    }

    public static void Broadcast(string event_type)
    {
        Callback listeners;
        if (listeners_.TryGetValue(event_type, out listeners) && listeners != null) listeners();
    }
}
