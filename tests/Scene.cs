using System.Linq;
using Audio;
using Objects.Cards;
using UnityEngine;
using Xunit;

// The stand-in engine is one static scene, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from an empty scene and builds objects the way a loaded scene holds them:
/// inactive while their fields are set, then woken.
/// </summary>
public abstract class Scene
{
    protected Scene() => Engine.Reset();

    protected static GameObject Inactive(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    protected static void Frames(int count, float deltaTime = 0.125f)
    {
        for (var i = 0; i < count; i++) Engine.Frame(deltaTime);
    }

    protected static AudioRandomizer Sound(GameObject gameObject)
    {
        var sound = gameObject.AddComponent<AudioRandomizer>();
        sound.source = gameObject.AddComponent<AudioSource>();
        sound.clips = new[] {new AudioClip()};
        return sound;
    }

    protected static Card CardPrefab(string name)
    {
        var card = Engine.Prefab(name).AddComponent<Card>();
        card.animator = card.gameObject.AddComponent<Animator>();
        return card;
    }

    protected static int Count<T>() where T : Object => Object.FindObjectsByType<T>(FindObjectsSortMode.None).Length;

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-4f, $"expected {expected}, got {actual}");
    }

    protected static string[] Names(System.Collections.Generic.IEnumerable<Object> objects) => objects.Select(o => o.name).ToArray();
}
