/*
 * Keeps the selected player role and skin in PlayerPrefs, reports whether each is unlocked, and
 * swaps the menu model under target. ChangeRole saves the role, destroys the old model, and
 * instantiates and poses the new one. It then raises OnChangeRoleEvent and starts ChangeSkin,
 * which re-applies the stored skin for that role after a short wait. Purchase ids from GetPayPoint
 * serve as PlayerPrefs keys for the unlock checks. GameManager's selected model and skin are
 * updated only for unlocked choices or while UnityHelper.Instance.TryRoleCount is above zero.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.Player;

public class RolesManager : MonoBehaviour
{
	/// <summary>
	/// Each Awake sets this to the latest instance, and ChangeRole and ChangeSkinnedMeshRender read
	/// through it.
	/// </summary>
	public static RolesManager _instance;
	
	public enum EnumPlayerRoleModelType
	{
		Player1 = 0,
		Player2 = 1,
		Player3 = 2,
		Player4 = 3,
		Player5 = 4,
		Player6 = 5,
		
	}

	public enum EnumRoleSkinType
	{
		FreeSkin =0,
		GoldSkin,
	}
	
	public GameObject target;
	public GameObject currentModel;
	public PlayerModel currentModelInfo;

	private EnumPlayerRoleModelType _currentRole;
	public EnumPlayerRoleModelType CurrentRole {
		get {
			// Reads PlayerPrefs on every access, defaulting to 0 (Player1); _currentRole is
			// written only by the setter.
			return (EnumPlayerRoleModelType)PlayerPrefs.GetInt(currentRoleKey,0);
		}
		set {
			_currentRole = value;
			PlayerPrefs.SetInt(currentRoleKey,(int)value);
		}
	}

	public string CurrentSkinName;
	private EnumRoleSkinType _currentSkin;

	public EnumRoleSkinType CurrentSkin {
		get {
			// The skin is saved per role, for example under key Player3CurrentSkin, so each role
			// remembers its own skin.
			string key = CurrentRole.ToString();
			key += currentSkinKey;
			return (EnumRoleSkinType)PlayerPrefs.GetInt (key, 0);
		}
		set {
			string key = CurrentRole.ToString();
			key += currentSkinKey;
			PlayerPrefs.SetInt (key, (int)value);
			_currentSkin = value;
		}
	}

	public string currentRoleKey = "CurrentRole";
	public string currentSkinKey = "CurrentSkin";

	public static event System.Action OnChangeRoleEvent;
	public static event System.Action OnChangeSkinEvent;
	
	private float _waitTime = 0.01f;

	void Awake()
	{
		_instance = this;
	}

	protected void Start()
	{
		
	}

	/// <summary>
	/// Player1 and any value outside the enum give an empty id, which the lock checks treat as
	/// free.
	/// </summary>
	public string GetPayPoint(EnumPlayerRoleModelType obj)
	{
		string payPoint;
		switch(obj)
		{
		case EnumPlayerRoleModelType.Player1:
			payPoint = string.Empty;
			break;
		case EnumPlayerRoleModelType.Player2:
			payPoint = "com.alvara.manuganu2.item14";
			break;
		
		case EnumPlayerRoleModelType.Player3:
			payPoint = "com.alvara.manuganu2.item9";
			break;
		
		case EnumPlayerRoleModelType.Player4:
			payPoint = "com.alvara.manuganu2.item10";
			break;
		
		case EnumPlayerRoleModelType.Player5:
			payPoint = "com.alvara.manuganu2.item11";
			break;
		
		case EnumPlayerRoleModelType.Player6:
			payPoint = "com.alvara.manuganu2.item16";
			break;
		
	
		default:
			payPoint = string.Empty;
			break;
		}
		return payPoint;
	}
	
	public string GetSkinPayPoint(EnumRoleSkinType obj)
	{
		string skinPayPoint;
		switch(obj)
		{
		case EnumRoleSkinType.FreeSkin:
			skinPayPoint = string.Empty;
			break;
		case EnumRoleSkinType.GoldSkin:
			// The id is built from the current role, not from a passed role. For Player1 this is
			// just .GoldSkin, which is not empty and so is looked up in PlayerPrefs.
			skinPayPoint = GetPayPoint(CurrentRole) + ".GoldSkin";
			break;
		default:
			skinPayPoint = string.Empty;
			break;
		}
		return skinPayPoint;
	}


	/// <summary>
	/// Returns true when the role is usable: either a free role with an empty id, or a PlayerPrefs
	/// value of exactly 1 under its id.
	/// </summary>
	public bool CheckLockPlayerModel(EnumPlayerRoleModelType obj)
	{
		string keyName = string.Empty;
		keyName = GetPayPoint(obj);
		if(keyName == string.Empty)
			return true;
		int lockStatu = PlayerPrefs.GetInt(keyName,0);
		if(lockStatu == 1)
			return true;
		return false;
	}

	public bool CheckLockSkin(EnumRoleSkinType obj)
	{
		string keyName = string.Empty;
		keyName = GetSkinPayPoint(obj);
		if(keyName == string.Empty)
			return true;
		int lockStatu = PlayerPrefs.GetInt(keyName,0);
		if(lockStatu == 1)
			return true;
		return false;
	}

	public void ChangeRole(EnumPlayerRoleModelType role,GameObject model)
	{
		CurrentRole = role;
		currentModel = model;

		// Old children are destroyed before the new model is added, but Destroy takes effect only
		// at the end of the frame.
		ClearTranform();

		if(currentModel != null)
		{
			GameObject resObj = Instantiate(currentModel,Vector3.zero,Quaternion.Euler(new Vector3(0,180,0))) as GameObject;

			string objName = resObj.transform.name;
			
			Animation playerAnim = resObj.transform.GetComponentInChildren<Animation>();
			// Unity names instances with a (Clone) suffix, so these checks compare against prefab
			// names to pick a pose for each model.
			if(objName == "PlayerMainMenu3(Clone)")
			{
				if(playerAnim != null)
				{
					StartCoroutine(WatchAnimationPlay(playerAnim));
				}
			}
			else if(objName == "PlayerMainMenu4(Clone)")
			{
				playerAnim.Play("FinalJump");
				resObj.transform.localRotation = Quaternion.Euler(new Vector3(0,132,0));
			}
			else if(objName == "PlayerMainMenu5(Clone)")
			{
				playerAnim.Play("FinalJump");
			}
			else if(objName == "PlayerMainMenu2(Clone)")
			{
				playerAnim.Play("Slide");
			}
			// Assigning the parent keeps the world transform, so local position and scale are set
			// again after it.
			resObj.transform.parent = target.transform;

			if(objName == "PlayerMainMenu4(Clone)")
			{
				resObj.transform.localPosition = new Vector3(-0.17f,0,0);
			}
			else
			{
				resObj.transform.localPosition = Vector3.zero;
			}

			resObj.transform.localScale = Vector3.one;

			currentModelInfo = resObj.GetComponent<PlayerModel>();


		}
		if(OnChangeRoleEvent != null)
			OnChangeRoleEvent();
		// _currentRole was set through CurrentRole above, so the selected model name is the new
		// role's enum name.
		if(CheckLockPlayerModel(CurrentRole) || UnityHelper.Instance.TryRoleCount > 0)
		{
			GameManager.inGameSelectModel = _instance._currentRole.ToString();
		}

		//重置皮肤
		if( _instance.CheckLockSkin(_instance.CurrentSkin) || UnityHelper.Instance.TryRoleCount > 0)
		{
			// The delay lets the destroyed old model leave target first, so the skin lookup under
			// target finds the new model.
			StartCoroutine("ChangeSkin");
		}

	}

	IEnumerator WatchAnimationPlay(Animation anim) {
		anim.Play("Idle");
		// Idle plays for one frame before the cross-fade to FinalJump.
		yield return null;
		anim.CrossFade("FinalJump");
	}

	IEnumerator ChangeSkin()
	{
		yield return new WaitForSeconds(_waitTime);
		ChangeSkinnedMeshRender(CurrentSkin);
	}

	public void ChangeSkinnedMeshRender(EnumRoleSkinType obj)
	{
		// The skin is saved before the checks, so it is stored for the current role even when no
		// model is found; in that case the event does not fire.
		CurrentSkin = obj;
		if(_instance.target == null)
			return;
		PlayerModel playerModel = _instance.target.GetComponentInChildren<PlayerModel>();
		if (playerModel == null || playerModel.characterMesh == null) 
		{
			return;
		}
		if(obj == EnumRoleSkinType.FreeSkin)
		{
			playerModel.characterMesh.renderer.material = playerModel.freeSkin;
			CurrentSkinName = playerModel.freeSkin.name;
			GameManager.inGameSelectSkin = CurrentSkinName;
		}
		if(obj == EnumRoleSkinType.GoldSkin)
		{
			playerModel.characterMesh.renderer.material = playerModel.goldSkin;
			CurrentSkinName = playerModel.goldSkin.name;
			if(CheckLockSkin(obj) || UnityHelper.Instance.TryRoleCount > 0)
			{
				GameManager.inGameSelectSkin = CurrentSkinName;
			}
		}
		if(OnChangeSkinEvent != null)
			OnChangeSkinEvent();
	}

	/// <summary>
	/// Applies a skin to the given model by material name after half a second; a name matching
	/// neither skin changes nothing.
	/// </summary>
	public IEnumerator ChangeSkinnedMeshRender(GameObject model,string obj)
	{
		yield return new WaitForSeconds(0.5f);
		PlayerModel playerModel = model.GetComponent<PlayerModel>();
		if(obj == playerModel.freeSkin.name)
		{
			playerModel.characterMesh.renderer.material = playerModel.freeSkin;
		}
		if(obj == playerModel.goldSkin.name)
		{
			playerModel.characterMesh.renderer.material = playerModel.goldSkin;
		}
	}

	public void ClearTranform()
	{
		if(target != null)
		{
			// Because Destroy is deferred, childCount stays fixed during the loop and every child
			// index is visited.
			for (int i = 0 ; i < target.transform.childCount; i++)
			{
				GameObject clearModel = target.transform.GetChild(i).gameObject;
				Destroy(clearModel);
			}
		}
	}

}
