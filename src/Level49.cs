/*
 * Drives level 49 from static button flags set elsewhere: each Update checks the pushedButtons
 * entries, runs the matching change once and clears the flag so it does not repeat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level49 : MonoBehaviour
{
    public Animator anim;
    public Animator leftAnim;
    public Animator lift;
    public GameObject underTopWind;
    public GameObject platform;
    public GameObject rock;
    public GameObject leftWind;
    public GameObject podstawka;
    public GameObject cup;
    public GameObject spike;
    public GameObject bela;
    /// <summary>
    /// Static, so values persist across scene reloads and Start does not reset them; index 6 is
    /// also handled in Update, turning off the platform, rock, both winds, podstawka and both
    /// animators.
    /// </summary>
    public static bool[] pushedButtons = new bool[7]; //0 left   1topLeft     2 topRight      3BallRight     4Box     5Middle




    // Start is called before the first frame update
    void Start()
    {
        // Everything the buttons switch on starts off, so the flags in Update are what enable
        // them.
        anim.enabled = false;
        underTopWind.SetActive(false);
        platform.SetActive(false);
        rock.SetActive(false);
        lift.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (pushedButtons[2] == true)
        {
            anim.enabled = true;
            underTopWind.SetActive(true);
            pushedButtons[2] = false;
        }

        // DropPlatform and DropRock activate their objects after 1.0 s and 1.1 s delays rather
        // than in this frame.
        if (pushedButtons[5] == true)
        {
            StartCoroutine(DropPlatform());
            pushedButtons[5] = false;

        }
        if (pushedButtons[4] == true)
        {
            StartCoroutine(DropRock());
            pushedButtons[4] = false;
        }

        if (pushedButtons[6] == true)
        {
            platform.SetActive(false);
            rock.SetActive(false);
            leftWind.SetActive(false);
            leftAnim.enabled = false;
            pushedButtons[6] = false;
            podstawka.SetActive(false);
            underTopWind.SetActive(false);
            anim.enabled = false;
        }

        if (pushedButtons[0] == true)
        {
            lift.enabled = true;
            pushedButtons[0] = false;
        }

        if (pushedButtons[3] == true)
        {
            cup.SetActive(false);
            spike.SetActive(true);
            pushedButtons[3] = false;
        }

        if (pushedButtons[1]==true)
        {
            bela.SetActive(false);
            pushedButtons[1] = false;
        }
    }

    IEnumerator DropPlatform()
    {
        yield return new WaitForSeconds(1.0f);
        platform.SetActive(true);
    }

    IEnumerator DropRock()
    {
        yield return new WaitForSeconds(1.1f);
        rock.SetActive(true);
    }





}
