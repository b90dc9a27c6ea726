/*
 * Rewrites UNIX_TIMESTAMP calls into Snowflake DATE_PART epoch-second expressions cast to INT. The
 * three concrete replacers share the UNIX_TIMESTAMP selection key and split calls by argument
 * count: with no arguments the replacer uses CURRENT_TIMESTAMP, with one it casts the string to
 * TIMESTAMP_NTZ, and with two it calls TO_TIMESTAMP_NTZ with a converted format. Calls with any
 * other argument count match none of these replacers and are not rewritten by them. Each path ends
 * in BuildDatePartEpochSecond, which also records the migration status.
 */
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.HvToSnow.Utilities;
using Miberia.Hv.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Base class for Hive UNIX_TIMESTAMP transformations.
    /// Hive: UNIX_TIMESTAMP() - current time as epoch seconds
    /// Snowflake: DATE_PART('epoch_second', CURRENT_TIMESTAMP)
    /// </summary>
    public abstract class HvUnixTimestampBaseReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, HvToSnowContext>
    {
        protected const string ToTimestampNtz = "TO_TIMESTAMP_NTZ";
        /// <summary>
        /// This is emitted as a bare name rather than a string literal, so the output reads
        /// DATE_PART(epoch_second, ...).
        /// </summary>
        protected const string EpochSecond = "epoch_second";

        protected override object SelectionKey => "UNIX_TIMESTAMP";

        protected SqlExpr BuildDatePartEpochSecond(SqlExpr timestampExpr, HvToSnowContext ctx)
        {
            // Every concrete replacer calls this method, so each rewrite marks the original call
            // as a Transformation.
            AssessmentDecorations.SetMigrationStatus(
                 (ISqlCompound)ctx.OriginalNode,
                 ctx.ItemInstance,
                 FunctionMigrationStatus.Transformation
             );
            // Build: DATE_PART('epoch_second', <timestamp>)
            var dateFunction = Sql.FunctionExpr(
                name: Sql.SingleNameExpr((SqlIdent)"DATE_PART"),
                argumentList: Sql.ArgumentList(new List<SqlArgumentBase> {
                    Sql.Argument(Sql.SingleNameExpr((SqlIdent)EpochSecond)),
                    Sql.Argument(timestampExpr)
                })
            );

            // Every path returns this INT cast wrapped around the DATE_PART call, so the final
            // shape is CAST(DATE_PART(epoch_second, <timestamp>) AS INT).
            return Sql.ExplicitCast(
                dateFunction,
                Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Int))
            );
        }

        /// <summary>
        /// Converts a Hive date/time format string to a Snowflake TO_TIMESTAMP_NTZ format.
        /// Returns a formatted literal
        /// </summary>
        protected static SqlExpr ConvertHiveFormatToSnowflake(SqlExpr formatExpr)
        {
            // Only literal formats can be translated. A column or any other expression is passed
            // through as is, and TO_TIMESTAMP_NTZ then receives it untranslated.
            if (formatExpr is not SqlLiteralExpr literal)
            {
                return formatExpr;            
            }
            // Trim removes every leading and trailing single or double quote, so a literal
            // 'yyyy-MM-dd' reaches the converter as yyyy-MM-dd.
            var hivePattern = literal.Literal.Text.Trim('\'', '"');
            var snowFlakeFormat = HvFormatUtils.ConvertToSnowflakeFormat(hivePattern);
            return Sql.LiteralExpr(snowFlakeFormat);
        }
    }

    /// <summary>
    /// Transforms UNIX_TIMESTAMP() to DATE_PART('epoch_second', CURRENT_TIMESTAMP)
    /// </summary>
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvUnixTimestampNoArgsReplacer : HvUnixTimestampBaseReplacer
    {
        /// <summary>
        /// The priority is Medium plus 10; the other two replacers do not override it.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Medium + 10;
        protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext context)
        {
            // This replacer takes zero arguments only. The sibling replacers take exactly one and
            // exactly two, so the counts never overlap and at most one of them applies to a given
            // call.
            return node.ArgumentList.Arguments.Count == 0;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            var currentTimestampFunc = Sql.FunctionExpr(
               name: Sql.SingleNameExpr((SqlIdent)"CURRENT_TIMESTAMP"),
               argumentList: Sql.ArgumentList(new List<SqlArgumentBase>{})
            );
            return BuildDatePartEpochSecond(currentTimestampFunc, ctx);
        }
    }

    /// <summary>
    /// Transforms UNIX_TIMESTAMP(string) to DATE_PART('epoch_second', CAST(string AS TIMESTAMP_NTZ))
    /// </summary>
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvUnixTimestampStringReplacer : HvUnixTimestampBaseReplacer
    {
        protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext context)
        {
            return node.ArgumentList.Arguments.Count == 1;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            var stringExpr = FunctionArgumentUtils.GetArgumentAt(node, 0);
            // A one-argument call has no format, so it relies on the cast's own parsing of the
            // string.
            var castExpr = Sql.ExplicitCast((SqlExpr)stringExpr, Sql.DateTimeType(Sql.TimestampNTZ()));
            return BuildDatePartEpochSecond(castExpr, ctx);
        }

    }

    /// <summary>
    /// Transforms UNIX_TIMESTAMP(string, format) to DATE_PART('epoch_second', TO_TIMESTAMP_NTZ(string, format))
    /// </summary>
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvUnixTimestampWithFormatReplacer : HvUnixTimestampBaseReplacer
    {
        protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext context)
        {
            return node.ArgumentList.Arguments.Count == 2;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            var stringExpr = FunctionArgumentUtils.GetArgumentAt(node, 0);
            // The second argument is unwrapped to its expression before conversion, while the
            // first argument is passed through unchanged.
            var formatExpr = ConvertHiveFormatToSnowflake(
                FunctionArgumentUtils.GetExpression(
                    FunctionArgumentUtils.GetArgumentAt(node, 1)
                )
            );
            var toDateCall = Sql.FunctionExpr(
                name: Sql.SingleNameExpr((SqlIdent)ToTimestampNtz),
                argumentList: Sql.ArgumentList(new List<SqlArgumentBase> {
                    Sql.Argument(stringExpr),
                    Sql.Argument(formatExpr)
                })
            );
            return BuildDatePartEpochSecond(toDateCall, ctx);
        }
    }
}
