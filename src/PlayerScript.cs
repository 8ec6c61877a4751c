using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerScript : MonoBehaviour
{
    public float moveForce = 20f; //Player is moving in the forward direction
    public float jumpForce = 700f;
    public float maxVelocity = 4f; //max speed at which the player can move
    private bool grounded;
    private bool groundedOnEdge;
    private bool jumpPressed;
    private Rigidbody2D myBody;
    private Animator anim; //access the animator of the player

    private GameObject player;

    void Awake()
    {
        InitializeVariables();
    }

    void Start(){
        player = GameObject.Find("Player1");
    }

    void FixedUpdate()
    {
        PlayerWalkKeyboard();
    }

    void Update()
    {
        // A press while not paused is kept until the next physics step, which may come a frame later.
        if (Input.GetKeyDown(KeyCode.Space) && Time.timeScale > 0f)
        {
            jumpPressed = true;
        }
    }

    void InitializeVariables()
    {
        myBody = GetComponent<Rigidbody2D>(); //accessing the Rigidbody2D assigned to the player
        anim = GetComponent<Animator>(); // same thing for the animator
    }

    void PlayerWalkKeyboard() //allows the user to control the player with their keyboard
    {
        float forceX = 0f; //force don in the horizontal axis
        float forceY = 0f;
        // Only speed is checked, so there is no new force past maxVelocity but the body can still
        // go faster.
        float vel = Mathf.Abs(myBody.velocity.x); //horizontal speed of the player

        float h = Input.GetAxisRaw("Horizontal"); // on the x axis we want the sprite to move
        //if the player presses on the right

        if (h > 0) // right key
        {
            if (vel < maxVelocity) //then you can move
            {
                forceX = moveForce; //force to be applied

            }
            // make sure the player sprite is always in forward orientaion :
            Vector3 tempScale = transform.localScale;
            // This sets the player's X scale to 1, and the next lines then set Player1 to 0.5, so
            // Player1's scale is the one that wins if they are the same object.
            tempScale.x = 1f;
            transform.localScale = tempScale;
            anim.Play("Run");
            // This needs Player1 in the scene, found in Start, or it throws.
            player.transform.localScale = new Vector3(.5f, .5f, .5f);


        }
        else if (h < 0) // left key
        {
            if (vel < maxVelocity)
            {
                forceX = -moveForce;
            }
            Vector3 tempScale = transform.localScale;
            tempScale.x = -1f; //basically reverses the orientation
            transform.localScale = tempScale;
            anim.SetBool("Running", true);
            player.transform.localScale = new Vector3(-.5f, .5f, .5f);

        }
        else if (h == 0) // no key
        {
            anim.SetBool("Running", false);

        }



        if (jumpPressed)
        {
            jumpPressed = false;
            anim.Play("Jump");
            // A jump from the ground uses the full force, while from an Edge it uses half, e.g.
            // 350 for 700.
            if (grounded) // if he is touching the ground
            {
                grounded = false; //player will instantly be off the ground
                forceY = jumpForce;
            }
            else if (groundedOnEdge)
            {
                groundedOnEdge = false; 
                grounded = false;
                forceY = .5f * jumpForce;
            }
        }

        // Gravity is stronger while falling, so the way down is quicker than the way up.
        if(myBody.velocity.y < 0)
        {
            myBody.gravityScale = 2.2f;
        }
        else
        {
            myBody.gravityScale = 1f;
        }

        // The default ForceMode is a continuous force, so jumpForce is applied over one physics
        // step.
        myBody.AddForce(new Vector2(forceX, forceY)); // allows us to add a force, taking force in x and y directions
    }

    void OnCollisionEnter2D(Collision2D target)
    {
        // Grounded becomes true only on a fresh contact, so standing still after a jump keeps it
        // false until touching down again.
        if (target.gameObject.tag == "Ground")
        {
            grounded = true;
        }

        if(target.gameObject.tag == "Edge")
        {
            groundedOnEdge = true;
        }
    }
}
