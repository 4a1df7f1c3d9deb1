using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestoyEightSecodns : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DestroyB());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator DestroyB(){
        // The delay is 8 seconds, after which the object removes itself.
        yield return new WaitForSeconds(8);
        Destroy(this.gameObject);
    }
}
