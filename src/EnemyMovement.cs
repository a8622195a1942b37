using UnityEngine;

//the enemy start patrolling so due to the boolean m_isGoingRight. Whenever the timer reaches a different value it will turn around in the opposite directon
public class EnemyMovement : MonoBehaviour {
    //basic audiovisualiser attributes and logic
    public float heightModifier;
    public int numberOfSamples = 1024;
    public FFTWindow fftwindow;
    public float lerpTime = 3;
    float timer;
    int MusicOffsetLeft = 3;
    public float AudioThreshold = 5;
    public float Amplitude = 2;
    Transform[] AudioObjects;

    public float xOffset;
    public float yOffset;
    public float zOffset;

    //the movement attributes of the enemy it start going on the world in a certain direction with a certain timer
    public float m_TravelTimer;
    private bool m_isGoingRight = true;
    Rigidbody m_RigidBody;
    bool m_IsActive = true;

	void Start () 
    {
        m_RigidBody = GetComponent<Rigidbody>();

	}

	void Update ()
    {
        // After being stomped, the enemy stays parked and no longer moves or pulses.
        if (m_IsActive == true)
        {
            //goes to the right or left depending on the boolean m_isGoingRight and based on a timer.
            Vector3 moveLocation = transform.position;
            if(m_isGoingRight == true)
            {
                moveLocation.x += Time.deltaTime * 10;
                // The timer grows at the same rate as the movement, so a limit of 10 means about
                // 10 units of travel, roughly one second each way.
                m_TravelTimer += Time.deltaTime * 10;
            }
            else if(m_isGoingRight == false)
            {
                moveLocation.x -= Time.deltaTime * 10;
                m_TravelTimer += Time.deltaTime * 10;
            }
     
            // The direction flips only after this frame's move has been built, so the turn takes
            // effect on the next frame.
            if (m_TravelTimer >= 10 && m_isGoingRight == true)
            {
                m_TravelTimer = 0;
                m_isGoingRight = false;
            }
            else if(m_TravelTimer >= 10 && m_isGoingRight == false)
            {
                m_TravelTimer = 0;
                m_isGoingRight = true;
            }

            transform.position = moveLocation;


            // The spectrum comes from this enemy's own AudioSource.
            float[] spectrum = new float[numberOfSamples];
            GetComponent<AudioSource>().GetSpectrumData(spectrum, 0, fftwindow);

            // Each pass overwrites the scale, so only the tenth bin, counter 9, sets the final
            // height.
            for (int counter = 0; counter <10; counter++)
            {
                float scaleY = spectrum[counter] * heightModifier;
                float scaleYLerp;

                scaleYLerp = Mathf.Lerp(transform.localScale.y, scaleY, lerpTime);
                // The cosine of the x position plus time adds a pulse of up to Amplitude on top of
                // the music height.
                scaleYLerp = scaleYLerp + Mathf.Abs((Amplitude * Mathf.Cos(transform.position.x + Time.realtimeSinceStartup)));

                // The height is held between 0.5 and 150.
                transform.localScale = new Vector3(transform.localScale.x, Mathf.Clamp(scaleYLerp, 0.5f, 150f), transform.localScale.z);
            }
       }
	}

	void OnTriggerEnter(Collider collider)
	{
        // The enemy is defeated only when the player is more than half a unit above its center.
        if (collider.tag == "Player" && collider.transform.position.y > transform.position.y + 0.5f )
        {
            // The enemy is moved far below the level instead of being destroyed.
            transform.position = new Vector3(0, -30, 0);
            m_IsActive = false;
        }
	}

}
