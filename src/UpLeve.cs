/*
 * Container whose single field, Leve, holds the list of LeveRow level bands.
 */
using System.Collections.Generic;

public class UpLeve
{
	public List<LeveRow> Leve;
}
