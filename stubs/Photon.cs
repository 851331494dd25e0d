// Stand-in for Photon PUN and the Photon Cloud (not Photon itself): the client calls that the game
// makes, with the server held in memory in this process. PhotonServer is the stand-in's own: through
// it the host acts as the other clients.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    public class Hashtable : System.Collections.Hashtable { }
}

namespace Photon
{
    public class PunBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }

        public virtual void OnConnectedToPhoton() { }
        public virtual void OnConnectionFail(DisconnectCause cause) { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnPhotonCreateRoomFailed(object[] codeAndMsg) { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
        public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }
    }
}

public enum CloudRegionCode { eu, us, asia, jp, au, usw, sa, cae, kr, @in, ru, rue }

public enum DisconnectCause { DisconnectByServerTimeout, DisconnectByClientTimeout, ExceptionOnConnect, InternalReceiveException }

public enum PhotonTargets { All, Others, MasterClient }

[AttributeUsage(AttributeTargets.Method)]
public sealed class PunRPC : Attribute { }

public class TypedLobby { }

public class RoomOptions
{
    public byte MaxPlayers;
    public ExitGames.Client.Photon.Hashtable CustomRoomProperties;
}

public class PhotonPlayer
{
    public int ID { get; internal set; }
    public string NickName { get; set; }
    public ExitGames.Client.Photon.Hashtable CustomProperties { get; internal set; } = new ExitGames.Client.Photon.Hashtable();
    public PhotonPlayer(int id, string nickName) { ID = id; NickName = nickName; }
}

public class Room
{
    public string Name { get; internal set; }
    public bool IsOpen { get; set; } = true;
    public byte MaxPlayers { get; internal set; }
    public ExitGames.Client.Photon.Hashtable CustomProperties { get; internal set; }
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal int lastActor;

    internal PhotonPlayer Add(PhotonPlayer player)
    {
        player.ID = ++lastActor;
        players.Add(player);
        return player;
    }
}

public interface IPunObservable
{
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}

public struct PhotonMessageInfo { }

// Written in order by one side and read back in the same order by the other.
public class PhotonStream
{
    readonly Queue<object> data;
    public bool isWriting { get; }
    public PhotonStream(bool write, object[] incomingData) { isWriting = write; data = new Queue<object>(incomingData ?? new object[0]); }
    public void SendNext(object obj) { data.Enqueue(obj); }
    public object ReceiveNext() { return data.Dequeue(); }
    public object[] ToArray() { return data.ToArray(); }
}

public class PhotonView : MonoBehaviour
{
    public PhotonPlayer owner { get; set; }
    public int viewID { get; set; }
    /// <summary>
    /// True only when owner is this client's player object; PUN also counts a scene view with no
    /// owner as mine on the master client.
    /// </summary>
    public bool isMine { get { return owner == PhotonNetwork.player; } }

    // Calls the [PunRPC] method of that name on this view's object, as an arriving RPC does.
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        // The target is ignored and the call runs at once on this client only, even for Others,
        // which PUN never runs locally, and no other client receives it.
        foreach (MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.IsDefined(typeof(PunRPC))) m.Invoke(b, parameters.Length == 0 ? null : parameters);
        }
    }
}

public static class PhotonNetwork
{
    internal static readonly List<Room> rooms = new List<Room>();
    static readonly List<Action> queue = new List<Action>();
    static int roomNames;
    static bool connecting;

    static PhotonNetwork()
    {
        Host.tick += Deliver;
        Host.reset += () =>
        {
            rooms.Clear();
            queue.Clear();
            connected = connecting = false;
            room = null;
            player = new PhotonPlayer(-1, "");
            automaticallySyncScene = false;
            InstantiateInRoomOnly = false;
        };
    }

    public static bool connected { get; private set; }
    public static bool automaticallySyncScene { get; set; }
    public static bool InstantiateInRoomOnly { get; set; }
    public static Room room { get; private set; }
    public static PhotonPlayer player { get; private set; } = new PhotonPlayer(-1, "");
    public static string playerName { get { return player.NickName; } set { player.NickName = value; } }

    // The room's players in the order they joined; outside a room this client alone.
    public static PhotonPlayer[] playerList { get { return room == null ? new[] { player } : room.players.ToArray(); } }

    public static int countOfRooms { get { return rooms.Count; } }
    public static int countOfPlayers { get { return rooms.Sum(r => r.players.Count) + (connected && room == null ? 1 : 0); } }

    // Callbacks reach every live PunBehaviour on a later frame, as they would from the network.
    internal static void Send(Action<Photon.PunBehaviour> callback) { queue.Add(() => Broadcast(callback)); }

    static void Broadcast(Action<Photon.PunBehaviour> callback)
    {
        foreach (Photon.PunBehaviour b in UnityEngine.Object.FindObjectsOfType<Photon.PunBehaviour>()) callback(b);
    }

    static void Deliver()
    {
        Action[] now = queue.ToArray();
        queue.Clear();
        foreach (Action a in now)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public static bool ConnectToRegion(CloudRegionCode region, string gameVersion)
    {
        if (connected || connecting) return false;
        connecting = true;
        queue.Add(() =>
        {
            if (!connecting) return;
            connecting = false;
            connected = true;
            Debug.Log("Connected to the Photon stand-in, region " + region);
            // Only OnConnectedToPhoton is raised; PUN then also raises OnConnectedToMaster or
            // OnJoinedLobby.
            Broadcast(b => b.OnConnectedToPhoton());
        });
        return true;
    }

    public static void Disconnect()
    {
        // Raises no callback, whereas PUN reports OnDisconnectedFromPhoton.
        LeaveRoom();
        connected = connecting = false;
    }

    static void LeaveRoom()
    {
        if (room == null) return;
        room.players.Remove(player);
        if (room.players.Count == 0) rooms.Remove(room);
        room = null;
        player.ID = -1;
    }

    public static bool JoinRandomRoom()
    {
        if (!connected) return false;
        Room found = rooms.FirstOrDefault(r => r.IsOpen && r.players.Count < r.MaxPlayers);
        if (found == null)
        {
            Send(b => b.OnPhotonRandomJoinFailed(new object[] { (short)32760, "No match found" }));
            return true;
        }
        room = found;
        found.Add(player);
        Send(b => b.OnJoinedRoom());
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!connected || room != null || rooms.Any(r => r.Name == roomName))
        {
            Send(b => b.OnPhotonCreateRoomFailed(new object[] { (short)32766, "Room cannot be created" }));
            return false;
        }
        room = PhotonServer.NewRoom(roomName, roomOptions);
        room.Add(player);
        Send(b => b.OnCreatedRoom());
        Send(b => b.OnJoinedRoom());
        return true;
    }

    public static void SetPlayerCustomProperties(ExitGames.Client.Photon.Hashtable customProperties)
    {
        // Null values are stored like any other and nothing reaches other clients; in PUN a null
        // value removes the key and the change is sent to the room.
        foreach (System.Collections.DictionaryEntry e in customProperties) player.CustomProperties[e.Key] = e.Value;
    }

    internal static void Drop(DisconnectCause cause)
    {
        Disconnect();
        Send(b => b.OnConnectionFail(cause));
    }

    internal static string NextRoomName() { return "room" + ++roomNames; }
}

// The server side, for the host to act as the other clients.
public static class PhotonServer
{
    internal static Room NewRoom(string name, RoomOptions options)
    {
        var room = new Room
        {
            Name = name ?? PhotonNetwork.NextRoomName(),
            MaxPlayers = options.MaxPlayers,
            CustomProperties = options.CustomRoomProperties ?? new ExitGames.Client.Photon.Hashtable(),
        };
        PhotonNetwork.rooms.Add(room);
        return room;
    }

    // Another client joins this client's room; a closed or full room refuses (null).
    public static PhotonPlayer Join(string nickName)
    {
        Room room = PhotonNetwork.room;
        if (room == null || !room.IsOpen || room.players.Count >= room.MaxPlayers) return null;
        PhotonPlayer p = room.Add(new PhotonPlayer(0, nickName));
        PhotonNetwork.Send(b => b.OnPhotonPlayerConnected(p));
        return p;
    }

    public static void Leave(PhotonPlayer other)
    {
        PhotonNetwork.room.players.Remove(other);
        PhotonNetwork.Send(b => b.OnPhotonPlayerDisconnected(other));
    }

    // A room made by other clients, which a random join can find.
    public static Room List(ExitGames.Client.Photon.Hashtable properties, params string[] nickNames)
    {
        Room room = NewRoom(null, new RoomOptions { MaxPlayers = 5, CustomRoomProperties = properties });
        foreach (string n in nickNames) room.Add(new PhotonPlayer(0, n));
        return room;
    }

    public static void Drop(DisconnectCause cause) { PhotonNetwork.Drop(cause); }
}
