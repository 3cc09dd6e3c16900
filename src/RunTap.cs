/*
 * Runs a sprint meter for the character. Holding the button drains leftTime and keeps the
 * character running while time remains. Releasing it stops the run and refills the meter at the
 * same rate.
 */
using UnityEngine;

public class RunTap : MonoBehaviour
{
    public UISprite runningSp;

    public float totalTime;

    public float leftTime;

    public bool isPress;

    [SerializeField]
    private bool isEnable;

    private void Start()
    {
        // These values are set here regardless of the inspector; gameStart later refills leftTime
        // to totalTime.
        totalTime = 10f;
        leftTime = totalTime;
    }

    private void Update()
    {
        if (!isEnable)
        {
            return;
        }

        Character ch = MainSceneController.current.character;
        if (isPress)
        {
            if (leftTime > 0f)
            {
                leftTime -= Time.deltaTime;
            }

            // Checked after the decrement, so running stops on the same frame the meter empties.
            if (leftTime > 0f)
            {
                ch.setRunning(true);
            }
            else
            {
                ch.setRunning(false);
            }
        }
        else
        {
            if (leftTime < totalTime)
            {
                leftTime += Time.deltaTime;
            }

            ch.setRunning(false);
        }
    }

    /// <summary>
    /// Receives the button's press state and shows the running sprite only while it is held.
    /// </summary>
    private void OnPress(bool press)
    {
        isPress = press;

        runningSp.enabled = press;
    }

    public void setEnable(bool val)
    {
        isEnable = val;
        if (!val)
        {
            // Disabling also releases any held press, so the sprite hides and the character is not
            // left running.
            OnPress(false);
        }
    }
}
