/*
 * Holds the T-SQL form of the dynamic SQL helper, exported through MEF with a rowless-script
 * checker injected. TransformExecutedStringExpression runs the shared embedded-code transform and
 * then re-encodes the executed string's text literal. If the first stage fails, it returns false
 * and leaves the out value as that stage set it. AddExprIsSelectToContext updates two context
 * dictionaries on each variable assignment: the variable's string template, and whether its value
 * yields rows.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.DynamicSql;
using Miberia.Snow.TSqlToSnow.Utilities;
using System.ComponentModel.Composition;
using Miberia.Snow.TSqlToSnow.Utilities.Scripts;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Empty subclass used as the generic context type, both here and by TSqlExprCollector.
    /// </summary>
    public class CollectDynamicTSqlInfoContext : CollectDynamicSqlInfoContext
    {
    }

    [Export(typeof(IDynamicTSqlTransformationHelper))]
    public class DynamicTSqlTransformationHelper : DynamicSqlTransformationHelper<CollectDynamicTSqlInfoContext>, IDynamicTSqlTransformationHelper
    {
        private readonly ITSqlDynamicSqlRowlessScript rowlessScript;

        [ImportingConstructor]
        public DynamicTSqlTransformationHelper(ITSqlDynamicSqlRowlessScript rowlessScript)
        {
            this.rowlessScript = rowlessScript;
        }

        public static bool TransformExecutedStringExpression(
            SqlExpr expression,
            TSqlToSnowContext context,
            TSqlEmbeddedTransformer<TSqlToSnowContext> embeddedTransformer,
            out SqlExpr transformedExpr)
        {
            if (!TransformEmbeddedCodeExpression(expression, context, embeddedTransformer, out transformedExpr))
                return false;

            transformedExpr = TSqlDynamicSqlTextLiteralEncoder.EncodeExecutedString(
                expression,
                transformedExpr,
                context);
            return true;
        }

        public void AddExprIsSelectToContext(string variableName, SqlExpr expr, SqlExpr sourceExpr, TSqlToSnowContext ctx)
        {
            // The template is built from sourceExpr when given and from expr otherwise, and it may
            // draw on templates already stored for other variables.
            bool hasStringTemplate = TSqlDynamicSqlEmittedRowsHelper.TryBuildStringTemplate(
                sourceExpr ?? expr,
                ctx.VariableStringTemplates,
                out string stringTemplate);
            if (hasStringTemplate)
            {
                ctx.VariableStringTemplates[variableName] = stringTemplate;
            }
            else
            {
                // Removing the entry on failure drops a stale template left by an earlier
                // assignment to the same variable.
                ctx.VariableStringTemplates.Remove(variableName);
            }

            bool isSelect = TSqlDynamicSqlEmittedRowsHelper.IsSubQueryValue(expr);
            if (isSelect)
            {
                // A subquery value is row output unless its string template
                // is rowless.
                ctx.VariablesWithSelect[variableName] = !hasStringTemplate ||
                    !rowlessScript.IsRowless(stringTemplate);
            }
            else
            {
                // A value that is not a subquery is pretty-printed, and that text is checked for
                // row output.
                var prettyPrintResult = CommonUtils.PrettyPrint(expr, ctx.CurrentItem.Source.GetLocatorToken());
                ctx.VariablesWithSelect[variableName] = TSqlDynamicSqlEmittedRowsHelper.ReturnsRows(prettyPrintResult);
            }
        }
    }
}
