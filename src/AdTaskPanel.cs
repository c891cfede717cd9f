/*
 * Shows one download-reward ad task on a UI button. Awake requests the ad list. LodeElectDatainfo
 * fetches whatever url holds, and ParseJson flattens the first ad into DataInfo and its first two
 * tasks into the two task maps. ButtonState maps the first task's awardable value to clickstate
 * and a label, and DownLoadApp acts on clickstate when the button is pressed. The state property
 * decides whether a reply is parsed, so it must be set before each request.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


using MiniJSON;
using DG.Tweening;



public class AdTaskPanel : MonoBehaviour
{
	public enum StateType
	{
		Default = 0,
		gameUrlMultipleAds = 1,
		gameUrlDownloadAD = 2,
	}


	/// <summary>
	/// Default leaves DownLoadApp inert until a parsed ad list sets a real state.
	/// </summary>
	public enum ClickState
	{
		Default=0,
		Link=1,
		Ongoing=2,
		CanNeceive=3,
		HaveToReceive=4,
	}


	string ServerDatainfo;

	public string url{ get; set;}
	public StateType state{ get; set;}
	public ClickState clickstate{get; set;}
	public Text ButtonText;
	public GameObject Button;
	public Material NoColor;
	public Image ButtonBack;
	public Text TestText;
	public static AdTaskPanel instances;

	public GameObject tips;


	//保存返回的数据
	Dictionary<string,object> DataInfo = new Dictionary<string, object>();
	Dictionary<string,object> TasksDataBranchOne = new Dictionary<string, object>();
	Dictionary<string,object> TasksDataBranchTwo = new Dictionary<string, object>();




	static int Tag = 0;

	void Awake()
	{
		//初始化按钮状态
		initButtonState();
		//联网链接url请求多广告
		if (UnityHelper.IsNetWork())
		{
			state = StateType.gameUrlMultipleAds;
			// The request reads url at once, since a coroutine runs to its first yield inside
			// StartCoroutine.
			url = GameConfig.gameUrlMultipleAds + "?device=" +UnityHelper.Current_IdfaID + "&appid=" +GameConfig.AppidIOS +  "&lang=cn&deviceType=ios";
			Debug.Log("gameUrlMultipleAds:" + url);
			StartCoroutine(LodeElectDatainfo());
		}
		else
		{
			Debug.Log("没有网络");
			tips.SetActive(true);
		}




	
	}
	


	void Start ()
	{
		instances = this;
	}



	//设置按钮的文字状态
	public void ButtonState()
	{
		// The indexer throws KeyNotFoundException before ParseJson fills the task map. "1" means
		// in progress, "2" claimable and "3" claimed and greyed out; any other value offers the
		// download.
		if(TasksDataBranchOne["awardable"].ToString() == "1")
		{
			clickstate = ClickState.Ongoing;
			ButtonText.text = "进行中";
		}
		else if(TasksDataBranchOne["awardable"].ToString() == "2")
		{
			clickstate = ClickState.CanNeceive;
			ButtonText.text = "可领取";
		}
		else if(TasksDataBranchOne["awardable"].ToString() == "3")
		{
			clickstate = ClickState.HaveToReceive;
			ButtonText.text = "已领取";
			ButtonBack.material = NoColor;

		}
		else
		{
			clickstate = ClickState.Link;
			ButtonText.text = "立即下载";
		}



	}

	//关闭(清除原有的广告)
	public void CloseDialog()
	{
		// Destroy acts at the end of the frame, so the clears below still run.
		Destroy(this.gameObject);
		DataInfo.Clear();
		TasksDataBranchOne.Clear();
		TasksDataBranchTwo.Clear();
	}


	//按钮默认设置
	public void initButtonState()
	{
		clickstate = ClickState.Default;
		ButtonBack.material = NoColor;
		ButtonText.text = "请稍候..";

	}

	public void OpenButtonState()
	{
		ButtonBack.material = null;
	}




	//点击下载链接前往apple store
	public void DownLoadApp()
	{
		//判断是否有网
		if (UnityHelper.IsNetWork())
		{
			//判断广告状态
			if (clickstate == ClickState.Link)
			{
				state = StateType.gameUrlDownloadAD;
				url = GameConfig.gameUrlDownloadAD + "?appid=" + GameConfig.AppidIOS + "&targetid=ggpt037009&device=" +UnityHelper.Current_IdfaID + "&&sid=" +TasksDataBranchOne["sid"].ToString();
				Debug.Log(url);
				// ParseJson drops this reply because state is now gameUrlDownloadAD, and the link
				// below opens without waiting for it.
				StartCoroutine(LodeElectDatainfo());

				object BACKvalue;
				// The link, if any, came from the ad's top-level or show fields.
				DataInfo.TryGetValue("link",out BACKvalue);
				if(BACKvalue!=null)
				{
					Application.OpenURL(DataInfo["link"].ToString());
				}
				else
				{
					Debug.Log("等于空");
				}
			}
			else if (clickstate == ClickState.CanNeceive)
			{
				PlayerPrefs.SetInt("com.alvara.manuganu2.item14", 1);     
				clickstate = ClickState.HaveToReceive;
			}
		}
		else
		{
			Debug.Log("没有网络");
			tips.SetActive(true);
		}



	}
  
	//URL据请求
	IEnumerator LodeElectDatainfo()
	{
		WWW www = new WWW(url);
		yield return www;
		if (www.error != null)
		{
			TestText.text = "error is :  " +  www.error;
			Debug.Log("error is :" + www.error);
			
			yield break;
		}
		else
		{
			ServerDatainfo = www.text;
	
			// A body containing "error" anywhere is only logged and never parsed.
			if(ServerDatainfo.Contains("error"))
			{
				Debug.Log(www.text);
			}
			else
			{
				ParseJson(ServerDatainfo);
				Debug.Log(www.text);
			}

		}


	}
	
	//解析数据
	void ParseJson(string jsonData)
	{
		
		if (state == StateType.gameUrlDownloadAD)
		{
			return;
		}
		
		
		if (string.IsNullOrEmpty(jsonData) || jsonData == "[]")
		{
			Debug.Log("ChinaJson is null or empty");
			
			return;
		}
		
		// Expects a JSON array whose first item holds a show object and a tasks array of at least
		// two objects; other shapes fail on the casts or indexes below.
		var list = Json.Deserialize(jsonData) as List<object>;
		

		var OneResult = list[0] as Dictionary<string, object>;
		//保存第一层数据
		AddDataBranch(OneResult);




		var DecisionShow = OneResult["show"] as Dictionary<string, object>;
		AddDataBranch(DecisionShow);  //保存show层数据

		var tasks = OneResult["tasks"] as List<object>;
		//保存tasks层数据
		var TasksDataOne = tasks[0] as Dictionary<string,object>;
		var TasksDataTwo = tasks[1] as Dictionary<string,object>;
		AddTasksDataBranch(TasksDataOne,TasksDataTwo);

		//设置按钮状态
		ButtonState();
		OpenButtonState();
		TestText.text = "url:\n" + url + "   \n\nawardable:  " + TasksDataBranchOne["awardable"].ToString();

	}



	void AddDataBranch(Dictionary<string,object> AllData)
	{
		foreach (var se in AllData)
		{
			if (se.Key!= "show" && se.Key != "tasks")
			{
				// Dictionary.Add throws on a repeated key, so top-level and show keys must differ
				// and the maps must be empty before a parse.
				DataInfo.Add(se.Key,se.Value);
			}
		}
	}

	void AddTasksDataBranch(Dictionary<string,object> AllDataOne,Dictionary<string,object> AllDataTwo)
	{
		foreach (var se in AllDataOne)
		{
			TasksDataBranchOne.Add(se.Key,se.Value);
		}
		foreach (var se in AllDataTwo)
		{
			TasksDataBranchTwo.Add(se.Key,se.Value);
		}
	}




}
