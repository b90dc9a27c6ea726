/*
 * Helpers used while translating column definitions: they test types, recognize defaults that call
 * the current date, time or timestamp, and rewrite column names for Snowflake. A name rewrite runs
 * GetNewColumnName, which picks quoted, unchanged or empty text plus a verbatim flag.
 * GenerateSqlName then builds the SqlName and falls back to ToSnowflakeIdentifier when the text is
 * empty. DateColumnFormatInfo pairs a format with a SqlType and is serialized by a nested delegate
 * that writes and reads both fields in one order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Utilities;

public static class ColumnDefinitionUtils
{
    private const string BareDollarColumnName = "$";

    /// <summary>
    /// True only when the type is a SqlDateTimeType whose inner DateTime node has exactly the given
    /// runtime type; a subclass of that type does not match.
    /// </summary>
    public static bool CheckSqlDateTimeType(SqlDataType columnType, Type type)
    {
        return columnType is SqlDateTimeType sqlDateTimeType
            && sqlDateTimeType.DateTime.GetType() == type;
    }

    public static bool IsFloatType(this SqlDataType columnType)
    {
        bool notFloatType = columnType.Value switch
        {
            SqlType.Float => false,
            SqlType.Real => false,
            SqlType.DoublePrecision => false,
            _ => true
        };

        return !notFloatType;
    }

    /// <summary>
    /// Maps three default-option shapes to a function name, then reports whether that name is one
    /// of the three CURRENT_ functions, ignoring case. currentName receives the mapped name, which
    /// is empty for any other option. Example: a TdDefaultOptionDate whose HasValue1 is false
    /// yields empty text and false.
    /// </summary>
    public static bool DefaultOptionIsCurrentFunction(SqlDefaultOption defaultOption, out string currentName)
    {
        string functionName = string.Empty;
        List<string> currentFunctionNames = new List<string>() { "CURRENT_TIMESTAMP", "CURRENT_DATE", "CURRENT_TIME" };
        switch (defaultOption)
        {
            case SqlDefaultOptionDateTimeValueFunction sqlDefaultOptionDateTimeValueFunction:
                functionName = ((SqlDateTimeValueOption)sqlDefaultOptionDateTimeValueFunction.DateTimeValueFunction.Alias).Alias.Text;
                break;

            case TdDefaultOptionTime tdDefaultOptionTime:
                functionName = tdDefaultOptionTime.Time.HasValue2
                    ? "CURRENT_TIME"
                    : string.Empty;
                break;

            case TdDefaultOptionDate tdDefaultOptionDate:
                functionName = tdDefaultOptionDate.Date.HasValue1
                    ? "CURRENT_DATE"
                    : string.Empty;
                break;
        }

        currentName = functionName;
        return currentFunctionNames.Any(x => x.Equals(functionName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>Whether a date/time function default is CURRENT_TIME.</summary>
    public static bool DefaultIsCurrentTime(SqlDefaultOptionDateTimeValueFunction defaultOption)
        => DefaultOptionIsCurrentFunction(defaultOption, out var name) && name.Equals("CURRENT_TIME", StringComparison.OrdinalIgnoreCase);

    /// <summary>Whether a date/time function default is CURRENT_TIMESTAMP.</summary>
    public static bool DefaultIsCurrentTimestamp(SqlDefaultOptionDateTimeValueFunction defaultOption)
        => DefaultOptionIsCurrentFunction(defaultOption, out var name) && name.Equals("CURRENT_TIMESTAMP", StringComparison.OrdinalIgnoreCase);

    public static bool HasTripleDoubleQuotes(string ident)
    {
        return ident.StartsWith("\"\"\"");
    }

    /// <summary>
    /// When GetNewColumnName marks the name as not verbatim, which happens only for a Snowflake
    /// reserved column name, the new name gets an UnsupportedCharacterRequiresQuotes decoration at
    /// the front. The decoration names the original, upper-cased and with its surrounding double
    /// quotes trimmed.
    /// </summary>
    public static SqlName ProcessColumnName(SqlName ident, T12ToSnowReplacerContext context)
    {
        string columnName = ident.GetName();
        var (newColumnName, isVerbatim) = GetNewColumnName(columnName);

        var newIdent = GenerateSqlName(ident, newColumnName, context);

        if (!isVerbatim)
        {
            context.EwiProcessor.AddEwiDecoration(
                        newIdent,
                        context,
                        IssueName.UnsupportedCharacterRequiresQuotes,
                        CommentPos.Front,
                        [columnName.ToUpper().Trim('\"')]);
        }

        return newIdent;
    }

    /// <summary>
    /// Method that Gets the column's type by reference to the Column Definition's parent node
    /// </summary>
    /// <param name="ctx"></param>
    /// <param name="result"></param>
    /// <returns>True if it gets the column's type, False if the node doesn't contain any Column Definition as parent.</returns>
    public static bool TryGetColumnDataTypeFromContext(this T12ToSnowReplacerContext ctx, out SqlDataType result)
    {
        // Takes the first SqlColumnDefinition in the order GetParents yields the ancestors.
        var colDefinition = ctx.GetParents()
            .FirstOrDefault(ctx, (_, x) => x is SqlColumnDefinition)
            as SqlColumnDefinition;

        // result is assigned even on failure, as null, so callers must check the return value
        // before using it.
        return ((result = colDefinition?.ColumnType.Value) is not null);
    }

    #region PRIVATE_METHODS
    /// <summary>
    /// Returns the replacement text and whether it is verbatim, and the order of checks matters.
    /// Snowflake reserved column names come first and are the only case flagged false. ANSI or
    /// Snowflake keywords, triple-quoted names and a bare $ are wrapped in quotes. Unquoted names
    /// with unsupported characters return empty text. Anything else is kept as written, so a $ not
    /// caught earlier becomes "$".
    /// </summary>
    private static (string, bool) GetNewColumnName(string columnName)
    {
        // Every double quote is removed, inner ones included, before the keyword lookups and the
        // re-quoting.
        var noQuotesColumnName = columnName.Replace("\"", string.Empty);

        var columnNameInQuotes = DoubleQuote(noQuotesColumnName);

        if (SnowflakeReservedKeywords.Instance
            .IsASnowflakeReservedColumnName(noQuotesColumnName))
        {
            return (columnNameInQuotes, false);
        }

        if (SnowflakeReservedKeywords.Instance
                .IsAnAnsiOrSnowflakeReservedKeyword(noQuotesColumnName)
            || HasTripleDoubleQuotes(columnName))
        {
            return (columnNameInQuotes, true);
        }

        if (columnName == BareDollarColumnName)
        {
            return (columnNameInQuotes, true);
        }

        // NO EWI if contains 1+ special characters which can be supported with verbatim string
        if (!IsDoubleQuoted(columnName) && columnName.ContainsSnowflakeUnsupportedCharacters())
        {
            // Empty text tells GenerateSqlName to build the identifier through
            // ToSnowflakeIdentifier instead.
            return (string.Empty, true);
        }

        var newColumnName = columnName;

        return (newColumnName, true);
    }

    private static SqlName GenerateSqlName(SqlName ident, string newColumnName, T12ToSnowReplacerContext context)
    {
        if (string.IsNullOrEmpty(newColumnName))
        {
            return GetSnowflakeIdentifier(ident, context);
        }

        // A name held as a multi-line identifier is rebuilt in that same form, so its kind is
        // kept.
        if (ident is SqlSimpleName sqlSimpleName && sqlSimpleName.Name is SqlIdentMultipleLines)
        {
            return SqlEmit.Instance
                .SimpleName(
                    SqlEmit.Instance.IdentMultipleLines(
                        newColumnName,
                        default));
        }

        return SqlEmit.Instance.SimpleName(newColumnName);
    }

    private static SqlName GetSnowflakeIdentifier(ISqlName ident, IAssessmentContext? context = null)
        => CommonUtils.EmitSqlName(ident.GetName().ToSnowflakeIdentifier(context, context?.IsScript ?? false));

    private static string DoubleQuote(string input) => "\"" + input + "\"";

    /// <summary>
    /// Because of the anchors, any text of at least two characters that starts and ends with a
    /// double quote matches, including an empty pair.
    /// </summary>
    private static bool IsDoubleQuoted(string input)
        => Regex.IsMatch(input, "^\".*?\"$");
    #endregion
}

/// <summary>
/// Represents the format information of the original date column
/// </summary>
public sealed class DateColumnFormatInfo
{
    public string Format { get; set; } = string.Empty;

    public SqlType Type { get; set; }

    public DateColumnFormatInfo() { }

    public DateColumnFormatInfo(string format, SqlType type)
    {
        Format = format;
        Type = type;
    }

    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    private sealed class DateColumnFormatInfoSerializer : SerializerDelegate<DateColumnFormatInfo>
    {
        public override long Key => 639031457812345672L;

        protected override DateColumnFormatInfo CreateObject(SerializerContext ctx)
        {
            return new DateColumnFormatInfo();
        }

        protected override void Serialize(DateColumnFormatInfo node, SerializerContext ctx)
        {
            ctx.Write(node.Format);
            // Format is written first and Type second, as a packed unsigned integer; Deserialize
            // reads them back in that same order.
            ctx.WritePacked((uint)node.Type);
        }

        protected override void Deserialize(DateColumnFormatInfo node, SerializerContext ctx)
        {
            node.Format = (string)ctx.Read();
            node.Type = (SqlType)ctx.ReadPacked();
        }
    }
}
