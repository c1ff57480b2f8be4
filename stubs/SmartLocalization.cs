// Stand-in for the SmartLocalization package, which no registry serves: a small working
// replacement. Each language's table is the game's file Languages/<code>.txt beside the program,
// one "Key=Text" a line; English is loaded until another language is asked for.
using System;
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization {

	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class LocalizedObject {
		public string TextValue { get; private set; }
		public LocalizedObject(string text) { TextValue = text; }
	}

	public class LanguageManager {
		static LanguageManager instance;

		public static LanguageManager Instance {
			get {
				if (instance == null) {
					instance = new LanguageManager();
					instance.Load("en");
				}
				return instance;
			}
		}

		public event ChangeLanguageEventHandler OnChangeLanguage;

		public Dictionary<string, LocalizedObject> LanguageDatabase { get; private set; }


		void Load(string languageCode) {
			Dictionary<string, LocalizedObject> table = new Dictionary<string, LocalizedObject>();
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Languages", languageCode + ".txt"))) {
				int cut = line.IndexOf('=');
				if (cut > 0) table[line.Substring(0, cut).Trim()] = new LocalizedObject(line.Substring(cut + 1).Trim());
			}
			LanguageDatabase = table;
		}

		public void ChangeLanguage(string languageCode) {
			Load(languageCode);
			if (OnChangeLanguage != null) OnChangeLanguage(this);
		}

		public string GetTextValue(string key) {
			LocalizedObject text;
			return LanguageDatabase.TryGetValue(key, out text) ? text.TextValue : null;
		}
	}
}
