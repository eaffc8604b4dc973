/*
 * Static helpers for dumping objects and dictionaries as text, merging dictionaries, rounding,
 * parsing brace-wrapped comma lists, number formatting, scheduled showing, DES string encryption
 * and Info.plist editing. In the scheduling path, CheckTimeInSecondsReached reads an identifier's
 * lastShowTime and showCount from OGShowTimingDb. It passes them, with the current app time, to
 * __ProcessTimingString, which parses the interval list through ConvertStringtoIntArray.
 * SetTimeInSecondsReached hands the current app time to OGShowTimingDb for the same identifier.
 * EncryptString writes hex that DecryptString reads back through StringToByte when the same key
 * and IV are given.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Reflection;
using Object = UnityEngine.Object;
using com.rentelor.OGUtil.Db;

public static class ZenneRoUtil {


    /// <summary>
    /// Serializes with an XmlSerializer built for the static type T, so a derived runtime type it
    /// does not know makes it throw. A null obj returns null, and any exception is logged and also
    /// yields null.
    /// </summary>
    public static string ConvertObjectToXmlString<T>(T obj, String instanceName = null, bool showDebugLog = false)
    {
        try
        {
            if (obj == null)
            {
                return null;
            }

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            StringWriter stringWriter = new StringWriter();
            xmlSerializer.Serialize(stringWriter, obj);
            String xmlString = stringWriter.ToString();

            // Replace forward xml statement
            xmlString = xmlString?.Replace("<?xml version=\"1.0\" encoding=\"utf-16\"?>", string.Empty);

            if (showDebugLog)
            {
                if (instanceName != null)
                {
                    Debug.Log("OGUtil.DumpObjectAsXml :: Printing Content for [ (" + typeof(T) + ") " +
                              instanceName + " ] = \n\n" + xmlString + "\n\n");
                }
                else
                {
                    Debug.Log("OGUtil.DumpObjectAsXml :: Printing Content for [ " + typeof(T) + " ] = \n\n" + xmlString +
                              "\n\n");
                }
            }

            if (stringWriter != null)
            {
                return xmlString;
            }
        }
        catch (Exception ex)
        {
            Debug.Log("Failed to Print Content for [ (" + typeof(T) + "). Probably this can't be serialized to xml. Error=" +
                      ex.Message);
        }

        return null;
    }

// Debug dictionary string
    public static string ConvertDictionaryToString(Dictionary<string, string> dict, bool showDebugLog = false)
    {
        if (dict == null)
        {
            return null;
        }

        string debugString = null;
        try
        {
            foreach (KeyValuePair<string, string> item in dict)
            {
                if (debugString == null)
                {
                    debugString = string.Empty;
                }
                debugString += "[ " + item.Key + " ] = " + item.Value + "\n";
            }

            if (showDebugLog)
            {
                Debug.Log("OGUtil.DebugDictionary :: Contents for dictionary:\n" + debugString + "\n");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e);
        }

        return debugString;
    }

    /// <summary>
    /// Same output as the string overload; each value is turned into text by string concatenation,
    /// so a null value leaves nothing after "= ".
    /// </summary>
    public static string ConvertDictionaryToString(Dictionary<string, object> dict, bool showDebugLog = false)
    {
        if (dict == null)
        {
            return null;
        }

        string debugString = null;
        try
        {
            foreach (KeyValuePair<string, object> item in dict)
            {
                if (debugString == null)
                {
                    debugString = string.Empty;
                }
                debugString += "[ " + item.Key + " ] = " + item.Value + "\n";
            }

            if (showDebugLog)
            {
                Debug.Log("OGUtil.DebugDictionary :: Contents for dictionary:\n" + debugString + "\n");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e);
        }

        return debugString;
    }

// Merge dictionaries
    public static T MergeDictionaries<T, K, V>(this T me, params IDictionary<K, V>[] others)
        where T : IDictionary<K, V>, new()
    {
        T newMap = new T();
        try
        {
            List<IDictionary<K, V>> list = new List<IDictionary<K, V>>();
            list.Add(me as IDictionary<K, V>);
            foreach (IDictionary<K, V> source in list.Concat(others))
            {
                if (source == null)
                {
                    continue;
                }

                foreach (KeyValuePair<K, V> p in source)
                {
                    newMap[p.Key] = p.Value;
                    
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e);
        }

        return newMap;
    }

// Round up
    public static int RoundUpToNearestNumber(float value, int nearestNumber)
    {
        // Round up to nearest value same with number of zero like 10000
        int roundedValue = (Mathf.CeilToInt(value / nearestNumber)) * nearestNumber;

        if (roundedValue > (roundedValue * 100))
        {
            nearestNumber = nearestNumber * 100;
        }
        else if (roundedValue <= 0)
        {
            // A result of zero becomes nearestNumber. For example, 0 with 10 returns 10, and so
            // does -5, since CeilToInt(-0.5) is 0.
            roundedValue = nearestNumber;
        }

        return roundedValue;
    }

    /// <summary>
    /// Returns the first threshold at or above value in array order, so ascending arrays give the
    /// nearest one. Values above every threshold get the last element. For example, with
    /// {100,500,1000}, 320 gives 500 and 2000 gives 1000. The array needs at least one element.
    /// </summary>
    public static int RoundUpToNearestNumber(float value, int[] roundNumbers)
    {

        for (int i = 0; i < roundNumbers.Length; i++)
        {
            if (value <= roundNumbers[i])
            {
                return roundNumbers[i];
            }
        }

        return roundNumbers[roundNumbers.Length - 1];
    }

// Convert a class to dictionary
    public static Dictionary<string, string> ConvertObjectToDictionary(object obj)
    {
        if (obj == null)
        {
            return null;
        }

        Dictionary<string, string> dict = new Dictionary<string, string>();
        Type type = obj.GetType();
        foreach (FieldInfo field in type.GetFields())
        {
            dict.Add(field.Name, String.Format("{0}", field.GetValue(obj)));
        }

        foreach (PropertyInfo prop in type.GetProperties())
        {
            dict.Add(prop.Name, String.Format("{0}", prop.GetValue(obj, null)));
        }

        return dict;
    }

// Convert string to int array
    public static int[] ConvertStringtoIntArray(string value)
    {
        char[] delimiterChars = {','};

        try
        {
            value = value.Replace("{", string.Empty);
            value = value.Replace("}", string.Empty);
            return value.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries).Select(n => Convert.ToInt32(n))
                .ToArray();
        }
        catch (Exception ex)
        {
            Debug.LogError("ConvertStringtoIntArray exception: " + ex.Message);
        }

        return null;
    }

    // Convert string to double array
    public static double[] ConvertStringtoDoubleArray(string value)
    {
        char[] delimiterChars = { ',' };

        try
        {
            value = value.Replace("{", string.Empty);
            value = value.Replace("}", string.Empty);
            return value.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries).Select(n => Convert.ToDouble(n, System.Globalization.CultureInfo.InvariantCulture))
                .ToArray();
        }
        catch (Exception ex)
        {
            Debug.LogError("ConvertStringtoDoubleArray exception: " + ex.Message);
        }

        return null;
    }

    // Convert string to string array
    public static string[] ConvertStringtoStringArray(string value, bool toTrim)
    {
        char[] delimiterChars = { ',' };

        try
        {
            value = value.Replace("{", string.Empty);
            value = value.Replace("}", string.Empty);
            if (toTrim)
            {
                return value.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries).Select(n => Convert.ToString(n).Trim())
                         .ToArray();
            }
            else
            {
                return value.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries).Select(Convert.ToString)
                         .ToArray();
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("ConvertStringtoStringArray exception: " + ex.Message);
        }

        return null;
    }

// Ordinal suffix
    public static string Ordinal(this int number)
    {
        string suffix = number.ToString();
        // The teens are checked on the last two digits before the last digit decides. So 112 gives
        // "112th", while 21 gives "21st" and 103 gives "103rd".
        if (number % 100 == 11
            || number % 100 == 12
            || number % 100 == 13)
        {
            return suffix + "th";
        }

        switch (number % 10)
        {
            case 1:
                suffix += "st";
                break;
            case 2:
                suffix += "nd";
                break;
            case 3:
                suffix += "rd";
                break;
            default:
                suffix += "th";
                break;
        }

        return suffix;
    }

// Int pad zero
    public static string PadZero(this int number, int numOfCharacters)
    {
        // "D" pads with leading zeros to at least that many digits. For example, PadZero(7,3)
        // gives "007", and longer numbers are not cut.
        return number.ToString("D" + numOfCharacters);
    }

    public static string PadZero(this int number, string stringFormat)
    {
        // stringFormat is placed as the format part of a composite item, so "000" turns 7 into
        // "007".
        return string.Format("{0:" + stringFormat + "}", number);
    }

    /// <summary>
    /// Decides whether an item may be shown again. showCount picks the waiting interval from the
    /// list and clamps to the last entry. The item shows once appTime reaches lastShowTime plus
    /// that interval. A negative entry repeats the previous interval. The identifier is only
    /// logged. A null, empty or unparsable list returns false.
    /// </summary>
    public static bool __ProcessTimingString(string showTimingString, string identifier, int appTime, int lastShowTime = 0,
        int showCount = 0, bool showLog = false)
    {
        bool toshow = true;
        if (showLog)
        {
            Debug.Log("__ProcessTimingString showTimingString " + showTimingString);
            Debug.Log("__ProcessTimingString identifier " + identifier);
            Debug.Log("__ProcessTimingString appTime " + appTime);
            Debug.Log("__ProcessTimingString lastShowTime " + lastShowTime);
            Debug.Log("__ProcessTimingString showCount " + showCount);
        }

        if (showTimingString != null)
        {
            int[] showTimingsArray = ConvertStringtoIntArray(showTimingString);
            int tempLastShowTiming = lastShowTime;

            if (showTimingsArray != null && showTimingsArray.Count() > 0)
            {
                // Once showCount runs past the list, the last entry is the one consulted.
                bool isCrossedMaxRange = showCount >= showTimingsArray.Count() ? true : false;
                int arrIndex = isCrossedMaxRange ? showTimingsArray.Count() - 1 : showCount;
                int nextShowTimingVal = showTimingsArray[arrIndex];

                if (nextShowTimingVal >= 0)
                {
                    if (!isCrossedMaxRange)
                    {
                        tempLastShowTiming = tempLastShowTiming + nextShowTimingVal;
                    }
                    else
                    {
                        // A non-negative last entry allows no further shows after the list is used
                        // up. Setting appTime to -1 makes the final comparison fail for any
                        // lastShowTime of zero or more.
                        toshow = false;
                        appTime = -1;
                    }
                }
                else if (nextShowTimingVal < -1 && (showCount - arrIndex) >= Math.Abs(nextShowTimingVal))
                {
                    toshow = false;
                    appTime = -1;
                }
                else if (arrIndex > 0)
                {
                    tempLastShowTiming = tempLastShowTiming + showTimingsArray[arrIndex - 1];
                }
                else
                {
                    // A negative first entry sets the target to appTime itself, so the check
                    // passes at once.
                    tempLastShowTiming = appTime;
                }

                if (appTime >= tempLastShowTiming)
                {
                    toshow = true;
                }
                else
                {
                    toshow = false;
                }
            }
            else
            {
                toshow = false;
            }
        }
        else
        {
            toshow = false;
            Debug.LogError("[OGUtil] ShowTimingInSeconds showTimingString == null");
        }

        return toshow;
    }

    public static bool CheckTimeInSecondsReached(string showTimingString, string identifier, bool showLog = false)
    {
        // Uses the stored lastShowTime and showCount for the identifier, and
        // OG.Stats.AppTimeInSeconds as the current time.
        ShowTimingData showTiminigData = OGShowTimingDb.GetData(identifier);
        return __ProcessTimingString(showTimingString, identifier, OG.Stats.AppTimeInSeconds,
            showTiminigData.lastShowTime, showTiminigData.showCount, showLog);
    }

    public static void SetTimeInSecondsReached(string identifier)
    {
        // Passes the current app time to OGShowTimingDb under this identifier; this is the record
        // CheckTimeInSecondsReached reads back.
        OGShowTimingDb.SaveData(identifier, OG.Stats.AppTimeInSeconds);
    }

    // CRYPTO

    // Converts string to byte array
    private static byte[] StringToByte(string str)
    {
        // Turns each pair of hex characters into one byte, so "0AFF" gives {0x0A, 0xFF}. An odd
        // trailing character is ignored because the length is halved, and a non-hex pair throws
        // FormatException.
        byte[] bmessage = new byte[str.Length / 2];
        int counter = 0;
        for (int i = 0; i < str.Length / 2; i++)
        {
            string subStr = str[counter].ToString() + str[counter + 1].ToString();
            bmessage[i] = byte.Parse(subStr, System.Globalization.NumberStyles.HexNumber);
            counter += 2;
        }
        return bmessage;
    }

    // Encryped the string using byte array encryption key
    public static string EncryptString(this string originalString, byte[] key, byte[] iv)
    {
        //Description about class DESCryptoServiceProvider http://msdn.microsoft.com/en-us/library/system.security.cryptography.descryptoserviceprovider.aspx
        DESCryptoServiceProvider des = new DESCryptoServiceProvider
        {
            Key = key,
            IV = iv
        };

        // DES takes an 8-byte key and IV and uses the provider defaults, CBC mode with PKCS7
        // padding. Output is always a whole number of 8-byte blocks, so "hi" pads to 8 bytes and
        // 16 hex characters.
        byte[] inputByteArray = Encoding.UTF8.GetBytes(originalString); //Converting string to byte array
        ICryptoTransform ct = des.CreateEncryptor();
        byte[] outputBytes = ct.TransformFinalBlock(inputByteArray, 0, inputByteArray.Length);
        // BitConverter writes "0A-FF" style text; removing the dashes gives the plain uppercase
        // hex that StringToByte parses.
        return BitConverter.ToString(outputBytes).Replace("-", string.Empty); //returns encrypted string in hexadecimal formate
    }

    // Decrpted the string using the byte array encryption key
    public static string DecryptString(this string hexString, byte[] key, byte[] iv)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider
        {
            Key = key,
            IV = iv
        };

        byte[] inputByteArray = StringToByte(hexString);
        ICryptoTransform ct = des.CreateDecryptor();
        // Key and IV must match those used by EncryptString. A mismatch usually surfaces as a
        // CryptographicException on the padding, which propagates to the caller.
        byte[] outputBytes = ct.TransformFinalBlock(inputByteArray, 0, inputByteArray.Length);
        return Encoding.UTF8.GetString(outputBytes);
    }

    public static bool IsShowDecryptErrorAlert = false;

    /// <summary>
    /// Content holding any of these markers counts as plain text, and everything else counts as
    /// encrypted. EncryptString output is only hex digits, so it can never contain them. A null
    /// content throws.
    /// </summary>
    public static bool IsStringEncrypted(string content) {
        if(content.Contains("<?xml") ||
            content.Contains("XMLSchema") ||
            content.Contains("RemoteConfig")) {
            return false;
        }
        return true;
    }

    /// <summary>    
    /// Update the ITSAppUsesNonExemptEncryption value from the Info.plist.    
    /// </summary>    
    /// <param name="path">Path to the Xcode project folder</param>    
    /// <param name="setValue">Whether ITSAppUsesNonExemptEncryption</param>    
    public static void SetITSAppUsesNonExemptEncryption(string path, bool setValue = false)
    {
        try
        {
            string infoPlistPath = Path.Combine(path, "Info.plist");

            if (!File.Exists(infoPlistPath))
            {
                Debug.Log("Unable to find Info.plist");
                return;
            }

            XmlDocument infoPlist = new XmlDocument();
            // With no resolver, Load does not try to fetch the external DTD named in the plist
            // DOCTYPE.
            infoPlist.XmlResolver = null;

            infoPlist.Load(infoPlistPath);

            XmlNode palistDict = infoPlist.SelectSingleNode("plist/dict");
            if (palistDict == null)
            {
                Debug.Log("Info.plist is not valid");
                return;
            }

            bool exists = false;
            // A plist dict stores each key element followed by its value element. Stopping one
            // short of the end guarantees Item(i + 1) exists.
            for (int i = 0; i < palistDict.ChildNodes.Count - 1; i++)
            {
                XmlNode childKey = palistDict.ChildNodes.Item(i);
                if (childKey.Name.ToLower().Equals("key") && childKey.InnerText == "ITSAppUsesNonExemptEncryption")
                {
                    XmlNode childValue = palistDict.ChildNodes.Item(i + 1);
                    // The new empty true or false element goes in first at the old value's
                    // position, and then the old value is removed, so the key-value order is kept.
                    palistDict.InsertBefore(infoPlist.CreateElement(setValue ? "true" : "false"), childValue);
                    palistDict.RemoveChild(childValue);

                    exists = true;

                    break;
                }
            }

            if (!exists)
            {
                XmlElement elementKey = infoPlist.CreateElement("key");
                elementKey.InnerText = "ITSAppUsesNonExemptEncryption";
                XmlElement elementValue = infoPlist.CreateElement(setValue ? "true" : "false");

                // When the key is absent, the key and its value are appended at the end of the
                // dict.
                palistDict.AppendChild(elementKey);
                palistDict.AppendChild(elementValue);
            }
            infoPlist.Save(infoPlistPath);

            Debug.Log("Update Info.plist: SetITSAppUsesNonExemptEncryption " + setValue);

        }
        catch (System.Exception e)
        {
            // Any failure while loading, editing or saving is logged here and not rethrown to the
            // caller.
            Debug.Log("Unable to update Info.plist: " + e);
        }
    }
}
