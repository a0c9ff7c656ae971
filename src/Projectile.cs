/*
 * Moves a projectile fired by an enemy and damages the player avatar it touches. Nothing happens
 * until both InitCurrentFight and InitCurrentOwner have been called. GetShot then sets the
 * direction and starts movement, and subclasses hook in through OnUpdatePreMove and OnShoot.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    [SerializeField]
    protected float m_MoveSpeed = 2.5f;
    [SerializeField]
    protected int m_Damage = 5;
    protected Vector3 m_ShootDirection;
    protected bool m_Go = false;
    protected bool m_IsInFightArea;

    protected Fight m_CurrentFight;
    protected Enemy m_EnemyOwner;

    // Update is called once per frame
    void Update()
    {
        if (m_CurrentFight != null && m_EnemyOwner != null)
        {
            OnUpdatePreMove(Time.deltaTime);

            if (m_Go)
                OnUpdateMove(Time.deltaTime);

        }
    }
    public virtual void OnUpdatePreMove(float _deltaTime)
    {

    }
    public virtual void OnUpdateMove(float _deltaTime)
    {
        transform.position += m_ShootDirection * _deltaTime * m_MoveSpeed;
        // Inside means strictly within ±Area.x and ±Area.y of the world origin; for example, area
        // (4, 2) accepts |x| < 4 and |y| < 2.
        m_IsInFightArea = transform.position.x < m_CurrentFight.Area.x
            && transform.position.x > -m_CurrentFight.Area.x
            && transform.position.y < m_CurrentFight.Area.y
            && transform.position.y > -m_CurrentFight.Area.y;
    }

    public void GetDestroyed()
    {
        // Only unregisters from the owner, so the owner's EndTurn no longer destroys this object.
        m_EnemyOwner.RemoveProjectile(this);
    }

    public void InitCurrentOwner(Enemy _owner)
    {
        m_EnemyOwner = _owner;
    }
    public void InitCurrentFight(Fight _fight)
    {
        m_CurrentFight = _fight;
    }

    public void GetShot(Vector3 _direction)
    {
        m_Go = true;
        m_ShootDirection = _direction;
        OnShoot();
    }

    protected virtual void OnShoot()
    {
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        PlayerFightAvatar avatar= other.GetComponent<PlayerFightAvatar>();
        if (avatar != null)
        {
            Debug.Log("OUCH");
            // The avatar's invulnerability may reject the hit.
            avatar.TakeDamage(m_Damage);
        }
    }

}
