/// <summary>
/// One online reward step: an Index, its Minutes and a Number.
/// </summary>
public class OnlineRewardRow
{
	public int Index;
	
	public int Minutes;
	
	public int Number;
}
