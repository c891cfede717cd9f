using UnityEngine;

/// <summary>
/// Picks at random which of the seven gift packs (0 to 6) the gift-pack popup shows;
/// UIConfigGiftRandom reads the pick.
/// </summary>
public class UIGiftBagImage : MonoBehaviour
{
	public static int imageRandomNum;

	void Awake()
	{
		imageRandomNum = Random.Range(0, 7);
	}
}
