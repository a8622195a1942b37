/*
 * Bobs the object up and down at 10 units per second, turning above y 10 and below y -5, until a
 * Player-tagged trigger contact parks it at y -30 and stops it for good.
 */
using UnityEngine;

public class FireBallMovement : MonoBehaviour {

    private bool m_isGoingUp = true;
    bool m_isActive = true;

	void Start () {
	
	}
	
	void Update () {
    
	}

    void FixedUpdate()
    {

        if (m_isActive == true)
        {
            //it moves up and down and when it passes a height limit it goes in the opposite direction
            Vector3 moveLocation = transform.position;
            if (m_isGoingUp == true)
            {
                moveLocation.y += Time.deltaTime * 10;
            }
            else if (m_isGoingUp == false)
            {
                moveLocation.y -= Time.deltaTime * 10;
            }

            // The limits are checked after the step, so it can pass them by one step before
            // turning.
            if (moveLocation.y > 10 )
            {
                m_isGoingUp = false;
            }
            else if (moveLocation.y < -5 )
            {
                m_isGoingUp = true;
            }

            transform.position = moveLocation;
       }
    }

    void OnTriggerEnter(Collider collider)
    {
        if(collider.tag == "Player")
        {
            transform.position = new Vector3(0, -30, 0);
            // Without this flag it would climb back from -30 past the lower limit.
            m_isActive = false;
        }
    }
}
