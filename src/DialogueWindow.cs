/*
 * Shows one line of text in the dialogue panel. OpenDialogue fades the panel's CanvasGroup in and
 * starts ScrollText, which reveals the line character by character and calls CloseDialogue three
 * seconds later. CloseDialogue fades the panel out and clears the open flag on the ScriptBlock's
 * Interact, which lets the player press Z for the next interaction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class DialogueWindow : MonoBehaviour
{
    public string sub;
    public string selectedline;
    public float textspeed;
    public CanvasGroup cg;
    public Text t;
    public string checker;
    void Start()
    {
        cg = GameObject.Find("UIC").GetComponent<CanvasGroup>();
        t = GameObject.Find("DialogueText").GetComponent<Text>();
        cg.interactable = false;
    }

    IEnumerator TextDia()
    {
        yield return new WaitForSeconds(1f);
        OpenDialogue("lel");
    }

    public void OpenDialogue(string line)
    {
        sub = "";
        StartCoroutine(ChangeAlpha(true));
        selectedline = line;
        StartCoroutine(ScrollText());
        
    }
    IEnumerator ChangeAlpha(bool b)
    {
        // Same 20-step fade as Fade, snapped to the exact end value after the loop.
        for (float i = 0; i < 1; i += 0.05f)
        {
            yield return new WaitForSeconds(0.01f);
            if (!b)
            {
                cg.alpha = 1 - i;
            }
            if (b)
            {
                cg.alpha = i;
            }
        }
        if (!b)
        {
            cg.alpha = 0f;
        }
        if (b)
        {
            cg.alpha = 1f;
        }
    }
    IEnumerator ScrollText()
    {
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < selectedline.Length; i++)
        {
            yield return new WaitForSeconds(textspeed);
            // Shows the first i characters, so the first step shows nothing and the last character
            // only appears after the loop; for "Hi." the steps show "", "H", "Hi".
            sub = selectedline.Substring(0, i);
            t.text = sub;
            if(i > 0)
            {
                // checker is the last character now on screen; after a full stop, question mark or
                // exclamation mark the reveal pauses an extra half second.
                checker = selectedline.Substring(i - 1, 1);
            }
            if (checker == "." || checker == "?" || checker == "!")
            {
                yield return new WaitForSeconds(0.5f);
            }
            checker = "";
        }
        sub = selectedline;
        t.text = sub;
        cg.interactable = true;

        yield return new WaitForSeconds(3f);
        CloseDialogue();
    }

    public void CloseDialogue()
    {
        sub = "";
        t.text = sub;
        selectedline = "";
        StartCoroutine(ChangeAlpha(false));
        cg.interactable = false;
        GameObject.Find("ScriptBlock").GetComponent<Interact>().open = false;
        
    }
}
