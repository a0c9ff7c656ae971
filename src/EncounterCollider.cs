using UnityEngine;

public class EncounterCollider : MonoBehaviour

{
    [SerializeField]
    FightInfo m_FightInfo;
    FightManager m_FightManager;
    // Start is called before the first frame update
    void Start()
    {
        m_FightManager = GameObject.FindObjectOfType<FightManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Player player = collision.GetComponent<Player>();
        if (player != null)
        {
            // Entering the trigger starts the fight and then destroys this collider, so each
            // encounter can launch only one fight.
            m_FightManager.LaunchFight(m_FightInfo);
            Destroy(gameObject);
        }
    }
}
