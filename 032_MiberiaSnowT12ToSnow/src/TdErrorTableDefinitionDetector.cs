/*
 * Holds lookup tables that map Teradata error-table column names to Snowflake-side field names,
 * and a serializable column descriptor for error-table views. The mapping dictionaries ignore
 * case, so etc_errorcode finds the ETC_ErrorCode entry. TdErrorTableViewColumn copies name, type,
 * precision and scale from a symbol type. A nested serializer writes and reads it and must keep
 * the same field order in both directions.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Well-known Teradata error-table column names and their Snowflake-side mappings.
/// </summary>
internal static class TdErrorTableDetector
{
    internal const string ErrorCodeColumn = "ETC_ErrorCode";

    /// <summary>
    /// Thirteen ETC_ column names. Unlike the dictionaries below, this array has no comparer, so
    /// any case-insensitive match is up to the code that searches it.
    /// </summary>
    internal static readonly IReadOnlyList<string> EtcColumns = new[]
    {
        "ETC_DBQL_QID",
        "ETC_DMLType",
        "ETC_ErrorCode",
        "ETC_ErrSeq",
        "ETC_IndexNumber",
        "ETC_IdxErrType",
        "ETC_RowId",
        "ETC_TableId",
        "ETC_FieldId",
        "ETC_RITableId",
        "ETC_RIFieldId",
        "ETC_TimeStamp",
        "ETC_Blob"
    };

    // Snowflake-side names for the well-known Teradata error-table columns.
    internal static readonly IReadOnlyDictionary<string, string> EtcColumnToTopLevelField =
        new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
        {
            { "ETC_ErrorCode", "error_code" },
            { "ETC_TimeStamp", "\"TIMESTAMP\"" }
        };

    // T12 error-table column names mapped to the same top-level projection names.
    internal static readonly IReadOnlyDictionary<string, string> TdErrColumnToTopLevelField =
        new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
        {
            { "ErrorCode", "error_code" },
            { "DataParcel", "rejected_record" }
        };

    // T12 error-table column names mapped to metadata field names.
    internal static readonly IReadOnlyDictionary<string, string> TdErrColumnToMetadataField =
        new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
        {
            { "ErrorField", "column_name" }
        };
}

/// <summary>
/// Serializable description of an error-table view column with its optional type,
/// precision and scale.
/// </summary>
public sealed class TdErrorTableViewColumn
{
    public string Name { get; set; } = string.Empty;
    public bool HasType { get; set; }
    public SqlType Type { get; set; }
    /// <summary>
    /// Precision and Scale stay at UndefinedSize (-1) unless the symbol type's size reports them,
    /// so -1 means not given rather than zero.
    /// </summary>
    public long Precision { get; set; } = UndefinedSize;
    public long Scale { get; set; } = UndefinedSize;

    public const long UndefinedSize = -1;

    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private sealed class TdErrorTableViewColumnSerializer :
        SerializerDelegate<TdErrorTableViewColumn>
    {
        public override long Key => 639520000000000002L;

        protected override TdErrorTableViewColumn CreateObject(SerializerContext ctx) => new();

        protected override void Serialize(TdErrorTableViewColumn node, SerializerContext ctx)
        {
            ctx.Write(node.Name);
            ctx.Write(node.HasType);
            // The type enum is written as a packed unsigned integer. Deserialize reads the five
            // fields back in exactly this order, so any change here must be mirrored there.
            ctx.WritePacked((uint)node.Type);
            ctx.Write(node.Precision);
            ctx.Write(node.Scale);
        }

        protected override void Deserialize(TdErrorTableViewColumn node, SerializerContext ctx)
        {
            node.Name = ctx.Read<string>();
            node.HasType = ctx.Read<bool>();
            node.Type = (SqlType)ctx.ReadPacked();
            node.Precision = ctx.Read<long>();
            node.Scale = ctx.Read<long>();
        }
    }

    public TdErrorTableViewColumn()
    {
    }

    /// <summary>
    /// A null type leaves HasType false and Type at its default, with Precision and Scale at -1.
    /// Precision and scale are taken independently, so a size with precision 10 and no scale gives
    /// Precision 10 and Scale -1.
    /// </summary>
    public TdErrorTableViewColumn(string name, SqlSymbolType type)
    {
        Name = name;
        if (type is null)
        {
            return;
        }

        HasType = true;
        Type = type.Value;
        if (type.Size is { HasPrecision: true } size)
        {
            Precision = size.Precision;
        }
        if (type.Size is { HasScale: true } precisionScale)
        {
            Scale = precisionScale.Scale;
        }
    }
}
