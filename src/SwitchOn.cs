/*
 * When an object tagged Player enters this trigger, every LightHazard listed switches its
 * spotlight off.
 */
using UnityEngine;

public class SwitchOn : MonoBehaviour
{
    public LightHazard[] lightCollection;

    [SerializeField]
    private AudioSource audioSource;

    [SerializeField]
    private AudioClip switchClip;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag.Equals("Player"))
        {
            for(int i = 0 ; i < lightCollection.Length; i++)
            {
                // Touches while a light is off don't restart its timer.
                lightCollection[i].disableLight();
            }
        }
    }
}
