/*
 * Runs the online lobby flow for a five-player Photon match. A line choice and a mode choice
 * connect to a cloud region, the confirm button sets player properties and joins a random room,
 * and a failed join creates a room whose custom properties pick the level and background. Photon
 * callbacks first call CloseAllNetworkPage, then show their own panel. Each join, arrival or
 * departure refreshes the waiting list, and a full room is closed before StartLoad loads the scene
 * picked by the room's "m" value. The region index, the parsed room values and the one-shot
 * loadScene flag are shared across these calls.
 */
using System.Collections;
using System.Collections.Generic;
using Photon;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class NetworkLauncher : PunBehaviour
{
    /// <summary>
    /// Set in Awake, so the last NetworkLauncher to wake is the one reached through this field.
    /// </summary>
    public static NetworkLauncher instence;      
    public Text test;
    public GameObject UI3NetworkButtonBack;
    public GameObject LinkServer;
    public GameObject LinkServerFeiled;
    public GameObject BrokenLink;
    public GameObject LinkSuccess;
    public GameObject OnlineModes;
    public GameObject OnlineLU;
    public GameObject ConfirmationLink;
    public InputField playerName;
    public Text logText;
    public GameObject JoinedRoomFeiled;
    public GameObject WaitingList;
    public GameObject WaitingListBackButton;
    public GameObject[] playersImage;
    public UImain uImain;
    /// <summary>
    /// Stake of the chosen mode, copied from uImain and also stored in PlayerPrefs as
    /// "OnlineGambleMoney".
    /// </summary>
    private int GambleMoney;  
    private string _gameVersion;
    /// <summary>
    /// Becomes true once RefreshPlayerList starts loading and is never cleared here, so loading
    /// starts at most once per instance.
    /// </summary>
    private bool loadScene;
    /// <summary>
    /// Players needed to start the match; it matches the MaxPlayers of 5 given when this class
    /// creates a room, and StartLoad waits for this count.
    /// </summary>
    private int playerLineCount = 5;
    private string[] SceneNameGame = new string[] {"bingchuan","bingshan","city","haungtu","shamo","shidi","Space" };
    /// <summary>
    /// Players gathered and sorted by actor ID when the room fills; entries are added here but
    /// never removed.
    /// </summary>
    public List<PhotonPlayer> playersLists = new List<PhotonPlayer>();  
    /// <summary>
    /// Backgrounds indexed by the room's "m" value; Xianshidut leaves exactly one of them active.
    /// </summary>
    public Transform[] beijingmap;
    /// <summary>
    /// Parsed from room key "m", which is 0 to 2 when this class created the room. It chooses the
    /// scene in StartLoad and the background shown, and stays 0 until a room supplies it.
    /// </summary>
    private int nagefangjian;
    /// <summary>
    /// Parsed from room key "s" and mirrored into PlayerPrefs as "changjingqk".
    /// </summary>
    private int changjingzhuangk;
    private void Awake()
    {
        instence = this;
    }

    void Start ()
    {
        // UImain must sit on the same GameObject; the game version passed to every ConnectToRegion
        // call is read from it here.
        uImain = GetComponent<UImain>();
        _gameVersion = uImain._gameVersion;
        // PUN setting that makes clients follow levels the master client loads through
        // PhotonNetwork.LoadLevel.
        PhotonNetwork.automaticallySyncScene = true;
	}
	
	
	void Update ()
    {
        // Refreshed every frame from Photon's player and room counts.
        logText.text = PhotonNetwork.countOfPlayers + " users are online in " + PhotonNetwork.countOfRooms + " rooms.";		
	}

    public void LoadScene()
    {           
        // Closing the room stops further players from joining once it is full; the wait and the
        // scene load run in the StartLoad coroutine, which is started by name.
        PhotonNetwork.room.IsOpen = false;    
        StartCoroutine("StartLoad");       
    }

    IEnumerator StartLoad()
    {
        // Polls once per frame until the room holds playerLineCount players; when called from a
        // full room this loop ends at once.
        while (PhotonNetwork.playerList.Length < playerLineCount)
        {
            yield return new WaitForEndOfFrame();
        }
        // Fixed three-second pause before the network page gives way to the loading page.
        yield return new WaitForSeconds(3f);
        uImain.uI3Network.SetActive(false);
        uImain.uI10LoadScene.SetActive(true);
        uImain.ui12obj.SetActive(false);
        string netscene = string.Empty ;
        // Room value 0, 1 or 2 picks Online, Online2 or Online3; any other value leaves netscene
        // empty.
        switch (nagefangjian)
        {
            case 0:
                netscene = "Online";
                break;
            case 1:
                netscene = "Online2";
                break;
            case 2:
                netscene = "Online3";
                break;
            default:
                break;
        }
        // Each client loads the scene locally with SceneManager after reaching this point through
        // its own RefreshPlayerList.
        SceneManager.LoadScene(netscene);
       
        yield return new WaitForSeconds(0.1f);      
    }

    /// <summary>
    /// 设置加载进度
    /// </summary>
    private void SetLoadingPercentage(float t)
    {
        // Takes a percentage, so t = 45 gives a fillAmount of 0.45.
        uImain.jindutiao.fillAmount = t * 0.01f;
    }

    /// <summary>
    /// Matches each slot to a player by comparing the slot's Text with nicknames, then shows that
    /// player's "jindutiao" value as a fill ratio and a rounded-up percent, e.g. 42.3 gives 0.423
    /// and "43%".
    /// </summary>
    private void UpdatePlayerList()
    {
        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            for (int j = 0; j < PhotonNetwork.playerList.Length; j++)
            {              
                if (playersImage[i].transform.Find("Text").GetComponent<Text>().text.Equals(PhotonNetwork.playerList[j].NickName))
                {
                    playersImage[i].transform.Find("player1Pos1").GetComponent<Image>().fillAmount = (float)PhotonNetwork.playerList[j].CustomProperties["jindutiao"] / 100;
                    playersImage[i].transform.Find("player1Pos1/Text").GetComponent<Text>().text = Mathf.CeilToInt((float)PhotonNetwork.playerList[j].CustomProperties["jindutiao"]) + "%";
                }               
            }           
        }
    }

    /// <summary>
    /// 选择房间方式
    /// </summary>
    public void ButtonOnlineModes(int i)
    {
        // Only modes 1 and 2 are handled; each checks gold, stores the mode and stake, closes the
        // network pages and connects to the region chosen in Xianluxianze.
        switch (i)
        {
            case 1:
                // A balance below the mode's stake blocks entry.
                if (PlayerPrefs.GetInt("_gold") < uImain.uI3Mode1GambleMoney)
                {
                    uImain.uI3Network.SetActive(false);
                    uImain.uI8GoldDeficit.SetActive(true);
                    print("金币不足");
                }
                else
                {                   
                    PlayerPrefs.SetInt("OnlineMode", 1);                               
                    GambleMoney = uImain.uI3Mode1GambleMoney;                    
                    PlayerPrefs.SetInt("OnlineGambleMoney", GambleMoney);
                    CloseAllNetworkPage();                   
                    // Index 0 to 11 maps to a region in this order; any other value makes no
                    // connection call.
                    switch (xianluxuanze)
                    {
                        case 0:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.rue, this._gameVersion);
                            break;
                        case 1:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.ru, this._gameVersion);
                            break;
                        case 2:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, this._gameVersion);
                            break;
                        case 3:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.us, this._gameVersion);
                            break;
                        case 4:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, this._gameVersion);
                            break;
                        case 5:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.asia, this._gameVersion);
                            break;
                        case 6:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.au, this._gameVersion);
                            break;
                        case 7:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.usw, this._gameVersion);
                            break;
                        case 8:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.sa, this._gameVersion);
                            break;
                        case 9:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.cae, this._gameVersion);
                            break;
                        case 10:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.@in, this._gameVersion);
                            break;
                        case 11:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.kr, this._gameVersion);
                            break;
                    }
                    
                }
                break;

            case 2:
                // Same flow as mode 1, using the mode 2 stake.
                if (PlayerPrefs.GetInt("_gold") < uImain.uI3Mode2GambleMoney)
                {
                    uImain.uI3Network.SetActive(false);
                    uImain.uI8GoldDeficit.SetActive(true);
                    print("金币不足");
                }
                else
                {                                        
                    PlayerPrefs.SetInt("OnlineMode", 2);                 
                    GambleMoney = uImain.uI3Mode2GambleMoney;                     
                    PlayerPrefs.SetInt("OnlineGambleMoney", GambleMoney);
                    CloseAllNetworkPage();                   
                    switch (xianluxuanze)
                    {
                        case 0:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.rue, this._gameVersion);
                            break;
                        case 1:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.ru, this._gameVersion);
                            break;
                        case 2:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, this._gameVersion);
                            break;
                        case 3:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.us, this._gameVersion);
                            break;
                        case 4:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, this._gameVersion);
                            break;
                        case 5:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.asia, this._gameVersion);
                            break;
                        case 6:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.au, this._gameVersion);
                            break;
                        case 7:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.usw, this._gameVersion);
                            break;
                        case 8:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.sa, this._gameVersion);
                            break;
                        case 9:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.cae, this._gameVersion);
                            break;
                        case 10:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.@in, this._gameVersion);
                            break;
                        case 11:
                            PhotonNetwork.ConnectToRegion(CloudRegionCode.kr, this._gameVersion);
                            break;
                    }
                    
                }
                break;               
        }
        // Runs after the switch whatever the outcome, including a gold deficit or an unknown mode:
        // it fills the name field from PlayerPrefs and shows the localized connecting text.
        playerName.text = PlayerPrefs.GetString("NickName");
        LinkSuccess.SetActive(true);
        LinkSuccess.transform.Find("Text").GetComponent<Text>().text = Language.Get("ZHENGZAILIAN");
    }

    /// <summary>
    /// 确定飞船飞到空中
    /// </summary>
    public void ButtomConfirmation()
    {
        // The typed name becomes the Photon nickname, which RefreshPlayerList shows and
        // UpdatePlayerList matches against.
        PhotonNetwork.playerName = playerName.text;
        ConfirmationLink.SetActive(false);
        uImain.NetGamefeichuan();       
        //设置玩家属性
        SetPlayerProperty();
        // Player properties are set before any join. When already connected, it joins any open
        // room, and a failed join reaches OnPhotonRandomJoinFailed, which creates one.
        if (PhotonNetwork.connected) 
        {
            PhotonNetwork.JoinRandomRoom();
        }
        else
        {
            // When not connected, it connects with the same region mapping as ButtonOnlineModes;
            // no join is issued here.
            switch (xianluxuanze)
            {
                case 0:
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.rue, this._gameVersion);
                    break;
                case 1:
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.ru, this._gameVersion);
                    break;
                case 2:
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, this._gameVersion);
                    break;
                case 3:
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.us, this._gameVersion);
                    break;
                case 4:
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, this._gameVersion);
                    break;
                case 5:
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.asia, this._gameVersion);
                    break;
                case 6:
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.au, this._gameVersion);
                    break;
                case 7:
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.usw, this._gameVersion);
                    break;
                case 8:
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.sa, this._gameVersion);
                    break;
                case 9:
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.cae, this._gameVersion);
                    break;
                case 10:
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.@in, this._gameVersion);
                    break;
                case 11:
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.kr, this._gameVersion);
                    break;
            }
        }
        uImain.uI6Airship.SetActive(false);
        uImain.airShip.SetActive(false);
        uImain.airShip.GetComponent<TouchAndRotate>().rotate = false;
    }

    /// <summary>
    /// 设置玩家属性
    /// </summary>
    public void SetPlayerProperty()
    {
        ExitGames.Client.Photon.Hashtable setPlayerPrp = new ExitGames.Client.Photon.Hashtable();
        // PlayerPrefs keys are built from the selected ship index, so ship 2 reads "Ship2Level"
        // and "Ship2SkinNub". A missing key gives 0 or an empty string.
        int airshipNub = PlayerPrefs.GetInt("airshipNub");
        int airShipLevel = PlayerPrefs.GetInt("Ship" + airshipNub + "Level");
        string airshipNubSkinNub = PlayerPrefs.GetString("Ship" + airshipNub + "SkinNub");
        int jindutiao = 0;
        setPlayerPrp.Add("airshipNub",airshipNub);
        setPlayerPrp.Add("airShipLevel", airShipLevel);
        setPlayerPrp.Add("airshipNubSkinNub", airshipNubSkinNub);      
        // "jindutiao" starts at 0 and is read back by UpdatePlayerList as a percentage.
        setPlayerPrp.Add("jindutiao", jindutiao);
        PhotonNetwork.SetPlayerCustomProperties(setPlayerPrp);
    }
    /// <summary>
    /// 按键网络断开
    /// </summary>
    public void ButtonBrokenLink()
    {
        // Disconnects, then moves from the network page back to the main page.
        PhotonNetwork.Disconnect();
        CloseAllNetworkPage();       
        uImain.uI3Network.SetActive(false);
        uImain.uI1main.SetActive(true);
    }
    /// <summary>
    /// 结束时等待房间按键
    /// </summary>
    public void ButtonWaitingListBack()
    {
        uImain.uI3Network.SetActive(false);
        uImain.uI1main.SetActive(true);
        // Gold is refreshed before leaving the waiting room and disconnecting.
        uImain.GoldRefresh();
        PhotonNetwork.Disconnect();
    }

    public override void OnConnectedToPhoton()
    {
        base.OnConnectedToPhoton();

        // Every network panel is cleared before the coroutine shows the success message.
        CloseAllNetworkPage();
        StartCoroutine("onConnectedToPhoton");       
    }

    /// <summary>
    /// 连接成功界面
    /// </summary>
    IEnumerator onConnectedToPhoton()
    {
        // Shows the localized success text for half a second, then hands over to uImain.NetFeiji.
        LinkSuccess.SetActive(true);
        LinkSuccess.transform.Find("Text").GetComponent<Text>().text = Language.Get("CHENGGONG");
        yield return new WaitForSeconds(0.5f);
        LinkSuccess.SetActive(false);   
        uImain.NetFeiji();
    }

    public override void OnConnectionFail(DisconnectCause cause)
    {
        base.OnConnectionFail(cause);
        // A connection failure ends on the BrokenLink panel with whatever text it already holds.
        CloseAllNetworkPage();
        BrokenLink.SetActive(true);
    }

    /// <summary>
    /// Public entry that shows the same BrokenLink panel as a connection failure and keeps its
    /// current text.
    /// </summary>
    public void Yiwaishibai()
    {
        CloseAllNetworkPage();
        BrokenLink.SetActive(true);
    }
    public void FangjianManle()
    {
        CloseAllNetworkPage();
        BrokenLink.SetActive(true);
         // Replaces the panel text with the localized "RENMAN" string.
         BrokenLink.transform.Find("Text").GetComponent<Text>().text = Language.Get("RENMAN");       
    }

    /// <summary>
    /// 房间创建成功
    /// </summary>
    public override void OnCreatedRoom()
    {
        base.OnCreatedRoom();
        // Values are parsed through ToString, so boxed ints and numeric strings both work. Keys
        // other than "m" and "s" are ignored, and a missing key keeps the field's previous value.
        Hashtable ht = PhotonNetwork.room.CustomProperties;//自定义房间属性
        foreach (DictionaryEntry de in ht)
        {
            switch (de.Key.ToString())
            {
                case "m":
                    nagefangjian = int.Parse(de.Value.ToString());
                    Debug.Log("nagefangjian===" + nagefangjian);
                    break;
                case "s":
                    changjingzhuangk = int.Parse(de.Value.ToString());
                    Debug.Log("changjingqk===" + changjingzhuangk);
                    PlayerPrefs.SetInt("changjingqk", changjingzhuangk);
                    break;              
            }
        }
        // Shows the background for the parsed "m" index.
        Xianshidut(nagefangjian);
    }

    public override void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
        // Only clears the panels; no retry is made here.
        base.OnPhotonCreateRoomFailed(codeAndMsg);
        CloseAllNetworkPage();
        ConfirmationLink.SetActive(false);
    }

    /// <summary>
    /// 节点房间链接成功
    /// </summary>
    public override void OnJoinedRoom()
    {
        base.OnJoinedRoom();
        CloseAllNetworkPage();
        // The waiting list opens before RefreshPlayerList so the slots it fills are visible.
        WaitingList.SetActive(true);
        RefreshPlayerList();
        uImain.goldText.text = PlayerPrefs.GetInt("_gold").ToString();
        Debug.Log("OnJoinedRoom");      
        // Same parsing as OnCreatedRoom; in PUN the room's creator receives both callbacks, while
        // other players only get this one.
        Hashtable ht = PhotonNetwork.room.CustomProperties;//自定义房间属性
        foreach (DictionaryEntry de in ht)
        {
            switch (de.Key.ToString())
            {
                case "m":
                    nagefangjian = int.Parse(de.Value.ToString());
                    Debug.Log("nagefangjian===" + nagefangjian);
                    break;
                case "s":
                    changjingzhuangk = int.Parse(de.Value.ToString());
                    Debug.Log("changjingqk===" + changjingzhuangk);                    
                    PlayerPrefs.SetInt("changjingqk", changjingzhuangk);
                    break;
            }
        }
        Xianshidut(nagefangjian);
    }

    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        base.OnPhotonPlayerConnected(newPlayer);
        // Each arrival refreshes the list, which may start loading once the room is full.
        RefreshPlayerList();
        Debug.Log("OnPhotonPlayerConnected" + newPlayer.NickName);
        Hashtable ht = newPlayer.CustomProperties;
        foreach (DictionaryEntry de in ht)
        {
            Debug.Log(de.Key + "_" + de.Value);
        }
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        base.OnPhotonPlayerDisconnected(otherPlayer);
        // A departure refresh hides the freed slot; once loadScene is set, it no longer affects
        // loading.
        RefreshPlayerList();
    }

    /// <summary>
    /// 刷新玩家列表
    /// </summary>
    public void RefreshPlayerList()
    {
        PhotonPlayer[] playerLists = PhotonNetwork.playerList;        
        // All slots are hidden first, then one slot per player is shown in playerList order.
        for (int i = 0; i < playersImage.Length; i++)
        {
            playersImage[i].SetActive(false);
        }
        // Starts as null, so with no players test.text ends up null; otherwise the nicknames are
        // joined with no separator.
        string playerNames = null;
        for (int i = 0; i < playerLists.Length; i++)
        {
            playersImage[i].SetActive(true);
            playersImage[i].transform.Find("Text").GetComponent<Text>().text = playerLists[i].NickName;
            playerNames += playerLists[i].NickName;
            Debug.Log(playerLists[i].NickName);
        }
        test.text = playerNames;       
        // Shown as count over capacity, e.g. "3/5".
        geshu.text = playerLists.Length + "/" + playerLineCount;       
        // The loadScene guard stops later refreshes with a full room from starting the load a
        // second time.
        if (PhotonNetwork.playerList.Length == playerLineCount && !loadScene)
        {
            foreach (var item in playerLists)
            {
                if (!playersLists.Contains(item))
                {
                    playersLists.Add(item);
                }
            }
            // Sorting by actor ID gives every client the same order, whatever order the players
            // joined in.
            playersLists.Sort((x, y) =>
               {
                   return x.ID.CompareTo(y.ID);
               });

            // Each player's local property table gets its sorted index: IDs 4, 1, 7, 2, 9 sort to
            // 1, 2, 4, 7, 9 and receive 0 to 4.
            for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
            {
                playersLists[i].CustomProperties["jindutiao"] = i;
            }   
            // LoadScene closes the room and starts StartLoad, which checks the count again before
            // loading.
            LoadScene();
            loadScene = true;
        }       
    }

    public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        base.OnPhotonRandomJoinFailed(codeAndMsg);
        CloseAllNetworkPage();
        LinkServer.SetActive(true);
        ExitGames.Client.Photon.Hashtable sp = new ExitGames.Client.Photon.Hashtable();
        // Integer Random.Range excludes the upper bound, so "m" is 0, 1 or 2, which matches the
        // three cases below and the three scenes in StartLoad.
        int changjingm = UnityEngine.Random.Range(0, 3);        
        sp.Add("m", changjingm);
        int changjingshu = 0;
        // The "s" value is drawn from the array for that "m"; for example, m = 1 gives 31, 32 or
        // 33.
        switch (changjingm)
        {           
            case 0:
                int[] fangjian1 = new int[] { 10, 14, 20, 24, 30, 34, 40, 44 };
                changjingshu = fangjian1[UnityEngine.Random.Range(0, 8)];
                break;
            case 1:
                int[] fangjian2 = new int[] { 31, 32, 33 };
                changjingshu = fangjian2[UnityEngine.Random.Range(0, 3)];
                break;
            case 2:
                int[] fangjian3 = new int[] { 51, 52, 53 };
                changjingshu = fangjian3[UnityEngine.Random.Range(0, 3)];
                break;            
        }
        sp.Add("s", changjingshu);        
        RoomOptions roomOptions = new RoomOptions();
        // Capacity equals playerLineCount, so a full room triggers loading.
        roomOptions.MaxPlayers = 5;
        roomOptions.CustomRoomProperties = sp;
        // A null name lets the server assign one, and the room's custom properties carry "m" and
        // "s" to every player who joins.
        PhotonNetwork.CreateRoom(null, roomOptions, null);
        PhotonNetwork.playerName = playerName.text;
        PhotonNetwork.InstantiateInRoomOnly = true;
        print("创建房间");
    }
    /// <summary>
    /// 成功连接关闭所有网络界面
    /// </summary>
    public void CloseAllNetworkPage()
    {
        // Hides every network panel, including uI6Airship and OnlineLU, so the caller can then
        // show just one.
        LinkServer.SetActive(false);
        LinkServerFeiled.SetActive(false);
        LinkSuccess.SetActive(false);
        BrokenLink.SetActive(false);
        ConfirmationLink.SetActive(false);
        JoinedRoomFeiled.SetActive(false);
        WaitingList.SetActive(false);
        OnlineModes.SetActive(false);
        uImain.uI6Airship.SetActive(false);
        OnlineLU.SetActive(false);
    }

    /// <summary>
    /// 关闭所有场景
    /// </summary>
    public void Xianshidut(int value)
    {
        // beijingmap needs an entry at value; with "m" coming from this class, that means at least
        // three entries.
        foreach (var item in beijingmap)
        {
            item.gameObject.SetActive(false);
        }
        beijingmap[value].gameObject.SetActive(true);
    }

    public bool isyazhu;

    public Text geshu;

    /// <summary>
    /// Region index used by every ConnectToRegion switch; it is 0 until Xianluxianze sets it.
    /// </summary>
    int xianluxuanze;
    public void Xianluxianze(int line)
    {
        // Copies 0 to 11 into xianluxuanze; any other value keeps the previous choice.
        switch (line)
        {
            case 0:
                xianluxuanze = 0;
                break;
            case 1:
                xianluxuanze = 1;
                break;
            case 2:
                xianluxuanze = 2;
                break;
            case 3:
                xianluxuanze = 3;
                break;
            case 4:
                xianluxuanze = 4;
                break;
            case 5:
                xianluxuanze = 5;
                break;
            case 6:
                xianluxuanze = 6;
                break;
            case 7:
                xianluxuanze = 7;
                break;
            case 8:
                xianluxuanze = 8;
                break;
            case 9:
                xianluxuanze = 9;
                break;
            case 10:
                xianluxuanze = 10;
                break;
            case 11:
                xianluxuanze = 11;
                break;
            default:
                break;
        }
        // Once a line is chosen, the line panel is hidden and the mode panel is shown.
        OnlineLU.SetActive(false);
        OnlineModes.SetActive(true);
    }   
}
