using UnityEngine;

public class Lvl10 : MonoBehaviour
{
    public GameObject rocks; //sounds

    // Start is called before the first frame update
    void Start()
    {
        rocks.SetActive(false);
    }

    public void PlayRockSound()
    {
        // "music" == 1 means sound is off; the sound plays by activating its object.
        if(PlayerPrefs.GetInt("music")!= 1)
        {
            rocks.SetActive(true);
        }
    }
}
