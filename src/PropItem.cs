using UnityEngine;

/// <summary>
/// Shows a PropInfo. Each label is optional; refresh does nothing while propInfo is null.
/// </summary>
public class PropItem : MonoBehaviour {
	
	public PropInfo propInfo;
	
	public UISprite propIcon;
	public UILabel cntLabel;
	public UILabel priceLabel;
	public UILabel nameLabel;
	public UILabel descriptionLabel;
	
	
#region unity lifecycle
	
	protected virtual void Awake(){
	}
	
	// Use this for initialization
	protected virtual void Start () {
	
	}
	
	// Update is called once per frame
	protected virtual void Update () {
	
	}
	
#endregion
	
	
#region interface
	
	public virtual void refresh() {
		if (this.propInfo == null){
			return ;
		}
		this.refreshPropIcon();
		this.refreshCntLabel();
		this.refreshNameLabel();
		this.refreshDescriptionLabel();
		this.refreshPriceLabel();
	}
	
#endregion
	
	

#region refresh
	
	protected virtual void refreshPropIcon() {
		if (this.propIcon != null){
			// The icon sprite name is the prop id offset by 220000, so prop 5 uses sprite
			// "220005".
			this.propIcon.spriteName = (this.propInfo.propId + 220000).ToString();
		}
	}
	
	protected virtual void refreshCntLabel() {
		if (this.cntLabel != null){
			this.cntLabel.text = this.propInfo.cnt.ToString();
		}
	}
	
	protected virtual void refreshNameLabel() {
		if (this.nameLabel != null){
			this.nameLabel.text = this.propInfo.name;
		}
	}
	
	protected virtual void refreshDescriptionLabel() {
		if (this.descriptionLabel != null){
			this.descriptionLabel.text = this.propInfo.description;
		}
	}
	
	protected virtual void refreshPriceLabel() {
		if (this.priceLabel != null){
			this.priceLabel.text = this.propInfo.price.ToString();
		}
	}
	
	
#endregion
	
}
