/*
 * Rewrites single-argument JSON_ARRAY_LENGTH on a varchar or JSON_SERIALIZE input into
 * ARRAY_SIZE(PARSE_JSON(input)).
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Replaces RS's JSON_ARRAY_LENGTH(value) helper calls with Snowflake parse + ARRAY_SIZE.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSJsonArrayLengthOneArgReplacer : RSJsonArrayLengthReplacerBase
    {
        /// <summary>
        /// Requiring exactly one argument keeps this apart from the flag replacers, which all need
        /// two; no SCPriority override is made here.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
        {
            return node.ArgumentList.Arguments.Count == 1
                && IsVarcharJsonInput(node, context);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext context)
        {
            if (!TryGetInput(node, out var input))
            {
                // This is reached only if the lone argument is not an SqlArgument or has no
                // expression.
                return null;
            }

            return CreateArraySize(CreateParseCall(input, "PARSE_JSON"));
        }
    }
}
