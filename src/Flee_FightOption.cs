/*
 * Menu option asset that asks the fight manager to flee the fight.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FleeMenuOpt", menuName = "MenuOptions/Flee")]
public class Flee_FightOption : FightOption {
	public override void Activate(FightManager fightManager)
	{
		FightManager.FleeFight();
	}
}
