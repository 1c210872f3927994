/*
 * Moves the player from the raw input axes each frame, turns and animates the model, and on Z acts
 * on whatever trigger it last entered. The trigger callbacks record a Door, an item in
 * randomPickup, and the object's tag in Interact.objtag. Z then either fades to the door's target
 * through Fade or starts an Interact dialogue, and also collects any recorded pickup. Leaving an
 * Objects trigger clears that state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    public float movementspeed = 2.0f;
    bool caninteract, carriable;
    public bool isdoor;
    Interact inter;
    public List<int> items;
    public GameObject randomPickup;
    public Rigidbody rb;
    GameObject playermodel, actionui;
    Animator anim;
    Fade fade;
    Door door;
    // Start is called before the first frame update
    void Start()
    {
        playermodel = GameObject.FindGameObjectWithTag("playermodel");
        anim = GameObject.FindGameObjectWithTag("playeranim").GetComponent<Animator>();
        anim.speed = 1f;
        fade = GameObject.Find("Fader").GetComponent<Fade>();
        rb = GetComponent<Rigidbody>();
        inter = GameObject.Find("ScriptBlock").GetComponent<Interact>();
        actionui = GameObject.FindGameObjectWithTag("ui");
        actionui.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 inputdir = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        
        
        // Input is not normalised, so diagonals are faster: with speed 2 an input of (1, 1) gives
        // velocity (2, 0, 2), about 2.83. Vertical velocity is forced to 0 every frame.
        rb.velocity = new Vector3(inputdir.x * movementspeed, 0, inputdir.y * movementspeed);

        float angle = Mathf.Atan2(inputdir.x, inputdir.y);
        if (inputdir.x != 0 || inputdir.y != 0)
        {
            // Yaw comes from Atan2(x, y): an input of (1, 0) faces 90 degrees and (0, -1) faces
            // 180. Pitch is 15 times the vertical input, so the model leans 15 degrees moving
            // forward and -15 moving back.
            playermodel.transform.rotation = Quaternion.Euler(-15f * -inputdir.y, angle * Mathf.Rad2Deg, 0);
            anim.Play("walk");

        }
        else
        {
            anim.Play("idle");
        }

        // Z does nothing while a dialogue is open; inter.open is set here, before StartInteraction,
        // and cleared by CloseDialogue, or by Interact where no dialogue opens.
        if (caninteract && Input.GetKeyDown(KeyCode.Z) && !inter.open)
        {
            if (door != null)
            {
                StartCoroutine(ChangeRoom(door));
            }
            else
            {
                inter.open = true;
                inter.StartInteraction();
                actionui.SetActive(false);
            }
            
            // Checked after either branch, so one Z press both acts and collects the item recorded
            // on entry.
            if(randomPickup)
            {
                items.Add(randomPickup.GetComponent<Objects>().itemid);
                Destroy(randomPickup);
                randomPickup = null;
                actionui.SetActive(false);
            }
        }
    }

    // Takes the door pressed at, which stays the target if the player leaves it during the fade.
    IEnumerator ChangeRoom(Door door)
    {
        // The fade-in lasts roughly a fifth of a second, so the one-second wait leaves the screen
        // fully covered before the move.
        fade.CallFade(true);
        yield return new WaitForSeconds(1f);
        transform.position = door.newPosition.position;
        yield return new WaitForSeconds(0.2f);
        fade.CallFade(false);
    }
    private void OnTriggerEnter(Collider col)
    {

       if(col.gameObject.GetComponent<Objects>())
        {
            if (!inter.open)
            {
                actionui.SetActive(true);
            }
            Objects ob = col.gameObject.GetComponent<Objects>();
            if (ob.interactable)
            {
                if (col.gameObject.GetComponent<Door>())
                {
                    door = col.gameObject.GetComponent<Door>();
                }
                else if(ob.isitem)
                {
                    randomPickup = col.gameObject;
                }
                
                caninteract = true;
                inter.objtag = ob.tagg;
            }
        }
        else if (col.gameObject.GetComponent<Door>())
        {
            door = col.gameObject.GetComponent<Door>();
            isdoor = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.GetComponent<Objects>())
        {
            // Leaving any Objects trigger clears everything recorded, even while another one is
            // still overlapped.
            actionui.SetActive(false);
            caninteract = false;
            carriable = false;
            randomPickup = null;
            inter.objtag = "";
        }
        // Only leaving the door's own trigger drops the door reference.
        if (door != null && col.gameObject.GetComponent<Door>() == door)
        {
            door = null;
        }
    }
}
