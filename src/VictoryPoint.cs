/*
 * Exit point of a level. Once startTask is called, a per-frame loop runs while the stage is
 * ongoing. Until every generator in MainSceneController reports being turned on, the loop keeps
 * checking them; then it opens the door, enables an off-screen exit indicator and sets canWin.
 * After that, coming within winRange of the point stops the character, disables its controls and
 * creates the VictoryPanel. reset closes the door and clears canWin.
 */
using System.Collections;
using UnityEngine;

public class VictoryPoint : MonoBehaviour
{
	[SerializeField]
	GameObject door;
	UIEdgeOfScreen edgeOfScreen;

	public bool canWin;
	const float winRange = 3f;

	// Use this for initialization
	protected void Awake ()
	{
		// Takes the first object tagged Door, so one must exist in the scene by the time Awake
		// runs.
		door = GameObject.FindGameObjectWithTag("Door");
		edgeOfScreen = NGUITools.AddMissingComponent<UIEdgeOfScreen>(gameObject);
		edgeOfScreen.iconName = "UI_IconExit";
		// The exit indicator stays hidden until openDoor enables it.
		edgeOfScreen.enabled = false;
	}
	
	void Start ()
	{
		
	}

	void Update()
	{

	}

	IEnumerator doTask()
	{
		var ctrl = MainSceneController.current;
		while (ctrl.stageStatus == kGameStatus.ongoing)
		{
			if (canWin)
			{
				var characterPos = MainSceneController.current.character.transform.position;
				// The check is strict, so the character must be closer than 3 units.
				if (Vector3.Distance(characterPos, transform.position) < winRange)
				{
					ctrl.character.setMoving(false);
					ctrl.joyStick.setEnable(false);
					ctrl.runTap.setEnable(false);
					CommonUI.createUI<VictoryPanel>();
				} 
			}
			else
			{
				// check all generators were turned on
				var allTurnedOn = true;
				// An empty generators list counts as all turned on, so the door opens on the first
				// pass.
				foreach (var generator in ctrl.generators)
				{
					if (!generator.isTurnedOn())
					{
						allTurnedOn = false;
						break;
					}
				}
				if (allTurnedOn)
				{
					openDoor();
					this.canWin = true;
				}
			}
			yield return 0;
		}
	} 

	void openDoor()
	{
		door.GetComponentInChildren<Animator>().Play("Open");
		// The door's first child is shown while the door is open and hidden again by closeDoor.
		door.transform.GetChild(0).gameObject.SetActive(true);
		edgeOfScreen.enabled = true;
	}

	void closeDoor()
	{
		door.GetComponentInChildren<Animator>().Play("Idle");
		door.transform.GetChild(0).gameObject.SetActive(false);
		edgeOfScreen.enabled = false;
	} 

	public void reset()
	{
		canWin = false;
		closeDoor();
	}

	public void startTask()
	{
		StartCoroutine(doTask());
	}
}
