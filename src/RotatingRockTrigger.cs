/*
 * Releases a trap once the shared static rot flag is set. The rock turns dynamic and deathOb gets
 * a gravity scale of 1, and one second later the hinge motor stops and Trap is destroyed. A "rock"
 * collider entering the trigger also destroys Trap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotatingRockTrigger : MonoBehaviour
{
    public HingeJoint2D HingeJoint;
    public Rigidbody2D rb;
    public Rigidbody2D deathOb;
    public Rigidbody2D rock;
    public static bool rot = false;
    public GameObject Trap;



    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(rot)
        {
            StartCoroutine(StopRot());
        }
    }

    IEnumerator StopRot()
    {
        // Cleared before the first yield, so later instances checking rot in the same frame see
        // false and only one coroutine starts.
        rot = false;
        rock.isKinematic = false;
       
        deathOb.gravityScale = 1;
        yield return new WaitForSeconds(1f);
        Debug.Log("Działa");
        HingeJoint.useMotor = false;
        Destroy(Trap);
    }
   
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "rock")
        {
            Destroy(Trap);
        }
    }

}
