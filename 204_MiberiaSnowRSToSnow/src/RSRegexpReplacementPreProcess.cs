/*
 * Stores a rewritten form of each REGEXP_REPLACE call as a decoration on the call node, except
 * inside dynamic SQL blocks.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Decorates each REGEXP_REPLACE call outside dynamic SQL blocks with its
/// rewritten form.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class RSRegexpReplacementPreProcess : BaseSearchAstDelegate<SqlFunctionExpr, RSToSnowPreProcessContext>
{
    protected override void Visit(SqlFunctionExpr node, RSToSnowPreProcessContext ctx)
    {
        // Calls inside dynamic SQL get no rewrite decoration.
        if (ctx.DynamicSqlBlock.IsInside)
        {
            return;
        }

        // The name match ignores case, so regexp_replace also qualifies.
        if (!FunctionArgumentUtils.CompareFunctionName(node, "REGEXP_REPLACE", StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        RSDecorations.SetRegexpReplacement(node, ctx.ItemInstance, RSRegexpReplacementRewriter.Rewrite(node));
    }
}
