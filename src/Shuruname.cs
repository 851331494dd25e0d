/*
 * Keeps a player name in PlayerPrefs under one key: SetPlayerName stores it, OnEnable copies it
 * into this object's field, and Update writes the stored value to the UImain name text every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shuruname : MonoBehaviour {
	public InputField _inputField;
	UImain man;

	public GameObject buttomnstart;
	private static string playerNamePrefKey = "NickName";

	void Start () {
		man = FindObjectOfType<UImain>();
	}

	void OnEnable()
	{
		man = FindObjectOfType<UImain>();
		string v = string.Empty;
		// The saved name is loaded into this object's own InputField, not the public field's.
		InputField ownInputField = GetComponent<InputField>();
		if (ownInputField != null && PlayerPrefs.HasKey(playerNamePrefKey))
		{
			v = PlayerPrefs.GetString(playerNamePrefKey);
			ownInputField.text = v;
			man.feijiname.text =v;
		}
	}


	void Update () {

		// Only the object named InputField reveals the start button and sets the Firstdenglu flag,
		// and only while the public field's text is non-empty.
		if (_inputField.text.Length > 0 &&  gameObject.name.Equals("InputField")){


			if(buttomnstart){
				buttomnstart.SetActive (true);


			}

			PlayerPrefs.SetInt ("Firstdenglu", 1);

		}


		man.feijiname.text = PlayerPrefs.GetString(playerNamePrefKey);




	}




	public void SetPlayerName( string value){

		PlayerPrefs.SetString(playerNamePrefKey, value);




	}
}
