/*
 * Editor-created asset describing one fight: arena size, enemy and player prefabs, border prefab
 * and border thickness, read by the fight steps.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "FightInfo", menuName = "GPE/Fight")]
public class FightInfo : ScriptableObject
{
    [SerializeField] 
    public Vector2 FightArea;
   
    [SerializeField]
    public List<Enemy> m_EnemyTemplates;
    
    [SerializeField]
    public PlayerFightAvatar m_PlayerTemplate;
    [SerializeField]
    public BoxCollider2D m_AreaBorderTemplate;
    [SerializeField]
    public float m_BorderWidth = 0.05f;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
