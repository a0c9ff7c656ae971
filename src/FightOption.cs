/*
 * Base asset for menu options; its default activation takes no action.
 */
using UnityEngine;

public class FightOption : ScriptableObject {
	public virtual void Activate(FightManager fightManager) { }
}
