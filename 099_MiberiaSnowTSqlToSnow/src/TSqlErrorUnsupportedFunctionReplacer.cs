/*
 * Keeps ERROR_LINE and ERROR_PROCEDURE calls unchanged in the output but decorates each with a
 * function-not-supported warning naming the function.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Functions;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Marks error functions that have no supported replacement
    /// </summary>
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlErrorUnsupportedFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
    {
        protected override object[] GetSelectionKeys()
        {
            return new[] { TSqlFunctionNames.ErrorLine, TSqlFunctionNames.ErrorProcedure };
        }

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // This override accepts any unqualified call with one of the two names, with no check
            // on arguments or on procedure scope.
            return TSqlFunctionIdentity.HasUnqualifiedName(node);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            var functionName = node.GetFunctionName();
            // The warning text is the name as GetFunctionName returns it plus a suffix: a call
            // named ERROR_LINE gives ERROR_LINE FUNCTION.
            var norvevex = $"{functionName} FUNCTION";
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.FunctionNotSupported, default, norvevex);
            // The same node object is returned, so the call stays as written apart from the
            // attached decoration.
            return node;
        }
    }
}
