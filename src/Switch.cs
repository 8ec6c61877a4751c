using UnityEngine;

public class Switch : MonoBehaviour
{
    // Start is called before the first frame update

    private Rigidbody2D myBody;
    private GameObject switchLever;

    void Start()
    {
        // Finds the first object named Switch at Start; with none there the trigger throws.
        switchLever = GameObject.Find("Switch");
    }

    void Awake()
    {
        myBody = GetComponent<Rigidbody2D>();

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.CompareTag("Player")) // to make sure the thing that is colliding is the player and not something else.
        {
            // Places the lever at a fixed local position; it is never moved back.
            switchLever.transform.localPosition = new Vector3(-2.3f, 38f, 3f);
        }
    }
}
