using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightHazard : MonoBehaviour
{
    public Transform startPosition; //events start position
    public Transform endPosition; //events end position

    public GameObject spotlight;
    public LightBeam beam;

    public float timeToDisable; //time until ray cast is back 
    public float timeToPause; //time until the hazard moves
    public float speed; //speed at which the hazard to to move

    public bool shouldMove; //determines whether or not the hazard will move 

    private bool moveToTheEnd;
    private bool lightOff;
    private Vector3 direction;
    // Start is called before the first frame update

    void OnDrawGizmos(){
        Gizmos.color = Color.green;
        // Gizmo boxes show both ends of the path in the editor, sized like the hazard.
        Gizmos.DrawWireCube(startPosition.position, transform.localScale);

        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(endPosition.position, transform.localScale);
    }
    void Start()
    {
        //hazard is set ot start position 
        transform.position = startPosition.position;
        lightOff = false;
        // This replaces the beam set in the Inspector with the one on spotlight, so spotlight must
        // carry a LightBeam.
        beam = spotlight.GetComponent<LightBeam>();
        // The beam is sized once at Start from the starting position only.
        beam.AdjustPositionAndScale();

        // Movement is along X only, and the sign comes from which end lies further left.
        if(startPosition.position.x > endPosition.position.x)
        {
            direction = Vector3.left;
        }
        else
        {
            direction = Vector3.right;
        }

        if(shouldMove)
        {
            moveToTheEnd = true;
        }
    }

    void FixedUpdate()
    {
        if(shouldMove)
        {
            if(moveToTheEnd)
            {
                // A new coroutine starts on every physics step, so several waits can overlap at an
                // end point.
                StartCoroutine(TravelForward());
            }
            else
            {
                StartCoroutine(TravelBackward());
            }
        }
    }

    public void movePosition(){
        shouldMove = true;
        moveToTheEnd = true;
        // The trigger collider is turned off so this hazard cannot be triggered again.
        GetComponent<BoxCollider2D>().enabled = false;   
    }

    public void disableLight(){
        // The light is switched off on every call, but lightOff lets only one timer run at a time.
        spotlight.SetActive(false);
        if(!lightOff)
        {
            lightOff = true;
            StartCoroutine(Delay());
        } 
    }

    IEnumerator Delay()
    {
        // Realtime wait, so the light still comes back while timeScale is 0.
        yield return new WaitForSecondsRealtime(timeToDisable);
        spotlight.SetActive(true);
        lightOff = false;
    }

    IEnumerator TravelForward()
    {
        // Arrived once within 0.1 of the end along X, or past it after a step larger than that.
        if ((endPosition.position.x - transform.position.x) * direction.x <= .1)
        {
            // Only the direction flag changes after the wait, and it uses real time, ignoring
            // pause.
            yield return new WaitForSecondsRealtime(timeToPause); //wait
            moveToTheEnd = false;
        }
        else
        {
            transform.position += direction * speed * Time.fixedDeltaTime;
        }
    }


    IEnumerator TravelBackward()
    {
        if ((transform.position.x - startPosition.position.x) * direction.x <= .1)
        {
            yield return new WaitForSecondsRealtime(timeToPause); //wait
            moveToTheEnd = true;
        }
        else
        {
            transform.position += (-direction * speed * Time.fixedDeltaTime);
        }
    }

}
