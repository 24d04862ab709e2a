/*
 * Runs the program from console text, one command a line, until standard input ends. Main
 * registers the scene builders, loads "menu", then hands each line to Do. Do splits a line into a
 * command word and an argument, sets the matching Input state, and advances the engine one or more
 * frames. Look sets mouse axes that MouseLook turns into one frame of rotation toward a target.
 * Walk moves the player's CharacterController toward a target, one frame at a time.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example that does the engine's part: registers the scenes, loads "menu" and runs frames from
/// typed commands, one a line, until standard input ends.
/// </summary>
public static class Host
{
    public static float walkSpeed = 4f;

    public static void Main()
    {
        Scenes.Register();
        Engine.Load("menu");
        string line;
        while ((line = Console.ReadLine()) != null) Do(line);
    }

    public static void Do(string line)
    {
        // Splitting into at most two parts keeps everything after the first space as the argument,
        // so names with spaces such as "Main Camera" still work.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "look": Look(Find(arg)); break;
            case "click": Input.Press("Fire1"); Engine.Frame(); break;
            // The button stays held for round(seconds / step) frames and is released only after
            // them, so the release is first seen on the next frame.
            case "hold": Input.Hold("Fire1"); Engine.Run(Number(arg)); Input.Release("Fire1"); break;
            case "press": Input.Hold("Fire1"); Engine.Frame(); break;
            case "release": Input.Release("Fire1"); Engine.Frame(); break;
            case "key": Input.Press(arg); Engine.Frame(); break;
            case "walk": Walk(Find(arg)); break;
            case "slide":
                // The value is the last word, so the object name may contain spaces: "slide
                // slider_mouse 150" sets slider_mouse to 150.
                int space = arg.LastIndexOf(' ');
                Find(arg.Substring(0, space)).GetComponent<Slider>().value = Number(arg.Substring(space + 1));
                Engine.Frame();
                break;
            case "wait": Engine.Run(Number(arg)); break;
            case "where":
                GameObject g = Find(arg);
                Console.WriteLine($"{g.name} at {g.transform.position}, {(g.activeInHierarchy ? "active" : "inactive")}");
                break;
            case "": break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same under any system locale; text that is not a
    /// number throws FormatException.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static GameObject Find(string name) => Engine.Find(name) ?? throw new ArgumentException("no object named " + name);

    /// <summary>Moves the mouse for one frame so that MouseLook turns the view onto the target.</summary>
    static void Look(GameObject target)
    {
        Transform cam = Engine.Find("Main Camera").transform;
        Vector3 d = target.transform.position - cam.position, f = cam.forward;
        // Yaw is the difference between the horizontal headings of the target direction and the
        // camera's forward. IEEERemainder brings it into [-π, π], so a 350° difference becomes
        // -10° and the shorter turn is taken.
        double yaw = Math.Atan2(d.x, d.z) - Math.Atan2(f.x, f.z);
        yaw = Math.IEEERemainder(yaw, 2 * Math.PI);
        // Pitch is the camera's elevation minus the target's, so it is positive when the view is
        // above the target.
        double pitch = Math.Asin(Math.Clamp(f.y, -1, 1)) - Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
        // Radians turned per unit of axis in one frame: 200 sensitivity × 0.02 step = 4° ≈ 0.0698
        // rad. A 20° yaw therefore needs Mouse X = 5.
        float perAxis = cam.GetComponent<MouseLook>().mouseSensitivity * Engine.step * (float)Math.PI / 180;
        if (perAxis != 0)
        {
            Input.SetAxis("Mouse X", (float)(yaw / perAxis));
            // MouseLook subtracts Mouse Y from its tilt, so a view above the target (positive
            // pitch) needs a negative axis.
            Input.SetAxis("Mouse Y", (float)(-pitch / perAxis));
        }
        Engine.Frame();
    }

    /// <summary>Walks the player through its CharacterController to within a unit of the target,
    /// stopping where something blocks it.</summary>
    static void Walk(GameObject target)
    {
        CharacterController body = Engine.Find("player").GetComponent<CharacterController>();
        // The cap is 5000 frames, 100 seconds at a 0.02 step.
        for (int i = 0; i < 5000; i++)
        {
            Vector3 d = target.transform.position - body.transform.position;
            d.y = 0;
            if (d.magnitude <= 1) break;
            Vector3 before = body.transform.position;
            // Each step is the shorter of walkSpeed × deltaTime (4 × 0.02 = 0.08) and the distance
            // left beyond one unit, so the walk ends exactly one unit away.
            body.Move(d.normalized * Math.Min(walkSpeed * Time.deltaTime, d.magnitude - 1));
            Engine.Frame();
            // A blocked Move leaves the position unchanged, so a move under 1e-5 ends the walk
            // where the player was stopped.
            if (Vector3.Distance(before, body.transform.position) < 1e-5f) break;
        }
        Console.WriteLine($"player stops at {body.transform.position}");
    }
}
