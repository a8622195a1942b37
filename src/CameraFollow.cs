using UnityEngine;

/*
 Simple camera follow script for the player. It only follows the player on the X coords and hold the value on the y and z at the same all the time
 */
public class CameraFollow : MonoBehaviour 
{
    public GameObject m_Player;

	void Start () 
    {
	
	}
	
	void Update () 
    {
        // Without a player assigned, the camera stays where it is.
        if(m_Player != null)
        {
        Vector3 tempVector = transform.position;
        // Only x is copied, so the camera keeps its own height and depth.
        tempVector.x = m_Player.transform.position.x;
        transform.position = tempVector;
        }
	}
}
