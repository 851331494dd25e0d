/*
 * Shows and hides the main menu's panels and keeps the gold count in PlayerPrefs under "_gold".
 * Each purchase or reward method adds a fixed amount through Jiajinbi, which saves the new total
 * and writes it into goldText. The static instece points at the last UImain to wake.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu's panels and gold, on the same object as NetworkLauncher.
/// </summary>
public class UImain : MonoBehaviour
{
    public static UImain instece;
    public string _gameVersion = "1.0";

    public GameObject uI1main;
    public GameObject uI3Network;
    public GameObject uI6Airship;
    public GameObject uI8GoldDeficit;
    public GameObject uI10LoadScene;
    public GameObject ui12obj;          //飞走的飞船
    public GameObject uIGoumaiShibai;   //购买失败
    public GameObject airShip;
    public Image jindutiao;
    public int uI3Mode1GambleMoney;
    public int uI3Mode2GambleMoney;
    public Text goldText;
    public Text feijiname;

    void Awake()
    {
        instece = this;
    }

    //连接成功后选择飞船
    public void NetFeiji()
    {
        uI6Airship.SetActive(true);
        airShip.SetActive(true);
        // Needs a TouchAndRotate on airShip and a NetworkLauncher on this same object, or this
        // throws.
        airShip.GetComponent<TouchAndRotate>().rotate = true;
        GetComponent<NetworkLauncher>().ConfirmationLink.SetActive(true);
    }

    public void NetGamefeichuan()
    {
        ui12obj.SetActive(true);
    }

    public void GoldRefresh()
    {
        goldText.text = PlayerPrefs.GetInt("_gold").ToString();
    }

    public void Shibaigoumai()
    {
        uIGoumaiShibai.SetActive(true);
    }

    public void Goumaichenggeng1()
    {
        Jiajinbi(1000);
    }

    public void Goumaichenggeng2()
    {
        Jiajinbi(3000);
    }

    public void Goumaichenggeng3()
    {
        Jiajinbi(6000);
    }

    public void Goumaichenggeng4()
    {
        Jiajinbi(12000);
    }

    public void Bofangshipinjiangli()
    {
        Jiajinbi(200);
    }

    private void Jiajinbi(int jinbi)
    {
        // Adding 3000 to a saved 500 stores 3500; with no saved value GetInt gives 0.
        PlayerPrefs.SetInt("_gold", PlayerPrefs.GetInt("_gold") + jinbi);
        GoldRefresh();
    }
}
