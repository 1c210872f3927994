/*
 * Turns the tag of the object the player stands at into a dialogue line. Player writes objtag from
 * its trigger callbacks and, on Z, sets open and calls StartInteraction. The switch passes the
 * matching line to DialogueWindow.OpenDialogue, and closing that dialogue clears open again. Tags
 * with no case print a message and clear open here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Interact : MonoBehaviour
{
    /// <summary>
    /// True while an interaction is running; Player ignores Z while it is set.
    /// </summary>
    public bool open;
    DialogueWindow dw;
    /// <summary>
    /// Written by Player on trigger enter and exit, and emptied after each interaction.
    /// </summary>
    public string objtag;
    // Start is called before the first frame update
    void Start()
    {
        dw = GameObject.Find("ScriptBlock").GetComponent<DialogueWindow>();
    }

    IEnumerator Interaction(string s)
    {

        // StartCoroutine runs this body up to the first yield at once, so the dialogue has already
        // started when StartInteraction returns.
        switch (s)
        {
            case "falling":
                dw.OpenDialogue("UWWAAAAA");
                break;
            case "painting1":
                dw.OpenDialogue("Picture of me and Wallbert after our dad didn't take us to the zoo. Good times.");
                break;
            case "lockeddoor":
                dw.OpenDialogue("Did I really think daddy would leave it open?");
                break;
            case "scratchywall":
                dw.OpenDialogue("Molly: Wallbert? Wallbert? Is that you in the wall, my brother Wallbert. Oh, it was just a mouse. How sad. I miss Wallbert.");
                break;
            case "painting2":
                dw.OpenDialogue("Picture of mommy before I was born. There's something weird about this picture. What's that thing on mommys face? Oh... A smile...");
                break;
            case "painting3":
                dw.OpenDialogue("That's a picture of daddy before the accident... That's what he calls me.");
                break;
            case "painting4":
                dw.OpenDialogue("Picture of Chad, opening his present. A new TV. I got to keep the box. Best. Birthday. Ever.");
                break;
            case "tv":
                dw.OpenDialogue(".. I don't feel like watching my cardboard TV.");
                break;
            case "daddy":
                // An empty line still opens the window: it fades in, shows nothing, and closes
                // after the usual one plus three seconds.
                dw.OpenDialogue("");
                break;
            case "bed":
                dw.OpenDialogue("I can't sleep.");
                break;
            case "holeinthewall":
                dw.OpenDialogue("");
                break;
            case "chadstoilet":
                dw.OpenDialogue("Chad: Go away! I'm taking a Molly!");
                break;
            case "chadsbed":
                dw.OpenDialogue("Better not touch Chad's bed. There's still a dent in the wall from the last time I did. Luckily my head softened the blow.");
                break;
            case "wallbertinthewall":
                dw.OpenDialogue("");
                break;
            case "chad":
                dw.OpenDialogue("");
                break;
            case "crumbs":
                dw.OpenDialogue("Mmmmm. A floor snack.");
                break;
            case "burntmeal":
                dw.OpenDialogue("");
                break;
            case "beer":
                dw.OpenDialogue("");
                break;
            case "belt":
                dw.OpenDialogue("");
                break;
            case "crackinthefloor":
                dw.OpenDialogue("");
                break;
            case "hammer":
                dw.OpenDialogue("");
                break;
            case "crackedwall":
                dw.OpenDialogue("If I had something hard enough I think I could smash the crack bigger and get in.");
                break;
            case "picture5":
                dw.OpenDialogue("");
                break;
            case "pictures6":
                dw.OpenDialogue("");
                break;
            case "fireplace":
                dw.OpenDialogue("");
                break;
            case "teddy":
                dw.OpenDialogue("");
                break;
            case "window":
                dw.OpenDialogue("");
                break;
            case "candywrapper":
                dw.OpenDialogue("I'll never forget the taste of chocolate. After Chad finished eating all the candies, I got to lick all the wrappers.");
                break;
            case "chadscloset":
                dw.OpenDialogue("You found a key!");
                break;
            // When the object also has a Door component, Player changes room on Z and never calls
            // StartInteraction, so this case runs only for a door tag on an object without one.
            case "door":
                break;
            // The default case opens no dialogue, so it clears open itself.
            default:
                print("Nothing to do");
                open = false;
                break;
        }
        // Clearing the tag means a second Z press, made without leaving and re-entering a trigger,
        // falls to the default case.
        objtag = "";
        // Ends the coroutine one frame later; all the work above has already run.
        yield return 0;

    }

    /// <summary>
    /// Uses objtag as it is at call time; Player sets open before calling this.
    /// </summary>
    public void StartInteraction()
    {
        StartCoroutine(Interaction(objtag));
    }
}
