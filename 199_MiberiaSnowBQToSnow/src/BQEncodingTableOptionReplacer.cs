/*
 * Rewrites the ENCODING table option for the BQ->Snow conversion. It unquotes the value, maps
 * known encoding spellings to the Snowflake spelling, and re-emits the result as a string literal
 * flagged as a file format option.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQEncodingTableOptionReplacer : BQDdlOptionReplacer
{
    private const string Utf8 = "UTF8";
    private const string Iso = "ISO88591";

    /// <summary>
    /// Keys are matched ignoring case, and several source spellings share one target: both UTF-8
    /// and utf8 become UTF8, and both ISO_8859_1 and ISO-8859-1 become ISO88591.
    /// </summary>
    private Dictionary<string, string> EncodingMappings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
    {
        { "UTF-8",  Utf8 },
        { "UTF8",   Utf8 },

        { "ISO_8859_1", Iso },
        { "ISO-8859-1", Iso },

        { "UTF-16LE", "UTF16LE" },
        { "UTF-16BE", "UTF16BE" },

        { "UTF-32LE", "UTF32LE" },
        { "UTF-32BE", "UTF32BE" }
    };

    protected override string OptionName => "ENCODING";

    protected override ISqlDdlOption NewNode(SqlNameExprValue node, ToSnowContext ctx)
    {
        var valOption = node.Value;

        var optionValue = valOption.Value.GetValue();
        var removeQuotes = LiteralEmitterUtils.RemoveQuotes(optionValue);

        // For example, 'utf-16le' unquotes to utf-16le, matches the UTF-16LE key and yields
        // UTF16LE. A value with no key, such as UTF-7, passes through unchanged.
        string mapped = EncodingMappings.TryGetValue(removeQuotes, out var snow) ? snow : removeQuotes;

        // Unlike the COMPRESSION replacer, the value goes back as a LiteralExpr, so it is emitted
        // as a quoted string.
        var processedNode = node.Copy(
                                        null,
                                        null,
                                        Sql.LiteralExpr(mapped), ctx);

        Decorations.MarkAsFileFormatOption(processedNode, ctx.ItemInstance);

        return processedNode;
    }
}
