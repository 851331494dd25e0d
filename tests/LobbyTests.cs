/*
 * Drives the MainUI lobby through the NetworkLauncher and UImain singletons, with PhotonServer
 * standing in for other players who list rooms, join, leave or drop. Lobby, Connect and Enter
 * build on one another: load the menu, pick a region and stake mode and wait out the connecting
 * notice, then confirm a name and wait until the room exists. Tests then check panels, player
 * properties, room properties, slot text, scene loading, status text, gold rules and the tollgate
 * card scroller. Time passes only through Frame and Run, so every timing below is in simulated
 * seconds.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LobbyTests : GameTest
{
    static NetworkLauncher Net { get { return NetworkLauncher.instence; } }
    static UImain Ui { get { return UImain.instece; } }

    static string Txt(GameObject go) { return go.transform.Find("Text").GetComponent<Text>().text; }

    /// <summary>
    /// Maps Unity's 0–360 angle to ±180, so a turn of -10 degrees reads as -10 rather than 350.
    /// </summary>
    static float Yaw(Transform t) { float y = t.eulerAngles.y; return y > 180 ? y - 360 : y; }

    static void Lobby()
    {
        Load("MainUI");
        Host.Frame();
    }

    static void Connect()
    {
        Lobby();
        Ui.uI1main.SetActive(false);
        Ui.uI3Network.SetActive(true);
        Net.Xianluxianze(2);
        Net.ButtonOnlineModes(1);
        // The connecting notice gives way to the airship page 0.5 s after the mode is picked, so
        // 0.6 s is past that point.
        Run(0.6f);
    }

    static void Enter()
    {
        Connect();
        Net.playerName.text = "Ace";
        Net.ButtomConfirmation();
        // Room creation happens within this 0.1 s. The tests that follow rely on
        // PhotonNetwork.room already being set.
        Run(0.1f);
    }

    [Fact]
    public void SavedNicknameFillsFieldAndTypingShowsStart()
    {
        PlayerPrefs.SetString("NickName", "Ace");
        Load("MainUI");
        InputField field = Find<InputField>("InputField");
        Assert.Equal("Ace", field.text);
        Assert.Equal("Ace", Ui.feijiname.text);
        GameObject start = field.GetComponent<Shuruname>().buttomnstart;
        // A frame runs before the text changes, so the change comes after the field's start-up.
        Run(0.02f);
        field.text = "Bob";
        Run(0.02f);
        Assert.True(start.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Firstdenglu"));
        // Typing shows the start button and sets Firstdenglu, but the ship label changes only
        // through SetPlayerName, which also saves NickName.
        Assert.Equal("Ace", Ui.feijiname.text);
        field.GetComponent<Shuruname>().SetPlayerName("Bob");
        Run(0.02f);
        Assert.Equal("Bob", PlayerPrefs.GetString("NickName"));
        Assert.Equal("Bob", Ui.feijiname.text);
    }

    [Fact]
    public void NoSavedNicknameOrOtherObjectKeepsStartHidden()
    {
        Load("MainUI");
        InputField field = Find<InputField>("InputField");
        Shuruname shuru = field.GetComponent<Shuruname>();
        Run(0.1f);
        Assert.Equal("", field.text);
        Assert.False(shuru.buttomnstart.activeSelf);
        Assert.False(PlayerPrefs.HasKey("Firstdenglu"));
        // Even after text is typed, a field whose object is named anything but InputField leaves
        // the start button hidden.
        field.gameObject.name = "Other";
        field.text = "Bob";
        Run(0.1f);
        Assert.False(shuru.buttomnstart.activeSelf);
    }

    [Fact]
    public void RegionAndModeConnectThenShowAirship()
    {
        PlayerPrefs.SetString("NickName", "Ace");
        Lobby();
        Ui.uI3Network.SetActive(true);
        // Choosing region 3 swaps the region list for the mode list. Mode 1 then stores the mode
        // and its stake and starts connecting with the saved name.
        Net.Xianluxianze(3);
        Assert.False(Net.OnlineLU.activeSelf);
        Assert.True(Net.OnlineModes.activeSelf);
        Net.ButtonOnlineModes(1);
        Assert.Equal(1, PlayerPrefs.GetInt("OnlineMode"));
        Assert.Equal(Ui.uI3Mode1GambleMoney, PlayerPrefs.GetInt("OnlineGambleMoney"));
        Assert.False(Net.OnlineModes.activeSelf);
        Assert.Equal("Ace", Net.playerName.text);
        Assert.True(Net.LinkSuccess.activeSelf);
        Assert.Equal(Language.Get("ZHENGZAILIAN"), Txt(Net.LinkSuccess));
        Host.Frame();
        Assert.True(PhotonNetwork.connected);
        Assert.Equal(Language.Get("CHENGGONG"), Txt(Net.LinkSuccess));
        // After the connection frame, the success notice stays up until somewhere between 0.46 and
        // 0.50 s. At that point the airship page and a spinning ship take its place.
        Run(0.46f);
        Assert.True(Net.LinkSuccess.activeSelf);
        Assert.False(Ui.uI6Airship.activeSelf);
        Run(0.04f);
        Assert.False(Net.LinkSuccess.activeSelf);
        Assert.True(Ui.uI6Airship.activeSelf);
        Assert.True(Ui.airShip.activeSelf);
        Assert.True(Ui.airShip.GetComponent<TouchAndRotate>().rotate);
        Assert.True(Net.ConfirmationLink.activeSelf);
        Assert.Empty(Host.exceptions);
    }

    [Theory]
    [InlineData(1, 100, true)]
    [InlineData(2, 500, true)]
    [InlineData(1, 99, false)]
    [InlineData(2, 499, false)]
    public void StakeModeNeedsGoldForStake(int mode, int gold, bool connects)
    {
        // The stake is 100 gold for mode 1 and 500 for mode 2. An exact amount is enough, and one
        // less shows the shortfall panel and closes the network panel. On refusal, the OnlineMode
        // and OnlineGambleMoney keys read 0.
        PlayerPrefs.SetInt("_gold", gold);
        Lobby();
        Ui.uI3Network.SetActive(true);
        Net.ButtonOnlineModes(mode);
        Run(0.1f);
        Assert.Equal(connects, PhotonNetwork.connected);
        Assert.Equal(!connects, Ui.uI8GoldDeficit.activeSelf);
        Assert.Equal(connects, Ui.uI3Network.activeSelf);
        Assert.Equal(connects ? mode : 0, PlayerPrefs.GetInt("OnlineMode"));
        Assert.Equal(connects ? (mode == 1 ? 100 : 500) : 0, PlayerPrefs.GetInt("OnlineGambleMoney"));
    }

    [Fact]
    public void ConfirmationSetsPlayerAndCreatesRoom()
    {
        PlayerPrefs.SetInt("airshipNub", 2);
        // The level and skin keys are chosen by the selected ship number, 2. They become
        // airShipLevel and airshipNubSkinNub, and the progress property jindutiao starts at 0.
        PlayerPrefs.SetInt("Ship2Level", 3);
        PlayerPrefs.SetString("Ship2SkinNub", "7");
        Connect();
        Net.playerName.text = "Ace";
        Net.ButtomConfirmation();
        Assert.Equal("Ace", PhotonNetwork.playerName);
        Hashtable p = PhotonNetwork.player.CustomProperties;
        Assert.Equal(2, p["airshipNub"]);
        Assert.Equal(3, p["airShipLevel"]);
        Assert.Equal("7", p["airshipNubSkinNub"]);
        Assert.Equal(0, p["jindutiao"]);
        Assert.True(Ui.ui12obj.activeSelf);
        Assert.False(Ui.uI6Airship.activeSelf);
        Assert.False(Ui.airShip.GetComponent<TouchAndRotate>().rotate);
        Run(0.1f);
        Assert.NotNull(PhotonNetwork.room);
        int m = (int)PhotonNetwork.room.CustomProperties["m"];
        int s = (int)PhotonNetwork.room.CustomProperties["s"];
        // The room's m chooses which of the three background maps is shown. Its s must come from
        // that map's list and is saved as changjingqk.
        for (int i = 0; i < 3; i++) Assert.Equal(i == m, Net.beijingmap[i].gameObject.activeSelf);
        Assert.Equal(s, PlayerPrefs.GetInt("changjingqk"));
        int[][] maps = { new[] { 10, 14, 20, 24, 30, 34, 40, 44 }, new[] { 31, 32, 33 }, new[] { 51, 52, 53 } };
        Assert.Contains(s, maps[m]);
        Assert.Equal(5, PhotonNetwork.room.MaxPlayers);
        Assert.True(Net.WaitingList.activeSelf);
        Assert.Equal("1/5", Net.geshu.text);
        Assert.Equal("Ace", Txt(Net.playersImage[0]));
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void FullRoomClosesAndLoadsMatch()
    {
        Enter();
        int m = (int)PhotonNetwork.room.CustomProperties["m"];
        // Four joins fill the five-player room. Slots show A to E in join order, the room closes,
        // and a sixth join returns null.
        foreach (string n in new[] { "B", "C", "D", "E" }) PhotonServer.Join(n);
        Host.Frame();
        Assert.Equal("5/5", Net.geshu.text);
        for (int i = 0; i < 5; i++) Assert.Equal("ABCDE"[i].ToString(), Txt(Net.playersImage[i]).Substring(0, 1));
        Assert.False(PhotonNetwork.room.IsOpen);
        Assert.Null(PhotonServer.Join("F"));
        GameObject loadPanel = Ui.uI10LoadScene;
        // The online scene is still not loaded at 2.9 s and is loaded by 3.1 s, with the loading
        // panel shown. m picks Online, Online2 or Online3.
        Run(2.9f);
        Assert.Equal("MainUI", SceneManager.GetActiveScene().name);
        Assert.False(loadPanel.activeSelf);
        Run(0.2f);
        Assert.True(loadPanel.activeSelf);
        Assert.Equal(new[] { "Online", "Online2", "Online3" }[m], SceneManager.GetActiveScene().name);
        Assert.NotNull(Find<UICombat>("CanvasCombat"));
        Assert.Empty(Host.exceptions);
    }

    [Theory]
    [InlineData(0, 24, "Online")]
    [InlineData(1, 32, "Online2")]
    [InlineData(2, 53, "Online3")]
    public void JoiningListedRoomOfFourLoadsAtOnce(int m, int s, string scene)
    {
        // Entering a listed room that already holds four players fills it at once. s is taken from
        // the room, and jindutiao reads 4, so loading finishes within three seconds.
        PhotonServer.List(new Hashtable { { "m", m }, { "s", s } }, "B", "C", "D", "E");
        Enter();
        Assert.Equal("5/5", Net.geshu.text);
        Assert.Equal(s, PlayerPrefs.GetInt("changjingqk"));
        Assert.Equal(4, PhotonNetwork.player.CustomProperties["jindutiao"]);
        Run(3f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.NotNull(Find<UICombat>("CanvasCombat"));
        Assert.Empty(Host.exceptions);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BackButtonsDisconnectToMainPanel(bool waitingBack)
    {
        Enter();
        // Gold is changed after entering, so the 250 shown by the waiting-list back button shows
        // the label is read again from prefs.
        PlayerPrefs.SetInt("_gold", 250);
        if (waitingBack) Net.ButtonWaitingListBack(); else Net.ButtonBrokenLink();
        Assert.False(PhotonNetwork.connected);
        Assert.Null(PhotonNetwork.room);
        Assert.True(Ui.uI1main.activeSelf);
        Assert.False(Ui.uI3Network.activeSelf);
        if (waitingBack) Assert.Equal("250", Ui.goldText.text);
        else Assert.False(Net.WaitingList.activeSelf);
    }

    [Fact]
    public void FailuresShowNotices()
    {
        Enter();
        // A server-side timeout shows the broken-link notice in place of the waiting list.
        PhotonServer.Drop(DisconnectCause.DisconnectByServerTimeout);
        Host.Frame();
        Assert.True(Net.BrokenLink.activeSelf);
        Assert.False(Net.WaitingList.activeSelf);
        Enter();
        Net.FangjianManle();
        Assert.True(Net.BrokenLink.activeSelf);
        Assert.False(Net.WaitingList.activeSelf);
        Assert.Equal("The room is full", Txt(Net.BrokenLink));
        // The room-full notice follows the YUYANNAGE setting: English by default and Chinese once
        // it is set to ZH.
        PlayerPrefs.SetString("YUYANNAGE", "ZH");
        Net.FangjianManle();
        Assert.Equal("房间已满", Txt(Net.BrokenLink));
    }

    [Fact]
    public void CreateRoomFailureHidesPages()
    {
        Connect();
        Net.ButtomConfirmation();
        // Disconnecting before the room is made shows the server notice for one frame. The next
        // frame hides it and the confirmation page, and no room is left.
        PhotonNetwork.Disconnect();
        Host.Frame();
        Assert.True(Net.LinkServer.activeSelf);
        Host.Frame();
        Assert.Null(PhotonNetwork.room);
        Assert.False(Net.LinkServer.activeSelf);
        Assert.False(Net.ConfirmationLink.activeSelf);
    }

    [Fact]
    public void LeavingPlayerFreesSlot()
    {
        Enter();
        PhotonPlayer b = PhotonServer.Join("B");
        PhotonServer.Join("C");
        Host.Frame();
        Assert.Equal("3/5", Net.geshu.text);
        // When B leaves, C moves up to slot 1, slot 2 is hidden, and the count drops from 3/5 to
        // 2/5.
        PhotonServer.Leave(b);
        Host.Frame();
        Assert.Equal("2/5", Net.geshu.text);
        Assert.Equal("C", Txt(Net.playersImage[1]));
        Assert.False(Net.playersImage[2].activeSelf);
    }

    [Fact]
    public void StatusLineCountsPlayersAndRooms()
    {
        Lobby();
        PhotonServer.List(new Hashtable { { "m", 0 }, { "s", 10 } }, "B", "C");
        Host.Frame();
        // One listed room with two players gives the status line. Joining with mode 1 raises the
        // user count to 3 within 0.04 s.
        Assert.Equal("2 users are online in 1 rooms.", Net.logText.text);
        Net.ButtonOnlineModes(1);
        Run(0.04f);
        Assert.Equal("3 users are online in 1 rooms.", Net.logText.text);
    }

    [Fact]
    public void AirshipTurnsByItselfAndByDrag()
    {
        Lobby();
        Ui.NetFeiji();
        Transform ship = Ui.airShip.transform;
        Run(0.5f);
        // The self-turning ship reaches -10 degrees in 0.5 s, about -20 degrees per second.
        Assert.Equal(-10f, Yaw(ship), 2);
        ship.GetComponent<TouchAndRotate>().rotate = false;
        ship.rotation = Quaternion.identity;
        // A Began touch does not turn the ship. A Moved touch with a 10-pixel x delta turns it by
        // -20 degrees, so -2 degrees per pixel.
        Host.touches.Add(new Touch { phase = TouchPhase.Began, deltaPosition = new Vector2(10, 0) });
        Host.Frame();
        Assert.Equal(0f, Yaw(ship), 2);
        Host.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(10, 0) });
        Host.Frame();
        Assert.Equal(-20f, Yaw(ship), 2);
    }

    static UI2TollgateChange Tollgate()
    {
        Lobby();
        // The tollgate panel starts inactive under Canvas. It is enabled and given a frame so the
        // scroller sets itself up.
        GameObject go = GameObject.Find("Canvas").transform.Find("UI2Tollgate").gameObject;
        go.SetActive(true);
        Host.Frame();
        return go.GetComponent<UI2TollgateChange>();
    }

    /// <summary>
    /// Card stops sit at multiples of 0.25, and releasing snaps to the nearest: 0.1→0, 0.3→0.25,
    /// 0.6→0.5, 0.9→1.
    /// </summary>
    [Theory]
    [InlineData(0.1f, 0f)]
    [InlineData(0.3f, 0.25f)]
    [InlineData(0.6f, 0.5f)]
    [InlineData(0.9f, 1f)]
    public void ScrollerSnapsToNearestCard(float value, float target)
    {
        UI2TollgateChange t = Tollgate();
        t.m_Scrollbar.value = value;
        Host.mouseButtonUp = true;
        Host.Frame();
        Host.Frame();
        float first = t.m_Scrollbar.value;
        // Two frames after release, the value has moved toward the target but has not reached it.
        // After one more second it lands exactly.
        Assert.True(first != target && Mathf.Abs(first - target) < Mathf.Abs(value - target));
        Run(1f);
        Assert.Equal(target, t.m_Scrollbar.value);
    }

    [Fact]
    public void ScrollerJumpsStopsAndResets()
    {
        UI2TollgateChange t = Tollgate();
        t.m_Scrollbar.value = 0.3f;
        t.OnPointerUp();
        // A press right after the release cancels the snap, so 0.3 holds.
        t.OnPointerDown();
        Run(0.2f);
        Assert.Equal(0.3f, t.m_Scrollbar.value);
        PlayerPrefs.SetInt("unloack", 3);
        // With unloack at 3, the jump goes to 3 × 0.25 = 0.75. Huanyuan resets to 0, and unloack 0
        // jumps to 0.
        t.KshiGuankaPos();
        Assert.Equal(0.75f, t.m_Scrollbar.value);
        t.Huanyuan();
        Assert.Equal(0f, t.m_Scrollbar.value);
        t.m_Scrollbar.value = 0.5f;
        PlayerPrefs.SetInt("unloack", 0);
        t.KshiGuankaPos();
        Assert.Equal(0f, t.m_Scrollbar.value);
    }

    [Fact]
    public void CardsScaleByCentreAndOnlyUnlockedMiddleOnesClick()
    {
        UI2TollgateChange t = Tollgate();
        GameObject[] c = t.yuansu;
        c[1].transform.position = new Vector3(500, 240, 0);
        c[2].transform.position = new Vector3(210, 240, 0);
        c[2].transform.Find("lock").gameObject.SetActive(false);
        c[3].transform.position = new Vector3(620, 240, 0);
        c[3].transform.Find("lock").gameObject.SetActive(false);
        c[4].transform.localScale = new Vector3(2, 2, 2);
        Host.Frame();
        // Card 3 at x 620 scales to 1 + 180/1200. Card 4 starts at scale 2 and is recomputed to 1.
        Assert.Equal(1f + 400f / 1200, c[0].transform.localScale.x, 4);
        Assert.Equal(1f + 180f / 1200, c[3].transform.localScale.x, 4);
        Assert.Equal(1f, c[4].transform.localScale.x);
        // Card 2, unlocked at x 210, is clickable. Card 3 is also unlocked but at x 620 and is
        // not, and card 1 near the middle at x 500 still has its lock and is not.
        bool[] clickable = { true, false, true, false };
        for (int i = 0; i < 4; i++) Assert.Equal(clickable[i], c[i].GetComponent<Button>().enabled);
    }
}
