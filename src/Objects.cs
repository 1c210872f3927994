/*
 * Interaction settings read by Player; DAI adds itemid to the Player's items when isitem is set.
 */
using UnityEngine;

public class Objects : MonoBehaviour
{
    public bool interactable;
    public bool destroyedafterinteract;
    public bool isitem;
    public bool iscarriable;
    public int itemid;
    public string tagg;
    public void DAI()
    {
        if (isitem)
        {
            GameObject.Find("Player").GetComponent<Player>().items.Add(itemid);
        }
        if (destroyedafterinteract)
        {
            // Destroy(this) removes only this component, not the GameObject.
            Destroy(this);
        }
    }
}
