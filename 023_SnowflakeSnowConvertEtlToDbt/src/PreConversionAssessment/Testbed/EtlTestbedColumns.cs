using System;
using System.Linq;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Testbed columns built from the columns an ETL source reads. Written from its callers (no file of
/// the first commit held it).
/// </summary>
public static class EtlTestbedColumns
{
    /// <summary>A nullable read column typed by the source type mapped to Snowflake.</summary>
    public static TestbedColumn FromReadColumn(string name, string? dataType, int? precision, int? scale,
        IEtlMiningContext context)
    {
        var type = string.IsNullOrWhiteSpace(dataType) ? "VARCHAR" : context.MapToSnowflakeType(dataType);
        var upper = type.ToUpperInvariant();
        bool Is(params string[] prefixes) => prefixes.Any(p => upper.StartsWith(p, StringComparison.Ordinal));
        var isInteger = Is("INT", "BIGINT", "SMALLINT", "TINYINT", "BYTEINT") || (Is("NUMBER", "NUMERIC", "DECIMAL") && scale is null or 0);
        var isNumber = isInteger || Is("NUMBER", "NUMERIC", "DECIMAL", "FLOAT", "DOUBLE", "REAL");
        var isDatetime = Is("TIMESTAMP", "DATETIME");
        return new TestbedColumn(name, type, isInteger, isNumber, Is("VARCHAR", "CHAR", "STRING", "TEXT", "NVARCHAR", "NCHAR"),
            Is("DATE") && !isDatetime, isDatetime, Is("BOOLEAN"), Is("BINARY", "VARBINARY"), Nullable: true,
            PrimaryKey: false, ForeignKey: false, Unique: false, Check: false, HasDefault: false, Format: null,
            EnumDomain: [], ForeignKeyReferencedTable: null, ForeignKeyReferencedColumn: null, CheckPredicate: null!,
            SemanticClass: string.Empty, Precision: precision, Scale: scale);
    }
}
