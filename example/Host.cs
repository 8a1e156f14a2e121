using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the Main scene as Unity loads it and plays the phone and the Android
/// app, one command a line.
/// </summary>
public static class Host
{
    private static GameObject s_Launch;

    /// <summary>
    /// "Launch" (Launch, ReceiveEventManager) with UIRoot and AudioRoot/Sound (three sources), and
    /// "2DCamera" with CameraAdapter; then the scene's first frame.
    /// </summary>
    public static void Start(int? seed)
    {
        if (seed.HasValue)
        {
            UnityEngine.Random.InitState(seed.Value);
        }
        GameObject cameraObj = new GameObject("2DCamera");
        Camera camera = cameraObj.AddComponent<Camera>();
        camera.orthographicSize = 9.6f;
        cameraObj.AddComponent<CameraAdapter>().MapCamera = camera;

        s_Launch = new GameObject("Launch");
        GameObject uiRoot = new GameObject("UIRoot");
        uiRoot.AddComponent<RectTransform>();
        uiRoot.transform.SetParent(s_Launch.transform, false);
        GameObject audioRoot = new GameObject("AudioRoot");
        audioRoot.transform.SetParent(s_Launch.transform, false);
        GameObject sound = new GameObject("Sound");
        sound.transform.SetParent(audioRoot.transform, false);
        for (int i = 0; i < 3; i++)
        {
            sound.AddComponent<AudioSource>();
        }
        s_Launch.AddComponent<Launch>();
        s_Launch.AddComponent<ReceiveEventManager>();
        Engine.Frame();
    }

    /// <summary>
    /// wait &lt;seconds&gt; | touch &lt;x&gt; &lt;y&gt; | click &lt;object path&gt; | send &lt;Method&gt; [payload] | screen;
    /// '#' starts a comment.
    /// </summary>
    public static void Run(string line)
    {
        line = line.Split('#')[0].Trim();
        if (line.Length == 0)
        {
            return;
        }
        string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        switch (parts[0])
        {
            case "wait":
                Engine.Run(float.Parse(parts[1], CultureInfo.InvariantCulture));
                break;
            case "touch":
                Input.Tap(float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
                Engine.Frame();
                break;
            case "click":
                Click(parts[1]);
                break;
            case "send":
                s_Launch.SendMessage(parts[1], parts.Length > 2 ? parts[2] : "");
                break;
            case "screen":
                // The score bar belongs to the host's main panel; the example shows it as a line.
                Console.WriteLine("score " + LevelManager.Instance.CurLevelScore + " target " + LevelManager.Instance.CurLevelTargetScore);
                Console.Write(Engine.ScreenDump());
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// Taps the active button at a path as the screen dump names objects, the way Unity's event
    /// system delivers a tap: its onClick runs.
    /// </summary>
    private static void Click(string path)
    {
        string[] names = path.Split('/', 2);
        GameObject root = GameObject.Find(names[0]);
        Transform target = names.Length < 2 ? root?.transform : root?.transform.Find(names[1]);
        Button button = target?.gameObject.GetComponent<Button>();
        if (button == null || !button.enabled || !button.interactable || !button.gameObject.activeInHierarchy)
        {
            Console.WriteLine("no active button at " + path);
            return;
        }
        button.onClick.Invoke();
    }
}
