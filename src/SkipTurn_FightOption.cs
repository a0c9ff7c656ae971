/*
 * Menu option asset that skips the player turn through the fight manager.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SkipTurnMenuOpt", menuName = "MenuOptions/SkipTurn")]
public class SkipTurn_FightOption : FightOption {

	public override void Activate(FightManager fightManager)
	{
		FightManager.SkipPlayerTurn();
	}
}
