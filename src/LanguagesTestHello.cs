/*
 * At start, loads language "jp", then logs Strings.T lookups of two phrases.
 */
using UnityEngine;
using Gettext.VS;

public class LanguagesTestHello : MonoBehaviour
{
    void Start()
    {
		Strings.LoadLanguage("jp");
		Debug.Log(Strings.T("Hello world"));
		
		Debug.Log(Strings.T("Bye world"));
    }
}
