using System;
using EbFightAPI;
using UnityEngine;
using Xunit;

// The tests share the engine's static scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh scene, server and SDK settings, and does the host's part itself.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.NewScene();
        KongregateAPI.Settings = new KongregateAPI.KongregateSettings();
        ServerAPI.accounts_.Clear();
        ServerAPI.online_ = true;
    }

    protected static PlayerData Data { get { return Framework.Instance.InstanceComponent<PlayerData>(); } }

    protected static GameObject Make(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    protected static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Host.RunFrame(0.1f);
    }

    protected static string Shown(GameObject text_mesh)
    {
        return text_mesh.GetComponent<tk2dTextMesh>().shownText;
    }
}
