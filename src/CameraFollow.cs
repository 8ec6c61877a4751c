/*
 * Keeps the camera on the object named Player1, clamping its X and Y into the serialized bounds
 * while leaving its own Z.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [SerializeField]
    private float xMax;

    [SerializeField]
    private float yMax;

    [SerializeField]
    private float xMin;

    [SerializeField]
    private float yMin;
    private Transform target;
    // Start is called before the first frame update

    void Start()
    {
        target = GameObject.Find("Player1").transform;
    }

    void LateUpdate()
    {
        // With target x 12 and xMax 10, the camera stops at x 10.
        transform.position = new Vector3(Mathf.Clamp(target.position.x, xMin, xMax),Mathf.Clamp(target.position.y, yMin, yMax), transform.position.z);
    }
}
