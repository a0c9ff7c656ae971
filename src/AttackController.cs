/*
 * Relays a Space key press to the assigned attack menu, stopping its moving cursor while this
 * controller is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttackController : Controller {

	private AttackMenu m_ControlledAttack;

	public void SetControlledMenu(AttackMenu _attackMenu)
	{
		m_ControlledAttack = _attackMenu;
	}

	protected override void OnUpdateControls(float _deltaTime)
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			m_ControlledAttack.StopCursor();
		}
	}
}
