/*
 * Shows whether one challenge of a stage has been completed at the selected level. refresh reads
 * the best completed level for this challenge and shows the tick sprite when that level reaches
 * the selected one.
 */
using UnityEngine;

public class ChallengeItem : MonoBehaviour 
{
    public kChallengeId challengeId;
    public UISprite completeSp;
    [Header("Optional")]
    public UILabel levelLabel;
   

    // Use this for initialization
    void Start()
    {
	
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }

    public void refresh(StageInfo stage, int selectedLv)
    {
        int completeLv = stage.getChallengeInfo((int)challengeId).completeLv;
        // For example, completeLv 3 shows the tick for selectedLv 2 or 3 and hides it for
        // selectedLv 4.
        completeSp.enabled = completeLv >= selectedLv;
        if (levelLabel != null) {
            levelLabel.text = completeLv.ToString();
        }
    }
}
