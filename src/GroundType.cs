/*
 * Marks a floor tile as plain ground or a trap, and tracks in onMe whether any collider is inside
 * its trigger. On entry a trap shows its child sprite, and half a second later it is replaced by a
 * Teleportblock prefab loaded from Resources, which gets the same parent and position and is aimed
 * at teleportTarget.
 */
using System.Collections;
using UnityEngine;

public class GroundType : MonoBehaviour
{
    public enum MyType { GROUND, TRAP }
    public bool onMe;
    public Transform teleportTarget;
    public MyType imA;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator DropDown()
    {
        yield return new WaitForSeconds(.5f);
        GameObject go = Instantiate(Resources.Load("Teleportblock")) as GameObject;
        go.GetComponent<Teleport>().teleport_to = teleportTarget;
        go.transform.parent = transform.parent;
        go.transform.position = transform.position;
        Destroy(gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        onMe = true;
        if (imA == MyType.TRAP)
        {
            gameObject.GetComponentInChildren<SpriteRenderer>().enabled = true;
            
            StartCoroutine(DropDown());
        }
    }

    private void OnTriggerExit(Collider other)
    {
        onMe = false;
    }
}
