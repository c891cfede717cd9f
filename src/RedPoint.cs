/*
 * Fetches the player's sign-in state and the seven-day reward table over HTTP, shows both
 * responses in debug texts, stores them in PlayerPrefs and toggles the red-dot image. Awake builds
 * the reward URL and, when the network is up, starts both coroutines. Each coroutine parses its
 * response and sets its loaded flag, and any request failure or "error" response clears
 * ServerError. Update then opens the sign-in panel once per process, after both loads finish on
 * the main menu scene and the stored enable flag is not "0".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RedPoint : MonoBehaviour
{
    public Image RedPointObject;   
    public static RedPoint instance;
    public Text tip1;
    public Text tip2;
    public Text tip3;

    /// <summary>
    /// Static flag that is false while a reward request is in flight and true once all seven
    /// rewards are stored in PlayerPrefs.
    /// </summary>
    public static bool RewardDataStored;

    /// <summary>
    /// The query is built from the identifier, channel and version during field initialisation,
    /// before Awake runs.
    /// </summary>
    string URLServerData = GameConfig.SignInServerDataUrl + "userid=" + GameConfig.GetIdentifier() + "&channel=" +
                           UnityHelper.Current_GameID + "&gameid=Manuganu2&version=" + UnityHelper.strVersion;

    string URLReward = GameConfig.SignInRewardUrl;

    void Awake()
    {
        tip3.fontSize = 30;
        // signInUrlText is a field initializer, so it is already built here; URLReward still holds
        // the base URL without the random suffix added below.
        tip3.text = "1:" + signInUrlText + " \n 2:" + URLReward;
        instance = this;

        // Random.Range with ints excludes the max, so x is 1..49, y is 51..99 and z is 101..199.
        // Their digits are joined, so 7, 63 and 150 append "763150" to the base URL.
        int x = UnityEngine.Random.Range(1, 50);
        int y = UnityEngine.Random.Range(51, 100);
        int z = UnityEngine.Random.Range(101, 200);

        URLReward = GameConfig.SignInRewardUrl + x.ToString() + y.ToString() + z.ToString();


        // With no network neither coroutine starts, so SignInStateLoaded and RewardDataLoaded stay
        // false and Update never opens the sign-in panel.
        bool isNetWork = UnityHelper.Unity_IsNetWork(); //come from unity

        if (isNetWork)
        {
            UnityEngine.Debug.Log("===yilianwang===");

            UnityEngine.Debug.Log("URLServerData:" + URLServerData);
            StartCoroutine(GetServerData());

            UnityEngine.Debug.Log("URLReward:" + URLReward);
            // Cleared before the request, so readers see false until ToGetRewardParseJson
            // finishes.
            RewardDataStored = false;
            StartCoroutine(GetRewardData());
        }
    }

    /// <summary>
    /// Reruns both requests with the URLs built in Awake and does no network check.
    /// SignInStateLoaded and RewardDataLoaded keep any earlier true value.
    /// </summary>
    public void Refresh()
    {
        UnityEngine.Debug.Log("URLServerData:" + URLServerData);
        StartCoroutine(GetServerData());

        UnityEngine.Debug.Log("URLReward:" + URLReward);
        RewardDataStored = false;
        StartCoroutine(GetRewardData());
    }



    #region parseJson

    /// <summary>
    /// Shared by both coroutines: each stores its response here and parses it in the same step,
    /// passing it as an argument.
    /// </summary>
    static string ServerDatainfo = string.Empty;
    /// <summary>
    /// Starts true and is only ever set to false, on a request error or a response containing
    /// "error". Update needs it to be true.
    /// </summary>
    public static bool ServerError=true;

    IEnumerator GetServerData()
    {
        WWW www = new WWW(URLServerData);
        yield return www;

        if (www.error != null)
        {
            UnityEngine.Debug.Log("error is :" + www.error);
            ServerError = false;
        }
        else
        {
            ServerDatainfo = www.text;
            // Any response containing "error" anywhere, even inside a value, counts as a failure
            // and is not parsed.
            if (ServerDatainfo.Contains("error"))
            {
                UnityEngine.Debug.Log(www.text);
                ServerError = false;
            }
            else
            {
                ToGetServerDataParseJson(ServerDatainfo);
                UnityEngine.Debug.Log(www.text);
            }
        }
    }


    static int ServerDay;

    public Dictionary<string, object> ChildData1Day;
    public Dictionary<string, object> ChildData2Day;
    public Dictionary<string, object> ChildData3Day;
    public Dictionary<string, object> ChildData4Day;
    public Dictionary<string, object> ChildData5Day;
    public Dictionary<string, object> ChildData6Day;
    public Dictionary<string, object> ChildData7Day;
    public bool SignInStateLoaded;
    public bool RewardDataLoaded;
    /// <summary>
    /// Expects a JSON object with "dates" and "enable"; a missing key or a non-numeric "dates"
    /// throws and leaves SignInStateLoaded false.
    /// </summary>
    void ToGetServerDataParseJson(string ServerDatainfo)
    {
        tip1.text = "1.获取“签到数据”: " + ServerDatainfo;

        Dictionary<string, object> SeverData = (MiniJSON.Json.Deserialize(ServerDatainfo) as Dictionary<string, object>);
        ServerDay = int.Parse(SeverData["dates"].ToString());
        // Both branches store dates and enable the same way. Only the red dot differs: it is shown
        // for any enable value other than "0".
        if(SeverData["enable"].ToString() != "0")
        {
            PlayerPrefs.SetString("QianDaoDay", SeverData["dates"].ToString());
            PlayerPrefs.SetString("enable", SeverData["enable"].ToString());
            OpenRedPoint();
        }
        else
        {
            PlayerPrefs.SetString("QianDaoDay", SeverData["dates"].ToString());
            PlayerPrefs.SetString("enable", SeverData["enable"].ToString());
            CloseRedPoint();
        }
        SignInStateLoaded = true;
    }


    IEnumerator GetRewardData()
    {
        WWW www = new WWW(URLReward);
        yield return www;

        if (www.error != null)
        {
            UnityEngine.Debug.Log("error is :" + www.error);
            ServerError = false;
        }
        else
        {
            ServerDatainfo = www.text;
            if (ServerDatainfo.Contains("error"))
            {
                UnityEngine.Debug.Log(www.text);
                ServerError = false;
            }
            else
            {
                ToGetRewardParseJson(ServerDatainfo);
                UnityEngine.Debug.Log(www.text);
            }
        }
    }
    /// <summary>
    /// Expects a JSON array of at least seven objects with "day", "type" and "amount"; fewer
    /// entries throw before RewardDataStored and RewardDataLoaded are set.
    /// </summary>
    void ToGetRewardParseJson(string ServerDatainfo)
    {
        tip2.text = "2.获取“奖励数据”:\n" + ServerDatainfo;

        // Only the first seven entries are read. A non-object entry becomes null through as and
        // throws when indexed.
        List<object> RewardData = (MiniJSON.Json.Deserialize(ServerDatainfo) as List<object>);


        ChildData1Day = (RewardData[0] as Dictionary<string, object>);
        // Stored as "day|type|amount", so {"day":1,"type":2,"amount":100} becomes "1|2|100".
        PlayerPrefs.SetString("ChildData1Day", ChildData1Day["day"].ToString() + "|" + ChildData1Day["type"].ToString() + "|" + ChildData1Day["amount"].ToString());


        ChildData2Day = (RewardData[1] as Dictionary<string, object>);
        PlayerPrefs.SetString("ChildData2Day", ChildData2Day["day"].ToString() + "|" + ChildData2Day["type"].ToString() + "|" + ChildData2Day["amount"].ToString());


        ChildData3Day = (RewardData[2] as Dictionary<string, object>);
        PlayerPrefs.SetString("ChildData3Day", ChildData3Day["day"].ToString() + "|" + ChildData3Day["type"].ToString() + "|" + ChildData3Day["amount"].ToString());


        ChildData4Day = (RewardData[3] as Dictionary<string, object>);
        PlayerPrefs.SetString("ChildData4Day", ChildData4Day["day"].ToString() + "|" + ChildData4Day["type"].ToString() + "|" + ChildData4Day["amount"].ToString());


        ChildData5Day = (RewardData[4] as Dictionary<string, object>);
        PlayerPrefs.SetString("ChildData5Day", ChildData5Day["day"].ToString() + "|" + ChildData5Day["type"].ToString() + "|" + ChildData5Day["amount"].ToString());


        ChildData6Day = (RewardData[5] as Dictionary<string, object>);
        PlayerPrefs.SetString("ChildData6Day", ChildData6Day["day"].ToString() + "|" + ChildData6Day["type"].ToString() + "|" + ChildData6Day["amount"].ToString());


        ChildData7Day = (RewardData[6] as Dictionary<string, object>);
        PlayerPrefs.SetString("ChildData7Day", ChildData7Day["day"].ToString() + "|" + ChildData7Day["type"].ToString() + "|" + ChildData7Day["amount"].ToString());
       
        RewardDataStored = true;
        RewardDataLoaded = true;
    }

    #endregion

    /// <summary>
    /// Static, so once Update opens the panel and sets this to 0, no later RedPoint instance in the
    /// same process opens it again.
    /// </summary>
    static int switchint = 1;//sw 接口1 开关方便测试 
    string signInUrlText = GameConfig.SignInServerDataUrl + "\n userid=" + GameConfig.GetIdentifier() + "\n &channel=" + 
                           UnityHelper.Current_GameID + "&gameid=Manuganu2&version=" + UnityHelper.strVersion;

    /// <summary>
    /// Setting this false from elsewhere skips only one Update check, because the failing check
    /// sets it back to true.
    /// </summary>
    public static bool swit = true;

    void Update()
    {
        if (switchint == 1) //sw 接口1 开关方便测试 
        {
            //获取网络结果
            bool isNetWork = UnityHelper.Unity_IsNetWork();
            // All of these must hold in the same frame: network up, scene MainMenu_0, swit set,
            // stored enable not "0", ServerError still true and both parses done.
            if (isNetWork && switchint == 1 && Application.loadedLevelName == "MainMenu_0" && swit && PlayerPrefs.GetString("enable") != "0" && ServerError && RewardDataLoaded && SignInStateLoaded)//获取网络结果
            {
                UGUIManager.Instance.SingleOpenDialog(UGUIManager.DialogType.QiandaoPanel);
    
                switchint = 0;
            }
            else
            {
                swit = true;
            }
        }
    }

    #region RedPointEffect

    /// <summary>
    /// Called from ToGetServerDataParseJson according to the enable value.
    /// </summary>
    public void OpenRedPoint()
    {
        RedPointObject.gameObject.SetActive(true);
    }

    public void CloseRedPoint()
    {
        RedPointObject.gameObject.SetActive(false);
    }
    #endregion
}
