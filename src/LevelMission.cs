/*
 * Looks up the mission panels and the accomplish button by child path at Start. A missing path
 * leaves null, overwriting any value assigned in the inspector.
 */
using UnityEngine;

public class LevelMission : MonoBehaviour
{
	public Transform missionInitialize;

	public Transform mission;

	public Transform missionAccomplish;

	public Transform missionAccomplishNextBttton;

	private void Start()
	{
		this.missionInitialize = base.transform.Find("MissionInitialize");
		this.mission = base.transform.Find("Mission");
		this.missionAccomplish = base.transform.Find("MissionAccomplish");
		this.missionAccomplishNextBttton = base.transform.Find("MissionAccomplish/Button");
	}

	private void Update()
	{
	}
}
