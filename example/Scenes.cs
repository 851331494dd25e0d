/*
 * Builds each scene's objects and component wiring in code: Program registers Build with Host, and
 * Build makes the main menu for "MainUI" and a race for any other name. Every scene first calls
 * Kept, which makes the menu sounds and music (and, from the menu only, Tongji) unless an object
 * of that name is found. Race lays out five spawn points, the combat canvas and the racers: one
 * per room player when the name starts with "Online", otherwise the player plus four AI. Obj, Ui
 * and Add make a named object under a parent with a chosen active state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene the game loads, as its scene file would hold it: the objects that the scripts
/// find by name and the inspector fields that they use, wired. Scene files and art are not written.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Every race scene creates one empty root object per name here, before the controller, UI and
    /// racers.
    /// </summary>
    public static readonly string[] sections = { "LoadTerrainPrefabFile", "LoadCityPrefabFile", "LoadRocksPrefabFile", "LoadPlanetPrefabFile", "LoadPropPrefabFile" };

    /// <summary>
    /// Only the exact name "MainUI" builds the menu; every other name, including "GameTutorial" and
    /// names starting with "Online", builds a race.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "MainUI")
        {
            MainUI();
        }
        else
        {
            Race(scene);
        }
    }

    /// <summary>
    /// Parented without keeping world position, then given its active state before the caller adds
    /// any component; a null parent leaves it at the scene root.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// As Obj but created with a RectTransform for canvas content; Canvas, CanvasCombat and the
    /// gold coin pass a null parent and become roots.
    /// </summary>
    static GameObject Ui(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns the added component rather than the object, so callers reach the object through
    /// gameObject or transform.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Ui(name, parent, active).AddComponent<T>();
    }

    // A panel holding a Text child named "Text".
    static GameObject Notice(string name, Transform parent)
    {
        // The panel starts inactive while its Text child is active, so the text shows as soon as a
        // script activates the panel.
        GameObject go = Ui(name, parent, false);
        Add<Text>("Text", go.transform);
        return go;
    }

    static AudioClip[] Clips(params string[] names)
    {
        // Each clip holds only its name.
        return names.Select(n => new AudioClip { name = n }).ToArray();
    }

    // The objects kept across scenes, made by the first scene that is built.
    static void Kept(bool tongji)
    {
        // GameObject.Find sees active objects only, so each kept object is made once as long as it
        // stays active; later scenes reuse the ones already built.
        if (!GameObject.Find("MenuSounds"))
        {
            GameObject menu = Obj("MenuSounds");
            menu.AddComponent<AudioSource>();
            menu.AddComponent<MenuSound>().audioClip = Clips(Enumerable.Range(0, 12).Select(i => "menu" + i).ToArray());
        }
        if (!GameObject.Find("BG_Audio"))
        {
            Musicjiaoben music = Obj("BG_Audio").AddComponent<Musicjiaoben>();
            music.audios = music.gameObject.AddComponent<AudioSource>();
            AudioClip[] clips = Clips("beijing1", "beijing2");
            // Clips returns them in argument order, so index 0 is beijing1 and index 1 beijing2.
            music.beijing1 = clips[0];
            music.beijing2 = clips[1];
        }
        // Only the menu passes true, so Tongji exists only once the menu has been built.
        if (tongji && !GameObject.Find("Tongji"))
        {
            Obj("Tongji").AddComponent<Tongji>();
        }
    }

    static void MainUI()
    {
        Kept(true);
        Transform canvas = Ui("Canvas", null).transform;
        GameObject lobby = Obj("Launcher");
        // UImain and NetworkLauncher share this object because UImain.NetFeiji reaches
        // NetworkLauncher with GetComponent.
        UImain ui = lobby.AddComponent<UImain>();
        NetworkLauncher net = lobby.AddComponent<NetworkLauncher>();
        ui.uI1main = Ui("UI1Main", canvas);
        // Of the canvas panels only UI1Main starts active; these others stay hidden until a script
        // shows them.
        ui.uI3Network = Ui("UI3Network", canvas, false);
        ui.uI6Airship = Ui("UI6Airship", canvas, false);
        ui.uI8GoldDeficit = Ui("UI8GoldDeficit", canvas, false);
        ui.uI10LoadScene = Ui("UI10LoadScene", canvas, false);
        ui.ui12obj = Ui("UI12Feichuan", canvas, false);
        ui.uIGoumaiShibai = Ui("UIGoumaiShibai", canvas, false);
        // An inactive root object, not under the canvas; NetFeiji activates it and turns on its
        // TouchAndRotate.
        ui.airShip = Obj("AirShip", null, false);
        ui.airShip.AddComponent<TouchAndRotate>();
        ui.jindutiao = Add<Image>("Jindutiao", ui.uI10LoadScene.transform);
        // Stakes of 100 for mode 1 and 500 for mode 2.
        ui.uI3Mode1GambleMoney = 100;
        ui.uI3Mode2GambleMoney = 500;
        ui.goldText = Add<Text>("GoldText", ui.uI1main.transform);
        ui.feijiname = Add<Text>("Feijiname", ui.uI6Airship.transform);

        Transform network = ui.uI3Network.transform;
        net.test = Add<Text>("Test", network);
        // LogText hangs on the canvas itself, so it stays visible when the network panel is
        // hidden.
        net.logText = Add<Text>("LogText", canvas);
        net.UI3NetworkButtonBack = Ui("UI3NetworkButtonBack", network);
        net.LinkServer = Ui("LinkServer", network, false);
        net.LinkServerFeiled = Ui("LinkServerFeiled", network, false);
        net.BrokenLink = Notice("BrokenLink", network);
        net.LinkSuccess = Notice("LinkSuccess", network);
        net.OnlineLU = Ui("OnlineLU", network);
        net.OnlineModes = Ui("OnlineModes", network, false);
        net.ConfirmationLink = Ui("ConfirmationLink", network, false);
        // The name input sits inside ConfirmationLink, which NetFeiji activates.
        net.playerName = Add<InputField>("PlayerName", net.ConfirmationLink.transform);
        net.JoinedRoomFeiled = Ui("JoinedRoomFeiled", network, false);
        net.WaitingList = Ui("WaitingList", network, false);
        Transform waiting = net.WaitingList.transform;
        net.WaitingListBackButton = Ui("WaitingListBackButton", waiting);
        net.geshu = Add<Text>("Geshu", waiting);
        // Five waiting-list slots, Player1 to Player5, all hidden; each has a Text and an image
        // named player1Pos1 with its own Text, that name being the same in every slot.
        net.playersImage = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            net.playersImage[i] = Ui("Player" + (i + 1), waiting, false);
            Add<Text>("Text", net.playersImage[i].transform);
            Add<Text>("Text", Add<Image>("player1Pos1", net.playersImage[i].transform).transform);
        }
        net.beijingmap = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            net.beijingmap[i] = Add<Image>("Beijingmap" + i, waiting).transform;
        }

        InputField nickname = Add<InputField>("InputField", ui.uI1main.transform);
        // Shuruname sits on the input's own object and points at that InputField; its start button
        // begins hidden.
        Shuruname shuru = nickname.gameObject.AddComponent<Shuruname>();
        shuru._inputField = nickname;
        shuru.buttomnstart = Ui("ButtonStart", ui.uI1main.transform, false);

        // The level scroller: five cards 300 px apart, the first centred; all but the first locked.
        UI2TollgateChange tollgate = Ui("UI2Tollgate", canvas, false).AddComponent<UI2TollgateChange>();
        tollgate.m_Scrollbar = Add<Scrollbar>("Scrollbar", tollgate.transform);
        // The ScrollRect lives on the scroller object itself, the Scrollbar on a child.
        tollgate.m_ScrollRect = tollgate.gameObject.AddComponent<ScrollRect>();
        tollgate.yuansu = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            tollgate.yuansu[i] = Add<Button>("Guanka" + i, tollgate.transform).gameObject;
            // Card i sits at x = 400 + 300·i, so the five land at 400, 700, 1000, 1300 and 1600,
            // all at y 240.
            tollgate.yuansu[i].transform.position = new Vector3(400 + 300 * i, 240, 0);
            // Each card gets a lock child, active for i > 0, so card 0 alone starts unlocked.
            Ui("lock", tollgate.yuansu[i].transform, i > 0);
        }
    }

    static GameObject Racer(string name, Vector3 position)
    {
        // A racer is a named root at the given position with a Sphere child.
        GameObject racer = Obj(name);
        racer.transform.position = position;
        Obj("Sphere", racer.transform);
        return racer;
    }

    static PlayerControl Pilot(GameObject racer)
    {
        PlayerControl pc = racer.AddComponent<PlayerControl>();
        // initialPlayerSpeed is 20; jiasudu, 30, is the speed PlayerControl.Update uses while a
        // boost runs.
        pc.initialPlayerSpeed = 20;
        pc.jiasudu = 30;
        return pc;
    }

    static GameObject Missile(string name)
    {
        GameObject missile = Obj(name);
        missile.AddComponent<DaodanDaima>();
        missile.AddComponent<Collider>();
        Obj("daodanDJ", missile.transform);
        // The built missile goes to Host.Prefab, and the caller stores its result, not the built
        // object.
        return Host.Prefab(missile);
    }

    static void Race(string scene)
    {
        // Races keep the menu sounds and music but never create Tongji.
        Kept(false);
        bool online = scene.StartsWith("Online");
        foreach (string section in sections)
        {
            Obj(section);
        }
        // The name must stay gamecontroller: PlayerControl.Awake finds the controller by it.
        Gamecontroller gc = Obj("gamecontroller").AddComponent<Gamecontroller>();
        gc.playerTransform = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            gc.playerTransform[i] = Obj("Spawn" + i, gc.transform).transform;
            // Spawn i is at x = 4i − 8: −8, −4, 0, 4, 8.
            gc.playerTransform[i].position = new Vector3(4 * i - 8, 0, 0);
        }
        gc.misslile = Missile("Misslile");
        gc.superMisslile = Missile("SuperMisslile");

        GameObject canvas = Ui("CanvasCombat", null);
        UICombat u = canvas.AddComponent<UICombat>();
        gc.uICombat = u;
        Transform c = canvas.transform;
        u.uIStart = Ui("UIStart", c);
        u.uIStartGambleGold = Ui("UIStartGambleGold", u.uIStart.transform);
        Transform gamble = u.uIStartGambleGold.transform;
        u.uIStartGold = Add<Text>("UIStartGold", gamble);
        u.GambleGold = Add<Text>("GambleGold", gamble);
        u.GambleGoldbutton1 = Add<Text>("GambleGoldbutton1", gamble);
        u.GambleGoldbutton2 = Add<Text>("GambleGoldbutton2", gamble);
        u.GambleGoldbutton3 = Add<Text>("GambleGoldbutton3", gamble);
        u.jiangli1 = Add<Text>("Jiangli1", gamble);
        u.jiangli2 = Add<Text>("Jiangli2", gamble);
        u.jiangli3 = Add<Text>("Jiangli3", gamble);
        u.uIStartGoldInadequate = Ui("UIStartGoldInadequate", c, false);
        u.uIStartButton = Ui("UIStartButton", u.uIStart.transform);
        u.uIStartCountDown = Ui("UIStartCountDown", u.uIStart.transform, false);
        u.uIStartCountDownImage = Enumerable.Range(0, 4).Select(i => Add<Image>("CountDown" + i, u.uIStartCountDown.transform, false).gameObject).ToArray();
        u.gameTutorialCombat = Ui("GameTutorialCombat", c, false);
        // Eight tutorial steps, with Step0 the only one active.
        u.gameTutorialCombatSteps = Enumerable.Range(0, 8).Select(i => Ui("Step" + i, u.gameTutorialCombat.transform, i == 0)).ToArray();

        u.uICombat = Ui("UICombat", c, false);
        Transform hud = u.uICombat.transform;
        u.jineng = Ui("Jineng", hud).AddComponent<Jinengrang>();
        u.speedText = Add<Text>("SpeedText", hud);
        u.playerScoreText = Add<Text>("PlayerScoreText", hud);
        u.goldText = Add<Text>("GoldText", hud);
        u.goldPos = Ui("GoldPos", hud);
        u.goldPos.transform.position = new Vector3(700, 440, 0);
        // The gold coin is an unparented Image handed to Host.Prefab; its result becomes
        // goldPrefib.
        u.goldPrefib = Host.Prefab(Add<Image>("Jinbi", null).gameObject);
        u.ComboText = Add<Text>("ComboText", hud);
        u.zantingbutn = Ui("ZantingButton", hud);
        u.allImageColorControl = new[] { Add<Image>("ColorImage", hud).gameObject, u.speedText.gameObject };
        u.mingciUI = new Transform[5];
        u.mingciPos = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            u.mingciPos[i] = Ui("MingciPos" + i, hud).transform;
            // Row i's slot is at (60, 400 − 50i): y 400, 350, 300, 250, 200.
            u.mingciPos[i].position = new Vector3(60, 400 - 50 * i, 0);
            u.mingciUI[i] = Ui("Mingci" + i, hud).transform;
            Add<Text>("Text", u.mingciUI[i]);
            Add<Image>("Image", u.mingciUI[i], false);
        }
        // Starts empty; PlayerControl's missile methods look their racer up here and fire only
        // when it is listed after index 0.
        u.wanjia = new List<Transform>();

        u.uIPause = Ui("UIPause", c, false);
        u.uIPauseSilenceButton = Add<Button>("SilenceButton", u.uIPause.transform);
        // The button's image is the Image added to its own object; the two sprites carry only
        // names.
        u.uIPauseSilenceButton.image = u.uIPauseSilenceButton.gameObject.AddComponent<Image>();
        u.uIPauseSilenceButtonOn = new Sprite { name = "SoundOn" };
        u.uIPauseSilenceButtonOff = new Sprite { name = "SoundOff" };
        u.uIFinish = Ui("UIFinish", c, false);
        Transform finish = u.uIFinish.transform;
        u.uIFinishgold = Add<Text>("UIFinishgold", finish);
        u.uIFinishgoldJL = Add<Text>("UIFinishgoldJL", finish);
        u.uIFinishgrade = Add<Text>("UIFinishgrade", finish);
        u.TextFinsh = Add<Text>("TextFinsh", finish);
        u.mingcitex = Add<Text>("Mingcitex", finish);
        u.wanchengBtn = Ui("WanchengBtn", finish, false);
        Ui("Xingxing", finish).AddComponent<Xuanzhuandaima>().speed = 90;
        Obj("xunzhang");
        u.Netzanting = Ui("Netzanting", c, false);
        // The online pause UI starts shown in Online scenes and hidden in others.
        u.netzantingUI = Ui("NetzantingUI", c, online);
        u.uI10LoadScene = Ui("UI10LoadScene", c, false);
        u.jindutiaoima = Add<Image>("Jindutiao", u.uI10LoadScene.transform);
        u.texiaodaoshu = Obj("Texiaodaoshu", null, false).transform;

        // Online, slots past the room's player count stay null.
        Transform[] racers = new Transform[5];
        if (online)
        {
            // One racer for each player in the room, in actor order, owned by that player.
            GameObject follower = Obj("Gensui");
            // The follower carries a disabled Mingcishezhi; each online racer's Mingcishezhi gets
            // it as beiyongplauer.
            follower.AddComponent<Gnesuifeiji>();
            follower.AddComponent<Mingcishezhi>().enabled = false;
            // The return of Host.Prefab is dropped, so racers refer to the follower object made
            // here.
            Host.Prefab(follower);
            // Sorted by actor ID, which Room.Add hands out in increasing order, so player i takes
            // spawn i in join order.
            PhotonPlayer[] players = PhotonNetwork.playerList.OrderBy(p => p.ID).ToArray();
            for (int i = 0; i < players.Length; i++)
            {
                GameObject racer = Racer("Player" + players[i].ID, gc.playerTransform[i].position);
                PhotonView view = racer.AddComponent<PhotonView>();
                // PlayerControl.Awake disables itself while connected on a racer whose view is not
                // this client's.
                view.owner = players[i];
                // View IDs are actor ID times 1000 plus 1: actor 2 gets 2001.
                view.viewID = players[i].ID * 1000 + 1;
                PlayerNetworkManager pnm = racer.AddComponent<PlayerNetworkManager>();
                pnm.mainCamera = Obj("Main Camera", racer.transform);
                pnm.mainCamera.AddComponent<Camera>();
                pnm.cube = Obj("cube", racer.transform);
                pnm.playerControl = Pilot(racer);
                racer.AddComponent<ParticleNetwork>();
                racer.AddComponent<Mingcishezhi>().beiyongplauer = follower;
                racers[i] = racer.transform;
            }
        }
        else
        {
            // The player takes the middle spawn, index 2 at x = 0, on layer 8.
            GameObject player = Racer("Player", gc.playerTransform[2].position);
            player.layer = 8;
            Pilot(player);
            player.AddComponent<Mingcishezhi>();
            racers[0] = player.transform;
            // AI i takes spawn others[i − 1]: AI1 spawn 0, AI2 spawn 1, AI3 spawn 3, AI4 spawn 4.
            int[] others = { 0, 1, 3, 4 };
            for (int i = 1; i < 5; i++)
            {
                GameObject ai = Racer("AI" + i, gc.playerTransform[others[i - 1]].position);
                // Speeds rise by 2 from 18 for AI1 to 24 for AI4.
                ai.AddComponent<AI>().speed = 16 + 2 * i;
                ai.AddComponent<Mingcishezhi>();
                racers[i] = ai.transform;
            }
        }
        // aiplayer holds every racer; offline the player's own is at index 0.
        u.aiplayer = racers;

        GameObject cam = Obj("Camera");
        cam.transform.position = new Vector3(0, 5, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<PlayerBeijingcaollser>();
        cam.AddComponent<Xiangjigensui>();

        // The tutorial adds GameTutorialUI to the combat canvas and points it at the same panels,
        // gold objects and countdown that UICombat uses.
        if (scene == "GameTutorial")
        {
            GameTutorialUI tutorial = canvas.AddComponent<GameTutorialUI>();
            tutorial.gameTutorialCombat = u.gameTutorialCombat;
            tutorial.steps = u.gameTutorialCombatSteps;
            tutorial.uIStart = u.uIStart;
            tutorial.uIStartGameButton = u.uIStartButton;
            tutorial.uIStartCountDown = u.uIStartCountDown;
            tutorial.uIStartCountDownImage = u.uIStartCountDownImage;
            tutorial.uICombat = u.uICombat;
            tutorial.goldText = u.goldText;
            tutorial.goldPos = u.goldPos;
            tutorial.goldPrefib = u.goldPrefib;
        }
    }
}
