/*
 * Fades this object's CanvasGroup: CallFade(true) raises alpha from 0 to 1 and CallFade(false)
 * lowers it to 0, in steps of 0.05 about every 0.01 seconds. Start fades out, so the screen clears
 * when the scene loads; Player and Teleport call CallFade around their moves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Fade : MonoBehaviour
{
    CanvasGroup cg; 
    // Start is called before the first frame update
    void Start()
    {
        cg = GetComponent<CanvasGroup>();
        CallFade(false);
    }

    IEnumerator Fades(bool b)
    {
        for(float i = 0; i < 1; i += 0.05f)
        {
            yield return new WaitForSeconds(0.01f);
            if (b)
            {
                cg.alpha = i;
            }
            if (!b)
            {
                cg.alpha = 1 - i;
            }
            
        }
        if (!b)
        {
            cg.alpha = 0f;
        }
        if (b)
        {
            cg.alpha = 1;
        }
    }

    public void CallFade(bool b)
    {
        StartCoroutine(Fades(b));
    }
}
