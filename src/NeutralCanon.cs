using UnityEngine;
using UnityEngine.UI;

public class NeutralCanon : MonoBehaviour
{
    public GameObject rock;

    public GameObject button;
    public GameObject LaunchPoint;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// An entering rock is consumed and the launch button shown; launching hides it again, so one
    /// shot per rock.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "rock")
        {
            button.SetActive(true);
            Destroy(col.gameObject);
        }
    }
    public void LaunchProjectile()
    {
        
        Instantiate(rock, LaunchPoint.transform.position, LaunchPoint.transform.rotation);
        button.SetActive(false);
    }
}
