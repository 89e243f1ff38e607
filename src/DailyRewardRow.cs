/// <summary>
/// One entry that pairs a TheDays value with a Number.
/// </summary>
public class DailyRewardRow
{
	public int TheDays;
	
	public int Number;
}
