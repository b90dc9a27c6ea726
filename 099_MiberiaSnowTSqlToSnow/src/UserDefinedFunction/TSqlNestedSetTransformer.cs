/*
 * Converts a SET of a local variable nested in a function block into a `value AS name` expression.
 * The value is the expression stored for this statement in CompoundAssignments. When nothing is
 * stored, an empty result is returned with false. Otherwise the statement becomes the CTE name
 * manager's current object, the value is transformed, and the variable name is registered against
 * that object.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

[Export(typeof(INestedStatementTransformer))]
public class TSqlNestedSetTransformer : NestedStatementTransformer<TSqlSetLocalVariableStatement, SqlExpr>
{
    public override bool Transform(TSqlSetLocalVariableStatement source, NestedStatementContext context, out SqlExpr[] result)
    {
        // The value is looked up by statement, so a SET with no stored assignment emits nothing at
        // all.
        var expressionToTransform = context.FunctionToSqlContext.CompoundAssignments.StoredValue(source);
        if (expressionToTransform == null)
        {
            result = new SqlExpr[] { };
            return false;
        }
        
        var expressions = new List<SqlExpr>();
        // CurrentObject is set before the registration below, so the name is attached to this SET.
        context.FunctionToSqlContext.CteNameManager.CurrentObject = source;

        var name = source.VariableName;
        if (source.VariableName is TSqlAtName tSqlAtName)
        {
            // Only @-names are mapped to their transformed simple name. Other names are used as
            // they are.
            name = TSqlToSnowTransformationUtilities.GetTransformedSimpleName(tSqlAtName, context.FunctionToSqlContext);
        }
        
        var expression = (IAst)expressionToTransform;
        // The value is passed by ref because the transform may replace the node. The alias wraps
        // whatever comes back.
        TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(ref expression, context.FunctionToSqlContext);
        expressions.Add(SqlEmit.Instance.ExprAlias((SqlExpr)expression, SqlEmit.Instance.AsClause(SqlEmit.Instance.SimpleName((SqlIdent)name.GetName()))));
        context?.FunctionToSqlContext?.CteNameManager.AddVariableToObjectList(
            context.FunctionToSqlContext.CteNameManager.CurrentObject,
            name.GetName());
        
        result = expressions.ToArray();
        return result.Any();
    }
}
