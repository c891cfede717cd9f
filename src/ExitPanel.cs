/*
 * A dialog whose two click handlers only log which button was pressed.
 */
using UnityEngine;
/// <summary>
/// 退出游戏绘制面板
/// </summary>
public class ExitPanel : BaseDialog
{
	void Start ()
	{
	}
	
	public  void OnClickX(){
		Logger.Log ("OnClickX");
	}
	
	public  void OnClickY(){
		Logger.Log ("OnClickY");
	}

}
