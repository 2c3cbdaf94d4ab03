/*
 * Translates text keys with the strings of Resources/Localization/<system language>.txt
 * (key=value per line), falling back to English. A missing key is returned as it is.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Localizatron
{
	private Dictionary<string, string> m_Strings = new Dictionary<string, string> ();

	public Localizatron ()
	{
		string dir = Path.Combine (AppContext.BaseDirectory, "Resources", "Localization");
		string file = Path.Combine (dir, Application.systemLanguage + ".txt");
		if (!File.Exists (file)) {
			file = Path.Combine (dir, "English.txt");
		}
		foreach (string line in File.ReadAllLines (file)) {
			int i = line.IndexOf ('=');
			if (i > 0) {
				m_Strings [line.Substring (0, i)] = line.Substring (i + 1);
			}
		}
	}

	public string Translate (string key)
	{
		string text;
		return m_Strings.TryGetValue (key, out text) ? text : key;
	}

	// Replaces "{name}" in the translated text with value.
	public string Translate (string key, string name, string value)
	{
		return Translate (key).Replace ("{" + name + "}", value);
	}
}
