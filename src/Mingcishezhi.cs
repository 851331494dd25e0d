/*
 * Keeps one player's rank entry in the combat UI at the slot that matches its current rank,
 * sliding it there with a short scale pulse when the rank changes. mingci is the target rank and
 * mingci2 the rank last shown, and the entry is picked by playerID from uICombat.mingciUI. When
 * online and a backup prefab is set, Start spawns a Gnesuifeiji that tracks this aircraft and
 * later stands in for it.
 */
using System;
using System.Collections;
using UnityEngine;

public class Mingcishezhi : MonoBehaviour
{
	/// <summary>
	/// Taken from the "CanvasCombat" object in Start, so that object must exist with a UICombat
	/// component.
	/// </summary>
	private UICombat uICombat;

	public bool isdead;

	public int mingci;

	public string playerName;

	public int mingci2;

	public int playerID;

	public int huoIndex;

	public GameObject beiyongplauer;

	/// <summary>
	/// True while the rank animation runs, so Update neither restarts it nor snaps the entry.
	/// </summary>
	public bool iszhixing;

	private void Start()
	{
		this.uICombat = GameObject.Find("CanvasCombat").GetComponent<UICombat>();
		// Objects on layer 8 use the saved "NickName" as their display name.
		if (base.gameObject.layer == 8)
		{
			this.playerName = PlayerPrefs.GetString("NickName");
		}
		if (PhotonNetwork.connected && this.beiyongplauer)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.beiyongplauer, base.transform.position, Quaternion.identity);
			gameObject.GetComponent<Gnesuifeiji>().zhegefeiji = base.transform;
		}
	}

	private void Update()
	{
		if (!this.iszhixing)
		{
			// A change such as mingci 3 with mingci2 1 starts the animation once; the coroutine
			// then sets mingci2 to 3.
			if (this.mingci2 != this.mingci)
			{
				base.StartCoroutine("Mingzicibian");
				this.iszhixing = true;
			}
			else
			{
				// Without a change, the entry is snapped to its slot every frame; playerID and
				// mingci must be valid indexes into the UI arrays.
				this.uICombat.mingciUI[this.playerID].position = this.uICombat.mingciPos[this.mingci].position;
			}
		}
	}

	/// <summary>
	/// Starts the animation directly without setting iszhixing, so Update can start a second run
	/// alongside it.
	/// </summary>
	public void Yanchizhixing()
	{
		base.StartCoroutine("Mingzicibian");
	}

	/// <summary>
	/// Moves the entry to the slot for mingci, pulses the scale to 1.1 and back, then records
	/// mingci as the shown rank.
	/// </summary>
	private IEnumerator Mingzicibian()
	{
		iTweenExtensions.MoveTo(this.uICombat.mingciUI[this.playerID].gameObject, this.uICombat.mingciPos[this.mingci].position, 0.2f, 0f, EaseType.linear);
		iTweenExtensions.ScaleTo(this.uICombat.mingciUI[this.playerID].gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.1f, 0f, EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		iTweenExtensions.ScaleTo(this.uICombat.mingciUI[this.playerID].gameObject, new Vector3(1f, 1f, 1f), 0.05f, 0f, EaseType.linear);
		yield return new WaitForSeconds(0.1f);
		this.mingci2 = this.mingci;
		this.iszhixing = false;
		yield break;
	}
}
