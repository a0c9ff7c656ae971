/*
 * Applies a delayed hit: DealDamage stores the damage and target and starts a one-second timer,
 * and Update counts it down, then deals the damage once and clears IsLaunched.
 */
using UnityEngine;

public class Attack : MonoBehaviour
{
    Enemy m_Target;
    float m_AttackTimer;
    int m_Damages;
    float m_AttackDuration = 1;

    public bool IsLaunched { get; private set; }

    // Update is called once per frame
    void Update()
    {
        if (!IsLaunched) 
            return;
        m_AttackTimer -= Time.deltaTime;
        if (m_AttackTimer <= 0)
        {
            IsLaunched = false;
            m_Target.TakeDamage(m_Damages);
        }
    }

    internal void DealDamage(int _damages, Enemy _target)
    {
        m_Damages = _damages;
        m_Target = _target;
        m_AttackTimer = m_AttackDuration;
        IsLaunched = true;
    }
}
