using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: builds the scene, then plays each typed line `KEYS [FRAMES]` and prints
/// what the screen shows.
/// </summary>
public static class Program
{
	const float k_FrameStep = 1 / 60f;
	const BindingFlags k_Private = BindingFlags.Instance | BindingFlags.NonPublic;

	public static void Main()
	{
		Scene scene = Scene.Build();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Console.Write(Play(scene, line));
			}
			catch (Exception _exception) when (_exception is ArgumentException || _exception is FormatException)
			{
				Console.WriteLine("A line is KEYS [FRAMES]: keys Z Q S D Space Escape joined by +, or - for none.");
			}
		}
	}

	/// <summary>
	/// Holds the keys for the frames (1 by default), each going down on the first frame only, then
	/// tells what the screen shows.
	/// </summary>
	public static string Play(Scene _scene, string _line)
	{
		string[] words = _line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return "";
		}
		KeyCode[] keys = words[0] == "-" ? new KeyCode[0] : words[0].Split('+').Select(Enum.Parse<KeyCode>).ToArray();
		int frames = words.Length > 1 ? int.Parse(words[1]) : 1;
		for (int i = 0; i < frames; i++)
		{
			Host.RunFrame(k_FrameStep, keys, i == 0 ? keys : new KeyCode[0]);
		}
		return Describe(_scene);
	}

	static string Describe(Scene _scene)
	{
		StringBuilder screen = new StringBuilder();
		if (_scene.Exploration.activeSelf)
		{
			string facing = _scene.Walker.transform.localScale.x < 0 ? "left" : "right";
			screen.AppendLine($"walker {_scene.Walker.transform.position} facing {facing}");
			foreach (Transform child in Children(_scene.Exploration).Where(_child => _child.GetComponent<EncounterCollider>() != null))
			{
				screen.AppendLine($"encounter at {child.position}");
			}
			return screen.ToString();
		}

		if (_scene.HPBar.gameObject.activeSelf)
		{
			screen.AppendLine($"HP bar {_scene.HPBar.value} / {_scene.HPBar.maxValue}");
		}
		Fight fight = FightManager.GetCurrentFight();
		if (fight == null)
		{
			return screen.ToString();
		}
		IEnumerable<string> borders = fight.m_FightBorders.Select(_border => $"{_border.transform.position} {_border.transform.localScale.x:0.00} x {_border.transform.localScale.y:0.00}");
		screen.AppendLine("borders " + string.Join("  ", borders));
		Transform avatar = fight.m_Player?.transform;
		if (avatar != null && avatar.gameObject.activeSelf)
		{
			screen.AppendLine($"avatar {avatar.position} scale {avatar.localScale.x:0.00}{Blinking(avatar)}");
		}
		for (int i = 0; i < fight.GetEnemiesCount(); i++)
		{
			Enemy enemy = fight.GetEnemy(i);
			string entering = enemy.m_IsEnteringTheFight ? " (entering)" : "";
			screen.AppendLine($"enemy {enemy.DisplayName} {enemy.HP} / {enemy.MaxHP} at {enemy.transform.position}{entering}{Blinking(enemy.transform)}");
		}
		List<string> shots = new List<string>();
		foreach (Transform child in Children(_scene.FightEnv))
		{
			Projectile projectile = child.GetComponent<Projectile>();
			if (projectile != null)
			{
				shots.Add((projectile is PoyoStar ? "star " : "projectile ") + child.position);
			}
		}
		if (shots.Count > 0)
		{
			screen.AppendLine(string.Join("  ", shots));
		}
		if (_scene.DialogText.gameObject.activeSelf)
		{
			screen.AppendLine($"dialogue: {_scene.DialogText.text}");
		}

		FightMenu menu = ControllerManager.GetMenuController().GetControlledMenu();
		if (menu != null && menu.gameObject.activeSelf && !(menu is AttackMenu))
		{
			List<FightOptionHolder> options = (List<FightOptionHolder>)typeof(FightMenu).GetField("m_OptionsObjects", k_Private).GetValue(menu);
			IEnumerable<string> labels = options.Select(_option => _option.GetComponent<Text>())
				.Select(_text => _text.color.Equals(Color.red) ? $"[{_text.text}]" : _text.text);
			screen.AppendLine($"{menu.gameObject.name}: {string.Join("  ", labels)}");
		}
		if (_scene.AttackMenu.gameObject.activeSelf)
		{
			RectTransform cursor = (RectTransform)typeof(AttackMenu).GetField("m_SpawnedCursor", k_Private).GetValue(_scene.AttackMenu);
			screen.AppendLine($"attack cursor x {cursor.localPosition.x:0}");
		}
		foreach (Transform child in Children(_scene.Canvas))
		{
			FloatingText floatingText = child.GetComponent<FloatingText>();
			if (floatingText != null)
			{
				screen.AppendLine($"floating \"{floatingText.m_Text.text}\" at {child.position}");
			}
		}
		return screen.ToString();
	}

	static string Blinking(Transform _object)
	{
		return _object.GetComponent<SpriteRenderer>().enabled ? "" : " (blinking)";
	}

	static IEnumerable<Transform> Children(GameObject _parent)
	{
		return Enumerable.Range(0, _parent.transform.childCount).Select(_parent.transform.GetChild);
	}
}
