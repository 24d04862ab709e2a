/*
 * Checks the later story of the main scene, each test starting from a Play helper that reloads the
 * scene and replays the earlier steps, so the tests do not depend on one another and each pays for
 * the whole replay. Waits add up: an assert after several waits sees the state at their total, as
 * traced in the ending test.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The scares, the broken crane, the airlock, the sample by hand and the ending.</summary>
public class EndingTests
{
    [Fact]
    public void RoofScuttlePlaysOnceAndTheWindowScareNeedsACasingAndAHeldSample()
    {
        ToSampleDraw();
        var spooks = Get<spookActivator>("managers");
        Do("look button_forward", "hold 0.3");
        // 0.3 s of forward travel is enough for the first scare, whose scuttle sound is expected
        // on two log lines.
        Assert.True(spooks.firstScare_done);
        Assert.Equal(2, Count("sound speaker_roofScuttle"));
        Do("hold 1.1", "look button_backward", "hold 1.4", "look button_forward", "hold 1.4");
        // More travel must not replay it, and with no casing filled and no sample held the second
        // scare stays off.
        Assert.Equal(2, Count("sound speaker_roofScuttle"));
        Assert.False(spooks.secondScare_done);

        // ToFirstCasing starts over with Load("main"), which clears the log, so the counts below
        // start again from zero.
        ToFirstCasing();
        Do("look button_up", "hold 0.3", "look button_forward", "hold 5", "look button_left", "hold 1.34");
        Assert.False(Get<spookActivator>("managers").secondScare_done);
        Do("look button_down", "hold 0.9", "look grab button", "click", "look button_up", "hold 1", "wait 2.5");
        // 1 s up plus a 2.5 s wait after the grab is enough for the scare: window swapped, crack
        // sound once, spider gone.
        Assert.True(Obj("window_cracked").activeSelf);
        Assert.False(Obj("window_normal").activeSelf);
        Assert.Equal(1, Count("sound speaker_glasscrack"));
        Assert.Null(Obj("window spider"));
    }

    [Fact]
    public void HeldSampleNearTheBreakTriggerBreaksTheCraneAndDialogueFourOpensTheAirlock()
    {
        ToBrokenCrane();
        Assert.True(Get<globalVariables>("standalone managers").controlsBroken);
        Assert.InRange(At("dropped sample").y, 0.15f, 0.25f);
        Assert.False(Obj("trig_insert").activeSelf);
        Assert.True(Obj("casethrower").activeSelf && Obj("panel_red").activeSelf);
        Assert.False(Obj("laser").activeSelf || Obj("panel_normal").activeSelf);
        Assert.Equal(1, Count("sound speaker_cranebreak"));
        Assert.True(Obj("headset").activeSelf);
        Assert.False(Obj("preventer_craneside").activeSelf);
        Vector3 crane = At("crane");
        // With controls broken, a 1 s forward hold leaves the crane where it was, yet the grab
        // button still opens the grabber.
        Do("walk headset", "look button_forward", "hold 1", "look grab button", "click");
        Near(crane, At("crane"), 0.001f);
        Assert.True(Get<grabManager>("standalone managers").grabberOpen);
    }

    [Fact]
    public void AirlockPassesSwapDoorsAndAmbienceAndDoorsCloseBehindThePlayer()
    {
        ToBrokenCrane();
        var airlock = Get<airlockHost>("managers");
        // First pass: 4 s after the click the crane-side preventer is up, the outside one down and
        // the outside ambience started once.
        Do("walk airlock button", "look airlock button", "click", "wait 4");
        Assert.True(Obj("preventer_craneside").activeSelf);
        Assert.False(Obj("preventer_outside").activeSelf);
        Assert.Equal(1, Count("sound speaker_ambienceOutside"));
        Do("click", "wait 4");
        // A second click and 4 s more must not replay the button sound: one line across both
        // clicks.
        Assert.Equal(1, Count("sound speaker_button"));
        Do("walk dropped sample");
        Assert.True(Obj("preventer_outside").activeSelf);
        Do("look dropped sample", "click", "walk airlock button");
        // Carrying the sample back, the walk ends with x between −8.6 and −8.5 and the return is
        // not armed; only inserting the sample by hand sets enteringSecondTime.
        Assert.InRange(At("player").x, -8.6f, -8.5f);
        Assert.False(airlock.enteringSecondTime);
        Do("walk trig_manual insert", "look trig_manual insert", "click", "walk airlock button");
        Assert.True(airlock.enteringSecondTime);
        Do("look airlock button", "click", "wait 4");
        // The return pass clears the flag, opens the crane side and starts the hum once; walking
        // on to the headset closes that side behind the player, near x −2.5.
        Assert.False(airlock.enteringSecondTime);
        Assert.False(Obj("preventer_craneside").activeSelf);
        Assert.Equal(1, Count("sound speaker_mainAmbienceHum"));
        Do("walk headset");
        Assert.True(Obj("preventer_craneside").activeSelf);
        Assert.InRange(At("player").x, -3f, -2f);
    }

    [Fact]
    public void SampleByHandFillsTheNextCasingAndArmsTheTriggers()
    {
        ToNestFloor();
        Do("walk trig_manual insert", "look trig_manual insert", "click");
        // Clicking the insert point with nothing held must not fill casing 2.
        Assert.False(Obj("casing 2").activeSelf);
        Do("walk dropped sample", "look dropped sample", "click");
        Assert.False(Obj("dropped sample").activeSelf);
        Assert.True(Obj("sample_held").activeSelf);
        Do("walk trig_manual insert", "look trig_manual insert", "click");
        Assert.True(Obj("casing 2").activeSelf);
        Assert.False(Obj("sample_held").activeSelf);
        // The insert arms both later triggers and marks the headset pickup.
        Assert.True(Obj("trig_cliffspider").activeSelf && Obj("trig_airlock opener").activeSelf);
        Assert.True(Get<headsetPickup>("managers").sampleInserted);
    }

    [Fact]
    public void HeadsetShowsTheHintUntilTheSampleIsInThenTheEndingReturnsToTheMenu()
    {
        ToBrokenCrane();
        Do("look headset", "click", "wait 2.9");
        // The hint is up 2.9 s after the headset click and gone by 3.1 s, while the headset stays.
        Assert.True(Obj("interact hint").activeSelf);
        Do("wait 0.2");
        Assert.False(Obj("interact hint").activeSelf);
        Assert.True(Obj("headset").activeSelf);
        Do("walk airlock button", "look airlock button", "click", "wait 4", "walk dropped sample", "look dropped sample", "click",
            "walk trig_manual insert", "look trig_manual insert", "click", "walk airlock button", "look airlock button", "click",
            "wait 4", "walk headset", "look headset", "click", "wait 2.1");
        // With the sample inserted, the same headset click leads to the ending: the entity shows
        // 2.1 s later.
        Assert.True(Obj("entity").activeSelf);
        // Counting from the escape key: settings stay closed, final spider by 0.35 s, full fade by
        // 1.35 s, credits absent at 4.05 s and shown by 4.45 s, gone by 13.45 s, menu loaded by
        // 15.45 s.
        Do("wait 12.5", "key escape");
        Assert.False(Obj("settings").activeSelf);
        Do("wait 0.35");
        Assert.True(Obj("final spider").activeSelf);
        Do("wait 1");
        // Exact comparison: alpha must reach exactly 1, not merely come close.
        Assert.Equal(1, Get<transition>("managers").color.a);
        Do("wait 2.7");
        Assert.False(Obj("credits").activeSelf);
        Do("wait 0.4");
        Assert.True(Obj("credits").activeSelf);
        Do("wait 9");
        Assert.False(Obj("credits").activeSelf);
        Do("wait 2");
        Assert.Equal(1, Count("scene menu loaded"));
        // Space on the menu must load a scene with the standalone managers within 3.1 s.
        Do("key space", "wait 3.1");
        Assert.NotNull(Obj("standalone managers"));
    }
}
