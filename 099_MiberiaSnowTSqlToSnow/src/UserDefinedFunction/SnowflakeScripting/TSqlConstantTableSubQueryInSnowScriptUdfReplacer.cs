using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils.ConstantTableVariable;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

/// <summary>
/// Replacer for the constant table subquery in SnowflakeScripting UDFs.
/// Replaces the query by a lookup over the compared value when that value can be produced,
/// reporting SSC-EWI-TSQL-1316 on it, and otherwise keeps the query reported.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlConstantTableSubQueryInSnowScriptUdfReplacer : TSqlSingleReplaceAstDelegate<SqlSubQuery, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// Top priority so the subquery is replaced before other replacers change it.
    /// </summary>
    public override PriorityLevel SCPriority { get; } = PriorityLevel.NewElementTopPriority;

    protected override bool IsApplicable(SqlSubQuery node, TSqlToSnowContext context) =>
        context.IsUdfUseInSnowScriptUDF && TSqlDecorations.GetConstantTableLookup(node, context.ItemInstance) is not null;

    protected override SqlExpr NewNode(SqlSubQuery node, TSqlToSnowContext ctx)
    {
        // The decoration lives on the original node, which may differ from the node being
        // replaced.
        var originalNode = ctx.OriginalNode as SqlSubQuery ?? node;
        var lookup = TSqlDecorations.GetConstantTableLookup(originalNode, ctx.ItemInstance);
        var compared = lookup is not null ? TSqlConstantTableLookupEmitter.ComparedValue(node, lookup) : null;
        // Without a compared value the query stays in place with a report.
        if (compared is null)
            return TSqlConstantTableLookupEmitter.KeepReported(node, ctx, EwiProcessor);

        // The warning is placed on the compared value, which is reused inside the produced lookup.
        EwiProcessor.AddEwiDecoration(compared, ctx, IssueName.TSqlConstantTableVariableColumnRead);
        return TSqlConstantTableLookupEmitter.Lookup(compared, lookup);
    }
}
