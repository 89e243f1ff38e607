/*
 * Container whose single field, OnlineReward, holds the list of OnlineRewardRow entries.
 */
using System.Collections.Generic;

public class OnlineRewardData
{
	public List<OnlineRewardRow> OnlineReward;
}
