using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.CreateExternal;

/// <summary>
/// The file types a PolyBase external table is read as, in the form ToSnowContext.ExternalTableFileType holds them:
/// the Snowflake FileType code, or -1 when the table is of no known file type (the context's default).
/// Written from its callers, TSqlPolyBaseExternalTableReplacer and TSqlPolyBaseExternalTableColumnReplacer.
/// </summary>
public static class SfFileFormatType
{
    public const int None = -1;
    public const int Csv = (int)FileType.Csv;
    public const int Parquet = (int)FileType.Parquet;
}
