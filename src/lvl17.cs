using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lvl17 : MonoBehaviour
{
    public Animator anim;
    public GameObject go;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Blink());
    }

    /// <summary>
    /// Loops forever: 3s hidden, 3s shown, then it restarts itself.
    /// </summary>
    IEnumerator Blink()
    {
        go.SetActive(false);
        yield return new WaitForSeconds(3.0f);
        go.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        StartCoroutine(Blink());
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag =="ball")
        {
            anim.SetTrigger("cup");
        }
    }
}
