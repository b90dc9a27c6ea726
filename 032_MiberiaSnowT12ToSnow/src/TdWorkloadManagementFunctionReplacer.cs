/*
 * Handles calls to the two-part TDWM.THROTTLESTATISTICS function, which has no translation. The
 * call is kept as is and marked with an inline unsupported-function EWI. The original node's
 * migration status is set to pending for assessment.
 */
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Replacers function call from TDWM.THROTTLESTATISTICS.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdWorkloadManagementFunctionReplacer
:
    TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    protected override object[] GetSelectionKeys()
        =>
            ["TDWMTHROTTLESTATISTICS"];


    protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {
        // Beyond the base check, the name must have exactly two parts, and the first part must be
        // TDWM, compared without regard to case.
        return base.IsApplicable(node, context)
            && node.Name is SqlExprName sqlexprName
            && sqlexprName.Names.Count() == 2
            && sqlexprName.Names.First().Equals("TDWM", StringComparison.OrdinalIgnoreCase);
    }


    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        //add ewi
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnsupportedFunctionTdWorkloadManagement, CommentPos.InLine,
            FunctionArgumentUtils.GetFunctionName(node));

        // The status is set only when the context's original node is a function call. The returned
        // node is the input itself.
        if (ctx.OriginalNode is SqlFunctionExpr functionExpr)
        {
            AssessmentDecorations.SetMigrationStatus(functionExpr, ctx.ItemInstance, FunctionMigrationStatus.Pending);
        }

        return node;
    }

}
