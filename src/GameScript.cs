/*
 * Fills a set of text inputs with random message texts and a set of labels with random contacts,
 * then spins two buttons. When play was chosen, it sends one of the shown texts to one of the
 * shown contacts by SMS through an Android Java class. Button handlers only close menus, disable
 * buttons and set flags. Update acts on those flags once both radial menus report closed, then
 * waits for both spins to stop before redrawing and re-enabling the buttons. The text pool
 * persists in PlayerPrefs under "Texts" and grows with edited texts after each send.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameScript : MonoBehaviour 
{
    //Text menu
    public RadialMenu textMenu;

    //Contact menu
    public RadialMenu contactMenu;

    //Text elements
    public UIInput[] textLabels;

    //Contacts elements
    public UILabel[] contactLabels;

    //Buttons
    public UIButton textButton;
    public UIButton contactButton;
    public UIButton playButton;
    public UIButton randButton;

    //Scripts
    SpinScript textSpinScript;
    SpinScript contactSpinScript;
    /// <summary>
    /// For each contact label, the index into Contacts.ContactsList that Randomize picked, so the
    /// send step can look the phone number up again.
    /// </summary>
    int[] contactIDs;
    string[] texts;
    List<string> textList;
    bool textMenuOpen = false;
    bool contactMenuOpen = false;
    bool playPressed = false;
    bool randPressed = false;
    /// <summary>
    /// Set when a spin starts; the finishing block in Update runs only while this is set and both
    /// spins have stopped.
    /// </summary>
    bool reset = false;
    /// <summary>
    /// Separates a play spin, which sends and saves, from a random spin, which only redraws.
    /// </summary>
    bool sendText = false;
    string randomText;
    string randomContact;

	void Start () 
    {
        contactIDs = new int[contactLabels.Length];
        texts = PlayerPrefsX.GetStringArray("Texts");
        textList = new List<string>();

        for (int i = 0; i < texts.Length; i++)
        {
            textList.Add(texts[i]);
        }

        // An empty saved array falls back to this built-in pool, and texts is rebuilt from it so
        // Randomize has something to draw from.
        if (textList.Count == 0)
        {
            textList.Add("yo");
            textList.Add("i miss you");
            textList.Add("fuck you");
            textList.Add("oh shit");
            textList.Add("what up playa");
            textList.Add("i love you");
            textList.Add("hey whats your moms number?");
            textList.Add("fight me bro");
            textList.Add("please dont text me again");
            textList.Add("go fuck yourself");
            textList.Add("<3");
            textList.Add("wanna come hang out later?");
            textList.Add("ummmmm...");
            textList.Add("dude whats your problem lately???");
            textList.Add("were breaking up");
            textList.Add("can you help me with something?");
            textList.Add("i bought a puppy!!!!");
            texts = textList.ToArray();
        }
        
        // Must run before Randomize, which indexes ContactsList.
        Contacts.LoadContactList();
        textSpinScript = textButton.gameObject.GetComponent<SpinScript>();
        contactSpinScript = contactButton.gameObject.GetComponent<SpinScript>();

        Randomize();
	}
	
	void Update () 
    {
        // Opening waits until the other menu reports closed, so switching menus finishes on a
        // later frame than the Close call in the click handler.
        if (textMenuOpen && !contactMenu.GetState())
        {
            textMenu.Open();
            textMenuOpen = false;
        }

        if (contactMenuOpen && !textMenu.GetState())
        {
            contactMenu.Open();
            contactMenuOpen = false;
        }

        if (randPressed && !textMenu.GetState() && !contactMenu.GetState())
        {
            // Both spins get the same duration and angle, 3 seconds and 10800 degrees (30 turns),
            // so they stop together.
            textSpinScript.DoSpin(3.0f, 10800.0f);
            contactSpinScript.DoSpin(3.0f, 10800.0f);

            randPressed = false;
            reset = true;
        }

        if (playPressed && !textMenu.GetState() && !contactMenu.GetState())
        {
            textSpinScript.DoSpin(3.0f, 10800.0f);
            contactSpinScript.DoSpin(3.0f, 10800.0f);

            playPressed = false;
            reset = true;
            sendText = true;
        }

        // Runs once per spin, because reset is cleared at the end of this block.
        if (reset && !textSpinScript.isSpinning() && !contactSpinScript.isSpinning())
        {
            if (sendText)
            {
                // Integer Random.Range excludes its upper bound, so with 4 labels the index is 0
                // to 3.
                randomText = textLabels[Random.Range(0, textLabels.Length)].label.text;
                // Only the first phone number of the chosen contact is used.
                randomContact = Contacts.ContactsList[contactIDs[Random.Range(0, contactIDs.Length)]].Phones[0];

                AndroidJavaClass obj = new AndroidJavaClass("com.garlavik.textroulette.PSMS");
                obj.CallStatic("SendMessage", new object[] { randomContact, randomText });
                obj.Dispose();

                // Each label text not already in the pool is appended; once the pool holds more
                // than 250 entries, the oldest entry is dropped before adding.
                for (int i = 0; i < textLabels.Length; i++)
                {
                    if (!textList.Contains(textLabels[i].label.text))
                    {
                        if (textList.Count > 250)
                        {
                            textList.RemoveAt(0);
                        }
                        textList.Add(textLabels[i].label.text);
                    }
                }
                        
                texts = textList.ToArray();

                // Saved so the edited texts come back in the next session's Start.
                PlayerPrefsX.SetStringArray("Texts", texts);
            }

            Randomize();

            textButton.isEnabled = true;
            contactButton.isEnabled = true;
            playButton.isEnabled = true;
            randButton.isEnabled = true;
            reset = false;
            sendText = false;
        }
	}

    void Randomize ()
    {
        for (int i = 0; i < textLabels.Length; i++)
        {
            textLabels[i].value = texts[Random.Range(0, texts.Length)];
            textLabels[i].Submit();
        }

        for (int i = 0; i < contactLabels.Length; i++)
        {
            int randomContact = Random.Range(0, Contacts.ContactsList.Count);
            Contact contact = Contacts.ContactsList[randomContact];
            // The [FF0000] and [-] tags colour the phone number red in the label.
            contactLabels[i].text = contact.FirstName + " " + contact.LastName + " [FF0000]" + contact.Phones[0] + "[-]";
            contactIDs[i] = randomContact;
        }
    }

    /// <summary>
    /// If the contact menu is open, it is closed and the text menu is queued to open in Update.
    /// Otherwise the text menu toggles: if open it closes, if closed it is queued to open.
    /// </summary>
    public void TextButtonClicked ()
    {
        if (contactMenu.GetState())
        {
            contactMenu.Close();
            textMenuOpen = true;
        }

        if (textMenu.GetState())
        {
            textMenu.Close();
        }
        else
        {
            textMenuOpen = true;
        }
    }

    /// <summary>
    /// Mirror of TextButtonClicked with the two menus swapped.
    /// </summary>
    public void ContactButtonClicked ()
    {
        if (textMenu.GetState())
        {
            textMenu.Close();
            contactMenuOpen = true;
        }
     
        if (contactMenu.GetState())
        {
            contactMenu.Close();
        }
        else
        {
            contactMenuOpen = true;
        }
    }

    /// <summary>
    /// Update starts the spin once both menus report closed, and the send happens when both spins
    /// stop.
    /// </summary>
    public void PlayButtonClicked ()
    {
        if (textMenu.GetState())
        {
            textMenu.Close();
        }

        if (contactMenu.GetState())
        {
            contactMenu.Close();
        }

        textButton.isEnabled = false;
        contactButton.isEnabled = false;
        playButton.isEnabled = false;

        playPressed = true;
    }

    /// <summary>
    /// Like PlayButtonClicked, but it also disables randButton and sets randPressed, so the spin
    /// ends with a redraw and no message.
    /// </summary>
    public void RandButtonClicked ()
    {
        if (textMenu.GetState())
        {
            textMenu.Close();
        }

        if (contactMenu.GetState())
        {
            contactMenu.Close();
        }

        textButton.isEnabled = false;
        contactButton.isEnabled = false;
        playButton.isEnabled = false;
        randButton.isEnabled = false;

        randPressed = true;
    }
}
