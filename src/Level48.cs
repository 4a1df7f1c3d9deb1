/*
 * On a "rock45" collider it starts the fan and wind, sets Level45.isTriggered for Level45's
 * obstacle sequence, and swaps the button for its pushed version; a "rock" collider fires
 * "pushed".
 */
using UnityEngine;

public class Level48 : MonoBehaviour
{
    public Animator anim;
    public Animator fan;
    public GameObject wind;
    public GameObject button;
    public GameObject buttonPushed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "rock45")
        {
            fan.enabled = true;
            wind.SetActive(true);
            Level45.isTriggered = true;
            if (button != null)
            {
                Destroy(button);
                // Destroy is deferred to the end of the frame, so button's transform can still be
                // read here.
                Instantiate(buttonPushed, button.transform.position, button.transform.rotation);
            }
        }

        if(col.tag=="rock")
        {
            anim.SetTrigger("pushed");
        }
    }

}
