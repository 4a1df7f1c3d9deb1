/*
 * Drives one rolling ball through its life. On spawn it takes a pending cannon shot, and player
 * input applies spin through StartRolling and StopRolling. Each frame it checks whether it has
 * fallen out of the level. Trigger contacts end the round through GameManager, hand the ball to a
 * cannon through CanonScript's static fields, or set TriggerScript's flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ball : MonoBehaviour
{

    public Rigidbody2D ball;
    public Button left;
    public Button right;

    public bool canRoll;
    public bool roll;


    private float force;

    // Start is called before the first frame update
    void Start()
    {
        // A ball spawned while a cannon is loaded is a cannon shot: it gets one push of 1500 along
        // its right axis, and the flag is cleared so later balls start still.
        if (CanonScript.isLoaded == true)
        {
            ball.AddForce(transform.right * 1500);
            CanonScript.isLoaded = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (roll == true)
        {
            // Torque is applied every frame while roll is set, so the spin builds up as long as
            // input is held.
            ball.AddTorque(force * 1.5f);
        }
        else
        {
            ball.AddTorque(force * 0.0f);
        }

        // A ball below this height has dropped out of the play area and counts as lost.
        if (this.transform.position.y < -2.938f)
        {
            Destroy(this.gameObject);
            GameManager.Instance.LooseGame();
        }



    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "finish")
        {
            GameManager.endGame = true;
            ScreenShot.endGameS = true;
            Destroy(this.gameObject);
            GameManager.Instance.WinGame();
        }
        else if (col.tag == "canon")
        {

            // The cannon number lets only the matching CanonScript show its shoot button; the ball
            // is removed and later respawned by that cannon.
            CanonScript.touched = 1;
            Debug.Log("1");
            CanonScript.isLoaded = true;
            Destroy(this.gameObject);
        }
        else if (col.tag == "canon2")
        {
            Debug.Log("2");

            CanonScript.touched = 2;
            CanonScript.isLoaded = true;
            Destroy(this.gameObject);

        }
        else if (col.tag == "canon3")
        {



            CanonScript.touched = 3;

            CanonScript.isLoaded = true;
            Destroy(this.gameObject);

        }
        else if (col.tag == "trigger")
        {
            TriggerScript.isTriggered = true;
        }
        else if (col.tag == "death" || col.tag == "frame")
        {
            Destroy(this.gameObject);

            GameManager.hasFailed = true;
            GameManager.Instance.LooseGame();
        }
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        canRoll = true;

    }

    void OnCollisionExit2D(Collision2D other)
    {
        canRoll = false;
    }

    void OnCollisionStay2D(Collision2D collisionInfo)
    {
        canRoll = true;
    }
    public void StartRolling(float force)
    {
        // The stored force is scaled twice: input 29 becomes 10 here, and Update then applies 15
        // torque per frame.
        this.force = force / 2.9f;
        this.roll = true;
    }

    public void StopRolling()
    {

        this.force = 0;
        this.roll = false;
    }










}
