/*
 * Editor-creatable menu option asset whose activation has no effect.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AttackOpt", menuName = "MenuOptions/Attack")]
public class Attack_FightOption : FightOption {
	public override void Activate(FightManager fightManager)
	{
	}
}
