using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.RSToSnow {
    /// <summary>
    /// Flags Redshift <c>SUBSTRING</c>/<c>SUBSTR</c> calls whose value
    /// argument has the VARBYTE type.  Snowflake's <c>SUBSTR</c>/<c>SUBSTRING</c>
    /// family works on text, so such calls are kept as written and
    /// decorated with an issue.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSSubstringFunctionReplacer :
        SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext> {
        /// <inheritdoc />
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <inheritdoc />
        protected override object[] GetSelectionKeys()
            => ["SUBSTRING", "SUBSTR"];

        /// <inheritdoc />
        protected override bool IsApplicable(
            SqlFunctionExpr node, RSToSnowContext context)
            => IsVarbyteType(node, context);

        /// <inheritdoc />
        protected override SqlFunctionExpr NewNode(
            SqlFunctionExpr node, RSToSnowContext ctx) {
            // The call is returned unchanged and only gets the issue decoration.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.MSCEWI);
            return node;
        }

        /// <summary>
        /// Returns <see langword="true" /> when the value of the first
        /// argument is an inline <c>::VARBYTE</c> cast or an expression
        /// whose type is VARBYTE.
        /// </summary>
        protected bool IsVarbyteType(SqlFunctionExpr node, RSToSnowContext context) {
            // A call with no arguments, or whose first argument has no value expression, is not
            // VARBYTE and falls through to other rules.
            if (node.ArgumentList.Arguments.First is not { } firstArgument
                || RSSubstringUtils.GetValueExpression(firstArgument) is not { } value) {
                return false;
            }

            // Either an explicit cast or a resolved type is enough to count as VARBYTE.
            return RSSubstringUtils.IsVarbyteCast(value)
                || RSSubstringUtils.IsVarbyteTyped(value, context);
        }
    }
}
