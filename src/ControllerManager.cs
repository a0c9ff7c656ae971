/*
 * Holds one instance of each input controller and drives them from its own Update, in a fixed
 * order, with the frame's delta time. A static reference set in Awake lets other code switch
 * controllers on or off through EnableControllers and fetch the dialog, menu and fight
 * controllers. Each controller gates its own input on its activation flag, so inactive ones read
 * no keys even though all are called every frame.
 */
using UnityEngine;

public class ControllerManager : MonoBehaviour {

	private static ControllerManager Instance;

	[SerializeField]
	private MenuController m_MenuController;

	[SerializeField]
	private DialogController m_DialogController;

	[SerializeField]
	private PlayerController_exp m_PlayerExploController;

	[SerializeField]
	private PlayerController_fight m_PlayerFightController;

	[SerializeField]
	private AttackController m_AttackController;


	// Use this for initialization
	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		UpdateControllers(Time.deltaTime);
	}

	private void UpdateControllers(float _deltaTime)
	{
		m_PlayerExploController.UpdateControls(_deltaTime);
		m_AttackController.UpdateControls(_deltaTime);
		m_PlayerFightController.UpdateControls(_deltaTime);
		m_MenuController.UpdateControls(_deltaTime);
		m_DialogController.UpdateControls(_deltaTime);
	}

	public static void EnableControllers(bool _explo, bool _fight, bool _attack, bool _menu, bool _dial)
	{
		// Calls made before any Awake has set the instance are dropped without effect.
		if (Instance == null)
		{
			return;
		}

		// Every flag is applied, so each call sets the whole group of active controllers; for
		// example (false, false, false, false, true) leaves only dialog input live.
		if (_explo)
		{
			Instance.m_PlayerExploController.Activate();
		}
		else
		{
			Instance.m_PlayerExploController.Deactivate();
		}

		
		if (_attack)
		{
			Instance.m_AttackController.Activate();
		}
		else
		{
			Instance.m_AttackController.Deactivate();
		}
		
		if (_fight)
		{
			Instance.m_PlayerFightController.Activate();
		}
		else
		{
			Instance.m_PlayerFightController.Deactivate();
		}

		if (_menu)
		{
			Instance.m_MenuController.Activate();
		}
		else
		{
			Instance.m_MenuController.Deactivate();
		}

		if (_dial)
		{
			Instance.m_DialogController.Activate();
		}
		else
		{
			Instance.m_DialogController.Deactivate();
		}
	}

	/// <summary>
	/// These getters read the static instance directly, so they depend on Awake having already run.
	/// </summary>
	public static DialogController GetDialogController()
	{
		return Instance.m_DialogController;
	}

	public static MenuController GetMenuController()
	{
		return Instance.m_MenuController;
	}

	public static PlayerController_fight GetPlayerFightController()
	{
		return Instance.m_PlayerFightController;
	}
}
