namespace Snowflake.SnowConvert.EtlToDbt.Models.Enums;

/// <summary>
/// String constants for <c>BulkInsertTask.DataFileType</c>, which is stored as a string in
/// the .dtsx (e.g. <c>&lt;DataFileType&gt;DTSBulkInsert_DataFileType_Char&lt;/DataFileType&gt;</c>).
/// These constants pin those string forms in one place so no call site inlines them.
/// </summary>
public static class SsisBulkInsertTaskDataFileType
{
    /// <summary>
    /// These must match the DataFileType element text exactly as it is stored in the .dtsx.
    /// </summary>
    public const string Char = "DTSBulkInsert_DataFileType_Char";
    public const string Native = "DTSBulkInsert_DataFileType_Native";
    public const string WideChar = "DTSBulkInsert_DataFileType_WideChar";
    public const string WideNative = "DTSBulkInsert_DataFileType_WideNative";
}
