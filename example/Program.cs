/*
 * Runs the job named by the first argument against the game's scripts and prints what they leave
 * on screen. A wrong argument count or a non-number prints the usage and returns 1. Each job calls
 * a public Build method, which the tests reuse. That method resets the engine loop, makes the
 * GameObjects and fills the scripts' private fields before any frame runs. The job then plays 0.1
 * s frames and reads the state back. Reset keeps PlayerPrefs, so saved values carry from one scene
 * to the next.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: builds a job's scene from the real scripts, plays frames and prints what
/// the screen would show.
/// </summary>
public static class Program
{
    private const string USAGE = @"usage: dotnet run --project example -- COMMAND ...
  distance D...
  parallax SPEED OFFSET Y...
  scaledown SCALE SHRINK FADE [fish]
  simpleart [A|B]
  rotate X Y Z W X Y Z W T";
    /// <summary>
    /// Distance turns its frame count back into seconds with this, so 96 frames print 9.6 s.
    /// </summary>
    private const float FRAME = 0.1f;

    public static int Main(string[] args)
    {
        // Makes float.Parse read 0.5 and the output print dots, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string[] rest = args.Skip(1).ToArray();
        try
        {
            // A known command with the wrong argument count fails its guard and falls through to
            // the usage, like an unknown command.
            switch (args.FirstOrDefault())
            {
                case "distance" when rest.Length > 0:
                    Distance(Floats(rest));
                    return 0;
                case "parallax" when rest.Length > 2:
                    Parallax(Floats(rest));
                    return 0;
                // && binds tighter than ||, so this accepts three numbers, or four arguments whose
                // fourth is exactly fish.
                case "scaledown" when rest.Length == 3 || rest.Length == 4 && rest[3] == "fish":
                    ScaleDown(Floats(rest.Take(3).ToArray()), rest.Length == 4);
                    return 0;
                case "simpleart" when rest.Length == 0 || rest.Length == 1 && (rest[0] == "A" || rest[0] == "B"):
                    SimpleArt(rest.FirstOrDefault());
                    return 0;
                case "rotate" when rest.Length == 9:
                    Rotate(Floats(rest));
                    return 0;
            }
        }
        catch (FormatException)
        {
        }
        Console.WriteLine(USAGE);
        return 1;
    }

    private static float[] Floats(string[] values) => values.Select(float.Parse).ToArray();

    /// <summary>
    /// Awake and Start run only at the next PlayFrame, so EndDistance's fields are filled before
    /// them even though that happens after AddComponent. DistanceAnim is given 0.5 s, the length
    /// UIAnimator waits unless it is told to be instant.
    /// </summary>
    public static (EndDistance panel, GameObject newBest, Text[] texts) BuildDistance()
    {
        EngineLoop.Reset();
        GameObject panel = new GameObject("EndDistance");
        GameObject newBest = new GameObject("NewBest");
        newBest.SetActive(false);
        // Both Texts share one array field, and the tests expect each to show the same string,
        // such as 120 m.
        Text[] texts = { new GameObject("Distance").AddComponent<Text>(), new GameObject("Shadow").AddComponent<Text>() };
        panel.AddComponent<Animator>().AddState("DistanceAnim", 0.5f);
        EndDistance endDistance = panel.AddComponent<EndDistance>();
        EngineLoop.SetField(endDistance, "m_newBest", newBest);
        EngineLoop.SetField(endDistance, "m_anim", panel.AddComponent<UIAnimator>());
        EngineLoop.SetField(endDistance, "m_distanceText", texts);
        return (endDistance, newBest, texts);
    }

    /// <summary>
    /// Every distance gets a fresh scene but the same PlayerPrefs. For example, distances 120 then
    /// 80 show a new best only for the first and print a saved best of 120 both times.
    /// </summary>
    private static void Distance(float[] distances)
    {
        foreach (float distance in distances)
        {
            var (panel, newBest, texts) = BuildDistance();
            panel.Config(distance);
            Console.WriteLine($"distance {distance}: texts \"{texts[0].text}\" \"{texts[1].text}\", new best {(newBest.activeSelf ? "shown" : "hidden")}, saved best {PlayerPrefs.GetFloat("distance_", 0f)}");
            int frames = 0;
            // Runs until the panel compares equal to null once destroyed; the tests put that at
            // frame 96 for a new best.
            for (; panel != null; frames++)
            {
                EngineLoop.PlayFrame(FRAME);
            }
            Console.WriteLine($"  panel destroyed at {frames * FRAME:F1} s");
        }
    }

    /// <summary>
    /// One batch of two tiles at world y -3 and 5 goes under the layer, and a camera at the origin
    /// is there for Camera.main to find.
    /// </summary>
    public static (Transform camera, Parallax parallax) BuildParallax(float speed, float offset)
    {
        EngineLoop.Reset();
        GameObject camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        GameObject layer = new GameObject("Layer");
        GameObject batch = new GameObject("Batch");
        batch.transform.SetParent(layer.transform);
        foreach (float y in new[] { -3f, 5f })
        {
            GameObject tile = new GameObject("Tile");
            tile.transform.position = new Vector3(0f, y, 0f);
            tile.transform.SetParent(batch.transform);
        }
        Parallax parallax = layer.AddComponent<Parallax>();
        EngineLoop.SetField(parallax, "m_speed", speed);
        EngineLoop.SetField(parallax, "m_batchOffset", offset);
        EngineLoop.SetField(parallax, "m_recyclingBatch", batch);
        return (camera.transform, parallax);
    }

    /// <summary>
    /// The camera moves before each frame so the script's Update sees the new position. The private
    /// pool and current index are then read by reflection to print each batch's world y.
    /// </summary>
    private static void Parallax(float[] values)
    {
        var (camera, parallax) = BuildParallax(values[0], values[1]);
        const BindingFlags PRIVATE = BindingFlags.Instance | BindingFlags.NonPublic;
        FieldInfo poolField = typeof(Parallax).GetField("m_reciclingPool", PRIVATE);
        FieldInfo currentField = typeof(Parallax).GetField("m_currentIndex", PRIVATE);
        foreach (float y in values.Skip(2))
        {
            camera.position = new Vector3(0f, y, 0f);
            EngineLoop.PlayFrame(FRAME);
            var pool = (GameObject[])poolField.GetValue(parallax);
            int current = (int)currentField.GetValue(parallax);
            var batches = pool.Select((b, i) => (i == current ? "*" : "") + b.transform.position.y);
            Console.WriteLine($"camera y {y}: layer y {parallax.transform.position.y}, batches y {string.Join(" ", batches)} (* current)");
        }
    }

    /// <summary>
    /// Starts at the given uniform scale with a fully transparent Image and a hidden VFX. The tests
    /// run it from scale 2 to 1 with a 0.5 s fade.
    /// </summary>
    public static ScaleDownC BuildScaleDown(float scale, float shrink, float fade, bool isFish)
    {
        EngineLoop.Reset();
        GameObject intro = new GameObject("Intro");
        intro.transform.localScale = new Vector3(scale, scale, scale);
        intro.AddComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        ScaleDownC scaleDown = intro.AddComponent<ScaleDownC>();
        scaleDown.scaleDown = new Vector3(shrink, shrink, shrink);
        scaleDown.alphaTime = fade;
        scaleDown.isFish = isFish;
        scaleDown.VFX = new GameObject("VFX");
        scaleDown.VFX.SetActive(false);
        return scaleDown;
    }

    private static void ScaleDown(float[] values, bool isFish)
    {
        ScaleDownC scaleDown = BuildScaleDown(values[0], values[1], values[2], isFish);
        int frames = 0;
        // At least one frame runs so Start can begin the coroutines. The loop then stops once no
        // routine is pending anywhere in the engine loop.
        do
        {
            EngineLoop.PlayFrame(FRAME);
            frames++;
        }
        while (EngineLoop.routineCount > 0);
        Console.WriteLine($"after {frames} frames: scale {scaleDown.transform.localScale.x:F2}, alpha {scaleDown.GetComponent<Image>().color.a:F2}, VFX {(scaleDown.VFX.activeSelf ? "on" : "off")}");
    }

    // The disabled slot, the sprite swappers on an Image, a SpriteRenderer and neither, then the colour swapper.
    public static GameObject[] BuildSimpleArt()
    {
        EngineLoop.Reset();
        Sprite full = new Sprite { name = "full" };
        GameObject[] scene = { new GameObject("Slot"), new GameObject("Image"), new GameObject("SpriteRenderer"), new GameObject("Neither"), new GameObject("Coloured image") };
        scene[0].AddComponent<SimpleArtDisabler>();
        scene[1].AddComponent<Image>().sprite = full;
        scene[2].AddComponent<SpriteRenderer>().sprite = full;
        scene[4].AddComponent<Image>().color = new Color(1f, 0f, 0f, 1f);
        foreach (GameObject swapped in scene.Skip(1).Take(3))
        {
            EngineLoop.SetField(swapped.AddComponent<SimpleArtSwapper>(), "m_simplified", new Sprite { name = "simple" });
        }
        EngineLoop.SetField(scene[4].AddComponent<SimpleColourSwapper>(), "m_simplified", new Color(0.5f, 0.5f, 0.5f, 1f));
        return scene;
    }

    /// <summary>
    /// A given group is saved under the test's name before the scene is built, so GetCurrentGroup
    /// reads it back instead of picking one by weight. One frame lets Awake and Start run.
    /// </summary>
    private static void SimpleArt(string group)
    {
        if (group != null)
        {
            PlayerPrefs.SetString(SimpleArtAB.Instance.GetClientABTestName(), group);
        }
        GameObject[] scene = BuildSimpleArt();
        EngineLoop.PlayFrame(FRAME);
        Console.WriteLine($"group {SimpleArtAB.Instance.GetCurrentGroup().name}");
        foreach (GameObject shown in scene)
        {
            Image image = shown.GetComponent<Image>();
            SpriteRenderer renderer = shown.GetComponent<SpriteRenderer>();
            // An Image wins over a SpriteRenderer beside it; with neither, both sprite and colour
            // print none.
            Color? colour = image != null ? image.color : renderer?.color;
            string sprite = (image != null ? image.sprite : renderer?.sprite)?.name ?? "none";
            Console.WriteLine($"  {shown.name}: {(shown.activeSelf ? "active" : "inactive")}, sprite {sprite}, colour {(colour is Color c ? $"{c.r} {c.g} {c.b} {c.a}" : "none")}");
        }
    }

    /// <summary>
    /// Prints Lerp and Slerp at t, both the short way and the long way. Per the tests, identity to
    /// (0, 0, 0, -1) at t 0.5 Lerps to (0, 0, 0, -1) the short way and to all zeros the long way.
    /// </summary>
    private static void Rotate(float[] v)
    {
        Quaternion p = new Quaternion(v[0], v[1], v[2], v[3]);
        Quaternion q = new Quaternion(v[4], v[5], v[6], v[7]);
        Func<Quaternion, string> show = r => $"{r.x:F4} {r.y:F4} {r.z:F4} {r.w:F4}";
        foreach (bool shortWay in new[] { true, false })
        {
            Console.WriteLine($"{(shortWay ? "short" : "long")} way: Lerp {show(QuaternionExtension.Lerp(p, q, v[8], shortWay))}, Slerp {show(QuaternionExtension.Slerp(p, q, v[8], shortWay))}");
        }
    }
}
