using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utilities;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Translates TSQL SYSDATETIMEOFFSET() to
    /// <c>CAST(CURRENT_TIMESTAMP AS TIMESTAMP_TZ(7))</c>.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSysdatetimeoffsetFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// Seven fractional digits keep the cast result at 100-nanosecond precision.
        /// </summary>
        private const int TimePrecision = 7;
        private const string Sysdatetimeoffset = "SYSDATETIMEOFFSET";
        private const string Timestamp = "CURRENT_TIMESTAMP";

        public override PriorityLevel SCPriority => PriorityLevel.Upper;
        /// <summary>
        /// The selection key makes this replacer fire only on calls named SYSDATETIMEOFFSET.
        /// </summary>
        protected override object SelectionKey => Sysdatetimeoffset;

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // When the column DEFAULT cast rule owns this expression,
            // a bare CURRENT_TIMESTAMP is emitted and that rule adds the cast.
            if (TSqlDatetimeDefaultCastUtility
                .IsColumnDefaultCastOwnedByColumnRule(ctx))
                return Sql.FunctionExpr(
                    TSql.SingleNameExpr(Timestamp), null);
            // Outside the column DEFAULT case the cast is emitted here, so the result always
            // carries a time zone and precision 7.
            return EmitTimestampTzCast();
        }

        /// <summary>
        /// Emits <c>CAST(CURRENT_TIMESTAMP AS TIMESTAMP_TZ(7))</c>
        /// directly as an explicit cast.
        /// </summary>
        private SqlExpr EmitTimestampTzCast()
        {
            var timestampExpr = Sql.FunctionExpr(
                TSql.SingleNameExpr(Timestamp), null);
            var tsTzType = Sql.TimestamptzType(Sql.DataTypeSize(
                Sql.LiteralPrecision(TimePrecision)));
            return Sql.ExplicitCast(timestampExpr,
                Sql.DateTimeType(tsTzType));
        }
    }
}
