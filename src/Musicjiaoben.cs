/*
 * Controls background music on a persistent object. Start passes 2, so playback begins stopped.
 */
using System;
using UnityEngine;

public class Musicjiaoben : MonoBehaviour
{
	public AudioSource audios;

	public AudioClip beijing1;

	public AudioClip beijing2;

	private void Start()
	{
		this.Bofangbeijing(2);
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	private void Update()
	{
	}

	public void Bofangbeijing(int qiehuan)
	{
		// 0 plays beijing1, 1 plays beijing2, 2 stops; other values change nothing.
		switch (qiehuan)
		{
		case 0:
			this.audios.clip = this.beijing1;
			this.audios.Play();
			break;
		case 1:
			this.audios.clip = this.beijing2;
			this.audios.Play();
			break;
		case 2:
			this.audios.Stop();
			break;
		}
	}
}
