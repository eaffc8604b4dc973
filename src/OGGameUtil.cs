/*
 * Static helpers that convert colours to and from hex strings and turn integers into English
 * ordinals.
 */
using System;
using UnityEngine;

public static class OGGameUtil
{
    public static string ColorToHex(Color32 color)
    {
        // Alpha is dropped: Color32(255, 128, 0, x) gives "FF8000".
        string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
        return hex;
    }
    
    /// <summary>
    /// Expects six or eight hex digits with no leading '#'. "FF8000" gives (255, 128, 0, 255),
    /// since a missing alpha defaults to ff.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
        byte a = byte.Parse((hex.Length>=8)?hex.Substring(6,2):"ff", System.Globalization.NumberStyles.HexNumber);
        return new Color32(r,g,b,a);
    }

    public static string  Ordinal(int number)
    {
        String ordinal;
        String numberStringValue = number.ToString();
        // 11, 12 and 13 (and 111, 112 and so on) take "th" before the last-digit rule, so 112
        // gives "112th" while 22 gives "22nd". A negative number has a negative remainder and
        // falls to "th".
        if(number % 100 == 11 || number % 100 == 12 || number % 100 == 13)
            ordinal = numberStringValue + "th";
        else
        switch(number % 10)
        {
            case 1:
                ordinal = numberStringValue + "st";
                break;
            case 2:
                ordinal = numberStringValue + "nd";
                break;
            case 3:
                ordinal = numberStringValue + "rd";
                break;
            default:
                ordinal = numberStringValue + "th";
            break;
        }
        return ordinal;
    }
}
