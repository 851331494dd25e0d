/*
 * Moves the racer each frame along z at its normal or boost speed and along x by the controller's
 * steering value, both scaled by frame time. Boost and shield are timed coroutines started by
 * name, so calling again restarts the timer instead of stacking. Missile targets come from the
 * racer order in UICombat.instance.wanjia.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The player's racer: flies forward, steers with the Gamecontroller's value, boosts, raises its
/// shield and fires missiles at the racers ahead.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    public float playerspeed;
    public float initialPlayerSpeed;
    public float jiasudu;          //加速时的速度
    public bool iskaishijiasu;
    public bool SpeedUpFlage;
    public bool DaojuTrue;         //护盾
    private Gamecontroller gamecontroller;

    void Awake()
    {
        // Needs an object named gamecontroller with a Gamecontroller; otherwise Find gives null
        // and GetComponent throws.
        gamecontroller = GameObject.Find("gamecontroller").GetComponent<Gamecontroller>();
        // Online, another client's racer is driven by the network.
        if (PhotonNetwork.connected && GetComponent<PhotonView>() && !GetComponent<PhotonView>().isMine)
        {
            enabled = false;
        }
    }

    void Update()
    {
        float speed = iskaishijiasu ? jiasudu : playerspeed;
        transform.position += new Vector3(gamecontroller.Movevilue, 0, speed) * Time.deltaTime;
    }

    public void Danqijiasu()
    {
        // Stopping first restarts the three seconds: boosts at t = 0 and t = 2 end at t = 5.
        StopCoroutine("Jiasu");
        StartCoroutine("Jiasu");
    }

    IEnumerator Jiasu()
    {
        iskaishijiasu = true;
        SpeedUpFlage = true;
        yield return new WaitForSeconds(3f);
        ColseSpeed();
    }

    public void ColseSpeed()
    {
        // Also ends a running boost early, before its three seconds pass.
        StopCoroutine("Jiasu");
        iskaishijiasu = false;
        SpeedUpFlage = false;
    }

    public void ShieldOpen()
    {
        StopCoroutine("Hudun");
        StartCoroutine("Hudun");
    }

    IEnumerator Hudun()
    {
        DaojuTrue = true;
        yield return new WaitForSeconds(5f);
        DaojuTrue = false;
    }

    //打前一名
    public void DaQianFrist()
    {
        int mingci = UICombat.instance.wanjia.IndexOf(transform);
        // Index 0 (leading) or −1 (not listed) fires nothing; index 2 targets the racer at index
        // 1.
        if (mingci > 0)
        {
            gamecontroller.MisslileFire(gameObject, UICombat.instance.wanjia[mingci - 1]);
        }
    }

    //打第一名
    public void DaFrist()
    {
        if (UICombat.instance.wanjia.IndexOf(transform) > 0)
        {
            gamecontroller.SuperMisslileFire(gameObject, UICombat.instance.wanjia[0]);
        }
    }
}
