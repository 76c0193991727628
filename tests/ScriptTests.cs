/*
 * Each test lays out a few objects with the Scenes helpers, plays frames with Engine.Frame or
 * sends messages directly, then checks the scripts' fields and what the engine classes here
 * record: played clips, gizmo lines, prefs, the loaded level, opened URLs and Text contents. The
 * constructor runs Engine.Reset before every test because the scene, timers, prefs, time and
 * loaded level live in static fields, which is also why parallel runs are turned off. A test that
 * needs a script's Start plays a frame first, since Start is only called inside Frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    public ScriptTests() => Engine.Reset();

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    static void Near(Vector3 want, Vector3 got)
    {
        Assert.Equal(want.x, got.x, 0.01f);
        Assert.Equal(want.y, got.y, 0.01f);
        Assert.Equal(want.z, got.z, 0.01f);
    }

    /// <summary>
    /// A 10 by 1 by 10 box centred at y -0.1, so its top face is at y 0.4; it is tagged ground.
    /// </summary>
    static Collider Ground()
    {
        var ground = Add<Collider>("Ground", "ground");
        ground.size = V(10, 1, 10);
        ground.transform.position = V(0, -0.1f, 0);
        return ground;
    }

    [Fact]
    public void AICarFollowsItsPath()
    {
        var car = Car();
        (car.centerOfMass, car.distFromPath, car.currentPathObj) = (V(0, -1, 0), 5, 1);
        Engine.Frame(0.02f);
        Assert.Equal(V(0, -1, 0), car.GetComponent<Rigidbody>().centerOfMass);
        Assert.Equal(new[] { V(0, 0, 0), V(10, 0, 10), V(0, 0, 50), V(-10, 0, 80) }, Enumerable.Range(0, car.path.length).Select(i => ((Transform)car.path[i]).position));
        Assert.Same(car.pathGroup, car.path[0]);
        Assert.Equal(10.6f, car.wheelFL.steerAngle, 0.05f);
        Assert.Equal(car.wheelFL.steerAngle, car.wheelFR.steerAngle);
        Assert.Equal(1, car.currentPathObj);
        // (9, 0, 9) is about 1.41 from the waypoint at (10, 0, 10), well inside distFromPath 5,
        // and the index is expected to move on to 2.
        car.transform.position = V(9, 0, 9);
        Engine.Frame(0.02f);
        Assert.Equal(2, car.currentPathObj);
        car.transform.position = V(-10, 0, 78);
        // Index 3 is the last of the four path entries; two units from it the test expects a wrap
        // to 0, not 4.
        car.currentPathObj = 3;
        Engine.Frame(0.02f);
        Assert.Equal(0, car.currentPathObj);
    }

    [Fact]
    public void AICarThrottleAndBrakes()
    {
        var car = Car();
        (car.isControll, car.maxTorque, car.decellarationSpeed) = (true, 500, 10);
        (car.wheelRL.radius, car.wheelRL.brakeTorque, car.wheelRR.brakeTorque) = (0.4f, 7, 7);
        var wheels = new[] { car.wheelFL, car.wheelFR, car.wheelRL, car.wheelRR };
        // Only the rear-left wheel turns; at 500 rpm the test expects speed 72, full torque on all
        // four wheels and the 7 preset on the rear brakes cleared.
        car.wheelRL.rpm = 500;
        Engine.Frame(0.02f);
        Assert.Equal(72, car.currentSpeed);
        Assert.All(wheels, w => Assert.Equal(500, w.motorTorque));
        Assert.Equal((0f, 0f), (car.wheelRL.brakeTorque, car.wheelRR.brakeTorque));
        // At 1250 rpm the test expects the rear wheels' drive cut and their brakes set to
        // decellarationSpeed, 10.
        car.wheelRL.rpm = 1250;
        Engine.Frame(0.02f);
        Assert.Equal((0f, 0f, 10f, 10f), (car.wheelRL.motorTorque, car.wheelRR.motorTorque, car.wheelRL.brakeTorque, car.wheelRR.brakeTorque));
        (car.inSector, car.wheelRL.rpm, car.wheelRL.brakeTorque) = (true, 0, 99);
        // Inside a sector the test expects no drive and the brake torque left at the 99 the test
        // set.
        Engine.Frame(0.02f);
        Assert.Equal((0f, 99f), (car.wheelRL.motorTorque, car.wheelRL.brakeTorque));
        (car.isControll, car.wheelRL.rpm) = (false, 500);
        Engine.Frame(0.02f);
        Assert.Equal(0, car.currentSpeed);
    }

    [Fact]
    public void EngineSoundPitchByGear()
    {
        var car = Car();
        (car.gearRatio, car.currentSpeed) = (new[] { 20, 40, 60 }, 30);
        Engine.Frame(0.02f);
        Assert.Equal(1.5f, car.GetComponent<AudioSource>().pitch);
        car.GetComponent<AudioSource>().pitch = 1;
        car.currentSpeed = 10;
        Engine.Frame(0.02f);
        Assert.Equal(1.5f, car.GetComponent<AudioSource>().pitch);
    }

    [Fact]
    public void BrakeSector()
    {
        var car = Car();
        var sector = Add<AIBrakeSector>();
        (sector.maxBreakTorque, sector.minCarSpeed, car.currentSpeed) = (300, 20, 50);
        // wheelRR is tagged AI and sits under the car, as Car lays it out; at speed 50, above
        // minCarSpeed 20, both rear brakes are expected at 300.
        sector.gameObject.SendMessage("OnTriggerEnter", car.wheelRR);
        Assert.Equal((true, true, 300f, 300f), (car.inSector, car.isBreaking, car.wheelRL.brakeTorque, car.wheelRR.brakeTorque));
        car.currentSpeed = 10;
        // Below the minimum the test expects the brakes released and inSector cleared, while
        // isBreaking stays set until the exit.
        sector.gameObject.SendMessage("OnTriggerStay", car.wheelRR);
        Assert.Equal((false, true, 0f, 0f), (car.inSector, car.isBreaking, car.wheelRL.brakeTorque, car.wheelRR.brakeTorque));
        car.currentSpeed = 50;
        sector.gameObject.SendMessage("OnTriggerStay", car.wheelRR);
        sector.gameObject.SendMessage("OnTriggerExit", car.wheelRR);
        Assert.Equal((false, false, 0f, 0f), (car.inSector, car.isBreaking, car.wheelRL.brakeTorque, car.wheelRR.brakeTorque));
        sector.gameObject.SendMessage("OnTriggerEnter", Add<Collider>());
        Assert.False(car.isBreaking);
    }

    [Fact]
    public void LeftRightDetector()
    {
        var d = Add<AICarDetector>();
        (d.thisRight, d.thisLeft) = (true, true);
        Engine.Frame(0.02f);
        Assert.Equal((true, false), (d.thisRight, d.thisLeft));
        (d.thisRight, d.thisLeft) = (false, true);
        Engine.Frame(0.02f);
        Assert.Equal((false, true), (d.thisRight, d.thisLeft));
    }

    [Fact]
    public void PathLinesInTheEditor()
    {
        var p = Car().pathGroup.GetComponent<AIPath>();
        p.rayColor = new Color(1, 0, 0, 1);
        // OnDrawGizmos is sent by hand because Engine.Frame never calls it; the expected lines
        // close the loop from the last waypoint back to the origin.
        p.gameObject.SendMessage("OnDrawGizmos");
        var length = p.path.length;
        Assert.Equal(new[] { (V(0, 0, 0), V(10, 0, 10)), (V(10, 0, 10), V(0, 0, 50)), (V(0, 0, 50), V(-10, 0, 80)), (V(-10, 0, 80), V(0, 0, 0)) }, Gizmos.lines.Select(l => (l.from, l.to)));
        Assert.All(Gizmos.lines, l => Assert.Equal(p.rayColor, l.color));
        p.gameObject.SendMessage("OnDrawGizmos");
        // Gizmos.lines keeps growing across calls, so 8 lines show both passes drew four while the
        // path kept its length.
        Assert.Equal((length, 8), (p.path.length, Gizmos.lines.Count));
    }

    [Fact]
    public void AIWheelMeshFollowsItsCollider()
    {
        var wc = Add<WheelCollider>();
        (wc.radius, wc.suspensionDistance, wc.rpm, wc.steerAngle) = (0.5f, 0.3f, 120, 20);
        wc.transform.position = V(0, 1, 0);
        var mesh = Add<AIWheelCoillider>();
        mesh.myWheelCollider = wc;
        var ground = Ground();
        Engine.Frame(0.02f);
        // 14.4 degrees matches 120 rpm turned through one 0.02-second frame (120 / 60 × 360 ×
        // 0.02); the y angle is the collider's 20-degree steer.
        Near(V(14.4f, 20, 0), mesh.transform.localEulerAngles);
        // 0.9 is the ground's top face at 0.4 plus the 0.5 radius.
        Near(V(0, 0.9f, 0), mesh.transform.position);
        ground.gameObject.SetActive(false);
        Engine.Frame(0.02f);
        // With the ground inactive no box remains for Physics.Raycast to hit, and 0.7 is the
        // collider's y of 1 less the 0.3 suspension distance.
        Near(V(0, 0.7f, 0), mesh.transform.position);
    }

    [Fact]
    public void WheelAlignmentAndSkidMarks()
    {
        // The centre (0, 0.5, 0) on a transform at (0, 0.5, 0) puts the wheel point at (0, 1, 0);
        // the transform is turned 90 degrees about y.
        var wc = Add<WheelCollider>();
        (wc.center, wc.radius, wc.suspensionDistance, wc.rpm, wc.steerAngle) = (V(0, 0.5f, 0), 0.5f, 0.3f, 100, 10);
        (wc.transform.position, wc.transform.rotation) = (V(0, 0.5f, 0), Quaternion.Euler(0, 90, 0));
        wc.groundHit = new WheelHit { point = V(1, 0, 0), sidewaysSlip = -3 };
        var wheel = Add<WheelAlignment_Script>();
        (wheel.CorrespondingCollider, wheel.SlipPrefab) = (wc, new GameObject("Skid"));
        var ground = Ground();
        Engine.Frame(0.02f);
        Engine.Frame(0.02f);
        Near(V(0, 0.9f, 0), wheel.transform.position);
        // The y of 100 is the collider's 90 plus the 10-degree steer, and 12 is 100 rpm through
        // one 0.02-second frame.
        Near(V(12, 100, 0), wheel.transform.rotation.eulerAngles);
        var skids = GameObject.scene.Where(g => g.name == "Skid(Clone)").ToList();
        // Two frames with sideways slip -3 leave two skid clones, the first at the ground hit
        // point.
        Assert.Equal(2, skids.Count);
        Assert.Equal(V(1, 0, 0), skids[0].transform.position);
        ground.gameObject.SetActive(false);
        wc.groundHit.sidewaysSlip = 2;
        Engine.Frame(0.02f);
        Near(V(0, 0.7f, 0), wheel.transform.position);
        (wc.groundHit.sidewaysSlip, wheel.SlipPrefab) = (3, null);
        // With no prefab set, a slip of 3 is expected to add no skid.
        Engine.Frame(0.02f);
        Assert.Equal(2, GameObject.scene.Count(g => g.name == "Skid(Clone)"));
    }

    [Fact]
    public void GlassBreakSoundOnGroundContacts()
    {
        var c = Add<colliders>();
        var source = c.gameObject.AddComponent<AudioSource>();
        Engine.Frame(0);
        Assert.NotNull(c.diconnectbodysounds);
        var contacts = new[] { Add<Collider>("Ground", "ground"), Add<Collider>("Wall", "wall"), Add<Collider>("Ground", "ground") }.Select(o => new ContactPoint { otherCollider = o });
        c.gameObject.SendMessage("OnCollisionEnter", new Collision { contacts = contacts.ToArray() });
        Engine.Frame(0.5f);
        Assert.Empty(source.played);
        // The clip is expected first at the 1-second mark, and once more by the 7-second mark.
        Engine.Frame(0.5f);
        Assert.Equal(new[] { c.diconnectbodysounds }, source.played);
        Engine.Frame(1);
        Engine.Frame(5);
        Assert.Equal(2, source.played.Count);
    }

    [Fact]
    public void TrailerSetUp()
    {
        var t = Add<trailerscript>();
        var joint = t.gameObject.AddComponent<ConfigurableJoint>();
        Screen.sleepTimeout = 0;
        Engine.Frame(0);
        Assert.Same(joint, t.myJoint);
        Assert.Equal(-1, Screen.sleepTimeout);
    }

    [Fact]
    public void LevelCountdownAndTimeOver()
    {
        var gm = Hud();
        (gm.timeLeft, Time.timeScale) = (2, 0);
        // With timeScale 0 this first frame has a deltaTime of 0, since each frame's seconds are
        // scaled by timeScale; the next one-second frame is expected to read Time Left 1.
        Engine.Frame(0.5f);
        Engine.Frame(1);
        Assert.Equal("Time Left 1", gm.time.text);
        Engine.Frame(1.5f);
        Assert.Equal("Time Over", gm.text.text);
        Assert.Equal((false, true, 0f, 0f, 1), (gm.carGui.activeSelf, gm.gameOverGui.activeSelf, Time.timeScale, gm.music.volume, gm.ads.interstitials));
        // Time Over leaves timeScale at 0, so these frames carry no time and the ad count is
        // expected to stay 1.
        Engine.Frame(1);
        Engine.Frame(1);
        Assert.Equal(1, gm.ads.interstitials);
    }

    [Fact]
    public void PauseAndResume()
    {
        var gm = Hud();
        Engine.Frame(0);
        gm.OnPause();
        Engine.Frame(1);
        // A one-second frame while paused is expected to leave timeLeft at 300; after resuming,
        // one second takes it to 299.
        Assert.Equal(("Pause", true, false, 300f, 0f, 1), (gm.text.text, gm.PauseGui.activeSelf, gm.carGui.activeSelf, gm.timeLeft, gm.music.volume, gm.ads.interstitials));
        gm.OnResume();
        Engine.Frame(1);
        Assert.Equal(("", false, true, 299f, 1f), (gm.text.text, gm.PauseGui.activeSelf, gm.carGui.activeSelf, gm.timeLeft, gm.music.volume));
    }

    [Fact]
    public void LevelButtons()
    {
        var gm = Hud();
        Application.LoadLevel(3);
        gm.onHornPress();
        Assert.Single(gm.hornsource.played);
        gm.Reload();
        Assert.Equal(3, Application.loadedLevel);
        gm.next();
        Assert.Equal(4, Application.loadedLevel);
        gm.MainMenu();
        Assert.Equal((0, 1), (Application.loadedLevel, gm.ads.interstitials));
        gm.RateUs();
        Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.openedURL);
        Application.LoadLevel(2);
        Engine.Frame(0.02f, KeyCode.Escape);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Theory, InlineData(1, 0, 1), InlineData(2, 0, 2), InlineData(1, 2, 2)]
    public void ParkingCompletesTheLevel(int scene, int saved, int want)
    {
        PlayerPrefs.SetInt("level1", saved);
        var gm = Hud();
        var truck = Add<TruckCollider>();
        (truck.gm, truck.Parking) = (gm, new GameObject("Parking"));
        // The truck is later moved to 8 units from this point, and two frames are played before
        // the check.
        truck.Parking.transform.position = V(0, 0, 20);
        Application.LoadLevel(scene);
        Engine.Frame(0.02f);
        Assert.Equal((false, false, saved), (gm.levelComplete.activeSelf, gm.levelfinished, PlayerPrefs.GetInt("level1")));
        truck.transform.position = V(0, 0, 12);
        Engine.Frame(0.02f);
        Engine.Frame(0.02f);
        // The bool cast uses Object's implicit conversion, false once the object is destroyed, so
        // the parking object is expected gone.
        Assert.Equal(("Finished", true, true, false, want, 1), (gm.text.text, gm.levelComplete.activeSelf, gm.levelfinished, (bool)truck.Parking, PlayerPrefs.GetInt("level1"), gm.ads.interstitials));
    }

    [Fact]
    public void Crash()
    {
        var truck = Add<TruckCollider>();
        truck.gm = Hud();
        truck.gameObject.SendMessage("OnTriggerEnter", Add<Collider>());
        Assert.Equal(("Crashed", true), (truck.gm.text.text, truck.gm.gameOverGui.activeSelf));
    }

    [Fact]
    public void LostGoods()
    {
        var cargo = Add<_colliders>();
        cargo.gm = Hud();
        // Only the ground tag is expected to lose the goods; a wall leaves the text null.
        cargo.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject { tag = "wall" } });
        Assert.Null(cargo.gm.text.text);
        cargo.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject { tag = "ground" } });
        Assert.Equal("Lost Goods", cargo.gm.text.text);
    }

    [Fact]
    public void MenuLevelBrowsing()
    {
        var m = Menu();
        Engine.Frame(0);
        // prevLevel at the first level is expected to stay there, and three nextLevel calls to
        // stop at the last of the three.
        m.prevLevel();
        Assert.Equal(new[] { true, false, false }, m.levels.Select(l => l.activeSelf));
        m.nextLevel();
        m.nextLevel();
        m.nextLevel();
        Assert.Equal(new[] { false, false, true }, m.levels.Select(l => l.activeSelf));
        m.prevLevel();
        Assert.Equal(new[] { false, true, false }, m.levels.Select(l => l.activeSelf));
        // From the second level LoadScene is expected to load scene 2, one above the shown index.
        m.LoadScene();
        Assert.Equal(2, Application.loadedLevel);
        m.selectLevel();
        Assert.Equal((false, true, 1), (m.vehicleselection.activeSelf, m.levelselection.activeSelf, m.ads.interstitials));
    }

    [Theory, InlineData(0, true, true), InlineData(1, false, true), InlineData(2, false, false)]
    public void SavedProgressUnlocksLevels(int saved, bool lock0, bool lock1)
    {
        PlayerPrefs.SetInt("level1", saved);
        var m = Menu();
        Engine.Frame(0);
        Assert.Equal((lock0, lock1), (m.locked[0].activeSelf, m.locked[1].activeSelf));
    }

    [Fact]
    public void QuitPanel()
    {
        var m = Menu();
        Engine.Frame(0);
        // After two Escape presses the test expects the quit panel shown, the other panels hidden
        // and one ad.
        Engine.Frame(0, KeyCode.Escape);
        Engine.Frame(0, KeyCode.Escape);
        Assert.Equal((false, false, true, 1), (m.Main_Panel.activeSelf, m.mainPanel.activeSelf, m.Quit_Panel.activeSelf, m.ads.interstitials));
        m.OnNoClick();
        Assert.Equal((true, false, false), (m.Main_Panel.activeSelf, m.mainPanel.activeSelf, m.Quit_Panel.activeSelf));
        // Engine.Reset does not clear Application.quit, so it is reset here before the check.
        Application.quit = false;
        m.OnYesClick();
        Assert.True(Application.quit);
    }

    [Fact]
    public void MoreGamesAndShare()
    {
        var m = Add<MainMenu>();
        m.MoreGames();
        Assert.StartsWith("https://play.google.com/store/apps/developer?id=", Application.openedURL);
        m.OnShareClick();
        Assert.StartsWith("Lets Drive https://play.google.com/store/apps/details?id=", SocialNetworks.shared);
    }

    [Fact]
    public void Doors()
    {
        var door = Add<dooropen>();
        (door.ani, door.pani) = (Add<Animator>(), Add<Animator>());
        Engine.Frame(0);
        Assert.Equal((false, false), (door.ani.enabled, door.pani.enabled));
        door.gameObject.SendMessage("OnTriggerEnter", Add<Collider>());
        Assert.Equal((true, false), (door.ani.enabled, door.pani.enabled));
        door.gameObject.SendMessage("OnTriggerExit", Add<Collider>());
        Assert.True(door.pani.enabled);
    }

    [Fact]
    public void TimedMovers()
    {
        var wait = Add<waitscript>();
        wait.hm = new[] { Add<hoMove>(), Add<hoMove>() };
        wait.hm[0].enabled = wait.hm[1].enabled = false;
        (wait.time, wait.time1) = (1, 2);
        // Frame(0) runs Start at time 0; the half-second frames bring the clock to 0.5, 1, 1.5 and
        // 2, and the movers are expected on by 1.5 and 2, after time 1 and time1 2.
        Engine.Frame(0);
        Engine.Frame(0.5f);
        Assert.Equal((false, false), (wait.hm[0].enabled, wait.hm[1].enabled));
        Engine.Frame(0.5f);
        Engine.Frame(0.5f);
        Assert.Equal((true, false), (wait.hm[0].enabled, wait.hm[1].enabled));
        Engine.Frame(0.5f);
        Assert.True(wait.hm[1].enabled);
    }
}
