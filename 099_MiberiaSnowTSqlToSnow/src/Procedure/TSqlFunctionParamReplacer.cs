/*
 * Replaces an @-variable expression with an @-name expression carrying the provider-transformed
 * name. It applies only in a table-valued function or in an embedded-in-function context; in any
 * other context the node is kept.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Common = Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionParamReplacer : TSqlSingleReplaceAstDelegate<TSqlAtNameExpr, SqlExprName, TSqlToSnowContext>
{
    private readonly ITSqlProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

    [ImportingConstructor]
    public TSqlFunctionParamReplacer(ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider)
    {
        this.ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
    }

    protected override bool IsApplicable(TSqlAtNameExpr node, TSqlToSnowContext context)
    {
        // Inline scalar function operate under a different contexts
        return  context.IsInTableValuedFunction || context is TSqlEmbeddedInFunctionContext;
    }

    protected override SqlExprName NewNode(TSqlAtNameExpr node, TSqlToSnowContext ctx)
    {
        // Unlike the function transformers above, which emit TSql.SingleNameExpr, this wraps the
        // transformed name with TSql.AtNameExpr.
        var transformedName = ProcedureVariableTransformationProvider.TransformTSqlName(node, ctx, false, null);
        return TSql.AtNameExpr(transformedName);
    }
}
