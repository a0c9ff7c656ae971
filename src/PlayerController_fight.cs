/*
 * Uses the same key-to-direction mapping as exploration, but for the fight avatar, which is
 * assigned at runtime and may be absent.
 */
using UnityEngine;

public class PlayerController_fight : Controller
{
	private PlayerFightAvatar m_ControlledPlayer;

	protected override void OnUpdateControls(float _deltaTime)
	{
		if (m_ControlledPlayer == null)
		{
			return;
		}

		float dir_x = 0;
		float dir_y = 0;

		if (Input.GetKey(KeyCode.Q))
		{
			dir_x = -1;
		}

		if (Input.GetKey(KeyCode.D))
		{
			// D overrides Q and S overrides Z when both are held.
			dir_x = 1;
		}
		if (Input.GetKey(KeyCode.Z))
		{
			dir_y = 1;
		}

		if (Input.GetKey(KeyCode.S))
		{
			dir_y = -1;
		}

		m_ControlledPlayer.SetMove(dir_x, dir_y);
	}

	public void SetControlledPlayer(PlayerFightAvatar _playerAvatar)
	{
		m_ControlledPlayer = _playerAvatar;
	}

	/// <summary>
	/// On deactivation a zero move is passed to the avatar, but only if one was assigned.
	/// </summary>
	protected override void OnDeactivation()
	{
		base.OnDeactivation();
		if (m_ControlledPlayer != null)
		{
			m_ControlledPlayer.SetMove(0, 0);
		}
	}
}
