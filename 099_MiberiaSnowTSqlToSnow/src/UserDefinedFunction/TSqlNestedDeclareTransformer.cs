/*
 * Turns a DECLARE nested in a function block into one `value AS name` expression for each declared
 * variable that has an initializer. The statement becomes the CTE name manager's current object.
 * Each initializer is run through the function-level Snow transform, and each name is registered
 * against that object. The method returns true only when at least one expression was produced.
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
public class TSqlNestedDeclareTransformer : NestedStatementTransformer<SqlDeclareStatement, SqlExpr>
{
    public override bool Transform(
        SqlDeclareStatement source, 
        NestedStatementContext context,
        out SqlExpr[] result)
    {
        // This is set before the loop so that every AddVariableToObjectList call below attaches to
        // this DECLARE.
        context.FunctionToSqlContext.CteNameManager.CurrentObject = source;
        var expressions = new List<SqlExpr>();
        // The cast requires the declaration value to be a SqlDeclarationItemCommaList. Any other
        // value throws InvalidCastException.
        foreach (var declaration in ((SqlDeclarationItemCommaList)source.Value.Value).List)
        {
            // A declaration without an initializer, such as DECLARE @x INT, yields no expression
            // and no registration.
            if (declaration is TSqlLocalVariableDeclare localVariableDeclare
                && localVariableDeclare.AssignExpression.HasValue)
            {
                var name = localVariableDeclare.VariablesNames.Names.First;
                // Only @-names are mapped to their transformed simple name. Other names are kept
                // as they are.
                if (localVariableDeclare.VariablesNames.Names.First is TSqlAtName tSqlAtName)
                {
                    name = TSqlToSnowTransformationUtilities.GetTransformedSimpleName(tSqlAtName, context.FunctionToSqlContext);
                }
                
                IAst snowValue = localVariableDeclare.AssignExpression.Value.Value;
                // The value is passed by ref because the transform may replace the node. The alias
                // below uses whatever it returns.
                TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(ref snowValue, context.FunctionToSqlContext);
                expressions.Add(SqlEmit.Instance.ExprAlias(
                    (SqlExpr)snowValue,
                    SqlEmit.Instance.AsClause(SqlEmit.Instance.SimpleName((SqlIdent)name.GetName()))));
                
                context?.FunctionToSqlContext?.CteNameManager
                    .AddVariableToObjectList(context.FunctionToSqlContext.CteNameManager.CurrentObject, name.GetName());
            }
        }
        result = expressions.ToArray();
        // Example: DECLARE @a INT = 1, @b INT yields one expression, `1 AS <name of @a>`, and
        // returns true.
        return result.Any();
    }
}
