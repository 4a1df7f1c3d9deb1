/*
 * Runs a single level scene: it reads the level number from PlayerPrefs "level", spawns that
 * level's prefab, times the attempt, and on WinGame turns the elapsed time into a 0 to 3 star
 * rating that is saved per level and added to the stored score. Static flags (endGame, hasFailed,
 * HandScript.hasEnded, Finish.hasEnded) are reset in Start because they keep their values across
 * scene reloads. NextLevel and RestartLevel both work by reloading this scene, so Start runs
 * again. When PlayerPrefs "ads" is not 50, a top banner is shown, an interstitial plays on every
 * second level advance, and hints need a rewarded video; with 50 the hint is shown directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;



public class GameManager : MonoBehaviour
{
    public int setLvl; //ustawianie poziomu w edytorze

    // do animowania napisu "Wygrana!"
    public Animator finishAnim;

    public Animator animator;
    public Animator starAnimator;

    public GameObject[] levels;//kola proby
    public float[] timesAtLevels;

    private Vector3 tmp; // trzyma dotychczasowa sume wyników

    //guziki na panelach Win i Loose
    public GameObject butMenu;
    public GameObject butNext;
    public GameObject butRestart;
    public GameObject butFb; //zmienne GameObject
    public GameObject butTweet;

    public GameObject text; // "Wygrana!"
    public GameObject drawing;
    /// <summary>
    /// Static, so other scripts can read it and it keeps its value across scene reloads; Start sets
    /// it back to false, and Update only adds to levelTime while it is false.
    /// </summary>
    public static bool endGame = false; // flaga mowi o tym, czy gra zostala skonczona i mozna wyswietlac panele Win albo Loose 

    public GameObject panelWin; //podpowiedz panele Win i Loose
    public GameObject panelLoose;
    public GameObject hint; // podpowiedź
    public GameObject hintPanel;
    public GameObject starAnim;
    public GameObject nextSound;



    /// <summary>
    /// Instance of levels[level] created in Start; BackToMenu and OnDisable destroy it.
    /// </summary>
    private GameObject actualLevel;

    public Button bulb;
    public Image hintImage;
    public static bool hasFailed = false;

    public Text textLvl; //z lewego gornego rogu
    public Text wText; // "Wygrana!""

    public static GameManager Instance { get; set; }
    private int level; // numer poziomu
    private int cntToAd = 0; //do wyswietlania reklam

    public TextMeshProUGUI textPro;
    public TextMeshProUGUI caption; /// caption
    public TextMeshProUGUI time; //timer
    private float levelTime = 0.0f;//czas do ukonczenia poziomu
    /// <summary>
    /// Target seconds per level, indexed by the level number (0 to 50); WinGame compares levelTime
    /// against one, two and three times this value.
    /// </summary>
    public float[] czasy=new float[51] { 0f,5f,8f,6f,6f,10f,11f,4f,11f,8f,15f,55f,6f,5f,16f,8f,10f,14f,10f,
                                        25f,8f,16f,31f,8f,19f,4f,11f,34f,17f,33f,17f,11f,9f,8f,10f,15f,25f,
                                        16f,14f,8f,8f,16f,15f,30f,11f,25f,14f,21f,45f,30f,36f}; // czasy wykonywania poziomu


    public static int drawCnt = 0;
    private InterstitialAd interstitial;
    private BannerView bannerView;
    public GameObject mousePointer;
    float[] scoreAtLevels = new float[51];


    //animacja na win empty3_3
    private string trigger = string.Empty;




    void Awake()
    {// singleton gamemanager
        Instance = this;
    }

    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        //pobiera hint do switch  
        hintImage.sprite = Resources.Load<Sprite>(PlayerPrefs.GetInt("level").ToString() + "_hint");

        hint.SetActive(false);
        mousePointer = GameObject.Find("MousePointer");
        drawing.SetActive(true); //aktywacja malowania
        ScreenShot.endGameS = true;
        endGame = false; // koniec gry o numerze i
        hasFailed = false;
        textLvl.text = PlayerPrefs.GetInt("level").ToString(); // ustawienie numeru poziomu w lewym gornym rogu
        // The level number indexes both levels here and czasy in WinGame, so levels needs an entry
        // for every stored level value.
        actualLevel = Instantiate(levels[PlayerPrefs.GetInt("level")]);
        level = PlayerPrefs.GetInt("level");
        textPro.SetText(PlayerPrefs.GetInt("level").ToString());
        CanonScript.isLoaded = false;
        levelTime = 0.0f;
        drawCnt = 0;
        HandScript.hasEnded = false;
        panelLoose.SetActive(false);
        panelWin.SetActive(false);
        RequestVideoAd("ca-app-pub-0000000000000000/0000000001");
        starAnim.SetActive(true);
        nextSound.SetActive(true);
        // The hint bulb stays disabled with no network or on levels 0 to 3.
        if (Application.internetReachability == NetworkReachability.NotReachable || PlayerPrefs.GetInt("level") < 4)
        {
            bulb.interactable = false;
        }

        // IAPManager.ProcessPurchase writes 50 to "ads" after the no-ads purchase; any other
        // value, including the default 0, means ads are shown.
        if (PlayerPrefs.GetInt("ads") != 50)
        {
            ShowBannerAd("ca-app-pub-0000000000000000/0000000002");
        }
        else
        {
            if (bannerView != null)
            { 
                bannerView.Destroy();
            }
        }
    }


    void Update()
    {
        if (endGame == false)
        {
            levelTime += Time.deltaTime;
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("ChoseLvl");
        }

    }
    public void Hint()
    {
        ShowAd();
    }

    public void BackToMenu()
    {
        starAnim.SetActive(false);
        DeactivateButtons();
        MenuManager.showPanel = true;
        SceneManager.LoadScene("Menu");
        Destroy(actualLevel);
    }

    public void BackToList()
    {
        SceneManager.LoadScene("ChoseLvl");
    }

    public void RestartLevel()
    {
           // LoadScene takes effect after this frame, so the lines below still run on the current
           // objects before the scene is replaced and Start resets state.
           SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
         DeactivateButtons();
        endGame = false;
        starAnim.SetActive(false);

        }

    public void NextLevel()
    {
        nextSound.SetActive(true);
        // Advancing works by bumping the stored level and reloading through RestartLevel, so the
        // next Start spawns the new level's prefab.
        PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level")+1);
        DeactivateButtons();
        endGame = false;
        starAnim.SetActive(false);
        if (PlayerPrefs.GetInt("ads") != 50){
            // The counter is kept in PlayerPrefs so it persists over reloads: 0 becomes 1 with no
            // ad, 1 shows the interstitial and goes back to 0, so an ad appears on every second
            // advance.
            switch (PlayerPrefs.GetInt("cntToAd")) //pokaż reklamę co drugi raz
            {
                case 0:
                    PlayerPrefs.SetInt("cntToAd", 1);
                    Debug.Log("case 0");
                    break;

                case 1:
                    showInterstitialAd();
                    PlayerPrefs.SetInt("cntToAd", 0);
                    Debug.Log("case 1");
                    break;
            }
        }
        RestartLevel();
    }

    public void ActivateButtons( )
    {
            panelWin.SetActive(true);
            Debug.Log("aktywacja");
    }

    public void DeactivateButtons()
    {
        panelWin.SetActive(false);
        panelLoose.SetActive(false);
        endGame = false;
    }

    IEnumerator AtFinish()
    {
        // The 0.8 second wait delays the win panel and star animation after the finish flag is
        // set.
        Finish.hasEnded = true;
        yield return new WaitForSeconds(0.8f);
        panelWin.SetActive(true);
        starAnimator.SetTrigger(trigger);
    }

    IEnumerator ShowHint()
    {
        hint.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        hint.SetActive(false);
    }

    public void ShowAd()
    {
        hintPanel.SetActive(false);
        if (PlayerPrefs.GetInt("ads") != 50)
        {
            // If no rewarded video is ready, nothing is shown and no hint appears; with ads on,
            // the hint only comes from HandleAdResult after a finished view.
            if (Advertisement.IsReady())
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = HandleAdResult;
                Advertisement.Show("rewardedVideo", options);
            }
        }
        else
        {
            StartCoroutine(ShowHint());
        }
        drawing.SetActive(true);
    }

    void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Pokazać reklamę");
                StartCoroutine(ShowHint());
                break;

            case ShowResult.Skipped:
                Debug.Log("Skipped");
                break;

            case ShowResult.Failed:
                Debug.Log("Failed ad");
                break;
        }
    }

    public void RequestVideoAd(string adUnitId)
    {
        // A new interstitial is created and loaded in each Start, so one can be ready for
        // showInterstitialAd when the player advances; OnDisable destroys it.
        this.interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();

        interstitial.OnAdClosed += Interstitial_OnAdClosed;

        this.interstitial.LoadAd(request);
    }

    private void Interstitial_OnAdClosed(object sender, System.EventArgs e)
    {

    }

    public void showInterstitialAd()
    {
        // IsLoaded is checked so nothing is shown if the load started in RequestVideoAd has not
        // completed.
        if (PlayerPrefs.GetInt("ads") != 50 && interstitial.IsLoaded())
        {
            interstitial.Show();
            Debug.Log("tutaj powinna być reklama");
        }
    }

    public void HideHintPanel()
    {
         hintPanel.SetActive(false);
        drawing.SetActive(true);
    }

    public void ShowHintPanel()
    {
        hintPanel.SetActive(true);
        drawing.SetActive(false);
    }

    public void WinGame()
    {
        HandScript.hasEnded = true;
        hint.SetActive(false);
        string stars = string.Empty; //trzyma o ile masz gwiazdek w dany poziomie;
        int level = PlayerPrefs.GetInt("level");
        drawing.SetActive(false);
        // progress keeps the highest level completed; LevelManager unlocks level buttons up to it.
        if (PlayerPrefs.GetInt("level") > PlayerPrefs.GetInt("progress"))//zapisanie naszego progress
        {
            PlayerPrefs.SetInt("progress", PlayerPrefs.GetInt("level"));
        }


        // Stars are set by time against czasy[level]: with a target of 6 s, 5 s gives 3_3, 10 s
        // gives 2_3, 15 s gives 1_3 and 20 s gives 0_3, and 3, 2 or 1 is added to the stored
        // score.
        if (levelTime <= czasy[level])
        {
            stars = "3_3";
            trigger = "3_3";
            Debug.Log(trigger);
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 3);
        }
        else if (levelTime > czasy[level] && levelTime <= czasy[level] * 2)
        {
            stars = "2_3";
            trigger = "2_3";
            Debug.Log(trigger);
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 2);
        }
        else if (levelTime > czasy[level] * 1.3f && levelTime <= czasy[level] * 3)
        {
            stars = "1_3";
            trigger = "1_3";

            Debug.Log(trigger);
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 1);
        }
        else if (levelTime > czasy[level] * 3)
        {
            stars = "0_3";
            Debug.Log("0gwiazdki");
        }
        // Saved under the key "<level>G", e.g. "12G" = "2_3"; LevelManager reads the first
        // character as the star count.
        PlayerPrefs.SetString(PlayerPrefs.GetInt("level").ToString() + "G", stars);
        LevelManager.lvlPassed[level] = true;
        StartCoroutine(AtFinish());
        endGame = false;
        // Achievements are unlocked only for levels 10, 20, 30, 40 and 50.
        CheckAchievementCondition(PlayerPrefs.GetInt("level"));
    }



    public void LooseGame()
    {
        drawing.SetActive(false);
        hint.SetActive(false);
        panelLoose.SetActive(true);
        hasFailed = false;
        // HandScript.hasEnded makes each HandScript hide its object on its next Update.
        HandScript.hasEnded = true;

    }

    public void ShowBannerAd(string adUnitId)
    {
        AdRequest request = new AdRequest.Builder().Build();
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
        bannerView.LoadAd(request);
    }

    public void CheckAchievementCondition(int level)
    {
        switch (level)
        {
            case 10:
                LevelManager.Instance.UnlockAchievement("ACHIEVEMENT_LEVEL_10_ID");
                break;
            case 20:
                LevelManager.Instance.UnlockAchievement("ACHIEVEMENT_LEVEL_20_ID");
                break;
            case 30:
                LevelManager.Instance.UnlockAchievement("ACHIEVEMENT_LEVEL_30_ID");
                break;
            case 40:
                LevelManager.Instance.UnlockAchievement("ACHIEVEMENT_LEVEL_40_ID");
                break;
            case 50:
                LevelManager.Instance.UnlockAchievement("ACHIEVEMENT_LEVEL_50_ID");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs when the scene unloads on any LoadScene call, releasing the banner and interstitial so
    /// each reload starts with new ones.
    /// </summary>
    private void OnDisable() 
    {
        Debug.Log("Usunięto reklamę");
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        Debug.Log("Przegrana");
        Destroy(actualLevel);
    }



}
