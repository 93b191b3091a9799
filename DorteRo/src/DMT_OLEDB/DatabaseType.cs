namespace DorteRo.DMT_OLEDB
{
    /// <summary>
    /// The kinds of source a table is read from. TXTCSV goes through CsvDb, the others through
    /// OLE DB.
    /// </summary>
    public enum DatabaseType
    {
        MSSQL,
        ORACLE,
        EXCEL,
        ACCESS,
        TXTCSV
    }
}
