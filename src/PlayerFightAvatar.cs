/*
 * Represents the player inside the fight arena. During enemy turns it moves through its
 * Rigidbody2D from stored input. When a projectile hits it, it loses HP and then stays
 * invulnerable and blinks for a while.
 */
using UnityEngine;

public class PlayerFightAvatar : MonoBehaviour
{
    [SerializeField]
    int m_MaxHP = 100;
    [SerializeField]
    float m_MoveSpeed = 0.5f;

    [SerializeField]
    float m_InviFramesDuration = 2;

    int m_CurrentHP;
    [SerializeField] 
    SpriteRenderer m_Renderer;
    float m_InviFrameTimer;
    float m_BlinkTimer;
    Rigidbody2D m_Rigidbody;
    public Fight m_CurrentFight;

    float m_RightMove;
    float m_UpMove;

    Vector3 m_OtherMove;

    public int MaxHP => m_MaxHP;
    public int HP => m_CurrentHP;
    private void Awake()
    {
        m_Rigidbody = GetComponent<Rigidbody2D>();
    }

    // Start is called before the first frame update
    void Start()
    {
        m_CurrentHP = m_MaxHP;
    }

    // Update is called once per frame
    void Update()
    {
        // During invulnerability the renderer toggles every 0.1 s and is forced visible when the
        // timer ends.
        if (m_InviFrameTimer > 0)
        {
            m_InviFrameTimer -= Time.deltaTime;
            m_BlinkTimer -= Time.deltaTime;
            if (m_Renderer != null)
            {
                if (m_BlinkTimer <= 0)
                {
                    m_BlinkTimer = 0.1f;
                    m_Renderer.enabled = !m_Renderer.enabled;
                }
                if (m_InviFrameTimer <= 0)
                {
                    m_Renderer.enabled = true;
                }
            }
        }
    }

    public void FightUpdate(float _DeltaTime)
    {
        Vector3 movement = new Vector3(m_RightMove, m_UpMove);
        // Velocity is the normalized input times speed, plus any pushes added since the last call;
        // input (1, 1) at speed 0.5 gives about (0.354, 0.354). Pushes are cleared afterwards, so
        // each one lasts a single call.
        m_Rigidbody.velocity = (movement.normalized * m_MoveSpeed + m_OtherMove);
        m_OtherMove = Vector3.zero;
    }

    public void AddOtherMove(Vector3 _move)
    {
        m_OtherMove += _move;
    }
    void EndTurn()
    {
        m_CurrentFight.PlayerTurnOver();
    }

    public void SetVelocity(Vector3 _vel)
    {
        m_Rigidbody.velocity = _vel;
    }

    public void SetMove(float _right, float _up)
    {
        m_RightMove = _right;
        m_UpMove = _up;
    }
    /// <summary>
    /// Retourne si le player a bien été blessé
    /// </summary>
    /// <param name="_damages"></param>
    /// <returns></returns>
    public bool TakeDamage(int _damages)
    {
        // Hits during invulnerability are ignored and return false; an accepted hit starts a 2 s
        // invulnerability window and applies no lower bound to HP.
        if (m_InviFrameTimer <= 0)
        {
            m_BlinkTimer = 0.1f;
            m_InviFrameTimer = m_InviFramesDuration;
            m_CurrentHP -= _damages;
            return true;
        }
        return false;
    }
}
