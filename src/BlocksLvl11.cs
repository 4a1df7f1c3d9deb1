using UnityEngine;

public class BlocksLvl11 : MonoBehaviour
{
    public GameObject tab;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Only the ball shows the tab; nothing here hides it again.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "ball"){
            tab.SetActive(true);
        }
    }
}
