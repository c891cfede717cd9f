/*
 * Chooses and spawns the level's player character at this object's position during Awake, then
 * raises OnCopyModelFinish. With no selection it spawns the first prefab. Otherwise it uses the
 * saved model name if that role is owned or a trial count is positive, and falls back to the first
 * prefab when it is not. The clone is exposed as inGamePlayerClone through the static instances
 * reference, and its life count sets both current and maximum lives on GameManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

using Assets.Scripts.Player;

public class CharacterSpawner : MonoBehaviour
{
	public GameObject[] character;
	private int LevelNum;
	public static event Action OnCopyModelFinish;
	public static CharacterSpawner instances;

	public GameObject inGamePlayerClone;

	private static Dictionary<string, int> gy;

	void Awake ()
	{
		instances = this;
		gameObject.transform.localPosition = Vector3.zero;
		
		// The scene name is split on underscores and the second part parsed, e.g. "Level_3" gives
		// 3; a name with no underscore or a non-numeric second part throws here.
		var strarr = Application.loadedLevelName.Split('_');
		LevelNum = int.Parse(strarr[1]);

	
		// This branch starts no skin coroutine, unlike the others, and records the first prefab's
		// model name as the selection.
		if (string.IsNullOrEmpty (GameManager.inGameSelectModel)) 
		{
			PlayerModel playerModel = character [0].GetComponent<PlayerModel> ();
			inGamePlayerClone = Instantiate (character [0], transform.position, Quaternion.identity) as GameObject;
			UnitySingleton<GameManager>.Instance.lifeCount = playerModel.LifeCount;
			UnitySingleton<GameManager>.Instance.MaxLifeCount = playerModel.LifeCount;
			GameManager.inGameSelectModel = playerModel.ModelName;
		}
		else 
		{
			if (PlayerPrefs.GetInt ("TryPlay") != 0)
				PlayerPrefs.DeleteKey ("TryPlay");

			string ModelName = PlayerPrefs.GetString("ModelName");
			string ModelPayPoint = GetPayPoint(ModelName);

			// Ownership means the int stored under the role's store item id equals 1; a positive
			// trial count also allows the role.
			if(ModelName!= string.Empty && ModelName!="Player1")
			{
				//是否拥有此角色
				if(PlayerPrefs.GetInt(ModelPayPoint) == 1 || UnityHelper.Instance.TryRoleCount>0)
				{
					GameManager.inGameSelectModel = PlayerPrefs.GetString("ModelName");

					for(int i=0; i<character.Length; i++)
					{
						PlayerModel character_temp = character[i].GetComponent<PlayerModel>();
						// If no prefab's ModelName matches, nothing is spawned and
						// inGamePlayerClone keeps its earlier value.
						if(character_temp.ModelName == GameManager.inGameSelectModel)
						{
							inGamePlayerClone = Instantiate(character[i], transform.position, Quaternion.identity)
								as GameObject;
							StartCoroutine (RolesManager._instance.ChangeSkinnedMeshRender(inGamePlayerClone,GameManager.inGameSelectSkin));
							UnitySingleton<GameManager>.Instance.lifeCount = character_temp.LifeCount;
							UnitySingleton<GameManager>.Instance.MaxLifeCount = character_temp.LifeCount;
							break;
						}
					}
				}
				else
				{
					PlayerModel playerModel = character [0].GetComponent<PlayerModel> ();
					inGamePlayerClone = Instantiate (character [0], transform.position, Quaternion.identity) as GameObject;
					StartCoroutine (RolesManager._instance.ChangeSkinnedMeshRender(inGamePlayerClone,GameManager.inGameSelectSkin));
					UnitySingleton<GameManager>.Instance.lifeCount = playerModel.LifeCount;
					UnitySingleton<GameManager>.Instance.MaxLifeCount = playerModel.LifeCount;
					GameManager.inGameSelectModel = playerModel.ModelName;
				}
			}
			else
			{
				PlayerModel playerModel = character [0].GetComponent<PlayerModel> ();
				inGamePlayerClone = Instantiate (character [0], transform.position, Quaternion.identity) as GameObject;
				StartCoroutine (RolesManager._instance.ChangeSkinnedMeshRender(inGamePlayerClone,GameManager.inGameSelectSkin));
				UnitySingleton<GameManager>.Instance.lifeCount = playerModel.LifeCount;
				UnitySingleton<GameManager>.Instance.MaxLifeCount = playerModel.LifeCount;
				GameManager.inGameSelectModel = playerModel.ModelName;
			}
		}
		
		if (OnCopyModelFinish != null)
			OnCopyModelFinish ();
	}

	/// <summary>
	/// Maps a model name to its store item id; the default label shares the Player1 body, so
	/// unknown names also give an empty string.
	/// </summary>
	public string GetPayPoint(string obj)
	{
		string res;
		switch(obj)
		{
		default:
		case "Player1":
			res=string.Empty;
			break;
		case "Player2":
			res="com.alvara.manuganu2.item14";
			break;
		case "Player3":
			res="com.alvara.manuganu2.item9";
			break;
		case "Player4":
			res="com.alvara.manuganu2.item10";
			break;
		case "Player5":
			res="com.alvara.manuganu2.item11";
			break;
		case "Player6":
			res="com.alvara.manuganu2.item16";
			break;
		}
		return res;
	}
}
