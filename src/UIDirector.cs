/*
 * The older screens' way of switching screens, by SceneType. It keeps no screen state of its own:
 * each call fronts onto UIManager, which shows the older screen of that kind along with the current
 * one (see UIManager.Init).
 */
using UnityEngine;

public class UIDirector : UnitySingleton<UIDirector>
{
	public enum SceneType
	{
		Main = 0,
		Shop = 1,
		Start = 2,
		Charactor = 3,
	}

	public void ShowMain()
	{
		Singleton<UIManager>.Instance.GotoUI(EUI.IN_GAME_UI);
	}

	public void ShowShop()
	{
		Singleton<UIManager>.Instance.GotoUI(EUI.GOLD_STORE_UI);
	}

	public void ShowStart()
	{
		Singleton<UIManager>.Instance.GotoUI(EUI.MAIN_UI);
	}

	public void ShowCharactor()
	{
		Singleton<UIManager>.Instance.GotoUI(EUI.CHARACTER_LIST_UI);
	}

	public void Back()
	{
		Singleton<UIManager>.Instance.ReturnPrevUI();
	}
}
