/*
 * Scripted play-through tests: each fact loads a scene or reaches a prepared point, feeds timed
 * input through Do, then checks component fields, object activity and counted events at chosen
 * moments. Most timing checks bracket a threshold with one assert just before it and one just
 * after, so changing a delay or fade speed in the game moves a check to the wrong side. Static
 * engine state such as Time.timeScale, AudioListener and PlayerPrefs carries between steps, which
 * the settings test relies on across scene loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The menu, level start, headset, hatch, manual, settings and flashlight, and the screen
/// transitions and player permissions they rest on.</summary>
public class StartTests
{
    [Fact]
    public void MenuSpaceFadesAndLoadsMainOnce()
    {
        Load("menu");
        Do("key space", "wait 1");
        // One second after the first space the menu cover is about half opaque, which puts the
        // fade at roughly half per second.
        Assert.InRange(Get<transition>("menu").color.a, 0.45f, 0.55f);
        // The second space press falls inside the fade and must not start a second load.
        Do("key space", "wait 1.9");
        Assert.Equal(0, Count("scene main loaded"));
        Do("wait 0.2", "wait 3");
        // The load lands between 2.9 and 3.1 seconds after the first press, and only once despite
        // two presses.
        Assert.Equal(1, Count("scene main loaded"));
        Assert.NotNull(Obj("standalone managers"));
    }

    [Fact]
    public void LevelStartFreesThePlayerFadesInShowsHintAndCallsOnTheRadio()
    {
        Load("main");
        Do("wait 1.4");
        var look = Get<MouseLook>("Main Camera");
        // The player stays frozen until somewhere between 1.4 and 1.6 seconds after load.
        Assert.False(look.playerCanLookAround || Get<CharacterController>("player").enabled);
        Do("wait 0.2");
        Assert.True(look.playerCanLookAround && Get<CharacterController>("player").enabled);
        Do("wait 0.5");
        Assert.InRange(Get<transition>("managers").color.a, 0.7f, 0.85f);
        Assert.False(Obj("interact hint").activeSelf);
        Do("wait 0.6");
        Assert.True(Obj("interact hint").activeSelf);
        Do("wait 25");
        // Keeps the text after ": " in each speaker_headset log line; the expected clips 0, 1, 2,
        // 3 and then 0 again show the radio cycling through its clips and wrapping around.
        string[] calls = Engine.lines.Where(l => l.Contains("speaker_headset")).Select(l => l.Split(": ")[1]).ToArray();
        Assert.Equal(new[] { "clips 0", "clips 1", "clips 2", "clips 3", "clips 0" }, calls);
    }

    [Fact]
    public void HeadsetPickupStopsTheRadioPlaysDialogueOneAndUnlocksTheHatch()
    {
        Load("main");
        // The 3.5 second wait lets the player be freed before looking and clicking.
        Do("wait 3.5", "look headset", "click");
        Assert.False(Obj("headset").activeSelf);
        Assert.False(Obj("interact hint").activeSelf);
        Assert.Equal(1, Count("sound_pickupheadset"));
        Do("wait 24.2");
        Assert.False(Get<linearHost>("standalone managers").canOpenHatch);
        // Counts subtitle sets minus empty ones, so exactly four non-empty lines were shown.
        Assert.Equal(4, Count("text subtitles: \"") - Count("text subtitles: \"\""));
        Do("wait 0.4");
        // The hatch unlocks between 27.7 and 28.1 seconds after load, and the single
        // speaker_headset play shows the radio stopped after its first clip.
        Assert.True(Get<linearHost>("standalone managers").canOpenHatch);
        Assert.Equal(1, Count("anim_button: speed = 1"));
        Assert.Equal(1, Count("speaker_headset"));
    }

    [Fact]
    public void HatchWorksOnceAfterUnlockAndBringsTheCraneAndCase()
    {
        Load("main");
        Do("wait 2", "look hatch button", "click", "wait 1");
        // A press before the headset dialogue unlocks the hatch is ignored.
        Assert.Equal(0, Count("on hatch press"));
        Do("look headset", "click", "wait 25", "look hatch button", "click", "wait 1");
        Assert.Equal(1, Count("anim_button: close = True"));
        Do("wait 18.5", "look hatch button", "click", "wait 1");
        // Two presses after the unlock still record only one hatch press.
        Assert.Equal(1, Count("on hatch press"));
        Assert.Equal(1, Count("anim_spiders: speed = 1"));
        Near(new Vector3(0, 5, 0), At("crane"));
        Near(new Vector3(-11, 0, -4), At("case"));
        Assert.True(Get<craneController>("standalone managers").operating);
        Assert.True(Obj("laser").activeSelf);
        Assert.False(Obj("control blocker").activeSelf);
        Do("wait 11");
        // The manual becomes available about 11 seconds after the crane arrives.
        Assert.True(Get<operatorManual>("managers").canPickUpManual);
        Assert.Equal(1, Count("sound speaker_bangScuttle"));
    }

    [Fact]
    public void ManualOpensOnlyAfterDialogueTwoAndSpacePutsItBackAfterHalfASecond()
    {
        ToSampleDraw();
        Do("look manual", "click");
        Assert.False(Obj("manual view").activeSelf);
        // A click before dialogue two ends does nothing; after 11 more seconds the same click
        // opens the view and freezes the controller.
        Do("wait 11", "click");
        Assert.True(Obj("manual view").activeSelf);
        Assert.False(Get<CharacterController>("player").enabled);
        Do("key space");
        // A space press less than half a second after opening is ignored.
        Assert.True(Obj("manual view").activeSelf);
        Do("wait 0.5", "key space");
        Assert.False(Obj("manual view").activeSelf);
        Assert.True(Obj("manual").activeSelf);
        Assert.True(Get<CharacterController>("player").enabled);
        Do("walk headset", "look manual", "click", "wait 0.5", "key space");
        Assert.False(Obj("manual view").activeSelf);
    }

    [Fact]
    public void SettingsPauseApplyAndSaveAndLoadWithMain()
    {
        Load("menu");
        Do("wait 0.1");
        Load("main");
        Do("wait 2");
        Assert.Equal(90, Get<Camera>("Main Camera").fieldOfView);
        Do("look headset", "key escape");
        // Escape pauses audio, stops time and frees the cursor.
        Assert.True(AudioListener.pause);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Do("click", "slide slider_fov 70", "slide slider_mouse 120", "slide slider_volume 0.5");
        // The click made while paused does not pick up the headset under the cursor.
        Assert.True(Obj("headset").activeSelf);
        Assert.Equal(70, Get<Camera>("Main Camera").fieldOfView);
        Assert.Equal(120, Get<MouseLook>("Main Camera").mouseSensitivity);
        Assert.Equal(0.5f, AudioListener.volume);
        Do("key escape");
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.Equal(4, Get<globalVariables>("standalone managers").interactionDistance);
        Load("main");
        Do("wait 0.1");
        // Reloading main restores the slider from the value chosen before.
        Assert.Equal(70, Get<Slider>("slider_fov").value);
        Get<optionsHost>("managers").playerCanChangeSettings = false;
        Do("key escape");
        // With playerCanChangeSettings false, escape no longer opens the menu.
        Assert.False(Obj("settings").activeSelf);
        Load("menu");
        Do("wait 0.1");
        // After loading the menu the stored keys read 200, 1 and 90, not the values set in main.
        Assert.Equal(new[] { 200f, 1f, 90f }, new[] { "mouse speed", "volume", "fov" }.Select(k => PlayerPrefs.GetFloat(k, 0)));
    }

    [Fact]
    public void FlashlightTogglesWithSoundsIgnoresQuickPressesAndLocksWhenTurnedOff()
    {
        Load("main");
        var torch = Get<flashlight>("player");
        Do("key f");
        Assert.True(Obj("flashlight light").activeSelf);
        Do("wait 0.5", "key f");
        // The press half a second after turning on is ignored; the next one, a full second after
        // the toggle, turns it off.
        Assert.True(Obj("flashlight light").activeSelf);
        Do("wait 0.5", "key f");
        Assert.False(Obj("flashlight light").activeSelf);
        Assert.Equal(1, Count("sound_flashlightOn"));
        Assert.Equal(1, Count("sound_flashlightOff"));
        Do("wait 1", "key f", "wait 1.1");
        torch.TurnOffFlashlight();
        Assert.False(Obj("flashlight light").activeSelf);
        // After TurnOffFlashlight, presses spaced well past the one second cooldown no longer turn
        // it on.
        Do("key f", "wait 1.1", "key f");
        Assert.False(Obj("flashlight light").activeSelf);
    }

    [Fact]
    public void TransitionsFadeAtTheirSpeedsCutAtOnceAndShowOnTheCover()
    {
        Load("menu");
        var t = Get<transition>("menu");
        t.FadeToBlack();
        Do("wait 1");
        Assert.InRange(t.color.a, 0.48f, 0.52f);
        Do("wait 2");
        // Black reaches full opacity by three seconds; the range tolerates a small overshoot.
        Assert.InRange(t.color.a, 1f, 1.02f);
        t.FadeToOpaque();
        Do("wait 1");
        Assert.InRange(t.color.a, 0.48f, 0.53f);
        // The view blocker's alpha follows the cover's alpha within 0.02.
        Assert.InRange(Get<RawImage>("view blocker").color.a - t.color.a, 0f, 0.02f);
        t.CutAway();
        t.FadeToWhite();
        Do("wait 0.5");
        // Red is compared as 255, so this colour is not on the usual 0 to 1 scale.
        Assert.Equal(255, t.color.r);
        // The white fade runs about twice as fast as the black one: half opacity in 0.5 seconds.
        Assert.InRange(t.color.a, 0.47f, 0.52f);
        t.FadeToOpaqueFromWhite();
        Do("wait 0.25");
        // Starting near 0.5, a quarter second of fading out leaves alpha near 0.375.
        Assert.InRange(t.color.a, 0.35f, 0.4f);
        t.CutToBlack();
        Assert.Equal(1, t.color.a);
        t.CutAway();
        Assert.Equal(0, t.color.a);
    }

    [Fact]
    public void PermissionsGateMovingAndLooking()
    {
        Load("main");
        Do("wait 2");
        var perms = Get<permissions>("managers");
        Transform cam = Obj("Main Camera").transform;
        perms.disablePlayer();
        Vector3 view = cam.forward;
        Do("look headset", "walk airlock button");
        Near(view, cam.forward, 0.001f);
        // With disablePlayer, neither looking nor walking changes the view or the position at (0,
        // 1, -11).
        Near(new Vector3(0, 1, -11), At("player"), 0.001f);
        perms.enablePlayerExceptController();
        Do("look headset", "walk airlock button");
        Assert.True(Vector3.Distance(view, cam.forward) > 0.3f);
        // enablePlayerExceptController lets the camera turn but keeps the body in place.
        Near(new Vector3(0, 1, -11), At("player"), 0.001f);
        perms.enablePlayer();
        Do("walk hatch button");
        Assert.True(Vector3.Distance(new Vector3(0, 1, -11), At("player")) > 0.3f);
        // A full enablePlayer restores walking and turns footsteps back on.
        Assert.True(Get<footstep>("player").footstepsEnabled);
    }
}
