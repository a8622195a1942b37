/*
 * Caches the mesh renderers of the three health objects, but only when all three are assigned; if
 * any is missing, none are cached and the renderer fields stay null.
 */
using UnityEngine;

public class RemoveHealth : MonoBehaviour {
    public GameObject health1;
    public GameObject health2;
    public GameObject health3;
    MeshRenderer health1MeshRenderer;
    MeshRenderer health2MeshRenderer;
    MeshRenderer health3MeshRenderer;
	// Use this for initialization
	void Start ()
    {
        if (health1 != null && health2 != null && health3 != null)
        {
            health1MeshRenderer = health1.GetComponent<MeshRenderer>();
            health2MeshRenderer = health2.GetComponent<MeshRenderer>();
            health3MeshRenderer = health3.GetComponent<MeshRenderer>();
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	}


}
