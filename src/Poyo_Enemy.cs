/*
 * Enemy with two turn skills chosen by the inspector value m_AttackUsed: zero calls stars, and any
 * other value starts sucking. The chosen skill is stored and advanced on each fight update.
 * Calling stars cycles through a wait, an animation and a star spawn until two stars exist.
 * Sucking plays a start animation, then each update pulls the player toward the enemy by adding a
 * unit-length move.
 */
using UnityEngine;


public class Poyo_Enemy : Enemy {

	private enum SkillUsed
	{
		None,
		CallingStar,
		Sucking,
	};
	private SkillUsed m_usedSkill;
	[SerializeField]
	private PoyoStar m_StarTemplate;
	[SerializeField]
	private int m_AttackUsed;

	//starSkill
	[SerializeField]
	private float m_StarSpawnRate = 0.5f;
	private float m_StarSpawnTimer;
	private int m_PoyoStarsSpawned;

	//suckSkill
	private bool m_IsSucking;

	protected override void OnFightUpdate(float _deltaTime)
	{
		switch (m_usedSkill)
		{
			case SkillUsed.CallingStar:
				UpdateCallStar(_deltaTime);
				break;
			case SkillUsed.Sucking:
				UpdateSucking(_deltaTime);
				break;
		}
	}

	private void StartCallStar()
	{
		m_StarSpawnTimer = 0;
		m_PoyoStarsSpawned = 0;
		m_usedSkill = SkillUsed.CallingStar;
	}

	private void UpdateCallStar(float _deltaTime)
	{
		// A non-negative timer means waiting. Crossing zero starts the call animation and leaves
		// the timer negative, so later updates wait for that animation to end.
		if (m_StarSpawnTimer >= 0)
		{
			m_StarSpawnTimer -= _deltaTime;
			if (m_StarSpawnTimer <= 0)
			{
				PlayAnim("poyo_calling star");
			}
		}
		else
		{
			if (GetIsCurrentAnimOver())
			{
				m_StarSpawnTimer = m_StarSpawnRate;
				PlayAnim("poyo_idle");
				PoyoStar star = Instantiate(m_StarTemplate, m_Fight.m_Manager.m_FightEnvObject.transform);
				star.InitCurrentFight(m_Fight);
				star.InitCurrentOwner(this);
				star.SetupAim(m_PoyoStarsSpawned);
				star.GetShot(Vector3.zero);
				AddProjectile(star);
				m_PoyoStarsSpawned++;
				// After the second star (seeds 0 and 1, one on each side) the skill ends.
				if (m_PoyoStarsSpawned > 1)
				{
					m_usedSkill = SkillUsed.None;
				}
			}
		}
	}

	private void StartSucking()
	{
		m_IsSucking = false;
		m_usedSkill = SkillUsed.Sucking;
		PlayAnim("poyo_suck_start");
	}

	private void UpdateSucking(float _deltaTime)
	{
		if (m_IsSucking)
		{
			m_Fight.m_Player.AddOtherMove((transform.position - m_Fight.m_Player.transform.position).normalized * 1f);
		}
		else
		{
			if (GetIsCurrentAnimOver())
			{
				m_IsSucking = true;
				PlayAnim("poyo_suck_loop");
			}
		}
	}

	public override void OnStartTurn()
	{
		if (m_AttackUsed == 0)
		{
			StartCallStar();
		}
		else 
		{
			StartSucking();
		}
	}

	public override void OnEndTurn()
	{
		PlayAnim("poyo_idle");
	}
}
