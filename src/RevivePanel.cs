/*
 * Offers a revive when the player dies. Opening the panel freezes game time, and destroying it
 * restores normal time. Cancel or a failed ad ends the round through the controller. A finished ad
 * restores part of the character's health and blasts the area around them.
 */
using UnityEngine;

public class RevivePanel : MonoBehaviour
{
    public GameObject adBtn;

    public GameObject cancelBtn;

    protected void Awake()
    {
        UIEventListener.Get(adBtn).onClick = didPressAdBtn;
        UIEventListener.Get(cancelBtn).onClick = didPressCancelBtn;
    }

    private void Start()
    {
        // With timeScale at 0, scaled-time coroutines such as the game clock and spawners stop
        // advancing until OnDestroy restores it.
        Time.timeScale = 0f;
    }

    private void Update()
    {
    }

    protected void OnDestroy()
    {
        Time.timeScale = 1f;
    }

    private void didPressCancelBtn(GameObject btn)
    {
        // Destroy is deferred to the end of the frame, so gameOver still runs in this call.
        Destroy(gameObject);
        MainSceneController.current.gameOver();
    }

    private void didPressAdBtn(GameObject btn)
    {
        AdsController.current.playAds(
            AdsController.kRewardType.revive,
            () =>
            {
                revive();
                Destroy(gameObject);
            },
            () =>
            {
                MainSceneController.current.gameOver();
                Destroy(gameObject);
            }
        );
    }

    private void revive()
    {
        MainSceneController ctrl = MainSceneController.current;
        ctrl.alreadyRevive = true;
        // Restores the character to 60% health, while a new round uses 1.0.
        ctrl.character.refill(0.6f);

        Skill_Circle skill = Skill_Circle.create();
        if (null != skill)
        {
            skill.transform.position = ctrl.character.transform.position;
            // A very large damage value in a 10-unit radius clears the nearby enemies around the
            // revived character.
            skill.damage = 100000;
            skill.range = 10f;
            skill.effectName = "SupplyExplodeEffect";
            skill.soundName = "UltimateExplosive";
            skill.lifeTime = 5f;
            skill.cast();
        }
    }
}
