/*
 * Orders GA_Event items ahead of every other type. Within the same group, the larger AddTime comes
 * first, so 5.0 sorts before 2.0, and equal times compare as 0.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemAddTimeComparer : IComparer<GA_Submit.Item>
{
	public int Compare(GA_Submit.Item that, GA_Submit.Item to)
	{
		if (that.Type != GA_Submit.CategoryType.GA_Event && to.Type == GA_Submit.CategoryType.GA_Event)
		{
			return 1;
		}
		if (to.Type != GA_Submit.CategoryType.GA_Event && that.Type == GA_Submit.CategoryType.GA_Event)
		{
			return -1;
		}
		float addTime = that.AddTime;
		float addTime2 = to.AddTime;
		if (addTime < addTime2)
		{
			return 1;
		}
		if (addTime == addTime2)
		{
			return 0;
		}
		return -1;
	}
}
