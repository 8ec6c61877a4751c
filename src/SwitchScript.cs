using UnityEngine;

public class SwitchScript : MonoBehaviour
{

    public LightHazard[] lightArr;
    public int numSelector = 1;
    // Start is called before the first frame update
    void Start()
    {
        // An empty array is replaced by one null slot, so index 0 exists but disableLight on it
        // throws.
        if (lightArr == null || lightArr.Length == 0)
        {
            lightArr = new LightHazard[1];
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Switch"))
        {
            Debug.Log("HEY");
            // Only the first entry is switched off, whatever numSelector says.
            lightArr[0].disableLight();
        }
    }


}
