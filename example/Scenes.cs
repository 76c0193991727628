// The start: does the engine's part through its stand-in. Lays out the menu (scene 0) and a level (each
// scene from 1), plays frames for the player and the physics, and prints what the scripts show.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Tries GetComponent first because every new object already holds a Transform from the
    /// GameObject constructor, so Add&lt;Transform&gt; returns that one rather than adding a
    /// second.
    /// </summary>
    public static T Add<T>(string name = "GameObject", string tag = "Untagged") where T : Component, new()
    {
        var g = new GameObject(name) { tag = tag };
        return g.GetComponent<T>() ?? g.AddComponent<T>();
    }

    /// <summary>
    /// Engine.Frame skips scripts on inactive objects, so these start hidden until a script shows
    /// them.
    /// </summary>
    static GameObject Off(string name)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    public static MainMenu Menu()
    {
        var m = Add<MainMenu>("Menu");
        m.levels = new[] { Off("Level1"), Off("Level2"), Off("Level3") };
        m.locked = new[] { new GameObject("Lock2"), new GameObject("Lock3") };
        (m.Main_Panel, m.mainPanel, m.Quit_Panel) = (Off("MainPanel"), new GameObject("SecondPanel"), new GameObject("QuitPanel"));
        (m.vehicleselection, m.levelselection) = (new GameObject("VehicleSelection"), Off("LevelSelection"));
        m.ads = Add<ShowAds>("Ads");
        return m;
    }

    public static GameOver Hud()
    {
        var gm = Add<GameOver>("GameOver");
        (gm.carGui, gm.gameOverGui, gm.levelComplete, gm.PauseGui) = (new GameObject("CarGui"), Off("GameOverGui"), Off("LevelComplete"), Off("PauseGui"));
        (gm.text, gm.time, gm.music, gm.hornsource) = (Add<Text>("Text"), Add<Text>("Time"), Add<AudioSource>("Music"), Add<AudioSource>("Horn"));
        gm.horn = new AudioClip { name = "horn" };
        gm.ads = Add<ShowAds>("Ads");
        return gm;
    }

    /// <summary>The AI car on a path group at the origin with waypoints (10, 0, 10), (0, 0, 50), (-10, 0, 80).</summary>
    public static AICarScript Car()
    {
        var car = Add<AICarScript>("AICar");
        car.gameObject.AddComponent<Rigidbody>();
        car.gameObject.AddComponent<AudioSource>();
        car.pathGroup = Add<AIPath>("Path").transform;
        foreach (var at in new[] { new Vector3(10, 0, 10), new Vector3(0, 0, 50), new Vector3(-10, 0, 80) })
        {
            // Parented under the group, whose own transform GetComponentsInChildren lists first,
            // so the tests expect the path as the origin followed by these three points.
            var w = Add<Transform>("Waypoint");
            (w.parent, w.position) = (car.pathGroup, at);
        }
        var wheels = new WheelCollider[4];
        for (int i = 0; i < 4; i++)
        {
            // Wheels are tagged AI and parented under the car's transform; the brake-sector test
            // sends such a wheel into the sector.
            wheels[i] = Add<WheelCollider>("Wheel" + i, "AI");
            (wheels[i].transform.parent, wheels[i].radius, wheels[i].suspensionDistance) = (car.transform, 0.4f, 0.3f);
            Add<AIWheelCoillider>("WheelMesh" + i).myWheelCollider = wheels[i];
        }
        (car.wheelFL, car.wheelFR, car.wheelRL, car.wheelRR) = (wheels[0], wheels[1], wheels[2], wheels[3]);
        car.gearRatio = new[] { 20, 40, 60, 100, 200 };
        return car;
    }

    /// <summary>
    /// Lays out one level, the same for every scene index from 1, and returns what Main drives each
    /// frame.
    /// </summary>
    static (GameOver, TruckCollider, AICarScript, AIBrakeSector) Level()
    {
        var gm = Hud();
        var truck = Add<TruckCollider>("Truck");
        (truck.gm, truck.Parking) = (gm, new GameObject("Parking"));
        // Main pushes the truck 0.5 along z each frame from the origin, so it reaches this point
        // after 80 frames unless the level ends first.
        truck.Parking.transform.position = new Vector3(0, 0, 40);
        Add<_colliders>("Cargo").gm = gm;
        var car = Car();
        (car.isControll, car.distFromPath, car.transform.position) = (true, 5, new Vector3(-20, 0, -20));
        var sector = Add<AIBrakeSector>("BrakeSector");
        (sector.maxBreakTorque, sector.minCarSpeed) = (300, 20);
        var door = Add<dooropen>("Door");
        (door.ani, door.pani) = (Add<Animator>("DoorIn"), Add<Animator>("DoorOut"));
        var trailer = Add<trailerscript>("Trailer").gameObject;
        trailer.AddComponent<ConfigurableJoint>();
        trailer.AddComponent<colliders>();
        trailer.AddComponent<AudioSource>();
        var wait = Add<waitscript>("Movers");
        wait.hm = new[] { Add<hoMove>("Mover1"), Add<hoMove>("Mover2") };
        // They start disabled; TimedMovers expects the waitscript to enable them one and two
        // seconds in.
        wait.hm[0].enabled = wait.hm[1].enabled = false;
        (wait.time, wait.time1) = (1, 2);
        return (gm, truck, car, sector);
    }

    static void Main()
    {
        MainMenu menu = null;
        (GameOver gm, TruckCollider truck, AICarScript car, AIBrakeSector sector) level = default;
        // Scene -1 matches no level, so the first pass always lays out whatever
        // Application.loadedLevel holds.
        int scene = -1, frame = 0;
        while (frame < 1000)
        {
            if (Application.loadedLevel != scene)
            {
                // Copied with ToList because DestroyImmediate removes each object from
                // GameObject.scene while the loop walks it.
                foreach (var g in GameObject.scene.ToList()) UnityEngine.Object.DestroyImmediate(g);
                if ((scene = Application.loadedLevel) == 0) menu = Menu();
                else level = Level();
                Console.WriteLine($"scene {scene} laid out");
                frame = 0;
            }
            Engine.Frame(0.1f);
            frame++;
            // Frame 2 comes after the first frame's Start calls, so levels[0] being active
            // reflects what the menu's scripts did on their first frames.
            if (scene == 0 && frame == 2 && menu.levels[0].activeSelf)
            {
                var lifted = menu.locked.Select((l, i) => l.activeSelf ? null : "locked[" + i + "]").Where(l => l != null);
                Console.WriteLine($"menu: saved level1 = {PlayerPrefs.GetInt("level1")}, locks lifted: {string.Join(", ", lifted.DefaultIfEmpty("none"))}");
                // level.gm is set only after a level was laid out, so the second visit to the menu
                // ends the run.
                if (level.gm is not null) return;
                menu.selectLevel();
                // LoadScene changes Application.loadedLevel, which the top of the loop turns into
                // a new layout on the next pass.
                menu.LoadScene();
            }
            if (scene == 0) continue;
            level.truck.transform.position += new Vector3(0, 0, 0.5f);
            // These wheels have no physics, so the host raises every wheel's rpm by 5 a frame,
            // reaching 150 by frame 30.
            foreach (var w in new[] { level.car.wheelFL, level.car.wheelFR, level.car.wheelRL, level.car.wheelRR }) w.rpm = frame * 5;
            // Sending the rear-left wheel in at frame 30 and out at frame 40 plays the car
            // crossing the brake sector.
            if (frame == 30) level.sector.gameObject.SendMessage("OnTriggerEnter", level.car.wheelRL);
            if (frame == 40) level.sector.gameObject.SendMessage("OnTriggerExit", level.car.wheelRL);
            if (frame % 10 == 0)
                Console.WriteLine($"{level.gm.time.text}; AI car steer {level.car.wheelFL.steerAngle:0.0}, speed {level.car.currentSpeed}, braking {level.car.isBreaking}");
            if (level.gm.levelfinished)
            {
                Console.WriteLine($"level: {level.gm.text.text}");
                // MainMenu sets Application.loadedLevel to 0, as LevelButtons checks, so the next
                // pass lays out the menu again.
                level.gm.MainMenu();
            }
        }
    }
}
