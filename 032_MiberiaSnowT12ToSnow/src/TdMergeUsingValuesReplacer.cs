/*
 * Turns a T12 MERGE USING VALUES expression into the target dialect's MergeUsing node, keeping the
 * same expression and alias.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdMergeUsingValuesReplacer
    : TdSingleReplaceAstDelegate<TdMergeUsingValuesExpression, SfMergeUsing, T12ToSnowReplacerContext>
{
    protected override SfMergeUsing NewNode(
        TdMergeUsingValuesExpression node, T12ToSnowReplacerContext ctx)
    {
        // The alias is cast to SqlAsCorrelationName, so any other alias form throws here.
        return Sf.MergeUsing(node.Expression, (SqlAsCorrelationName)node.AsName);
    }
}
