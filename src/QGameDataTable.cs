/*
 * Parses one CSV text into a dictionary of row objects keyed by each line's integer first cell.
 * Load splits the text into lines and reads the first line as the column header. It then passes
 * each data line, split into cells, to QGameDataMgr.CreateTable, whose row classes read cells back
 * by column name through the GetDataBy methods. Those readers report a bad cell with
 * NotConvertTableData, which skips that row, and an absent column with NotExistColumn, which stops
 * the load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Maps each row key to the object CreateTable returned for that line. A value may be null when
/// CreateTable has no case for the type.
/// </summary>
public class DataTableType : Dictionary<int, object>
{

};

public class QGameDataTable
{
	#region 예외
	public class NotConvertTableData : System.Exception 
	{
		public string columnname;
		public string typename;
		public string value;
		
		public NotConvertTableData(string columnname, string typename, string value)
		{
			this.columnname = columnname;
			this.typename = typename;
			this.value = value;
		}
	};
	
	public class NotExistColumn : System.Exception
	{
		public string columnname;
		public NotExistColumn(string columnname)
		{
			this.columnname = columnname;
		}
	};
	#endregion
	
	ArrayList m_columnList = null;
	public DataTableType m_containerData = new DataTableType(); 
	
	public QGameDataTable(GAME_DATA_TYPE eType, string csvFile)
	{
		// The result of Load is discarded, so after a failed parse the table keeps whatever rows
		// were added before the failure.
		Load(eType, csvFile);
	}
	
	public bool Load(GAME_DATA_TYPE eType, string csvFile)
	{
		if(null==csvFile){
			return false;
		}
		
        // Splits on '\n' only. A trailing '\r' stays on each line, but the cell pattern never puts
        // it into a value.
        string[] fs = csvFile.Split("\n"[0]);
		
		if(false == ReadColumn(ref fs) ){
		    return false;
		}

		try
		{
			for (int i = 1; i < fs.Length; i++)
			{
				ArrayList arrayList = SplitCsvLine(fs[i]);
				// An empty line yields no cells, and a line holding only '\r' yields a single
				// empty cell; both are skipped.
				if (0 < arrayList.Count && !(arrayList.Count == 1 && ((string)arrayList[0]).Length == 0))
				{
					// A non-numeric first cell throws here, and the outer catch then stops loading
					// the rest of the table and reports the load as failed.
					int nRow = System.Convert.ToInt32(arrayList[0]);
					// For a duplicate key, the first row is kept and the later one only logs a
					// warning.
					if (!m_containerData.ContainsKey(nRow))
					{
						try
						{
							m_containerData.Add(nRow, QGameDataMgr.CreateTable(eType, this, arrayList));
						}
						catch (NotConvertTableData e)
						{
							Debug.LogError(string.Format("Can't convert [{2}] to {3} at line {1} in {0}.{4}", eType, i, e.value, e.typename, e.columnname));
						}
						catch (NotExistColumn ex)
						{
							Debug.LogError(string.Format("Doesn't exist column [{1}] in :{0}", eType, ex.columnname));
							// An absent column ends the whole load, not just this row.
							return false;
						}
						catch (System.Exception e)
						{
							Debug.LogError(string.Format("Error on CreateTable(<{0}>) at line {1}: {2}", eType, i, e));
						}
					}
					else
					{
						Debug.LogWarning(string.Format("already hash key index({1}) {0}", eType.ToString(), nRow));
					}
				}
			}
		}
		catch (System.Exception e)
	  	{
			Debug.LogError(string.Format("Error on loading {0}: {1}", eType, e));
			return false;
		}
		
		return true;
	}
	
	private static ArrayList SplitCsvLine(string line)
	{
		// For example, `1,"a,b",,x` gives "1", "a,b", "" and "x". A doubled quote inside a quoted
		// cell is kept as two characters.
		Regex r = new Regex(@"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)", 
             RegexOptions.ExplicitCapture);
	    MatchCollection mc = r.Matches(line);
        ArrayList al = new ArrayList();
	    foreach (Match m in mc)
		{
            // With ExplicitCapture the only captured group is x, so it is group 1.
            al.Add(m.Groups[1].Value);
        }
		return al;
    }
	private void RemoveCodeTag()
	{
		// Drops every character before the first letter of the first header cell; for example,
		// "#ID" becomes "ID", which FindColumn can then match.
		string str = (string)m_columnList[0];
		char[] array = str.ToCharArray();
		
		int i = 0;
		for(i=0; i<array.Length; ++i){
			if(char.IsLetter(array[i])){
				break;
			}
		}
		
		// If the cell contains no letter, i equals its length and the whole name is removed.
		m_columnList[0] = str.Remove(0, i);
	}
	
	private bool ReadColumn(ref string[] rowData)
	{
		if(rowData.Length <= 0){
			return false;
		}
		
		m_columnList = SplitCsvLine(rowData[0]);
		if(m_columnList.Count <= 0 ){
		    return false;
		}
		
		RemoveCodeTag();
		return true;
	}
	
	public int FindColumn(string columnName)
	{
		// Exact, case-sensitive match against the header cells; returns -1 when the name is
		// absent.
		return m_columnList.IndexOf(columnName);
	}


	public object FindData(int key)
	{
		if(m_containerData.ContainsKey(key)==false){
			return null;
		}
		
		return m_containerData[key];
	}
	
	public int GetCount()
	{
		return m_containerData.Count; 
	}
	
	public object GetHashTable()
	{
        // Returns the same dictionary as m_containerData, not a copy.
        return m_containerData;
	}
	
	
	/// <summary>
	/// Unlike the float and string readers, an absent column throws NotExistColumn here, which
	/// stops Load. A row shorter than the header gives 0.
	/// </summary>
	public int GetDataByInt(ArrayList arrayData, string nameColumn)
	{
		int nIndex = FindColumn(nameColumn);
		if(nIndex == -1){
			System.Exception e = new NotExistColumn(nameColumn);
			throw e;
		}
		
		if( arrayData.Count <= nIndex )
		{
			return 0;
		}
		
		int data = 0;
		try{
			// An empty cell throws FormatException and becomes NotConvertTableData. An
			// out-of-range number throws OverflowException, which Load's general catch logs before
			// skipping the row.
			data = System.Convert.ToInt32((string)arrayData[nIndex]);
		}catch(System.FormatException){
			System.Exception e = new NotConvertTableData(nameColumn, "int", arrayData[nIndex].ToString());
			throw e;
		}
		return data;
	}
	
	/// <summary>
	/// Missing columns and short rows yield 0. Parsing uses the invariant culture's number format.
	/// </summary>
	public float GetDataByFloat(ArrayList arrayData, string nameColumn)
	{
		int nIndex = FindColumn(nameColumn);
		if(nIndex == -1){
			return 0.0f;
		}
		
		if( arrayData.Count <= nIndex ){
			return 0.0f;
		}
		
		float data = 0;
		try{
			data = (float)System.Convert.ToDouble((string)arrayData[nIndex], System.Globalization.CultureInfo.InvariantCulture);
		}catch(System.FormatException){
			System.Exception e = new NotConvertTableData(nameColumn, "float", arrayData[nIndex].ToString());
			throw e;
		}
		return data;
	}
	
	public string GetDataByString(ArrayList arrayData, string nameColumn)
	{
		// An absent column or a short row gives string.Empty rather than an exception.
		int nIndex = FindColumn(nameColumn);
		if(nIndex == -1){
			return string.Empty;
		}
		
		if( arrayData.Count <= nIndex )
		{
			return string.Empty;
		}
		
		string data = string.Empty;
		try{
			data = (string)arrayData[nIndex];
		}catch(System.FormatException){
			System.Exception e = new NotConvertTableData(nameColumn, "string", arrayData[nIndex].ToString());
			throw e;
		}
		return data;
	}
}
