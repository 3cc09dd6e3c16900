using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Display for one equipped slot; equipmentId records which item it currently shows.
/// </summary>
public class PlayerEquipmentItem : MonoBehaviour {

	public UILabel nameLabel;
	public UILabel attributeLabel;
	public UISprite itemLevel;
	public UISprite itemImg;

	public int equipmentId;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
