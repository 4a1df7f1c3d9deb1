using UnityEngine;

public class PanelWinScript : MonoBehaviour
{
    public GameObject WinPanel;

    // Start is called before the first frame update
    void Start()
    {
        // At level 50 the win panel starts hidden; other levels leave it as set.
        if(PlayerPrefs.GetInt("level") == 50)
        {
            WinPanel.SetActive(false);
        }
    }
}
