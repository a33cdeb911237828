// Part of the SDK stand-ins (not from any kit): runs their "next frame" work, such as the GDT
// interstitial's close event and AdMob's OnAdLoaded, at the start of the next frame. It does so
// through the player's message queue, with a hidden empty scene object as the receiver.
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class SdkNextFrame : MonoBehaviour
{
    const string ObjectName = "SDK stand-in (next frame)";
    static SdkNextFrame current;
    readonly Queue<Action> actions = new Queue<Action>();

    internal static void Run(Action action)
    {
        // A scene reset destroys the object, and with it whatever was still waiting.
        if (current == null)
        {
            current = new GameObject(ObjectName).AddComponent<SdkNextFrame>();
        }
        current.actions.Enqueue(action);
        Player.UnitySendMessage(ObjectName, "RunNext", "");
    }

    // Called by the player's message delivery, which records an exception thrown here.
    void RunNext(string unused)
    {
        actions.Dequeue()();
    }
}
