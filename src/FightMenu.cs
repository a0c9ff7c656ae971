using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base menu holding a list of options and a wrapping selection index, plus links to its submenus
/// and to the menu that opened it.
/// </summary>
public class FightMenu : MonoBehaviour {

	[SerializeField]
	private string m_MenuName;
	[SerializeField]
	private RectTransform m_OptionCursor;

	[SerializeField]
	protected List<FightOptionHolder> m_OptionsObjects;
	protected int m_CurrentMenuOption;

	public FightMenu PreviousMenu { get; private set; }

	[SerializeField]
	private bool m_IsClosable = true;
	public bool IsClosable
	{
		get { return m_IsClosable; }
		private set { m_IsClosable = value; }
	}

	protected FightManager m_FightManager;
	[SerializeField]
	private List<FightMenu> m_SubMenus;
	[SerializeField]
	private List<string> m_SubMenusNames;


	// Use this for initialization
	protected virtual void Start ()
	{
		ResetMenu();
	}
	
	// Update is called once per frame
	protected virtual void Update ()
	{
		
	}

	/// <summary>
	/// Passes the manager down through every submenu recursively; a null manager is ignored.
	/// </summary>
	public void InitFightManager(FightManager _fightManager)
	{
		if (_fightManager == null)
		{
			return;
		}

		m_FightManager = _fightManager;
		for (int i = 0; i < m_SubMenus.Count; i++)
		{
			m_SubMenus[i].InitFightManager(m_FightManager);
		}
	}

	/// <summary>
	/// OnOpen runs before the index reset, so subclasses can rebuild their options first and the
	/// highlight lands on the new first entry.
	/// </summary>
	public void Open(FightMenu _previousMenu = null)
	{
		PreviousMenu = _previousMenu;
		gameObject.SetActive(true);
		OnOpen();

		m_CurrentMenuOption = 0;
		ApplyMove();
	}

	protected virtual void OnOpen() { }

	/// <summary>
	/// Always returns null; the matching name is only forwarded to UIManager.OpenMenu.
	/// </summary>
	public FightMenu OpenSubMenu(string _menuToOpenName)
	{
		for (int i = 0; i < m_SubMenusNames.Count; i++)
		{
			if (m_SubMenusNames[i] == _menuToOpenName)
			{
				UIManager.OpenMenu(_menuToOpenName);
			}
		}

		return null;
	}

	public void ResetMenu()
	{
		OnResetMenu();
		m_CurrentMenuOption = 0;
		ApplyMove();
	}

	protected virtual void OnResetMenu() { }

	/// <summary>
	/// Closes the submenus first, then resets and hides this menu.
	/// </summary>
	public void Close()
	{
		PreviousMenu = null;

		for (int i = 0; i < m_SubMenus.Count; i++)
		{
			m_SubMenus[i].Close();
		}

		ResetMenu();
		gameObject.SetActive(false);
	}

	public virtual void Select()
	{
		m_OptionsObjects[m_CurrentMenuOption].ActivateOption(m_FightManager);
	}

	/// <summary>
	/// The old highlight is cleared before the index moves; ApplyMove then marks only the new one.
	/// </summary>
	public virtual void NavigateRight()
	{
		m_OptionsObjects[m_CurrentMenuOption].ResetColor();
		m_CurrentMenuOption++;
		ApplyMove();
	}

	public virtual void NavigateLeft()
	{
		m_OptionsObjects[m_CurrentMenuOption].ResetColor();
		m_CurrentMenuOption--;
		ApplyMove();
	}

	/// <summary>
	/// Wraps the index in both directions, so going left from 0 selects the last option, and leaves
	/// only that option red; an empty or null list does nothing.
	/// </summary>
	private void ApplyMove()
	{
		if (m_OptionsObjects != null)
		{
			if (m_OptionsObjects.Count > 0)
			{
				if (m_CurrentMenuOption < 0)
				{
					m_CurrentMenuOption = m_OptionsObjects.Count - 1;
				}
				else if (m_CurrentMenuOption >= m_OptionsObjects.Count)
				{
					m_CurrentMenuOption = 0;
				}

				for (int i = 0; i < m_OptionsObjects.Count; i++)
				{
					m_OptionsObjects[i].ResetColor();
				}
				m_OptionsObjects[m_CurrentMenuOption].SetColorSelected();
			}
		}
	}
}
