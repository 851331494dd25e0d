/*
 * Plays menu sound effects from a clip list on a persistent object.
 */
using System;
using UnityEngine;

public class MenuSound : MonoBehaviour
{
	public AudioClip[] audioClip;

	private AudioSource audioSource;

	private static MenuSound instance;

	private void Start()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
		MenuSound.instance = this;
		this.audioSource = base.GetComponent<AudioSource>();
	}

	private void Update()
	{
	}

	/// <summary>
	/// Stops the current clip so each call restarts playback; i must index audioClip.
	/// </summary>
	public void PlaySound(int i)
	{
		this.audioSource.Stop();
		this.audioSource.clip = this.audioClip[i];
		this.audioSource.Play();
	}
}
