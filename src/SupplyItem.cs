/*
 * One entry in the supply shop list. It shows the supply's sprite with a staggered fade-in, and
 * spends the player's coins to raise the supply's level or to add one to its stocked prop. On
 * success it saves the user data and refreshes the coin display.
 */
using UnityEngine;

public class SupplyItem : MonoBehaviour
{
	public UISprite supplySp;
	public SupplyInfo info;

	void Start()
	{
		if (info == null || info.supplyId == 0)
		{
			return;
		}

		supplySp.spriteName = info.supplyId.ToString ();
		showEntryEffect ();
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void showEntryEffect()
	{
		TweenAlpha tween = GetComponent<TweenAlpha> ();
		if (tween != null)
		{
			GetComponent<UIWidget> ().alpha = 0;
			// The fade is staggered by list position; for example, the third item (index 2) starts
			// 0.4 s late.
			tween.delay = 0.2f * transform.GetSiblingIndex ();
			tween.enabled = true;
			tween.ResetToBeginning ();
			tween.PlayForward ();
		}
	}

	public bool levelUp()
	{
		// At the cap it returns false without opening the not-enough-coins panel.
		if (info.level >= info.levelMax)
		{
			return false;
		}

		if (UserData.current.coin >= info.upgradePrice)
		{
			UserData.current.coin -= info.upgradePrice;
			info.level++;
			UserData.current.saveIntoFile ();
			MoneyNode.refresh ();
			return true;
		}
		else
		{
			CommonUI.createUI<CoinNotEnough> ();
			return false;
		}
	}

	public bool buy()
	{
		// With no inventory prop there is nothing to buy, so it returns false and spends no coins.
		PropInfo propInfo = info.getInventoryProp ();
		if (propInfo == null)
		{
			return false;
		}

		if (UserData.current.coin >= propInfo.price)
		{
			UserData.current.coin -= propInfo.price;
			propInfo.cnt++;
			UserData.current.saveIntoFile ();
			MoneyNode.refresh ();
			return true;
		}
		else
		{
			CommonUI.createUI<CoinNotEnough> ();
			return false;
		}
	}
}
