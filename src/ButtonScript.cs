/*
 * Acts as a pressable button whose effect depends on the saved level number. On level 42, a drawn
 * shape touching it turns solid, the button is swapped for its pushed version and a hinge motor
 * starts. On level 49, a balloon or a rock marks this button's slot in Level49.pushedButtons.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour
{
    public static bool isPushed = false;
    public Collider2D col;
    public GameObject pushedButton;
    public HingeJoint2D hj;
    public Rigidbody2D rb;
    public SpriteRenderer sR;
    public int baloonNum;
    
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (PlayerPrefs.GetInt("level") == 42)
        {
            if (collision.tag == "draw")
            {
                // Making the drawn collider solid lets the drawing press physically instead of
                // passing through.
                collision.isTrigger = false;
                Destroy(this.gameObject);
                // Destroy only takes effect at the end of the frame, so the rest of this block
                // still runs.
                Instantiate(pushedButton, this.gameObject.transform.position, this.gameObject.transform.rotation);
                UseRotor();
                isPushed = true;
            }
        }
        if (PlayerPrefs.GetInt("level") == 49)
        {
            
            if (collision.tag == "baloon")
            {
                // baloonNum must be a valid index into Level49.pushedButtons.
                Level49.pushedButtons[baloonNum] = true;
                Instantiate(pushedButton, this.transform.position, this.transform.rotation);
                Destroy(this.gameObject);
            }
            // A rock marks the slot too but leaves no pushed version behind.
            if (collision.tag == "rock")
            {
                Level49.pushedButtons[baloonNum] = true;
            
                Destroy(this.gameObject);
            }
        }

        
    }

    private void UseRotor()
    {
        rb.isKinematic = false;
        hj.useMotor = true;
        RotatingRockTrigger.rot = true;
    }

}
