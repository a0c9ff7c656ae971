/*
 * Runs a timing minigame for a player attack. Opening the menu spawns a cursor at the right edge
 * of the outer area and slides it left each frame. Stopping it spawns an attack above the target,
 * whose damage depends on how near zero the cursor stopped. The menu calls the fight manager's
 * turn skip and disables itself once the cursor passes the left edge or the spawned attack reports
 * it is no longer launched.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttackMenu : FightMenu {
	public bool IsOver { get; private set; } = false;

	/// <summary>
	/// Cursor positions strictly between minus and plus this value score the top damage.
	/// </summary>
	[SerializeField]
	private float m_CenterAreaWidth = 30;
	[SerializeField]
	private float m_MidleAreaWidth = 150;
	[SerializeField]
	private float m_OutAreaWidth = 400;

	[SerializeField]
	private RectTransform m_CenterArea;
	[SerializeField]
	private RectTransform m_MidleArea;
	[SerializeField]
	private RectTransform m_OutArea;

	[SerializeField]
	private RectTransform m_CursorTemplate;
	private RectTransform m_SpawnedCursor;
	[SerializeField]
	private float m_CursorSpeed = 500;

	[SerializeField]
	private Attack m_AttackTemplate;

	private Enemy m_Target;
	private PlayerFightAvatar m_Caster;
	private Attack m_SpawnedAttack;

	protected override void Update()
	{
		// Before a stop, the cursor keeps sliding; with default values it travels from 400 to -400
		// in 1.6 seconds at 500 units per second.
		if (m_SpawnedAttack == null)
		{
			m_SpawnedCursor.localPosition += -Vector3.right * m_CursorSpeed * Time.deltaTime;
			if (m_SpawnedCursor.localPosition.x < -m_OutAreaWidth)
			{
				IsOver = true;
			}
		}
		else if (!m_SpawnedAttack.IsLaunched)
		{
			Destroy(m_SpawnedAttack.gameObject);
			m_SpawnedAttack = null;
			IsOver = true; 
		}

		// Once over, the cursor is destroyed and the menu object disabled, so Update stops running
		// until the menu is reopened.
		if (IsOver)
		{
			Destroy(m_SpawnedCursor.gameObject);
			FightManager.SkipPlayerTurn();
			gameObject.SetActive(false);
		}
	}

	protected override void OnOpen()
	{
		StartAttack(FightManager.GetPendingAttacSettings().Target, null);
	}

	public void StartAttack(Enemy _target, PlayerFightAvatar _caster)
	{
		m_SpawnedAttack = null;

		IsOver = false;
		m_Target = _target;
		m_Caster = _caster;
		m_SpawnedCursor = Instantiate(m_CursorTemplate, transform);
		m_SpawnedCursor.localPosition = new Vector3(m_OutAreaWidth, 0);

		m_CenterArea.sizeDelta = new Vector2(m_CenterAreaWidth, m_CenterArea.sizeDelta.y);
		m_MidleArea.sizeDelta  = new Vector2(m_MidleAreaWidth,  m_MidleArea.sizeDelta.y);
		m_OutArea.sizeDelta    = new Vector2(m_OutAreaWidth,    m_OutArea.sizeDelta.y);
	}

	public override void Select()
	{
		StopCursor();
	}

	public override void NavigateRight()
	{
		// NOP
	}

	public override void NavigateLeft()
	{
		// NOP
	}

	public void StopCursor()
	{
		// Ignores presses after an attack exists or the round is over, so one run deals damage
		// only once.
		if (m_SpawnedAttack != null || IsOver)
		{
			return;
		}

		float position = m_SpawnedCursor.localPosition.x;
		Attack attack = Instantiate(m_AttackTemplate, m_Target.transform.position + Vector3.up * 0.6f, Quaternion.identity);

		int damage = 5;

		Debug.Log("Attack cursor Stoped !");

		// Example with default widths: a stop at x = 20 gives 15, at x = -100 gives 10, at x = 250
		// gives 8; every branch replaces the initial 5.
		if (position < m_CenterAreaWidth && position > -m_CenterAreaWidth)
		{
			damage = 15;
		}
		else if (position < m_MidleAreaWidth && position > -m_MidleAreaWidth)
		{
			damage = 10;
		} 
		else
		{
			damage = 8;
		}

		attack.DealDamage(damage, m_Target);
		m_SpawnedAttack = attack;
	}
}
