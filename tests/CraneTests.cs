/*
 * Drives the main scene through the Play helpers: each test loads or replays to a known point,
 * sends host commands such as look, hold, click and wait, then checks positions, component fields
 * and how many log lines contain a text. All tests share the engine's global objects and log, so
 * Play turns off parallel runs and every test begins with a fresh load. The crane tests rest on
 * one pace traced below: a held button is expected to move the crane 3 units a second.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The crane controls, grabber and sample draw, ambience.</summary>
public class CraneTests
{
    [Fact]
    public void CraneButtonsMoveTheCraneTheirWayWithOneMotorSoundAPress()
    {
        ToSampleDraw();
        Near(new Vector3(0, 0, 0), At("laser marker"));
        // Button names follow the operator's view, not world axes: forward moves along +x and left
        // along +z, and each pair cancels, so the crane ends the loop where it began.
        var ways = new (string way, Vector3 step)[]
        {
            ("forward", Vector3.right), ("backward", Vector3.left), ("left", Vector3.forward),
            ("right", -Vector3.forward), ("up", Vector3.up), ("down", Vector3.down),
        };
        foreach (var (way, step) in ways)
        {
            Vector3 before = At("crane");
            Do("look button_" + way, "hold 0.5", "wait 0.5");
            // A 0.5 s hold must move 1.5 units, 3 units a second, and the extra 0.5 s wait checks
            // that no motion follows the release.
            Near(before + step * 1.5f, At("crane"), 0.08f);
            // Load cleared the log and each way has its own speaker name, so exactly one line per
            // press means the motor sound starts once per hold, not once per frame.
            Assert.Equal(1, Count("sound speaker_crane_" + way));
        }
        Do("look button_forward", "hold 1.4");
        // 1.4 s at 3 units a second gives the 4.2 in x.
        Near(new Vector3(4.2f, 1.5f, 0), At("laser marker"), 0.1f);
        // Releasing after looking away from the button must still stop the crane: the position
        // read right after release must hold through the next 0.5 s.
        Do("look button_backward", "press", "look roof", "release");
        Vector3 released = At("crane");
        Do("wait 0.5");
        Near(released, At("crane"), 0.001f);
    }

    [Fact]
    public void CraneDoesNotMoveBeforeItOperates()
    {
        Load("main");
        // Setting the flag directly, before the opening sequence, must not move the crane from its
        // start at (0, 8, 6) within a second.
        Get<craneController>("standalone managers").moving_down = true;
        Do("wait 1");
        Near(new Vector3(0, 8, 6), At("crane"), 0.001f);
    }

    [Fact]
    public void SensorsBlockTheirDirectionsUntilTheyLeaveButPassNamedObjects()
    {
        ToSampleDraw();
        Do("look button_up", "hold 2");
        // A 2 s hold would climb 6 units, so ending near 8.9 shows a sensor stopped the climb and
        // cleared canMove_up.
        Assert.InRange(At("crane").y, 8.85f, 8.95f);
        Assert.False(Get<craneController>("standalone managers").canMove_up);
        Do("look button_down", "hold 0.5", "look button_up", "hold 0.2");
        // Down 0.5 s then up 0.2 s gives 8.9 − 1.5 + 0.6 ≈ 8.0, reached only if moving up is
        // allowed again once the crane has left the sensor.
        Assert.InRange(At("crane").y, 7.7f, 8.1f);
        Do("look button_down", "hold 2", "look button_forward", "hold 1.4", "look button_down", "hold 2");
        Assert.InRange(At("crane").y, 1.03f, 1.11f);
        // The x near 4.2 again comes from the 1.4 s forward hold.
        Assert.InRange(At("crane").x, 4.1f, 4.3f);
    }

    [Fact]
    public void GrabberDrawsASampleIntoTheCaseAndDialogueThreePlays()
    {
        ToSampleDraw();
        var grab = Get<grabManager>("standalone managers");
        Do("look grab button", "click", "wait 0.02");
        // The comparison has no tolerance: the struct's default Equals compares the four floats
        // exactly.
        Assert.Equal(Quaternion.Euler(-4.55f, 0, 0), grab.arm_left.transform.localRotation);
        Do("wait 0.3", "click", "wait 0.02");
        Assert.Equal(Quaternion.Euler(14.5f, 0, 0), grab.arm_right.transform.localRotation);
        Do("look button_forward", "hold 1.4", "look button_down", "hold 0.9");
        // This counts show lines in the log, so it passes if the green readout was shown at any
        // point during the descent, even if hidden again later.
        Assert.True(Count("show readout_green") > 0);
        Do("look grab button", "click", "look button_up", "hold 1");
        GameObject sample = Obj("sample_crane spawned");
        Assert.Equal(Obj("crane").transform, sample.transform.parent);
        // After the 1 s climb the sample must be a child of the crane and still at the spawn
        // point, so it travels with the crane.
        Near(At("spawn point"), sample.transform.position, 0.001f);
        Do("look button_backward", "hold 5", "look button_right", "hold 1.34", "look grab button", "click");
        Assert.True(grab.holding);
        Assert.False(grab.grabberOpen);
        Do("look button_down", "hold 1");
        Assert.True(Obj("readout_green").activeSelf);
        Do("look grab button", "click", "wait 1");
        Assert.True(Obj("casing 1").activeSelf);
        Assert.False(Obj("casing 2").activeSelf);
        Do("wait 2");
        // The quotes are part of the searched text, so only a log line that quotes this dialogue
        // line counts.
        Assert.Equal(1, Count("\"Well done!\""));
    }

    [Fact]
    public void ClosingInTheSampleRegionWhileClosedOnlyOpens()
    {
        ToSampleDraw();
        var grab = Get<grabManager>("standalone managers");
        Do("look grab button", "click", "look button_forward", "hold 1.4", "look button_down", "hold 0.9", "look grab button", "click");
        // The two clicks on this route leave the grabber open with no sample spawned; the grab
        // comes only with the third click, after a 0.3 s wait.
        Assert.True(grab.grabberOpen);
        Assert.Null(Obj("sample_crane spawned"));
        Do("wait 0.3", "click");
        Assert.True(grab.holding);
    }

    [Fact]
    public void LeavingTheCaseRegionWhileHoldingTurnsTheReadoutBlackAndRefusesTheDrop()
    {
        ToSampleDraw();
        var grab = Get<grabManager>("standalone managers");
        Do("look button_forward", "hold 1.4", "look button_down", "hold 0.9", "look grab button", "click",
            "look button_up", "hold 1", "look button_backward", "hold 5", "look button_right", "hold 1.34",
            "look button_down", "hold 1", "look button_up", "hold 1");
        // Rising 1 s off the case hides the readout and withdraws permission, so the click that
        // follows must keep the sample held.
        Assert.False(Obj("readout_green").activeSelf);
        Assert.False(grab.grabberAllowed);
        Do("look grab button", "click");
        Assert.True(grab.holding);
    }

    [Fact]
    public void CasingsShowInOrderAndStopAtTheLast()
    {
        Load("main");
        Do("wait 0.1");
        var casing = Get<casingHost>("managers");
        // Six inserts run past the last casing, yet the index stops at 4 and every casing stays
        // shown.
        for (int i = 0; i < 6; i++) casing.Insert();
        Assert.Equal(4, casing.index);
        Assert.True(casing.casings.All(c => c.activeSelf));
    }

    [Fact]
    public void AmbienceBlinksShakesPitchesScaresDespawnsAndSpins()
    {
        Load("main");
        // At 1.9 s the spider is still there; the 50 × 0.02 s loop below brings the clock to 2.9
        // s, by when both spiders must be gone.
        Do("wait 1.9");
        Assert.NotNull(Obj("spider"));
        var blinkers = new[] { Get<blinkerScript>("blinker 0"), Get<blinkerScript>("blinker 1") };
        Assert.All(blinkers, b => Assert.InRange(b.delay, 0.3f, 0.8f));
        Assert.NotEqual(blinkers[0].delay, blinkers[1].delay);
        var seen = new System.Collections.Generic.HashSet<string>();
        Vector3 text = At("monologue text");
        // Sampling the material name every 0.02 s for 1 s must see both black and green, so the
        // blink has to switch within that second.
        for (int i = 0; i < 50; i++) { Do("wait 0.02"); seen.Add(blinkers[0].rend.material.name); }
        Assert.Equal(new[] { "mat_black", "mat_green" }, seen.OrderBy(n => n));
        Assert.NotEqual(text, At("monologue text"));
        // The text must have moved yet stay within 0.02 of x = 0, a small shake about its place.
        Assert.InRange(At("monologue text").x, -0.02f, 0.02f);
        Assert.All(Get<pitchRandomizer>("managers").sources, s => Assert.InRange(s.pitch, 0.9f, 1.1f));
        Assert.Null(Obj("spider"));
        Assert.Null(Obj("spider big"));

        GameObject cliff = Obj("trig_cliffspider");
        // The trigger starts hidden, so the test shows it and moves the player in, out to (0, 1,
        // −11) and back in; one sound and a hidden trigger mean re-entry does nothing.
        cliff.SetActive(true);
        foreach (Vector3 at in new[] { cliff.transform.position, new Vector3(0, 1, -11), cliff.transform.position })
        {
            Obj("player").transform.position = at;
            Do("wait 0.1");
        }
        Assert.Equal(1, Count("sound speaker_cliffspider"));
        Assert.False(cliff.activeSelf);

        var siren = Get<emergencyLight>("emergency light");
        Assert.False(Get<Light>("lamp").enabled);
        // Fifty calls 0.02 s apart must light the lamp and leave the light's up turned 90° about
        // z: Euler(0, 0, 90) * up = (−1, 0, 0).
        for (int i = 0; i < 50; i++) { siren.Emergency(); Do("wait 0.02"); }
        Assert.True(Get<Light>("lamp").enabled);
        Near(Quaternion.Euler(0, 0, 90) * Vector3.up, siren.transform.up, 0.01f);
    }
}
