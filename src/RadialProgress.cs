using UnityEngine;

/// <summary>
/// Animates a UISprite fill from src to dst along the curve. startProgress must be called before
/// Update runs, because it caches the sprite.
/// </summary>
public class RadialProgress : MonoBehaviour {
	
	public float srcPercent = 0.0f;
	public float dstPercent = 1.0f;
	public float duration = 3.0f;
	public AnimationCurve curve;
	public System.Action completion = null;
	public bool isActing = true;
	
	private UISprite _sprite;
	private float _delta;
	private float _elaspedTime;
	
#region unity lifecycle
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (this.isActing){
			// A duration of zero or less jumps straight to the end and completes within the same
			// frame.
			if (this.duration <= 0.0f){
				this._sprite.fillAmount = this.dstPercent;
				this.isActing = false;
				if (this.completion != null){
					this.completion();
				}
			}else{
				var p0 = this._elaspedTime / this.duration;
				if (p0 > 1.0f){
					p0 = 1.0f;
				}
				// Curve output above 1 is clamped so the fill never passes dst. Completion fires
				// only when the fill approximately equals dst, so a curve that never reaches 1
				// never completes.
				var dp = this.curve.Evaluate(p0);
				if (dp > 1.0f){
					dp = 1.0f;
				}
				this._sprite.fillAmount = this.srcPercent + dp * this._delta;
				this._elaspedTime += Time.deltaTime;
				if (Mathf.Approximately(this._sprite.fillAmount, this.dstPercent)){
					this._sprite.fillAmount = this.dstPercent;
					this.isActing = false;
					if (this.completion != null){
						this.completion();
					}
				}
			} // end if (this.duration <= 0.0f)
		} // end if (isActing)
	}
	
	protected void OnEnable(){
		
	}
	
#endregion
	
	
#region interface
	
	public void startProgress(float src, float dst, float duration, System.Action completion){
		this.srcPercent = src;
		this.dstPercent = dst;
		this.duration = duration;
		this.completion = completion;
		
		this._delta = dst - src;
		this._sprite = this.GetComponent<UISprite>();
		this._elaspedTime = 0.0f;
		this.isActing = true;
	}
	
#endregion
	
	
}
