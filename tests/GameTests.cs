/*
 * Each test writes a fresh three-contact address book, deletes the saved message file, resets the
 * platform and captures standard output; it then builds a new Scene and drives it with Run
 * commands, Frame and Wait. The checks read the shown labels, the buttons' isEnabled flags, the
 * transforms and the captured console lines. A sent message is found as a printed line containing
 * ".SendMessage(", the shape in which AndroidJavaClass prints a static call. Console.Out is
 * process-wide, so Dispose must put the saved writer back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the game through the start's scene and frame loop. One class, so the tests that share
/// contacts.txt, the saved messages and standard output never run at once.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Messages a round may show when no saved list exists; the tests only check that each shown
    /// text is one of these, never which ones.
    /// </summary>
    static readonly string[] builtInMessages =
    {
        "yo", "i miss you", "fuck you", "oh shit", "what up playa", "i love you", "hey whats your moms number?",
        "fight me bro", "please dont text me again", "go fuck yourself", "<3", "wanna come hang out later?",
        "ummmmm...", "dude whats your problem lately???", "were breaking up", "can you help me with something?",
        "i bought a puppy!!!!"
    };

    /// <summary>
    /// Expected label per contact, as "First Last [FF0000]number[-]". Bob has two numbers in
    /// contacts.txt, but only 555-0202 is listed, so a label showing his second number would fail
    /// the membership checks.
    /// </summary>
    static readonly string[] contactLabels =
    {
        "Ann Lee [FF0000]555-0101[-]", "Bob Ray [FF0000]555-0202[-]", "Cy Dee [FF0000]555-0303[-]"
    };

    StringWriter output = new StringWriter();
    /// <summary>
    /// Kept so Dispose can restore the real console after SetOut redirects it to the buffer.
    /// </summary>
    TextWriter console = Console.Out;
    Scene scene;
    GameScript game;

    public GameTests()
    {
        // Rewritten for every test because the class's tests share the working folder. Deleting
        // Texts.txt is harmless when it is absent, and it makes PlayerPrefsX return an empty
        // array, so the built-in list applies unless a test seeds one.
        File.WriteAllText("contacts.txt", "Ann, Lee, 555-0101\nBob, Ray, 555-0202, 555-0203\nCy, Dee, 555-0303\n");
        File.Delete("Texts.txt");
        // Application.platform is static and the drag test sets it to Android, so every test
        // starts from the default.
        Application.platform = RuntimePlatform.LinuxPlayer;
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>
    /// Tests that seed saved messages must call PlayerPrefsX.SetStringArray before this, because
    /// the scene is built and started here.
    /// </summary>
    void StartScene()
    {
        scene = new Scene();
        game = scene.game;
        scene.Start();
    }

    string[] TextsShown()
    {
        return game.textLabels.Select(input => input.label.text).ToArray();
    }

    /// <summary>
    /// Whether the text, contact, play and reshuffle buttons are enabled, in that order.
    /// </summary>
    bool[] Enabled()
    {
        return new[] { game.textButton, game.contactButton, game.playButton, game.randButton }.Select(button => button.isEnabled).ToArray();
    }

    string[] SmsLines()
    {
        // Splits the captured output on '\n' and keeps only the printed static calls named
        // SendMessage.
        return output.ToString().Split('\n').Where(line => line.Contains(".SendMessage(")).ToArray();
    }

    [Fact]
    public void RoundStartsWithBuiltInMessagesAndContactsFromTheAddressBook()
    {
        StartScene();

        Assert.All(TextsShown(), text => Assert.Contains(text, builtInMessages));
        Assert.All(game.contactLabels, label => Assert.Contains(label.text, contactLabels));
    }

    [Fact]
    public void TextDialOpensTheRingAndClosesIt()
    {
        StartScene();
        scene.Run("text");
        scene.Wait(2);

        Assert.True(game.textMenu.GetState());
        // The ring has stopped turning out and rests in the open state.
        Assert.Equal(4, typeof(RadialMenu).GetField("state", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game.textMenu));
        for (int i = 0; i < 4; i++)
        {
            Transform item = game.textMenu.menuItems[i].transform;
            Assert.True(item.gameObject.activeSelf);
            // Item i should rest 400 units from the centre at i times 90 degrees, within 0.01:
            // item 1 at (0, 400), item 2 at (-400, 0).
            Assert.Equal(400 * Math.Cos(i * Math.PI / 2), item.position.x, 0.01);
            Assert.Equal(400 * Math.Sin(i * Math.PI / 2), item.position.y, 0.01);
        }

        scene.Run("text");
        scene.Wait(2);

        Assert.False(game.textMenu.GetState());
        Assert.All(game.textMenu.menuItems, item => Assert.False(item.activeSelf));
    }

    [Fact]
    public void ContactDialClosesTheTextMenuBeforeItOpens()
    {
        StartScene();
        scene.Run("text");
        scene.Wait(2);
        scene.Run("contact");

        // 120 frames are two seconds at 60 frames a second; every frame is checked so that the two
        // menus are never open at the same moment.
        for (int frame = 0; frame < 120; frame++)
        {
            scene.Frame();
            Assert.False(game.textMenu.GetState() && game.contactMenu.GetState());
        }
        Assert.False(game.textMenu.GetState());
        Assert.True(game.contactMenu.GetState());
    }

    [Fact]
    public void PlaySendsAShownMessageToAShownContactAndSavesTheMessages()
    {
        StartScene();
        scene.Run("type 0 see you at eight");
        string[] shownTexts = TextsShown();
        // "Ann Lee [FF0000]555-0101[-]" split on '[' and ']' gives "Ann Lee ", "FF0000",
        // "555-0101", "-", "", so index 2 is the number.
        string[] shownNumbers = game.contactLabels.Select(label => label.text.Split('[', ']')[2]).ToArray();
        // Blanked here so that the check after the round proves the contact labels were filled
        // again.
        foreach (UILabel label in game.contactLabels)
            label.text = "";

        scene.Run("play");
        Assert.Equal(new[] { false, false, false, true }, Enabled());
        scene.Wait(5);

        string sms = Assert.Single(SmsLines());
        // Takes the text between the first '(' and the closing ')'; the count of 2 keeps a message
        // that itself contains ", " in one piece.
        string[] arguments = sms.Substring(sms.IndexOf('(') + 1).TrimEnd(')').Split(", ", 2);
        Assert.Contains(arguments[0], shownNumbers);
        Assert.Contains(arguments[1], shownTexts);
        Assert.Contains("see you at eight", PlayerPrefsX.GetStringArray("Texts"));
        Assert.Equal(new[] { true, true, true, true }, Enabled());
        Assert.All(game.contactLabels, label => Assert.Contains(label.text, contactLabels));
    }

    [Fact]
    public void ReshuffleSpinsWithAllButtonsDisabledAndSendsNothing()
    {
        StartScene();
        scene.Run("rand");
        Assert.Equal(new[] { false, false, false, false }, Enabled());

        scene.Wait(5);

        Assert.Empty(SmsLines());
        Assert.Equal(new[] { true, true, true, true }, Enabled());
    }

    [Fact]
    public void SavedMessagesReplaceTheBuiltInList()
    {
        PlayerPrefsX.SetStringArray("Texts", new[] { "one", "two" });
        StartScene();

        Assert.All(TextsShown(), text => Assert.Contains(text, new[] { "one", "two" }));
    }

    [Fact]
    public void DraggingRoundTheCentreTurnsTheTextRingByMouseOrTouch()
    {
        StartScene();
        scene.Run("text");
        scene.Wait(2);
        Transform ring = game.textMenu.menuParent.transform;

        scene.Run("drag 100 0 0 100");
        // A drag from (100, 0) to (0, 100) sweeps a quarter turn about the camera's origin, so z
        // reads 90; the touch drag adds another 90. After closing, z may read just under 360
        // because eulerAngles are reported in [0, 360).
        Assert.Equal(90, ring.eulerAngles.z, 0.01);

        Application.platform = RuntimePlatform.Android;
        scene.Run("drag 0 100 -100 0");
        Assert.Equal(180, ring.eulerAngles.z, 0.01);

        scene.Run("text");
        scene.Wait(2);
        Assert.True(ring.eulerAngles.z < 0.1 || ring.eulerAngles.z > 359.9);
    }

    [Fact]
    public void HoverPulsesThePlayButtonAndLeavingRestoresIt()
    {
        StartScene();
        Transform play = game.playButton.transform;
        scene.Run("over play");
        List<float> scales = new List<float>();
        // 210 frames are 3.5 seconds. The first frame at scale 2 or more must come before the
        // first at 0.5 or less; if the scale never reaches 0.5, FindIndex gives -1 and InRange
        // fails.
        for (int frame = 0; frame < 210; frame++)
        {
            scene.Frame();
            scales.Add(play.localScale.x);
        }

        int largest = scales.FindIndex(scale => scale >= 2);
        int smallest = scales.FindIndex(scale => scale <= 0.5f);
        Assert.InRange(largest, 0, smallest - 1);
        Assert.Contains(scales.Skip(smallest), scale => scale > 1);

        scene.Run("out play");
        scene.Wait(2);
        Assert.Equal(new[] { 1f, 1f, 1f }, new[] { play.localScale.x, play.localScale.y, play.localScale.z });
    }

    [Fact]
    public void SavedListKeepsNoDuplicatesAndDropsTheOldestPast250()
    {
        // Seeds 251 entries, m0 to m250. The expected result is m1 to m250 followed by one "new":
        // m0 is gone, "new" is kept once though it was typed twice, and m5 and m6 stay where they
        // were.
        PlayerPrefsX.SetStringArray("Texts", Enumerable.Range(0, 251).Select(i => "m" + i).ToArray());
        StartScene();
        scene.Run("type 0 new");
        scene.Run("type 1 new");
        scene.Run("type 2 m5");
        scene.Run("type 3 m6");

        scene.Run("play");
        scene.Wait(5);

        Assert.Equal(Enumerable.Range(1, 250).Select(i => "m" + i).Append("new"), PlayerPrefsX.GetStringArray("Texts"));
    }

    [Fact]
    public void MenuIgnoresOpenWhileAnimatingAndClosesFromAnyOpenState()
    {
        StartScene();
        // Two frames after Open the ring is still animating, so the Open that follows Close is
        // ignored and the menu ends closed.
        game.textMenu.Open();
        scene.Frame();
        scene.Frame();

        game.textMenu.Close();
        game.textMenu.Open();
        scene.Wait(2);

        Assert.False(game.textMenu.GetState());
        Assert.All(game.textMenu.menuItems, item => Assert.False(item.activeSelf));
    }
}
