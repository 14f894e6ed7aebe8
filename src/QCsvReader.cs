/*
 * Loads a CSV text asset into a table keyed by the integer in each row's first field. The first
 * line gives the column names. Each later line is split by a regex into an ArrayList of strings,
 * which becomes a value in m_data. Find returns one row. GetDataBy* turn a column name into an
 * index and convert that field, returning 0 or empty when the column is unknown or the row is too
 * short. QDataByteArray is a serializable byte-array holder with a non-empty check.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;

/// <summary>
/// CSV読み込みハンドラ
/// </summary>
public class QCsvReader
{
    /// <summary>
    /// Raw lines of the last loaded file.
    /// </summary>
    private string[] m_textData;
    /// <summary>
    /// Header names, whose positions line up with field positions in each row.
    /// </summary>
    private ArrayList m_column;
    /// <summary>
    /// Maps an Int32 key to its row ArrayList. Calling Load twice on one reader adds to the same
    /// table.
    /// </summary>
    public Hashtable m_data = new Hashtable();

    /// <summary>
    /// csvファイルを読み込み
    /// </summary>
    public bool Load( TextAsset csvFile )
    {
        if( null == csvFile )
        {
            return false;
        }
        // Splitting on '\n' alone leaves '\r' at the end of CRLF lines. The regex treats '\r' as a
        // field boundary.
        m_textData = csvFile.text.Split( '\n' );

        /// カラム情報の取得
        if( ReadColumn( ref m_textData ) == false )
        {
            return false;
        }

        /// データのセット
        for( int cntRow = 1 ; cntRow < m_textData.Length ; cntRow++ )
        {
            // A line ending in '\r' yields one extra empty field at the end. A lone '\r' becomes a
            // single empty field and is skipped.
            ArrayList array = SplitCsvLine( m_textData[ cntRow ] );
            // Blank lines, including a lone '\r', are skipped.
            if( array.Count <= 0 || ( array.Count == 1 && ( ( string )array[ 0 ] ).Length == 0 ) )
            {
                continue;
            }
            try
            {
                // A non-numeric first field throws FormatException, and a repeated key throws from
                // Hashtable.Add. Either is logged with the file name and rethrown, so Load throws
                // rather than returning false, and rows added so far remain.
                Int32 key = Convert.ToInt32( ( string )array[ 0 ] );
                m_data.Add( key, array );
            }
            catch( Exception e )
            {
                Debug.LogError(csvFile.name);
                throw e;
            }
        }

        return true;
    }

    /// <summary>
    /// 検索
    /// </summary>
    public ArrayList Find( int key )
    {
        // The Hashtable indexer returns null for an unknown key.
        return ( ArrayList )m_data[ key ];
    }

    /// <summary>
    /// カラム名からインデックスを検索
    /// </summary>
    public int FindColumn( string columnName )
    {
        // Returns -1 when the name is not a column.
        return m_column.IndexOf( columnName );
    }

    /// <summary>
    /// レコード数取得.
    /// </summary>
    /// <returns>レコード数.</returns>
    public int GetCount()
    {
        if( null == m_data )
        {
            return 0;
        }
        return m_data.Count;
    }

    /// <summary>
    /// カラム情報の読み込み
    /// </summary>
    private bool ReadColumn( ref string[] rowData )
    {
        // An empty line array has no header, so loading fails.
        if( rowData.Length <= 0 )
        {
            return false;
        }

        /// カラム名格納
        m_column = SplitCsvLine( rowData[ 0 ] );

        if( m_column.Count <= 0 )
        {
            return false;
        }

        /// 先頭行は区切り文字、識別ラベル、キー名がくっついている（ex.>>abc[key]）
        /// の形しか見ないで、キー名だけ取得する
        string idLabel = ( string )m_column[ 0 ];
        // The scan stops at the first letter. For ">>id", idx becomes 2 and the column is named
        // "id". A name with no letters becomes an empty string.
        char[] charArray = idLabel.ToCharArray();
        int idx = 0;
        for( idx = 0 ; idx < charArray.Length ; idx++ )
        {
            if( char.IsLetter( charArray[ idx ] ) == true )
            {
                break;
            }
        }
        m_column[ 0 ] = idLabel.Remove( 0, idx );

        return true;
    }

    /// <summary>
    /// csv読み込み用Split
    /// </summary>
    static ArrayList SplitCsvLine( string line )
    {
        // Each match is one field: an empty field (a lookahead at a comma or line break), a quoted
        // field whose doubled quotes are left as they are, or an unquoted run. An optional
        // trailing comma is consumed. For example, 1,"a,b",,c gives "1", "a,b", "" and "c".
        Regex regex = new Regex(
            "(((?<x>(?=[,\\r\\n]+))|\"(?<x>([^\"]|\"\")+)\"|(?<x>[^,\\r\\n]+)),?)",
            RegexOptions.ExplicitCapture
        );

        MatchCollection mc = regex.Matches( line );
        ArrayList l = new ArrayList();
        foreach( Match m in mc )
        {
            // With ExplicitCapture, only the named group x is captured, and it is numbered 1.
            l.Add( m.Groups[ 1 ].Value );
        }
        return l;
    }

    /// <summary>
    /// 指定カラムのデータを取得. 
    /// </summary>
    /// <param name="arrayData">ArrayData.</param>
    /// <param name="nameColumn">Name column.</param>
    public int GetDataByInt( ArrayList arrayData, string nameColumn )
    {
        int column = FindColumn( nameColumn );
        if( -1 == column )
        {
            return 0;
        }
        if( arrayData.Count <= column )
        {
            return 0;
        }
        // Convert.ToInt32 throws FormatException on a non-numeric field, including an empty one.
        return Convert.ToInt32( ( ( string )arrayData[ column ] ) );
    }

    /// <summary>
    /// 指定カラムのデータを取得. 
    /// </summary>
    /// <param name="arrayData">ArrayData.</param>
    /// <param name="nameColumn">Name column.</param>
    public float GetDataByFloat( ArrayList arrayData, string nameColumn )
    {
        int column = FindColumn( nameColumn );
        if( -1 == column )
        {
            return 0F;
        }
        if( arrayData.Count <= column )
        {
            return 0F;
        }
        // The invariant culture makes "1.5" parse the same whatever the device locale.
        return ( float )Convert.ToDouble( ( ( string )arrayData[ column ] ), CultureInfo.InvariantCulture );
    }

    /// <summary>
    /// 指定カラムのデータを取得. 
    /// </summary>
    /// <param name="arrayData">ArrayData.</param>
    /// <param name="nameColumn">Name column.</param>
    public string GetDataByString( ArrayList arrayData, string nameColumn )
    {
        int column = FindColumn( nameColumn );
        if( -1 == column )
        {
            return string.Empty;
        }
        if( arrayData.Count <= column )
        {
            return string.Empty;
        }
        // The raw field is returned; quoted fields have their outer quotes removed by the regex.
        return ( ( string )arrayData[ column ] );
    }
};




[Serializable]
public class QDataByteArray
{
    /// <summary>
    /// A public field, so it is serialized by Unity and can also be replaced directly.
    /// </summary>
    public byte[] m_data;

    /// <summary>
    /// データを設定
    /// </summary>
    public void SetData( byte[] data ) { m_data = data;  }
    /// <summary>
    /// データを取得
    /// </summary>
    public byte[] GetData() { return m_data; }

    /// <summary>
    /// データが有効か.
    /// </summary>
    public bool IsSafe()
    {
        // IsSafe is false for a null array or a zero-length array.
        if( null == m_data )
        {
            return false;
        }
        if( 0 == m_data.Length )
        {
            return false;
        }

        return true;
    }
}
