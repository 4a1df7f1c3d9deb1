/*
 * Runs the level select scene: it restores the scrolled page from PlayerPrefs "acPos", unlocks
 * level buttons up to the stored progress, shows each level's star sprite from its "<n>G" string,
 * and sums those stars into the score. That score is reported to the leaderboard and checked
 * against the star achievements. It also exposes UnlockAchievement, which GameManager calls
 * through the static Instance, and the shared static lvlPassed array. Paging moves gameOb by 18
 * units between x = 0 and x = -90.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms.GameCenter;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class LevelManager : MonoBehaviour
{
    private Vector3 gestureStartPosition;
    private Vector3 gestureDelta;
    public GameObject controls;

    public GameObject gameOb;
    public Rigidbody2D[] rb;

    /// <summary>
    /// Indexed by level number 0 to 50; GameManager marks a level true on a win.
    /// </summary>
    public static bool[] lvlPassed = new bool[51];
    public static int nextLevel = 1;



    public GameObject[] worlds;
    public GameObject[] navigateBtns;//guziki nawigujace
    public GameObject[] buttons; // gwiazdki, ktore odblokowywuja kolejne poziomy
    public GameObject[] foregroudns; // plansze do blokowania dostepu do poziomu
    public Image[] images;
    private int actualWorld;
    private int unlock;
    private int locke;
    private int starCnt;
    public static float yForce;
    public static float xForce;
    public static LevelManager Instance { get; set; }
    public TextMesh textM; // ta skrzynka z wynikiem
    private BannerView bannerView;
    public Button[] butComponent;//plansze foregrounds


    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update


    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Vector3 position = gameOb.transform.position;
        // acPos is stored as an int, so the page position is restored in whole units (0, -18, ...,
        // -90).
        position.x = PlayerPrefs.GetInt("acPos");
        gameOb.transform.position = position;
        NavBtnsCheck();

        // A missing "1G" entry reads back as empty and is seeded with "0_3" so later parsing has a
        // digit.
        if (PlayerPrefs.GetString("1G").Equals(string.Empty))
        {
            PlayerPrefs.SetString("1G", "0_3");
        }
        else
        {
            images[1].sprite = Resources.Load<Sprite>(PlayerPrefs.GetString("1G"));
        }

        // Buttons 0 through progress are unlocked and given their saved star sprite; with progress
        // 3 that is buttons 0 to 3.
        for (int i = 0; i <= PlayerPrefs.GetInt("progress"); i++)
        {
            butComponent[i].interactable = true;
            foregroudns[i].SetActive(false);
            if (PlayerPrefs.GetString(i + "G").Equals(string.Empty))
                PlayerPrefs.SetString(i + "G", "0_3");
            else
                images[i].sprite = Resources.Load<Sprite>(PlayerPrefs.GetString(i + "G"));
        }

        // The level after the last completed one is also opened, but only once progress is above
        // 0.
        if (PlayerPrefs.GetInt("progress") > 0)
        {
            butComponent[PlayerPrefs.GetInt("progress") + 1].interactable = true;
            foregroudns[PlayerPrefs.GetInt("progress") + 1].SetActive(false);

        }



        for (int i = 1; i <= PlayerPrefs.GetInt("progress"); i++)
        {
            // The first character of each "<n>G" string is its star count, so "2_3" adds 2; level
            // 0 is not counted.
            starCnt += int.Parse(PlayerPrefs.GetString(i + "G").Substring(0, 1));
        }

        textM.text = starCnt.ToString();
        // The summed stars overwrite "score", replacing the running total that GameManager adds to
        // on each win.
        PlayerPrefs.SetInt("score", starCnt);
        ReportScore(starCnt);
        CheckStarAchievement(starCnt);
        if (PlayerPrefs.GetInt("ads") != 50)
        {
            ShowBannerAd("ca-app-pub-0000000000000000/0000000003");
        }
        else
        {
            if (bannerView != null)
            {
                bannerView.Destroy();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("Menu");
        }
    }




    public void SetLvl(int number)
    {
            PlayerPrefs.SetInt("level", number);
            // GameManager.Start picks up the chosen number after Scene1 loads.
            SceneManager.LoadScene("Scene1");
    }

    public void ChooseLevel(int number)//deaktywcja tlo - plansze z poziomami
    {
        worlds[number].SetActive(true);

        actualWorld = number;
        DeactivateButtons();
       

    }

    void DeactivateButtons()
    {
        // Only buttons[1] to buttons[5] are toggled, so the array needs at least six entries.
        for (int i = 1; i <= 5; i++)
        {
            buttons[i].SetActive(false);
        }

        controls.SetActive(true);
    }

    void ActivateButtons()
    {
        for (int i = 1; i <= 5; i++)
        {
            buttons[i].SetActive(true);
        }
        controls.SetActive(false);
    }

    public void MoveButonsFixed(int value)
    {
        // A value of 1 shifts the row right by 18 while x is below 0, and -1 shifts it left while
        // x is above -90; from 0, five left steps reach -90.
        if (value == 1)
        {
            if (gameOb.transform.position.x < 0)
            {
                Vector3 position = gameOb.transform.position;
                position.x = position.x + 18.0f;
                gameOb.transform.position = position;
                PlayerPrefs.SetInt("acPos", (int)position.x);
            }

        }
        else if (value == -1)
        {
            if (gameOb.transform.position.x > -90.0f)
            {
                Vector3 position = gameOb.transform.position;
                position.x = position.x - 18.0f;
                gameOb.transform.position = position;
                PlayerPrefs.SetInt("acPos", (int)position.x);
            }
        }

        NavBtnsCheck();
    }


    public void ShowLeader()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");//leaderboardID
        }

    }

    public void ShowAchiev()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }

    }

    public void ReportScore(int score)
    {
        Social.ReportScore(score, "LEADERBOARD_ID", delegate (bool success)
        {
            Debug.Log((success ? "Reported score" : "Score not reported") + score);
        });

    }

    public void NavBtnsCheck()
    {
        // Exact comparisons work because positions only change in steps of 18 from a whole-number
        // start.
        if (gameOb.transform.position.x == 0)
        {
            navigateBtns[0].SetActive(false);
        }

        else
        {
            navigateBtns[0].SetActive(true);
        }

        if (gameOb.transform.position.x == -90)
        {
            navigateBtns[1].SetActive(false);
        }

        else
        {
            navigateBtns[1].SetActive(true);
        }
    }


    public void ShowBannerAd(string adUnitId)
    {
        AdRequest request = new AdRequest.Builder().Build();
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
        bannerView.LoadAd(request);
    }

    public void UnlockAchievement(string achievementID)
    {
        // Reporting 100 percent progress unlocks the achievement in one call.
        Social.ReportProgress(achievementID, 100.0f, delegate (bool success) {
            Debug.Log(success ? "Achievement Unlocked" : "Achievement not unlocked");
        });

    }

    public void CheckStarAchievement(int score)
    {
        // Only one achievement is reported per call, chosen by range: 75 stars reports the 50 one,
        // 120 the 100 one, and exactly 150 the 150 one.
        if(score>=50 && score <100)
        {
            UnlockAchievement("ACHIEVEMENT_STARS_50_ID");
        }

        if (score >= 100 && score < 150)
        {
            UnlockAchievement("ACHIEVEMENT_STARS_100_ID");
        }

        if (score == 150)
        {
            UnlockAchievement("ACHIEVEMENT_STARS_150_ID");
        }
    }

    /// <summary>
    /// Destroys the banner when the scene unloads so the next scene can create its own.
    /// </summary>
    private void OnDisable()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
    }

}
