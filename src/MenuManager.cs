using UnityEngine;

/// <summary>
/// Shows one of Menus at a time, in order; past the last it loads the race.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager>
{
	public GameObject[] Menus;

	public void SwitchNextMenu()
	{
		int shown = ShownMenu();
		if (shown + 1 >= Menus.Length)
		{
			// The race is build index 1.
			Application.LoadLevel(1);
			return;
		}
		if (shown >= 0)
		{
			Menus[shown].SetActive(false);
		}
		Menus[shown + 1].SetActive(true);
	}

	public void SwitchPreviousMenu()
	{
		int shown = ShownMenu();
		if (shown > 0)
		{
			Menus[shown].SetActive(false);
			Menus[shown - 1].SetActive(true);
		}
	}

	int ShownMenu()
	{
		return System.Array.FindIndex(Menus, menu => menu.activeSelf);
	}
}
