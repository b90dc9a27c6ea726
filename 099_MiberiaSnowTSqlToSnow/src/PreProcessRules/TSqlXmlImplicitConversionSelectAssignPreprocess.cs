/*
 * Checks each SELECT column of the form @variable = expression. When the variable is XML-typed,
 * the expression is handed to the shared helper, which marks it if an implicit conversion to XML
 * is needed. Columns of any other form are ignored.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlXmlImplicitConversionSelectAssignPreprocess : BaseSearchAstDelegate<TSqlSelectBody, TSqlPreProcessContext>
    {
        protected override void Visit(TSqlSelectBody node, TSqlPreProcessContext ctx)
        {
            foreach (var column in node.Columns)
            {
                if (column is not TSqlLocalVariableAssignExpression localVariableAssignment
                    || localVariableAssignment.Variable is not TSqlAtNameExpr variableExpression)
                {
                    continue;
                }

                var variableName = variableExpression.GetName();
                if (TSqlXmlImplicitConversion.IsVariableXmlTyped(variableName, ctx))
                {
                    // True tells the helper that the target is XML; the variable check above has
                    // already established that.
                    TSqlXmlImplicitConversion.MarkWhenImplicitConversionNeeded(localVariableAssignment.Expression, true, ctx);
                }
            }
        }
    }
}
