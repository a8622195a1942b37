// Builds the level that a scene would hold, with its field values set as a scene would set them.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// GameObject's constructor adds each new object to GameObject.level, so Build has to follow a new
/// Engine, whose constructor clears that list; Program.Run keeps this order both at the start and
/// when it reloads.
/// </summary>
public static class Level
{
    static readonly Vector3 One = new Vector3(1, 1, 1);

    // A box: a collider centred on the position, its size the scale.
    public static GameObject Box(string tag, Vector3 position, Vector3 size, bool isTrigger)
    {
        // The tag doubles as the object's name, so the ground is named "Untagged" as well.
        var box = new GameObject(tag) { tag = tag };
        box.transform.position = position;
        box.transform.localScale = size;
        // Engine.Physics treats a collider as a box the size of the transform's localScale, so a
        // one-unit cube at (0, 1, 0) spans y 0.5 to 1.5.
        box.AddComponent<Collider>().isTrigger = isTrigger;
        return box;
    }

    /// <summary>
    /// Every source holds the same array and reads it at realtimeSinceStartup times rate, so all
    /// sources play in step.
    /// </summary>
    static void Music(GameObject owner, float[] music, int rate)
    {
        var source = owner.AddComponent<AudioSource>();
        source.music = music;
        source.rate = rate;
    }

    public static void Build(float[] music, int rate)
    {
        // The ground is centred at y -0.5 with height 1, so its top is y 0; it spans x -50 to 150.
        Box("Untagged", new Vector3(50, -0.5f, 0), new Vector3(200, 1, 4), false);

        // The player starts half a unit above the ground's top, and its Rigidbody makes
        // Engine.Physics pull it down until it would run into the ground.
        var player = Box("Player", new Vector3(0, 1, 0), One, false);
        player.AddComponent<Rigidbody>();
        var script = player.AddComponent<Player>();
        script.health1 = new GameObject("Health1");
        script.health2 = new GameObject("Health2");
        script.health3 = new GameObject("Health3");
        foreach (var icon in new[] { script.health1, script.health2, script.health3 }) icon.AddComponent<MeshRenderer>();
        script.pickUpText = new GameObject("PickUpText").AddComponent<Text>();

        var camera = new GameObject("Camera");
        camera.transform.position = new Vector3(0, 5, -10);
        camera.AddComponent<CameraFollow>().m_Player = player;
        camera.AddComponent<Escape>();

        // Fireballs and enemies are triggers, so they never stop a body's fall or move; touching
        // them sends OnTriggerEnter instead.
        foreach (float x in new[] { 5f, 9f })
            Box("FireBall", new Vector3(x, 0, 0), One, true).AddComponent<FireBallMovement>();
        foreach (float x in new[] { 20f, 40f })
        {
            var enemy = Box("Enemy", new Vector3(x, 1, 0), One, true);
            Music(enemy, music, rate);
            enemy.AddComponent<EnemyMovement>().heightModifier = 10;
        }

        // Prefabs are not part of the level; their clones are.
        var pickUp = Box("PickUp", new Vector3(0, 0, 0), One, false);
        pickUp.AddComponent<Rigidbody>();
        pickUp.AddComponent<MeshRenderer>();
        pickUp.AddComponent<PickUpObject>();
        // Taken out of the level, the template is skipped by Engine.Active and gets no messages;
        // clones made by Object.Instantiate join the level.
        GameObject.level.Remove(pickUp);
        new GameObject("PickUpManager").AddComponent<PickUpManager>().PickUpObject = pickUp;

        var bar = new GameObject("AudioObject");
        bar.AddComponent<MeshRenderer>().material.color = new Color(0, 0.5f, 1, 1);
        bar.AddComponent<AudioObjectColorChange>().colorOffset = 5;
        // The bar template also leaves the level; each clone gets its own Material through
        // Renderer.CloneTo.
        GameObject.level.Remove(bar);
        var visualizer = new GameObject("AudioVisualizer");
        Music(visualizer, music, rate);
        var bars = visualizer.AddComponent<AudioVisualizer>();
        bars.AudioObject = bar;
        bars.heightModifier = 50;
        bars.xOffset = -25;
        bars.zOffset = 20;
    }
}
