/*
 * UI entry for one menu choice: it forwards selection to its option asset and shows highlight
 * state by colouring its Text red or white.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightOptionHolder : MonoBehaviour {

	[SerializeField]
	private FightOption m_Option;
	[SerializeField]
	private Text m_Text;

	public RectTransform rectTransform { get; private set; }
	// Use this for initialization

	void Awake ()
	{
		rectTransform = GetComponent<RectTransform>();

		// Falls back to a Text on the same object when none was assigned; the colour setters skip
		// a missing Text.
		if (m_Text == null)
		{
			m_Text = GetComponent<Text>();
		}
	}

	public void ActivateOption(FightManager _fightManager)
	{
		m_Option.Activate(_fightManager);
	}

	public void SetText(string _text)
	{
		m_Text.text = _text;
	}

	public void ResetColor()
	{
		if (m_Text != null)
		{
			m_Text.color = Color.white;
		}
	}

	public void SetColorSelected()
	{
		if (m_Text != null)
		{
			m_Text.color = Color.red;
		}
	}
}
