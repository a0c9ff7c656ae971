/*
 * Turns held Q, D, Z and S keys into a move direction for the exploration player while active,
 * enabling itself at Start.
 */
using UnityEngine;

public class PlayerController_exp : Controller {
	[SerializeField]
	private Player m_ControlledPlayer;

	void Start()
	{
		Activate();
	}

	protected override void OnUpdateControls(float _deltaTime)
	{
		if (m_ControlledPlayer == null)
		{
			return;
		}

		float dir_x = 0;
		float dir_y = 0;

		// D is checked after Q and S after Z, so holding both keys of a pair moves right or down.
		if (Input.GetKey(KeyCode.Q))
		{
			dir_x = -1;
		}

		if (Input.GetKey(KeyCode.D))
		{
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

	protected override void OnDeactivation()
	{
		base.OnDeactivation();
		m_ControlledPlayer.SetMove(0, 0);
	}
}
