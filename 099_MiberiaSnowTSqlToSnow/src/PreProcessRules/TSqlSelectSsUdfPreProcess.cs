using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Handles plain <c>SELECT @var = expr</c> statements inside a UDF body:
/// the assigned local variables are excluded from single-access binding.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public sealed class TSqlSelectSsUdfPreProcess
    : SelectSsUdfPreProcess<SqlSelect, TSqlPreProcessContext>
{
    /// <summary>
    /// Accepts a SELECT whose column list consists only of plain local
    /// variable assignments.
    /// </summary>
    protected override bool CustomIsApplicable(SqlSelect node, TSqlPreProcessContext ctx)
    {
        // Plain assignment-only means no column may be anything other than a local variable
        // assignment, so the loop below finds every assigned variable.
        return TSqlAssignmentSelectUtils.IsPlainAssignmentOnlySelect(node);
    }

    protected override void MarkVariablesAsNotBinding(SqlSelect node, TSqlPreProcessContext ctx)
    {
        foreach (SqlExpr column in node.SelectBody.Columns)
        {
            // Non-assignment columns are skipped, although the applicability check should leave
            // none.
            if (column is not TSqlLocalVariableAssignExpression localAssign)
            {
                continue;
            }

            // Without a binding manager nothing is recorded and the statement passes silently.
            ctx.BindingManager?.IgnoreSingleAccessBinding(localAssign.Variable, ctx.ItemInstance);
        }
    }
}
