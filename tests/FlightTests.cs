/*
 * Runs the game through Scene on a save that Game.Load writes, lays a stage with
 * CreateObjectManager.SetObjects, and checks where objects are laid, which are shown, the magnet's
 * pull, the radar arrows and clearing, by reading positions, tags and active flags. Laid gathers
 * the children of the Left, Middle and Right groups, and PutRocket moves the rocket and runs one
 * frame so the game reacts to the new height. EndingTests steps the ending through its Animator
 * states and checks that an effect hides itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests
{
	static IEnumerable<Transform> Children(Transform parent)
	{
		// Children are returned in child-index order.
		return Enumerable.Range(0, parent.childCount).Select(parent.GetChild);
	}

	// The tracked objects, sorted into the left, middle and right groups.
	static Transform[] Laid(Scene scene)
	{
		return new[] { "Left", "Middle", "Right" }.SelectMany(group => Children(scene.Find(group))).ToArray();
	}

	static void PutRocket(Scene scene, float y)
	{
		// The invariant culture writes the decimal point that Run parses.
		scene.Run("rocket " + y.ToString(CultureInfo.InvariantCulture));
		scene.Run("frame");
	}

	[Fact]
	public void SetObjectsLaysTheStageInRowsSortedIntoGroups()
	{
		// No pairs means an empty save, so stage 0.
		Scene scene = Game.Load();
		scene.Run("CreateObjectManager.SetObjects 0");
		Assert.Contains(Children(scene.Find("All")), t => t.name == "Cloud(Clone)");
		Assert.All(Children(scene.Find("All")), t => Assert.Equal("Untagged", t.tag));
		// Assert.InRange is inclusive, so x = -3.36 counts as Middle, while Left must lie strictly
		// below it.
		Assert.All(Children(scene.Find("Left")), t => Assert.True(t.localPosition.x < -3.36f));
		Assert.All(Children(scene.Find("Middle")), t => Assert.InRange(t.localPosition.x, -3.36f, 3.36f));
		Assert.All(Children(scene.Find("Right")), t => Assert.True(t.localPosition.x >= 3.36f));

		scene = Game.Load("stage=2");
		scene.Run("CreateObjectManager.SetObjects 2");
		Assert.DoesNotContain(Children(scene.Find("All")), t => t.name == "Cloud(Clone)");
		Assert.Contains(Children(scene.Find("All")), t => t.name == "Shine(Clone)");
		// Stage 2: rows 11 apart from 26, at most two objects a row.
		var rows = Laid(scene).GroupBy(t => t.position.y).ToArray();
		// The remainder is taken on float y values, so a row at 37 passes with (37 - 15) % 11 = 0
		// and a row off the grid fails.
		Assert.All(rows, row => Assert.Equal(0, (row.Key - 15) % 11));
		Assert.All(rows, row => Assert.InRange(row.Count(), 1, 2));
		// At least one row holds two objects, so the stage's per-row count is actually reached.
		Assert.Contains(rows, row => row.Count() == 2);
	}

	[Fact]
	public void AFrameShowsOnlyTheObjectsNearTheRocket()
	{
		Scene scene = Game.Load("stage=7");
		scene.Run("CreateObjectManager.SetObjects 7");
		Vector3[] laidAt = Laid(scene).Select(t => t.position).ToArray();
		PutRocket(scene, 300);
		scene.Run("frame 5");
		// With the rocket at 300, an object at 323 must be active and one at 324 inactive.
		Assert.All(Laid(scene), t => Assert.Equal(Math.Abs(t.position.y - 300) < 24, t.gameObject.activeSelf));
		// Showing and hiding objects must not move them.
		Assert.Equal(laidAt, Laid(scene).Select(t => t.position));
	}

	[Fact]
	public void TheMagnetPullsNearbyGoldToTheRocket()
	{
		Scene scene = Game.Load("stage=7", "item3=1");
		scene.Run("CreateObjectManager.SetObjects 7");
		Transform gold = Laid(scene).First(t => t.tag == "Gold");
		// A second gold more than 5 units away in height, which the magnet should leave alone.
		Transform farGold = Laid(scene).First(t => t.tag == "Gold" && Math.Abs(t.position.y - gold.position.y) > 5);
		Vector3 farAt = farGold.position;
		PutRocket(scene, gold.position.y - 1);
		// The gold is caught on the single frame that PutRocket runs.
		Assert.True(gold.GetComponent<GoldManager>().GetItem3ON());
		scene.Run("frame 300");
		// Vector3.MoveTowards stops exactly on its target, so the positions can be compared for
		// equality.
		Assert.Equal(GameManager.instance.rocket.position, gold.position);
		Assert.Equal(farAt, farGold.position);
	}

	[Fact]
	public void RadarArrowsPointAtTheFirstPickupAheadInRange()
	{
		Scene scene = Game.Load("stage=7", "item2=10");
		scene.Run("CreateObjectManager.SetObjects 7");
		// One unit below the first diamond, so that diamond is ahead of the rocket.
		float rocketY = Laid(scene).First(t => t.tag == "Diamon").position.y - 1;
		PutRocket(scene, rocketY);
		scene.Run("radar");
		string[] tags = { "Gold", "Oli", "Diamon" };
		for (int i = 0; i < 3; i++) {
			Transform[] ahead = Laid(scene).Where(t => t.tag == tags[i] && t.position.y - rocketY >= 0 && t.position.y - rocketY <= 30).ToArray();
			Assert.Equal(ahead.Length > 0, scene.radarArrows[i].gameObject.activeSelf);
			// The arrow's target must be the position of one of the pickups in range.
			Assert.True(ahead.Length == 0 || ahead.Any(t => t.position.Equals(scene.radarArrows[i].lookTarget)));
		}
		Assert.True(scene.radarArrows[2].gameObject.activeSelf);
	}

	[Fact]
	public void RadarHidesArrowsWithNothingToPointAt()
	{
		Scene scene = Game.Load("stage=7", "item2=4");
		scene.Run("CreateObjectManager.SetObjects 7");
		// Level 4 reaches 18 units: a gold with oil ahead of it in reach.
		Transform gold = Laid(scene).First(g => g.tag == "Gold" && Laid(scene).Any(o => o.tag == "Oli" && o.position.y >= g.position.y && o.position.y <= g.position.y + 17));
		// One unit below the gold puts that oil 1 to 18 units ahead of the rocket.
		PutRocket(scene, gold.position.y - 1);
		scene.Run("radar");
		Assert.True(scene.radarArrows[0].gameObject.activeSelf);
		Assert.False(scene.radarArrows[1].gameObject.activeSelf);

		// Far above every laid object, since the longest stage is 900, so nothing is ahead.
		PutRocket(scene, 100000);
		scene.Run("radar");
		Assert.False(scene.radarArrows[0].gameObject.activeSelf);
	}

	[Fact]
	public void ClearingTheStageRemovesTheLaidObjects()
	{
		Scene scene = Game.Load();
		scene.Run("CreateObjectManager.SetObjects 0");
		Transform laid = Laid(scene).First();
		// Call converts "false" to the bool parameter.
		scene.Run("CreateObjectManager.SetIsSetting false");
		Assert.Empty(Laid(scene));
		// A destroyed object compares equal to null.
		Assert.True(laid == null);
		// A frame after clearing must run without throwing.
		scene.Run("frame");
	}
}

public class EndingTests
{
	[Fact]
	public void TheEndingStepsThroughItsStatesAndLeavesOnTheLastStep()
	{
		Scene scene = Game.Load();
		Animator ending = scene.Find("Ending").GetComponent<Animator>();
		string[] calls = { "TouchEnding", "NextStep", "TouchEnding", "TouchEnding", "NextStep", "TouchEnding", "NextStep", "TouchEnding" };
		// The ending's state expected after each call in calls, position by position.
		int[] states = { 0, 0, 1, 1, 2, 2, 2, 3 };
		for (int i = 0; i < calls.Length; i++) {
			scene.Run("EndingManager." + calls[i]);
			Assert.Equal(states[i], ending.GetInteger("state"));
		}
		// The canvas state stays 0 until the last NextStep.
		Assert.Equal(0, GameManager.instance.animCanvas.GetInteger("state"));
		scene.Run("EndingManager.NextStep");
		Assert.Equal(1, GameManager.instance.animCanvas.GetInteger("state"));
	}

	[Fact]
	public void AnEffectHidesItselfWhenItsAnimationEnds()
	{
		Scene scene = Game.Load();
		scene.Run("EffectOff.Off");
		Assert.False(scene.Active("Effect"));
	}
}
