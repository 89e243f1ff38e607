/*
 * Container whose single field, DailyReward, holds the list of DailyRewardRow entries.
 */
using System.Collections.Generic;

public class DailyRewardData
{
	public List<DailyRewardRow> DailyReward;
}
