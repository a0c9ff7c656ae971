/*
 * Drives whole fights through input lines and checks the intro layout, the dialogue's typing and
 * skipping, the menu's red mark, the timing attack and its damage, the enemy turn's damage and
 * pull, the arena borders, and how fleeing or killing every enemy returns to exploration. The
 * frame counts in the lines set the timing, so changing them changes which step a check lands in.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : GameTest
{
	[Fact]
	public void TheIntroLaysOutTheArenaGrowsTheAvatarBringsTheEnemiesAndTypesTheDialogue()
	{
		Play("D 120", "- 150");

		Transform right = CurrentFight.m_FightBorders[0].transform;
		// Index 0 is the right border and index 2 the top; their lengths frame an arena about 4.1
		// by 3.1 units.
		Assert.Equal(2.05f, right.localPosition.x, 3);
		Assert.Equal(3.1f, right.localScale.y, 3);
		Transform top = CurrentFight.m_FightBorders[2].transform;
		Assert.Equal(1.55f, top.localPosition.y, 3);
		Assert.Equal(4.1f, top.localScale.x, 3);
		Assert.Equal(CurrentFight.m_FightSettings.m_PlayerTemplate.transform.localScale, CurrentFight.m_Player.transform.localScale);
		Assert.Equal(new Vector3(-2, 1.55f), CurrentFight.GetEnemy(0).transform.position);
		Assert.Equal(new Vector3(2, 1.55f), CurrentFight.GetEnemy(1).transform.position);
		Assert.NotEmpty(m_Scene.DialogText.text);
		// The shown text is the expected start here, so any prefix of the first line typed so far
		// passes.
		Assert.StartsWith(m_Scene.DialogText.text, k_FirstLine);
	}

	[Fact]
	public void SpaceCompletesALineThenStartsTheNextAndAfterTheLastTheFightMenuOpens()
	{
		// The first Space completes the line being typed instead of leaving it.
		Play("D 120", "- 150", "Space", "-");
		Assert.Equal(k_FirstLine, m_Scene.DialogText.text);

		Play("Space", "- 6");
		Assert.StartsWith(m_Scene.DialogText.text, " \"POYOOOOO !!\"");
		Assert.NotEmpty(m_Scene.DialogText.text);

		// Once the last line is closed, the dialogue is hidden and the menu shows within three
		// frames.
		Play("Space", "Space");
		Assert.False(m_Scene.DialogText.gameObject.activeSelf);
		Play("- 3");
		Assert.Equal(new[] { "[Attack]", "Skip", "Flee" }, Labels(CurrentMenu));
	}

	[Fact]
	public void SpaceWithOneCharacterLeftCompletesTheLine()
	{
		Play("D 120", "- 150");
		// Waits up to 300 frames for exactly one missing character.
		Assert.True(PlayUntil(() => m_Scene.DialogText.text.Length == k_FirstLine.Length - 1, 300));

		Play("Space", "-");
		Assert.Equal(k_FirstLine, m_Scene.DialogText.text);
	}

	[Fact]
	public void DAndQMoveTheRedMarkWrappingBothWaysAndEscapeDoesNothing()
	{
		OpenFightMenu();

		// From Attack, D twice reaches Flee and a third D wraps to Attack. Q wraps back to Flee,
		// and Escape leaves the Fight Menu and its mark untouched.
		Play("D", "D");
		Assert.Equal(new[] { "Attack", "Skip", "[Flee]" }, Labels(CurrentMenu));
		Play("D");
		Assert.Equal(new[] { "[Attack]", "Skip", "Flee" }, Labels(CurrentMenu));
		Play("Q", "Escape");
		Assert.Equal("Fight Menu", CurrentMenu.gameObject.name);
		Assert.True(CurrentMenu.gameObject.activeSelf);
		Assert.Equal(new[] { "Attack", "Skip", "[Flee]" }, Labels(CurrentMenu));
	}

	[Fact]
	public void AttackListsEachEnemyAndEscapeReturnsToTheFightMenu()
	{
		OpenFightMenu();

		Play("Space");
		TargetSelctor targets = Assert.IsType<TargetSelctor>(CurrentMenu);
		Assert.Equal(new[] { "[Star Poyo 100 / 100]", "Sucking Poyo 100 / 100" }, Labels(targets));

		Play("Escape");
		Assert.Equal("Fight Menu", CurrentMenu.gameObject.name);
		Assert.False(targets.gameObject.activeSelf);
	}

	[Fact]
	public void TheTimingAttackHitsASecondAfterSpaceOrNotAtAllWhenTheCursorRunsOutAndPassesTheTurn()
	{
		OpenFightMenu();
		AttackFirstEnemy(47);
		Enemy target = CurrentFight.GetEnemy(0);
		// The hit lands between 57 and 62 frames after the stopping Space.
		Play("- 57");
		Assert.Equal(100, target.HP);
		Play("- 5");
		Assert.Equal(85, target.HP);
		Assert.Contains("15", Under<FloatingText>(m_Scene.Canvas).Select(_text => _text.m_Text.text));
		Play("- 5");
		// After the hit, the turn has passed and the avatar's controller has control.
		Assert.True(ControllerManager.GetPlayerFightController().ApplyControl);

		// After the enemy turn, Attack and the first enemy are chosen, but no Space stops the
		// cursor, so there is no damage and the turn passes again.
		Play("- 620", "Space", "Space", "- 120");
		Assert.Equal(85, target.HP);
		Assert.True(ControllerManager.GetPlayerFightController().ApplyControl);
	}

	/// <summary>
	/// In these cases a later stop hits harder: 47 frames give 15, so HP goes from 100 to 85.
	/// </summary>
	[Theory]
	[InlineData(47, 15)]
	[InlineData(35, 10)]
	[InlineData(11, 8)]
	public void WhereSpaceStopsTheCursorSetsTheDamage(int _frames, int _damage)
	{
		OpenFightMenu();
		AttackFirstEnemy(_frames);
		Play("- 62");
		Assert.Equal(100 - _damage, CurrentFight.GetEnemy(0).HP);
	}

	[Fact]
	public void TwoPressesOfSpaceDuringOneAttackHitOnce()
	{
		OpenFightMenu();
		AttackFirstEnemy(47);
		// The second Space, during the same attack, adds no damage.
		Play("Space", "- 62", "Space");
		Assert.Equal(85, CurrentFight.GetEnemy(0).HP);
	}

	[Fact]
	public void AHitEnemyBlinksForAboutTwoSeconds()
	{
		OpenFightMenu();
		AttackFirstEnemy(47);
		Play("- 62");
		SpriteRenderer renderer = CurrentFight.GetEnemy(0).GetComponent<SpriteRenderer>();

		// The renderer must be hidden at least once in 100 frames and shown again 30 frames later.
		bool hidden = false;
		for (int i = 0; i < 100; i++)
		{
			Play("-");
			hidden |= !renderer.enabled;
		}
		Assert.True(hidden);
		Play("- 30");
		Assert.True(renderer.enabled);
	}

	[Fact]
	public void TheEnemyTurnHurtsAndPullsTheAvatarThenGivesTheTurnBackAtTheOrigin()
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		// Counts hits by the times "OUCH" was printed to the redirected console.
		Func<int> hits = () => log.ToString().Split("OUCH").Length - 1;
		OpenFightMenu();
		// D then Space picks Skip, handing the turn to the enemies.
		Play("D", "Space", "- 120");
		PlayerFightAvatar avatar = CurrentFight.m_Player;
		Vector3 sucker = CurrentFight.GetEnemy(1).transform.position;
		// The avatar starts at the origin, so being over 0.5 closer to the sucker means it was
		// pulled.
		Assert.True((sucker - avatar.transform.position).magnitude < sucker.magnitude - 0.5f);

		Assert.True(PlayUntil(() => avatar.HP < 100, 400));
		Assert.Equal(95, avatar.HP);
		Play("-");
		Assert.Equal(95, m_Scene.HPBar.value);
		int firstHits = hits();
		// A later printed hit leaves HP at 95.
		Assert.True(PlayUntil(() => hits() > firstHits, 110));
		Assert.Equal(95, avatar.HP);

		Play("- 620");
		Console.SetOut(console);
		Assert.Equal(Vector3.zero, avatar.transform.position);
		Assert.Equal("Fight Menu", CurrentMenu.gameObject.name);
	}

	[Fact]
	public void TheArenaBordersHoldTheAvatarPulledIntoTheirCorner()
	{
		OpenFightMenu();
		Play("D", "Space", "Z+D 300");

		Vector3 avatar = CurrentFight.m_Player.transform.position;
		// The avatar stays just inside the right border at 2.05 and the top at 1.55.
		Assert.InRange(avatar.x, 1.7f, 1.78f);
		Assert.InRange(avatar.y, 1.2f, 1.28f);
	}

	[Fact]
	public void SkipStartsTheEnemyTurnAndFleeEndsTheFight()
	{
		OpenFightMenu();
		Play("D", "Space", "- 3");
		Assert.False(CurrentFight.m_IsPlayerTurn);
		Assert.True(ControllerManager.GetPlayerFightController().ApplyControl);

		// After the enemy turn, Q wraps to Flee, and one frame after Space the fight is gone and
		// the arena emptied.
		Play("- 620", "Q", "Space", "-");
		Assert.Null(CurrentFight);
		Assert.True(m_Scene.Exploration.activeSelf);
		Assert.False(m_Scene.HPBar.gameObject.activeSelf);
		Assert.Equal(0, m_Scene.FightEnv.transform.childCount);
		float x = m_Scene.Walker.transform.position.x;
		Play("D 30");
		Assert.True(m_Scene.Walker.transform.position.x > x);
	}

	[Fact]
	public void KillingOneEnemyLeavesTheOtherAndKillingTheLastEndsTheFight()
	{
		foreach (Enemy template in m_Scene.FightInfo.m_EnemyTemplates)
		{
			// SetField writes the field on the base type, so both enemies have 15 HP and one
			// 15-damage hit kills.
			SetField(template, "m_MaxHP", 15);
		}
		OpenFightMenu();
		AttackFirstEnemy(47);
		Play("- 62");
		// The dead enemy is removed, and the other moves to index 0.
		Assert.Equal(1, CurrentFight.GetEnemiesCount());
		Assert.Equal("Sucking Poyo", CurrentFight.GetEnemy(0).DisplayName);

		Play("- 620", "Space");
		Assert.Equal(new[] { "[Sucking Poyo 15 / 15]" }, Labels(CurrentMenu));
		Play("Space", "- 47", "Space", "- 62");
		Assert.Null(CurrentFight);
		Assert.True(m_Scene.Exploration.activeSelf);
	}

	[Fact]
	public void TheStartStepsRunOnceThenThePlayerAndEnemyTurnsRepeatWithOneRedOption()
	{
		OpenFightMenu();
		// Two rounds show the turns repeating without rerunning the start steps.
		for (int round = 0; round < 2; round++)
		{
			Play("D", "Space", "- 3");
			Assert.False(CurrentFight.m_IsPlayerTurn);
			Play("- 620");
			Assert.Equal("Fight Menu", CurrentMenu.gameObject.name);
			Assert.Equal(new[] { "[Attack]", "Skip", "Flee" }, Labels(CurrentMenu));
			Assert.False(m_Scene.DialogText.gameObject.activeSelf);
			Assert.Equal(4, CurrentFight.m_FightBorders.Count);
		}
	}
}
