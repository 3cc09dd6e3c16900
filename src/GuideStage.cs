/*
 * Runs the tutorial by watching the scene's stage status each frame and acting only when it
 * changes. Entering ongoing starts the guide sequence, failing stops it, and victory marks the
 * guide complete and saves it. The sequence halts enemy spawning and supply, then shows the
 * joystick panel and waits for the player to come near any generator. It then restarts spawning,
 * then supply, and finally waits until vp reports canWin, showing a guide panel after each step.
 */
using UnityEngine;
using System.Collections;

public class GuideStage : MonoBehaviour {
	private MainSceneController ctrl;
	private kGameStatus stageStatusBuf = kGameStatus.ready;

	protected void Awake() {
		ctrl = MainSceneController.current;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// stageStatusBuf keeps the last status seen, so each transition is handled exactly once.
		if(ctrl.stageStatus != stageStatusBuf) {
			switch(ctrl.stageStatus) {
				case kGameStatus.ongoing:
					StartCoroutine(doGuideTask());
					break;
				case kGameStatus.failed:
					StopAllCoroutines();
					break;
				case kGameStatus.victory:
					Guider.current.flag.completeGuide = true;
					Guider.current.serialize();
					break;
				default:
					break;
			}

			stageStatusBuf = ctrl.stageStatus;
		}
	}

	IEnumerator doGuideTask() {
		// disable AI spawn
		foreach (var p in ctrl.enemyPoints) {
			p.stopSpawn();
		}
		ctrl.sr.stopSupply();

		// Each step is awaited in turn, so a panel appears only after the previous step's
		// condition is met.
		yield return StartCoroutine(doJoyStickTask());

		yield return StartCoroutine(doGeneratorTask());

		yield return StartCoroutine(doEnemyTask());

		yield return StartCoroutine(doSupplyTask());

		yield return StartCoroutine(doDoorTask());
	}

	IEnumerator doJoyStickTask() {
		yield return new WaitForSeconds(1f);

		CommonUI.createUI<GuidePanel>("GuidePanel_JoyStick", null);
	}

	IEnumerator doGeneratorTask() {
		bool done = false;

		while (!done) {
			foreach (var p in ctrl.generators) {
				if (p.isCharacterInRange()) {
					done = true;
					break;
				}
			}

			// Yielding 0 rechecks the generators once per frame.
			yield return 0;
		}

		CommonUI.createUI<GuidePanel>("GuidePanel_Generator");
	}

	IEnumerator doEnemyTask() {
		foreach (var p in ctrl.enemyPoints) {
			p.startSpawn();
		}

		yield return new WaitForSeconds(2f);

		CommonUI.createUI<GuidePanel>("GuidePanel_Enemy");
	}

	IEnumerator doSupplyTask() {
		ctrl.sr.startSupply();

		yield return new WaitForSeconds(8f);

		CommonUI.createUI<GuidePanel>("GuidePanel_Supply");
	}

	IEnumerator doDoorTask() {
		yield return new WaitUntil(()=> {
			return ctrl.vp.canWin;
		});

		CommonUI.createUI<GuidePanel>("GuidePanel_Door");
	}
}
