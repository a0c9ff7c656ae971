/*
 * Short-lived text that drifts upward 20 units per second from its spawn point and destroys its
 * object once its life duration, counted from Start, runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour {

	public Text m_Text;

	[SerializeField]
	private float m_LifeDuration;
	private float m_Timer;

	private void Awake()
	{
		m_Text = GetComponent<Text>();
	}

	// Use this for initialization
	void Start ()
	{
		m_Timer = m_LifeDuration;
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_Timer -= Time.deltaTime;

		RectTransform rect = m_Text.rectTransform;
		rect.position = rect.position + Vector3.up * Time.deltaTime * 20;

		if (m_Timer <= 0)
		{
			Destroy(gameObject);
		}
	}
}
