/*
 * Projectile that flies to a fixed point and then acts as a turret. It rotates every frame and
 * moves toward its target until it is within one frame's step, then snaps there and stops moving.
 * After that it spawns a new projectile every m_ProjShootRate seconds and shoots it in the
 * direction of the player's position. Each shot is parented to the fight environment, tied to the
 * same fight and owner, and registered with the owner.
 */
using UnityEngine;

public class PoyoStar : Projectile {
	Vector3 m_TargetPos;
	bool m_DestinationReached = false;

	[SerializeField]
	private float m_RotateSpeed = 10f;
	[SerializeField]
	private float m_ProjShootRate = 1.5f;
	[SerializeField]
	private Projectile m_ProjTemplate;
	private float m_ProjShootTimer;

	public override void OnUpdatePreMove(float _deltaTime)
	{
		transform.Rotate(new Vector3(0, 0, m_RotateSpeed * _deltaTime));

		if (m_DestinationReached)
		{
			m_ProjShootTimer -= _deltaTime;
			if (m_ProjShootTimer <= 0)
			{
				m_ProjShootTimer = m_ProjShootRate;
				Projectile proj = Instantiate(m_ProjTemplate, m_CurrentFight.m_Manager.m_FightEnvObject.transform);
				proj.InitCurrentFight(m_CurrentFight);
				proj.InitCurrentOwner(m_EnemyOwner);
				proj.transform.position = transform.position;
				m_EnemyOwner.AddProjectile(proj);
				proj.GetShot((m_CurrentFight.m_Player.transform.position - transform.position).normalized);
			}
		}
	}

	public override void OnUpdateMove(float _deltaTime)
	{
		Vector3 deltaPos = m_TargetPos - transform.position;
		m_ShootDirection = deltaPos.normalized;
		if (deltaPos.magnitude > m_MoveSpeed * Time.deltaTime)
		{
			transform.position += m_ShootDirection * _deltaTime * m_MoveSpeed;
		}
		else
		{
			// Starting the shot timer here delays the first shot by one full rate interval after
			// arrival.
			m_ProjShootTimer = m_ProjShootRate;
			m_DestinationReached = true;
			transform.position = m_TargetPos;
			m_Go = false;
		}
	}

	/// <summary>
	/// Even seeds start at x = Area.x + 0.4, y = 2.5 and aim at x = Area.x / 2, y = 0; odd seeds
	/// mirror this on x. With Area.x = 4, seed 0 starts at (4.4, 2.5) and heads to (2, 0).
	/// </summary>
	public void SetupAim(int _seed)
	{
		Vector3 pos = Vector3.up * 2.5f;
		if (_seed % 2 == 0)
		{
			pos = pos + Vector3.right * 0.4f;
			pos.x += m_CurrentFight.Area.x;
			m_TargetPos = new Vector3(m_CurrentFight.Area.x/2, 0);
		}
		else
		{
			pos = pos - Vector3.right * 0.4f;
			pos.x -= m_CurrentFight.Area.x;
			m_TargetPos = new Vector3(-m_CurrentFight.Area.x/2, 0);
		}
		transform.position = pos;
	}

	protected override void OnShoot()
	{

	}
}
