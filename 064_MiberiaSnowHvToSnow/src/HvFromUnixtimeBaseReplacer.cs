/*
 * Shared base for FROM_UNIXTIME rewrites: it selects calls by that name and leaves the
 * argument-count check to subclasses through IsApplicable. Subclasses pass the epoch expression
 * and a format to BuildToVarchar, which marks the original node as transformed and returns
 * TO_VARCHAR(TO_TIMESTAMP_NTZ(expr), format).
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.HvToSnow.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Base implementation for FROM_UNIXTIME() replacers.
    /// Converts Hive's FROM_UNIXTIME() to Snowflake's TO_VARCHAR(TO_TIMESTAMP_NTZ(...), format)
    /// </summary>
    public abstract class HvFromUnixtimeBaseReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, HvToSnowContext>
    {
        /// <summary>
        /// Snowflake pattern used when the call gives no format of its own.
        /// </summary>
        protected const string DefaultSnowflakeFormat = "YYYY-MM-DD HH24:MI:SS";

        protected override object SelectionKey => "FROM_UNIXTIME";

        protected SqlExpr BuildToVarchar(SqlExpr timestampExpr, SqlExpr formatExpr, HvToSnowContext ctx)
        {
            AssessmentDecorations.SetMigrationStatus(
                ctx.OriginalNode as ISqlNodeWithSignature,
                ctx.ItemInstance,
                FunctionMigrationStatus.Transformation
            );
            
            // The epoch value is first made a timestamp without time zone, then rendered as text
            // with the given format.
            SqlFunctionExpr toTimestamp = Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_TIMESTAMP_NTZ"),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(timestampExpr) })
            );
            
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_VARCHAR"),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(toTimestamp), Sql.Argument(formatExpr) })
            );
        }

        protected static SqlExpr ConvertHiveFormatToSnowflake(SqlExpr formatExpr)
        {
            // Transform format string to snowflake
            if (formatExpr is not SqlLiteralExpr literalExpr)
            {
                // A non-literal format, such as a column, is passed through unchanged, so its
                // pattern text is not translated.
                return formatExpr;
            }

            // Trim strips leading and trailing single and double quotes, so 'yyyy-MM-dd' and
            // "yyyy-MM-dd" reach the converter as the same bare pattern.
            var convertedFormat = HvFormatUtils.ConvertToSnowflakeFormat(literalExpr.Literal.Text.Trim('\'', '"'));
            return Sql.LiteralExpr(convertedFormat);
        }
    }
}
