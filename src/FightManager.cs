/*
 * Switches the game between exploration and fight modes and gives fight code one place to reach
 * the UI, the controllers and the running Fight. LaunchFight hides the exploration scene, shows
 * the fight scene and HP bar, and creates the Fight, which Update then advances each frame. Fight
 * steps call back into LetPlayerAct, LetEnemyAct and the dialog methods, and FleeFight tears
 * everything down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FightManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. The static methods use it, and all of them except SkipPlayerTurn also expect a
    /// fight to be running.
    /// </summary>
    static FightManager Instance;
    [SerializeField]
    HPBAR m_HPBAR; 
    [SerializeField]
    public GameObject m_FightEnvObject;
    [SerializeField]
    public GameObject m_ExplorationEnvObject;

    Fight m_CurrentFight;

    AttackSettings m_PendingAttackSettings;

    private void Awake()
    {
        Instance = this;
        m_PendingAttackSettings = new AttackSettings();
    }
    // Update is called once per frame
    void Update()
    {
        if (m_CurrentFight != null)
        {
            // An exception from a step is logged by message only, and the fight is updated again
            // on the next frame.
            try
            {
                m_CurrentFight.Update(Time.deltaTime);

            }
            catch (Exception e)
            {
                Debug.LogError("Execption in fight update: " + e.Message);
            }
        }
    }

    public void LaunchFight(FightInfo fight)
    {
        ControllerManager.EnableControllers(false, false, false, false, false);
        Debug.Log("-- Fight Launched");
        m_HPBAR.gameObject.SetActive(true);
        m_ExplorationEnvObject.SetActive(false);
        m_FightEnvObject.SetActive(true);
        // The fight is created at the origin with the asset's arena size. Setup and m_Manager are
        // assigned before the next Update, which is when the first step needs them.
        m_CurrentFight = new Fight(Vector2.zero, fight.FightArea);
        m_CurrentFight.Setup(fight);
        m_CurrentFight.m_Manager = this;
    }

    static public void SkipPlayerTurn()
    {
        if (Instance == null)
            return;
        Instance.m_CurrentFight.m_IsPlayerTurn = false;
    }

    public void LetEnemyAct()
    {
        // The shared attack settings are reset so that no target carries over from the last
        // attack.
        m_PendingAttackSettings.Target = null;
        ControllerManager.EnableControllers(false, true, false, false, false);
        ControllerManager.GetPlayerFightController().SetControlledPlayer(m_CurrentFight.m_Player);

        // Starts every enemy's turn timer and clears m_IsPlayerTurn.
        m_CurrentFight.PlayerTurnOver();

        UIManager.CloseMenu("Fight Menu");
        UIManager.OpenMenu("Attack");
        m_CurrentFight.m_Player.gameObject.SetActive(true);
    }

    public void LetPlayerAct()
    {
        ControllerManager.EnableControllers(false, false, false, true, false);

        UIManager.OpenMenu("Fight Menu");
    }

    public void SetPlayerAvatar(PlayerFightAvatar _player)
    {
        if (m_HPBAR != null)
        {
            m_HPBAR.SetPlayerAvatar(_player);
        }
    }

    void SpawnEnemy(Enemy _enemyTemplate)
    {
        Enemy newEnemy = GameObject.Instantiate(_enemyTemplate, m_FightEnvObject.transform);
        newEnemy.transform.localPosition = Vector3.up;
        newEnemy.m_Fight = m_CurrentFight;

        m_CurrentFight.AddEnemy(newEnemy);
    }

    static public void FleeFight()
    {
        // When this is reached from Fight.RemoveEnemy the enemy list is already empty, so only the
        // avatar, menus, controllers and borders are torn down.
        int enemyCount = Instance.m_CurrentFight.GetEnemiesCount();
        for (int i = 0; i < enemyCount; i++)
        {
            Instance.m_CurrentFight.GetEnemy(i).EndTurn();
            GameObject.Destroy(Instance.m_CurrentFight.GetEnemy(i).gameObject);
        }
        GameObject.Destroy(Instance.m_CurrentFight.m_Player.gameObject);
        UIManager.CloseMenu("Fight Menu");
        UIManager.CloseMenu("Target Selector Menu");
        UIManager.CloseMenu("Attack Menu");
        ControllerManager.GetPlayerFightController().SetControlledPlayer(null);
        ControllerManager.GetMenuController().SetControlledMenu(null);
        ControllerManager.EnableControllers(true, false, false, false, false);
        Instance.m_CurrentFight.Destroy();
        Instance.m_CurrentFight = null;
        Instance.m_ExplorationEnvObject.SetActive(true);
        Instance.m_FightEnvObject.SetActive(false);
        Instance.m_HPBAR.gameObject.SetActive(false);
    }

    public static void LaunchAttack(Enemy _target)
    {
        // The avatar is hidden while the attack menu is open; the chosen target goes into the
        // shared settings that GetPendingAttacSettings returns.
        Instance.m_CurrentFight.m_Player.gameObject.SetActive(false);
        Instance.m_PendingAttackSettings.Target = _target;
        UIManager.OpenMenu("Attack Menu");
        ControllerManager.EnableControllers(false, false, false, true, false);
    }

    public void LaunchDialogBox(System.Collections.Generic.List<string> _replics)
    {
        // The avatar is hidden while the dialog is shown; CloseDialogBox shows it again.
        m_CurrentFight.m_Player.gameObject.SetActive(false);
        UIManager.LaunchDialogBox(_replics);
    }

    public void CloseDialogBox()
    {
        m_CurrentFight.m_Player.gameObject.SetActive(true);
        UIManager.CloseDialogBox();
    }

    public static Fight GetCurrentFight()
    {
        return Instance.m_CurrentFight;
    }

    public static AttackSettings GetPendingAttacSettings()
    {
        return Instance.m_PendingAttackSettings;
    }
}
