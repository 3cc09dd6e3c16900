/*
 * Runs one round of the main game scene. The controller makes itself reachable through a static
 * field, and the other scripts shown read the character, the round state and the spawn parents
 * through it. Start plays the fader's first step and loads the stage scene additively. It then
 * collects tagged stage objects, spawns both rabbits and resets the round before the second fade
 * and gameStart. gameStart launches the clock and combo coroutines, the enemy spawners and the
 * rabbit loops, and gameOver stops and clears them. Screenshots go into one reused texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainSceneController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; the rabbits, RevivePanel, RunTap and the camera all
    /// read the scene through it.
    /// </summary>
    public static MainSceneController current;

    public Character character;

    public MainSceneFader fader;

    public VictoryPoint vp;

    public SupplyRabbit sr;

    public MeteorRabbit mr;

    public GameObject enemyNode;

    public GameObject supplyNode;

    /// <summary>
    /// Elapsed seconds; only doGameTimeTask advances it, one per second while isGaming is true.
    /// </summary>
    public int gameTime;

    public int score;

    public int combo;

    public int highCombo;

    public int totalKill;

    public int enemyNumMax;

    /// <summary>
    /// Seconds left before the combo lapses; addScore resets it to 3 and doComboTimeTask counts it
    /// down.
    /// </summary>
    public float comboTime;

    public bool isGaming;

    /// <summary>
    /// Cleared in prepareNewGame and set by RevivePanel.revive.
    /// </summary>
    public bool alreadyRevive;

    public kGameStatus stageStatus;

    public List<EnemyPoint> enemyPoints = new List<EnemyPoint>();

    public List<Generator> generators = new List<Generator>();

    [Header("UI stuff")]
    public JoyStick joyStick;

    public RunTap runTap;

    public InventoryPanel inventoryPanel;

    public UIProgressBar hpBar;

    public UILabel timeLabel;

    public UILabel scoreLabel;

    public UILabel comboLabel;

    public GameObject comboNode;

    private Coroutine gameTimeTask;

    private Coroutine comboTimeTask;

    private Coroutine showComboTask;

    /// <summary>
    /// Lazily created at screen size, overwritten by each capture and destroyed with the
    /// controller.
    /// </summary>
    public Texture2D screenShot;

    protected void Awake()
    {
        current = this;
    }

    private IEnumerator Start()
    {
        // The stage name is shown over the mask before the stage scene loads, so the load stays
        // hidden.
        yield return StartCoroutine(fader.fadeInTask1());
        yield return StartCoroutine(loadStageTask());

        // These lookups need the stage scene to be loaded first, because the tagged objects they
        // search for live there.
        loadEnemyPoints();
        loadVictoryPoint();
        createSupplyRabit();
        createMeteorRabit();

        // Integer arithmetic: for stageLevel 2 this is 15 + 15 / 2 = 15 + 7 = 22.
        enemyNumMax = 15 + 5 * (UserData.current.stageLevel + 1) / 2;

        // prepareNewGame calls vp.reset, so it must run after loadVictoryPoint has found and set
        // vp.
        prepareNewGame();
        stageStatus = kGameStatus.ready;

        yield return 0;

        // The fader destroys its own GameObject at the end of this step, so fader is unusable
        // afterwards.
        yield return StartCoroutine(fader.fadeInTask2());

        gameStart();
    }

    private void Update()
    {
    }

    protected void OnDestroy()
    {
        current = null;

        // Releases the screenshot texture, which Unity does not free on its own.
        Object.Destroy(screenShot);
    }

    /// <summary>
    /// Objects tagged EnemyPoint that lack the component are skipped; each kept point is linked
    /// back to this controller.
    /// </summary>
    private void loadEnemyPoints()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("EnemyPoint");
        foreach (GameObject obj in objs)
        {
            EnemyPoint ep = obj.GetComponent<EnemyPoint>();
            if (null != ep)
            {
                ep.sceneController = this;
                enemyPoints.Add(ep);
            }
        }
    }

    private void loadVictoryPoint()
    {
        GameObject obj = GameObject.FindGameObjectWithTag("VictoryPoint");
        if (null != obj)
        {
            vp = obj.AddComponent<VictoryPoint>();
        }
    }

    /// <summary>
    /// Picks up to three distinct Generator-tagged objects at random; removing each pick from the
    /// list prevents it from being chosen twice.
    /// </summary>
    private void loadGenerators()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Generator");
        List<GameObject> list = new List<GameObject>(objs);
        int totalNum = Mathf.Min(list.Count, 3);
        for (int i = 0; i < totalNum; ++i)
        {
            var index = Random.Range(0, list.Count);
            var go = list[index];
            // Reuses a Generator already on the object instead of adding a second one.
            var generator = NGUITools.AddMissingComponent<Generator>(go);
            generators.Add(generator);
            list.Remove(go);
        }
    }

    private IEnumerator loadStageTask()
    {
        string stageName = string.Empty;
        switch ((kStageId)UserData.current.stageInUse)
        {
            case kStageId.guide:
                {
                    stageName = string.Format("Stage_{0}", UserData.current.stageInUse);
                    gameObject.AddComponent<GuideStage>();
                }
                break;
            case kStageId.coin:
                {
                    stageName = string.Format("Stage_{0}", UserData.current.stageInUse);
                }
                break;
            default:
                {
                    // Levels cycle through four stage variants: level 1 gives offset 1, level 4
                    // gives 4, and level 6 gives 1 + 5 % 4 = 2, so the scene Stage_{stageInUse +
                    // 2} loads.
                    int mod = 1 + (UserData.current.stageLevel - 1) % 4;
                    stageName = string.Format("Stage_{0}", UserData.current.stageInUse + mod);
                }
                break;
        }

        yield return SceneManager.LoadSceneAsync(stageName, LoadSceneMode.Additive);

        // Making the stage scene active means objects created afterwards with Instantiate are
        // placed in it.
        Scene stageScene = SceneManager.GetSceneByName(stageName);
        SceneManager.SetActiveScene(stageScene);
    }

    private IEnumerator doGameTimeTask()
    {
        while (isGaming)
        {
            System.TimeSpan ts = new System.TimeSpan(0, 0, gameTime);
            // The minutes are taken from TotalMinutes, so they do not wrap at an hour: 3665
            // seconds shows as "61:05".
            timeLabel.text = string.Format("{0:d2}:{1:d2}", (int)ts.TotalMinutes, ts.Seconds);

            yield return new WaitForSeconds(1f);

            gameTime++;

            // A single screenshot is taken five seconds into the round; ReadPixels must wait for
            // the end of the frame, after rendering.
            if ( gameTime == 5 )
            {
                yield return new WaitForEndOfFrame();
                captureScreenShot();
            }
        }
    }

    /// <summary>
    /// Counts the combo window down each frame and resets combo when it runs out. Every second of
    /// an active combo it compares the combo gain in that second with a threshold and takes a
    /// screenshot on a new record.
    /// </summary>
    private IEnumerator doComboTimeTask()
    {
        float screenShotTime = 0f;
        int screenShotComboStart = 0;
        int screenShotComboEnd = 0;
        // Starts at 10; after each capture it rises to the gain that triggered it.
        int screenShotComboThreshold = 10;

        while (isGaming)
        {
            yield return 0;

            if (comboTime > 0f)
            {
                comboTime -= Time.deltaTime;

                screenShotTime += Time.deltaTime;
                if ( screenShotTime > 1f )
                {
                    screenShotComboEnd = combo;
                    // For example, combo going from 5 to 17 within one second is a gain of 12 >
                    // 10: a screenshot is taken and the threshold becomes 12.
                    if (screenShotComboEnd - screenShotComboStart > screenShotComboThreshold)
                    {
                        yield return new WaitForEndOfFrame();
                        captureScreenShot();

                        screenShotComboThreshold = screenShotComboEnd - screenShotComboStart;
                    }
                    screenShotTime = 0f;
                    screenShotComboStart = combo;
                }
            }
            else
            {
                // The window has lapsed, so the combo ends and the per-second tracking starts
                // again from zero.
                combo = 0;
                screenShotTime = 0f;
                screenShotComboStart = 0;
                screenShotComboEnd = 0;
            }
        }
    }

    /// <summary>
    /// Resets round counters, health, the character position and the music, and picks fresh
    /// generators. gameOver clears the generator list, so repeating this round reset does not pile
    /// up generators.
    /// </summary>
    public void prepareNewGame()
    {
        score = 0;
        gameTime = 0;
        combo = 0;
        comboTime = 0f;
        totalKill = 0;
        highCombo = 0;
        alreadyRevive = false;
        inventoryPanel.resetInterval();

        character.refill(1f);
        character.transform.position = Vector3.zero;
        character.ctrl.Move(new Vector3(0f, -0.1f, 0f));

        loadGenerators();

        vp.reset();

        AudioPlayer.current.playMusic("GameBgm");
    }

    /// <summary>
    /// Each timer coroutine is stopped before it is restarted, so calling this again never leaves
    /// two clock or combo loops running.
    /// </summary>
    public void gameStart()
    {
        isGaming = true;
        stageStatus = kGameStatus.ongoing;

        joyStick.setEnable(true);

        runTap.setEnable(true);
        runTap.leftTime = runTap.totalTime;

        vp.startTask();

        if (null != gameTimeTask)
            StopCoroutine( gameTimeTask );
        gameTimeTask = StartCoroutine(doGameTimeTask());

        if (null != comboTimeTask)
            StopCoroutine(comboTimeTask);
        comboTimeTask = StartCoroutine(doComboTimeTask());

        foreach (EnemyPoint ep in enemyPoints)
        {
            ep.startSpawn();
        }

        sr.startSupply();

        mr.startMeteor();

        // The analytics event name joins the stage id and level, for example "startStage_3_5".
        string eventName = string.Format("{0}_{1}_{2}", "startStage", UserData.current.stageInUse, UserData.current.stageLevel);
        ReYunSDKController.current.trackEvent( eventName );
    }

    /// <summary>
    /// Guarded by isGaming, so a second call returns without doing anything.
    /// </summary>
    public void gameOver()
    {
        if (!isGaming)
        {
            return;
        }

        isGaming = false;

        if (null != gameTimeTask)
            StopCoroutine(gameTimeTask);
        if (null != comboTimeTask)
            StopCoroutine(comboTimeTask);

        foreach (EnemyPoint ep in enemyPoints)
        {
            ep.stopSpawn();
        }
        NGUITools.DestroyChildren(enemyNode.transform);

        sr.stopSupply();
        NGUITools.DestroyChildren(supplyNode.transform);

        mr.stopMeteor();

        // Destroys each generator's spawned children as well as its component, then empties the
        // list for the next prepareNewGame.
        foreach (Generator gen in generators)
        {
            NGUITools.DestroyChildren(gen.transform);
            Object.Destroy(gen);
        }
        generators.Clear();
    }

    /// <summary>
    /// Each call counts as one kill and one combo step; the score label updates right away.
    /// </summary>
    public void addScore(int deltaScore)
    {
        score += deltaScore;
        scoreLabel.text = score.ToString();
        totalKill++;
        combo++;
        if (combo >= 0 && combo % 10 == 0)
        {
            character.showComboEmotion();

            // combo 20 plays Combo_2, and any combo of 80 or more plays Combo_8.
            string soundName = string.Format("Combo_{0}", Mathf.Clamp(combo / 10, 1, 8));
            AudioPlayer.current.playSound(soundName, 1f);
        }

        comboTime = 3f;

        // The combo display starts at the second hit; restarting the coroutine keeps the node up
        // for 3 seconds after the latest hit.
        if (combo > 1)
        {
            if (null != showComboTask)
                StopCoroutine(showComboTask);
            showComboTask = StartCoroutine(doShowComboTask());
        }

        if (combo > highCombo)
        {
            highCombo = combo;
        }
    }

    private IEnumerator doShowComboTask()
    {
        comboNode.SetActive(true);
        comboLabel.text = combo.ToString();

        TweenScale ts = comboNode.GetComponent<TweenScale>();
        if (null != ts)
        {
            ts.enabled = true;
            ts.ResetToBeginning();
            ts.PlayForward();
        }

        // Scaled time, so this wait stretches while Time.timeScale is 0.
        yield return new WaitForSeconds(3f);

        comboNode.SetActive(false);
    }

    /// <summary>
    /// If the prefab is missing, sr stays unset and gameStart's sr.startSupply would fail.
    /// </summary>
    private void createSupplyRabit()
    {
        GameObject prefab = Resources.Load("Prefab/SupplyRabbit") as GameObject;
        if ( null == prefab )
        {
            return;
        }

        GameObject go = Instantiate<GameObject>(prefab);
        go.transform.position = character.transform.position;

        sr = go.GetComponent<SupplyRabbit>();
    }

    private void createMeteorRabit()
    {
        GameObject prefab = Resources.Load("Prefab/MeteorRabbit") as GameObject;
        if (null == prefab)
        {
            return;
        }

        GameObject go = Instantiate<GameObject>(prefab);
        go.transform.position = character.transform.position;

        mr = go.GetComponent<MeteorRabbit>();
    }

    /// <summary>
    /// Reads the whole screen into the shared texture. Callers wait for WaitForEndOfFrame first,
    /// because ReadPixels copies what has already been rendered.
    /// </summary>
    public void captureScreenShot()
    {
        if (null == screenShot)
        {
            screenShot = new Texture2D(Screen.width, Screen.height);
        }
        screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenShot.Apply();
    }
}
