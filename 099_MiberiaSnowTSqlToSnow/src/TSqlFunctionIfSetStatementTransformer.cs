/*
 * Handles a SET with an operator inside an IF in a function body. Instead of building a CTE, it
 * emits the stored compound-assignment expansion directly into the target. The target must be an
 * expression slot. IsApplicable requires the IF context, an operator and a stored expansion.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionIfSetStatementTransformer : TSqlBaseTransformer<TSqlSetLocalVariableStatement, TSqlFunctionToSqlContext>
{
    protected override bool IsApplicable(TSqlSetLocalVariableStatement delegator, TSqlFunctionToSqlContext context)
    {
        return context.IsInsideIf
            && delegator.Operator.HasValue
            && context.CompoundAssignments.StoredValue(delegator) is not null;
    }

    protected override void Transform(TSqlSetLocalVariableStatement node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        var expression = ctx.CompoundAssignments.StoredValue(node);

        // With no stored expansion nothing is emitted.
        if (expression == null)
        {
            return;
        }

        // The AS clause gets the variable name below. The surrounding SqlExprAlias builder is not
        // kept in a variable.
        var aliasBuilder = new SqlExprAlias.Builder().GetAliasBuilder<SqlAsClause, SqlAsClause.Builder>(SqlAsClause.Factory);
        aliasBuilder.Aas = true;

        // Set before the variable name is transformed, so the name transform sees this statement
        // as current.
        ctx.CteNameManager.CurrentObject = node;

        // Transform the variable name
        node.VariableName.SetTarget(aliasBuilder.GetNameSlot(),
                    defaultValue: SqlDefaults.DefaultName,
                    ctx);

        // A target that is not an SqlExpr slot receives nothing.
        if (target is IBuilderSlot<SqlExpr> exprSlot)
        {
            TSqlCompoundAssignmentExpansions.SetConvertedValue(node, expression, exprSlot, ctx);
        }
    }
}
