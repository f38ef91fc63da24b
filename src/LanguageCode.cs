/*
 * Returns "de" when the system language is German and "en" otherwise, including before Start runs.
 */
using UnityEngine;

public class LanguageCode : MonoBehaviour {
	
	private static string language;

	// Use this for initialization
	void Start () {
		language = Application.systemLanguage.ToString();
	}
	
	public static string getLanguageCode() {
		if (language == "German")
			return "de";
		else
			return "en";
	}
}
