/*
 * Integration tests for the triggers, the spawners they drive, and a timer display. Every frame
 * step advances the engine by 0.125 s, so 0.5 s is four frames. A Tracker on the spawn prefab lets
 * each test find the live instances and their positions. The helper builds each spawner while it
 * is inactive and wires it to its trigger. The test sets the spawner's fields, then activates it
 * and steps frames, checking which frame a spawn or removal appears on.
 */
using System.Collections.Generic;
using System.Linq;
using Objects;
using Objects.Spawners;
using Objects.Triggers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TriggerTests : Scene
{
    /// <summary>
    /// The spawner starts inactive so its fields are in place before it wakes.
    /// </summary>
    private static T Spawner<T>(Trigger trigger) where T : Spawner
    {
        var spawner = Inactive(typeof(T).Name).AddComponent<T>();
        spawner.triggers = new[] {trigger};
        spawner.prefabs = new[] {Engine.Prefab("Spawn")};
        // Every spawned copy carries a Tracker, which Spawned uses to find it.
        spawner.prefabs[0].AddComponent<Tracker>();
        return spawner;
    }

    private static Vector3[] Spawned() => Object.FindObjectsByType<Tracker>(FindObjectsSortMode.None).Select(t => t.transform.position).ToArray();

    [Fact]
    public void PeriodicTriggerSpawnsPilgrimsThatWalkToTheirDestination()
    {
        var trigger = new GameObject("Timer").AddComponent<PeriodicTrigger>();
        var spawner = Spawner<PointSpawner>(trigger);
        spawner.position = new Vector2(0, 0);
        spawner.prefabs[0].AddComponent<Pilgrim>();
        spawner.transform.position = new Vector3(0, 0, 5);
        var pilgrimage = spawner.gameObject.AddComponent<Pilgrimage>();
        pilgrimage.spawner = spawner;
        pilgrimage.movement = new Vector2(1, 0);
        (pilgrimage.destinationXMin, pilgrimage.destinationXMax, pilgrimage.destinationYMin, pilgrimage.destinationYMax) = (3, 4, -1, 1);
        spawner.gameObject.SetActive(true);
        Frames(1);
        // The spawn point is the spawner position (0, 0) with the transform's z of 5 added.
        Near(new Vector3(0, 0, 5), Spawned().Single());
        Frames(2);
        Near(new Vector3(2, 0, 5), Spawned().Single());
        Frames(1);
        // Reaching x = 3 puts the pilgrim inside the destination rectangle, and it is removed.
        Assert.Empty(Spawned());
        Frames(3);
        Assert.Empty(Spawned());
        Frames(1);
        // The next timer tick spawns again on the eighth frame overall.
        Assert.Single(Spawned());
    }

    [Fact]
    public void BurstTriggerFiresItsSizeSpacedApartThenWaits()
    {
        var trigger = new GameObject("Burst").AddComponent<BurstTrigger>();
        (trigger.delay, trigger.size, trigger.spacing, trigger.period) = (0.5f, 3, 0.5f, 2f);
        var spawner = Spawner<RectangleSpawner>(trigger);
        spawner.position = new Vector2(1, 1);
        spawner.size = new Vector2(2, 1);
        spawner.gameObject.SetActive(true);
        var fired = new List<int>();
        for (var frame = 1; frame <= 36; frame++)
        {
            var before = Spawned().Length;
            Frames(1);
            if (Spawned().Length > before) fired.Add(frame);
        }
        // The 0.5 s delay gives frame 4, and the 0.5 s spacing adds frames 8 and 12. The 2 s
        // period after the burst's last shot lands on frame 28, and the spacing repeats from
        // there.
        Assert.Equal(new[] {4, 8, 12, 28, 32, 36}, fired);
        // Spawns stay within position..position+size, x from 1 to 3 and y from 1 to 2.
        Assert.All(Spawned(), p => Assert.True(p.x >= 1 && p.x <= 3 && p.y >= 1 && p.y <= 2));
    }

    [Fact]
    public void DelayedTriggerKeepsOneInstanceAlive()
    {
        var trigger = new GameObject("Delay").AddComponent<DelayedTrigger>();
        trigger.delay = 0.25f;
        var spawner = Spawner<InstancedSpawner>(trigger);
        spawner.gameObject.SetActive(true);
        Frames(1);
        // One 0.125 s frame is half of the 0.25 s delay.
        Assert.Equal(0.5f, trigger.Progress());
        Assert.Empty(Spawned());
        Frames(2);
        var first = Object.FindObjectsByType<Tracker>(FindObjectsSortMode.None).Single();
        Object.Destroy(first.gameObject);
        Frames(2);
        // After the instance is destroyed, the delay runs again and a new instance replaces it.
        Assert.NotSame(first, Object.FindObjectsByType<Tracker>(FindObjectsSortMode.None).Single());
    }

    [Fact]
    public void ProbabilisticTriggerIsDebouncedByItsSpacing()
    {
        // The trigger's fields are set while it is inactive, then it is woken before the spawner.
        var trigger = Inactive("Chance").AddComponent<ProbabilisticTrigger>();
        (trigger.probability, trigger.spacing) = (1f, 0.5f);
        trigger.gameObject.SetActive(true);
        var spawner = Spawner<TargetedSpawner>(trigger);
        spawner.target = new GameObject("Target").transform;
        spawner.target.position = new Vector3(1, 2, 3);
        spawner.offset = new Vector3(0, 1, 0);
        spawner.gameObject.SetActive(true);
        Frames(1);
        // The target position (1, 2, 3) plus the offset (0, 1, 0).
        Near(new Vector3(1, 3, 3), Spawned().Single());
        Frames(3);
        Assert.Single(Spawned());
        Frames(1);
        // The next fire is allowed only after the 0.5 s spacing, four frames after the first.
        Assert.Equal(2, Spawned().Length);
    }

    [Fact]
    public void RadialDisplayFillsWithTheTimersProgress()
    {
        var timer = new GameObject("Timer").AddComponent<PeriodicTrigger>();
        (timer.delay, timer.period) = (0.5f, 1f);
        var display = new GameObject("Display").AddComponent<RadialDisplay>();
        display.timer = timer;
        display.radial = display.gameObject.AddComponent<Image>();
        Frames(1);
        Assert.Equal(0.625f, display.radial.fillAmount);
        Frames(4);
        // The result fits 0.125 s past the 0.5 s delay, over a period of 1 s.
        Assert.Equal(0.125f, display.radial.fillAmount);
    }
}
