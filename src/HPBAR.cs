using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies the avatar's HP into the slider every frame; until an avatar is set it does nothing.
/// </summary>
public class HPBAR : MonoBehaviour {

	private PlayerFightAvatar m_Playeravatar;
	[SerializeField]
	private Slider m_HPBAR;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_HPBAR != null && m_Playeravatar != null)
		{
			// Setting value before maxValue means that if HP rises past the old max, the slider
			// clamps it for one frame.
			m_HPBAR.value = m_Playeravatar.HP;
			m_HPBAR.maxValue = m_Playeravatar.MaxHP;

		}

	}

	public void SetPlayerAvatar(PlayerFightAvatar _player)
	{
		m_Playeravatar = _player;
	}
}
