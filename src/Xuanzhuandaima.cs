/*
 * Spins this object about its z axis at speed degrees per second and moves the "xunzhang" object
 * to the world point that ScreenToWorldPoint gives for this object's position.
 */
using UnityEngine;

public class Xuanzhuandaima : MonoBehaviour
{
	/// <summary>
	/// Running z angle, used only when isxingxing is set.
	/// </summary>
	private float z;

	public float speed;

	public bool isxingxing;

	private GameObject texiao;

	private Vector3 xunzhangs;

	private void Start()
	{
		this.z = base.transform.eulerAngles.z;
		this.texiao = GameObject.Find("xunzhang");
	}

	private void Update()
	{
		if (!this.isxingxing)
		{
			// Rotate adds the angle each frame, so only the speed step is added.
			base.transform.Rotate(new Vector3(0f, 0f, Time.deltaTime * this.speed));
		}
		else
		{
			// Sets the angle absolutely from the stored z.
			base.transform.eulerAngles = new Vector3(0f, 0f, this.z += Time.deltaTime * this.speed);
		}
		this.xunzhangs = Camera.main.ScreenToWorldPoint(base.transform.position);
		this.texiao.transform.position = this.xunzhangs;
	}
}
