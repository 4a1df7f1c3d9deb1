using UnityEngine;

/// <summary>
/// Hides go once the static hasEnded is set. Being static, the one flag covers every instance, and
/// GameManager resets it on each scene start.
/// </summary>
public class HandScript : MonoBehaviour
{
    public GameObject go;
    
    
    // Start is called before the first frame update
    void Start()
    {
        go.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (hasEnded == true)
        {
            go.SetActive(false);
        }
        
    }

    public static bool hasEnded = false;
}
