using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IdeCanon : MonoBehaviour
{ 
    public GameObject rock;
    public GameObject launchPlace;
    public Rigidbody2D rbRock;



    /// <summary>
    /// Spawns a rock every 3s, with the first after 3s, by restarting itself. It keeps going until
    /// the object is disabled or destroyed.
    /// </summary>
    IEnumerator Launch()
    {
        yield return new WaitForSeconds(3.0f);
        Instantiate(rock, launchPlace.transform.position, launchPlace.transform.rotation);
        StartCoroutine(Launch());
    }


    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Launch());
    }

    // Update is called once per frame
    void Update()
    {
        
        
    }
}
