using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour 
{
    public float m_Speed = 5;
    public float m_Force = 10;
    public Text pickUpText;
    int amountOfPickups;
    public GameObject health1;
    public GameObject health2;
    public GameObject health3;
    MeshRenderer health1MeshRenderer;
    MeshRenderer health2MeshRenderer;
    MeshRenderer health3MeshRenderer;
    Collider previousFireBallCollider;
    Collider previousEnemyCollider;
    float enemyDamageTimer;
    Rigidbody m_RigidBody;
    Vector3 m_Velocity;
    bool m_CanJump = true;
    int healthCounter = 3;

	void Start () 
    {
        m_RigidBody = GetComponent<Rigidbody>();
        if (health1 != null && health2 != null && health3 != null)
        {
            health1MeshRenderer = health1.GetComponent<MeshRenderer>();
            health2MeshRenderer = health2.GetComponent<MeshRenderer>();
            health3MeshRenderer = health3.GetComponent<MeshRenderer>();
        }
	}

	void Update () 
    {
        //movement of the player on the x axis but also with the direction of the character
        if (Input.GetAxis("Horizontal") < 0)
        {
            Vector3 moveLocation = transform.position;
            // Each frame the player is moved a fixed 0.2 in x and lifted by 0.1, whatever the axis
            // value.
            m_RigidBody.MovePosition(new Vector3(moveLocation.x - 0.2f, moveLocation.y + 0.1f, moveLocation.z));
            // This target point is used only to find the facing direction, not to move the player.
            moveLocation.x += Input.GetAxis("Horizontal") * Time.deltaTime * m_Speed;
            Vector3 direction = moveLocation - transform.position;
            direction = direction.normalized;
            // The facing turns up to 20 radians per second toward the direction of movement.
            Vector3 newDirection = Vector3.RotateTowards(transform.forward, direction, Time.deltaTime * 20, 0.0f);

            transform.rotation = Quaternion.LookRotation(newDirection);
        }
        else if (Input.GetAxis("Horizontal") > 0)
        {
            Vector3 moveLocation = transform.position;
            m_RigidBody.MovePosition(new Vector3(moveLocation.x + 0.2f, moveLocation.y + 0.1f, moveLocation.z));
            moveLocation.x += Input.GetAxis("Horizontal") * Time.deltaTime * m_Speed;
            Vector3 direction = moveLocation - transform.position;
            direction = direction.normalized;
            Vector3 newDirection = Vector3.RotateTowards(transform.forward, direction, Time.deltaTime * 20, 0.0f);

            transform.rotation = Quaternion.LookRotation(newDirection);
        }


        //Used for jumping on the y axis with the use of extra velocity to let it fall faster back on the ground
        if (Input.GetButtonDown("Jump") && m_CanJump == true)
        {
            Vector3 moveLocation = transform.position;
            // A jump moves the player 3 units up at once, and a new jump is possible only after
            // landing.
            m_RigidBody.MovePosition(new Vector3(moveLocation.x, moveLocation.y + 3, moveLocation.z));
            m_CanJump = false;
        }
        // Extra downward velocity, 1 unit/s for every 0.02 s of frame time, so the player falls
        // faster than gravity alone at any frame rate.
        m_RigidBody.velocity += new Vector3(0, -50 * Time.deltaTime, 0);
    }

    void OnCollisionEnter(Collision collision)
    {
        
            if (collision.gameObject.CompareTag("PickUp"))//any new object with a collider and has a tag called pickup it disables itself and adds one to the pickup point display
            {
                collision.gameObject.SetActive(false);
                amountOfPickups = amountOfPickups + 1;
                if (pickUpText != null)
                {
                    pickUpText.text = amountOfPickups.ToString();
                }
            }
            else
            {
                // Touching anything other than a pick-up counts as landing and lets the player
                // jump again.
                m_CanJump = true;
            }
    }

    void FixedUpdate()
    {
        // The enemy damage cooldown counts down in physics time.
        enemyDamageTimer -= Time.deltaTime;
    }

    void OnTriggerEnter (Collider collider)
    {
        //removes health when a fireball hits the player. depending on the healthcounter it disables the visuals so the player his hp is visualized. It is also not possible to remove more then 1 hp at the same time
        if (collider.tag == "FireBall" && health1!= null && health2 != null && health3 != null && previousFireBallCollider != collider)
        {
            switch (healthCounter)
            {
                case 3:
                    health3MeshRenderer.enabled = false;
                    healthCounter--;
                previousFireBallCollider = collider;
                    break;
                case 2:
                    health2MeshRenderer.enabled = false;
                    healthCounter--;
                previousFireBallCollider = collider;
                    break;
                case 1:
                    health1MeshRenderer.enabled = false;
                    healthCounter--;
                previousFireBallCollider = collider;
                    // Losing the last health point reloads the current level.
                    Application.LoadLevel(Application.loadedLevel);
                    break;
            }
        }

        //removes health when an enemy hits the player. depending on the healthcounter it disables the visuals of hp so the player his hp is visualized. It is also not possible to remove more then 1 hp at the same time. IT also has a timer so after 5 sec it is again possible to remove more hp from the player

        if (collider.tag == "Enemy" && collider.transform.position.y > transform.position.y && health1!= null && health2 != null && health3 != null)
        {
            // The same enemy can hurt again only after the 5-second cooldown, while a different
            // enemy can hurt at once.
            if (previousEnemyCollider != collider || enemyDamageTimer <= 0)
            {
                switch (healthCounter)
                {
                    case 3:
                        health3MeshRenderer.enabled = false;
                        healthCounter--;
                        previousEnemyCollider = collider;
                        enemyDamageTimer = 5;
                        break;
                    case 2:
                        health2MeshRenderer.enabled = false;
                        healthCounter--;
                        previousEnemyCollider = collider;
                        enemyDamageTimer = 5;
                        break;
                    case 1:
                        health1MeshRenderer.enabled = false;
                        healthCounter--;
                        previousEnemyCollider = collider;
                        enemyDamageTimer = 5;
                        Application.LoadLevel(Application.loadedLevel);
                        break;
                }
            }
        }
    }
}
