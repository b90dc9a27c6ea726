/*
 * Replaces a two-argument JSON_ARRAY_LENGTH call whose flag is a null expression with a literal
 * NULL, dropping the input entirely.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Handles the helper flag form when the flag is the literal NULL token.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSJsonArrayLengthNullFlagReplacer : RSJsonArrayLengthReplacerBase
    {
        /// <summary>
        /// High + 3 is the largest priority among the JSON_ARRAY_LENGTH replacers.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.High + 3;

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
        {
            // The false-flag and computed-flag replacers exclude null expressions themselves, so
            // none of them also matches this case.
            return IsVarcharJsonInput(node, context)
                && TryGetFlag(node, out var flag)
                && ExpressionUtils.IsNullExpression(flag);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext context)
        {
            return Sql.LiteralExpr(SqlLiteral.Null);
        }
    }
}
