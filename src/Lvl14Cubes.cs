using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lvl14Cubes : MonoBehaviour
{
    public GameObject[] cubes;
    private int counter;
    

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DropCubes());
    }

    // Update is called once per frame

    void Update()
    {
        
    }

    /// <summary>
    /// Activates one cube every 5s, with the first immediately, then ends after the last wait.
    /// </summary>
    IEnumerator DropCubes()
    {
        for (int i = 0; i < cubes.Length; i++)
        {
            cubes[i].SetActive(true);
            yield return new WaitForSeconds(5.0f);
        }
    }
}
