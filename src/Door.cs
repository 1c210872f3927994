using UnityEngine;

public class Door : MonoBehaviour
{
    public Transform newPosition;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
