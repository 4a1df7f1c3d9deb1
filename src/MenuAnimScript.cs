/*
 * Leaves a trail of copies behind a moving menu animation. Whenever the object is more than 0.04
 * units from the last drop point, Update clones obj under newParent and moves the drop point to
 * the current position. ActivateRb hands the kinematic body over to physics, and the other methods
 * spawn balls at placeOfRespawn or destroy the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuAnimScript : MonoBehaviour
{
    //duplikowanie obiektu
    public GameObject child;
    public GameObject newParent;
    public GameObject obj;
    public GameObject ball;
    public GameObject placeOfRespawn;
    private Vector3 lastDropPosition;
    private float distance;
    public Rigidbody2D rb;

    private int cnt;

    // Start is called before the first frame update
    void Start()
    {
        rb.isKinematic = true;
        
        cnt = 0;
        lastDropPosition = transform.position;
        distance = Vector3.Distance(lastDropPosition, transform.position);
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(lastDropPosition, transform.position);

        if (distance > 0.04f)
        {
            child.transform.parent = newParent.transform;
            // obj is replaced by the new clone, so each drop copies the previous copy rather than
            // the first reference.
            obj = Instantiate(obj, transform.position, transform.rotation);
            obj.transform.parent = newParent.transform;
            lastDropPosition = transform.position;
            cnt = cnt + 1;
           
            
        }
       
    }

    public void ActivateRb()
    {
        rb.isKinematic = false;
    }

    public void InstantiateBall()
    {
        Instantiate(ball, placeOfRespawn.transform.position, placeOfRespawn.transform.rotation);
    }
    IEnumerator RainOfBalls()
    {
        // Spawns 25 balls 0.1 s apart, so the last appears about 2.4 s after the first.
        for (int i = 0; i < 25; i++)
        {
            Instantiate(ball, placeOfRespawn.transform.position, placeOfRespawn.transform.rotation);
            yield return new WaitForSeconds(0.1f);
        }


    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
