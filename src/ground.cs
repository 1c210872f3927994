/*
 * Builds a grid of green cubes under the object tagged groundhook, one for each cell of mapsize,
 * and keeps them in l_groundtile. Start always builds 12 by 6. Setting createground destroys the
 * listed tiles and rebuilds them from the current mapsize on the next Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class ground : MonoBehaviour
{
    public List<GameObject> l_groundtile;
    public bool createground;
    public Vector2 mapsize;

    private void CreateGround(Vector2 size)
    {
        l_groundtile = new List<GameObject>();
        GameObject hook = GameObject.FindGameObjectWithTag("groundhook");
        for (int y = 0; y < size.y; y++)
        {
            for (int x = 0; x < size.x; x++)
            {
                GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
                go.name = x + " " + y + " groundblock";
                go.tag = "ground";
                go.transform.parent = hook.transform;
                // Tiles start at half the size and step down by one: for 12 by 6, x runs from 6 to
                // -5 and z from 3 to -2.
                go.transform.position = new Vector3(size.x * 0.5f - x, -1.1f, size.y * 0.5f - y);
                go.GetComponent<MeshRenderer>().material.color = Color.green;
                l_groundtile.Add(go);
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        mapsize = new Vector2(12, 6);
        
        CreateGround(mapsize);
    }

    // Update is called once per frame
    void Update()
    {

        if (createground)
        {
            foreach(GameObject go in l_groundtile)
            {
                Destroy(go);
            }
            l_groundtile.Clear();
            CreateGround(mapsize);
            createground = false;
        }
    }
}
