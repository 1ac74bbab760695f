/*
 * Provides UI strings in English or Russian from a fixed dictionary built once in the constructor
 * of the static instance. GetString works out the language on every call from the device system
 * language, then returns the key's text in that language.
 */
using UnityEngine;

public enum stringFormatLang
{
    English,
    Russian
}

public class Localization  {

    /// <summary>
    /// Holds one key's text in both languages.
    /// </summary>
    public class StrFormat
    {
        public string EngBody;
        public string RuBody;
    }


    public static Localization inst = new Localization();

    public System.Collections.Generic.Dictionary<string, StrFormat> LocalizationDict;

    public Localization() {

        var dict = new System.Collections.Generic.Dictionary<string, StrFormat>();

        dict.Add("ShowAdDesc", new StrFormat { EngBody = "Open new element for viewing ads?", RuBody = "Открыть новый элемент после просмотра рекламы?" });
        dict.Add("do", new StrFormat { EngBody = "Yes", RuBody = "Да" });
        dict.Add("ErrAds", new StrFormat { EngBody = "Failed to load the video. Check internet connection", RuBody = "Ошибка при загрузке видео. Проверьте интернет соединение" });
        dict.Add("PrivPolice", new StrFormat { EngBody = "Privacy Policy", RuBody = "Политика Конфеденциальности" });
        dict.Add("share", new StrFormat { EngBody = "A powerful laser beam on the phone!", RuBody = "Мощный лазерный луч на телефоне!" });
        dict.Add("appName", new StrFormat { EngBody = "In app Super Powerful Laser Sim", RuBody = "В приложении Супер Мощный Лазер Сим" });
        dict.Add("shake", new StrFormat { EngBody = "Shake!!!", RuBody = "Потряси!!!" });
        LocalizationDict = dict;
    }

    public stringFormatLang GetLanguage()
    {
        var systemlanguage = Application.systemLanguage;
        // Logs the detected language on every lookup, because GetString calls this each time.
        Debug.Log(systemlanguage);
        switch (systemlanguage)
        {            
            // Ukrainian falls through to the Russian text, and every other language gets English.
            case SystemLanguage.Russian:
            case SystemLanguage.Ukrainian:
                return stringFormatLang.Russian;
            default:
                return stringFormatLang.English;
        }

        
    }

    public string GetString(string key)
    {
        // Returned unchanged for any key not in the dictionary, so a missing key shows this text
        // instead of throwing.
        string result = "parse error";
        
        if (LocalizationDict.ContainsKey(key))
        {
            if (GetLanguage() == stringFormatLang.English)
            {
                result = LocalizationDict[key].EngBody;
            }
            else
            {
                result = LocalizationDict[key].RuBody;
            }
        }

        return result;
    }
}
