/*
 * Inventory slot that spends one prop per click, drops the matching supply at the character's
 * position and starts a cooldown. The cooldown is the cdMask fill: use sets it to 1, Update drains
 * it over propInfo.useInterval seconds, and clicks are ignored while it is above zero. refresh
 * greys out empty slots, and use refuses them.
 */
using UnityEngine;

public class InventoryItem : PropItem {
	[Header("InventoryItem")]
	public UISprite cdMask;

	protected override void Awake() {
		base.Awake();

		UIEventListener.Get(propIcon.gameObject).onClick = didClickItem;
	}

	protected override void Update() {
		base.Update();

		if (cdMask.fillAmount > 0f) {
			// An interval of 4 drains a quarter of the mask per second, which frees the slot after
			// 4 seconds.
			cdMask.fillAmount -= Time.deltaTime / propInfo.useInterval;
		}
	}

	public override void refresh() {
		base.refresh();

		if(propInfo.cnt == 0) {
			propIcon.color = Color.gray;
			cntLabel.color = Color.gray;
		}
	}

	public void use() {
		if(propInfo.cnt==0) {
			return;
		}

		propInfo.cnt--;
		refresh();

		// Each prop id maps to one supply id; an unlisted id still spends a count and starts the
		// cooldown.
		switch ((kPropId)propInfo.propId) {
			case kPropId.bomb:
				useBomb();
				break;
			case kPropId.torpedo:
				useTorpedo();
				break;
			case kPropId.iceBomb:
				useIceBomb();
				break;
			case kPropId.shield:
				useShield();
				break;
			case kPropId.healPotion:
				useHealPotion();
				break;
			case kPropId.gun:
				useGun();
				break;
			default:
				break;
		}

		cdMask.fillAmount = 1f;
	}

	void useBomb() {
		createSupply(kSupplyId.bomb);
	}

	void useTorpedo() {
		createSupply(kSupplyId.torpedo);
	}

	void useIceBomb() {
		createSupply(kSupplyId.freeze);
	}

	void useShield() {
		createSupply(kSupplyId.shield);
	}

	void useHealPotion() {
		createSupply(kSupplyId.heal);
	}

	void useGun() {
		createSupply(kSupplyId.gun);
	}

	void createSupply(kSupplyId supplyId) {
		var prefab = Resources.Load("Prefab/Supply") as GameObject;
		if (prefab != null) {
			var go = GameObject.Instantiate(prefab);
			CommonUI.addChild(MainSceneController.current.supplyNode, go);
			go.transform.position = MainSceneController.current.character.transform.position;

			var supply = go.GetComponent<Supply>();
			// Looks up the supply's info by id in the user's list; Find gives null when nothing
			// matches.
			var supplyInfo = UserData.current.supplyList.Find((SupplyInfo info) => {
				return info.supplyId == (int)supplyId;
			});

			supply.info = supplyInfo;
		}
	}

	void didClickItem(GameObject clickedObj) {
		if (cdMask.fillAmount > 0f) {
			return;
		}

		use();
	}
}
