/*
 * Switches the camera when a collider tagged Player enters this area, and records the area in
 * location. The molly area detaches the main camera to a fixed world pose. The random area parents
 * the camera to the player, pitched 45 degrees at the player's x with fixed height and depth, so
 * it then follows the player.
 */
using UnityEngine;

public class areamanager : MonoBehaviour
{
    public string areaname;
    public Transform location;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        
        if(other.tag == "Player")
        {
            switch (areaname)
            {
                case "molly":
                    Camera.main.transform.parent = null;
                    Camera.main.transform.rotation = Quaternion.Euler(new Vector3(25, 0, 0));
                    Camera.main.transform.position = new Vector3(29.5f, 2.45f, -6.2f);
                    break;
                case "random":
                    // The parent check skips re-placing a camera that already follows the player.
                    if (Camera.main.transform.parent != GameObject.FindGameObjectWithTag("Player").transform)
                    {
                        Camera.main.transform.parent = GameObject.FindGameObjectWithTag("Player").transform;
                        Camera.main.transform.rotation = Quaternion.Euler(new Vector3(45, 0, 0));
                        Camera.main.transform.position = new Vector3(GameObject.FindGameObjectWithTag("Player").transform.position.x, 5f, -6.4f);
                    }
                    break;
            }
            location = transform;
        }
    }

   
}
