/*
 * Menu that rebuilds its options on open as one entry per enemy, labelled with name and HP over
 * max HP. Selecting launches an attack on the enemy whose index matches the highlighted entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetSelctor : FightMenu {

	[SerializeField]
	FightOptionHolder m_TargetTextTempalte;
	[SerializeField]
	Transform m_Grid;

	protected override void OnOpen()
	{
		GenerateSelectionUI();
	}

	public void GenerateSelectionUI()
	{
		// Old entries are destroyed first, so reopening never stacks duplicates; with no current
		// fight the list stays empty.
		for (int i = 0; i < m_OptionsObjects.Count; i++)
		{
			Destroy(m_OptionsObjects[i].gameObject);
		}
		m_OptionsObjects.Clear();

		Fight curFight = FightManager.GetCurrentFight();
		if (curFight == null)
		{
			return;
		}

		int enemiesCount = curFight.GetEnemiesCount();
		for (int i = 0; i < enemiesCount; i++)
		{
			Enemy enemy = curFight.GetEnemy(i);
			FightOptionHolder target = Instantiate(m_TargetTextTempalte, m_Grid);
			target.SetText(enemy.DisplayName + " " + enemy.HP + " / " + enemy.MaxHP);
			m_OptionsObjects.Add(target);
		}
	}

	public override void Select()
	{
		FightManager.LaunchAttack(FightManager.GetCurrentFight().GetEnemy(m_CurrentMenuOption));
	}
}
