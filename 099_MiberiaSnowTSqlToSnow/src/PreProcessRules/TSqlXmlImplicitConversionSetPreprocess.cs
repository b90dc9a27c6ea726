/*
 * Handles SET @variable = expression statements. When the variable is XML-typed, the expression is
 * passed to the shared helper, which marks it if it needs implicit conversion to XML.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlXmlImplicitConversionSetPreprocess : BaseSearchAstDelegate<TSqlSetLocalVariableStatement, TSqlPreProcessContext>
    {
        protected override void Visit(TSqlSetLocalVariableStatement node, TSqlPreProcessContext ctx)
        {
            // A missing expression or operator, or any operator kind other than plain assignment,
            // ends the check.
            if (!node.Expr.HasValue
                || !node.Operator.HasValue
                || node.Operator.Value.Kind != Operator.Assignment)
            {
                return;
            }

            if (!TSqlXmlImplicitConversion.IsVariableXmlTyped(node.VariableName.GetName(), ctx))
            {
                return;
            }

            TSqlXmlImplicitConversion.MarkWhenImplicitConversionNeeded(node.Expr.Value, true, ctx);
        }
    }
}
