/*
 * Types the string s into this object's Text after a one-second delay, one character every 0.04
 * seconds, with an extra half second after each full stop, question mark or exclamation mark. It
 * then shows the whole string and loads SampleScene three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class mollyprologue : MonoBehaviour
{
    public string s;
    private string sub;
    Text t;
    string checker;
    // Start is called before the first frame update
    void Start()
    {
        t = GetComponent<Text>();
        StartCoroutine(TypeStory());
    }

    IEnumerator TypeStory()
    {
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < s.Length; i++)
        {
            yield return new WaitForSeconds(0.04f);
            // Shows the first i characters, so the last one only appears after the loop.
            sub = s.Substring(0, i);
            t.text = sub;
            if (i > 0)
            {
                checker = s.Substring(i - 1, 1);
            }
            if(checker == "." || checker == "?" || checker == "!")
            {
                yield return new WaitForSeconds(0.5f);
            }
            checker = "";
        }
        t.text = s;
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("SampleScene");
    }
}
