/*
 * On start, loads the "stage_android" bundle from streaming assets, then a coroutine waits one
 * second, sets fade-in on the director's menu scene config and asynchronously replaces the current
 * scene with "MenuScene".
 */
using System.Collections;
using Debug = UnityEngine.Debug;
using UnityEngine;

public class LaunchSceneController : MonoBehaviour
{
	public UILabel melvonexLabel;

	public LaunchSceneController()
	{
	}

	protected void Awake()
	{
	}

	private void Start()
	{
		BundleLoader.LoadBundleFromStreamingAssets("stage_android");
		StartCoroutine(doEnterTask());
	}

	private void Update()
	{
	}

	protected void OnDestroy()
	{
	}

	private IEnumerator doEnterTask()
	{
		// The switch to the menu happens one second after Start, not at once.
		yield return new WaitForSeconds(1f);
		Director.MenuSceneConfig menuSceneConfig = Director.SharedDirector().menuSceneConfig;
		menuSceneConfig.fadeIn = true;
		Director.replaceSceneAsync("MenuScene", true);
	}
}
