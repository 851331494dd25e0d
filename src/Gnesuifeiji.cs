/*
 * Follows one aircraft and copies its ranking data each frame so that, once that aircraft is
 * destroyed, this object can take its place in the combat UI's lists. While zhegefeiji exists, it
 * mirrors that target's position and Mingcishezhi fields. When the target is gone, it runs once:
 * it puts itself into free slots of the aiplayer and wanjia arrays, switches on its own
 * Mingcishezhi marked dead with the copied name and ID, then disables itself.
 */
using System;
using UnityEngine;

public class Gnesuifeiji : MonoBehaviour
{
	/// <summary>
	/// Aircraft to follow; Mingcishezhi assigns it right after spawning this object, and the target
	/// must have a Mingcishezhi.
	/// </summary>
	public Transform zhegefeiji;

	public UICombat uicam;

	public int mingci;

	public string playerName;

	public int mingci2;

	public int playerID;

	public int huoIndex;

	/// <summary>
	/// Set once the takeover has run, so the replacement step happens only a single time.
	/// </summary>
	public bool das;

	private void Start()
	{
		this.uicam = UnityEngine.Object.FindObjectOfType<UICombat>();
	}

	private void Update()
	{
		// Unity's null check is also false for a destroyed object, which is what triggers the
		// takeover branch.
		if (this.zhegefeiji)
		{
			base.transform.position = this.zhegefeiji.position;
			this.mingci = this.zhegefeiji.GetComponent<Mingcishezhi>().mingci;
			this.playerName = this.zhegefeiji.GetComponent<Mingcishezhi>().playerName;
			this.mingci2 = this.zhegefeiji.GetComponent<Mingcishezhi>().mingci2;
			this.playerID = this.zhegefeiji.GetComponent<Mingcishezhi>().playerID;
			this.huoIndex = this.zhegefeiji.GetComponent<Mingcishezhi>().huoIndex;
		}
		else if (!this.das)
		{
			// Scans only the first five slots and writes this transform into every one that is
			// null, not just the first.
			for (int i = 0; i < 5; i++)
			{
				if (this.uicam.aiplayer[i] == null)
				{
					this.uicam.aiplayer[i] = base.transform;
					base.transform.GetComponent<Mingcishezhi>().enabled = true;
					base.GetComponent<Mingcishezhi>().isdead = true;
					base.GetComponent<Mingcishezhi>().playerName = this.playerName;
					base.GetComponent<Mingcishezhi>().playerID = this.playerID;
				}
			}
			// The same replacement for the wanjia list, using the last copied name and ID.
			for (int j = 0; j < 5; j++)
			{
				if (this.uicam.wanjia[j] == null)
				{
					this.uicam.wanjia[j] = base.transform;
					base.transform.GetComponent<Mingcishezhi>().enabled = true;
					base.GetComponent<Mingcishezhi>().isdead = true;
					base.GetComponent<Mingcishezhi>().playerName = this.playerName;
					base.GetComponent<Mingcishezhi>().playerID = this.playerID;
				}
			}
			// Flag and disabling together stop any further Update calls on this component.
			this.das = true;
			base.GetComponent<Gnesuifeiji>().enabled = false;
		}
	}
}
