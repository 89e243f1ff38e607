/// <summary>
/// One level band: an Index with its BeginExperience and EndExperience bounds.
/// </summary>
public class LeveRow
{
	public int Index;
	
	public int BeginExperience;
	
	public int EndExperience;
}
