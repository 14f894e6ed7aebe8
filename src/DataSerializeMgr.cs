/*
 * A static wrapper over PlayerPrefs. Each setter writes the value and flushes it with
 * PlayerPrefs.Save straight away. Each getter returns the caller's default when the key is absent.
 * Bools are stored as the ints 0 and 1.
 */
using UnityEngine;
using System;

public class DataSerializeMgr   
{
    public static void Save()
    {
        // Writes all pending PlayerPrefs changes to storage. Every setter below calls it, so each
        // set costs a flush.
        PlayerPrefs.Save();

    }

    public static void DeleteKey( string strKey )
    {
        PlayerPrefs.DeleteKey(strKey);

    }

    public static Boolean HasKey( string strKey )
    {
        return PlayerPrefs.HasKey(strKey);


    }

    public static void SetString ( string strKey,  string data )
    {

        PlayerPrefs.SetString(strKey,data);
        Save();
    }

    public static string GetString( string strKey , string defaultValue = "")
    {

        // An absent key returns defaultValue without reading.
        if (PlayerPrefs.HasKey(strKey))
        {
            return  PlayerPrefs.GetString(strKey,defaultValue);
        }
         
        return defaultValue;

    }

    public static void SetInt(string strKey, int data)
    {

        PlayerPrefs.SetInt(strKey, data);
        Save();
    }

    public static int  GetInt(string strKey,int defaultValue = 0)
    {

        if (PlayerPrefs.HasKey(strKey))
        {
            return PlayerPrefs.GetInt(strKey, defaultValue);
        }

        return defaultValue;

    }

    public static void SetFloat(string strKey, float data)
    {

        PlayerPrefs.SetFloat(strKey, data);
        Save();
    }

    public static float GetFloat(string strKey,float defaultValue = 0f)
    {
        if (PlayerPrefs.HasKey(strKey))
        {
            return PlayerPrefs.GetFloat(strKey, defaultValue);
        }

        return defaultValue;

    }

    public static void SetBool(string strKey, bool data)
    {
        // Convert.ToInt32 stores true as 1 and false as 0.
        PlayerPrefs.SetInt(strKey, Convert.ToInt32(data));
        Save();
    }

    public static bool GetBool(string strKey, bool defaultValue = false)
    {
        if (PlayerPrefs.HasKey(strKey))
        {
            // Any nonzero stored int reads back as true, so a key written as 5 through SetInt is
            // true here.
            return Convert.ToBoolean(PlayerPrefs.GetInt(strKey, Convert.ToInt32(defaultValue)));
        }
        return defaultValue;
    }



}
