/// <summary>
/// Holds player_name, player_leve, score and user_key for one entry, all as strings.
/// </summary>
public class Item
{
	public string player_name;
	
	public string player_leve;
	
	public string score;
	
	public string user_key;
}
