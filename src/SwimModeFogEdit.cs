/*
 * Swaps the scene fog for an underwater look while swimming. Awake saves the scene's fog. A true
 * OnSwimMode event eases the fog toward the override values and a false one eases it back, while a
 * character reset restores the saved fog at once.
 */
using UnityEngine;
using System.Collections;

public class SwimModeFogEdit : MonoBehaviour
{
	float _fogStartDistance;							// Стартовая дистанция тумана
	float _fogEndDistance;								// Конечная дистанция тумана
	Vector3 _fogColor;									// Цвет тумана

	float _overrideStart							= -10f;
	float _overrideEnd								= 150f;
	/// <summary>
	/// Colours are held as RGB vectors so Vector3.MoveTowards can step them, and alpha is rebuilt
	/// as 1.
	/// </summary>
	Vector3 _overrideColor							= new Vector3(0.0f, 176f/255f, 205f/255f);

	void Awake()
	{
		// Записываем изначальные значения тумана на случай перезапуска
		_fogStartDistance 	= RenderSettings.fogStartDistance;
		_fogEndDistance 	= RenderSettings.fogEndDistance;
		_fogColor 			= new Vector3(RenderSettings.fogColor.r, RenderSettings.fogColor.g, RenderSettings.fogColor.b);
	}

	void OnEnable()
	{
		SwimModeTrigger.OnSwimMode 		+= Swim;
		GameManager.OnResetCharacter	+= Reset;
	}

	void OnDisable()
	{
		SwimModeTrigger.OnSwimMode 		-= Swim;
		GameManager.OnResetCharacter	-= Reset;
	}

	void Reset()
	{
		// Stopping first keeps a running transition from overwriting the restored values.
		StopAllCoroutines();
		RenderSettings.fogStartDistance = _fogStartDistance;
		RenderSettings.fogEndDistance 	= _fogEndDistance;
		RenderSettings.fogColor 		= new Color(_fogColor.x, _fogColor.y, _fogColor.z);
	}

	void Swim(bool canSwim)
	{
		if (canSwim)
		{
			StopAllCoroutines();
			StartCoroutine(FogTransition(_overrideStart, _overrideEnd, _overrideColor));
		}
		else
		{
			StopAllCoroutines();
			StartCoroutine(FogTransition(_fogStartDistance, _fogEndDistance, _fogColor));
		}
	}

	IEnumerator FogTransition(float startValue, float endValue, Vector3 fogColor)
	{
		float _t = 0;
		Vector3 _newColor = new Vector3(RenderSettings.fogColor.r, RenderSettings.fogColor.g, RenderSettings.fogColor.b);
		// Ends after 3 seconds or once the end distance hits its target exactly. Distances move
		// 120 units per second, so an end going from 300 to 150 takes 1.25 seconds, and the start
		// distance or colour may stop short.
		while (_t < 3f && RenderSettings.fogEndDistance != endValue)
		{
			_t += Time.deltaTime;
			RenderSettings.fogStartDistance = Mathf.MoveTowards(RenderSettings.fogStartDistance, startValue, Time.deltaTime*120);
			RenderSettings.fogEndDistance 	= Mathf.MoveTowards(RenderSettings.fogEndDistance, endValue, Time.deltaTime*120);
			_newColor 						= Vector3.MoveTowards(_newColor, fogColor, Time.deltaTime*2);
			RenderSettings.fogColor 		= new Color(_newColor.x, _newColor.y, _newColor.z);

			yield return null;
		}
	}
}
