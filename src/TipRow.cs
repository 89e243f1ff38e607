/// <summary>
/// One tip, holding its Text.
/// </summary>
public class TipRow
{
	public string Text;
}
