// Stand-in for the Keen IO analytics service: an event is logged and kept as sent; nothing leaves
// the machine.
using System.Collections.Generic;
using UnityEngine;

public static class KeenClient
{
    public static readonly List<string> sent_events_ = new List<string>();

    public static void AddEvent(string collection, string json)
    {
        Debug.Log("Keen IO event " + collection + " " + json);
        sent_events_.Add(collection + " " + json);
    }
}
