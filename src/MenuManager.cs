/*
 * Runs the main menu. Awake publishes the instance through the static Instance property. Start
 * seeds the "ads" preference, forces landscape, spawns the first intro animation and hides a
 * banner. It then shows or hides the premium items by the stored "ads" value and restores the
 * music toggle. The rating and premium panels lock every button through ActivateBtns while they
 * are open, and Escape loads the "ToQuit" scene.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public GameObject[] anims;

    public Text text;

    public GameObject ratePanel;

    public GameObject foreground;

    public GameObject premPanel;
    public GameObject prem;
    public GameObject premBut;
    private GameObject spawnedAnim;
    private bool isPlaying = true;
    public Button[] buttons;
    public Image speaker;

    public static bool canSpawn = false;
    public static bool showPanel = false;

    private int animIndex = 5;

    int isMusicPlay;
    public int rating;

    public static MenuManager Instance { get; set; }
    
    public string bannerId = "YOUR_BANNER_AD_UNIT_ID";
    public string videoId = "YOUR_VIDEO_AD_UNIT_ID";

    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
        // GetInt returns 0 for a missing key, so a first run stores 1; only a stored value of 50
        // hides the premium items below.
        if(PlayerPrefs.GetInt("ads") == 0)
        {
            PlayerPrefs.SetInt("ads", 1);
        }
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        isPlaying = true;
        SpawnAnim();
        foreground.SetActive(true);
        isMusicPlay = PlayerPrefs.GetInt("music");

        HideBannerAd();
        if (PlayerPrefs.GetInt("ads") != 50)
        {
            prem.SetActive(true);
            premBut.SetActive(true);
        }
        else
        {
            prem.SetActive(false);
            premBut.SetActive(false);
            Debug.Log("jest premka");
        }

        SetMusicBtn();
        ActivateBtns(true);
        // showPanel is static, so it keeps its value across scene loads; clearing it here makes
        // the premium panel open once each time it is set. buttons needs at least six entries for
        // the index below.
        if(showPanel && PlayerPrefs.GetInt("ads") != 50)
        {
            premPanel.SetActive(true);
            showPanel = false;
            buttons[5].interactable = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("ToQuit");
        }
    }

    public void StartGame()
    {

        SceneManager.LoadScene("ChoseLvl");
    }
    public void EngableMusic()
    {
        // Flips isMusicPlay between 0 and 1, stores it under "music" and updates the speaker
        // sprite. Switching to 1 stops the music and switching to 0 starts it, so a stored 1 pairs
        // with silent music.
        if (isMusicPlay == 0)
        {
            isMusicPlay = 1;
            PlayerPrefs.SetInt("music", 1);
            SetMusicBtn();
            SplashScreen.Instance.StopMusic();

        }
        else
        {
            isMusicPlay = 0;
            PlayerPrefs.SetInt("music", 0);
            SetMusicBtn();
            SplashScreen.Instance.StartMusic();
        }
       
    }

    public void EnableRatePanel()
    {
        ratePanel.SetActive(true);
        // spawnedAnim is the intro animation SpawnAnim created last; it is destroyed and every button
        // disabled while the rating panel shows.
        Destroy(spawnedAnim);
        // canSpawn is a static flag shared by all instances and readable from other classes; it is
        // cleared here just as in SpawnAnim.
        canSpawn = false;
        ActivateBtns(false);
    }
    /// <summary>
    /// Spawns anims[animIndex], then advances animIndex and wraps to 0 after the last entry.
    /// animIndex starts at 5, so with 8 entries the order is 5, 6, 7, 0, 1; anims needs more than
    /// five entries.
    /// </summary>
    public void SpawnAnim()
    {
        canSpawn = false;
        spawnedAnim = Instantiate(anims[animIndex], anims[animIndex].transform.position, anims[animIndex].transform.rotation);
        if (animIndex >= anims.Length-1)
        {
            animIndex = 0;
            return;
        }
        else
        {
            animIndex++;
        }
        
        
    }
    /// <summary>
    /// Creates a top banner for bannerId, hides it at once and releases it.
    /// </summary>
    private void HideBannerAd()
    {
        AdRequest request = new AdRequest.Builder().Build();
        BannerView bannerView = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Top);
        bannerView.Hide();
        bannerView.Destroy();
    }
    public void ShowPremium()
    {
        premPanel.SetActive(true);
        ActivateBtns(false);
    }
    public void HidePremium()
    {
        premPanel.SetActive(false);
        ActivateBtns(true);
    }
    public void OpenGames()
    {
        Application.OpenURL("https://play.google.com/store/search?q=pub%3AExample%20Studio&c=apps");
    }

    public void SetMusicBtn()
    {
        // Any value other than 0, not only 1, selects the "mute_off" sprite.
        if(isMusicPlay == 0)
        {
            speaker.sprite = Resources.Load<Sprite>("mute_on");
        }else
        {
            speaker.sprite = Resources.Load<Sprite>("mute_off");
        }
    }

    public void ActivateBtns(bool interactable)
    {
        // Locks or unlocks every menu button together: the rate and premium panels disable them
        // while shown, and HidePremium enables them again.
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].interactable = interactable;
        }
    }
}
