/*
 * Handles the function calls that both IsScalarUdfCall and IsSourceString from the base replacer
 * accept. Each is replaced with the expression the inherited BuildResult builds from its first
 * argument, and that expression is tagged with the TSRF001TsqlScalarUdf issue.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting
{
    /// <summary>
    /// Converts ISNUMERIC over a scalar UDF call whose source is a string expression,
    /// and marks the converted output with an issue decoration.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlIsNumericStringInScalarUdfReplacer : TSqlIsNumericInScalarUdfBaseReplacer
    {
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
            => IsScalarUdfCall(node, context) && IsSourceString(node, context);

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            var arg = FunctionArgumentUtils.GetArgumentAt(node, 0);
            if (arg == null)
            {
                // With no first argument there is nothing to convert, so null is returned and no
                // issue decoration is added.
                return null;
            }
            var result = BuildResult(arg, context);
            // The decoration goes on the converted result, placed to its right, not on the
            // original node.
            EwiProcessor.AddEwiDecoration(
                convertedNode: result,
                context: context,
                issue: IssueName.TSRF001TsqlScalarUdf,
                position: CommentPos.Right);
            return result;
        }

    }
}
