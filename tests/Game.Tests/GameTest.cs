using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests play one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene and plays typed lines through its own Program.Play.
/// </summary>
public abstract class GameTest
{
	protected const string k_FirstLine = "A wild Pooyo appeared and wants to FIGHT !!";

	protected readonly Scene m_Scene = Scene.Build();

	protected static Fight CurrentFight => FightManager.GetCurrentFight();
	protected static FightMenu CurrentMenu => ControllerManager.GetMenuController().GetControlledMenu();

	protected void Play(params string[] _lines)
	{
		foreach (string line in _lines)
		{
			Program.Play(m_Scene, line);
		}
	}

	/// <summary>
	/// Plays one frame at a time until the condition holds, at most _frames of them.
	/// </summary>
	protected bool PlayUntil(Func<bool> _condition, int _frames)
	{
		for (int i = 0; i < _frames && !_condition(); i++)
		{
			Play("-");
		}
		return _condition();
	}

	/// <summary>
	/// Walks into the encounter on the right and reads the intro through.
	/// </summary>
	protected void OpenFightMenu()
	{
		Play("D 120", "- 150", "Space", "Space", "Space", "Space", "- 3");
	}

	/// <summary>
	/// From the Fight Menu: Attack, the first enemy, and Space after the cursor ran for _frames.
	/// </summary>
	protected void AttackFirstEnemy(int _frames)
	{
		Play("Space", "Space", "- " + _frames, "Space");
	}

	/// <summary>
	/// The labels of the menu's options, the red ones in brackets.
	/// </summary>
	protected static string[] Labels(FightMenu _menu)
	{
		FieldInfo options = typeof(FightMenu).GetField("m_OptionsObjects", BindingFlags.Instance | BindingFlags.NonPublic);
		return ((List<FightOptionHolder>)options.GetValue(_menu)).Select(_option => _option.GetComponent<Text>())
			.Select(_text => _text.color.Equals(Color.red) ? "[" + _text.text + "]" : _text.text).ToArray();
	}

	protected static void SetField(object _target, string _field, object _value)
	{
		_target.GetType().BaseType.GetField(_field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_target, _value);
	}

	protected IEnumerable<T> Under<T>(GameObject _parent) where T : Component
	{
		return Enumerable.Range(0, _parent.transform.childCount).Select(_index => _parent.transform.GetChild(_index).GetComponent<T>())
			.Where(_component => _component != null);
	}
}
