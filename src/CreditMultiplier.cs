/*
 * Shop item whose purchase sets the game's credit multiplier to the configured factor.
 */
using UnityEngine;

public class CreditMultiplier : ShopItem
{
	[Tooltip ("The factor to increase the value of collected credits by")]
	public float creditMultiplier = 2f;
	
	public override void Apply()
	{
		GameManager.SetCreditMultiplier(creditMultiplier);
	}
}
