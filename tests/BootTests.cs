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
	}
}
