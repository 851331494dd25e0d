using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
    const string W = "255,255,255,255", B = "0,0,0,255";

    static UICombat U => Find<UICombat>("CanvasCombat");
    static PlayerControl P => Find<PlayerControl>("Player");
    static Gamecontroller G => Find<Gamecontroller>("gamecontroller");
    /// <summary>
    /// Online the local racer is Player1, offline it is Player.
    /// </summary>
    static Transform Me => T(PhotonNetwork.connected ? "Player1" : "Player");
    static Transform T(string name) => GameObject.Find(name).transform;
    static string Rgba(Color32 c) => c.r + "," + c.g + "," + c.b + "," + c.a;
    static int[] Stakes => new[] { U.GambleGoldMoney1, U.GambleGoldMoney2, U.GambleGoldMoney3 };
    static string Clip(string go) => Find<AudioSource>(go).clip.name;

    static void Race(string scene = "Space")
    {
        PlayerPrefs.SetInt("GameTutorial", 1);
        Load(scene);
        Run(0.1f);
    }

    static void Go()
    {
        Race();
        U.Startgame();
        // 5.1 s lets the countdown end, so racers are moving when the test body starts.
        Run(5.1f);
    }

    // Lobby: connect, create a room, four join; the local racer is Player1.
    static void Online(int mode = 1)
    {
        PlayerPrefs.SetInt("GameTutorial", 1);
        Load("MainUI");
        Run(0.1f);
        NetworkLauncher.instence.ButtonOnlineModes(mode);
        Run(1f);
        NetworkLauncher.instence.ButtomConfirmation();
        Run(0.2f);
        // Four guests b, c, d and e join the host, making five racers, Player1 to Player5.
        foreach (char c in "bcde") PhotonServer.Join(c.ToString());
        Run(3.5f);
    }

    // Stops the racers, the local one at the given rank.
    static void Place(int rank)
    {
        U.UICombatPauseButton();
        float z = 0;
        // The racers are paused first so the new positions hold. The others land at z 10, 20, 30
        // and 40, since z grows before each use, and the local racer at 45 - 10 * rank. Rank 0
        // gives 45, ahead of all; rank 4 gives 5, last.
        foreach (Transform t in U.aiplayer) t.position = new Vector3(t.position.x, 0, t == Me ? 45 - 10 * rank : z += 10);
        Host.Frame();
    }

    [Theory]
    [InlineData(false, "100")]
    [InlineData(true, "")]
    public void LevelLoadsWithStakeTiers(bool online, string preselected)
    {
        if (online) Online(); else Race();
        Assert.Empty(Host.exceptions);
        // Default tiers are 100, 300 and 500. Offline preselects the lowest, online preselects
        // none.
        Assert.Equal(new[] { 100, 300, 500 }, Stakes);
        Assert.Equal("500", U.GambleGoldbutton3.text);
        Assert.Equal(preselected, U.GambleGold.text);
    }

    [Fact]
    public void LevelPlacesEveryElement()
    {
        PlayerPrefs.SetInt("LevelNum", 99);
        PlayerPrefs.SetInt("guamlashu", 2);
        Race();
        string[] names = { "T", "C", "R", "P", "Q" };
        for (int i = 0; i < 5; i++)
        {
            Transform t = T(Scenes.sections[i]).Find(names[i]);
            Assert.Equal(new Vector3(1, 2, 3), t.position);
            Assert.True(Vector3.Distance(new Vector3(10, 20, 30), t.eulerAngles) < 0.01f);
            Assert.Equal(new Vector3(2, 3, 4), t.localScale);
        }
        Assert.Equal("M(Clone)", T("T").GetComponent<Renderer>().sharedMaterial.name);
        // This level's data sets its own tiers, 180, 500 and 900, and preselects the first.
        Assert.Equal(new[] { 180, 500, 900 }, Stakes);
        Assert.Equal("180", U.GambleGold.text);
    }

    // Tutorial not done: level 0; done: missing level 98 throws before the stakes.
    [Theory]
    [InlineData(0, 100)]
    [InlineData(1, 0)]
    public void LevelChosenByTutorialState(int tutorial, int stake)
    {
        PlayerPrefs.SetInt("GameTutorial", tutorial);
        PlayerPrefs.SetInt("LevelNum", 98);
        Load("Space");
        // A stake of 0 means the load threw before any tier was set.
        Assert.Equal(stake, U.GambleGoldMoney1);
        Assert.Equal(stake == 0, Host.exceptions.Any());
    }

    [Fact]
    public void StakeTiersAndRewardPreview()
    {
        Race();
        for (int i = 3; i > 0; i--)
        {
            U.UIStartGambleGoldButton(i);
            // Tier i shows i * 200 - 100: 3 gives 500, 2 gives 300, 1 gives 100. Going down ends
            // on the 100 stake that the preview below is based on.
            Assert.Equal((i * 200 - 100).ToString(), U.GambleGold.text);
        }
        Assert.Equal("First: 300 Second: 200 Third: 100", U.jiangli1.text + " " + U.jiangli2.text + " " + U.jiangli3.text);
    }

    [Theory]
    [InlineData(499, true)]
    [InlineData(500, false)]
    public void StakeRefusedBelowStake(int gold, bool refused)
    {
        // 499 is one short of the 500 tier, so it is refused and the preselected 100 stays;
        // exactly 500 is accepted.
        PlayerPrefs.SetInt("_gold", gold);
        Race();
        U.UIStartGambleGoldButton(3);
        Assert.Equal(refused, U.uIStartGoldInadequate.activeSelf);
        Assert.Equal(refused ? "100" : "500", U.GambleGold.text);
        U.UIStartGambleInadequateBack();
        Assert.False(U.uIStartGoldInadequate.activeSelf);
    }

    [Fact]
    public void CountdownThenRace()
    {
        Race();
        GameObject[] img = U.uIStartCountDownImage;
        U.Startgame();
        // After 0.5 s, each following second shows one count image already shrunk below 0.1. The
        // first three play menu4, the last menu5, and the player stays at z 0 throughout.
        Run(0.5f);
        for (int i = 0; i < 4; i++)
        {
            Run(1f);
            Assert.True(img[i].activeSelf && img[i].transform.localScale.x < 0.1f);
            Assert.Equal(i < 3 ? "menu4" : "menu5", Clip("MenuSounds"));
            Assert.Equal(0f, P.transform.position.z);
        }
        // One more second hides and zero-scales every image, opens the combat UI and starts
        // beijing2.
        Run(1f);
        Assert.All(img, g => Assert.True(!g.activeSelf && g.transform.localScale == Vector3.zero));
        Assert.True(U.uICombat.activeSelf && !U.uIStart.activeSelf && Find<AudioSource>("BG_Audio").isPlaying);
        Assert.Equal("beijing2", Clip("BG_Audio"));
        Assert.True(P.transform.position.z > 5 && T("AI1").position.z > 5);
    }

    [Fact]
    public void TutorialNotDoneStartsByItself()
    {
        Load("Space");
        // With the tutorial not done, the countdown starts by itself between 1.9 s and 2.1 s and
        // skips the betting panel. After it, the tutorial panel is up and player control stays
        // off.
        Run(1.9f);
        Assert.False(U.uIStartCountDown.activeSelf || U.uIStartGambleGold.activeSelf);
        Run(0.2f);
        Assert.True(U.uIStartCountDown.activeSelf);
        Run(5f);
        Assert.True(U.gameTutorialCombat.activeSelf && U.uICombat.activeSelf);
        Assert.False(P.enabled);
    }

    [Fact]
    public void OnlineStartHasNoBetting()
    {
        Online();
        // Online, the pause, start and betting controls all stay hidden.
        Assert.False(U.zantingbutn.activeSelf || U.uIStartButton.activeSelf || U.uIStartGambleGold.activeSelf);
        U.NetstartGame();
        Run(6.5f);
        Assert.True(U.uICombat.activeSelf && Me.GetComponent<PlayerControl>().enabled);
        // The local racer runs PlayerControl, while its ParticleNetwork stays off.
        Assert.False(Me.GetComponent<ParticleNetwork>().enabled);
    }

    [Fact]
    public void HudShowsSpeedScoreAndRanks()
    {
        PlayerPrefs.SetInt("GameTutorial", 1);
        PlayerPrefs.SetString("NickName", "Me");
        Load("Space");
        // Starting at z 5 is why the expected score subtracts 5. Score is whole units travelled
        // plus the 7 points added.
        P.transform.position = new Vector3(0, 0, 5);
        Run(0.1f);
        U.Startgame();
        Run(8f);
        Assert.Matches(@"^600\.\d\dKM/H$", U.speedText.text);
        U.UICombatPauseButton();
        U.PlayZongFenshu(7);
        Host.Frame();
        Assert.Equal("Score: " + ((int)P.transform.position.z - 5 + 7), U.playerScoreText.text);
        // The rank order here follows the starting z positions after 8 s of racing.
        Assert.Equal("AI4 AI3 Player AI2 AI1", string.Join(" ", U.wanjia.Select(t => t.name)));
        foreach (Transform r in U.wanjia)
        {
            Mingcishezhi m = r.GetComponent<Mingcishezhi>();
            // Each badge, found by playerID, sits on the slot for its index in wanjia. Only the
            // local racer's badge shows its Image.
            Assert.Equal(U.mingciPos[U.wanjia.IndexOf(r)].position, U.mingciUI[m.playerID].position);
            Assert.Equal(m.playerName, U.mingciUI[m.playerID].Find("Text").GetComponent<Text>().text);
            Assert.Equal(r == P.transform, U.mingciUI[m.playerID].Find("Image").gameObject.activeSelf);
        }
        Assert.Equal("Me", P.GetComponent<Mingcishezhi>().playerName);
        // A boost past everyone: the badge glides up from slot 2 to slot 0.
        Transform badge = U.mingciUI[P.GetComponent<Mingcishezhi>().playerID];
        P.transform.position += new Vector3(0, 0, 1000);
        Run(0.1f);
        // 0.1 s after the jump the badge is still between slots. By 0.4 s it has reached slot 0.
        Assert.InRange(badge.position.y, 310f, 390f);
        Run(0.3f);
        Assert.Equal(U.mingciPos[0].position, badge.position);
    }

    [Theory]
    [InlineData("", "Pitiless,Memorial,Special,Garbage", "Score: ")]
    [InlineData("ZH", "小旋风阿蛮,星际穿越者,真话冒险,醉生梦死", "得分：")]
    public void AiNamesAndScoreByLanguage(string lang, string ai1, string score)
    {
        PlayerPrefs.SetString("YUYANNAGE", lang);
        Race();
        Assert.Contains(Find<Mingcishezhi>("AI1").playerName, ai1.Split(','));
        Assert.Equal(score + "0", U.playerScoreText.text);
    }

    [Fact]
    public void CoinFliesToCounterAndComboFades()
    {
        Go();
        // The coin is parented under the combat UI and is only credited on arrival: gold is 0 at
        // 0.3 s and 1 at 0.6 s. One coin scores 3.
        U.zengjiajinbi();
        Run(0.3f);
        Transform coin = T("Jinbi(Clone)");
        Assert.Same(U.uICombat.transform, coin.parent);
        Assert.InRange(coin.position.x, 500f, 699f);
        Assert.Equal(0, U.gold);
        Run(0.3f);
        Assert.Null(GameObject.Find("Jinbi(Clone)"));
        Assert.Equal("1", U.goldText.text);
        Assert.Equal(3, U.playerScore);
        Run(2.5f);
        // A second coin 3.1 s after the first still counts as combo 2. The count drops to 0
        // between 5.3 s and 5.7 s after that hit.
        U.zengjiajinbi();
        Assert.Equal("X 2", U.ComboText.text);
        Run(5.3f);
        Assert.Equal(2, U.lianjicishu);
        Run(0.4f);
        Assert.Equal(0, U.lianjicishu);
    }

    [Theory]
    [InlineData(9, 27)]
    [InlineData(10, 60)]
    [InlineData(30, 270)]
    public void ComboMultipliesPoints(int hits, int score)
    {
        Go();
        for (int i = 0; i < hits; i++) U.zengjiajinbi();
        Run(0.6f);
        Assert.Equal(hits, U.gold);
        Assert.Equal(score, U.playerScore);
    }

    [Theory]
    [InlineData(1, 1f)]
    [InlineData(-1, -1f)]
    [InlineData(2, 0f)]
    public void SteeringMovesPlayerSideways(int move, float x)
    {
        Go();
        // A second call replaces the steering value rather than adding to it, and 2 centres it to
        // 0. After 1 s, x equals that value.
        G.ZuoYouMove(1);
        G.ZuoYouMove(move);
        Run(1f);
        Assert.Equal(x, G.Movevilue);
        Assert.Equal(x, P.transform.position.x, 2);
    }

    [Fact]
    public void SlowDownForTwoSeconds()
    {
        Go();
        // SlowDown shows 300 KM/H for about two seconds, then playerspeed is back at 20.
        U.SlowDown();
        Run(1.9f);
        Assert.Matches(@"^300\.", U.speedText.text);
        Run(0.2f);
        Assert.Equal(20f, P.playerspeed);
    }

    [Theory]
    [InlineData(0, 20f)]
    [InlineData(1, 10f)]
    [InlineData(2, 10f)]
    public void SlowButtonRestoresUnlessShieldOrBoost(int item, float after)
    {
        Go();
        // Pressing the slow button cancels the boost and drops speed to 10. Releasing it restores
        // 20 only when no shield or new boost is active.
        P.Danqijiasu();
        U.SlowDownButtonDown();
        Assert.False(P.iskaishijiasu);
        Assert.Equal(10f, P.playerspeed);
        if (item == 1) P.ShieldOpen();
        if (item == 2) P.Danqijiasu();
        U.SlowDownButtonUp();
        Assert.Equal(after, P.playerspeed);
    }

    [Fact]
    public void BoostAndShieldEndByThemselves()
    {
        Go();
        // With both boost and shield active, the slow button keeps 900 KM/H and speed 20. The
        // boost ends within about 3 s and the shield within about 5 s.
        P.Danqijiasu();
        P.ShieldOpen();
        U.SlowDownButtonDown();
        Run(0.1f);
        Assert.Matches(@"^900\.", U.speedText.text);
        Assert.Equal(20f, P.playerspeed);
        Run(3f);
        Assert.Matches(@"^600\.", U.speedText.text);
        Assert.True(P.DaojuTrue);
        Run(2f);
        Assert.False(P.DaojuTrue);
        P.Danqijiasu();
        // ColseSpeed clears both boost flags at once.
        P.ColseSpeed();
        Assert.False(P.iskaishijiasu || P.SpeedUpFlage);
    }

    [Theory]
    [InlineData(0, "Misslile(Clone)")]
    [InlineData(1, "SuperMisslile(Clone)")]
    [InlineData(2, "Misslile(Clone)")]
    public void MissileHomesOntoItsTarget(int kind, string missile)
    {
        Go();
        Run(1f);
        int i = U.wanjia.IndexOf(P.transform);
        // Kind 0 targets the racer just ahead, at index i - 1. Kinds 1 and 2 target the leader at
        // index 0.
        Transform target = U.wanjia[kind == 0 ? i - 1 : 0];
        if (kind == 0) P.DaQianFrist();
        if (kind == 1) P.DaFrist();
        if (kind == 2) G.MisslileFire(T("AI1").gameObject, target);
        U.UICombatPauseButton();
        // Pausing freezes the target so the missile must reach the offset Sphere, not the racer's
        // origin. On arrival, daodanDJ is hidden.
        target.Find("Sphere").localPosition = Vector3.up / 5;
        Run(1.5f);
        DaodanDaima d = Object.FindObjectsOfType<DaodanDaima>().Single();
        Assert.Equal(missile, d.name);
        Assert.Same(target, d.target);
        Assert.Equal(target.Find("Sphere").position, d.transform.position);
        Assert.False(d.transform.Find("daodanDJ").gameObject.activeSelf);
    }

    [Fact]
    public void LeaderFiresNothing()
    {
        Go();
        // 100 units ahead makes the player the leader, with no one left to target.
        P.transform.position += new Vector3(0, 0, 100);
        Host.Frame();
        P.DaQianFrist();
        P.DaFrist();
        Run(0.1f);
        Assert.Empty(Object.FindObjectsOfType<DaodanDaima>());
    }

    [Fact]
    public void PauseStopsAndContinueRestartsRacers()
    {
        Go();
        U.UICombatPauseButton();
        Assert.True(U.uIPause.activeSelf);
        Assert.False(U.uICombat.activeSelf || P.enabled || Find<AI>("AI4").enabled);
        // Paused racers hold still. After continuing, 0.5 s moves the player 10 (20 per second)
        // and AI4 12.
        float z = P.transform.position.z, ai = T("AI4").position.z;
        Run(1f);
        Assert.Equal(z, P.transform.position.z);
        Assert.Equal(ai, T("AI4").position.z);
        U.UIPauseContinueButton();
        Run(0.5f);
        Assert.True(U.uICombat.activeSelf && !U.uIPause.activeSelf);
        Assert.Equal(z + 10, P.transform.position.z, 2);
        Assert.Equal(ai + 12, T("AI4").position.z, 2);
    }

    // A finish reset keeps what GambleEnd saved once: 1000 + 300.
    [Theory]
    [InlineData(false, 1000)]
    [InlineData(true, 1300)]
    public void ResetButtonsReloadTheRace(bool finish, int gold)
    {
        PlayerPrefs.SetInt("_gold", 1000);
        Go();
        UICombat old = U;
        if (finish)
        {
            Place(0);
            // Both the old UICombat being replaced and z returning to 0 show that the scene
            // reloaded.
            G.Gameover();
            U.UIFinishResetButton();
        }
        else U.UIPauseResetButton();
        Host.Frame();
        Assert.NotSame(old, U);
        Assert.Equal(0f, P.transform.position.z);
        Assert.Equal(gold, PlayerPrefs.GetInt("_gold"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void BackButtonsLoadMainUI(int mode)
    {
        if (mode == 2) Online(); else Go();
        if (mode == 0) U.UIPauseBackMainUIButton(); else U.UIFinishContinueButton();
        Assert.True(U.uI10LoadScene.activeSelf);
        // Both back buttons disconnect from Photon and show the loading panel before the scene
        // changes.
        Assert.False(PhotonNetwork.connected);
        Run(0.1f);
        Assert.Equal("MainUI", SceneManager.GetActiveScene().name);
        Assert.Equal("beijing1", Clip("BG_Audio"));
        Assert.True(Find<AudioSource>("BG_Audio").isPlaying);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void OnlinePauseButtonsHideNetPanels(int button)
    {
        Online();
        Assert.True(U.netzantingUI.activeSelf);
        new System.Action[] { U.UInetCombatPauseButton, U.JixuNetGameUI, U.NetstartGame }[button]();
        Assert.False(U.Netzanting.activeSelf || U.netzantingUI.activeSelf);
    }

    [Theory]
    [InlineData(1f)]
    [InlineData(0f)]
    public void SilenceButtonFlipsSound(float volume)
    {
        Race();
        AudioListener.volume = volume;
        for (int i = 0; i < 3; i++)
        {
            U.UIPauseSilenceButton();
            // The button toggles sound. Starting from volume 1, even presses mute; starting from
            // 0, odd presses mute. The state goes to soundOff and the button sprite.
            bool off = i % 2 == 0 == (volume == 1f);
            Assert.Equal(off ? 0f : 1f, AudioListener.volume);
            Assert.Equal(off ? 0 : 1, PlayerPrefs.GetInt("soundOff"));
            Assert.Equal(off ? "SoundOff" : "SoundOn", U.uIPauseSilenceButton.image.sprite.name);
        }
    }

    // mode 0 offline (stake 100), OnlineMode 1 (100), 2 (500).
    [Theory]
    [InlineData(0, 0, "", 300, "First")]
    [InlineData(0, 1, "ZH", 200, "第2名")]
    [InlineData(0, 2, "", 100, "Third")]
    [InlineData(0, 3, "", 0, "Fourth")]
    [InlineData(0, 4, "", 0, "Fifth")]
    [InlineData(1, 1, "", 200, "Second")]
    [InlineData(1, 3, "", 0, "Fourth")]
    [InlineData(2, 0, "ZH", 1500, "第1名")]
    [InlineData(2, 3, "", 500, "Fourth")]
    public void WinPaysStakeByRankAndMode(int mode, int rank, string lang, int paid, string place)
    {
        PlayerPrefs.SetString("YUYANNAGE", lang);
        PlayerPrefs.SetInt("_gold", 1000);
        if (mode == 0) Go();
        else
        {
            Online(mode);
            U.Startgame();
        }
        Place(rank);
        G.Gameover();
        // Calling Gameover twice must still pay only once.
        G.Gameover();
        Assert.Equal(1000 + paid, PlayerPrefs.GetInt("_gold"));
        Assert.Equal(place, U.mingcitex.text);
        Assert.Equal(lang == "" ? "Succeed" : "胜利", U.TextFinsh.text);
    }

    [Fact]
    public void FinishPanelCountsUp()
    {
        PlayerPrefs.SetInt("_gold", 1000);
        Go();
        U.zengjiajinbi();
        U.zengjiajinbi();
        Run(0.6f);
        Place(0);
        G.Gameover();
        // 1000 + 300 for first place at the 100 stake + 2 coins = 1302.
        Assert.Equal(1302, PlayerPrefs.GetInt("_gold"));
        Run(1f);
        Assert.True(U.uIFinish.activeSelf);
        Assert.False(U.uICombat.activeSelf || U.wanchengBtn.activeSelf);
        Run(1.2f);
        Assert.InRange(int.Parse(U.uIFinishgrade.text), 30, 50);
        Run(2f);
        // The grade counts up to 51 over about 4 s. Only then does the finish button appear.
        Assert.Equal("51 2 300", U.uIFinishgrade.text + " " + U.uIFinishgold.text + " " + U.uIFinishgoldJL.text);
        Assert.True(U.wanchengBtn.activeSelf);
    }

    [Fact]
    public void DeathPaysNoStakeAndShowsOneAd()
    {
        PlayerPrefs.SetInt("_gold", 1000);
        Go();
        U.zengjiajinbi();
        Run(0.6f);
        G.GameDeath();
        // Death credits only the 1 coin, pays no stake and shows exactly one interstitial. The
        // finish panel opens between 1.9 s and 5.9 s.
        Assert.Equal(1001, PlayerPrefs.GetInt("_gold"));
        Assert.Equal("Defeated", U.TextFinsh.text);
        Assert.Single(AndroidDevice.interstitials);
        Run(1.9f);
        Assert.False(U.uIFinish.activeSelf);
        Run(4f);
        Assert.True(U.uIFinish.activeSelf && U.wanchengBtn.activeSelf);
        Assert.Equal("1 0", U.uIFinishgold.text + " " + U.uIFinishgoldJL.text);
    }

    [Fact]
    public void TutorialStepsSwitchPanels()
    {
        Load("Space");
        Run(7.5f);
        GameObject[] s = U.gameTutorialCombatSteps;
        Assert.True(s[0].activeSelf);
        for (int i = 0; i < 14; i++)
        {
            U.ButtonGameTutorialContinue();
            // Presses 0 and 1 show steps 1 and 2. Odd presses below 12 show (i + 3) / 2, for
            // example i = 7 gives step 5. Every other press hides all steps.
            int shown = i < 2 ? i + 1 : i % 2 == 1 && i < 12 ? (i + 3) / 2 : -1;
            for (int j = 0; j < 8; j++) Assert.Equal(j == shown, s[j].activeSelf);
            // Racers come on after the second press. jiaochengjindu counts presses up to a cap of
            // 13.
            Assert.Equal(i > 1, P.enabled && Find<AI>("AI1").enabled);
            Assert.Equal(i < 13 ? i + 1 : 13, PlayerPrefs.GetInt("jiaochengjindu"));
        }
    }

    [Fact]
    public void TutorialSceneCountsDownThenFights()
    {
        Race("GameTutorial");
        Assert.False(Find<AI>("AI1").enabled);
        Find<GameTutorialUI>("CanvasCombat").Startgame();
        Assert.False(U.uIStartButton.activeSelf);
        Assert.Equal("menu2", Clip("MenuSounds"));
        GameObject[] img = U.uIStartCountDownImage;
        for (int i = 0; i < 4; i++)
        {
            Run(0.5f);
            // Here each count image is scaled up past 1 at mid-second, unlike the shrinking images
            // in the normal race.
            Assert.True(img[i].activeSelf && img[i].transform.localScale.x > 1f);
            Run(0.5f);
        }
        Run(0.1f);
        Assert.All(img, g => Assert.True(!g.activeSelf && g.transform.localScale == Vector3.zero));
        Assert.True(U.uICombat.activeSelf && U.gameTutorialCombat.activeSelf && !U.uIStart.activeSelf);
    }

    // Online scenes built offline: only the names matter.
    [Theory]
    [InlineData("Space", 1, "40,0,90,255", "250,176,60,150")]
    [InlineData("GameTutorial", 1, "40,0,90,255", W)]
    [InlineData("Online", 1, "40,0,90,255", B)]
    [InlineData("haungtu", 2, "238,158,102,255", W)]
    [InlineData("bingchuan", 2, "185,212,227,255", W)]
    [InlineData("Online2", 2, "185,212,227,255", B)]
    [InlineData("bingshan", 2, "185,212,227,255", W)]
    [InlineData("shamo", 2, "219,198,108,255", W)]
    [InlineData("shidi", 2, "180,233,209,255", W)]
    [InlineData("Online3", 2, "180,233,209,255", B)]
    [InlineData("city", 1, "0,0,0,0", B)]
    public void SceneLooks(string scene, int flags, string sky, string ui)
    {
        Load(scene);
        // Blackening first proves that SetUIColor wrote the expected colour. Clear flag 1 is
        // Skybox and 2 is SolidColor.
        foreach (GameObject g in U.allImageColorControl) g.GetComponent<Graphic>().color = Color.black;
        U.SetUIColor();
        Camera cam = Find<Camera>("Camera");
        Assert.Equal((CameraClearFlags)flags, cam.clearFlags);
        Assert.Equal(sky, Rgba(cam.backgroundColor));
        Assert.All(U.allImageColorControl, g => Assert.Equal(ui, Rgba(g.GetComponent<Graphic>().color)));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void CameraFollowsLocalRacer(bool online)
    {
        if (online) Online(); else Go();
        Run(0.5f);
        Transform cam = T("Camera");
        Assert.Same(Me, Find<Xiangjigensui>("Camera").plc);
        Assert.Same(Me, Object.FindObjectsOfType<PlayerControl>().Single(p => p.enabled).transform);
        // The camera's forward axis points straight at the local racer.
        Assert.True(Vector3.Distance(cam.rotation * Vector3.forward, (Me.position - cam.position).normalized) < 0.001f);
    }

    [Fact]
    public void OnlineRacersSpawnWithOwnCameraAndSync()
    {
        Online();
        Assert.Equal(G.playerTransform[0].position.x, Me.position.x);
        // Held on their spawn slots until the go.
        for (int i = 1; i <= 5; i++) Assert.Equal(0f, T("Player" + i).position.z);
        for (int i = 1; i <= 5; i++) Assert.Equal(i == 1, T("Player" + i).Find("Main Camera").gameObject.activeSelf);
        PlayerNetworkManager a = Me.GetComponent<PlayerNetworkManager>(), b = Find<PlayerNetworkManager>("Player2");
        Assert.True(a.isReady);
        b.isReady = false;
        // One racer's serialized stream, read by another, carries isReady across.
        PhotonStream w = new PhotonStream(true, null);
        a.OnPhotonSerializeView(w, new PhotonMessageInfo());
        b.OnPhotonSerializeView(new PhotonStream(false, w.ToArray()), new PhotonMessageInfo());
        Assert.True(b.isReady);
        Me.GetComponent<PhotonView>().RPC("SpeedUp", PhotonTargets.All);
        Assert.True(Me.GetComponent<PlayerControl>().iskaishijiasu);
    }

    [Fact]
    public void FollowerTakesOverADestroyedRacer()
    {
        Online();
        U.Startgame();
        Run(0.5f);
        Transform p3 = T("Player3");
        // There is one follower per racer, each mirroring its racer's position and rank.
        Gnesuifeiji g = Object.FindObjectsOfType<Gnesuifeiji>().Single(x => x.zhegefeiji == p3);
        Assert.Equal(5, Object.FindObjectsOfType<Gnesuifeiji>().Length);
        Assert.Equal(p3.position, g.transform.position);
        Assert.Equal(p3.GetComponent<Mingcishezhi>().mingci, g.mingci);
        Object.Destroy(p3.gameObject);
        Run(0.1f);
        // Once Player3 is destroyed, its follower replaces it exactly once in both lists, is
        // marked dead, and keeps "c", the second guest's name.
        Assert.Equal(1, U.aiplayer.Count(t => t == g.transform));
        Assert.Equal(1, U.wanjia.Count(t => t == g.transform));
        Mingcishezhi m = g.GetComponent<Mingcishezhi>();
        Assert.True(m.enabled && m.isdead && !g.enabled);
        Assert.Equal("c", m.playerName);
    }
}
