using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour {
	
	protected GameObject uiCamera;
	
	public PlayerNameBoard nameBoard;
	protected GameObject nameBoardPlaceholder;
	public PlayerModel model;
	
	public List<Debuff> debuffList = new List<Debuff>();
	public List<Buff>	buffList = new List<Buff>();
	
#region unity lifecycle
	
	protected virtual void Awake() { 
		this.uiCamera = UICamera.mainCamera.gameObject;
	}
	
	protected virtual void Start() { }
	
	protected virtual void Update(){
	}
	
	protected virtual void OnEnable(){
	}
	
	protected virtual void OnDisable(){
	}
	
	/// <summary>
	/// The name board is a separate UI object, not a child of this one, so it has to be destroyed
	/// explicitly. All notification observers for this object are removed.
	/// </summary>
	protected virtual void OnDestroy(){
		if (this.nameBoard != null){
			Destroy(this.nameBoard.gameObject);
		}
		NotificationCenter.DefaultCenter().removeObserver(this);
	}
	
#endregion
	
	
#region model
	
	/// <summary>
	/// Replaces any existing model. If the prefab fails to load, the old model is already destroyed
	/// and model still refers to it. The new model goes on the "Enemy" layer, recursively.
	/// </summary>
	public void initModel(int modelId, int color = 1){
		if (this.model != null){
			Destroy(this.model.gameObject);
		}
		var prefab = CommonUI.loadCharacterModelFromAssetBundle(modelId, color);
		if (null == prefab){
			return ;
		}
		var modelObj = GameObject.Instantiate(prefab);
		modelObj.name = "Model";
		CommonUI.changeLayer(modelObj, LayerMask.NameToLayer("Enemy"), true);
		CommonUI.addChild(this.gameObject, modelObj);
		this.model = modelObj.AddComponent<PlayerModel>();
		this.model.modelId = modelId;
		this.model.skinColor = color;
	}
	
#endregion
	
	
#region name board
	
	/// <summary>
	/// The name board lives under the UI root and follows an empty placeholder 2.5 units above this
	/// player.
	/// </summary>
	protected void createNameBoard(){
		this.nameBoardPlaceholder = new GameObject("NameBoardPlaceholder");
		CommonUI.addChild(this.gameObject, this.nameBoardPlaceholder);
		this.nameBoardPlaceholder.transform.localPosition = new Vector3(0, 2.5f, 0);
		
		this.nameBoard = CommonUI.createUI<PlayerNameBoard>();
		this.nameBoard.name = string.Format("NameBoard_{0}", this.gameObject.name);
		CommonUI.uiFollowObj(this.nameBoard.gameObject, this.nameBoardPlaceholder);
	}
	
	protected void adjustNameBoardHeight(float height){
		if (this.nameBoardPlaceholder != null){
			this.nameBoardPlaceholder.transform.localPosition = new Vector3(0, height, 0);
		}
	}
	
#endregion
	
}
