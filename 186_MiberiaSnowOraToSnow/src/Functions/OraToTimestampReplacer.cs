/*
 * Rebuilds TO_TIMESTAMP and TO_TIMESTAMP_TZ calls for the shared casting-function base and
 * supplies that base with the format lists overridden here. CreateResultFunction expands the exact
 * YYYYMMDDSSSSS format into a date plus seconds-since-midnight expression. Every other call is
 * rebuilt under its own name with the source, the optional format and, unless ignorable, the NLS
 * argument.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Replaces Oracle TO_TIMESTAMP function calls
    /// </summary>
    [Export("Ora->Snow", typeof (IExtensibleAstDelegate))]
    public class OraToTimestampReplacer : OraCastingFunctionBaseReplacer
    {
        protected override object[] GetSelectionKeys() => new object[]
        {
            "TO_TIMESTAMP",
            "TO_TIMESTAMP_TZ",
        };

        protected override string[] UnsupportedFormats { get; } = {
                "FX", "FM", "J", "DDD", "MONTH", "RM", "RR", "RRRR", "SSSSS", "Y,YYY", "DS", "DL", "TZR", "X"
            };
        
        /// <summary>
        /// YYYYMMDDSSSSS is listed here even though SSSSS is unsupported, and CreateResultFunction
        /// has a dedicated expansion for exactly this format.
        /// </summary>
        protected override string[] RewrittenFormats { get; } = {
                "YYYYMMDDSSSSS",
            };
        
        protected override SqlFunctionExpr CreateResultFunction(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var sourceArg = node.GetArgumentAt(0);
            if (sourceArg is null)
            {
                // With no first argument the node is returned unchanged.
                return node;
            }

            // Example: TO_TIMESTAMP(val, 'YYYYMMDDSSSSS') takes this branch, while a format with
            // any other text goes to the generic rebuild.
            if (OraCompoundDateFormatUtils.HasPlainValueArgument(node)
                && OraCompoundDateFormatUtils.TryGetExactFormat( node, "YYYYMMDDSSSSS", out var secondsSinceMidnightFormat ) )
            {
                return OraCompoundDateFormatUtils.BuildDateAndSecondsSinceMidnight(
                    node,
                    sourceArg.GetExpression(),
                    secondsSinceMidnightFormat );
            }

            // Computed up front and used only to decide whether the third argument is kept.
            var ignlot = OraNlsParameterUtils.IsIgnorableNlsParam(node);
            // The source goes through ToRegularArgument, while the format and NLS arguments are
            // added as they are.
            var replaceArgs = new List<SqlArgumentBase>()
            {
                sourceArg.ToRegularArgument()
            };
            var formatArg = node.GetArgumentAt(1);
            if (formatArg is not null)
            {
                replaceArgs.Add(formatArg);
            }
            var nlsArg = node.GetArgumentAt(2);
            if (nlsArg is not null && ignlot == false)
            {
                replaceArgs.Add(nlsArg);
            }

            // The original name is reused, so TO_TIMESTAMP_TZ stays TO_TIMESTAMP_TZ; arguments
            // after the third are dropped.
            var result = Sql.FunctionExpr( node.Name, SqlEmit.Instance.ArgumentList( replaceArgs ) );
            return result;
        }

    }
}
