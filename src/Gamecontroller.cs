/*
 * Builds the level at startup and holds the round's end state, missile launching and side-to-side
 * input for a combat scene. Awake picks a level number from the network state or saved preferences
 * and passes it to LoadLevel. LoadLevel reads an XML level description from Resources and places
 * terrain, city, rock, planet and prop prefabs under scene objects named after each section. It
 * then sets the three gamble stake amounts on the combat UI and, when offline, starts the first
 * gamble option. Gameover and GameDeath both mark the round as over and show the finish UI,
 * differing in the gameFinsh flag they leave.
 */
using System;
using System.Xml;
using UnityEngine;

public class Gamecontroller : MonoBehaviour
{

	/// <summary>
	/// Combat UI that LoadLevel writes the gamble stakes and button labels into; it must be
	/// assigned before Awake runs, since Awake calls LoadLevel.
	/// </summary>
	public UICombat uICombat;
	/// <summary>
	/// True after Gameover and false after GameDeath, so it records how the last round ended.
	/// </summary>
	public bool gameFinsh;
	public Transform[] playerTransform;
	public bool isjieshupaiming;
	/// <summary>
	/// Level number read from the "changjingqk" preference when connected to Photon.
	/// </summary>
	private int changjing;
	public GameObject superMisslile;
	public GameObject misslile;
	/// <summary>
	/// Horizontal input value set by ZuoYouMove, always -1, 0 or 1.
	/// </summary>
	public float Movevilue;
	/// <summary>
	/// Starts true and is set true again by both Gameover and GameDeath; nothing in this class sets
	/// it false.
	/// </summary>
	public bool isover = true;
	/// <summary>
	/// Online play loads the level stored under "changjingqk", and offline play loads level 0 while
	/// "GameTutorial" is 0, otherwise "LevelNum". The tutorial branch leaves Time.timeScale as it
	/// is, while the other two reset it to 1.
	/// </summary>
	void Awake()
	{
		if (PhotonNetwork.connected)
		{
			this.changjing = PlayerPrefs.GetInt("changjingqk");
			this.LoadLevel(this.changjing);
			Time.timeScale = 1f;
		}
		else if (PlayerPrefs.GetInt("GameTutorial") == 0)
		{
			this.LoadLevel(0);
		}
		else
		{
			this.LoadLevel(PlayerPrefs.GetInt("LevelNum"));
			Time.timeScale = 1f;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Winning end: gameFinsh is true, then the shared UICombat instance shows the finish screen.
	/// </summary>
	public void Gameover()
	{
		this.gameFinsh = true;
		this.isover = true;
		UICombat.instance.UIFinish();
		
	}

	/// <summary>
	/// Losing end: same as Gameover but gameFinsh is false, and it also calls Tongji.ChapingGG
	/// after the finish UI.
	/// </summary>
	public void GameDeath()
	{
		this.gameFinsh = false;
		this.isover = true;
		UICombat.instance.UIFinish();
		Tongji.ChapingGG();
	}

	/// <summary>
	/// The prefab must carry a DaodanDaima component, or GetComponent returns null and setting
	/// target throws.
	/// </summary>
	public void SuperMisslileFire(GameObject player, Transform target)
	{
		GameObject missile = UnityEngine.Object.Instantiate(this.superMisslile);
		missile.transform.position = player.transform.position;
		missile.GetComponent<DaodanDaima>().target = target;
	}

	/// <summary>
	/// Same as SuperMisslileFire but spawns the ordinary missile prefab.
	/// </summary>
	public void MisslileFire(GameObject player, Transform target)
	{
		GameObject missile = UnityEngine.Object.Instantiate(this.misslile);
		missile.transform.position = player.transform.position;
		missile.GetComponent<DaodanDaima>().target = target;
	}

	/// <summary>
	/// Any value other than 1 or -1, such as 0 or 2, stops the horizontal movement by setting 0.
	/// </summary>
	public void ZuoYouMove(int move)
	{
		if (move == 1)
		{
			this.Movevilue = 1f;
		}
		else if (move == -1)
		{
			this.Movevilue = -1f;
		}
		else
		{
			this.Movevilue = 0f;
		}
	}


	public void LoadLevel(int levelNember)
	{
		// Level 3 loads the text asset "XML\Level-3"; if it does not exist, the cast yields null
		// and reading text throws.
		TextAsset text = (TextAsset)Resources.Load("XML\\Level-" + levelNember, typeof(TextAsset));
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(text.text);
		// Expects a root "Level" element with a "GameObject" child holding all five sections
		// queried below; a missing section makes ChildNodes throw.
		XmlNode xmlNode = xmlDocument.SelectSingleNode("Level");
		XmlNode xmlNode2 = xmlNode.SelectSingleNode("GameObject");

		// Terrain entries: each element's name is a prefab name under TerrainPrefabFile, and its
		// attributes give the transform.
		XmlNodeList xmlNodeList = xmlNode2.SelectSingleNode("LoadTerrainPrefabFile").ChildNodes;
		foreach (XmlElement xmlElement in xmlNodeList)
		{
			// All nine attributes must be present numbers parsed with the current culture's
			// format, or float.Parse throws and the rest of the level is not built.
			float posX2 = float.Parse(xmlElement.GetAttribute("posX"));
			float posY2 = float.Parse(xmlElement.GetAttribute("posY"));
			float posZ2 = float.Parse(xmlElement.GetAttribute("posZ"));
			float rotX2 = float.Parse(xmlElement.GetAttribute("rotX"));
			float rotY2 = float.Parse(xmlElement.GetAttribute("rotY"));
			float rotZ2 = float.Parse(xmlElement.GetAttribute("rotZ"));
			float scaX2 = float.Parse(xmlElement.GetAttribute("scaX"));
			float scaY2 = float.Parse(xmlElement.GetAttribute("scaY"));
			float scaZ2 = float.Parse(xmlElement.GetAttribute("scaZ"));
			// Position and rotation are set in world space after parenting, and scale is set as
			// local scale relative to that parent.
			GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("TerrainPrefabFile\\" + xmlElement.Name));
			gameObject2.name = xmlElement.Name;
			// A scene object named exactly like the section must exist, or Find returns null and
			// .transform throws.
			gameObject2.transform.parent = GameObject.Find("LoadTerrainPrefabFile").transform;
			gameObject2.transform.position = new Vector3(posX2, posY2, posZ2);
			gameObject2.transform.eulerAngles = new Vector3(rotX2, rotY2, rotZ2);
			gameObject2.transform.localScale = new Vector3(scaX2, scaY2, scaZ2);
			XmlNodeList childNodes = xmlElement.ChildNodes;
			// Each child element of a terrain entry names a transform inside the spawned prefab,
			// and its inner text names a material under TerrainPrefabFile\Materials.
			foreach (XmlElement xmlElement2 in childNodes)
			{
				// The list includes the prefab root itself, so the root can also be matched by
				// name.
				Transform[] componentsInChildren = gameObject2.GetComponentsInChildren<Transform>();
				for (int j = 0; j < componentsInChildren.Length; j++)
				{
					Transform child = componentsInChildren[j];
					// Every matching transform with a Renderer gets the material, so duplicate
					// child names all change; a name with no match changes nothing.
					if (child.name == xmlElement2.Name && child.GetComponent<Renderer>() != null)
					{
						// A fresh copy of the loaded material is assigned to sharedMaterial.
						child.GetComponent<Renderer>().sharedMaterial = (Material)UnityEngine.Object.Instantiate(Resources.Load("TerrainPrefabFile\\Materials\\" + xmlElement2.InnerText));
					}
				}
			}
		}
		// City, rock, planet and prop sections repeat the terrain placement without material
		// overrides, each with its own Resources folder and parent object.
		XmlNodeList ChengshiNode = xmlNode2.SelectSingleNode("LoadCityPrefabFile").ChildNodes;
		foreach (XmlElement xmlElement3 in ChengshiNode)
		{
			float posX3 = float.Parse(xmlElement3.GetAttribute("posX"));
			float posY3 = float.Parse(xmlElement3.GetAttribute("posY"));
			float posZ3 = float.Parse(xmlElement3.GetAttribute("posZ"));
			float rotX3 = float.Parse(xmlElement3.GetAttribute("rotX"));
			float rotY3 = float.Parse(xmlElement3.GetAttribute("rotY"));
			float rotZ3 = float.Parse(xmlElement3.GetAttribute("rotZ"));
			float scaX3 = float.Parse(xmlElement3.GetAttribute("scaX"));
			float scaY3 = float.Parse(xmlElement3.GetAttribute("scaY"));
			float scaZ3 = float.Parse(xmlElement3.GetAttribute("scaZ"));
			GameObject gameObject3 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("CityPrefabFile\\" + xmlElement3.Name));
			gameObject3.name = xmlElement3.Name;
			gameObject3.transform.parent = GameObject.Find("LoadCityPrefabFile").transform;
			gameObject3.transform.position = new Vector3(posX3, posY3, posZ3);
			gameObject3.transform.eulerAngles = new Vector3(rotX3, rotY3, rotZ3);
			gameObject3.transform.localScale = new Vector3(scaX3, scaY3, scaZ3);
		}

		XmlNodeList xmlNodeList3 = xmlNode2.SelectSingleNode("LoadRocksPrefabFile").ChildNodes;
		foreach (XmlElement xmlElement4 in xmlNodeList3)
		{
			float posX4 = float.Parse(xmlElement4.GetAttribute("posX"));
			float posY4 = float.Parse(xmlElement4.GetAttribute("posY"));
			float posZ4 = float.Parse(xmlElement4.GetAttribute("posZ"));
			float rotX4 = float.Parse(xmlElement4.GetAttribute("rotX"));
			float rotY4 = float.Parse(xmlElement4.GetAttribute("rotY"));
			float rotZ4 = float.Parse(xmlElement4.GetAttribute("rotZ"));
			float scaX4 = float.Parse(xmlElement4.GetAttribute("scaX"));
			float scaY4 = float.Parse(xmlElement4.GetAttribute("scaY"));
			float scaZ4 = float.Parse(xmlElement4.GetAttribute("scaZ"));
			GameObject gameObject4 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("RocksPrefabFile\\" + xmlElement4.Name));
			gameObject4.name = xmlElement4.Name;
			gameObject4.transform.parent = GameObject.Find("LoadRocksPrefabFile").transform;
			gameObject4.transform.position = new Vector3(posX4, posY4, posZ4);
			gameObject4.transform.eulerAngles = new Vector3(rotX4, rotY4, rotZ4);
			gameObject4.transform.localScale = new Vector3(scaX4, scaY4, scaZ4);
		}

		XmlNodeList xmlNodeList4 = xmlNode2.SelectSingleNode("LoadPlanetPrefabFile").ChildNodes;
		foreach (XmlElement xmlElement5 in xmlNodeList4)
		{
			float posX5 = float.Parse(xmlElement5.GetAttribute("posX"));
			float posY5 = float.Parse(xmlElement5.GetAttribute("posY"));
			float posZ5 = float.Parse(xmlElement5.GetAttribute("posZ"));
			float rotX5 = float.Parse(xmlElement5.GetAttribute("rotX"));
			float rotY5 = float.Parse(xmlElement5.GetAttribute("rotY"));
			float rotZ5 = float.Parse(xmlElement5.GetAttribute("rotZ"));
			float scaX5 = float.Parse(xmlElement5.GetAttribute("scaX"));
			float scaY5 = float.Parse(xmlElement5.GetAttribute("scaY"));
			float scaZ5 = float.Parse(xmlElement5.GetAttribute("scaZ"));
			GameObject gameObject5 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("PlanetPrefabFile\\" + xmlElement5.Name));
			gameObject5.name = xmlElement5.Name;
			gameObject5.transform.parent = GameObject.Find("LoadPlanetPrefabFile").transform;
			gameObject5.transform.position = new Vector3(posX5, posY5, posZ5);
			gameObject5.transform.eulerAngles = new Vector3(rotX5, rotY5, rotZ5);
			gameObject5.transform.localScale = new Vector3(scaX5, scaY5, scaZ5);
		}

		XmlNodeList xmlNodeList5 = xmlNode2.SelectSingleNode("LoadPropPrefabFile").ChildNodes;
		foreach (XmlElement xmlElement6 in xmlNodeList5)
		{
			float posX6 = float.Parse(xmlElement6.GetAttribute("posX"));
			float posY6 = float.Parse(xmlElement6.GetAttribute("posY"));
			float posZ6 = float.Parse(xmlElement6.GetAttribute("posZ"));
			float rotX6 = float.Parse(xmlElement6.GetAttribute("rotX"));
			float rotY6 = float.Parse(xmlElement6.GetAttribute("rotY"));
			float rotZ6 = float.Parse(xmlElement6.GetAttribute("rotZ"));
			float scaX6 = float.Parse(xmlElement6.GetAttribute("scaX"));
			float scaY6 = float.Parse(xmlElement6.GetAttribute("scaY"));
			float scaZ6 = float.Parse(xmlElement6.GetAttribute("scaZ"));
			// Props load from the "prefab" folder rather than a folder named after the section.
			GameObject gameObject6 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefab\\" + xmlElement6.Name));
			gameObject6.name = xmlElement6.Name;
			gameObject6.transform.parent = GameObject.Find("LoadPropPrefabFile").transform;
			gameObject6.transform.position = new Vector3(posX6, posY6, posZ6);
			gameObject6.transform.eulerAngles = new Vector3(rotX6, rotY6, rotZ6);
			gameObject6.transform.localScale = new Vector3(scaX6, scaY6, scaZ6);
		}


		//赌金设置
		uICombat.GambleGoldMoney1 =100 + 40 * PlayerPrefs.GetInt("guamlashu");
		// All three stakes grow linearly with the "guamlashu" preference; with a value of 2 they
		// are 180, 500 and 900.
		uICombat.GambleGoldMoney2 =300 + 100 * PlayerPrefs.GetInt("guamlashu");
		uICombat.GambleGoldMoney3 = 500 + 200 * PlayerPrefs.GetInt("guamlashu");
        // The button labels show the same amounts that were just stored.
        uICombat.GambleGoldbutton1.text = uICombat.GambleGoldMoney1.ToString();
        uICombat.GambleGoldbutton2.text = uICombat.GambleGoldMoney2.ToString();
        uICombat.GambleGoldbutton3.text = uICombat.GambleGoldMoney3.ToString();
        
		Debug.Log("场景加载完成");

        // Only offline play selects the first gamble option here; the connected branch does
        // nothing.
        if (PhotonNetwork.connected)
        {
           
        }
        else
        {
            uICombat.UIStartGambleGoldButton(1);
        }

    }
}
