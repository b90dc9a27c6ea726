using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils.ConstantTableVariable;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

/// <summary>
/// Replacer for the EXISTS predicate over a constant table subquery in SnowflakeScripting UDFs.
/// Folds the lookup into a membership test when the compared value can be produced, reporting
/// SSC-EWI-TSQL-1316 on it, and otherwise keeps the predicate reported.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlConstantTableExistsInSnowScriptUdfReplacer : TSqlSingleReplaceAstDelegate<SqlExistsPredicate, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// Top priority so the lookup is folded before other replacers rewrite the predicate.
    /// </summary>
    public override PriorityLevel SCPriority { get; } = PriorityLevel.NewElementTopPriority;

    protected override bool IsApplicable(SqlExistsPredicate node, TSqlToSnowContext context) =>
        context.IsUdfUseInSnowScriptUDF && TSqlDecorations.GetConstantTableLookup(node, context.ItemInstance) is not null;

    protected override SqlExpr NewNode(SqlExistsPredicate node, TSqlToSnowContext ctx)
    {
        // The lookup decoration is kept on the node before replacement, so it is read from the
        // original when one exists.
        var originalNode = ctx.OriginalNode as SqlExistsPredicate ?? node;
        var lookup = TSqlDecorations.GetConstantTableLookup(originalNode, ctx.ItemInstance);
        var compared = lookup is not null ? TSqlConstantTableLookupEmitter.ComparedValue(node.TableSubQuery, lookup) : null;
        // When no compared value can be built, the predicate is left as is with a report instead
        // of being folded.
        if (compared is null)
            return TSqlConstantTableLookupEmitter.KeepReported(node, ctx, EwiProcessor);

        var membership = TSqlConstantTableLookupEmitter.Membership(compared, lookup);
        // The warning goes on the new membership test so it stays with the rewritten code.
        EwiProcessor.AddEwiDecoration(membership, ctx, IssueName.TSqlConstantTableVariableColumnRead);
        return membership;
    }
}
