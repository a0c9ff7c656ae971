/*
 * Moves the exploration character: SetMove stores the input, and each frame Update animates, flips
 * and moves it.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    [SerializeField]
    float m_MoveSpeed = 1.2f;

    [SerializeField]
    Animator m_Animator;
    float m_RightMove;
    float m_UpMove;

    private void Awake()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        m_Animator.SetBool("IsMoving", m_RightMove != 0 || m_UpMove != 0 );

        // Facing follows the sign of the horizontal input and forces the x scale to 1 or -1; zero
        // input keeps the last facing.
        if (m_RightMove > 0)
            transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
        if (m_RightMove < 0)
            transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);

        // Normalized so that diagonal input is not faster.
        Vector3 movement = new Vector3(m_RightMove, m_UpMove);
        transform.position += movement.normalized * m_MoveSpeed * Time.deltaTime;
    }

    public void SetMove(float _right, float _up)
    {
        m_RightMove = _right;
        m_UpMove = _up;
    }
}
