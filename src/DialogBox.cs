/*
 * Shows a list of lines one at a time with a typewriter effect: Update appends one character of
 * the current line every 0.05 seconds and copies the built text to the UI Text. InitReplics loads
 * a fresh copy of the lines and resets the counters. SkipReplics, driven by player input, either
 * completes the line being typed or moves to the next one, hiding the box and setting IsOver after
 * the last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DialogBox : MonoBehaviour {

	[SerializeField]
	private Text m_UITEXT;

	private List<string> m_Replics;
	private int m_CurrentReplic;
	private int m_CurrentReplicChar;

	public bool IsOver { get; private set; } = true;
	private float m_CharDisplayRate = 0.05f;
	private float m_CharDisplayerTimer;
	private string m_DisplayedText = "";

	private void Awake()
	{
		m_Replics = new List<string>();
	}

	private void Update()
	{
		// Once past the last line, Update returns early, so even the UI text is no longer
		// refreshed.
		if (m_CurrentReplic >= m_Replics.Count)
		{
			return;
		}
		else
		{
			string currentReplicString = m_Replics[m_CurrentReplic];
			if (m_CurrentReplicChar < currentReplicString.Length)
			{
				m_CharDisplayerTimer -= Time.deltaTime;
				if (m_CharDisplayerTimer <= 0)
				{
					m_CharDisplayerTimer = m_CharDisplayRate;
					m_DisplayedText = m_DisplayedText + currentReplicString[m_CurrentReplicChar].ToString();
					m_CurrentReplicChar++;
				}
			}
		}

		if (m_UITEXT != null)
		{
			m_UITEXT.text = m_DisplayedText;
		}
	}

	public void InitReplics(List<string> _replics)
	{
		IsOver = false;
		m_CurrentReplic = 0;
		m_CurrentReplicChar = 0;
		m_Replics.Clear();
		for (int i = 0; i < _replics.Count; i++)
		{
			m_Replics.Add(_replics[i]);
		}
	}

	public void SkipReplics()
	{
		string currentReplicString = m_Replics[m_CurrentReplic];
		// While a character is still to be typed, a press completes the line.
		if (m_CurrentReplicChar < currentReplicString.Length)
		{
			m_CurrentReplicChar = currentReplicString.Length;
			m_DisplayedText = currentReplicString;
		}
		else
		{
			m_CurrentReplicChar = 0;
			m_CurrentReplic++;
			m_DisplayedText = "";
			if (m_CurrentReplic >= m_Replics.Count)
			{
				gameObject.SetActive(false);
				IsOver = true;
			}
		}
	}
}
