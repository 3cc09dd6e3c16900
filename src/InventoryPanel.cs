/*
 * Fills a grid with one slot per usable inventory entry by cloning a template item, and can clear
 * every slot's cooldown.
 */
using UnityEngine;

public class InventoryPanel : MonoBehaviour {
	public UIGrid container;
	public GameObject itemPrefab;

	// Use this for initialization
	void Start () {
		showList();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void showList() {
		var list = UserData.current.inventoryList;

		// The template is active only while cloning, so the copies start active while the template
		// itself stays hidden.
		itemPrefab.SetActive(true);

		foreach (var info in list) {
			if(!info.canUse) {
				continue;
			}
			var go = NGUITools.AddChild(container.gameObject, itemPrefab);
			var invItem = go.GetComponent<InventoryItem>();
			if(invItem!=null) {
				invItem.propInfo = info;
				invItem.refresh();
			}
		}

		itemPrefab.SetActive(false);

		container.Reposition();
	}

	public void resetInterval() {
		var items = container.GetComponentsInChildren<InventoryItem>();
		foreach (var item in items) {
			// A zero fill makes each item clickable again at once.
			item.cdMask.fillAmount = 0f;
		}
	}
}
