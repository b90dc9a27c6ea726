/*
 * Turns two-argument DATE_FORMAT calls into TO_VARCHAR in four steps: it resolves the date
 * argument's type, casts the date when that type is a string, converts a literal format pattern,
 * and assembles the new call. NewNode drives these steps in order. TransformDateArgument is a
 * virtual hook that lets subclasses change how the date is adapted. BuildToVarchar also records
 * the direct-migration status, so every path that builds the call updates the assessment data. A
 * non-literal format is passed through and flagged with an issue.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.HvToSnow.Utilities;
using Miberia.Snow.Issues;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Converts Hive/Spark DATE_FORMAT(date, format) to Snowflake TO_VARCHAR(date, format).
    ///
    /// IMPORTANT: Snowflake's TO_VARCHAR REQUIRES a TIMESTAMP/DATE/TIME input,
    /// so the date argument is always cast to TIMESTAMP_NTZ when it's a STRING,
    /// because Hive implicitly converts STRING to DATE internally.
    ///
    /// Examples:
    ///   DATE_FORMAT(CAST('2024-01-15' AS DATE), 'yyyy-MM') ->
    ///     TO_VARCHAR(CAST('2024-01-15' AS DATE), 'YYYY-MM')
    ///
    ///   DATE_FORMAT(CURRENT_DATE(), 'yyyy-MM') ->
    ///     TO_VARCHAR(CURRENT_DATE(), 'YYYY-MM')
    ///
    ///   DATE_FORMAT('2024-01-15', 'yyyy-MM') ->
    ///     TO_VARCHAR(CAST('2024-01-15' AS TIMESTAMP_NTZ), 'YYYY-MM')  // String needs cast!
    /// </summary>
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvDateFormatBaseReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, HvToSnowContext>
    {
        /// <summary>
        /// This text is attached to the issue raised when the format argument is not a literal.
        /// </summary>
        private const string FormatParameter = "format";

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override object SelectionKey => "DATE_FORMAT";

        /// <summary>
        /// Only calls with exactly two arguments qualify, which lets NewNode read positions 0 and 1
        /// without further checks.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext ctx) => node.ArgumentList.Arguments.Count == 2;

        protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            SqlArgumentBase dateArg = node.GetArgumentAt(0);
            SqlExpr formatExpr = node.GetArgumentAt(1).GetExpression();

            // The type may fail to resolve. In that case null is passed on and no cast is added.
            SqlSymbolType referenceDatatype = ctx.TypeSolver.GetType(dateArg, key => ctx.SymbolResolver.GetSymbol(key));

            SqlExpr transformedDateExpr = TransformDateArgument(dateArg.GetExpression(), referenceDatatype?.Value, ctx);

            SqlExpr snowflakeFormat = ConvertHiveFormatToSnowflake(formatExpr);

            SqlExpr castToVarcharExpr = BuildToVarchar(transformedDateExpr, snowflakeFormat, ctx);

            // A column or computed format cannot be converted at translation time, so it is copied
            // unchanged and flagged. An explicit NULL format is not flagged.
            if (formatExpr is not SqlLiteralExpr && !ExpressionUtils.IsNullExpression(formatExpr))
                EwiProcessor.AddEwiDecoration(castToVarcharExpr, ctx, IssueName.QuestionableTypeAssumed, CommentPos.Right, FormatParameter);

            return castToVarcharExpr;
        }

        protected virtual SqlExpr TransformDateArgument(SqlExpr dateExpr, SqlType? type, HvToSnowContext ctx)
        {
            // Membership in the mapping's string types decides whether to cast. An unresolved type
            // or a date-like type leaves the expression unchanged.
            if (type.HasValue && ctx.Mappings.StringTypes.Contains(type.Value))
                return CastToTimestampNtz(dateExpr);

            return dateExpr;
        }

        protected SqlExpr BuildToVarchar(SqlExpr dateExpr, SqlExpr formatExpr, HvToSnowContext ctx)
        {
            AssessmentDecorations.SetMigrationStatus(ctx.OriginalNode as ISqlNodeWithSignature, ctx.ItemInstance, FunctionMigrationStatus.Direct);

            List<SqlArgumentBase> newArguments = [Sql.Argument(dateExpr), Sql.Argument(formatExpr)];
            return Sql.FunctionExpr(Sql.SingleNameExpr("TO_VARCHAR"), Sql.ArgumentList(newArguments));
        }

        protected static SqlExpr ConvertHiveFormatToSnowflake(SqlExpr formatExpr)
        {
            if (formatExpr is not SqlLiteralExpr literalExpr)
                return formatExpr;

            // Surrounding quote characters of either kind are stripped before the pattern is
            // mapped to Snowflake notation, so 'yyyy-MM' becomes yyyy-MM.
            var hiveFormat = literalExpr.Literal.Text.Trim('\'', '"');
            string snowflakeFormat = HvFormatUtils.ConvertToSnowflakeFormat(hiveFormat);

            return Sql.LiteralExpr(snowflakeFormat);
        }

        /// <summary>
        /// Creates CAST(expr AS TIMESTAMP_NTZ).
        /// </summary>
        protected static SqlExpr CastToTimestampNtz(SqlExpr expr)
            => Sql.ExplicitCast(expr, Sql.DateTimeType(Sql.TimestampNTZ()));
    }
}
