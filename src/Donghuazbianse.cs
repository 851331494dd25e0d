/*
 * Loops a UI animation for as long as the object is enabled. With isbianse set, it fades the alpha
 * of the child "ImageBJ" up, holds it, then fades it down. A Text child uses the full alpha range
 * at double speed with a one-second hold; otherwise an Image child peaks at half alpha with a
 * 0.1-second hold. With isbianse cleared, it pulses the object's own scale between 1 and 1.1
 * instead. Each coroutine restarts itself at its end, and OnEnable and OnDisable start or stop the
 * one that isbianse selects.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Donghuazbianse : MonoBehaviour
{
	private Transform beijingtu;

	private bool isima;

	public bool isbianse = true;

	private Transform tran;

	private void Awake()
	{
		// Only the fade mode needs the child: isima records whether "ImageBJ" carries a Text
		// (false) or is treated as an Image (true).
		if (isbianse)
		{
			if (this.transform.Find("ImageBJ").GetComponent<Text>())
			{
				this.beijingtu = this.transform;
				this.isima = false;
			}
			else
			{
				this.beijingtu = this.transform;
				this.isima = true;
			}
		}
		this.tran = this.transform;
	}

	private void OnEnable()
	{
		if (this.isbianse)
		{
			base.StartCoroutine("imagebj");
		}
		else
		{
			base.StartCoroutine("daxiao");
		}
	}

	private void OnDisable()
	{
		if (this.isbianse)
		{
			base.StopCoroutine("imagebj");
		}
		else
		{
			base.StopCoroutine("daxiao");
		}
	}

	private void Update()
	{
	}

	private IEnumerator imagebj()
	{
		// For the Image case clo rises by deltaTime, so after 0.5 s clo is 0.5 and alpha is 0.25;
		// for Text it rises twice as fast with alpha equal to clo.
		float clo = 0f;
		while (clo < 1f)
		{
			if (!this.isima)
			{
				clo += Time.deltaTime * 2f;
			}
			else
			{
				clo += Time.deltaTime;
			}
			if (!this.isima)
			{
				this.beijingtu.Find("ImageBJ").GetComponent<Text>().color = new Color(this.beijingtu.Find("ImageBJ").GetComponent<Text>().color.r, this.beijingtu.Find("ImageBJ").GetComponent<Text>().color.g, this.beijingtu.Find("ImageBJ").GetComponent<Text>().color.b, clo);
			}
			else
			{
				this.beijingtu.Find("ImageBJ").GetComponent<Image>().color = new Color(this.beijingtu.Find("ImageBJ").GetComponent<Image>().color.r, this.beijingtu.Find("ImageBJ").GetComponent<Image>().color.g, this.beijingtu.Find("ImageBJ").GetComponent<Image>().color.b, clo * 0.5f);
			}
			yield return 1;
		}
		if (!this.isima)
		{
			yield return new WaitForSeconds(1f);
		}
		else
		{
			yield return new WaitForSeconds(0.1f);
		}
		clo = 1f;
		while (clo > 0f)
		{
			if (!this.isima)
			{
				clo -= Time.deltaTime * 2f;
			}
			else
			{
				clo -= Time.deltaTime;
			}
			if (!this.isima)
			{
				this.beijingtu.Find("ImageBJ").GetComponent<Text>().color = new Color(this.beijingtu.Find("ImageBJ").GetComponent<Text>().color.r, this.beijingtu.Find("ImageBJ").GetComponent<Text>().color.g, this.beijingtu.Find("ImageBJ").GetComponent<Text>().color.b, clo);
			}
			else
			{
				this.beijingtu.Find("ImageBJ").GetComponent<Image>().color = new Color(this.beijingtu.Find("ImageBJ").GetComponent<Image>().color.r, this.beijingtu.Find("ImageBJ").GetComponent<Image>().color.g, this.beijingtu.Find("ImageBJ").GetComponent<Image>().color.b, clo * 0.5f);
			}
			yield return 1;
		}
		// Relaunching by name keeps the loop alive indefinitely until OnDisable stops it.
		base.StartCoroutine("imagebj");
	}

	private IEnumerator daxiao()
	{
		float clo = 0f;
		while (clo < 1f)
		{
			clo += Time.deltaTime;
			// The same factor goes on all three axes, e.g. clo 0.5 gives scale 1.05, so each pulse
			// grows and shrinks over about two seconds.
			this.tran.transform.localScale = new Vector3(1f + clo * 0.1f, 1f + clo * 0.1f, 1f + clo * 0.1f);
			yield return 1;
		}
		clo = 1f;
		while (clo > 0f)
		{
			clo -= Time.deltaTime;
			this.tran.transform.localScale = new Vector3(1f + clo * 0.1f, 1f + clo * 0.1f, 1f + clo * 0.1f);
			yield return 1;
		}
		base.StartCoroutine("daxiao");
	}
}
