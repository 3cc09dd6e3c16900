/*
 * Shows the player's medals against the fixed cost of the coin stage. Pressing the button spends
 * that cost, makes the coin stage the current stage at level 1 and reloads the main scene.
 */
using UnityEngine;

public class ChallengePanel : MonoBehaviour 
{
	public const int kCoinStageMedalCost = 10;

    public UILabel medalLabel;
    public GameObject coinStageBtn;

    protected void Awake()
    {
        UIEventListener.Get(coinStageBtn).onClick = didPressCoinStageBtn;
    }

    // Use this for initialization
    void Start()
    {
        // Set only once, in Start.
        medalLabel.text = string.Format("{0}/{1}", UserData.current.medal, kCoinStageMedalCost);
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }

    void didPressCoinStageBtn(GameObject btn)
    {
		// With fewer medals than the cost, the press does nothing: no message is shown and no
		// medals change.
		if (UserData.current.medal < kCoinStageMedalCost) {
			return;
		}
		UserData.current.medal -= kCoinStageMedalCost;
        UserData.current.stageInUse = (int)kStageId.coin;
        UserData.current.stageLevel = 1;
        Director.replaceScene("MainScene");
    }
}
