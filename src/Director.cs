/*
 * Tracks which scene is on top of a list-based scene stack and loads scenes through Unity's
 * SceneManager. A single Director is created by the static constructor and reached through
 * SharedDirector; the static methods all edit that instance's sceneList. Index 0 is the top of the
 * stack, and the list starts with "LaunchScene" as its only entry. Replace, push and pop each stop
 * the current sound before loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;


/// <summary>
/// 只管理scene的显示，底层使用栈维护。
/// 默认第一个界面，为游戏的lanch 界面，整个游戏保持lanch常驻
/// </summary>
public class Director
{
	#region 单例模式
	/// <summary>
	/// Assigned once in the static constructor before any static method can run, so every static
	/// method here sees a non-null instance.
	/// </summary>
	static private Director _singleton;
	static Director()
	{
		_singleton = new Director();
	}
	#endregion

	#region 场景管理
	/// <summary>
	/// 场景栈
	/// </summary>
	public List<string> sceneList = new List<string>{ "LaunchScene" };

	#endregion
	public MenuSceneConfig menuSceneConfig;
	#region 构造函数

	public Director()
	{
		menuSceneConfig = new MenuSceneConfig();
	}

	#endregion

	#region static  func
	static public Director SharedDirector()
	{
		return _singleton;
	}

	/// <summary>
	/// 替换场景，同时释放原始场景占用的内存
	/// </summary>
	/// <param name="sceneName">Scene name.</param>
	static public void  replaceScene(string sceneName)
	{   
		Debug.Log("Director=> load Scene:"+sceneName);
		AudioPlayer.current.stopSound();
		// Replacing keeps the list length unchanged. With only "LaunchScene" present, that entry
		// itself is overwritten. RemoveAt(0) throws ArgumentOutOfRangeException if the list is
		// empty.
		_singleton.sceneList.RemoveAt(0);
		_singleton.sceneList.Insert(0,sceneName);

		SceneManager.LoadScene(sceneName);
	}


	/// <summary>
	/// 场景压栈 
	/// </summary>
	/// <param name="sceneName">Scene name.</param>
	static public void pushScene(string sceneName)
	{
		AudioPlayer.current.stopSound();
		_singleton.sceneList.Insert(0,sceneName);
		// Additive load keeps the scenes below it loaded, which matches inserting a new top entry
		// rather than replacing one.
		SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
	}
	
	/// <summary>
	/// 场景弹栈
	/// </summary>
	/// <param name="sceneName">Scene name.</param>
	static public void popScene(string sceneName)
	{
		AudioPlayer.current.stopSound();
		// The entry removed is index 0, whatever sceneName is passed. Popping the last entry
		// leaves the list empty, and any later RemoveAt(0) in this class then throws.
		_singleton.sceneList.RemoveAt(0);
		SceneManager.UnloadSceneAsync(sceneName);
	}

	/// <summary>
	/// 异步加载场景
	/// </summary>
	/// <param name="sceneName">Scene name.</param>
	static public void replaceSceneAsync(string sceneName, bool fade=false)
	{
		AsyncOperation Op = SceneManager.LoadSceneAsync(sceneName);
		if(fade)
		{
			// The scene finishes loading but stays inactive until the fader's fade-out callback
			// runs. The stack is updated in that same callback, so sceneList changes only when the
			// new scene is allowed to activate.
			Op.allowSceneActivation = false;
			SceneFader fader = CommonUI.createUI<SceneFader>();
			fader.fadeOut(delegate(){
				_singleton.sceneList.RemoveAt(0);
				_singleton.sceneList.Insert(0, sceneName);
				Op.allowSceneActivation = true;
			});
		}
		else
		{
			_singleton.sceneList.RemoveAt(0);
			_singleton.sceneList.Insert(0, sceneName);
		}
	}
	#endregion
	/// <summary>
	/// 主界面加载配置
	/// </summary>
	public class MenuSceneConfig
	{
		public bool fadeIn = false;
	}
}
