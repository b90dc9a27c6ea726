/*
 * Converts SQL data type syntax nodes into symbol types. The public entry point unwraps attributes
 * and sends each data type node kind to its own builder. Date/time, interval, timestamp, struct,
 * array and table types are built recursively, and every other kind becomes a plain symbol type
 * with its size. A precision or scale that is missing is recorded as the Undefined value -1.
 */
namespace Miberia.AnsiSql.SymbolTable;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using System.Collections.Generic;
using System.Linq;

public class SqlTypeAnalyzer
{
    public static SqlTypeAnalyzer Instance { get; } = new SqlTypeAnalyzer();

    /// <summary>
    /// Marks a precision or scale that the syntax did not specify.
    /// </summary>
    public const long Undefined = -1;

    protected internal SqlTypeAnalyzer()
    {
    }

    public SqlSymbolType CreateType(ISqlDataType node)
    {
        // Only data type attributes and data type nodes give a type. Anything else, including
        // null, gives null.
        return node switch
        {
            SqlTypeAttribute attribute => CreateType(attribute),
            SqlDataType dataType => CreateType(dataType),
            _ => null,
        };
    }

    protected virtual SqlSymbolType CreateType(SqlDateTimeType node)
    {
        // Date, Datetime, Timetz and Timestamptz carry no size. Time keeps its precision, and
        // plain TIMESTAMP goes to CreateTimestampType so that its time zone clause can be read.
        return node.DateTime switch
        {
            SqlDate dateNode => CreateType(SqlType.Date, dateNode.Date.Text),
            SqlTime timeNode => CreateType(SqlType.Time, timeNode.Time.Text, timeNode.TimePrecision.Value),
            SqlTimestamp timestampNode => CreateTimestampType(timestampNode),
            SqlDateTimeDataType datetimeNode => CreateType(SqlType.Datetime, datetimeNode.Datetime.Text),
            SqlTimetzType timestampzNode => CreateType(SqlType.Timetz, timestampzNode.Timetz.Text),
            SqlTimestamptzType timestampzNode => CreateType(SqlType.Timestamptz, timestampzNode.Timestamptz.Text),
            _ => null,
        };
    }

    protected virtual SqlSymbolType CreateType(SqlIntervalType node)
    {
        // With a qualifier, start and end fields are built, and the end is absent for a
        // single-field interval such as INTERVAL YEAR, which becomes null. Without a qualifier,
        // both ends are null.
        return node.IntervalQualifier.Value != null
            ? CreateIntervalType(node.IntervalQualifier.Value.Start, node.IntervalQualifier.Value.End.GetValueOrDefault())
            : new SqlIntervalSymbolType(null, null);
    }

    protected virtual SqlSymbolType CreateDateTimeType(SqlSingleDateTimeField node)
    {
        // Singular and plural keywords map to the same kind, e.g. DAY and DAYS both give Day. The
        // keyword's own text becomes the name. A null node or any other keyword gives null.
        return node?.Keyword.Value?.Kind switch
        {
            Keyword.Year or Keyword.Years => CreateType(SqlType.Year, node.Keyword.Value.Text, node.IntervalPrecision.Value),
            Keyword.Days or Keyword.Day => CreateType(SqlType.Day, node.Keyword.Value.Text, node.IntervalPrecision.Value),
            Keyword.Hour or Keyword.Hours => CreateType(SqlType.Hour, node.Keyword.Value.Text, node.IntervalPrecision.Value),
            Keyword.Minutes or Keyword.Minute => CreateType(SqlType.Minute, node.Keyword.Value.Text, node.IntervalPrecision.Value),
            Keyword.Month or Keyword.Months => CreateType(SqlType.Month, node.Keyword.Value.Text, node.IntervalPrecision.Value),
            Keyword.Quarter => CreateType(SqlType.Quarter, node.Keyword.Value.Text, node.IntervalPrecision.Value),
            Keyword.Seconds or Keyword.Second => CreateType(SqlType.Second, node.Keyword.Value.Text, node.IntervalPrecision.Value),
            Keyword.Week => CreateType(SqlType.Week, node.Keyword.Value.Text, node.IntervalPrecision.Value),
            _ => null,
        };
    }

    protected virtual SqlSymbolType CreateType(SqlDataType node)
    {
        // Special subtypes are matched first. Any other node becomes a plain type from its Value,
        // name and size, e.g. DECIMAL(10,2) gives precision 10 and scale 2.
        return node switch
        {
            SqlUserDefinedType userType => CreateUserDefinedType(userType.TypeName.GetName()),
            SqlIntervalType interval => CreateType(interval),
            SqlStructType structType => CreateStructType(structType),
            SqlArrayType arrayType => CreateArraySymbolType(arrayType),
            SqlTableType tableType => CreateTableTypeSymbolType(tableType),
            _ => CreateType(node.Value, node.GetName(), node.GetSize())
        };
    }

    public virtual SqlSymbolType CreateTableTypeSymbolType(AST.SqlTableType node)
    {
        // Table types not written as column definitions give a table type with no fields.
        if (node.Elements is not SqlTableTypeColumnDefinition personalizedTableType)
        {
            return new SqlTableTypeSymbolType(new List<TypedFieldInfo>());
        }

        var tableElements = personalizedTableType.ColumnDefintionList?.TableElements ?? Enumerable.Empty<ISqlTableElement>();
        // Only column definitions become fields, and any other table elements are dropped.
        var columnDefinitions = tableElements.OfType<SqlColumnDefinition>();

        var typedFields = columnDefinitions
            .Select(CreateTypedFieldInfo)
            .ToList();

        return new SqlTableTypeSymbolType(typedFields);
    }

    private TypedFieldInfo CreateTypedFieldInfo(SqlColumnDefinition col)
    {
        // A column with no name gets an empty name. A type that can't be resolved becomes
        // DefaultType named "UNKNOWN", so every field has a type.
        return new
        (
            col.ColumnName?.GetName() ?? string.Empty,
            CreateType(col.ColumnType.Value)
            ?? new SqlSymbolType(SqlType.DefaultType, "UNKNOWN", null)
        );
    }

    private SqlSymbolType CreateStructType(SqlStructType structType)
    {
        var fields = new List<TypedFieldInfo>();
        // Unlike table columns, struct fields get no fallback, so a field whose type can't be
        // resolved keeps a null type.
        foreach (var body in structType.StructDefinition.Value.Expressions)
        {
            fields.Add(new(body.FieldName.Value?.GetName() ?? string.Empty, CreateType(body.DataType)));
        }

        return new SqlStructSymbolType(fields);
    }

    protected virtual SqlSymbolType CreateType(SqlTypeAttribute attribute)
    {
        return attribute switch
        {
            SqlDataTypeAttribute dataType => CreateType(dataType.DataType),
            _ => null
        };
    }

    protected SqlTimestampSymbolType CreateTimestampType(SqlTimestamp node)
    {
        var typeSize = node.TimePrecision.Value;
        var withWithoutTZPrefixString = node.WithWithoutTimeZone.Value?.ToString() ?? string.Empty;

        // The clause's string form picks the kind: "WITH" gives Timestamptz, "WITHOUT" gives
        // Timestampntz, and a missing clause gives plain Timestamp.
        SqlType withWithoutTimeZone = withWithoutTZPrefixString switch
        {
            "WITH" => SqlType.Timestamptz,
            "WITHOUT" => SqlType.Timestampntz,
            _ => SqlType.Timestamp
        };

        // Precision comes from the clause or is -1, and scale is always -1. TIMESTAMP(6) WITH TIME
        // ZONE gives (6, -1) with Timestamptz.
        return new SqlTimestampSymbolType(new(((ITypeSize)typeSize)?.Precision ?? Undefined, Undefined), withWithoutTZPrefixString, withWithoutTimeZone);
    }

    protected SqlIntervalSymbolType CreateIntervalType(SqlSingleDateTimeField start, SqlSingleDateTimeField end = null)
    {
        var startTypeSymbol = CreateDateTimeType(start);
        var endTypeSymbol = CreateDateTimeType(end);

        return new SqlIntervalSymbolType(startTypeSymbol, endTypeSymbol);
    }

    private SqlUserDefinedSymbolType CreateUserDefinedType(string type)
    {
        return new SqlUserDefinedSymbolType(type);
    }

    protected virtual SqlSymbolType CreateType(SqlType type, string name, ITypeSize size = null)
    {
        // Each missing part becomes -1 on its own. VARCHAR with no size gives (-1, -1).
        return new SqlSymbolType(type, name, new SqlSymbolTypeSize(size?.Precision ?? Undefined, size?.Scale ?? Undefined));
    }

    private SqlArraySymbolType CreateArraySymbolType(SqlArrayType array)
    {
        // The element type is resolved through the public entry point and can be null if it isn't
        // recognized.
        return new SqlArraySymbolType(CreateType(array.DataType));
    }
}
