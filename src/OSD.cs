using UnityEngine;
using System;

/// <summary>
/// Generic dialog with one or two buttons. Without a handler, a button destroys the dialog.
/// </summary>
public class OSD : MonoBehaviour {
	
	public UISprite bg; // TEMP background for calc the position for layout
	public GameObject btn1;
	public GameObject btn2;
	public UILabel titleLabel;
	public UILabel contextLabel;
	public UILabel btn1Label;
	public UILabel btn2Label;
	public UISprite icon;
	
	public Action btn1Block;
	public Action btn2Block;
	
	/// <summary>
	/// A null or empty btn1Title falls back to the localized "ok". A null or empty btn2Title
	/// destroys btn2 and moves btn1 to the horizontal center of bg.
	/// </summary>
	public static OSD ShowOsd(string title, string context, string btn1Title = null, string btn2Title = null) {
		
		var osd = CommonUI.createUI<OSD>();
		osd.titleLabel.text = title;
		osd.contextLabel.text = context;
		if (string.IsNullOrEmpty(btn1Title)){
			osd.btn1Label.text = Localization.Get("ok");
		}else{
			osd.btn1Label.text = btn1Title;
		}
		if (string.IsNullOrEmpty(btn2Title)){
			Destroy(osd.btn2);
			var pos = osd.btn1.transform.localPosition;
			osd.btn1.transform.localPosition = new Vector3(osd.bg.localCenter.x, pos.y, pos.z);
		}else{
			osd.btn2Label.text = btn2Title;
		}
		
		return osd;
	}
	
	/// <summary>
	/// Empty keys are passed as null, so the defaults in ShowOsd apply.
	/// </summary>
	public static OSD showLocalizedOsd(string titleKey, string contextKey, string btn1TitleKey = null, string btn2TitleKey = null) {
		string title = Localization.Get(titleKey);
		string context = Localization.Get(contextKey);
		string btn1Title = null;
		if (!string.IsNullOrEmpty(btn1TitleKey)){
			btn1Title = Localization.Get(btn1TitleKey);
		}
		string btn2Title = null;
		if (!string.IsNullOrEmpty(btn2TitleKey)){
			btn2Title = Localization.Get(btn2TitleKey);
		}
		return OSD.ShowOsd(title, context, btn1Title, btn2Title);
	}
	
	public static OSD showConfirmOsd(string content){
		var title = Localization.Get("hint");
		var btn1Title = Localization.Get("ok");
		var btn2Title = Localization.Get("cancel");
		return OSD.ShowOsd(title, content, btn1Title, btn2Title);
	}
	
	public static OSD showConfirmOsd(string title, string content) {
		var btn1Title = Localization.Get("ok");
		var btn2Title = Localization.Get("cancel");
		return OSD.ShowOsd(title, content, btn1Title, btn2Title);
	}
	
	public static OSD showHintOsd(string content){
		var title = Localization.Get("hint");
		var btn1Title = Localization.Get("ok");
		return OSD.ShowOsd(title, content, btn1Title, null);
	}
	
	public static OSD showWarningOsd(string content){
		// Uses the "Warning" prefab variant. Only the context text is set here.
		var osd = CommonUI.createUI<OSD>("Warning");
		osd.contextLabel.text = content;
		return osd;
	}
	
	
	/// <summary>
	/// Button listeners are wired in Start, after ShowOsd may already have destroyed btn2. The null
	/// check covers that case.
	/// </summary>
	void Start () {
		if (this.btn1 != null){
			UIEventListener.Get(this.btn1).onClick = this.didPressBtn1;
		}
		if (this.btn2 != null){
			UIEventListener.Get(this.btn2).onClick = this.didPressBtn2;
		}
	}
	
	
	void Update () {
	
	}
	
	/// <summary>
	/// A set handler replaces the default close, so the handler must destroy the dialog itself if
	/// it should close.
	/// </summary>
	public void didPressBtn1(GameObject btn){
		if (this.btn1Block != null){
			this.btn1Block();
		}else{
			Destroy(this.gameObject);
		}
	}
	
	public void didPressBtn2(GameObject btn){		
		if (this.btn2Block != null){
			this.btn2Block();
		}else{
			Destroy(this.gameObject);
		}
	}
}
