using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The game's texts, from Resources/Texts.txt (one "key=text" a line): system texts by number and
/// alarms by name.
/// </summary>
public class TextManager : MonoBehaviour {

	public static TextManager instance;

	public enum alarmKind { GOLD_NOT_ENOUGH, DIAMON_NOT_ENOUGH, BUY_GOLD }

	public Text textAlarm;

	private Dictionary<string, string> m_dicText = new Dictionary<string, string> ();

	void Awake () {
		instance = this;
	}

	public void LoadText(){
		m_dicText.Clear ();
		foreach (string line in Resources.Load<TextAsset> ("Texts").text.Split ('\n')) {
			string[] pair = line.TrimEnd ('\r').Split (new char[] { '=' }, 2);
			if (pair.Length == 2)
				m_dicText [pair [0]] = pair [1];
		}
	}

	public string GetSystemText(int n){
		return m_dicText [n.ToString ()];
	}

	public void ShowAlarm(alarmKind kind){
		ShowAlarm (kind, "");
	}

	/// <summary>
	/// value fills the alarm's {0}, such as the gold bought.
	/// </summary>
	public void ShowAlarm(alarmKind kind, string value){
		ShowText (string.Format (m_dicText [kind.ToString ()], value));
	}

	public void ShowUpgradeMaxAlarm(int rocket){
		ShowText (string.Format (m_dicText ["UPGRADE_MAX"], rocket + 1));
	}

	void ShowText(string text){
		textAlarm.text = text;
		textAlarm.gameObject.SetActive (true);
	}
}
