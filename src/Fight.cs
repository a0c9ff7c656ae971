/*
 * Holds the state of one running fight, which FightManager.LaunchFight creates and
 * FightManager.Update advances each frame. It runs FightStep objects in sequence and holds the
 * state they share: the player avatar, the enemy list, the arena borders and the m_IsPlayerTurn
 * flag. Steps flip that flag through PlayerTurnOver and EnemyTurnOver, and enemies report their
 * death through RemoveEnemy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Fight
{
    public Vector2 Area;
    public Vector2 Origin;
    public PlayerFightAvatar m_Player;
    List<Enemy> m_Enemies;
    public FightInfo m_FightSettings;
    public FightManager m_Manager;
    public List<BoxCollider2D> m_FightBorders;
    public bool m_IsPlayerTurn = true;
    int m_CurrentStepIndex;
    int m_CurrentLoopStep;
    List<FightStep> m_StartSteps;
    List<FightStep> m_LoopSteps;
    List<FightStep> m_EndSteps;
    List<FightStep> m_CurrentSteps;
    FightStep m_CurrentStep;

    /// <summary>
    /// The start list runs once: arena, player avatar, enemies, then the dialog, which hides the
    /// avatar, so the avatar must already exist. The loop list then alternates player and enemy
    /// turns for as long as the fight lasts.
    /// </summary>
    public Fight(Vector2 _origin, Vector2 _area)
    {
        Origin = _origin;
        Area = _area;
        m_StartSteps = new List<FightStep>();
        m_LoopSteps = new List<FightStep>();
        m_FightBorders = new List<BoxCollider2D>();
        m_Enemies = new List<Enemy>();

        //Initialisation des steps 
        m_StartSteps.Add(new SpawnFightArea_FightStep(this));

        m_StartSteps.Add(new SpawnPlayerFightAvatar_FightStep(this));

        m_StartSteps.Add(new SpawnEnemyAvatar_FightStep(this));

        DialogBox_FightStep dialogBoxStep = new DialogBox_FightStep(this);
        dialogBoxStep.AddReplic("A wild Pooyo appeared and wants to FIGHT !!");
        dialogBoxStep.AddReplic(" \"POYOOOOO !!\"");
        m_StartSteps.Add(dialogBoxStep);

        m_LoopSteps.Add(new LetPlayerAct_FightStep(this));

        m_LoopSteps.Add(new LetEnemyAct_FightStep(this));

        m_CurrentSteps = m_StartSteps;
    }

    /// <summary>
    /// Each frame the current step is started, updated, or advanced once it reports IsOver;
    /// advancing uses up that frame. After the last start step the loop list takes over, and after
    /// the last loop step the loop begins again at index 0.
    /// </summary>
    public void Update(float _deltaTime)
    {
        if (m_CurrentStepIndex < m_CurrentSteps.Count)
        {
            if (m_CurrentStep == null)
            {
                m_CurrentStepIndex = 0;
                m_CurrentStep = m_CurrentSteps[m_CurrentStepIndex];
                m_CurrentStep.StartStep();
            }
            else if(!m_CurrentStep.IsOver) 
            {
                m_CurrentStep.UpdateStep(_deltaTime);
            }
            else
            {
                m_CurrentStepIndex++;
                if (m_CurrentStepIndex >= m_CurrentSteps.Count)
                {
                    //On a finis la séquence, on repart au début (la boucle tourne en continu)
                    m_CurrentStep = null;
                    m_CurrentStepIndex = 0;
                    if (m_CurrentSteps == m_StartSteps)
                        m_CurrentSteps = m_LoopSteps;
                }
                else
                {
                    m_CurrentStep = m_CurrentSteps[m_CurrentStepIndex];
                    m_CurrentStep.StartStep();
                }
            }
        }
    }

    public void Setup(FightInfo _fight)
    {
        // Must happen before the first Update, because the first step reads m_FightSettings when
        // it starts.
        m_FightSettings = _fight;        
    }

    public void InsertStep(FightStep _step)
    {

    }

    public void PlayerTurnOver()
    {
        m_IsPlayerTurn = false;
        int enemyCount = GetEnemiesCount();
        for (int i = 0; i < enemyCount; i++)
        {
            GetEnemy(i).StartTurn();
        }
    }

    public void EnemyTurnOver()
    {
        m_IsPlayerTurn = true;
        // Puts the player avatar back at the world origin for the next turn.
        m_Player.transform.position = Vector3.zero;
    }

    public void Destroy()
    {
        // Only the arena borders are destroyed here; FightManager.FleeFight removes the enemies
        // and the avatar.
        for (int i = 0; i < m_FightBorders.Count; i++)
        {
            UnityEngine.Object.Destroy(m_FightBorders[i].gameObject);
        }
    }

    public void RemoveEnemy(Enemy _enemy)
    {
        m_Enemies.Remove(_enemy);

        if (m_Enemies.Count <= 0)
        {
            FightManager.FleeFight();
        }
    }
    public void AddEnemy(Enemy _enemy)
    {
        m_Enemies.Add(_enemy);
    }
    public int GetEnemiesCount()
    {
        return m_Enemies.Count;
    }

    public Enemy GetEnemy(int _index)
    {
        // Out-of-range indices give null instead of throwing.
        if (_index < 0 || _index >= m_Enemies.Count)
            return null;
        return m_Enemies[_index];
    }
}
