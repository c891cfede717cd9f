/*
 * Boot shows its loading text, then reaches MainMenu_0 after 0.2 seconds.
 */
using Xunit;

public class BootTests : Play
{
	[Fact]
	public void BootShowsTheLoadingSceneThenLoadsTheMainMenu()
	{
		Do("load " + Scenes.Boot);
		Assert.Contains("Loading...", Show());
		Do("run 0.2");
		Assert.Equal("MainMenu_0", UnityEngine.Engine.SceneName);
	}
}
