// The game's scenes, built in code because the engine's scene files are not here: each holds the
// objects that its scripts' fields and GameObject.Find name, wired as the scripts read them.
// Levels 0 to 50 share one plain layout, as the real level layouts are scene data.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The order of adds is the build index: Splash 0, Menu 1, ChoseLvl 2, Scene1 3, ToQuit 4.
    /// LoadScene by number indexes this list, and by name finds the first match; clearing first
    /// keeps a second call from adding duplicates.
    /// </summary>
    public static void Register()
    {
        Engine.scenes.Clear();
        Engine.scenes.Add(("Splash", Splash));
        Engine.scenes.Add(("Menu", Menu));
        Engine.scenes.Add(("ChoseLvl", ChoseLvl));
        Engine.scenes.Add(("Scene1", Scene1));
        // ToQuit builds nothing, so loading it leaves only objects kept by DontDestroyOnLoad.
        Engine.scenes.Add(("ToQuit", () => { }));
    }

    static void Splash()
    {
        // The music object is a separate root handed to SplashScreen through its sound field.
        Add<SplashScreen>("SplashScreen").sound = Obj("BackgroundMusic");
    }

    static void Menu()
    {
        var menu = Add<MenuManager>("MenuManager");
        var store = Add<IAPManager>("IAPManager");
        menu.ratePanel = Obj("RatePanel", active: false);
        menu.foreground = Obj("Foreground");
        // One panel object serves both scripts, so hiding or showing it through either is seen by
        // the other.
        menu.premPanel = store.premPanel = Obj("PremiumPanel", active: false);
        // ClosePremium and Buy are children of the panel, so while it is inactive the host reports
        // them as hidden.
        Btn("ClosePremium", menu.HidePremium, menu.premPanel);
        Btn("Buy", store.BuyNoAds, menu.premPanel);
        var music = Btn("Music", menu.EngableMusic);
        // The speaker Image sits on the Music button's own object.
        menu.speaker = music.gameObject.AddComponent<Image>();
        var prem = Btn("Prem", menu.ShowPremium);
        var premBut = Btn("Premium", menu.ShowPremium);
        // Both scripts get the same two button objects, as with the panel.
        menu.prem = store.prem = prem.gameObject;
        menu.premBut = store.premBtn = premBut.gameObject;
        // Order of the Button components: Start, Music, Rate, Games, Prem, Premium.
        menu.buttons = new[] { Btn("Start", menu.StartGame), music, Btn("Rate", menu.EnableRatePanel), Btn("Games", menu.OpenGames), prem, premBut };
        // Eight prefabs, Anim0 to Anim7, each with an Animator and a DestroyScript, stay out of
        // the scene until instantiated.
        menu.anims = Enumerable.Range(0, 8).Select(i =>
        {
            var anim = Prefab("Anim" + i);
            anim.AddComponent<Animator>();
            anim.AddComponent<DestroyScript>();
            return anim;
        }).ToArray();
    }

    static void ChoseLvl()
    {
        var levels = Add<LevelManager>("LevelManager");
        levels.controls = Obj("Controls");
        levels.gameOb = Obj("Pages");
        levels.worlds = Enumerable.Range(0, 6).Select(i => Obj("World" + i, active: false)).ToArray();
        levels.buttons = Enumerable.Range(0, 6).Select(i => Obj("WorldButton" + i)).ToArray();
        // PrevPage calls MoveButonsFixed(1) and NextPage calls MoveButonsFixed(-1).
        levels.navigateBtns = new[] { Btn("PrevPage", () => levels.MoveButonsFixed(1)).gameObject, Btn("NextPage", () => levels.MoveButonsFixed(-1)).gameObject };
        Btn("Leaderboard", levels.ShowLeader);
        Btn("Achievements", levels.ShowAchiev);
        levels.textM = Add<TextMesh>("ScoreBox");
        // Fifty-two slots, Level0 to Level51, with every button, lock and star image a child of
        // Pages.
        levels.butComponent = new Button[52];
        levels.foregroudns = new GameObject[52];
        levels.images = new Image[52];
        for (int i = 0; i < 52; i++)
        {
            // Each click action gets its own copy of the index; capturing i itself would leave
            // every action reading its final value, 52.
            int number = i;
            levels.butComponent[i] = Btn("Level" + i, () => levels.SetLvl(number), levels.gameOb);
            // At build only Level1 is interactable and only Lock1 is hidden; every other level
            // starts locked.
            levels.butComponent[i].interactable = i == 1;
            levels.foregroudns[i] = Obj("Lock" + i, levels.gameOb, i != 1);
            levels.images[i] = Add<Image>("Stars" + i, levels.gameOb);
        }
    }

    static void Scene1()
    {
        var game = Add<GameManager>("GameManager");
        game.panelWin = Panel("Win", game);
        game.panelLoose = Panel("Lose", game);
        // These lookups need Panel to have built WinMenu, WinNext and WinRestart first; the Lose
        // panel's buttons go to no field.
        game.butMenu = Engine.Named("WinMenu");
        game.butNext = Engine.Named("WinNext");
        game.butRestart = Engine.Named("WinRestart");
        game.bulb = Btn("Bulb", game.ShowHintPanel);
        game.hintPanel = Obj("HintPanel", active: false);
        // Watch and CloseHint live inside the hidden hint panel, so taps on them report hidden
        // until it is shown.
        Btn("Watch", game.Hint, game.hintPanel);
        Btn("CloseHint", game.HideHintPanel, game.hintPanel);
        game.hint = Obj("Hint");
        game.hintImage = Add<Image>("HintImage", game.hint);
        game.textLvl = Add<Text>("LevelNumber");
        game.textPro = Add<TextMeshProUGUI>("LevelTitle");
        game.drawing = Obj("Drawing");
        game.nextSound = Obj("NextSound");
        Obj("MousePointer");

        // The StarAnim script, starAnim and starAnimator all share one object.
        var stars = Add<StarAnim>("StarAnim");
        game.starAnim = stars.gameObject;
        game.starAnimator = game.starAnim.AddComponent<Animator>();
        // Each marker is a child of starAnim turned about z: at 30 degrees its transform.up is
        // about (-0.50, 0.87), leaning left, at 0 it points straight up, and at -30 it leans
        // right.
        GameObject Marker(string name, float angle)
        {
            var marker = Obj(name, game.starAnim);
            marker.transform.rotation = Quaternion.Euler(0, 0, angle);
            return marker;
        }
        stars.place = Marker("Place", 30);
        stars.placeTwo = Marker("PlaceTwo", 0);
        stars.placeThree = Marker("PlaceThree", -30);
        stars.twoLeft = Marker("TwoLeft", 30);
        stars.twoUp = Marker("TwoUp", 0);
        stars.twoRight = Marker("TwoRight", -30);
        stars.threeLeft = Marker("ThreeLeft", 30);
        stars.threeUp = Marker("ThreeUp", 0);
        stars.threeRight = Marker("ThreeRight", -30);
        // StarSound0 to StarSound2 start hidden under starAnim.
        stars.sounds = Enumerable.Range(0, 3).Select(i => Obj("StarSound" + i, game.starAnim, false)).ToArray();
        // The Star prefab's StarScript holds the prefab's own Rigidbody2D; Instantiate rewires rb
        // to the copy's body.
        stars.go = Prefab("Star");
        var push = stars.go.AddComponent<StarScript>();
        push.rb = stars.go.AddComponent<Rigidbody2D>();
        push.force = 300;

        // Enumerable.Repeat evaluates Level() once, so indexes 0 to 50 all hold the same prefab,
        // and anything set on one is set on all.
        game.levels = Enumerable.Repeat(Level(), 51).ToArray();
    }

    static GameObject Panel(string name, GameManager game)
    {
        // Builds Panel plus the name, inactive, with Menu, Restart and List buttons and a Next
        // button only for Win, each named by panel name plus role.
        var panel = Obj("Panel" + name, active: false);
        Btn(name + "Menu", game.BackToMenu, panel);
        if (name == "Win") Btn(name + "Next", game.NextLevel, panel);
        Btn(name + "Restart", game.RestartLevel, panel);
        Btn(name + "List", game.BackToList, panel);
        return panel;
    }

    /// <summary>
    /// Builds the ball with collider, Ball script and body, its Left and Right buttons, the finish
    /// with body, collider and animator, a death collider and a hint hand whose go is itself.
    /// </summary>
    static GameObject Level()
    {
        var level = Prefab("Level");
        var ball = Obj("Ball", level, tag: "ball");
        ball.AddComponent<Collider2D>();
        var roll = ball.AddComponent<Ball>();
        roll.ball = ball.AddComponent<Rigidbody2D>();
        // The ball buttons have no click action, so tapping them does nothing; the host's hold
        // command finds the ball through Ball.left and Ball.right.
        roll.left = Btn("Left", null, level);
        roll.right = Btn("Right", null, level);
        var finish = Obj("Finish", level, tag: "finish");
        var end = finish.AddComponent<Finish>();
        end.rb = finish.AddComponent<Rigidbody2D>();
        end.col = finish.AddComponent<Collider2D>();
        end.anim = finish.AddComponent<Animator>();
        Obj("Death", level, tag: "death").AddComponent<Collider2D>();
        var hand = Obj("HintHand", level);
        hand.AddComponent<HandScript>().go = hand;
        return level;
    }

    /// <summary>
    /// isPrefab keeps the object and its children out of the scene: Engine.Named and
    /// GameObject.Find skip them, and they get no Awake, Start or Update until Instantiate clones
    /// them.
    /// </summary>
    static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

    /// <summary>
    /// The parent is set before SetActive, so the Wake that activation triggers sees the final
    /// tree; while a scene builds, Wake returns at once and the roots are woken after the build.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each call makes a new object, so two calls with one name give two objects, and Engine.Named
    /// returns the one made first.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// onClick may be null; the host invokes it with ?., so such a button does nothing.
    /// </summary>
    static Button Btn(string name, Action onClick, GameObject parent = null)
    {
        var button = Add<Button>(name, parent);
        button.onClick = onClick;
        return button;
    }
}
