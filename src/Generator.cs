/*
 * A repair point the player powers up by standing within range. Each gameplay frame inside the
 * 5-unit radius adds to elapsed and fills a floating progress bar, and once elapsed reaches
 * duration the generator counts as on and swaps its effects. Start builds the model from an asset
 * bundle and takes its first four children, in order, as the on, range, fixing and finished
 * effects. It also adds an edge-of-screen marker, which stays shown while the generator is
 * unpowered. Awake needs the scene's character in place so it can read mechanic.
 */
using UnityEngine;

public class Generator : MonoBehaviour {
	public float range;
	public float duration;
	public float elapsed;

	public UIProgressBar progressBar;

	private GameObject turnedOnEffect;
	private GameObject rangeEffect;
	private GameObject fixingEffect;
	private GameObject finishFixEffect;
	private UIEdgeOfScreen edgeOfScreen;

	private MainSceneController ctrl;

	protected void Awake() {
		ctrl = MainSceneController.current;

		range = 5f;
		// Integer division steps duration every third level: levels 0 to 2 give 10 and levels 3 to
		// 5 give 13. Mechanic 40 then scales 13 down to 7.8 seconds, and mechanic 100 gives 0,
		// which counts as on from the start.
		duration = 10 + (UserData.current.stageLevel/3*3); // 10, 13, 16 ...
		duration *= (1f - ctrl.character.getMechanic() * 0.01f); // mechanic 0~100 => 1~0
	}

	// Use this for initialization
	void Start () {
		var effectPrefab = CommonUI.loadPrefabFromAssetBundle("Buildings", "400070");
		if (null == effectPrefab) {
			return;
		}

		var generatorObj = GameObject.Instantiate(effectPrefab);
		CommonUI.addChild(gameObject, generatorObj);

		turnedOnEffect = generatorObj.transform.GetChild(0).gameObject;
		rangeEffect = generatorObj.transform.GetChild(1).gameObject;
		fixingEffect = generatorObj.transform.GetChild(2).gameObject;
		finishFixEffect = generatorObj.transform.GetChild(3).gameObject;

		edgeOfScreen = NGUITools.AddMissingComponent<UIEdgeOfScreen>(gameObject);
		edgeOfScreen.iconName = "UI_IconEle";

		// target obj
		var phObj = new GameObject("placeholder");
		CommonUI.addChild(generatorObj, phObj);
		phObj.transform.localPosition = new Vector3(0f, 5f, 0f);

		progressBar = CommonUI.createUI<UIProgressBar>("GeneratorProgress");
		CommonUI.uiFollowObj(progressBar.gameObject, phObj);
	}
	
	// Update is called once per frame
	void Update () {
		if (!MainSceneController.current.isGaming) {
			return;
		}

		if (isTurnedOn()) {
			turnedOnEffect.SetActive(true);
			rangeEffect.SetActive(false);
			fixingEffect.SetActive(false);
			edgeOfScreen.enabled = false;
			progressBar.gameObject.SetActive(false);
		}
		else {
			turnedOnEffect.SetActive(false);
			rangeEffect.SetActive(true);
			edgeOfScreen.enabled = true;

			if (isCharacterInRange()) {
				fixingEffect.SetActive(true);
				elapsed += Time.deltaTime;
				// Out of range, the bar is hidden by zero scale rather than deactivated; it is
				// scaled back up here.
				progressBar.transform.localScale = new Vector3(1, 1, 1);
				progressBar.value = elapsed / duration;

				// This branch is reached on only one frame, because the next frame isTurnedOn is
				// true, so the sound plays once.
				if(elapsed >= duration) {
					AudioPlayer.current.playSound("GeneratorOn", 0.3f);
					finishFixEffect.SetActive(true);
				}
			}
			else {
				progressBar.transform.localScale = Vector3.zero;
				fixingEffect.SetActive(false);
			}
		}
	}

	protected void OnDestroy() {
		// The progress bar lives in the UI rather than under this object, so it has to be
		// destroyed here.
		if(progressBar!=null) {
			Destroy(progressBar.gameObject);
		}

		if(edgeOfScreen!=null) {
			Destroy(edgeOfScreen);
		}
	}

	public bool isCharacterInRange() {
		var playerPos = MainSceneController.current.character.transform.position;
		if (Vector3.Distance(playerPos, transform.position) < range) {
			return true;
		}

		return false;
	}

	public bool isTurnedOn() {
		return elapsed >= duration;
	}
}
