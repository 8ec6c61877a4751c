using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayButton : MonoBehaviour
{
    // PlayButton stuff
    public Transform canvas1;

    // Pause Stuff
    public Transform canvas;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void loadStage(){
        SceneManager.LoadScene("gameplay"); // name of stage
        // Loading the scene does not reset timeScale, so it is set back to 1 here in case the game
        // was paused when this was pressed.
        Time.timeScale = 1f; // plays
    }

    public void loadStage2(){
        SceneManager.LoadScene("Controls"); // name of Controls
    }
    public void loadStage3(){
        SceneManager.LoadScene("Main Menu"); // name of Main Menu
    }

    public void Resume(){
        // Resume needs the same canvas the pause handler toggles, or the game stays frozen behind
        // a hidden menu.
        canvas.gameObject.SetActive(false); // turns off pause Canvas
        Time.timeScale = 1f; 
        canvas1.gameObject.SetActive(true); // turns on PlayBtnCanvas
    }

    public void Quit(){
        Application.Quit();
    }
}
