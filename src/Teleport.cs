using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Teleport : MonoBehaviour
{
    public Transform teleport_to;
    Fade fade;
    /// <summary>
    /// Fades out, moves the player at 0.8 s, and fades back in 0.2 s later.
    /// </summary>
    IEnumerator Tele()
    {
        fade.CallFade(true);
        yield return new WaitForSeconds(0.8f);
        GameObject.FindGameObjectWithTag("Player").transform.position = teleport_to.position;
        yield return new WaitForSeconds(0.2f);
        fade.CallFade(false);
    }
    /// <summary>
    /// Fires for any collider, not only the player.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        StartCoroutine(Tele());
    }
    // Start is called before the first frame update
    void Start()
    {
        fade = GameObject.Find("Fader").GetComponent<Fade>();
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
