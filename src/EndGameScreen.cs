/*
 * Plays the end-screen text animations on start and offers scene loads for replaying gameplay or
 * returning to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndGameScreen : MonoBehaviour
{
    private Animator anim;
    // Start is called before the first frame update
    void Awake()
    {
        // Cached in Awake so it exists before Start plays the animations.
        anim = GetComponent<Animator>();
    }
    void Start()
    {
        textAnimation();
    }

    void textAnimation(){
        anim.Play("GameMove");
        anim.Play("OverMove");
    }

     public void LoadLevelAgain(){
        SceneManager.LoadScene("gameplay");
        
    }
    public void LoadMainMenu(){
        SceneManager.LoadScene("Main Menu");
    }
    
}
