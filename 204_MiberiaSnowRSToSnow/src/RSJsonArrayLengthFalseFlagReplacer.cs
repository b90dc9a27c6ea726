/*
 * Rewrites JSON_ARRAY_LENGTH(input, flag) whose flag is a literal other than true or NULL into
 * ARRAY_SIZE(PARSE_JSON(input)), so malformed JSON raises an error instead of yielding NULL.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Handles the helper flag form when the flag is literal false.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSJsonArrayLengthFalseFlagReplacer : RSJsonArrayLengthReplacerBase
    {
        public override PriorityLevel SCPriority => PriorityLevel.High + 1;

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
        {
            // Any non-true literal qualifies, so false, 0 or 'no' all take this path; the true
            // check ignores case.
            return IsVarcharJsonInput(node, context)
                && TryGetFlag(node, out var flag)
                && flag is SqlLiteralExpr
                && !ExpressionUtils.IsNullExpression(flag)
                && !IsTrueLiteral(flag);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext context)
        {
            if (!TryGetInput(node, out var input))
            {
                // TryGetInput fails on argument lists of the wrong shape, and then null is
                // returned.
                return null;
            }

            return CreateArraySize(CreateParseCall(input, "PARSE_JSON"));
        }
    }
}
