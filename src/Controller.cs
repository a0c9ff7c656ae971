/*
 * Base for input handlers: per-frame UpdateControls forwards to the subclass hook only while
 * ApplyControl is set, and Activate or Deactivate flip that flag before running their own hooks.
 */
using UnityEngine;

public class Controller : MonoBehaviour {
	public bool ApplyControl { get; protected set; } = false;

	public void UpdateControls(float _deltaTime)
	{
		if (ApplyControl)
		{
			OnUpdateControls(_deltaTime);
		}
	}

	protected virtual void OnUpdateControls(float _deltaTime) { }

	public void Activate()
	{
		ApplyControl = true;
		OnActivation();
	}
	protected virtual void OnActivation() { }

	public void Deactivate()
	{
		ApplyControl = false;
		OnDeactivation();
	}

	protected virtual void OnDeactivation() { }
}
