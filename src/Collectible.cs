/*
 * Reacts to triggers entered by its own object. An Object pickup is hidden and counted in keys,
 * which lights that many key icons. A Door loads the END scene once keys reaches 3. A Beam
 * disables PlayerScript, plays Die and loads EndGame after waitTime. A Switch plays switchClip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class Collectible : MonoBehaviour //collectibles can be other things like switches or ammmo
{

    [SerializeField]
    private AudioSource audioSource;

    [SerializeField]
    private AudioClip switchClip;
    private PlayerScript playerScript;
    private GameObject player;

    public Sprite greenSwitch;
    public Sprite redSwitch;
    public bool mousePressed;
    private Animator anim;
    public float waitTime = 1f;

    public int keys;
    public Image[] keyes;
    
    public Sprite[] sprites;
    // Start is called before the first frame update
    void Start()
    {
        // Resets any inspector value, so the count starts from zero each scene load.
        keys = 0;
    }

    void Awake()
    {
        anim = GetComponent<Animator>();
        playerScript = GetComponent<PlayerScript>();
        player = gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            mousePressed = true;
        }
    }

    void setRedSprite()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = redSwitch;
    }

    void setGreenSprite()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = greenSwitch;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Object"))
        {
            other.gameObject.SetActive(false);
            keys = keys + 1;
            // Redraws icons 0 to keys-1 on each pickup, so the third pickup sets icons 0, 1 and 2;
            // keyes and sprites need as many entries as pickups.
            for(int i = 0; i < keys; i++){
            keyes[i].sprite = sprites[i];
            }
        }
        if(other.gameObject.CompareTag("Door")) {
            if(keys >= 3){
                SceneManager.LoadScene("END");
            }
        }
        if(other.gameObject.CompareTag("Beam"))
        {
            StartCoroutine(WaitTime());
        }

        if(other.gameObject.CompareTag("Switch"))
        {
            audioSource.PlayOneShot(switchClip);
        }
    }

    IEnumerator WaitTime() // deal with delay in drawing thje light
    {
        GetComponent<PlayerScript>().enabled = false;
        anim.Play("Die");
        // WaitForSeconds counts scaled time, so a paused game with timeScale 0 holds the scene
        // change.
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene("EndGame");
    }
}
