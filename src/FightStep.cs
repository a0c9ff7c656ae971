/*
 * Defines the steps a Fight runs in order and the life cycle they share. StartStep only resets
 * flags; the first UpdateStep call runs OnStartStep, and later calls run OnUpdateStep until the
 * step sets IsOver. Spawn steps build the arena, the avatar and the enemies, and the dialog step
 * waits for the dialog box. The two turn steps hand control back and forth through the owning
 * Fight's m_IsPlayerTurn flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightStep
{
    // classe de base pour les choses qui se pass dans un fight 
    protected Fight m_OwnerFight;
    /// <summary>
    /// Set by subclasses when they are finished; the owning Fight moves on once it sees it.
    /// </summary>
    public bool IsOver { get; set; }

    protected bool IsFirstUpdate { get; set; } = true;

    public FightStep(Fight _ownerFight)
    {
        IsFirstUpdate = true;
        m_OwnerFight = _ownerFight;
    }

    public void StartStep()
    {
        IsOver = false;
        IsFirstUpdate = true;
    }

    protected virtual void OnStartStep()
    {
    }

    public void UpdateStep(float _deltaTime)
    {
        if (IsOver)
            return;
        // OnStartStep runs one frame after StartStep, and that frame runs no OnUpdateStep.
        if (IsFirstUpdate)
        {
            IsFirstUpdate = false;
            OnStartStep();
        }
        else
            OnUpdateStep(_deltaTime);

    }

    protected virtual void OnUpdateStep(float _deltaTime)
    {

    }
}

public class ActionFight_FightStep : FightStep
{
    public ActionFight_FightStep(Fight _ownerFight) : base(_ownerFight)
    {
    }
}

public class LetEnemyAct_FightStep : FightStep
{
    public LetEnemyAct_FightStep(Fight _ownerFight) : base(_ownerFight)
    {
    }

    protected override void OnUpdateStep(float _deltaTime)
    {
        // Each enemy runs its turn timer; when the timer runs out, Enemy.EndTurn calls
        // Fight.EnemyTurnOver, which sets m_IsPlayerTurn.
        int enemyCount = m_OwnerFight.GetEnemiesCount();
        for (int i = 0; i < enemyCount; i++)
        {
            m_OwnerFight.GetEnemy(i).FightUpdate(_deltaTime);
        }

        // Applies the player's input and any pushes to the avatar's rigidbody while the enemies
        // act.
        m_OwnerFight.m_Player.FightUpdate(_deltaTime);

        if (m_OwnerFight.m_IsPlayerTurn)
        {
            // The avatar is stopped so that it does not keep moving during the player's menu turn.
            m_OwnerFight.m_Player.SetVelocity(Vector3.zero);
            IsOver = true;
        }
    }

    protected override void OnStartStep()
    {
        // The manager switches controllers and menus and also starts each enemy's turn through
        // Fight.PlayerTurnOver; the loop below starts them again, which resets the same timers.
        m_OwnerFight.m_Manager.LetEnemyAct();
        int enemyCount = m_OwnerFight.GetEnemiesCount();
        for (int i = 0; i < enemyCount; i++)
        {
            m_OwnerFight.GetEnemy(i).StartTurn();
        }
    }
}

public class LetPlayerAct_FightStep : FightStep
{
    public LetPlayerAct_FightStep(Fight _ownerFight) : base(_ownerFight)
    {
    }
    protected override void OnUpdateStep(float _deltaTime)
    {
        // Fight.PlayerTurnOver or FightManager.SkipPlayerTurn clears m_IsPlayerTurn.
        if (!m_OwnerFight.m_IsPlayerTurn)
        {
            IsOver = true;
        }
    }

    protected override void OnStartStep()
    {
        m_OwnerFight.m_Manager.LetPlayerAct();
    }
}

public class DialogBox_FightStep : FightStep
{
    System.Collections.Generic.List<string> m_Replics;
    public DialogBox_FightStep(Fight _ownerFight) : base(_ownerFight)
    {
        m_Replics = new System.Collections.Generic.List<string>();
    }

    public void AddReplic(string _replic)
    {
        m_Replics.Add(_replic);
    }

    protected override void OnUpdateStep(float _deltaTime)
    {
        // Ends when the dialog box reports that it has finished; closing the box also shows the
        // avatar again.
        if (UIManager.GetDialogBox().IsOver)
        {
            IsOver = true;
            m_OwnerFight.m_Manager.CloseDialogBox();
        }
    }
    protected override void OnStartStep()
    {
        m_OwnerFight.m_Manager.LaunchDialogBox(m_Replics);
    }
}

public class MultiSteps_FightStep : FightStep
{
    public MultiSteps_FightStep(Fight _ownerFight) : base(_ownerFight)
    {
    } 
}

public class SpawnFightArea_FightStep : FightStep
{
    float m_DeploymentRatio = 0.1f;
    public SpawnFightArea_FightStep(Fight _ownerFight) : base(_ownerFight)
    {
    }

    protected override void OnStartStep()
    {
        m_DeploymentRatio = 0.1f;
        FightInfo fightSettings = m_OwnerFight.m_FightSettings;
        FightManager fightManager = m_OwnerFight.m_Manager;
        // Four borders are made from the template at zero scale; the update below indexes them 0
        // right, 1 left, 2 top and 3 bottom.
        for (int i = 0; i < 4; i++)
        {
            BoxCollider2D newBorder = GameObject.Instantiate(fightSettings.m_AreaBorderTemplate, fightManager.m_FightEnvObject.transform);
            m_OwnerFight.m_FightBorders.Add(newBorder);
            newBorder.transform.localPosition = Vector3.zero;
            newBorder.transform.localScale = Vector3.zero;
        }
    }

    protected override void OnUpdateStep(float _deltaTime)
    {
        // The ratio grows by 4 per second from 0.1, so the arena unfolds in about 0.225 s. It is
        // clamped to 1, and the final layout is still written in the same call.
        m_DeploymentRatio += _deltaTime * 4;
        if (m_DeploymentRatio >= 1)
        {
            m_DeploymentRatio = 1;
            IsOver = true;
            Debug.Log("Area Spawned");
        }
        float width = m_OwnerFight.m_FightSettings.m_BorderWidth;

        Vector2 area = m_OwnerFight.Area;
        // Each border sits just outside an area edge and is scaled by the ratio. Example: area (4,
        // 2), width 0.05 and ratio 0.5 put the right border at x 1.025 with height 1.05.
        m_OwnerFight.m_FightBorders[0].transform.localPosition = m_DeploymentRatio * new Vector3(area.x / 2 + width, 0, 0);
        m_OwnerFight.m_FightBorders[0].transform.localScale = new Vector3(width, m_DeploymentRatio * (area.y + width * 2), 1);

        m_OwnerFight.m_FightBorders[1].transform.localPosition = m_DeploymentRatio * new Vector3(-area.x / 2 - width, 0, 0);
        m_OwnerFight.m_FightBorders[1].transform.localScale = new Vector3(width, m_DeploymentRatio * (area.y + width * 2), 1);

        m_OwnerFight.m_FightBorders[2].transform.localPosition = m_DeploymentRatio * new Vector3(0, area.y / 2 + width);
        m_OwnerFight.m_FightBorders[2].transform.localScale = new Vector3(m_DeploymentRatio * (area.x + width * 2), width, 1);

        m_OwnerFight.m_FightBorders[3].transform.localPosition = m_DeploymentRatio * new Vector3(0, -area.y / 2 - width);
        m_OwnerFight.m_FightBorders[3].transform.localScale = new Vector3(m_DeploymentRatio * (area.x + width * 2), width, 1);

    }

}
#region check
public class SpawnEnemyAvatar_FightStep : FightStep
{
    List<Enemy> m_EnemiesSpawned;
    public SpawnEnemyAvatar_FightStep(Fight _ownerFight) : base(_ownerFight)
    {
        m_EnemiesSpawned = new List<Enemy>();
    }

    protected override void OnStartStep()
    {
        FightInfo fightSettings = m_OwnerFight.m_FightSettings;
        // Enemies line up along the top border, at y = Area.y / 2 + border width.
        Vector3 initialSpawnPosition = new Vector3(0, m_OwnerFight.Area.y / 2 + m_OwnerFight.m_FightSettings.m_BorderWidth);
        float borderSpacing = 0;

        // Several enemies are spread evenly from -Area.x / 2 to Area.x / 2, and a single enemy
        // stays centred at x 0. Example: three templates with Area.x 4 give a spacing of 2 and
        // slots at -2, 0 and 2.
        if (fightSettings.m_EnemyTemplates.Count > 1)
        {
            borderSpacing = m_OwnerFight.Area.x / (fightSettings.m_EnemyTemplates.Count - 1);
            initialSpawnPosition.x = -m_OwnerFight.Area.x / 2;
        }

        for (int i = 0; i < fightSettings.m_EnemyTemplates.Count; i++)
        {
            Enemy enemy = GameObject.Instantiate(fightSettings.m_EnemyTemplates[i], m_OwnerFight.m_Manager.m_FightEnvObject.transform);
            enemy.m_Fight = m_OwnerFight;
            enemy.StartFightEntry(initialSpawnPosition);
            initialSpawnPosition.x += borderSpacing;
            m_OwnerFight.AddEnemy(enemy);
        }
    }

    protected override void OnUpdateStep(float _deltaTime)
    {
        bool isAllOver = true;
        int enemyCount = m_OwnerFight.GetEnemiesCount();
        for (int i = 0; i < enemyCount; i++)
        {
            Enemy enemy = m_OwnerFight.GetEnemy(i);
            // The step ends once no enemy is still entering the fight.
            if (enemy.m_IsEnteringTheFight)
            {
                enemy.FightEntranceUpdate(_deltaTime);
                isAllOver = false;
            }
        }
        if (isAllOver)
            IsOver = true;
    }

}

public class SpawnPlayerFightAvatar_FightStep : FightStep
{

    float m_DeploymentRatio = 0.1f;
    Vector3 InitialScale;
    public SpawnPlayerFightAvatar_FightStep(Fight _ownerFight) : base(_ownerFight)
    {
    }

    protected override void OnStartStep()
    {
        Debug.Log("Player Spawn Launch ");
        m_DeploymentRatio = 0.1f;
        FightInfo fightSettings = m_OwnerFight.m_FightSettings;
        FightManager fightManager = m_OwnerFight.m_Manager;
        PlayerFightAvatar player = GameObject.Instantiate(fightSettings.m_PlayerTemplate, fightManager.m_FightEnvObject.transform);
        m_OwnerFight.m_Player = player;
        // The prefab's scale is kept so that the avatar can grow from zero back to it.
        InitialScale = player.transform.localScale;

        player.transform.localPosition = Vector3.zero;
        player.transform.localScale = Vector3.zero;
        fightManager.SetPlayerAvatar(player);
    }

    protected override void OnUpdateStep(float _deltaTime)
    {
        // Uses the same growth of 4 per second from 0.1 as the arena, so the avatar reaches full
        // scale in about 0.225 s.
        m_DeploymentRatio += _deltaTime * 4;
        if (m_DeploymentRatio >= 1)
        {
            m_DeploymentRatio = 1;
            IsOver = true;
        }
        m_OwnerFight.m_Player.transform.localScale = InitialScale * m_DeploymentRatio;
    }

}
#endregion
