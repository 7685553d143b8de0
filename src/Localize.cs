/*
 * A single Localize component loads one language's key-value text from Resources and answers
 * lookups by key. In Awake the first instance survives scene loads, chooses the language saved in
 * PlayerPrefs or falls back to a default, and loads it; every later instance destroys its own
 * GameObject. ChangeLanguage saves the choice and rebuilds the lookup table from the lines of
 * "Languages/<name>", splitting each line at its first comma. SaveDefaultLanguage writes the
 * fields of Messages as name,value lines to a CSV in persistentDataPath and then reloads the
 * current language.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using UnityEngine;

public class Localize : MonoBehaviour
{
    /// <summary>
    /// Set only by the first instance in Init; callers such as UILocalization check it for null
    /// before use.
    /// </summary>
    public static Localize Instance;

    /// <summary>
    /// Filled once by InitAvailableLanguages and matched against the name of
    /// Application.systemLanguage to pick a default.
    /// </summary>
    List<string> availableLanguages = new List<string>();

    /// <summary>
    /// ToString of a member gives the name used as the PlayerPrefs value, for the system-language
    /// match, and as the resource file name.
    /// </summary>
    public enum Languages
    {
        English,
        Chinese,
        Portuguese,
        Indonesian,
        Korean,
            Italian,
            Dutch,
            German,
            Urdu,
            Japanese,
            Spanish,
            Swedish,
            Russian,
            Hebrew,
            Turkish,
            Vietnamese,
            Arabic,
        Romanian,
        Polish,
        Greek,
        French
    }

    const string LANGUAGE_KEY = "LOCALIZE_KEY";

    /// <summary>
    /// Receives one name/value row per Messages field on each SaveDefaultLanguage call.
    /// </summary>
    List<string[]> keyValuePair = new List<string[]>();

    /// <summary>
    /// Maps a key to its text in the current language; ChangeLanguage rebuilds it on every call.
    /// </summary>
    Dictionary<string, string> currentLanguageKeyPair = new Dictionary<string, string>();

    /// <summary>
    /// Static, so it keeps its value across instances; it stays English until Init reads the saved
    /// choice.
    /// </summary>
    public static string currentLanguage = Languages.English.ToString();

    bool isSaved;

    void Awake()
    {
        Init();
    }

    /// <summary>
    /// Only the first instance loads a language, so only one lookup table stays live across scenes.
    /// </summary>
    void Init()
    {
        if (Instance == null)
        {
            InitAvailableLanguages();
            DontDestroyOnLoad(gameObject);

            Instance = this;

            if (!isSaved)
            {
                isSaved = true;
                // An empty stored value means nothing has been saved yet. For example, with no
                // saved key, a Spanish system loads "Spanish" and a system in an unlisted language
                // loads "English".
                currentLanguage = PlayerPrefs.GetString(LANGUAGE_KEY) == string.Empty ? GetAvailableLanguage() : PlayerPrefs.GetString(LANGUAGE_KEY);
                ChangeLanguage(currentLanguage);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    string GetAvailableLanguage()
    {
        return availableLanguages.Contains(Application.systemLanguage.ToString()) ? Application.systemLanguage.ToString() : Languages.English.ToString();
    }

    void InitAvailableLanguages()
    {
        availableLanguages.Add(Languages.English.ToString());
        availableLanguages.Add(Languages.Chinese.ToString());
        availableLanguages.Add(Languages.Portuguese.ToString());
        availableLanguages.Add(Languages.Indonesian.ToString());
        availableLanguages.Add(Languages.Korean.ToString());
        availableLanguages.Add(Languages.Italian.ToString());
        availableLanguages.Add(Languages.Dutch.ToString());
        availableLanguages.Add(Languages.German.ToString());
        availableLanguages.Add(Languages.Urdu.ToString());
        availableLanguages.Add(Languages.Japanese.ToString());
        availableLanguages.Add(Languages.Spanish.ToString());
        availableLanguages.Add(Languages.Swedish.ToString());
        availableLanguages.Add(Languages.Russian.ToString());
        availableLanguages.Add(Languages.Hebrew.ToString());
        availableLanguages.Add(Languages.Turkish.ToString());
        availableLanguages.Add(Languages.Vietnamese.ToString());
        availableLanguages.Add(Languages.Arabic.ToString());
        availableLanguages.Add(Languages.Romanian.ToString());
        availableLanguages.Add(Languages.Polish.ToString());
        availableLanguages.Add(Languages.Greek.ToString());
        availableLanguages.Add(Languages.French.ToString());
    }

    void SaveDefaultLanguage()
    {
        // Reads each public field of Messages by reflection; GetValue(null) reads it without an
        // instance.
        for (int i = 0; i < typeof(Messages).GetFields().Length; i++)
        {
            var temp = typeof(Messages).GetFields()[i];
            string[] temp2 = new string[2];
            temp2[0] = temp.Name;
            temp2[1] = temp.GetValue(null).ToString();
            keyValuePair.Add(temp2);
        }

        string[][] newKeyValuePair = new string[keyValuePair.Count][];

        for (int i = 0; i < newKeyValuePair.Length; i++)
        {
            newKeyValuePair[i] = keyValuePair[i];
        }
        
        int length = newKeyValuePair.GetLength(0);
        string delimiter = ",";

        StringBuilder saveLanguage = new StringBuilder();

        for (int i = 0; i < length; i++)
        {
            // Writes each row as "name,value". A value that contains a comma still reads back
            // whole: "Title,Play, now" loads as key Title with value "Play, now".
            saveLanguage.AppendLine(string.Join(delimiter, newKeyValuePair[i]));
        }

        // For English this gives persistentDataPath/English.csv; File.CreateText replaces any
        // existing file.
        string path = GetPath();
        StreamWriter outStream = File.CreateText(path);
        outStream.WriteLine(saveLanguage);
        outStream.Close();

        // The reload reads the Resources asset, not the file just written.
        ChangeLanguage(currentLanguage);
    }

    public void ChangeLanguage(string languageKey)
    {
        // Clearing the table first means keys missing from the new language find nothing, instead
        // of keeping the previous language's text.
        currentLanguageKeyPair.Clear();

        currentLanguage = languageKey;

        // The choice is saved before the text is loaded, so it persists even if the load then
        // throws.
        PlayerPrefs.SetString(LANGUAGE_KEY, currentLanguage);

        // Splits on CRLF or LF line ends, whatever the platform's, and drops empty lines.
        string[] newText = new string[GetAllText().Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).Length];

        for (int i = 0; i < newText.Length; i++)
        {
            newText[i] = GetAllText().Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)[i];
        }

        

        for (int i = 0; i < newText.Length; i++)
        {
            var t = newText[i];
            // A count of 2 splits only at the first comma.
            var temp = t.Split(new char[] { ',' }, 2);
            try
            {
                // A line with no comma has no temp[1] and is skipped by the catch. A repeated key
                // takes its last value.
                currentLanguageKeyPair[temp[0]] = temp[1];
            }
            catch (IndexOutOfRangeException e)
            {
                Console.Write(e);
            }
        }
    }

    /// <summary>
    /// Logs the key, then throws KeyNotFoundException if the key is absent, unlike GetTextValue.
    /// </summary>
    public string GetTextWithVariableKey(string key)
    {
        Debug.Log(key);
        return currentLanguageKeyPair[key];
    }

    public string GetTextValue(string key)
    {
        // A missing key gives an empty string, so a label with no entry shows blank.
        return currentLanguageKeyPair.ContainsKey(key) ? currentLanguageKeyPair[key] : string.Empty;
    }

    public static string GetVariablesName(string variable)
    {
        return variable;
    }

    /// <summary>
    /// Returns the member name from a lambda, for example () =&gt; someField gives "someField". A
    /// body that is not a member access makes the cast throw InvalidCastException.
    /// </summary>
    public static string GetMemberName<T>(Expression<Func<T>> memberExpression)
    {
        MemberExpression expressionBody = (MemberExpression)memberExpression.Body;
        return expressionBody.Member.Name;
    }

    string GetAllText()
    {
        // For example, German loads "Languages/German". If no such TextAsset exists, the null
        // result makes .text throw.
        return ((TextAsset)Resources.Load("Languages/" + currentLanguage)).text;
    }

    string GetPath()
    {
        return Path.Combine(Application.persistentDataPath, currentLanguage + ".csv");
    }
}
