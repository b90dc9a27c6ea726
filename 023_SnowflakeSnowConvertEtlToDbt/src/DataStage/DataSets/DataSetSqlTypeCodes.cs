namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;

/// <summary>
/// Written from its caller (no file of the first commit holds it): the DataStage 'SqlType' codes
/// DsxDataSetTypeRenderer switches on, as strings, the values 188's type maps write (ODBC codes);
/// the Ibm* codes are the 91/92/93 temporal codes DsxPxFilterStageConfigurator reads, Boolean the
/// CLI boolean code.
/// </summary>
public static class DataSetSqlTypeCodes
{
    public const string Char = "1";
    public const string Numeric = "2";
    public const string Decimal = "3";
    public const string Integer = "4";
    public const string SmallInt = "5";
    public const string Float = "6";
    public const string Real = "7";
    public const string Double = "8";
    public const string Date = "9";
    public const string Time = "10";
    public const string Timestamp = "11";
    public const string Varchar = "12";
    public const string Boolean = "16";
    public const string IbmDate = "91";
    public const string IbmTime = "92";
    public const string IbmTimestamp = "93";
    public const string LongVarchar = "-1";
    public const string Binary = "-2";
    public const string VarBinary = "-3";
    public const string LongVarBinary = "-4";
    public const string BigInt = "-5";
    public const string TinyInt = "-6";
    public const string Bit = "-7";
    public const string WChar = "-8";
    public const string WVarchar = "-9";
    public const string WLongVarchar = "-10";
}
