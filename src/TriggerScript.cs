/*
 * Turns the static isTriggered flag into one animator trigger, fired and cleared by whichever
 * instance updates first.
 */
using UnityEngine;

public class TriggerScript : MonoBehaviour
{
    public static bool isTriggered = false;
    public Animator animator;
    // Update is called once per frame
    void Update()
    {
        if (isTriggered)
        {
            animator.SetTrigger("triger");
            isTriggered = false;

        }  
    }
}
