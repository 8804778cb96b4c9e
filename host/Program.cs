/*
 * Runs the game headless from console input and prints the screen as text after each step. Main
 * starts the game and prints the first screen. It then passes each line to Execute, which finds a
 * target with Find and Collect, touches it with Click or sets its text, and runs settle frames.
 * Describe then prints the visible tree from GRoot. Find and Describe walk the same children in
 * the same order, so an INDEX counts matches in printed order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The engine's part of a run without Unity: builds the start (Core, then the lobby scene), runs
/// frames, and stands in for screen and touch: after each input line it prints the shown windows
/// as text. Input: click NAME [INDEX], type NAME TEXT, wait SECONDS, quit.
/// </summary>
public static class GameHost
{
    /// <summary>
    /// Game time run after each input line, so short transitions finish before the screen prints.
    /// </summary>
    public const float SETTLE_SECONDS = 1f;

    public static void Start()
    {
        // Registers BuildLobbyScene under the lobby name before LoadScene asks for that scene, and
        // creates Core first, outside the scene.
        SceneManager.AddScene(LobbyUtils.LOBBY_SCENE, BuildLobbyScene);
        new GameObject("Core").AddComponent<Core>();
        SceneManager.LoadScene(LobbyUtils.LOBBY_SCENE);
        // Settles startup so the first Describe already shows the lobby.
        EngineLoop.Run(SETTLE_SECONDS);
    }

    private static void BuildLobbyScene()
    {
        new GameObject("InitLobby").AddComponent<InitLobby>();
        new GameObject("GameThemeEffectManager").AddComponent<GameThemeEffectManager>();
        new GameObject("UnityMainThreadDispatcher").AddComponent<UnityMainThreadDispatcher>();
    }

    public static void Main()
    {
        Start();
        // The first screen prints before any input is read.
        Console.WriteLine(Describe());
        string line;
        // End of input (null) ends the run the same way quit does.
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "quit")
            {
                break;
            }
            if (line.Length == 0)
            {
                continue;
            }
            // An error prints instead of the screen, and no frames run, so the screen is
            // unchanged.
            string error = Execute(line);
            if (error != null)
            {
                Console.WriteLine(error);
                continue;
            }
            Console.WriteLine(Describe());
        }
    }

    /// <summary>
    /// Runs one input line, then SETTLE_SECONDS of frames; gives an error text, or null.
    /// </summary>
    public static string Execute(string line)
    {
        // The split stops at three parts, so the text of type keeps its spaces: "type name hello
        // world" gives args[2] = "hello world". Main never passes a blank line, so args[0] exists.
        string[] args = line.Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        float seconds;
        // A wait whose number does not parse falls through to the command list message.
        if (args[0] == "wait" && args.Length == 2 && float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            EngineLoop.Run(seconds);
            return null;
        }
        if (args[0] == "click" && args.Length >= 2)
        {
            int index = 0;
            // Without an INDEX the first match is used; "click ok 1" picks the second visible,
            // enabled object named ok.
            if (args.Length == 3 && !int.TryParse(args[2], out index))
            {
                return "usage: click NAME [INDEX]";
            }
            GObject target = Find(args[1], index);
            if (target == null)
            {
                return "nothing to click: " + args[1] + " " + index;
            }
            Click(target);
        }
        else if (args[0] == "type" && args.Length >= 2)
        {
            GTextInput input = Find(args[1], 0) as GTextInput;
            if (input == null)
            {
                return "no input: " + args[1];
            }
            // A bare "type NAME" clears the field.
            input.text = args.Length == 3 ? args[2] : string.Empty;
        }
        else
        {
            return "commands: click NAME [INDEX], type NAME TEXT, wait SECONDS, quit";
        }
        EngineLoop.Run(SETTLE_SECONDS);
        return null;
    }

    /// <summary>
    /// A touch: the object's click, and the item click of the list row it lies in.
    /// </summary>
    public static void Click(GObject target)
    {
        target.onClick.Call();
        // Walks up from the target itself, so when the target is a row of a list, that row is the
        // item passed to onClickItem.
        for (GObject obj = target; obj != null && obj.parent != null; obj = obj.parent)
        {
            GList list = obj.parent as GList;
            if (list != null)
            {
                list.onClickItem.Call(obj);
                // Only the nearest enclosing list hears the item click.
                break;
            }
        }
    }

    /// <summary>
    /// The index-th visible, enabled object of that name, in the order Describe prints them. A
    /// modal window keeps touches from what lies under it.
    /// </summary>
    public static GObject Find(string name, int index)
    {
        // Ends at the last visible modal window among the root's children, or stays 0 when there
        // is none, so the search covers every root child.
        int top = 0;
        for (int i = 0; i < GRoot.inst.numChildren; i++)
        {
            Window window = GRoot.inst.GetChildAt(i) as Window;
            if (window != null && window.modal && window.visible)
            {
                top = i;
            }
        }
        List<GObject> found = new List<GObject>();
        // Only the root level starts at top; nested components are searched from their first
        // child.
        Collect(GRoot.inst, top, name, found);
        // A negative or too large index gives null, which Execute reports as nothing to click.
        return index >= 0 && index < found.Count ? found[index] : null;
    }

    private static void Collect(GComponent parent, int first, string name, List<GObject> found)
    {
        for (int i = first; i < parent.numChildren; i++)
        {
            GObject child = parent.GetChildAt(i);
            // A hidden object hides its whole subtree from the search.
            if (!child.visible)
            {
                continue;
            }
            // A disabled match is skipped, but its children are still searched.
            if (child.name == name && child.enabled)
            {
                found.Add(child);
            }
            if (child is GComponent)
            {
                Collect((GComponent)child, 0, name, found);
            }
        }
    }

    /// <summary>
    /// The shown windows as text: names, texts and controller pages of what is visible.
    /// </summary>
    public static string Describe()
    {
        StringBuilder text = new StringBuilder();
        for (int i = 0; i < GRoot.inst.numChildren; i++)
        {
            GObject obj = GRoot.inst.GetChildAt(i);
            if (!obj.visible)
            {
                continue;
            }
            Window window = obj as Window;
            if (window != null)
            {
                // A window prints by its class name and only its content pane is walked.
                text.Append("== ").Append(window.GetType().Name).AppendLine();
                DescribeChildren(window.contentPane, 1, text);
            }
            else
            {
                // Invariant culture keeps decimal points in sizes and positions the same on every
                // machine.
                text.AppendFormat(CultureInfo.InvariantCulture, "== {0} {1}x{2} at {3},{4}", obj.name, obj.width, obj.height, obj.x, obj.y).AppendLine();
            }
        }
        return text.ToString();
    }

    private static void DescribeChildren(GComponent parent, int depth, StringBuilder text)
    {
        foreach (Controller ctrl in parent.Controllers)
        {
            // Controllers of a component print first, as name=selected page.
            text.Append(' ', depth * 2).Append(ctrl.name).Append('=').Append(ctrl.selectedPage).AppendLine();
        }
        for (int i = 0; i < parent.numChildren; i++)
        {
            GObject child = parent.GetChildAt(i);
            if (!IsShown(child))
            {
                continue;
            }
            text.Append(' ', depth * 2);
            if (parent is GList)
            {
                // The index is the child's position among all children, hidden ones included, so
                // it can skip numbers.
                text.Append('[').Append(i).Append("] ");
            }
            DescribeObject(child, text);
            GComponent com = child as GComponent;
            // A component with a visible component child opens a deeper, indented block; otherwise
            // its parts join its own line.
            if (com != null && HasComponentChild(com))
            {
                text.AppendLine();
                DescribeChildren(com, depth + 1, text);
                continue;
            }
            // A component of plain parts prints on one line.
            if (com != null)
            {
                foreach (Controller ctrl in com.Controllers)
                {
                    text.Append(' ').Append(ctrl.name).Append('=').Append(ctrl.selectedPage);
                }
                for (int j = 0; j < com.numChildren; j++)
                {
                    if (IsShown(com.GetChildAt(j)))
                    {
                        text.Append(' ');
                        DescribeObject(com.GetChildAt(j), text);
                    }
                }
            }
            text.AppendLine();
        }
    }

    private static bool IsShown(GObject obj)
    {
        // Graphs, images, groups and objects named title are left out of the printed tree, though
        // Find can still reach them.
        return obj.visible && !(obj is GGraph || obj is GImage || obj is GGroup) && obj.name != "title";
    }

    private static bool HasComponentChild(GComponent com)
    {
        for (int i = 0; i < com.numChildren; i++)
        {
            // Only visibility counts here, so a nested block can open even when the child is one
            // that IsShown leaves out.
            if (com.GetChildAt(i) is GComponent && com.GetChildAt(i).visible)
            {
                return true;
            }
        }
        return false;
    }

    private static void DescribeObject(GObject obj, StringBuilder text)
    {
        text.Append(obj.name);
        GProgressBar bar = obj as GProgressBar;
        if (bar != null)
        {
            // A progress bar prints as value/max, for example 3/10.
            text.Append(' ').Append(bar.value).Append('/').Append(bar.max);
        }
        if (!string.IsNullOrEmpty(obj.text))
        {
            // Line breaks in text print as \n so each object stays on one line.
            text.Append(" \"").Append(obj.text.Replace("\n", "\\n")).Append('"');
        }
        if (!obj.enabled)
        {
            text.Append(" (disabled)");
        }
    }
}
