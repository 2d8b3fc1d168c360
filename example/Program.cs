// The start: plays Unity's and NGUI's part for the game's scripts. It builds the scene in code,
// runs the frames and turns typed commands into clicks, typing, drags and hovers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's scene as its objects are wired, with the engine's frame loop and the start's commands.
/// </summary>
public class Scene
{
    /// <summary>
    /// Every object is put on this layer, and the camera's mask 1 &lt;&lt; 5 = 32 holds exactly its
    /// bit, so NGUITools.FindCameraForLayer(5) finds this camera.
    /// </summary>
    const int uiLayer = 5;

    public GameScript game;
    /// <summary>
    /// Creation order: camera, game, the text menu and its four items, the contact menu and its
    /// four items, then the four buttons. Start and Frame send their messages in this order.
    /// </summary>
    List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// Keyed by the command word. The same key finds a button's handler in clicks and names it in
    /// Screen's enabled list.
    /// </summary>
    Dictionary<string, UIButton> buttons = new Dictionary<string, UIButton>();
    Dictionary<string, Action> clicks = new Dictionary<string, Action>();

    public Scene()
    {
        // allCameras is static and every Camera constructor appends to it; without clearing, a
        // second Scene would keep the earlier cameras ahead of this one, and FindCameraForLayer
        // returns the first match.
        Camera.allCameras.Clear();
        // The camera stays at the default position (0, 0, 0), so WorldToScreenPoint returns world
        // positions unchanged and drag coordinates share units with item positions.
        NewObject().AddComponent<Camera>().cullingMask = 1 << uiLayer;

        game = NewObject().AddComponent<GameScript>();
        game.textMenu = NewMenu();
        game.contactMenu = NewMenu();
        game.textLabels = game.textMenu.menuItems.Select(item => item.AddComponent<UIInput>()).ToArray();
        game.contactLabels = game.contactMenu.menuItems.Select(item => item.AddComponent<UILabel>()).ToArray();
        foreach (UIInput input in game.textLabels)
            input.label = input.gameObject.AddComponent<UILabel>();

        // Both the script and its target are the text menu's own object, which is also its
        // menuParent, so a drag turns the whole ring.
        TurnScript turn = game.textMenu.menuParent.AddComponent<TurnScript>();
        turn.target = game.textMenu.transform;

        // A click never goes through the button object: Run calls the GameScript method registered
        // here, after checking isEnabled.
        game.textButton = NewButton("text", game.TextButtonClicked);
        game.contactButton = NewButton("contact", game.ContactButtonClicked);
        game.playButton = NewButton("play", game.PlayButtonClicked);
        game.randButton = NewButton("rand", game.RandButtonClicked);
        // The curve's keys are (0, 0) and (1, 1), so in this Evaluate the curve returns t for t in
        // [0, 1] and clamps outside that range.
        foreach (UIButton dial in new[] { game.textButton, game.contactButton })
            dial.gameObject.AddComponent<SpinScript>().ac = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        game.playButton.gameObject.AddComponent<HoverButton>();
        game.randButton.gameObject.AddComponent<HoverButton>();
    }

    /// <summary>
    /// Only objects made here get the UI layer and receive Start and Update; a GameObject created
    /// elsewhere gets neither.
    /// </summary>
    GameObject NewObject()
    {
        GameObject gameObject = new GameObject();
        gameObject.layer = uiLayer;
        objects.Add(gameObject);
        return gameObject;
    }

    /// <summary>
    /// A ring of four items, each a sprite; the menu's own object is the parent that turns.
    /// </summary>
    RadialMenu NewMenu()
    {
        // The items are separate objects rather than children of the menu, because the stubbed
        // engine has no hierarchy.
        RadialMenu menu = NewObject().AddComponent<RadialMenu>();
        menu.menuParent = menu.gameObject;
        menu.menuItems = new GameObject[4];
        for (int i = 0; i < menu.menuItems.Length; i++)
        {
            menu.menuItems[i] = NewObject();
            menu.menuItems[i].AddComponent<UISprite>();
        }
        return menu;
    }

    UIButton NewButton(string name, Action click)
    {
        buttons[name] = NewObject().AddComponent<UIButton>();
        clicks[name] = click;
        return buttons[name];
    }

    /// <summary>
    /// Must run once, after the constructor has attached every component, and before the first
    /// Frame.
    /// </summary>
    public void Start()
    {
        foreach (GameObject gameObject in objects)
            gameObject.SendMessage("Start");
    }

    public void Frame()
    {
        // Fixed at 1/60 s, so one Frame is a sixtieth of a second of game time. Objects with
        // activeSelf false get no Update.
        Time.deltaTime = 1 / 60f;
        foreach (GameObject gameObject in objects)
        {
            if (gameObject.activeSelf)
                gameObject.SendMessage("Update");
        }
    }

    public void Wait(float seconds)
    {
        // Frames are counted by Math.Round(seconds * 60): Wait(2) runs 120 frames and Wait(2.5)
        // runs 150. Math.Round sends halves to the even value, so Wait(1/120f) runs none.
        for (int i = 0; i < Math.Round(seconds * 60); i++)
            Frame();
    }

    /// <summary>
    /// Holds the pointer, as the mouse and as the first touch, at each point in turn for a frame.
    /// </summary>
    void Drag(Vector2 from, Vector2 to)
    {
        // Eleven positions from i = 0 to 10, both ends included, one frame each; "drag 100 0 0
        // 100" passes (50, 50) at i = 5. The final frame, with the button up and no touches, lets
        // readers see the release.
        const int steps = 10;
        for (int i = 0; i <= steps; i++)
        {
            Vector3 position = (Vector3)from + ((Vector3)to - from) * ((float)i / steps);
            Input.mouseButtonHeld = true;
            Input.mousePosition = position;
            Input.touches = new List<Touch> { new Touch { position = position, phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved } };
            Frame();
        }
        Input.mouseButtonHeld = false;
        Input.touches.Clear();
        Frame();
    }

    public void Run(string command)
    {
        // Runs of spaces collapse, so "type  0  hi  there" gives the message "hi there".
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 1 && clicks.ContainsKey(words[0]))
        {
            // NGUI ignores a click on a disabled button.
            if (buttons[words[0]].isEnabled)
                clicks[words[0]]();
        }
        else if (words.Length >= 2 && words[0] == "type")
        {
            // A non-numeric index or one outside 0..3 throws, and nothing here catches it, so Main
            // ends.
            UIInput input = game.textLabels[int.Parse(words[1])];
            // "type 0" with nothing after it submits an empty message.
            input.value = string.Join(" ", words.Skip(2));
            input.Submit();
        }
        else if (words.Length == 2 && words[0] == "wait")
        {
            Wait(float.Parse(words[1]));
        }
        else if (words.Length == 5 && words[0] == "drag")
        {
            float[] points = words.Skip(1).Select(float.Parse).ToArray();
            Drag(new Vector2(points[0], points[1]), new Vector2(points[2], points[3]));
        }
        else if (words.Length == 2 && (words[0] == "over" || words[0] == "out") && (words[1] == "play" || words[1] == "rand"))
        {
            // Only play and rand accept hover commands; every component on the button with a
            // parameterless OnDragOver or OnDragOut method gets it.
            buttons[words[1]].gameObject.SendMessage(words[0] == "over" ? "OnDragOver" : "OnDragOut");
        }
        else
        {
            // Any other line, including an empty one, prints this usage text, and Main still
            // prints the screen afterwards.
            Console.WriteLine("commands: text, contact, play, rand, type N message, wait S, drag X1 Y1 X2 Y2, over NAME, out NAME");
        }
    }

    public string Screen()
    {
        // Angles print with "0.#" and scales with "0.##": an angle of 89.996 prints as "90".
        return "text menu " + (game.textMenu.GetState() ? "open" : "closed") + ": " + string.Join(" | ", game.textLabels.Select(input => input.label.text)) + "\n"
            + "contact menu " + (game.contactMenu.GetState() ? "open" : "closed") + ": " + string.Join(" | ", game.contactLabels.Select(label => label.text)) + "\n"
            + "enabled: " + string.Join(" ", buttons.Where(button => button.Value.isEnabled).Select(button => button.Key)) + "\n"
            + "dials: text " + game.textButton.transform.eulerAngles.z.ToString("0.#") + ", contact " + game.contactButton.transform.eulerAngles.z.ToString("0.#")
            + "; text ring " + game.textMenu.menuParent.transform.eulerAngles.z.ToString("0.#") + "\n"
            + "scale: play " + game.playButton.transform.localScale.x.ToString("0.##") + ", rand " + game.randButton.transform.localScale.x.ToString("0.##") + "\n";
    }
}

public static class Program
{
    static void Main()
    {
        Scene scene = new Scene();
        scene.Start();
        Console.WriteLine(scene.Screen());
        string line;
        // Runs until input ends, when ReadLine returns null, and prints the screen after every
        // line.
        while ((line = Console.ReadLine()) != null)
        {
            scene.Run(line);
            Console.WriteLine(scene.Screen());
        }
    }
}
