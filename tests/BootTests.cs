/*
 * Boots the game through GameTest's constructor, then uses the host's show command and the active
 * hierarchy to check that the main menu is up and that switching screens swaps it for the in-game
 * screen.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootShowsTheMainMenu()
	{
		string screen = Do("show");
		Assert.Contains("[MainMenu]", screen);
		Assert.True(WndCtrl.Instance.StartAppWndObj.gameObject.activeInHierarchy);

		// the in-game screen takes the main menu's place
		Do("click NGUI_ScreenManager.SetScreen MainMenu", "click NGUI_ScreenManager.SetScreen Ingame");
		Assert.True(NGUI_ScreenManager.Instance.Ingame.activeSelf && !NGUI_ScreenManager.Instance.MainMenu.activeSelf);
	}
}
