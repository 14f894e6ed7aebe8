/*
 * Encrypts and decrypts strings with DES and returns Base64 text for storage or transfer. The
 * single instance comes from a prefab in Resources and is kept across scene loads; its serialized
 * m_key supplies the key. Text is converted to UTF-16 bytes, written through a CryptoStream into
 * memory, and flushed so padding is added or stripped.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;


public class QSecurityUtil : MonoBehaviour
{
    public string m_key = string.Empty;

    static QSecurityUtil m_instance = null;
    public static QSecurityUtil Get
    {
        get
        {
            // If the prefab is missing, this returns null and tries again on the next access.
            if (null == m_instance)
            {
                GameObject slave = Resources.Load("GameData/QSecurityData") as GameObject;
                if (null != slave)
                {
                    m_instance = slave.GetComponent<QSecurityUtil>();
                    DontDestroyOnLoad(slave);
                }    
            }
            return m_instance;
        }
    }

    public byte[] Encrypt(string data)
    {
        DESCryptoServiceProvider dsp = new DESCryptoServiceProvider();
        // The ASCII bytes of m_key serve as both key and IV; DES needs exactly 8 bytes, so any
        // other length makes setting Key throw.
        dsp.Key = Encoding.ASCII.GetBytes(m_key);
        dsp.IV = Encoding.ASCII.GetBytes(m_key);

        ICryptoTransform encryptor = dsp.CreateEncryptor();
        MemoryStream msEncrypted = new MemoryStream();
        CryptoStream csEncrypted = new CryptoStream(msEncrypted, encryptor, CryptoStreamMode.Write);
        // UTF-16 uses two bytes per character. For example, "AB" becomes 4 bytes, is padded to one
        // 8-byte block, and Base64 turns that block into 12 characters.
        byte[] dataArray = ConvertStringToByteArray(data);
        csEncrypted.Write(dataArray, 0, dataArray.Length);
        // Without FlushFinalBlock, the last padded block would not be written to the stream.
        csEncrypted.FlushFinalBlock();

        return msEncrypted.ToArray();   
    }

    public string EncryptString(string sourceData)
    {
        return ConvertByteArrayToStringB(Encrypt(sourceData));
    }

    public string DescryptString(string cryptString)
    {
        // The input must be valid Base64; otherwise FromBase64String throws FormatException.
        return (Decrypt(ConvertStringToByteArrayB(cryptString)));
    }

    byte[] ConvertStringToByteArray(string s)
    {
        UnicodeEncoding ue = new UnicodeEncoding();
        return ue.GetBytes(s);
    }

    string ConvertByteArrayToString(byte[] b)
    {
        UnicodeEncoding ue = new UnicodeEncoding();
        return ue.GetString(b, 0, b.Length);
    }

    static byte[] ConvertStringToByteArrayB(string s)
    {
        return System.Convert.FromBase64String(s);
    }

    static string ConvertByteArrayToStringB(byte[] b)
    {
        return System.Convert.ToBase64String(b);
    }

    public string Decrypt(byte[] cryptData)
    {
        DESCryptoServiceProvider dsp = new DESCryptoServiceProvider();
        dsp.Key = Encoding.ASCII.GetBytes(m_key);
        dsp.IV = Encoding.ASCII.GetBytes(m_key);

        ICryptoTransform decryptor = dsp.CreateDecryptor();
        MemoryStream msDecrypted = new MemoryStream();
        CryptoStream csDecrypted = new CryptoStream(msDecrypted, decryptor, CryptoStreamMode.Write);
        
        csDecrypted.Write(cryptData, 0, cryptData.Length);
        // A wrong key or altered data usually fails here with a CryptographicException for bad
        // padding.
        csDecrypted.FlushFinalBlock();

        return ConvertByteArrayToString(msDecrypted.ToArray());
    }
}
