/*
 * Turns this object every frame to face a PlayerControl that is chosen once in Start.
 */
using UnityEngine;

public class Xiangjigensui : MonoBehaviour {

    public Transform plc;

    void Start()
    {
        // Online, the last enabled PlayerControl found wins; offline, whichever one
        // FindObjectOfType returns is used.
        if (PhotonNetwork.connected)
        {
            PlayerControl[] playerControls = FindObjectsOfType<PlayerControl>();
            foreach (var item in playerControls)
            {
                if (item.enabled)
                {
                    plc = item.transform;
                }
            }
        }
        else
        {
            plc = FindObjectOfType<PlayerControl>().transform;
        }
    }
    void Update ()
    {
        // Errors such as a missing target are swallowed, so the object simply stops turning.
        try
        {
            this.transform.LookAt(plc.transform);
        }
        catch
        {

        }
        
    }
}
