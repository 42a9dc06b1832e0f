/*
 * Hides the current menu and shows the next, stepping through menus in order.
 */
using UnityEngine;

public class MenuManager : SingeltonBase<MenuManager>
{
	public GameObject[] menus;
	private int currentMenu;

	public void SwitchNextMenu()
	{
		menus[currentMenu].SetActive(false);
		currentMenu++;
		menus[currentMenu].SetActive(true);
	}
}
