/*
 * Rewrites a two-argument FROM_UTC_TIMESTAMP whose first argument resolves to a string-like type.
 * The string is cast to TIMESTAMP_NTZ and passed with the zone to the base class, which builds
 * CONVERT_TIMEZONE('UTC', zone, value) and rewrites 'GMT+n'-style zone literals.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Handles FROM_UTC_TIMESTAMP with STRING argument
    /// </summary>
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvFromUtcTimestampStringReplacer : HvFromUtcTimestampBaseReplacer
    {
        protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext context)
        {
            if (node.ArgumentList.Arguments.Count != 2)
                return false;

            var timestampExpr = FunctionArgumentUtils.GetArgumentAt(node, 0);
            // Unlike most of the sibling replacers, this one resolves the type from the argument
            // node itself rather than from its inner expression, passing the extra parameters null
            // and false.
            var tsKnd = context.TypeSolver.GetType(timestampExpr, key => context.SymbolResolver.GetSymbol(key), null, false);
            return tsKnd is not null && context.TypeSolver.IsStringAlikeType(tsKnd.Value);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            SqlArgumentBase timestampArg = FunctionArgumentUtils.GetArgumentAt(node, 0);
            SqlArgumentBase timezoneArg = FunctionArgumentUtils.GetArgumentAt(node, 1);

            // Parsing of the text is left to the cast in the generated SQL.
            SqlExpr timestampNtzExpr = CastToTimestampNtz(FunctionArgumentUtils.GetExpression(timestampArg));

            return BuildConvertTimezone(timestampNtzExpr, FunctionArgumentUtils.GetExpression(timezoneArg), ctx);
        }
    }
}
