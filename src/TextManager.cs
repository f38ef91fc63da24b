/*
 * Serves localized strings from one static table. GetLanguageCode picks "de" for a German system
 * and "en" otherwise, while SetLanguageCode sets the code directly; both save it under
 * LanguageCode. LoadLanguage then fills the table from the Resources text asset for that code, and
 * GetText reads from it, so a code must be set and loaded before any lookup.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class TextManager : MonoBehaviour {
    private static TextManager instance = null;
    private static Hashtable textTable;
    private static string langCode;
	
	private TextManager() { }

    /// <summary>
    /// Creates a host GameObject carrying the component on first access and reuses it afterwards.
    /// </summary>
    private static TextManager Instance {
        get {
            if (instance == null) {
                GameObject gmTextManager = new GameObject("Wobby TextManager");
                instance = gmTextManager.AddComponent(typeof(TextManager)) as TextManager;
            }
            return instance;
        }
    }

    public static TextManager GetInstance() {
        return Instance;
    }

    public static void GetLanguageCode() {
        string systemLanguage = Application.systemLanguage.ToString();
        if (systemLanguage == "German") {
            langCode = "de";
        } else {
            langCode = "en";
        }
        PlayerPrefs.SetString ("LanguageCode", langCode);
    }

    public static void SetLanguageCode(string code) {
        langCode = code;
        PlayerPrefs.SetString ("LanguageCode", langCode);
    }

    public static bool LoadLanguage() {
        GetInstance();
        string filepath = "Languages/" + langCode;
        TextAsset langFile = (TextAsset) Resources.Load (filepath, typeof(TextAsset));
        if (langFile == null) {
            Debug.Log(filepath + " file not found.");
            return false;
        }

        if (textTable == null) {
            textTable = new Hashtable(); // HashTable um Aktiva Texte zu Speichern
        }
        textTable.Clear();

        StringReader reader = new StringReader(langFile.text);
        // Lines are read in pairs, key then text, and literal \n sequences become newlines. Pairs
        // with an empty key are skipped, and reading stops as soon as either line is missing.
        // Hashtable.Add throws if a key appears twice.
        while (true) {
            string key = reader.ReadLine();
            string text = reader.ReadLine();
            if (key != null && text != null) { // Verarbeite Zeilenpaar
                string parsedText = text.Replace("\\n", "\n"); // Zeilenumbruch parsen
                if (key != System.String.Empty)
                    textTable.Add(key, parsedText); // In HashTable einfüten

            } else { // Datei ENDE
                break;
            }
        }
        reader.Close();
        return true;
    }

    public static string GetText (string key) {
        string text = (string) textTable[key];
        if (text == null) {
            // A missing key returns an error message, not null, so callers always get a string to
            // display.
            return "Language file ERROR!";
        } else {
            return text;
        }
    }

}
