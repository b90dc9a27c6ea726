/*
 * Replaces a datetime value with a time zone given by an interval specifier with
 * CONVERT_TIMEZONE(interval, 'UTC', value). Time zones given by any other kind of specifier are
 * not matched.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgDateTimeFactorReplacer
        : SingleReplaceAstDelegate<SqlDateTimeFactor, SqlFunctionExpr, PgToSnowContext>
    {
        /// <summary>
        /// Only interval-based specifiers qualify, and the cast in NewNode depends on this check.
        /// </summary>
        protected override bool IsApplicable(SqlDateTimeFactor node, PgToSnowContext ctx)
            => node.TimeZone.Specifier is SqlIntervalTimeZoneSpecifier;

        protected override SqlFunctionExpr NewNode(SqlDateTimeFactor node, PgToSnowContext ctx)
        {
            var specifier = (SqlIntervalTimeZoneSpecifier)node.TimeZone.Specifier;

            // Argument order matters: the interval comes first, the literal UTC second and the
            // original primary value third.
            var argumentList = new List<SqlArgumentBase>()
            {
                Sql.Argument(specifier.Interval),
                Sql.Argument(Sql.LiteralExpr("UTC")),
                Sql.Argument(node.Primary)
            };

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("CONVERT_TIMEZONE"),
                Sql.ArgumentList(argumentList));
        }
    }
}
