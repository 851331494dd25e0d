/*
 * Runs the race scene's HUD and flow, for single-player and for Photon online races: a start panel
 * with a gold stake, a four-image countdown that releases the racers, live speed, score, combo and
 * rank displays, pause and sound controls, and a finish panel that settles the stake. Start
 * disables every racer and, while the tutorial flag GameTutorial is 0, schedules Startgame.
 * Startgame builds the ranking list and runs the CountDown coroutine, which either re-enables the
 * racers or opens the tutorial steps. Update refreshes the speed readout, combo multiplier, score
 * text and ranks every frame until the game controller reports a finish. The combo, coin and
 * item-score coroutines share lianjicishu, gold and playerScore, which UIFinish and GambleEnd
 * later read to show the results and to add the coins and payout to the stored _gold total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;


/// <summary>
/// One component per race scene; Start publishes it through the static instance, and its public
/// methods are entry points that other scripts call.
/// </summary>
public class UICombat : MonoBehaviour
{

    //UI开始
    public GameObject[] allImageColorControl;
    public GameObject uIStart;
    public GameObject uIStartGambleGold;
    public GameObject uIStartCountDown;
    public GameObject uIStartButton;
    /// <summary>
    /// Shown one after another by CountDown, so the array needs at least four entries.
    /// </summary>
    public GameObject[] uIStartCountDownImage;

    public GameObject gameTutorialCombat;
    /// <summary>
    /// Panels stepped through by ButtonGameTutorialContinue; indices 0 to 7 are used.
    /// </summary>
    public GameObject[] gameTutorialCombatSteps;//引导
    /// <summary>
    /// Cleared by the first GambleEnd, so the stake and coins are added to the stored total once
    /// per scene load.
    /// </summary>
    private bool gambleEndFlage = true;

    //开始赌钱界面
    public GameObject uIStartGoldInadequate;
    public Text uIStartGold;
    public Text GambleGold;
    public Text GambleGoldbutton1;
    public Text GambleGoldbutton2;
    public Text GambleGoldbutton3;
    /// <summary>
    /// Stake amounts for choices 1 to 3 of UIStartGambleGoldButton; choice 1 also sets the reward
    /// texts to three, two and one times its value.
    /// </summary>
    public int GambleGoldMoney1;
    public int GambleGoldMoney2;
    public int GambleGoldMoney3;

    //UI战斗
    public GameObject uICombat;
    public Jinengrang jineng;
    public Text speedText;
    public Text playerScoreText;
    public Text goldText;
    public GameObject goldPos;
    public GameObject goldPrefib;
    public Text ComboText;
    // 战斗UI变量
    public Transform[] aiplayer;
    /// <summary>
    /// The badge for rank r is mingciUI[r]; Mingci moves it to the slot position with the same
    /// index.
    /// </summary>
    public Transform[] mingciUI;     //名次UI
    public Transform[] mingciPos;    //名次位置
    /// <summary>
    /// Sorted by Paixu so that the racer furthest ahead on z comes first; after each sort, an
    /// entry's index equals its rank.
    /// </summary>
    public List<Transform> wanjia;   //玩家列表用来排序
    // UI暂停
    public GameObject uIPause;
    //UI完成
    public GameObject uIFinish;
    public Text uIFinishgold;
    public Text uIFinishgoldJL;
    public Text uIFinishgrade;
    public Text TextFinsh;

    public GameObject start1;
    public GameObject start2;
    public GameObject start3;
    public GameObject Netzanting;

    public Button uIPauseSilenceButton;//音效暂停按键
    public Sprite uIPauseSilenceButtonOn, uIPauseSilenceButtonOff;//音效暂停按键贴图

    public GameObject uI10LoadScene;//过场场景

    public MenuSound menuSound;//声音脚本
    /// <summary>
    /// Offline it is found in Start; online, Startgame replaces it with the racer whose PhotonView
    /// is mine.
    /// </summary>
    private PlayerControl player;
    private Gamecontroller gamecontroller;
    private AI[] aiRacers;

    /// <summary>
    /// Chinese name pools for AI racers 1 to 4, used when YUYANNAGE is ZH; name11 to name44 serve
    /// every other language setting, and one of four entries is picked at random.
    /// </summary>
    private string[] name1 = new string[4] { "小旋风阿蛮", "星际穿越者", "真话冒险", "醉生梦死" };
    private string[] name2 = new string[4] { "勇闯天际", "破晓随风", "流浪先锋", "星际拾荒者" };
    private string[] name3 = new string[4] { "风雨同舟", "流浪的地球", "打不着我", "春风得意" };
    private string[] name4 = new string[4] { "沦落为神", "专打第一", "我是传奇", "第一就是靶子" };
    private string[] name11 = new string[4] { "Pitiless", "Memorial", "Special", "Garbage" };
    private string[] name22 = new string[4] { "Hickey", "Miracle", "Dazzling", "Indulge" };
    private string[] name33 = new string[4] { "Unique", "Allure Love", "Absurd", "Miracle" };
    private string[] name44 = new string[4] { "Suffocate", "Despair", "Phantom", "Insane" };

    /// <summary>
    /// Current combo count; Lianjixiaoguo raises it and sets it back to 0 when its fade ends, and
    /// Update derives the score multiplier from it.
    /// </summary>
    public int lianjicishu = 0;
    /// <summary>
    /// Coins collected this race; each coin pickup adds (int)GameManager.creditMultiplier.
    /// </summary>
    public int gold = 0;
    /// <summary>
    /// Bonus points from items; the shown score is the distance travelled plus this value.
    /// </summary>
    public int playerScore;
    public int playerScoreProps;
    public int playerScoreSpeed;
    /// <summary>
    /// The racer's z position at the start, truncated to int; score distance is measured from it.
    /// </summary>
    private int playerZzhouchu;
    /// <summary>
    /// The stake for this race; GambleEnd turns it into the payout according to rank.
    /// </summary>
    private int gambleGold = 0;
    private int suijishu;//随机一个10到99的数，弥补速度数值
    /// <summary>
    /// Tutorial progress, advanced by ButtonGameTutorialContinue and saved to jiaochengjindu on
    /// each call.
    /// </summary>
    private int step = 0;
    public static UICombat instance;
    public Transform texiaodaoshu;
    public Vector2 dsa;
    public GameObject zantingbutn;
    /// <summary>
    /// Set only once the countdown has finished; it gates the speed readout.
    /// </summary>
    public bool iskaishi = false;
    public Text jiangli1, jiangli2, jiangli3;
    public GameObject netzantingUI;
    public Image jindutiaoima;

    /// <summary>
    /// Alpha of the combo text during its fade, running from 1 down to 0.
    /// </summary>
    private float shijian = 1;
    public Text mingcitex;

    /// <summary>
    /// Score multiplier taken from the combo count: 1 below 10, 2 from 10 to 29, and 3 from 30
    /// upward.
    /// </summary>
    private int defenbeishu = 1;
    private int jiangjin;

    public GameObject wanchengBtn;
    #region 暂停入口
    /// <summary>
    /// Pauses by disabling each racer's PlayerControl or AI script rather than changing the time
    /// scale; UIPauseContinueButton re-enables the same scripts.
    /// </summary>
    public void UICombatPauseButton()
    {
        uICombat.SetActive(false);
        uIPause.SetActive(true);
        foreach (Transform players in aiplayer)
        {
            if (players.gameObject.GetComponent<PlayerControl>())
            {
                players.gameObject.GetComponent<PlayerControl>().enabled = false;
            }
            if (players.gameObject.GetComponent<AI>())
            {
                players.gameObject.GetComponent<AI>().enabled = false;
            }

        }
    }

    public void UInetCombatPauseButton()
    {
        Netzanting.SetActive(false);
        netzantingUI.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Online, the pause button and stake panel are hidden and the player is not set here;
    /// Startgame assigns the local racer later.
    /// </summary>
    void Start()
    {
        if (PhotonNetwork.connected)
        {
            zantingbutn.SetActive(false);
            Netzanting.SetActive(false);
            uIStartGambleGold.SetActive(false);
        }
        else
        {
            player = FindObjectOfType<PlayerControl>();
            // Lines the texiaodaoshu effect up with the player on x, keeping its own y and z.
            texiaodaoshu.position = new Vector3(player.transform.position.x, texiaodaoshu.position.y, texiaodaoshu.position.z);
            if (PlayerPrefs.GetString("YUYANNAGE").Equals("ZH"))
            {
                // Index 0 is left unnamed here; Random.Range(0, 4) on ints picks an index from 0
                // to 3.
                aiplayer[1].GetComponent<Mingcishezhi>().playerName = name1[Random.Range(0, 4)];
                aiplayer[2].GetComponent<Mingcishezhi>().playerName = name2[Random.Range(0, 4)];
                aiplayer[3].GetComponent<Mingcishezhi>().playerName = name3[Random.Range(0, 4)];
                aiplayer[4].GetComponent<Mingcishezhi>().playerName = name4[Random.Range(0, 4)];
            }
            else
            {
                aiplayer[1].GetComponent<Mingcishezhi>().playerName = name11[Random.Range(0, 4)];
                aiplayer[2].GetComponent<Mingcishezhi>().playerName = name22[Random.Range(0, 4)];
                aiplayer[3].GetComponent<Mingcishezhi>().playerName = name33[Random.Range(0, 4)];
                aiplayer[4].GetComponent<Mingcishezhi>().playerName = name44[Random.Range(0, 4)];
            }

            player = FindObjectOfType<PlayerControl>();
            playerZzhouchu = (int)player.transform.position.z;
            // Keeps the player still until CountDown or the tutorial enables it again.
            player.enabled = false;
            zantingbutn.SetActive(true);
            Netzanting.SetActive(false);
        }
        instance = this;

        menuSound = GameObject.Find("MenuSounds").GetComponent<MenuSound>();
        // Every AI starts disabled, so nothing moves before the countdown ends.
        aiRacers = FindObjectsOfType<AI>();
        foreach (AI aiRacer in aiRacers)
        {
            aiRacer.enabled = false;
        }
        gamecontroller = FindObjectOfType<Gamecontroller>();

        uIStartGold.text = "" + PlayerPrefs.GetInt("_gold");
        if (PlayerPrefs.GetInt("GameTutorial") == 0)
        {
            uIStartGambleGold.SetActive(false);
        }

        if (PhotonNetwork.connected)
        {
            uIStartButton.SetActive(false);
            uIStartGambleGold.SetActive(false);
        }
        // With the tutorial flag at 0, the race starts by itself after 2 seconds and tutorial
        // progress is reset; otherwise nothing in this method calls Startgame.
        if (PlayerPrefs.GetInt("GameTutorial") == 0)
        {
            PlayerPrefs.SetInt("jiaochengjindu", 0);
            Invoke("Startgame", 2.0f);
        }
    }
    #region 变色方法
    /// <summary>
    /// The Space scene gets a semi-transparent orange tint (250, 176, 60, alpha 150, each divided
    /// by 255); the other listed scenes get opaque white, and scenes not listed keep their colors.
    /// An object with both an Image and a Text only has its Image recolored.
    /// </summary>
    public void SetUIColor()
    {
        foreach (GameObject gm in allImageColorControl)
        {
            if (gm.GetComponent<Image>() != null)
            {
                switch (SceneManager.GetActiveScene().name)
                {
                    case "Space":
                        gm.GetComponent<Image>().color
                        = new Color(250.0f / 255, 176.0f / 255, 60.0f / 255, 150.0f / 255);
                        break;


                    case "shidi":
                        gm.GetComponent<Image>().color
                        = new Color(1, 1, 1, 1);
                        break;

                    case "shamo":
                        gm.GetComponent<Image>().color
                        = new Color(1, 1, 1, 1);
                        break;

                    case "haungtu":
                        gm.GetComponent<Image>().color
                        = new Color(1, 1, 1, 1);
                        break;

                    case "GameTutorial":
                        gm.GetComponent<Image>().color
                        = new Color(1, 1, 1, 1);
                        break;

                    case "bingshan":
                        gm.GetComponent<Image>().color
                        = new Color(1, 1, 1, 1);
                        break;

                    case "bingchuan":
                        gm.GetComponent<Image>().color
                        = new Color(1, 1, 1, 1);
                        break;

                    default:
                        break;
                }
            }
            else if (gm.GetComponent<Text>() != null)
            {
                switch (SceneManager.GetActiveScene().name)
                {
                    case "Space":
                        gm.GetComponent<Text>().color
                        = new Color(250.0f / 255, 176.0f / 255, 60.0f / 255, 150.0f / 255);
                        break;


                    case "shidi":
                        gm.GetComponent<Text>().color
                       = new Color(1, 1, 1, 1);
                        break;

                    case "shamo":
                        gm.GetComponent<Text>().color
                       = new Color(1, 1, 1, 1);
                        break;

                    case "haungtu":
                        gm.GetComponent<Text>().color
                       = new Color(1, 1, 1, 1);
                        break;

                    case "GameTutorial":
                        gm.GetComponent<Text>().color
                       = new Color(1, 1, 1, 1);
                        break;

                    case "bingshan":
                        gm.GetComponent<Text>().color
                       = new Color(1, 1, 1, 1);
                        break;

                    case "bingchuan":
                        gm.GetComponent<Text>().color
                       = new Color(1, 1, 1, 1);
                        break;

                    default:
                        break;
                }
            }
        }
    }
    #endregion
    void Update()
    {
        if (!gamecontroller.isover)
        {
            // An int range of 10 to 99 yields values from 10 to 98; they serve as two fake decimal
            // digits on the speed readout, and become 00 once the race is over.
            suijishu = Random.Range(10, 99);
        }
        else
        {
            suijishu = 0;
        }
        #region 时速显示
        if (iskaishi)
        {
            // The speed shown is 30 times the acceleration value while accelerating, otherwise 30
            // times playerspeed, rounded to a whole number; for example, 4.2 gives 126, followed
            // by the random two digits and KM/H.
            if (player.iskaishijiasu)
            {
                speedText.text = (player.jiasudu * 30f).ToString("0.") + "." + suijishu.ToString("00") + "KM/H";
            }
            else if (!player.iskaishijiasu)
            {
                speedText.text = (player.playerspeed * 30f).ToString("0.") + "." + suijishu.ToString("00") + "KM/H";
            }
        }
        #endregion
        #region 连击次数
        if (lianjicishu < 10)
        {
            defenbeishu = 1;
        }
        else if (lianjicishu >= 10 && lianjicishu < 30)
        {
            defenbeishu = 2;
        }
        else
        {
            defenbeishu = 3;
        }
        #endregion

        #region 本局积分
        try
        {
            // Online, player is null until Startgame assigns the local racer, so the exception is
            // swallowed instead of stopping the rest of Update.
            playerScoreText.text = Language.Get("Score") + ((int)player.transform.position.z - playerZzhouchu + playerScore);
        }
        catch { }

        #endregion
        #region 名次
        // Ranks stop updating once the game controller marks the race finished, which freezes the
        // final order that UIFinish and GambleEnd read.
        if (!gamecontroller.gameFinsh)
        {
            Paixu();
        }

        #endregion
    }

    // 开始游戏
    public void Startgame()
    {
        if (PhotonNetwork.connected)
        {
            // Online races take the stake from the stored OnlineGambleMoney value instead of the
            // start panel.
            gambleGold = PlayerPrefs.GetInt("OnlineGambleMoney");

        }
        gamecontroller.isover = false;
        uIStartGambleGold.SetActive(false);
        uIStartCountDown.SetActive(true);
        // Fills wanjia and lays out the rank badges before the countdown.
        Mingci();
        if (PhotonNetwork.connected)
        {
            foreach (Transform wj in wanjia)
            {
                // Only the racer owned by this client becomes player; its start z becomes the base
                // for scoring.
                if (wj.GetComponent<PhotonView>().isMine)
                {
                    texiaodaoshu.position = new Vector3(wj.transform.position.x, texiaodaoshu.position.y, wj.transform.position.z + 10);
                    player = wj.GetComponent<PlayerControl>();
                    playerZzhouchu = (int)player.transform.position.z;
                    player.enabled = false;
                }
            }
        }
        // Started by name, so it could also be stopped by name.
        StartCoroutine("CountDown");
    }

    public void NetstartGame()
    {
        Netzanting.SetActive(false);
        netzantingUI.SetActive(false);
        // Starts the race after a 1-second delay once the network pause panels are hidden.
        Invoke("Startgame", 1f);
    }

    IEnumerator CountDown()
    {
        iskaishi = false;
        if (PhotonNetwork.connected)
        {
            // yield return 1 waits one frame, so this polls each frame until the number of
            // PhotonView objects matches the room's player count.
            while (FindObjectsOfType<PhotonView>().Length != PhotonNetwork.playerList.Length)
            {
                yield return 1;
            }
        }
        yield return new WaitForSeconds(1.0f);
        texiaodaoshu.gameObject.SetActive(true);
        uIStartCountDownImage[0].SetActive(true);
        // Each countdown image shrinks to zero over 1 second with an OutExpo ease; the first three
        // play sound 4 and the last plays sound 5.
        Tweener t = uIStartCountDownImage[0].GetComponent<RectTransform>().DOScale(Vector3.zero, 1.0f);
        menuSound.PlaySound(4);
        t.SetEase(Ease.OutExpo);
        yield return new WaitForSeconds(1.0f);
        uIStartCountDownImage[0].SetActive(false);
        uIStartCountDownImage[1].SetActive(true);

        // Deactivating and reactivating the effect object makes its components run their enable
        // logic again for each count.
        texiaodaoshu.gameObject.SetActive(false);
        texiaodaoshu.gameObject.SetActive(true);
        Tweener t1 = uIStartCountDownImage[1].GetComponent<RectTransform>().DOScale(Vector3.zero, 1.0f);
        menuSound.PlaySound(4);
        t1.SetEase(Ease.OutExpo);
        yield return new WaitForSeconds(1.0f);
        uIStartCountDownImage[1].SetActive(false);
        uIStartCountDownImage[2].SetActive(true);

        texiaodaoshu.gameObject.SetActive(false);
        texiaodaoshu.gameObject.SetActive(true);
        Tweener t2 = uIStartCountDownImage[2].GetComponent<RectTransform>().DOScale(Vector3.zero, 1.0f);
        menuSound.PlaySound(4);
        t2.SetEase(Ease.OutExpo);
        yield return new WaitForSeconds(1.0f);
        uIStartCountDownImage[2].SetActive(false);
        uIStartCountDownImage[3].SetActive(true);
        texiaodaoshu.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        texiaodaoshu.gameObject.SetActive(false);
        texiaodaoshu.gameObject.SetActive(true);
        Tweener t3 = uIStartCountDownImage[3].GetComponent<RectTransform>().DOScale(Vector3.zero, 1.0f);
        menuSound.PlaySound(5);
        t3.SetEase(Ease.OutExpo);
        yield return new WaitForSeconds(1.0f);
        uIStartCountDownImage[3].SetActive(false);
        uIStart.SetActive(false);
        uICombat.SetActive(true);
        GameObject.Find("BG_Audio").GetComponent<Musicjiaoben>().Bofangbeijing(1);

        // With the tutorial flag at 1, the racers are released at once; any other value shows the
        // tutorial, and the racers stay disabled until step 2 of ButtonGameTutorialContinue.
        if (PlayerPrefs.GetInt("GameTutorial") == 1)
        {
            player.enabled = true;
            if (PhotonNetwork.connected)
            {
                // Turns off the local racer's ParticleNetwork component once the race starts.
                player.gameObject.GetComponent<ParticleNetwork>().enabled = false;
            }
            player.playerspeed = player.initialPlayerSpeed;

            foreach (AI aiRacer in FindObjectsOfType<AI>())
            {
                aiRacer.enabled = true;
            }
        }
        else
        {
            gameTutorialCombat.SetActive(true);
        }
        iskaishi = true;
    }

    /// <summary>
    /// Steps 0 and 1 swap to the next panel, and step 2 hides panel 2 and releases the racers. From
    /// step 3, each call alternately shows and hides one panel, 3 through 7: for example, step 5
    /// shows panel 4 and step 6 hides it. Step 12 hides panel 7 and enables the racers again. Calls
    /// after step 12 match no case, so step stays at 13, and that value is saved again on each
    /// call.
    /// </summary>
    public void ButtonGameTutorialContinue()
    {
        switch (step)
        {
            case 0:
                gameTutorialCombatSteps[step].SetActive(false);
                step++;
                gameTutorialCombatSteps[step].SetActive(true);
                break;
            case 1:
                gameTutorialCombatSteps[step].SetActive(false);
                step++;
                gameTutorialCombatSteps[step].SetActive(true);
                break;
            case 2:
                gameTutorialCombatSteps[step].SetActive(false);
                step++;
                //player playerspeed
                player.enabled = true;
                player.playerspeed = player.initialPlayerSpeed;
                //enemy run
                foreach (AI aiRacer in aiRacers)
                {
                    aiRacer.enabled = true;
                }
                break;
            case 3:
                gameTutorialCombatSteps[step].SetActive(true);
                step++;
                break;
            case 4:
                gameTutorialCombatSteps[step - 1].SetActive(false);
                step++;
                break;
            case 5:
                gameTutorialCombatSteps[step - 1].SetActive(true);
                step++;
                break;
            case 6:
                gameTutorialCombatSteps[step - 2].SetActive(false);
                step++;
                break;
            case 7:
                gameTutorialCombatSteps[step - 2].SetActive(true);
                step++;
                break;
            case 8:
                gameTutorialCombatSteps[step - 3].SetActive(false);
                step++;
                break;
            case 9:
                gameTutorialCombatSteps[step - 3].SetActive(true);
                step++;
                break;
            case 10:
                gameTutorialCombatSteps[step - 4].SetActive(false);
                step++;
                break;
            case 11:
                gameTutorialCombatSteps[step - 4].SetActive(true);
                step++;
                break;
            case 12:
                gameTutorialCombatSteps[step - 5].SetActive(false);
                player.enabled = true;
                foreach (AI aiRacer in aiRacers)
                {
                    aiRacer.enabled = true;
                }
                step++;
                break;
        }
        PlayerPrefs.SetInt("jiaochengjindu", step);
    }

    public void UIStartGambleGoldButton(int i)
    {
        // This local shadows the gold field, so picking a stake never touches the coins collected
        // in the race.
        int gold = 0;
        switch (i)
        {
            case 0:
                gold = 0;
                break;
            case 1:
                GambleGoldbutton1.text = GambleGoldMoney1.ToString();
                gold = GambleGoldMoney1;
                // Only choice 1 updates the reward texts; a stake of 100 shows 300, 200 and 100
                // for first, second and third place.
                jiangli1.text = Language.Get("JIANGLIJINBI1") +  gold * 3;
                jiangli2.text = Language.Get("JIANGLIJINBI2") + gold * 2;
                jiangli3.text = Language.Get("JIANGLIJINBI3") +  gold;
                break;
            case 2:
                GambleGoldbutton2.text = GambleGoldMoney2.ToString();
                gold = GambleGoldMoney2;
                break;
            case 3:
                GambleGoldbutton3.text = GambleGoldMoney3.ToString();
                gold = GambleGoldMoney3;
                break;
        }

        // A stake larger than the stored total is refused.
        if (PlayerPrefs.GetInt("_gold") < gold)
        {
            // The previously chosen stake stays in place while the warning panel is open.
            uIStartGoldInadequate.SetActive(true);
        }
        else
        {
            gambleGold = gold;
            GambleGold.text = "" + gambleGold;

        }
    }

    public void UIStartGambleInadequateBack()
    {
        uIStartGoldInadequate.SetActive(false);
    }

    //额外功能（包括暂停、继续、重玩）

    public void SlowDown()
    {
        StartCoroutine(SlowDown_());
    }

    /// <summary>
    /// Restores base speed on release unless DaojuTrue or SpeedUpFlage is set.
    /// </summary>
    public void SlowDownButtonUp()
    {
        if (!player.DaojuTrue)
        {
            if (!player.SpeedUpFlage)
            {
                player.playerspeed = player.initialPlayerSpeed;
            }

        }

    }
    /// <summary>
    /// Unless DaojuTrue is set, calls ColseSpeed on the player, then sets speed to 10 below the
    /// initial value.
    /// </summary>
    public void SlowDownButtonDown()
    {
        if (!(player.DaojuTrue))
        {
            player.ColseSpeed();
            player.playerspeed = player.initialPlayerSpeed;
            player.playerspeed -= 10;
        }
    }
    IEnumerator SlowDown_()
    {
        if (player.playerspeed > 0)
        {

            // There is no yield inside this loop, so the speed drops to 10 below the initial value
            // within a single frame; if it is already lower, the loop does nothing. The speed
            // returns to the initial value 2 seconds later.
            while (player.playerspeed > (player.initialPlayerSpeed - 10))
            {
                player.playerspeed--;
            }
            yield return new WaitForSeconds(2.0f);
            player.playerspeed = player.initialPlayerSpeed;
        }
    }

    #region 小地图
    /// <summary>
    /// Adds each racer in aiplayer to wanjia once, skipping ones already listed, and sorts them.
    /// For each of the first five entries, it moves the badge for that entry's rank to slot i and
    /// writes a name on it: the Photon nickname online, otherwise the assigned playerName. It also
    /// shows the highlight image for the local racer, which is the PhotonView that is mine online
    /// or the object on layer 8 offline. wanjia must hold at least five entries.
    /// </summary>
    private void Mingci()
    {
        //小地图
        foreach (Transform pa in aiplayer)
        {
            if (wanjia.Contains(pa))
            {
                continue;
            }
            wanjia.Add(pa);

        }
        if (!gamecontroller.gameFinsh)
        {
            Paixu();
        }


        for (int i = 0; i < 5; i++)
        {
            mingciUI[wanjia[i].GetComponent<Mingcishezhi>().mingci].position = mingciPos[i].position; //间距只有50//遍历显示正在比赛的角色 
            if (PhotonNetwork.connected)
            {
                mingciUI[wanjia[i].GetComponent<Mingcishezhi>().mingci].Find("Text").GetComponent<Text>().text = wanjia[i].GetComponent<PhotonView>().owner.NickName;
                wanjia[i].GetComponent<Mingcishezhi>().playerName = wanjia[i].GetComponent<PhotonView>().owner.NickName;
                if (wanjia[i].GetComponent<PhotonView>().isMine)
                {
                    mingciUI[wanjia[i].GetComponent<Mingcishezhi>().mingci].Find("Image").gameObject.SetActive(true);
                }
            }
            else
            {
                mingciUI[wanjia[i].GetComponent<Mingcishezhi>().mingci].Find("Text").GetComponent<Text>().text = wanjia[i].GetComponent<Mingcishezhi>().playerName;
                if (wanjia[i].gameObject.layer == 8)
                {
                    mingciUI[wanjia[i].GetComponent<Mingcishezhi>().mingci].Find("Image").gameObject.SetActive(true);
                }
            }
            // Records the starting rank in mingci2 and the list slot in playerID.
            wanjia[i].GetComponent<Mingcishezhi>().mingci2 = wanjia[i].GetComponent<Mingcishezhi>().mingci;
            wanjia[i].GetComponent<Mingcishezhi>().playerID = i;
        }
    }
    private void Paixu()
    {
        // Sorts by z in descending order, with null entries placed first; for example, z values
        // 120, 80 and 95 give the order 120, 95, 80 and ranks 0, 1 and 2.
        wanjia.Sort((a, b) =>
        {
            if (a == null)
            {
                return -1;
            }
            if (b == null)
            {
                return 1;
            }
            return b.transform.position.z.CompareTo(a.position.z);
        });
        for (int i = 0; i < wanjia.Count; i++)
        {
            // The first entry whose rank cannot be written ends the loop, and the entries after it
            // keep their previous ranks.
            try
            {
                wanjia[i].GetComponent<Mingcishezhi>().mingci = i;
            }
            catch
            {
                break;
            }
        }
    }
    #endregion 小地图

    #region OL
    public void Lianjicishuchuan()
    {
        // Restarting by name cancels the running fade, so each new hit within about 5.5 seconds
        // keeps the combo going instead of resetting it.
        StopCoroutine("Lianjixiaoguo");
        StartCoroutine("Lianjixiaoguo");
    }

    /// <summary>
    /// A coin pickup counts as a combo hit, then runs the coin fly-in.
    /// </summary>
    public void zengjiajinbi()
    {
        StopCoroutine("Lianjixiaoguo");
        StartCoroutine("Lianjixiaoguo");
        StartCoroutine("jinbixiaoguo");
    }

    IEnumerator Lianjixiaoguo()
    {
        shijian = 1;
        ComboText.color = new Color(1, 1, 1, 1);

        lianjicishu++;
        ComboText.text = "X " + lianjicishu;
        ComboText.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0f);
        ComboText.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.2f);

        yield return new WaitForSeconds(0.2f);
        ComboText.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f);
        yield return new WaitForSeconds(0.3f);
        // The alpha falls by 0.2 per second, so a full fade takes about 5 seconds after the
        // 0.5-second pop animation; only a fade that runs to completion resets the combo count.
        while (shijian > 0)
        {
            shijian -= Time.deltaTime * 0.2f;
            ComboText.color = new Color(1, 1, 1, shijian);
            yield return 1;
        }

        lianjicishu = 0;
    }

    IEnumerator jinbixiaoguo()
    {
        // The coin is placed at the screen-center coordinates, moved under the combat UI, and
        // flies to goldPos while it spins and grows over 0.5 seconds.
        GameObject jb = Instantiate(goldPrefib, new Vector2(Screen.width / 2f, Screen.height / 2f), Quaternion.identity);
        jb.transform.parent = uICombat.transform;
        jb.transform.DOMove(goldPos.transform.position, 0.5f);
        jb.transform.DORotate(new Vector3(0, -180f, 0), 0.5f);
        jb.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.5f);
        yield return new WaitForSeconds(0.5f);
        Destroy(jb);
        // The coin total rises only after the animation, and each coin also adds 3 item points,
        // which the current combo multiplier scales.
        gold += (int)GameManager.creditMultiplier;
        PlayZongFenshu(3);
        goldText.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.1f);
        goldText.text = "" + gold;
        yield return new WaitForSeconds(0.1f);
        goldText.transform.DOScale(new Vector3(1f, 1f, 1f), 0.1f);
    }

    IEnumerator chidaoju(int jiafen)
    { // 吃道具
        // For example, with a combo of 15 the multiplier is 2, so a call with 3 adds 6 points.
        playerScore += jiafen * defenbeishu;
        playerScoreText.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f);
        yield return new WaitForSeconds(0.2f);
        playerScoreText.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.2f);
    }
    public void PlayZongFenshu(int fenshu)
    {
        StartCoroutine(chidaoju(fenshu));
    }
    /// <summary>
    /// StartLoad runs up to its first yield right away, so the MainUI load is requested before the
    /// disconnect call on the next line.
    /// </summary>
    public void UIPauseBackMainUIButton()
    {
        uIPause.SetActive(false);
        uI10LoadScene.SetActive(true);
        StartCoroutine("StartLoad");
        PhotonNetwork.Disconnect();
    }

    public void UIPauseContinueButton()
    {
        uIPause.SetActive(false);
        uICombat.SetActive(true);
        foreach (Transform players in aiplayer)
        {
            if (players.gameObject.GetComponent<PlayerControl>())
            {
                players.gameObject.GetComponent<PlayerControl>().enabled = true;
            }
            if (players.gameObject.GetComponent<AI>())
            {
                players.gameObject.GetComponent<AI>().enabled = true;
            }
        }
    }

    public void UIPauseResetButton()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void JixuNetGameUI()
    {
        Netzanting.SetActive(false);
        netzantingUI.SetActive(false);
    }
    /// <summary>
    /// Toggles the global listener volume between 0 and 1, storing 0 in soundOff when muting and 1
    /// when unmuting. Only an exact volume of 1 counts as on, so any other volume is restored to 1.
    /// When the key is missing it is created first, and then the same toggle runs.
    /// </summary>
    public void UIPauseSilenceButton()
    {
        if (PlayerPrefs.HasKey("soundOff"))
        {
            if (AudioListener.volume == 1f)
            {
                AudioListener.volume = 0f;
                PlayerPrefs.SetInt("soundOff", 0);
                uIPauseSilenceButton.image.sprite = uIPauseSilenceButtonOff;
            }
            else
            {
                AudioListener.volume = 1f;
                PlayerPrefs.SetInt("soundOff", 1);
                uIPauseSilenceButton.image.sprite = uIPauseSilenceButtonOn;
            }
        }
        else
        {
            PlayerPrefs.SetInt("soundOff", 1);
            if (AudioListener.volume == 1f)
            {
                AudioListener.volume = 0f;
                PlayerPrefs.SetInt("soundOff", 0);
                uIPauseSilenceButton.image.sprite = uIPauseSilenceButtonOff;
            }
            else
            { 
                AudioListener.volume = 1f;
                PlayerPrefs.SetInt("soundOff", 1);
                uIPauseSilenceButton.image.sprite = uIPauseSilenceButtonOn;
            }
        }
    }



    public void UIFinishContinueButton()
    {
        
        uIFinish.SetActive(false);
        uI10LoadScene.SetActive(true);
        StartCoroutine("StartLoad");
        if (PhotonNetwork.connected)
        {
            // Online, any child named Main Camera is detached from the racer objects before the
            // disconnect.
            foreach (Transform wj in wanjia)
            {
                if (wj.Find("Main Camera"))
                {
                    wj.Find("Main Camera").parent = null;
                }
            }
            PhotonNetwork.Disconnect();
        }
    }

    IEnumerator StartLoad()
    {
        if (PhotonNetwork.connected)
        {
           
            PhotonNetwork.Disconnect();
        }
        // Switches the background music to track 0 before loading MainUI.
        GameObject.Find("BG_Audio").GetComponent<Musicjiaoben>().Bofangbeijing(0);
        SceneManager.LoadScene("MainUI");
        yield return new WaitForSeconds(0.1f);
    }
    private void SetLoadingPercentage(float t)
    {
        // Maps a 0 to 100 percentage to the image's 0 to 1 fill; for example, 50 gives 0.5.
        jindutiaoima.fillAmount = t / 100;
    }
    //重玩按钮
    public void UIFinishResetButton()
    {
        // GambleEnd has already saved this race's coins and payout when the finish panel shows.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Chinese shows the 1-based rank in the 第N名 form; other languages use English words for ranks
    /// 0 to 4, and a higher rank leaves the text unchanged. A race not marked finished counts as a
    /// defeat and zeroes the stake before GambleEnd pays out.
    /// </summary>
    public void UIFinish()
    {
        //求名次

        if (PlayerPrefs.GetString("YUYANNAGE").Equals("ZH"))
        {
            mingcitex.text = "第" + (player.GetComponent<Mingcishezhi>().mingci + 1) + "名";
        }
        else
        {
            switch (player.GetComponent<Mingcishezhi>().mingci)
            {
                case 0:
                    mingcitex.text = "First";
                    break;
                case 1:
                    mingcitex.text = "Second";
                    break;
                case 2:
                    mingcitex.text = "Third";
                    break;
                case 3:
                    mingcitex.text = "Fourth";
                    break;
                case 4:
                    mingcitex.text = "Fifth";
                    break;
                default:
                    break;
            }
        }

        if (gamecontroller.gameFinsh)
        {
            TextFinsh.text = Language.Get("Succeed");
        }
        else
        {
            TextFinsh.text = Language.Get("Defeated");
            gambleGold = 0;
        }
        StartCoroutine("jieshupaimingzong");
    }

    IEnumerator jieshupaiming(Text tex)
    {
        tex.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f);
        yield return new WaitForSeconds(0.2f);
        tex.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.2f);
    
    }
    /// <summary>
    /// Mathf.Lerp(value, 0, t) equals value times (1 - t), with t clamped to the 0 to 1 range, so
    /// the text counts up from 60% to 100% of value over 0.4 seconds; for a value of 1000 it starts
    /// near 600 and ends at 1000.
    /// </summary>
    IEnumerator jieshupaiming2(Text tex, int value)
    {
        float times = 0.4f;
        menuSound.PlaySound(8);
        while (times > 0)
        {
            times -= Time.deltaTime;
            tex.text = Mathf.Lerp(value, 0, times).ToString("0");
            yield return 1;
        }
    }


    /// <summary>
    /// Settles gold through GambleEnd first, waiting 2 seconds on a defeat and none on a success,
    /// then swaps to the finish panel. It reveals the score, coins and payout 0.6 seconds apart and
    /// shows the finish button last.
    /// </summary>
    IEnumerator jieshupaimingzong()
    {
        if (!gamecontroller.gameFinsh)
        {
            GambleEnd();
            yield return new WaitForSeconds(2.0f);
            menuSound.PlaySound(9);
        }
        else
        {
            GambleEnd();
            yield return new WaitForSeconds(0f);
            menuSound.PlaySound(9);
        }

        uICombat.SetActive(false);
        uIFinish.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        StartCoroutine("jieshupaiming", uIFinishgrade);
        // Uses the same formula as the live score: whole z distance from the start plus item
        // points.
        StartCoroutine(jieshupaiming2(uIFinishgrade, (int)player.transform.position.z - playerZzhouchu + playerScore));
        yield return new WaitForSeconds(0.6f);
        StartCoroutine("jieshupaiming", uIFinishgold);
        StartCoroutine(jieshupaiming2(uIFinishgold, gold));
        yield return new WaitForSeconds(0.6f);
        StartCoroutine("jieshupaiming", uIFinishgoldJL);
        StartCoroutine(jieshupaiming2(uIFinishgoldJL, gambleGold));
        yield return new WaitForSeconds(0.6f);
        wanchengBtn.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        menuSound.PlaySound(11);
    }
    #endregion
    #region 时间暂停
    public void TimeStop()
    {
    }
    #endregion

    public void PlayMenuSound(int i)
    {
        menuSound.PlaySound(i);
    }

    /// <summary>
    /// Pays out once per scene load. Offline and in OnlineMode 1, ranks 0, 1 and 2 multiply the
    /// stake by 3, 2 and 1, and any other rank pays 0. OnlineMode 2 triples the stake only for rank
    /// 0 and leaves it unchanged for other ranks, and other online modes leave it unchanged. For
    /// example, offline with a stake of 100, rank 1 and 12 coins, the stored _gold rises by 212.
    /// </summary>
    public void GambleEnd()
    {
        if (gambleEndFlage)
        {
            if (PhotonNetwork.connected)
            {
                if (PlayerPrefs.GetInt("OnlineMode") == 1)
                {
                    switch (player.GetComponent<Mingcishezhi>().mingci)
                    {
                        case 0:
                            gambleGold = gambleGold * 3;
                            break;
                        case 1:
                            gambleGold = gambleGold * 2;
                            break;
                        case 2:
                            gambleGold = gambleGold;
                            break;
                        default:
                            gambleGold = 0;
                            break;
                    }
                }
                else if (PlayerPrefs.GetInt("OnlineMode") == 2)
                {
                    switch (player.GetComponent<Mingcishezhi>().mingci)
                    {
                        case 0:
                            gambleGold = gambleGold * 3;
                            break;
                      
                    }
                }
            }
            else
            {
                switch (player.GetComponent<Mingcishezhi>().mingci)
                {
                    case 0:
                        gambleGold = gambleGold * 3;
                        break;
                    case 1:
                        gambleGold = gambleGold * 2;
                        break;
                    case 2:
                        gambleGold = gambleGold;
                        break;
                    default:
                        gambleGold = 0;
                        break;
                }
            }
            gambleEndFlage = false;

            PlayerPrefs.SetInt("_gold", PlayerPrefs.GetInt("_gold") + gambleGold + gold);
        }


    }
    
}
