using UnityEngine;

public class ActivateMusic : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // A saved music value of 1 hides this object from the first frame.
        if (PlayerPrefs.GetInt("music") == 1)
        {
            this.gameObject.SetActive(false);
        }
    }
}
