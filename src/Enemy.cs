/*
 * Drives one enemy in a fight: it slides into its slot with entry animations, runs a timed turn,
 * keeps the projectiles it fired and takes hits. Fight steps call StartFightEntry and then
 * FightEntranceUpdate until m_IsEnteringTheFight clears. After that they call StartTurn and then
 * FightUpdate each frame until the turn timer ends. Subclasses add behaviour through the
 * OnStartTurn, OnFightUpdate and OnEndTurn hooks.
 */
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    [SerializeField]
    private string m_DisplayName = "enemy";

    [SerializeField]
    int m_MaxHP = 100;

    int m_HP;

    float m_TurnDuration = 10;

    float m_FireRate = 0.5f;

    public Fight m_Fight;

    /// <summary>
    /// Projectiles fired this turn, registered through AddProjectile; the list is created in Awake
    /// so registration works before Start.
    /// </summary>
    protected List<Projectile> m_Projectiles;

    float m_TurnTimer;

    float m_FireTimer;

    public bool m_IsEnteringTheFight;
    Vector3 m_FightDefaultPosition;
    bool m_IsFightDefaultPositionReached;

    [SerializeField]
    Animator m_Animator;

    [SerializeField] SpriteRenderer m_Renderer;

    [SerializeField]
    float m_BlinkingDuration = 2;
    float m_FullBlinkingTimer;
    float m_BlinkTimer;

    public int HP => m_HP;
    public int MaxHP => m_MaxHP;
    public string  DisplayName => m_DisplayName;

    protected virtual void Awake()
    {
        m_Projectiles = new List<Projectile>();
    }
    // Start is called before the first frame update
    protected virtual void Start()
    {
        m_HP = m_MaxHP;
    }

    // Update is called once per frame
    void Update()
    {
        // After a hit the renderer toggles every 0.1 s while m_FullBlinkingTimer runs, so the
        // default 2 s gives about 20 toggles. It is then forced visible, so it never ends hidden.
        if (m_FullBlinkingTimer > 0)
        {
            m_FullBlinkingTimer -= Time.deltaTime;
            m_BlinkTimer -= Time.deltaTime;
            if (m_Renderer != null)
            {
                if (m_BlinkTimer <= 0)
                {
                    m_BlinkTimer = 0.1f;
                    m_Renderer.enabled = !m_Renderer.enabled;
                }
                if (m_FullBlinkingTimer <= 0)
                {
                    m_Renderer.enabled = true;
                }
            }
        }
    }

    public void FightUpdate(float _deltaTime)
    {
        OnFightUpdate(_deltaTime);
        // The turn lasts m_TurnDuration (10 s) of fight time, counted with the delta the step
        // passes in rather than Time.deltaTime.
        m_TurnTimer -= _deltaTime;
        if (m_TurnTimer <= 0)
        {
            EndTurn();
        }
    }

    protected virtual void OnFightUpdate(float _deltaTime)
    {
        
    }

    public void TakeDamage(int _damages)
    {
        m_HP -= _damages;
        m_BlinkTimer = 0.1f;
        m_FullBlinkingTimer = m_BlinkingDuration;
        UIManager.SpawnVolatileText(_damages.ToString(), transform.position);
        // At zero HP the object is scheduled for destruction and the fight drops it; removing the
        // last enemy ends the fight through FightManager.FleeFight.
        if (m_HP <= 0)
        {
            Destroy(gameObject);
            m_Fight.RemoveEnemy(this);
            Die();
        }
    }

    void Die()
    {
        
    }

    public void StartTurn()
    {
        m_TurnTimer = m_TurnDuration;
        m_FireTimer = m_FireRate;
        OnStartTurn();
    }

    public virtual void OnStartTurn()
    {

    }

    public void EndTurn()
    {
        for (int i = 0; i < m_Projectiles.Count; i++)
        {
            Destroy(m_Projectiles[i].gameObject);
        }
        m_Projectiles.Clear();

        // Fight.EnemyTurnOver sets m_IsPlayerTurn, which lets the enemy-turn step finish.
        m_Fight.EnemyTurnOver();
        OnEndTurn();
    }

    public virtual void OnEndTurn()
    {

    }


    public void AddProjectile(Projectile _proj)
    {
        m_Projectiles.Add(_proj);
    }

    public void RemoveProjectile(Projectile _proj)
    {
        m_Projectiles.Remove(_proj);
    }

    public void FightEntranceUpdate(float _deltaTime)
    {
        if (!m_IsFightDefaultPositionReached)
        {
            MoveToFightDestination(_deltaTime);
        }
        else
        {
            // After arrival the pop-off animation plays; entry ends once it is 99% through, which
            // clears the flag that the spawn step polls.
            if (GetIsCurrentAnimOver())
            {
                m_IsEnteringTheFight = false;
                PlayAnim("poyo_idle");
            }
        }
    }

    void MoveToFightDestination(float _deltaTime)
    {
        Vector3 direction = m_FightDefaultPosition - transform.position;
        float speed = 5 * _deltaTime;
        // Moves at 5 units per second and snaps onto the destination once the remaining distance
        // fits in this frame's step. Example: starting 2 units away, arrival takes about 0.4 s.
        if (direction.magnitude > speed)
        {
            //La position est plus loin que la distance de parcours pour cette frame
            transform.position += direction.normalized * speed;
        }
        else
        {
            //On arrive a destination donc on fixe la position pour finir
            transform.position = m_FightDefaultPosition;
            m_IsFightDefaultPositionReached = true;

            PlayAnim("poyo_fight entry popoff");
        }
    }

    public void StartFightEntry(Vector3 _destination)
    {
        m_IsEnteringTheFight = true;
        m_FightDefaultPosition = _destination;
        PlayAnim("poyo_fight entry");
        // The enemy starts 2 units to the right of its slot and slides left into it.
        transform.position = _destination + Vector3.right * 2;
    }

    public void PlayFightEntryAnimation()
    {
        
    }

    public void PlayAnim(string _anim)
    {
        m_Animator.Play(_anim);
    }

    public bool GetIsCurrentAnimOver()
    {
        return m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f;
    }
}
