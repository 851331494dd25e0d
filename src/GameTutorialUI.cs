/*
 * Runs the pre-race tutorial start screen. Start caches the menu sounds, player, game controller
 * and every AI racer, and disables all the AI. Startgame plays menu sound 2, clears the
 * controller's isover flag, hides the start button and launches CountDown. CountDown shows four
 * countdown images one second apiece, then swaps the start UI for the combat UI and the tutorial
 * combat object.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameTutorialUI : MonoBehaviour
{
	public GameObject gameTutorialCombat;

	public GameObject[] steps;

	public GameObject uIStart;

	public GameObject uIStartGameButton;

	public GameObject uIStartCountDown;

	public GameObject[] uIStartCountDownImage;

	public GameObject uICombat;

	public Text goldText;

	public GameObject goldPos;

	public GameObject goldPrefib;

	private int step;

	public MenuSound menuSound;

	private Gamecontroller gamecontroller;

	private PlayerControl player;

	private AI[] aiRacers;

	private void Start()
	{
		this.menuSound = GameObject.Find("MenuSounds").GetComponent<MenuSound>();
		this.player = UnityEngine.Object.FindObjectOfType<PlayerControl>();
		this.gamecontroller = GameObject.Find("gamecontroller").GetComponent<Gamecontroller>();
		this.aiRacers = UnityEngine.Object.FindObjectsOfType<AI>();
		// The AI components are disabled here and stay disabled within this file.
		foreach (AI aiRacer in this.aiRacers)
		{
			aiRacer.enabled = false;
		}
	}

	private void Update()
	{
	}

	public void Startgame()
	{
		this.PlayMenuSound(2);
		this.gamecontroller.isover = false;
		this.uIStartGameButton.SetActive(false);
		base.StartCoroutine("CountDown");
	}

	public void PlayMenuSound(int i)
	{
		this.menuSound.PlaySound(i);
	}

	/// <summary>
	/// Needs uIStartCountDownImage to hold at least four entries. Each image is shown, shrunk to
	/// zero scale over one second with a back-in ease, then hidden before the next appears.
	/// </summary>
	private IEnumerator CountDown()
	{
		this.uIStartCountDown.SetActive(true);
		this.uIStartCountDownImage[0].SetActive(true);
		this.uIStartCountDownImage[0].GetComponent<RectTransform>().DOScale(Vector3.zero, 1f).SetEase(Ease.InBack);
		yield return new WaitForSeconds(1f);
		this.uIStartCountDownImage[0].SetActive(false);
		this.uIStartCountDownImage[1].SetActive(true);
		this.uIStartCountDownImage[1].GetComponent<RectTransform>().DOScale(Vector3.zero, 1f).SetEase(Ease.InBack);
		yield return new WaitForSeconds(1f);
		this.uIStartCountDownImage[1].SetActive(false);
		this.uIStartCountDownImage[2].SetActive(true);
		this.uIStartCountDownImage[2].GetComponent<RectTransform>().DOScale(Vector3.zero, 1f).SetEase(Ease.InBack);
		yield return new WaitForSeconds(1f);
		this.uIStartCountDownImage[2].SetActive(false);
		this.uIStartCountDownImage[3].SetActive(true);
		this.uIStartCountDownImage[3].GetComponent<RectTransform>().DOScale(Vector3.zero, 1f).SetEase(Ease.InBack);
		yield return new WaitForSeconds(1f);
		this.uIStartCountDownImage[3].SetActive(false);
		// After the fourth image the start UI is hidden and the combat UI and tutorial combat
		// object are activated.
		this.uIStart.SetActive(false);
		this.uICombat.SetActive(true);
		this.gameTutorialCombat.SetActive(true);
		yield break;
	}
}
