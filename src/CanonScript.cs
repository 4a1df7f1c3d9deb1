/*
 * Handles a cannon's shoot button and firing. Ball and the rock trigger set the shared static
 * flags, Update shows the button when this cannon may fire, and Launch spawns either a new ball or
 * a projectile at launchPlace. A music setting of 1 mutes the shot sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CanonScript : MonoBehaviour
{
    public static bool isLoaded = false;
    public static bool rockLoaded = false;
    public GameObject btnShoot;
    public GameObject launchPlace;
    public GameObject ball;
    public GameObject projectile;
    public GameObject sound;
    public Rigidbody2D ballRb;
    public int canonNumber;

    public static int touched;
    public static int lastCanonNumber;

    


    // Update is called once per frame
    void Update()
    {
        // Every cannon overwrites lastCanonNumber each frame, so it holds whichever updated last.
        lastCanonNumber = canonNumber;

        // The ball case applies only to the cannon whose number Ball stored in touched, while a
        // loaded rock shows the button on every cannon.
        if ((isLoaded == true && canonNumber == touched) || rockLoaded == true)
        {
            btnShoot.SetActive(true);

            
        }
        else
        {
            btnShoot.SetActive(false);
        }



        
    }

    public void Launch()
    {
        // The rock is fired only when no ball is waiting, so a waiting ball takes priority.
        if (rockLoaded == true && isLoaded == false)
        {
            LaunchRock();
            rockLoaded = false;
            if (PlayerPrefs.GetInt("music") != 1)
            {
                StartCoroutine(PlaySound());
            }
        }
            
        else
        {
            // The new Ball reads isLoaded in its Start and gets launched from there.
            Instantiate(ball, launchPlace.transform.position, launchPlace.transform.rotation);
            btnShoot.SetActive(false);
            if (PlayerPrefs.GetInt("music") != 1)
            {
                StartCoroutine(PlaySound());
            }
        }
     
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "rock"){
            // The rock is taken in and stored as a flag until Launch fires it.
            rockLoaded = true;
            Destroy(col.gameObject);
            Debug.Log("Kamyk");
        }
    }

    public void LaunchRock(){
        Instantiate(projectile, launchPlace.transform.position, launchPlace.transform.rotation);
        btnShoot.SetActive(false);
        if(PlayerPrefs.GetInt("music")!=1){
            StartCoroutine(PlaySound());
        }
    }

    /// <summary>
    /// Shows the sound object for one second and then hides it again.
    /// </summary>
    IEnumerator PlaySound()
    {
        sound.SetActive(true);
        yield return new WaitForSeconds(1f);
        sound.SetActive(false);
    }
}
