using UnityEngine;

/// <summary>
/// The scenes the scripts load, each built in code when it is loaded.
/// </summary>
public static class Scenes
{
	public const string Boot = "Loading";

	public static void RegisterAll()
	{
		Engine.RegisterScene(Boot, BuildBoot);
		Engine.RegisterScene("MainMenu_0", MenuScene.Build);
		for (int i = 1; i <= 40; i++)
		{
			int level = i;
			Engine.RegisterScene("Level_" + level, () => LevelScene.Build(level));
		}
	}

	/// <summary>
	/// The loading screen: a spinning circle while the main menu loads.
	/// </summary>
	static void BuildBoot()
	{
		GameObject camera = Build.Obj("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject canvas = Build.Ui("Canvas", null);
		canvas.AddComponent<Canvas>();
		GameObject panel = Build.Ui("LoadPanel", canvas.transform);
		Build.Text(panel.transform, "LoadingText", "Loading...");
		Build.Image(panel.transform, "LoadingCircle").gameObject.AddComponent<LoadingCircleRotate>();
		GameObject loading = Build.Obj("Loading");
		loading.AddComponent<PreLoading>().loadPanel = panel;
		loading.AddComponent<LoadingManager>();
	}
}
