/*
 * Sits on each networked player object and splits local from remote copies in Awake. The owned
 * copy becomes LocalPlayerInstance, turns its camera on and moves to a spawn point chosen by its
 * rank among actor IDs, while remote copies turn their camera off. isReady is synced through
 * OnPhotonSerializeView, and four RPCs forward actions to PlayerControl.
 */
using System.Collections.Generic;
using Photon;
using ExitGames.Client.Photon;
using UnityEngine;

public class PlayerNetworkManager :PunBehaviour, IPunObservable
{ 
    [Tooltip("The local player instance. Use this to know if the local player is represented in the Scene")]
    public static GameObject LocalPlayerInstance;

    public GameObject mainCamera;
    private Gamecontroller gamecontroller;
    public PlayerControl playerControl;
    
    private PhotonPlayer[] playerList;
    private Vector3 correctPlayerPos = Vector3.zero;
    private Quaternion correctPlayerRot = Quaternion.identity;
    public List<PhotonPlayer> players = new List<PhotonPlayer>();
    public GameObject cube;
    bool IsFiring;
    public bool misslileFireFlage;
    public bool superMisslileFireFlage;
    public bool shieldOpenFlage;
    public bool speedUpOpenFlage;    
    public bool isReady;

	void Awake ()
    {
        // Ownership is checked in Awake so only the local copy claims LocalPlayerInstance and the
        // camera; gamecontroller must be found before PlayerSort reads its spawn points.
        if (photonView.isMine)
        {
            LocalPlayerInstance = this.gameObject;      
            mainCamera.SetActive(true);          
            gamecontroller = GameObject.Find("gamecontroller").GetComponent<Gamecontroller>();
            PlayerSort();
        }
        else
        {
            mainCamera.SetActive(false);
        }       
    }

    private void Start()
    {
        cube.SetActive(false);
        isReady = true;
    }
    // Update is called once per frame
    void Update () {
        
    }

    private void ProcessInputs()
    {
        
        if (Input.GetButtonDown("Fire1"))
        {
        }       
    }

    public void PlayerSort()
    {
        playerList= PhotonNetwork.playerList;
        
        Debug.Log("playerList "+ playerList.Length);

        foreach (var item in playerList)
        {
            Debug.Log("排序前playerID" + item.ID);

            if (!players.Contains(item))
            {
                players.Add(item);
            }
        }

        // Sorting by actor ID gives every client the same ranks, so each player gets its own spawn
        // point: IDs 5, 2, 8 sort to 2, 5, 8, and actor 8 takes playerTransform[2].
        players.Sort((PhotonPlayer x, PhotonPlayer y) =>
        {
            return x.ID.CompareTo(y.ID);
        });

        for (int i = 0; i < players.Count; i++)
        {     
            // Matched by actor ID, which is unique in the room even when nicknames repeat.
            if (players[i].ID == PhotonNetwork.player.ID)
            {
                this.transform.position = gamecontroller.playerTransform[i].transform.position;
            }
            Debug.Log("排序后playerID" + players[i].ID);
        }
        
        Debug.Log("PhotonView.viewID" + gameObject.GetComponent<PhotonView>().viewID);
        
    }

    public  void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // Writer and reader must handle the same values in the same order; only isReady is sent.
        if (stream.isWriting)//如果正在写入
        {
            stream.SendNext( isReady);             
        }
        else
        {            
            isReady = (bool)stream.ReceiveNext();                           
        }
    }

    /// <summary>
    /// Each RPC runs on the receiving clients and calls the matching PlayerControl method.
    /// </summary>
    [PunRPC]
    private void MisslileFire()
    {
        playerControl.DaQianFrist();
    }

    [PunRPC]
    private void SuperMisslileFire()
    {      
        playerControl.DaFrist();
    }

    [PunRPC]
    private void ShieldOpen()
    {       
        playerControl.ShieldOpen();
    }

    [PunRPC]
    private void SpeedUp()
    {       
        playerControl.Danqijiasu();
    }    
}
