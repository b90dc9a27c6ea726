/*
 * Handles a SELECT nested in a function block by passing it, together with the function context,
 * to the injected scalar-select-to-CTE transformer. It returns that single expression and always
 * reports success.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

[Export(typeof(INestedStatementTransformer))]
public class TSqlNestedScalarSelectTransformer : NestedStatementTransformer<SqlSelect, SqlExpr>
{
    private readonly TSqlScalarSelectToCteTransformer scalarSelectToCteTransformer;

    [ImportingConstructor]
    public TSqlNestedScalarSelectTransformer(TSqlScalarSelectToCteTransformer scalarSelectToCteTransformer)
    {
        this.scalarSelectToCteTransformer = scalarSelectToCteTransformer;
    }
    
    public override bool Transform(
        SqlSelect source, 
        NestedStatementContext context,
        out SqlExpr result)
    {
        result = scalarSelectToCteTransformer.TransformScalarSelect(source, context.FunctionToSqlContext);
        return true;
    }
}
