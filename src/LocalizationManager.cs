/*
 * Builds its singleton on first access, reading the zh text asset as a YAML map of strings. If the
 * asset is missing, the empty map is kept, so every key comes back unchanged.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using YamlDotNet.Serialization;

/// <summary>
/// Texts from the language file Resources/Localization/zh; a key without an entry is its own text.
/// </summary>
public class LocalizationManager
{
    private static LocalizationManager instance;
    public static LocalizationManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LocalizationManager();
                Object data = Resources.Load("Localization/zh");
                if (data)
                {
                    instance.dic = new Deserializer().Deserialize<Dictionary<string, string>>(new StringReader(data.ToString()));
                }
            }
            return instance;
        }
    }

    private Dictionary<string, string> dic = new Dictionary<string, string>();

    public string GetLocalizedValue(string key)
    {
        string value;
        // The null check must come first, because Dictionary.TryGetValue throws on a null key; a
        // null key therefore returns null.
        if (key != null && dic.TryGetValue(key, out value))
        {
            return value;
        }
        return key;
    }
}
