/*
 * Turns a DECLARE statement in a function body into a common table expression with one select
 * body. Each declared item is transformed into a column of that select body, and the CTE is named
 * after the function object name recorded for this statement, passed through the variable-name
 * transform. The CTE is added to the target only when such a name exists; otherwise the built
 * columns are never attached.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionDeclareStatementTransformer : TSqlBaseTransformer<SqlDeclareStatement, TSqlFunctionToSqlContext>
{
    private readonly IProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

    [ImportingConstructor]
    public TSqlFunctionDeclareStatementTransformer(IProcedureVariableTransformationProvider procedureVariableTransformationProvider)
    {
        ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
    }

    protected override void Transform(SqlDeclareStatement node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        // Set before the declarations are transformed, so anything reading CurrentObject during
        // that work sees this statement.
        ctx.CteNameManager.CurrentObject = node;
        var withBuilder = new SqlCommonTableExpression.Builder { Aas = true };
        var selectBodyBuilder = withBuilder
            .GetQueryBuilder<SqlSelect, SqlSelect.Builder>(SqlSelect.Factory)
            .GetSelectBodyBuilder<SfSelectBody, SfSelectBody.Builder>(SfSelectBody.Factory);

        // The cast assumes the declaration value is a comma list; any other node type throws here.
        // Every item writes into the same ColumnsBuilder, so the columns follow declaration order.
        foreach(var declaration in ((SqlDeclarationItemCommaList)node.Value.Value).List)
        {
            declaration.SetTarget(selectBodyBuilder.ColumnsBuilder, ctx);
        }

        // The CTE name is now the mangle of the variable name
        if(ctx.CteNameManager.FunctionObjectNames.TryGetValue(node, out var functionObject))
        {
            // The stored name is wrapped as a simple name for TransformName, and the returned name
            // is wrapped again as the CTE's query name.
            withBuilder.QueryName = Sql.SimpleName(ProcedureVariableTransformationProvider.TransformName(Sql.SimpleName(functionObject.Name), ctx));

            // Add the CTE expression
            target.AddCommonTableExpr<SqlCommonTableExpression, SqlCommonTableExpression.Builder>(withBuilder);
        }
    }
}
