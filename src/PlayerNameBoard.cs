using UnityEngine;


public class PlayerNameBoard : MonoBehaviour {

#region unity lifecycle
	
	public HUDText	healHud;
	public HUDText	dodgeHud;
	public HUDText	coinHud;
	
	protected void Awake(){
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
#endregion
	
	
#region interface
	
	public void showHeal(int healHp){
		var text = string.Format("+{0}", healHp);
		this.healHud.Add(text, Color.green, 0.0f);
	}
	
	public void showDodge(){
		var text = Localization.Get("game_miss");
		this.dodgeHud.Add(text, Color.white, 0.0f);
	}
	
	/// <summary>
	/// Coin text is shown through healHud, not coinHud.
	/// </summary>
	public void showCoin(int coin){
		var text = string.Format("+{0}", coin);
		this.healHud.Add(text, Color.yellow, 0.0f);
	}
	
#endregion
}
