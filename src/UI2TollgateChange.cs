/*
 * Runs a horizontal carousel of yuansu entries on a Scrollbar, with the entries evenly spaced
 * along its 0–1 value. Releasing the pointer snaps to the nearest entry, and Update then eases the
 * bar there with SmoothDamp. Each frame Update also enlarges entries near the screen centre and
 * enables buttons only on centred, unlocked entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI2TollgateChange : MonoBehaviour {
	public static UI2TollgateChange instence;

	public Scrollbar m_Scrollbar;
	public ScrollRect m_ScrollRect;
	private float mTargetValue;
	private bool mNeedMove;
	private const float MOVE_SPEED = 1.0f;
	private const float SMOOTH_TIME = 0.1f;
	private float mMoveSpeed = 0.0f;
	public GameObject[] yuansu;
	private float sceenWidth;
	private float sceenGao;
	private float pingmuzhongjhian;
	private float weizhi1;
	private float dengfenshu;
	void Start () {

		instence = this;

		sceenWidth = Screen.width;
		sceenGao = Screen.height;
		pingmuzhongjhian = sceenWidth / 2;
		mTargetValue = 0;
		// With n entries the step is 1/(n-1) and weizhi1 is half a step, e.g. 5 entries give 0.25
		// and 0.125.
		weizhi1 = (1 / (float)(yuansu.Length - 1))/2;
		dengfenshu = 1 / (float)(yuansu.Length - 1);

	}



	public void KshiGuankaPos(){
		if (PlayerPrefs.GetInt ("unloack") > 0) {
			m_Scrollbar.value = dengfenshu*PlayerPrefs.GetInt ("unloack");
		} else {
			m_Scrollbar.value = 0;
		}

	}

	void Update () {
	

		if (mNeedMove)
		{
			// Within 0.01 of the target the bar snaps exactly and stops, skipping SmoothDamp's
			// slow tail.
			if (Mathf.Abs(m_Scrollbar.value - mTargetValue) < 0.01f)
			{
				m_Scrollbar.value = mTargetValue;
				mNeedMove = false;
				return;
			}
			m_Scrollbar.value = Mathf.SmoothDamp(m_Scrollbar.value, mTargetValue, ref mMoveSpeed, SMOOTH_TIME);
		}

		for (int i = 0; i <= yuansu.Length-1; i++) {



			if (yuansu [i].transform.position.x >= 0 && yuansu [i].transform.position.x <= sceenWidth) {


				// Scale peaks at 1 + halfWidth/1200 in the centre; on an 800-pixel screen an entry
				// at x=100 scales by 1.083.
				yuansu [i].transform.localScale = new Vector3 (1 + pingmuzhongjhian / 1200 - Mathf.Abs (yuansu [i].transform.position.x - pingmuzhongjhian) / 1200, 1 + pingmuzhongjhian / 1200 - Mathf.Abs (yuansu [i].transform.position.x - pingmuzhongjhian) / 1200, 1 + pingmuzhongjhian / 1200 - Mathf.Abs (yuansu [i].transform.position.x - pingmuzhongjhian) / 1200);
			

				// Only the middle half of the screen counts, and an active lock child keeps the
				// button off.
				if (yuansu [i].transform.position.x <= sceenWidth*0.75f && yuansu [i].transform.position.x >= sceenWidth * 0.25f) {

					if (!yuansu [i].transform.Find ("lock").gameObject.activeSelf) {


						yuansu [i].GetComponent<Button> ().enabled = true;

					} else {
						yuansu [i].GetComponent<Button> ().enabled = false;

					}
				} else {
					yuansu [i].GetComponent<Button> ().enabled = false;

				}


			} else {

				yuansu [i].transform.localScale = new Vector3 (1, 1, 1);
			}

		}
		// A mouse release anywhere starts the snap.
		if(Input.GetMouseButtonUp(0)){
			OnPointerUp ();
		
		}
	}

	public void OnPointerDown()
	{
		mNeedMove = false;
	}

	public void Huanyuan(){

		m_Scrollbar.value = 0;

	}

	/// <summary>
	/// Compares against the midpoints between steps: with 5 entries, 0.4 passes 0.125 and 0.375 but
	/// not 0.625, so it targets 0.5; beyond ten steps the target is 1.
	/// </summary>
	public void OnPointerUp()
	{	


		if (m_Scrollbar.value <= weizhi1 ) {

			mTargetValue = 0;
	

		} else if (m_Scrollbar.value <= weizhi1+dengfenshu*1) {


			mTargetValue = dengfenshu*1;

		

		} else if (m_Scrollbar.value <= weizhi1+dengfenshu*2) {


			mTargetValue = dengfenshu*2;


		} else if (m_Scrollbar.value <= weizhi1+dengfenshu*3) {

			
			mTargetValue = dengfenshu*3;


		} else if (m_Scrollbar.value <= weizhi1+dengfenshu*4) {

			
			mTargetValue = dengfenshu*4;


		} else if (m_Scrollbar.value <= weizhi1+dengfenshu*5) {

			
			mTargetValue = dengfenshu*5;

		} else if (m_Scrollbar.value <= weizhi1+dengfenshu*6) {

			
			mTargetValue = dengfenshu*6;



		} else if (m_Scrollbar.value <= weizhi1+dengfenshu*7) {

			
			mTargetValue = dengfenshu*7;


		} else if (m_Scrollbar.value <= weizhi1+dengfenshu*8) {

			
			mTargetValue = dengfenshu*8;


		} else if (m_Scrollbar.value <= weizhi1+dengfenshu*9) {

			
			mTargetValue = dengfenshu*9;

		} else if (m_Scrollbar.value <= weizhi1+dengfenshu*10) {

			
			mTargetValue = dengfenshu*10;


		} else {
			mTargetValue = 1;
		}

	

		mNeedMove = true;
		// Resetting the velocity starts each snap from rest.
		mMoveSpeed = 0;
	}
}
