using UnityEngine;

public class PauseGame : MonoBehaviour
{
    // Pause Stuff
    public Transform canvas;
    public Transform canvas1;

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)){

            // Escape toggles pause by whether the pause canvas is active.
            if(!canvas.gameObject.activeInHierarchy){ // press escape button while game is not paused
                canvas.gameObject.SetActive(true); // turns on pause Canvas
                // A timeScale of 0 stops FixedUpdate and scaled waits, but not realtime waits.
                Time.timeScale = 0f; //pauses

                // The two canvases are always swapped, never both shown.
                canvas1.gameObject.SetActive(false); // turns off PlayBtnCanvas
            }else{ //Unpauses 
                canvas.gameObject.SetActive(false); // turns off pause Canvas
                Time.timeScale = 1f; //resumes 

                canvas1.gameObject.SetActive(true); // turns on PlayBtnCanvas
            }
        }
    }
}
