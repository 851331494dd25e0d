/*
 * Scrolls the vertical texture offset of the material picked by materialIndex from 1 down to 0 and
 * back to 1. It repeats this for as long as the coroutine started by Zhixing keeps restarting
 * itself.
 */
using UnityEngine;
using System.Collections;

public class TextureShifter : MonoBehaviour {

	public int materialIndex = 0;  
	//Inspector 中设置那一个要滚动
	protected Material materialToShift;

	// Use this for initialization
	void Start () {

        materialToShift = this.gameObject.GetComponent<Renderer>().materials[materialIndex];
	}
    public void Zhixing()
    {
        StartCoroutine("shixian");
    }
	
	// Update is called once per frame
	void Update () {
		
	}
	//协同开始
    IEnumerator shixian()
    {
		float xinhao = 1f;


		materialToShift =this.gameObject.GetComponent<Renderer>().materials[materialIndex];



		while (xinhao > 0) {

						// At 1.2 per second, each leg of the scroll takes about 0.83 seconds.
						xinhao -= Time.deltaTime * 1.2f;



				materialToShift.mainTextureOffset = new Vector2 (1, xinhao);

			
				yield return 1;



			}
		while (xinhao < 1) {
			xinhao += Time.deltaTime * 1.2f;

			materialToShift.mainTextureOffset = new Vector2 (1, xinhao);
			yield return 1;

		}
		StartCoroutine ("shixian");
		//动作执行一次  递归执行


	}




}
