/// <summary>
/// Revive offer dialog. On "CT" SIM cards SelfType only records here whether the single or the all
/// offer was chosen.
/// </summary>
public class RevivePanel : BaseDialog
{
	public enum SingleAndAllType
	{
		Single,
		All
	}

	public static SingleAndAllType _SingleAndAllType;
}
