using UnityEngine;

/// <summary>
/// Behaviour with no logic of its own; it only gives a component type to attach.
/// </summary>
public class Skill : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
