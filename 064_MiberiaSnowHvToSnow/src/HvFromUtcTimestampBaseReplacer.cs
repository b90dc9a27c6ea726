using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Shared base for the FROM_UTC_TIMESTAMP replacers; subclasses differ only in how the first
    /// argument is turned into a timestamp before the shared CONVERT_TIMEZONE call is built.
    /// </summary>
    public abstract class HvFromUtcTimestampBaseReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, HvToSnowContext>
    {
        private const string TimezoneParameter = "timezone";

        /// <summary>
        /// All subclasses share this key, so which one fires is decided by IsApplicable and
        /// SCPriority.
        /// </summary>
        protected override object SelectionKey => "FROM_UTC_TIMESTAMP";

        protected SqlExpr BuildConvertTimezone(SqlExpr timestampExpr, SqlExpr timezoneExpr, HvToSnowContext ctx)
        {
            var node = BuildConvertTimezoneCore(timestampExpr, timezoneExpr, ctx);
            // A column or expression zone cannot be mapped at conversion time, so the node is
            // flagged; a literal or a NULL zone needs no warning.
            if (timezoneExpr is not SqlLiteralExpr && !ExpressionUtils.IsNullExpression(timezoneExpr)) EwiProcessor.AddEwiDecoration(node, ctx, IssueName.FunctionParameterNotSupported, CommentPos.Left, TimezoneParameter);
            return node;
        }

        private SqlFunctionExpr BuildConvertTimezoneCore(SqlExpr timestampExpr, SqlExpr timezoneExpr, HvToSnowContext ctx)
        {
            // Marked as a productivity replacement on every path, including NULL input.
            Assessment.Decorations.AssessmentDecorations.SetMigrationStatus((ISqlCompound)ctx.OriginalNode, ctx.ItemInstance, Assessment.FunctionMigrationStatus.Transformation);

            // Runs before the argument list is built, so a literal like 'GMT+5' reaches
            // CONVERT_TIMEZONE as 'Etc/GMT-5'.
            var timezoneArgument = ConvertGmtOffset(timezoneExpr);

            // Convert the input timestamp directly to the target timezone.
            // The hardcoded UTC source preserves the semantics: "interpret this timestamp as UTC,
            // then show what local time it is in the target timezone".
            var convertArgs = new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.LiteralExpr("UTC")),
                Sql.Argument(timezoneArgument),
                Sql.Argument(timestampExpr)
            };

            return Sql.FunctionExpr(Sql.SingleNameExpr("CONVERT_TIMEZONE"), Sql.ArgumentList(convertArgs));
        }

        /// <summary>
        /// With useMilliseconds the value is read as epoch milliseconds via scale 3, e.g.
        /// 1700000000000 gives the same instant as 1700000000 seconds without it.
        /// </summary>
        protected static SqlExpr BuildToTimestampNtz(SqlExpr valueExpr, bool useMilliseconds)
        {
            var toTimestampNtzArgs = new List<SqlArgumentBase>
            {
                Sql.Argument(valueExpr)
            };

            if (useMilliseconds)
            {
                toTimestampNtzArgs.Add(Sql.Argument(Sql.LiteralExpr(3))); // Millisecond precision
            }

            return Sql.FunctionExpr(Sql.SingleNameExpr("TO_TIMESTAMP_NTZ"), Sql.ArgumentList(toTimestampNtzArgs));
        }

        protected static SqlExpr CastToTimestampNtz(SqlExpr expr)
        {
            return Sql.ExplicitCast(expr, Sql.DateTimeType(Sql.TimestampNTZ()));
        }

        // Converts Hive-style GMT offsets (e.g. 'GMT+5', 'GMT-3') to POSIX-compatible
        // Etc/GMT timezone identifiers. Note that the POSIX Etc/GMT identifiers use inverted signs:
        // Hive 'GMT+5' = UTC+5 = Etc/GMT-5 (in the POSIX convention)
        // Hive 'GMT-3' = UTC-3 = Etc/GMT+3 (in the POSIX convention)
        private static readonly Regex GmtOffsetPattern = new(@"^GMT([+-])(\d+)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Non-literal zones and literals not shaped like GMT±N come back unchanged, e.g. 'UTC' or
        /// 'America/New_York'.
        /// </summary>
        private static SqlExpr ConvertGmtOffset(SqlExpr timezoneExpr)
        {
            if (timezoneExpr is not SqlLiteralExpr literalExpr)
                return timezoneExpr;

            // Quotes are stripped before matching; the replacement literal is built from the bare
            // text.
            var literalValue = literalExpr.Literal.Text.Trim('\'', '"');
            var match = GmtOffsetPattern.Match(literalValue);
            if (!match.Success)
                return timezoneExpr;

            var sign = match.Groups[1].Value;
            var hours = match.Groups[2].Value.TrimStart('0');
            if (hours.Length == 0) hours = "0";
            // Sign flip, e.g. 'GMT-3' becomes 'Etc/GMT+3'; leading zeros are dropped, so
            // 'GMT+05' gives 'Etc/GMT-5'.
            var negatedSign = sign == "+" ? "-" : "+";
            var posixTimezone = $"Etc/GMT{negatedSign}{hours}";

            return Sql.LiteralExpr(posixTimezone);
        }
    }
}
