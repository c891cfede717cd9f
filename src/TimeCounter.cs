/*
 * Shows elapsed run time as separate minute and second texts, updated every frame from
 * GameManager.passedTime once the run-start event has fired.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour
{
	public Text minutesText;

	/// <summary>
	/// Static and never cleared here, so once any counter receives the start event, every counter
	/// keeps updating.
	/// </summary>
	public static bool _canCountDown = false;

	private Text _secondsText;
    private float _elapsedTimeSeconds;
    private int _roundedSeconds;

	private int _txtSeconds;
	private int _txtMinutes;


	void Awake()
	{
		minutesText = minutesText.GetComponent<Text>();
		minutesText.text = "00";
		_secondsText = GetComponent<Text>();
		_secondsText.text = "00";
	}
	
	private void OnEnable()
	{
		GameManager.OnStartToRun += StartToRun;
	}
	
	private void OnDisable()
	{
		GameManager.OnStartToRun -= StartToRun;
	}

	private void Update()
	{
		if(_canCountDown)
		{
			_elapsedTimeSeconds = UnitySingleton<GameManager>.Instance.passedTime;
			// Rounds up, then subtracts one: passedTime 61.3 gives 61, shown as 01:01.
			_roundedSeconds = Mathf.CeilToInt(_elapsedTimeSeconds) - 1;
			_txtSeconds = _roundedSeconds % 60;
			_txtMinutes = _roundedSeconds / 60;
			
			_secondsText.text = string.Format("{0:00}", _txtSeconds);
			minutesText.text = string.Format("{0:00}", _txtMinutes);
		}
	}
	
	private void StartToRun()
	{
		_canCountDown = true;
	}
}
