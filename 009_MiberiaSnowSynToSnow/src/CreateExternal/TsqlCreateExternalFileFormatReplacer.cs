/*
 * Turns a T-SQL CREATE EXTERNAL FILE FORMAT statement into a Snowflake CREATE FILE FORMAT IF NOT
 * EXISTS node. ReplaceTopLevel sorts the statement's options into the format type, the
 * FORMAT_OPTIONS block and other named options. MapFormatType maps the type, and
 * MapFormatOptionItem maps each FORMAT_OPTIONS item. Every option or item with no mapping is
 * collected by name. Once the node is built, each collected name, and an unrecognized type,
 * becomes an issue decoration on it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Issues = Miberia.Snow.Issues.IssueName;

namespace Miberia.Snow.SynToSnow.CreateExternal;

#nullable disable
/// <summary>
/// Exported through MEF under the "TSql-&gt;Snow" contract, so the composition host can find it as
/// an IExtensibleAstDelegate.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TsqlCreateExternalFileFormatReplacer :
    TSqlTopLevelObjectReplaceAstDelegate<
        TSqlCreateExternalFileFormat,
        SfCreateFileFormat>
{
    /// <summary>
    /// Compared case-insensitively against the USE_TYPE_DEFAULT value in MapUseTypeDefault.
    /// </summary>
    private const string False = "FALSE";
    /// <summary>
    /// These option names are upper case because GetItemName upper-cases a name before the switch
    /// in MapFormatOptionItem matches it.
    /// </summary>
    private const string FieldTerminatorOption = "FIELD_TERMINATOR";
    private const string StringDelimiterOption = "STRING_DELIMITER";
    private const string FirstRowOption = "FIRST_ROW";
    private const string UseTypeDefaultOption = "USE_TYPE_DEFAULT";
    private const string EncodingOption = "ENCODING";
    private const string Parquet = "PARQUET";
    private const string Orc = "ORC";
    private const string Json = "JSON";
    private const string DelimitedText = "DELIMITEDTEXT";

    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    protected override bool ReplaceTopLevel(
        TSqlCreateExternalFileFormat node,
        TSqlToSnowContext ctx,
        out SfCreateFileFormat result)
    {
        // Stays empty when the statement has no format type option. MapFormatType then takes its
        // default branch, which yields PARQUET and an unsupported-type issue whose argument is
        // empty.
        var tsqlFormatType = string.Empty;
        // If the statement repeats FORMAT_OPTIONS or the format type, the last occurrence
        // overwrites the earlier ones.
        TSqlExternalFileFormatOptions formatOptions = null;
        var droppedOptions = new List<string>();

        foreach (var option in node.Options)
        {
            if (option is TSqlExternalFileFormatType formatType)
            {
                tsqlFormatType = GetFormatTypeText(formatType);
                continue;
            }

            if (option is TSqlExternalFileFormatOptions fileFormatOptions)
            {
                formatOptions = fileFormatOptions;
                continue;
            }

            // Options that match none of these three kinds are skipped and get no issue.
            if (option is SqlNameExprValue unsupportedOption)
            {
                droppedOptions.Add(GetOptionName(unsupportedOption));
            }
        }

        var snowFormatType = MapFormatType(
            tsqlFormatType,
            out var emitCompression,
            out var unsupportedFormat);

        // TYPE is always the first option, followed by the mapped items and then COMPRESSION.
        var options = new List<SqlNameExprValue>
        {
            Sql.NameExprValue(
                Sql.SimpleName("TYPE"),
                true,
                Sql.SingleNameExpr(snowFormatType))
        };
        AddMappedFormatOptions(formatOptions, options, droppedOptions);

        // COMPRESSION = AUTO is emitted for every type except ORC.
        if (emitCompression)
        {
            options.Add(Sql.NameExprValue(
                Sql.SimpleName("COMPRESSION"),
                true,
                Sql.SingleNameExpr("AUTO")));
        }

        var createFileFormat = Sf.CreateFileFormat(
            node.Name,
            orReplace: null,
            temporary: null,
            ifNotExist: Sql.IfNotExists(true),
            options: Sequence.Create(options));

        // Issue decorations are added only after the node exists, because they are attached to it.
        if (unsupportedFormat)
        {
            EwiProcessor.AddEwiDecoration(
                createFileFormat,
                ctx,
                Issues.IssueName.ExternalFileFormatTypeNotSupported,
                args: tsqlFormatType);
        }

        foreach (var droppedOption in droppedOptions)
        {
            EwiProcessor.AddEwiDecoration(
                createFileFormat,
                ctx,
                Issues.IssueName.ExternalFileFormatOptionNotSupported,
                args: droppedOption);
        }

        result = createFileFormat;
        return true;
    }

    private static string MapFormatType(
        string formatType,
        out bool emitCompression,
        out bool unsupported)
    {
        unsupported = false;

        // A null type is treated as empty, so it falls to the default branch.
        switch ((formatType ?? string.Empty).ToUpperInvariant())
        {
            case Parquet:
                emitCompression = true;
                return Parquet;
            case Orc:
                emitCompression = false;
                return Orc;
            case Json:
                emitCompression = true;
                return Json;
            // DELIMITEDTEXT is the only type whose output name differs from its input name: it
            // becomes CSV.
            case DelimitedText:
                emitCompression = true;
                return "CSV";
            // Any other text, including empty, yields PARQUET with COMPRESSION and sets
            // unsupported, so the caller reports the original type text.
            default:
                emitCompression = true;
                unsupported = true;
                return Parquet;
        }
    }

    private static void AddMappedFormatOptions(
        TSqlExternalFileFormatOptions formatOptions,
        List<SqlNameExprValue> options,
        List<string> droppedOptions)
    {
        // With no FORMAT_OPTIONS block, the output keeps only TYPE and possibly COMPRESSION.
        if (formatOptions == null)
        {
            return;
        }

        foreach (var item in formatOptions.Items)
        {
            var mappedOption = MapFormatOptionItem(item);
            if (mappedOption != null)
            {
                options.Add(mappedOption);
            }
            else
            {
                // The name is recorded upper-cased. An item with no name is recorded as an empty
                // string.
                droppedOptions.Add(GetItemName(item));
            }
        }
    }

    private static SqlNameExprValue MapFormatOptionItem(TSqlFileFormatOptionItem item)
    {
        // Because the name is upper-cased first, matching ignores the case the source used.
        switch (GetItemName(item))
        {
            case FieldTerminatorOption:
                // The source value expression is passed through unchanged. Only the option name is
                // translated.
                return Sql.NameExprValue(
                    Sql.SimpleName("FIELD_DELIMITER"),
                    true,
                    item.Value);
            case StringDelimiterOption:
                return Sql.NameExprValue(
                    Sql.SimpleName("FIELD_OPTIONALLY_ENCLOSED_BY"),
                    true,
                    item.Value);
            case FirstRowOption:
                return MapFirstRow(item);
            case UseTypeDefaultOption:
                return MapUseTypeDefault(item);
            case EncodingOption:
                return Sql.NameExprValue(
                    Sql.SimpleName(EncodingOption),
                    true,
                    item.Value);
            default:
                return null;
        }
    }

    private static SqlNameExprValue MapFirstRow(TSqlFileFormatOptionItem item)
    {
        // Defaults to skipping 1 row when the value is not a literal or its text does not parse as
        // an int. FIRST_ROW = 3 gives SKIP_HEADER = 2, and FIRST_ROW = 1, 0 or a negative number
        // gives 0 because of Math.Max.
        var skipHeader = 1;
        if (item.Value is SqlLiteralExpr skipGenSqlLiteralExpression &&
            int.TryParse(
                skipGenSqlLiteralExpression.Literal.Text,
                out var firstRow))
        {
            skipHeader = Math.Max(firstRow - 1, 0);
        }

        return Sql.NameExprValue(
            Sql.SimpleName("SKIP_HEADER"),
            true,
            Sql.LiteralExpr(skipHeader));
    }

    private static SqlNameExprValue MapUseTypeDefault(TSqlFileFormatOptionItem item)
    {
        // The value is read as a name or a literal. Any other kind of expression counts as empty.
        var value = item.Value is ISqlName name
            ? name.GetName(NameFormat.Simple)
            : (item.Value as ISqlLiteral)?.GetLiteral() ?? string.Empty;

        // Only FALSE produces EMPTY_FIELD_AS_NULL = TRUE. Any other value returns null, so
        // AddMappedFormatOptions adds the item to the dropped options and it is reported as
        // unsupported.
        return value.Equals(False, StringComparison.OrdinalIgnoreCase)
            ? Sql.NameExprValue(
                Sql.SimpleName("EMPTY_FIELD_AS_NULL"),
                true,
                Sql.LiteralExpr(true))
            : null;
    }

    private static string GetFormatTypeText(TSqlExternalFileFormatType formatTypeOption)
    {
        // Value holds one of two alternatives: a keyword, whose Kind enum name is upper-cased, or
        // a name, whose full text is upper-cased. A missing name gives an empty string.
        return formatTypeOption.Value.HasValue1
            ? formatTypeOption.Value.Value1.Kind.ToString().ToUpperInvariant()
            : (formatTypeOption.Value.Value2?.GetName(NameFormat.Full) ?? string.Empty)
                .ToUpperInvariant();
    }

    private static string GetOptionName(SqlNameExprValue option)
    {
        // The upper-cased full name becomes the argument of the unsupported-option issue. A
        // missing name gives an empty string.
        return (option.Name?.GetName(NameFormat.Full) ?? string.Empty).ToUpperInvariant();
    }

    private static string GetItemName(TSqlFileFormatOptionItem item)
    {
        return (item.Name?.GetName(NameFormat.Full) ?? string.Empty).ToUpperInvariant();
    }
}
#nullable restore
