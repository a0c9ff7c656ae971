/*
 * Menu option asset that opens a submenu, named in the inspector, from whichever menu is current;
 * empty names are ignored.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "OpenMenuOpt", menuName = "MenuOptions/OpenMenu")]
public class OpenMenu_FightOption : FightOption {

	[SerializeField]
	private string m_MenuToOpenName;

	public override void Activate(FightManager fightManager)
	{
		if (!string.IsNullOrEmpty(m_MenuToOpenName))
		{
			UIManager.OpenMenuFromCurent(m_MenuToOpenName);
		}
	}
}
