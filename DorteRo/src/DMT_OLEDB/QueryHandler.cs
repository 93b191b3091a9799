/*
 * Builds SQL query text for one table, choosing the syntax from the stored database type. The
 * constructor stores the table name and type, and each method switches on that type to return a
 * string. Row limits use TOP for most types and a ROWNUM filter for ORACLE. EXCEL and ACCESS wrap
 * the table name in square brackets. An unmatched type returns an empty string, and no query is
 * run here.
 */
using System;
using System.Collections.Generic;

namespace DorteRo.DMT_OLEDB
{
    public class QueryHandler
    {
	/// <summary>
	/// Both fields are public and read on every call, so changing either one after construction
	/// changes every later query.
	/// </summary>
	public string TableName;
	public DatabaseType OLEDBType;

	public QueryHandler(string oledbtable, DatabaseType tabletype)
	{
	    this.TableName = oledbtable;
	    this.OLEDBType = tabletype;
	}

	/// <summary>
	/// x is the row limit. For example, x = 5 on table T gives "SELECT TOP 5 * FROM T" for MSSQL
	/// and "SELECT * FROM T WHERE ROWNUM &lt;=5" for ORACLE.
	/// </summary>
	public string SelectRangeRows(uint x)
	{	    string sqlstatement;
	    switch (OLEDBType)
		       
	    {
		case DatabaseType.MSSQL:
		    sqlstatement = "SELECT TOP " + x + " * FROM " + this.TableName;
		    break;
		case DatabaseType.ORACLE:
		    sqlstatement = "SELECT * FROM " + this.TableName + " WHERE ROWNUM <=" + x;
		    break;
		case DatabaseType.EXCEL:
		    sqlstatement = "SELECT TOP " + x + " * FROM [" + this.TableName + "]";
		  break;
		case DatabaseType.ACCESS:
		    sqlstatement = "SELECT TOP " + x + " * FROM [" + this.TableName + "]";
		    break;
		case DatabaseType.TXTCSV:
		    sqlstatement = "SELECT TOP " + x + " * FROM " + this.TableName;
		    break;
		default:
		    // Callers get an empty string, not an exception, for a type with no case.
		    sqlstatement = "";
		    break;
	    }
	    return sqlstatement;
	}

	public string SelectRowsFromColumns(List<string> _columnnames, uint x)
	{
	    // Joins the names as bracketed, comma-separated items, so ["a","b"] becomes "[a], [b]". An
	    // empty list leaves columns empty, and the query has nothing between SELECT and FROM.
	    string columns = "";
	    int step = 0;
	    foreach (string val in _columnnames)
	    {
		if (step == 0)
		{
		    columns = "[" + val + "]";
		}
		else
		{
		   columns = columns + ", [" + val + "]";
		}
		step++;
	    }
	    switch (OLEDBType)
		       
	    {
		case DatabaseType.MSSQL:
		     return "SELECT TOP " + x + " " + columns + " FROM " + this.TableName; 
		case DatabaseType.ORACLE:
		    // Removes every bracket from the whole list, including any bracket inside a column
		    // name, so "[a], [b]" becomes "a, b".
		    columns = columns.Replace("[", "").Replace("]", "");
		    return "SELECT " + columns + " FROM " + TableName + " WHERE ROWNUM <=" + x;		   
		case DatabaseType.EXCEL:
		    return "SELECT TOP " + x + " " + columns + " FROM [" + this.TableName +"]"; 
		 case DatabaseType.ACCESS:
		    return "SELECT TOP " + x + " " + columns + " FROM [" + this.TableName + "]"; 
		case DatabaseType.TXTCSV:
		    return "SELECT TOP " + x + " " + columns + " FROM " + this.TableName; 
		default:
		    return "";
	    }	    
	}

	public string SelectAllRows()
	{
	    switch (OLEDBType)
	    {
		case DatabaseType.MSSQL:
		    return "SELECT * FROM " + this.TableName;
		case DatabaseType.ORACLE:
		    return "SELECT * FROM " + this.TableName;
		case DatabaseType.EXCEL:
		    return "SELECT * FROM [" + this.TableName + "]";
		case DatabaseType.ACCESS:
		    return "SELECT * FROM [" + this.TableName + "]";
		case DatabaseType.TXTCSV:
		    return "SELECT * FROM " + this.TableName;
		default:
		    return "";
	    }
	}

	/// <summary>
	/// Builds the same column list as SelectRowsFromColumns but adds no row limit.
	/// </summary>
	public string SelectAllRowsFromColumns(List<string> _columnnames)
	{
	    string columns = "";
	    int step = 0;
	    foreach (string val in _columnnames)
	    {
		if (step == 0)
		{
		    columns = "[" + val + "]";
		}
		else
		{
		    columns = columns + ", [" + val + "]";
		}
		step++;
	    }
	    switch (OLEDBType){
		case DatabaseType.MSSQL:
		    return "SELECT " + columns + " FROM " + TableName;
		case DatabaseType.ORACLE:
		    columns = columns.Replace("[", "").Replace("]", "");
		    return "SELECT " + columns + " FROM " + TableName;
		case DatabaseType.EXCEL:
		    return "SELECT " + columns + " FROM [" + this.TableName + "]";
		case DatabaseType.ACCESS:
		    return "SELECT " + columns + " FROM [" + this.TableName + "]";
		case DatabaseType.TXTCSV:
		    return "SELECT " + columns + " FROM " + this.TableName;
		default:
		    return "";
	    }
	}

	

	/// <summary>
	/// Returns the one-row form of SelectRangeRows, with x fixed at 1.
	/// </summary>
	public string DescribeTable()
	{
	    switch (OLEDBType)
	    {
		case DatabaseType.MSSQL:
		    return "SELECT TOP 1 * FROM " + this.TableName;
		case DatabaseType.ORACLE:
		    return "SELECT * FROM " + this.TableName + " WHERE ROWNUM <= 1";
		case DatabaseType.EXCEL:
		    return "SELECT TOP 1 * FROM [" + this.TableName + "]";
		case DatabaseType.ACCESS:
		    return "SELECT TOP 1 * FROM [" + this.TableName +"]";
		case DatabaseType.TXTCSV:
		    return "SELECT TOP 1 * FROM " + this.TableName;
		default:
		    return "";
	    }
	}

	/// <summary>
	/// Each type gets COUNT(*), and only the table-name bracketing differs.
	/// </summary>
	public string GetRowCount()
	{
	    switch (OLEDBType)

	    {
		case DatabaseType.MSSQL:
		    return "SELECT COUNT(*) FROM " + this.TableName;
		case DatabaseType.ORACLE:
		    return "SELECT COUNT(*) FROM " + this.TableName;
		case DatabaseType.EXCEL:
		    return "SELECT COUNT(*) FROM [" + this.TableName + "]";
		case DatabaseType.ACCESS:
		    return "SELECT COUNT(*) FROM [" + this.TableName +"]";
		case DatabaseType.TXTCSV:
		    return "SELECT COUNT(*) FROM " + this.TableName;
		default:
		    return "";
	    }
	}
    }
}
