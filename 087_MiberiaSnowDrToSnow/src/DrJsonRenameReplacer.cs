using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow;

/// <summary>
///   Renames JSON scalar Druid functions onto their Snowflake equivalents without
///   changing the argument shape. The four targets each differ only by name, so a
///   dictionary keyed by Druid name suffices and the AST is reused via Copy with a
///   copy of the original argument list.
/// </summary>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrJsonRenameReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, DrToSnowContext>
{
    /// <summary>
    /// Case-insensitive on both the builder and the frozen copy so that lookups by the
    /// case-insensitive function name in NewNode always hit.
    /// </summary>
    private static readonly ImmutableDictionary<string, string> Mapping =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["TO_JSON_STRING"] = "TO_JSON",
            ["JSON_OBJECT"] = "OBJECT_CONSTRUCT_KEEP_NULL",
            ["PARSE_JSON"] = "PARSE_JSON",
            ["TRY_PARSE_JSON"] = "TRY_PARSE_JSON",
        }.ToImmutableDictionary(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Every key is a selection key, so the indexer in NewNode finds the name for any selected
    /// call.
    /// </summary>
    protected override object[] GetSelectionKeys() => Mapping.Keys.ToArray<object>();

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
    {
        var newName = Mapping[FunctionArgumentUtils.GetFunctionName(node, NameFormat.CaseInsensitive)];
        // Identity entries still copy the node, so the call and its arguments become a fresh node.
        return node.Copy(Sql.SingleNameExpr(newName), node.ArgumentList.Copy(null, ctx), ctx);
    }
}
