/*
 * Static hub for fight UI. A single instance registered in Awake keeps a name-to-menu table filled
 * in Start, tracks the current menu and passes it to the menu controller whenever it changes.
 * Menus open with the current menu recorded as their previous one, and closing the current menu
 * returns to that previous one. It also spawns floating text over world points and opens or closes
 * the dialog box, switching controller input to match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

	private static UIManager Instance;

	private FightMenu m_CurrentMenu;

	// Fight related menu
	[SerializeField]
	public FloatingText m_FTextTemplate;
	[SerializeField]
	public DialogBox m_DialogBox;
	[SerializeField]
	public FightMenu m_FightMenu;
	[SerializeField]
	public TargetSelctor m_TargetSelectorMenu;
	[SerializeField]
	public AttackMenu m_AttackMenu;
	[SerializeField]
	public GameObject m_FightMenuCanvas;

	private Dictionary<string, FightMenu> m_Menus;

	// Use this for initialization
	private void Awake()
	{
		Instance = this;
		m_Menus = new Dictionary<string, FightMenu>();
	}

	private void Start()
	{
		m_Menus.Add("Fight Menu", m_FightMenu);
		m_Menus.Add("Target Selector Menu", m_TargetSelectorMenu);
		m_Menus.Add("Attack Menu", m_AttackMenu);
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	public static void CloseCurrentMenu()
	{
		FightMenu menu = Instance.m_CurrentMenu;
		// A menu with no previous menu, or one marked not closable, stays open.
		if (menu.PreviousMenu != null && menu.IsClosable)
		{
			Instance.SetNewCurrentMenu(menu.PreviousMenu);
			menu.Close();
		}
	}

	public static void CloseMenu(string _name)
	{
		FightMenu menu = null;
		if (Instance.m_Menus.TryGetValue(_name, out menu) && menu.IsClosable)
		{
			// Closing by name clears the current menu, so menu input stops until another menu is
			// set.
			Instance.SetNewCurrentMenu(null);
			menu.Close();
		}
	}

	public static void OpenMenu(string _name)
	{
		FightMenu toOpen = null;
		if (Instance.m_Menus.TryGetValue(_name, out toOpen))
		{
			// Open runs before the swap so the menu records the old current menu as its previous
			// one.
			toOpen.Open(Instance.m_CurrentMenu);
			Instance.SetNewCurrentMenu(toOpen);
		}
	}

	private void SpawnFightMenu()
	{
		
	}

	public void SetNewCurrentMenu(FightMenu _menu)
	{
		m_CurrentMenu = _menu;
		ControllerManager.GetMenuController().SetControlledMenu(_menu);
	}

	public static void OpenMenuFromCurent(string _menuToOpenName)
	{
		FightMenu newMenu = null;
		Instance.m_CurrentMenu.OpenSubMenu(_menuToOpenName);
		if (newMenu != null)
		{
			Instance.SetNewCurrentMenu(newMenu);
		}
	}

	public static void SpawnVolatileText(string _text, Vector3 _WorldPos)
	{
		// Lifts the point one unit before projecting, so the text appears above the target in
		// screen space.
		Vector3 ScreenPos = Camera.main.WorldToScreenPoint(_WorldPos + Vector3.up * 1);
		 
		FloatingText floatingText = Instantiate(Instance.m_FTextTemplate, Instance.m_FightMenuCanvas.transform);
		floatingText.m_Text.color = Color.red;
		floatingText.m_Text.text = _text;
		floatingText.m_Text.rectTransform.position = ScreenPos;
	}

	public static void LaunchDialogBox(List<string> _replics)
	{
		if (Instance.m_DialogBox != null)
		{
			Instance.m_DialogBox.gameObject.SetActive(true);
			Instance.m_DialogBox.InitReplics(_replics);
			// Only the dialog controller stays active while the box is shown.
			ControllerManager.EnableControllers(false, false,  false, false, true);
			ControllerManager.GetDialogController().m_ControlledDialog = Instance.m_DialogBox;
		}
	}

	public static void CloseDialogBox()
	{
		if (Instance.m_DialogBox != null)
		{
			Instance.m_DialogBox.gameObject.SetActive(false);
			ControllerManager.EnableControllers(false, false, false, false, false);
		}
	}

	public static DialogBox GetDialogBox()
	{
		return Instance.m_DialogBox;
	}
}
