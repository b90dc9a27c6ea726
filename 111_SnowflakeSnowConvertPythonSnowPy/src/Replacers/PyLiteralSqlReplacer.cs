/*
 * Converts an embedded SQL literal into a Python triple-quoted string that holds the converted
 * SQL. The SQL text, cell id, line and column are read from the item instance and passed to
 * ctx.SnowConvert.Convert. The converted text has its double quotes escaped, and its placeholders
 * are rewritten to match the literal's interpolation kind. It is then wrapped in the literal's
 * original prefix and triple quotes. When there is no SQL source, the node is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyLiteralSqlReplacer : PyReplacerBase<PyLiteralSql, PyLitString>
{
    public override int Priority { get; } = 30;

    public override bool ShouldTransform(PyLiteralSql node, IPySclReplacerContext ctx)
    {
        // Every literal is accepted here, and the check for a null SQL source in Transform decides
        // whether anything changes.
        return true;
    }

    public override bool Transform(PyLiteralSql node, IPySclReplacerContext ctx, PyLiteralSql originalNode, out PyLitString result)
    {
        // Assigned first so that the out parameter holds the unchanged node on the early false
        // return.
        result = node;

        var sqlSource = node.GetSqlSource(ctx.ItemInstance);
        if (sqlSource == null)
        {
            return false;
        }

        var id = node.GetCellId(ctx.ItemInstance);
        var line = node.GetLineFromSqlNode(ctx.ItemInstance);
        var column = node.GetColumnFromSqlNode(ctx.ItemInstance);
        ctx.SnowConvert.Convert(sqlSource, out string transpiledSource, line, column, id);

        (
            SqlEmbeddedHelper.InterpolationKind kind,
            string prefix,
            Dictionary<string, string>? inlineInterpolationArguments
        ) = SqlEmbeddedHelper.GetSqlInterpolation(node, ctx.ItemInstance);

        // A double quote that would end the triple-quoted string early (the first of three in a
        // row, or the last character) is escaped; other double quotes stay as they are.
        if (prefix.IndexOfAny(new[] { 'r', 'R' }) < 0)
        {
            // In a raw string (prefix containing r or R), a backslash would stay in the value, so
            // this escaping is skipped. Example: `x = "a"` becomes `x = "a\"`.
            transpiledSource = Regex.Replace(transpiledSource, "\"(?=\"\"|\\z)", "\\\"");
        }

        // None keeps the text, Format and FString rewrite the placeholders left by the converter,
        // and any other kind throws.
        transpiledSource = kind switch
        {
            SqlEmbeddedHelper.InterpolationKind.None => transpiledSource,
            SqlEmbeddedHelper.InterpolationKind.Format => SqlEmbeddedHelper.ReplaceSnowConvertPlaceholdersToFormat(transpiledSource),
            SqlEmbeddedHelper.InterpolationKind.FString => SqlEmbeddedHelper.ReplaceSnowConvertPlaceholdersToFString(
                transpiledSource,
                inlineInterpolationArguments
            ),
            _ => throw new Exception($"Unknown SQL Embedded Interpolation kind: {kind}"),
        };

        // Example: prefix "f" and text `SELECT {a}` give `f"""SELECT {a}"""`.
        transpiledSource = prefix + "\"\"\"" + transpiledSource + "\"\"\"";

        var transpiledLiteral = LiteralValue.String(
            transpiledSource,
            string.Empty,
            "",
            AllLiteralKind.MDString
        );

        // The new node is built through the shared emitter `co` and replaces the SQL literal node.
        result = co.LitStringLiteral(co.LiteralString(transpiledLiteral));

        return true;
    }
}
