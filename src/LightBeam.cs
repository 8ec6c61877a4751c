using UnityEngine;

public class LightBeam : MonoBehaviour
{
    private GameObject lastHitObject;
    // Start is called before the first frame update
    void Start()
    {
        lastHitObject = null;
    }

    /// <summary>
    /// Casts 100 units straight down and stretches the beam to reach whatever it hits first.
    /// </summary>
    public void AdjustPositionAndScale()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector3.down, 100f);
        Debug.DrawRay(transform.position, Vector3.down, Color.green);
        if (hit.collider!= null)
        {
            Debug.Log(hit.collider.gameObject.name); // this prints the things that the beam hits
            // Only resizes when the hit object changes, so a repeated call against the same
            // surface leaves the beam alone.
            if (hit.collider.gameObject != lastHitObject)
            {
                lastHitObject = hit.collider.gameObject;
                // Moves the beam down by half the hit distance, e.g. a hit at 4 units puts its
                // centre 2 units lower.
                transform.position = new Vector3(transform.position.x, transform.position.y - (hit.distance/2), transform.position.z);
                // The Y scale is three times the hit distance, e.g. 4 units gives a scale of 12.
                transform.localScale = new Vector3(transform.localScale.x, (hit.distance*3), transform.localScale.z);
            }
        }
        else
        {
            // Clearing lastHitObject means the next hit, even on the same object, resizes the beam
            // again.
            if(lastHitObject != null)
            {
                lastHitObject = null;
            }
        }
    }
}
