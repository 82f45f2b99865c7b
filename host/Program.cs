// The start: does Unity's part and no more. Registers the two scenes, loads the first, runs
// frames at a fixed 0.02 s of game time and reads commands from standard input:
// click PATH | type PATH TEXT | drag FROM TO | key NAME | wait SECONDS | screen | quit
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Game time per frame. "wait 1" therefore runs 50 frames, and each other command that succeeds
    /// runs exactly one.
    /// </summary>
    const float FrameTime = 0.02f;

    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        // Invariant culture makes parsed and printed numbers use a dot whatever the machine's
        // locale. This includes the slider value in the screen dump.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // Log output stays silent unless the GAME_LOG variable is exactly "1".
        Debug.quiet = Environment.GetEnvironmentVariable("GAME_LOG") != "1";
        SceneManager.RegisterScene("Entry", Scenes.BuildEntry);
        SceneManager.RegisterScene("PlaceMentScene", Scenes.BuildPlaceMent);
        SceneManager.LoadScene(0);
        EngineLoop.RunFrame(FrameTime);

        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without being echoed.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            // The line is split into at most three parts, so the TEXT of type keeps its inner
            // spaces: "type A/B hello world" gives "type", "A/B" and "hello world".
            string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            switch (parts[0])
            {
                case "quit":
                    Application.Quit();
                    break;
                case "wait":
                    float seconds = parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : FrameTime;
                    // The 1e-4 margin stops float drift in t from adding one extra frame. A wait
                    // with no number runs a single frame.
                    for (float t = 0; t < seconds - 1e-4f && !Application.isQuitting; t += FrameTime) EngineLoop.RunFrame(FrameTime);
                    break;
                case "screen":
                    Commands.Screen();
                    break;
                case "click":
                    // The path is the whole rest of the line after "click", so unlike drag it may
                    // contain spaces. A frame runs only when the object was found.
                    if (parts.Length > 1 && Commands.Click(line.Substring(6).Trim())) EngineLoop.RunFrame(FrameTime);
                    break;
                case "drag":
                    if (parts.Length > 2 && Commands.Drag(parts[1], parts[2])) EngineLoop.RunFrame(FrameTime);
                    break;
                case "type":
                    if (parts.Length > 2 && Commands.Type(parts[1], parts[2])) EngineLoop.RunFrame(FrameTime);
                    break;
                case "key":
                    // Key names are matched against KeyCode ignoring case.
                    if (parts.Length > 1 && Enum.TryParse(parts[1], true, out KeyCode key)) { Input.Press(key); EngineLoop.RunFrame(FrameTime); }
                    else Console.WriteLine("unknown key");
                    break;
                default:
                    Console.WriteLine("unknown command: " + parts[0]);
                    break;
            }
        }
        // This line is reached at the end of input as well as after quit, so the application is
        // shut down either way.
        Application.Quit();
        return 0;
    }
}
