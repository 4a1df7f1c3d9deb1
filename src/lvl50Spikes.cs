/*
 * Spawns one falling obstacle after a delay chosen by num: 1 places prefab at (1.14, -5.44), 2
 * places it at (-2.96, 6.06), and any other value starts nothing. Either coroutine waits 4 s and
 * instantiates the copy with the prefab's own rotation. It then destroys this spawner object 1 s
 * later, 5 s after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lvl50Spikes : MonoBehaviour
{
    public Transform prefab;
    public int num = 0;

    // Start is called before the first frame update
    void Start()
    {
        if(num == 1)
        {
            StartCoroutine(fallingObstacleUp());

        }else if(num == 2)
        {
            StartCoroutine(fallingObstacleDown());

        }
        
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    IEnumerator fallingObstacleDown()
    {
        yield return new WaitForSeconds(4f);
        Instantiate(prefab, new Vector3(-2.96f, 6.06f, 0), prefab.transform.rotation);

        yield return new WaitForSeconds(1f);
        Destroy(this.gameObject);
    }
    
    IEnumerator fallingObstacleUp()
    {

        yield return new WaitForSeconds(4f);
        Instantiate(prefab, new Vector3(1.14f, -5.44f, 0), prefab.transform.rotation);
        
        yield return new WaitForSeconds(1f);
        Destroy(this.gameObject);

    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "death")
        {
        }
    }

}
