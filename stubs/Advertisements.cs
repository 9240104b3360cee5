// Stand-in for the ad service (namespace UnityEngine.Advertisements): no ad network here, so it
// prints the ad that it is asked to show.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Show(string placementId)
		{
			Console.WriteLine("Advertisement: showing ad " + placementId);
		}
	}
}
