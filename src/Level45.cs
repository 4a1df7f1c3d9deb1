using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// isTriggered is set by Level48 when "rock45" hits. Update consumes it once and clears it.
/// </summary>
public class Level45 : MonoBehaviour
{
    public GameObject block;
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (isTriggered ==true )
        {
            isTriggered = false;
            StartCoroutine(obstaclesActivate());
        }
    }

    /// <summary>
    /// Removes the block 3s after the trigger, then drops it with "spadek" 6s later (9s in total).
    /// </summary>
    IEnumerator obstaclesActivate()
    {
        yield return new WaitForSeconds(3.0f);
        block.SetActive(false);
        yield return new WaitForSeconds(6.0f);
        anim.SetTrigger("spadek");
    }

    public static bool isTriggered = false;
}
