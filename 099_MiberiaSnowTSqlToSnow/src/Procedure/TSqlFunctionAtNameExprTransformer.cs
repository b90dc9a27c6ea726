/*
 * Rewrites an @-variable expression in a function into a plain single-name expression named by the
 * variable transformation provider. No scope, CTE or assignment lookup is done; the result is
 * added to the target slot directly.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionAtNameExprTransformer : TSqlBaseTransformer<TSqlAtNameExpr, TSqlFunctionToSqlContext>
{
    private readonly IProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    [ImportingConstructor]
    public TSqlFunctionAtNameExprTransformer(IProcedureVariableTransformationProvider procedureVariableTransformationProvider)
    {
        this.ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
    }

    protected override void Transform(TSqlAtNameExpr node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        // Only the variable's text is passed, wrapped as a simple SQL name.
        var transformedName = ProcedureVariableTransformationProvider.TransformName(Sql.SimpleName(node.Name.Text), ctx);
        var expr = TSql.SingleNameExpr(transformedName);
        target.AddNode(expr);
    }
}
