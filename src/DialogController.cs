/*
 * While active, a Space press advances the assigned dialog box, completing the current line or
 * moving on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DialogController : Controller {

	public DialogBox m_ControlledDialog;

	// Use this for initialization
	void Start ()
	{
		
	}

	protected override void OnUpdateControls(float _deltaTime)
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			m_ControlledDialog.SkipReplics();
		}
	}
}
