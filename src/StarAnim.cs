/*
 * Spawns the star prefab at three preset markers per call and plays short sound cues. Each
 * ThrowStars variant uses its own three marker objects and copies their position and rotation, so
 * each star starts out facing the way its marker does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarAnim : MonoBehaviour
{
    public GameObject go;
    public GameObject place;
    public GameObject placeTwo;
    public GameObject placeThree;

    public GameObject twoLeft;
    public GameObject twoUp;
    public GameObject twoRight;

    public GameObject threeLeft;
    public GameObject threeUp;
    public GameObject threeRight;
    public GameObject[] sounds;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ThrowStars()
    {
        Instantiate(go, place.transform.position, place.transform.rotation);
        Instantiate(go, placeTwo.transform.position, placeTwo.transform.rotation);
        Instantiate(go, placeThree.transform.position, placeThree.transform.rotation);
    }
    public void ThrowStarsTwo()
    {
        Instantiate(go, twoLeft.transform.position, twoLeft.transform.rotation);
        Instantiate(go, twoUp.transform.position, twoUp.transform.rotation);
        Instantiate(go, twoRight.transform.position, twoRight.transform.rotation);
    }
    public void ThrowStarsThree()
    {
        Instantiate(go, threeLeft.transform.position, threeLeft.transform.rotation);
        Instantiate(go, threeUp.transform.position, threeUp.transform.rotation);
        Instantiate(go, threeRight.transform.position, threeRight.transform.rotation);
    }
    /// <summary>
    /// A coroutine that only runs when started with StartCoroutine. It turns sounds[number] on for
    /// 1.2 seconds and then off, so number must be a valid index. If calls on the same index
    /// overlap, the sound ends when the first call finishes.
    /// </summary>
    public IEnumerator PlaySound(int number)
    {
        sounds[number].SetActive(true);
        yield return new WaitForSeconds(1.2f);
        sounds[number].SetActive(false);
    }
}
