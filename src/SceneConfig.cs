/// <summary>
/// Back navigation in the main menu. UGUIManager's flow has three steps: the start panel (camera
/// spot 0), the panels opened from it (GatePanel, SettingPanel, ExitPanel, ShopPanel: spot 1) and
/// the panels opened from those (SelectGatePanel from GatePanel; ResetPanel, AboutGamePanel and
/// AboutMePanel from SettingPanel: spot 2). EscapeType goes back one step.
/// </summary>
public class SceneConfig
{
	public static SceneConfig Instance = new SceneConfig();

	public void EscapeType()
	{
		UGUIManager manager = UGUIManager.Instance;
		// An escape keeps typeNum as set here: 3 moves the camera from spot 1 to 0, 4 from 2 to 1.
		switch (manager.type)
		{
			case UGUIManager.DialogType.GatePanel:
			case UGUIManager.DialogType.SettingPanel:
			case UGUIManager.DialogType.ExitPanel:
			case UGUIManager.DialogType.ShopPanel:
				manager.typeNum = 3;
				manager.OpenDialog(UGUIManager.DialogType.StartPanel, true);
				break;
			case UGUIManager.DialogType.SelectGatePanel:
				manager.typeNum = 4;
				manager.OpenDialog(UGUIManager.DialogType.GatePanel, true);
				break;
			case UGUIManager.DialogType.ResetPanel:
			case UGUIManager.DialogType.AboutGamePanel:
			case UGUIManager.DialogType.AboutMePanel:
				manager.typeNum = 4;
				manager.OpenDialog(UGUIManager.DialogType.SettingPanel, true);
				break;
		}
	}
}
