/*
 * Rewrites JSON_ARRAY_LENGTH(input, true) into ARRAY_SIZE(TRY_PARSE_JSON(input)), so malformed
 * JSON yields NULL instead of an error.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Handles the helper flag form when the flag is literal true.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSJsonArrayLengthTrueFlagReplacer : RSJsonArrayLengthReplacerBase
    {
        /// <summary>
        /// This sits between the null-flag (High + 3) and false-flag (High + 1) priorities.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.High + 2;

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
        {
            // A null flag is not a true literal; it goes to the null-flag replacer instead.
            return IsVarcharJsonInput(node, context)
                && TryGetFlag(node, out var flag)
                && IsTrueLiteral(flag);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext context)
        {
            if (!TryGetInput(node, out var input))
            {
                // This is reached when the input argument cannot be read.
                return null;
            }

            return CreateArraySize(CreateParseCall(input, "TRY_PARSE_JSON"));
        }
    }
}
