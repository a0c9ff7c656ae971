/*
 * Maps keys to the menu it is given: Q and D move the highlight left and right, Space selects, and
 * Escape asks the UI manager to close the current menu.
 */
using UnityEngine;

public class MenuController : Controller
{
	FightMenu m_ControlledMenu;

	protected override void OnUpdateControls(float _deltaTime)
	{
		// With no menu assigned, no input is handled.
		if (m_ControlledMenu == null)
		{
			return;
		}

		if (Input.GetKeyDown(KeyCode.Q))
		{
			m_ControlledMenu.NavigateLeft();
		}

		if (Input.GetKeyDown(KeyCode.D))
		{
			m_ControlledMenu.NavigateRight();
		}

		if (Input.GetKeyDown(KeyCode.Space))
		{
			m_ControlledMenu.Select();
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			UIManager.CloseCurrentMenu();
		}
	}

	public void SetControlledMenu(FightMenu _ControlledMenu)
	{
		m_ControlledMenu = _ControlledMenu;
	}

	public FightMenu GetControlledMenu()
	{
		return m_ControlledMenu;
	}
}
