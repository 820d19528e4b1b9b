/*
 * Keeps every saved value as a string in memory. The Set methods change only that dictionary, and
 * nothing reaches the disk until Save writes the whole dictionary as encrypted JSON. Init has to
 * run first, because it sets the key and IV that Save uses and replaces the dictionary with the
 * loaded one. Numbers are written in the invariant culture, so a file written under one locale
 * reads back under another.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The game's save: named values in one file under persistentDataPath, encrypted with AES under a
/// key and IV derived from the strings given to Init. Init loads the file, Save writes it.
/// </summary>
public static class EncryptionManager
{
    private static Dictionary<string, string> values = new Dictionary<string, string>();
    private static byte[] key;
    private static byte[] iv;

    public static string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, "save.dat"); }
    }

    public static void Init(string keyStr, string ivStr)
    {
        // SHA-256 yields 32 bytes, an AES-256 key, and MD5 yields 16 bytes, the AES block size
        // that the IV needs.
        key = SHA256.HashData(Encoding.UTF8.GetBytes(keyStr));
        iv = MD5.HashData(Encoding.UTF8.GetBytes(ivStr));
        // The dictionary is cleared first, so a missing or unreadable file leaves an empty save
        // instead of earlier values.
        values = new Dictionary<string, string>();
        if (File.Exists(SavePath))
        {
            try
            {
                using (var aes = Aes.Create())
                {
                    byte[] file = File.ReadAllBytes(SavePath);
                    byte[] data = aes.CreateDecryptor(key, iv).TransformFinalBlock(file, 0, file.Length);
                    values = JsonSerializer.Deserialize<Dictionary<string, string>>(data);
                }
            }
            catch (CryptographicException)
            {
                // Data that will not decrypt under these strings is logged, and the save stays
                // empty.
                Debug.LogWarning("GALLATEC:存档无法读取 " + SavePath);
            }
        }
    }

    public static void Save()
    {
        using (var aes = Aes.Create())
        {
            byte[] data = JsonSerializer.SerializeToUtf8Bytes(values);
            File.WriteAllBytes(SavePath, aes.CreateEncryptor(key, iv).TransformFinalBlock(data, 0, data.Length));
        }
    }

    public static void SetString(string name, string value)
    {
        values[name] = value;
    }

    public static string GetString(string name, string defaultValue = "")
    {
        string value;
        return values.TryGetValue(name, out value) ? value : defaultValue;
    }

    public static void SetDouble(string name, double value)
    {
        // The round-trip "R" format means GetDouble gets back exactly the double that was stored.
        values[name] = value.ToString("R", CultureInfo.InvariantCulture);
    }

    public static double GetDouble(string name, double defaultValue = 0)
    {
        double value;
        return values.ContainsKey(name) && double.TryParse(values[name], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static void SetInt(string name, int value)
    {
        values[name] = value.ToString(CultureInfo.InvariantCulture);
    }

    public static int GetInt(string name, int defaultValue = 0)
    {
        // Reads the value through GetDouble and truncates it: a stored "7" gives 7, a stored "2.9"
        // gives 2, and a missing key gives defaultValue.
        return (int)GetDouble(name, defaultValue);
    }
}
