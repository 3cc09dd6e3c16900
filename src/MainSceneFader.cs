/*
 * Plays the two-part stage intro for the main scene. fadeInTask1 shows the mask, sets the stage
 * name from the stage kind and fades the name in. fadeInTask2 fades the mask and scales the name,
 * then destroys the fader's own GameObject. The controller waits for each step, so they run in
 * order and nothing should touch the fader after the second step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainSceneFader : SceneFader
{
    [Header("MainSceneFader")]
    public UILabel stageNameLabel;

    public TweenAlpha stageNameTweenAlpha;

    public TweenScale stageNameTweenScale;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public IEnumerator fadeInTask1()
    {
        mask.gameObject.SetActive(true);

        //text of stage name
        string stageName = "N/A";
        switch ((kStageId)UserData.current.stageInUse)
        {
            case kStageId.guide:
                {
                    // The tutorial and coin stages use fixed localized names; other stages look up
                    // their name in the stage table by id.
                    stageName = Localization.Get("stage_name_11000");
                }
                break;
            case kStageId.coin:
                {
                    stageName = Localization.Get("ui_goldStage");
                }
                break;
            default:
                {
                    stageName = CSVManager<StageManager>.sharedManager().getName(UserData.current.stageInUse);
                }
                break;
        }
        stageNameLabel.text = stageName;
        stageNameTweenAlpha.enabled = true;
        stageNameTweenAlpha.from = 0f;
        stageNameTweenAlpha.to = 1f;
        stageNameTweenAlpha.ResetToBeginning();
        stageNameTweenAlpha.PlayForward();

        // Returns once the name has fully faded in; the caller then loads the stage behind the
        // mask.
        yield return new WaitForSeconds(stageNameTweenAlpha.duration);
    }

    public IEnumerator fadeInTask2()
    {
        maskTweenAlpha.enabled = true;
        maskTweenAlpha.ResetToBeginning();
        maskTweenAlpha.PlayForward();

        stageNameTweenScale.enabled = true;
        stageNameTweenScale.ResetToBeginning();
        stageNameTweenScale.PlayForward();

        // Waits for the mask fade only; the name scale tween is not waited for separately.
        yield return new WaitForSeconds(maskTweenAlpha.duration);

        Destroy(gameObject);
    }
}
