/*
 * Plays the exploration scene through typed input lines and checks three things: the walker's
 * movement and facing, how touching an encounter swaps exploration for the fight, and that fleeing
 * the first fight lets the second encounter start an identical one. Each test gets a freshly built
 * scene from GameTest.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ExplorationTests : GameTest
{
	[Fact]
	public void WalkingMovesAtItsSpeedAndFacesTheLastHorizontalDirection()
	{
		// The walker updates before the controllers read the keys, so it moves one frame late.
		Play("D 61");
		Assert.Equal(1.2f, m_Scene.Walker.transform.position.x, 3);
		// The sign of localScale.x is the facing: 1 after moving right, -1 after Q.
		Assert.Equal(1, m_Scene.Walker.transform.localScale.x);

		Play("Q 10");
		Assert.Equal(-1, m_Scene.Walker.transform.localScale.x);

		// The walker is checked only after one released frame, so its late update cannot move it
		// during the 30 frames compared.
		Play("-");
		Vector3 stopped = m_Scene.Walker.transform.position;
		Play("- 30");
		Assert.Equal(stopped, m_Scene.Walker.transform.position);
	}

	[Fact]
	public void WalkingIntoAnEncounterStartsTheFightAndRemovesThatEncounter()
	{
		Play("D 120");

		Assert.NotNull(CurrentFight);
		Assert.False(m_Scene.Exploration.activeSelf);
		Assert.True(m_Scene.FightEnv.activeSelf);
		Assert.True(m_Scene.HPBar.gameObject.activeSelf);
		// The touched encounter at the right is gone, leaving only the one at -3.
		EncounterCollider left = Assert.Single(Under<EncounterCollider>(m_Scene.Exploration));
		Assert.Equal(-3, left.transform.position.x);
	}

	[Fact]
	public void TheSecondEncounterStartsAFightThatPlaysTheSameAfterTheFirstEnded()
	{
		OpenFightMenu();
		// Q wraps the red mark from Attack to Flee. Space flees, and walking left then reaches the
		// encounter at -3.
		Play("Q", "Space", "Q 240");

		Assert.NotNull(CurrentFight);
		Assert.Empty(Under<EncounterCollider>(m_Scene.Exploration));
		Play("- 150", "Space", "Space", "Space", "Space", "- 3", "Space");
		Assert.Equal(4, CurrentFight.m_FightBorders.Count);
		// Both enemies are back at full HP, as in the first fight.
		Assert.Equal(new[] { "[Star Poyo 100 / 100]", "Sucking Poyo 100 / 100" }, Labels(CurrentMenu));
	}
}
