using UnityEngine;
using UnityEngine.SceneManagement;

public class EndAnimation : MonoBehaviour
{

    // Start is called before the first frame update
    private Animator anim;
    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void Start()
    {
        // Animator is fetched in Awake so it is ready before Start plays the state.
        anim.Play("Surf");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
