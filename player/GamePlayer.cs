using System;
using System.Globalization;
using System.IO;
using UnityEngine;

// Plays the Unity player's part: loads scenes through Scenes, runs frames and delivers the commands' input.
public class GamePlayer
{
    public const string AppIntroScene = "AppIntroScene";

    private readonly TextWriter Output;

    public GamePlayer(string prefsPath, int seed, float dt, string platform, TextWriter output)
    {
        Host.Reset();
        Output = output;
        Host.Log = output;
        Host.PrefsPath = prefsPath;
        Host.Seed(seed);
        Host.FixedDeltaTime = dt;
        Host.IsEditor = platform == "Editor";
        Host.Platform = Host.IsEditor ? RuntimePlatform.WindowsEditor : (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform);
        Host.SceneSetup = Scenes.Setup;
    }

    public void Start(string scene)
    {
        Host.StartScene(scene);
        Host.RunFrame();
    }

    // Runs one command line; false once the player has quit.
    public bool Execute(string line)
    {
        int hash = line.IndexOf('#');
        if (hash >= 0)
        {
            line = line.Substring(0, hash);
        }
        line = line.Trim();
        if (line.Length == 0)
        {
            return true;
        }
        Output.WriteLine("> " + line);
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string argument = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "frames":
                RunFrames(int.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "seconds":
                RunFrames((int)Math.Ceiling(float.Parse(argument, CultureInfo.InvariantCulture) / Host.FixedDeltaTime - 0.001f));
                break;
            case "key":
            case "hold":
            case "release":
                Key(command, argument);
                break;
            case "touch":
            case "drag":
            case "untouch":
                Touch(command, argument);
                break;
            case "click":
                Click(argument);
                break;
            case "press":
            case "unpress":
                Press(argument, command == "press");
                break;
            case "gui":
                Host.ClickGui(argument);
                Host.RunFrame();
                break;
            case "labels":
                PrintLabels();
                break;
            case "scene":
                Output.WriteLine("scene " + Application.loadedLevelName);
                break;
            case "quit":
                Quit();
                return false;
            default:
                Output.WriteLine("unknown command: " + command);
                break;
        }
        return true;
    }

    // The app goes to the background as on a phone, then quits.
    public void Quit()
    {
        Host.ApplicationPause(true);
        Host.ApplicationQuit();
    }

    private void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.RunFrame();
        }
    }

    // A key pressed for one frame, held down or let go; a name that is no KeyCode is reported and nothing is delivered.
    private void Key(string command, string name)
    {
        KeyCode key;
        if (!Enum.TryParse(name, true, out key))
        {
            Output.WriteLine("unknown key: " + name);
            return;
        }
        if (command == "key")
        {
            Host.PressKey(key);
        }
        else if (command == "hold")
        {
            Host.HoldKey(key);
        }
        else
        {
            Host.ReleaseKey(key);
        }
        Host.RunFrame();
    }

    // A finger (by its id) touching the screen at a point, moving to a point, or lifting; each in the frame it runs.
    private void Touch(string command, string argument)
    {
        string[] parts = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] numbers = new float[parts.Length];
        bool valid = parts.Length == (command == "untouch" ? 1 : 3);
        for (int i = 0; valid && i < parts.Length; i++)
        {
            valid = float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]);
        }
        if (!valid)
        {
            Output.WriteLine(command + ": expected FINGER" + (command == "untouch" ? "" : " X Y"));
            return;
        }
        if (command == "touch")
        {
            Host.TouchBegin((int)numbers[0], new Vector2(numbers[1], numbers[2]));
        }
        else if (command == "drag")
        {
            Host.TouchMove((int)numbers[0], new Vector2(numbers[1], numbers[2]));
        }
        else
        {
            Host.TouchEnd((int)numbers[0]);
        }
        Host.RunFrame();
    }

    // A finger pressing down on the NGUI control at the path and staying there (OnPress(true)), or letting it go
    // (OnPress(false)), as NGUI's camera tells the control.
    private void Press(string path, bool pressed)
    {
        GameObject target = Host.FindByPath(path, true);
        if (target == null)
        {
            Output.WriteLine((pressed ? "press" : "unpress") + ": no active object at " + path);
            return;
        }
        target.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
        Host.RunFrame();
    }

    // A tap on an NGUI or EZGUI control goes to it through the UI camera; a tap on anything else touches the screen
    // where the main camera sees it (the mouse in the editor).
    private void Click(string path)
    {
        GameObject target = Host.FindByPath(path, true);
        if (target == null)
        {
            Output.WriteLine("click: no active object at " + path);
            return;
        }
        if (target.GetComponent<UIButton>() != null || target.GetComponent<UIToggle>() != null || target.GetComponent<UIPopupList>() != null)
        {
            UICamera.hoveredObject = target;
            target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Host.RunFrame();
            UICamera.hoveredObject = null;
            return;
        }
        if (target.GetComponent<EZGUI.UIButton>() != null)
        {
            target.GetComponent<EZGUI.UIButton>().Click();
            Host.RunFrame();
            return;
        }
        Camera camera = Camera.main;
        if (camera == null)
        {
            Output.WriteLine("click: no main camera to see " + path);
            return;
        }
        Vector3 screen = camera.WorldToScreenPoint(target.transform.position);
        if (screen.z <= 0f || screen.x < 0f || screen.y < 0f || screen.x > Screen.width || screen.y > Screen.height)
        {
            Output.WriteLine("click: " + path + " is off the screen");
            return;
        }
        if (Host.IsEditor)
        {
            Host.MouseDown(screen);
            Host.RunFrame();
            Host.MouseUp(screen);
            Host.RunFrame();
        }
        else
        {
            Host.TouchBegin(0, screen);
            Host.RunFrame();
            Host.TouchEnd(0);
            Host.RunFrame();
        }
    }

    private void PrintLabels()
    {
        foreach (GameObject go in Host.AllGameObjects())
        {
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && go.activeInHierarchy)
            {
                Output.WriteLine("label " + Host.PathOf(go) + ": " + label.text);
            }
        }
        foreach (string text in Host.GuiTexts)
        {
            Output.WriteLine("gui " + text);
        }
    }
}
