/*
 * Switches the assigned Text to wrap horizontally every time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Kongzhiheng : MonoBehaviour
{
	public Text heng;

	private void OnEnable()
	{
		this.heng.horizontalOverflow = HorizontalWrapMode.Wrap;
	}

	private void Update()
	{
	}
}
