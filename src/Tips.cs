/*
 * Container whose single field, Tip, holds the list of TipRow entries.
 */
using System.Collections.Generic;

public class Tips
{
	public List<TipRow> Tip;
}
