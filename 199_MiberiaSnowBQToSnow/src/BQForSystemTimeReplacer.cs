/*
 * Rewrites a FOR SYSTEM TIME AS OF clause on a table or query source into an AT time-travel clause
 * with the TIMESTAMP option, carrying over the original point-in-time expression.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQForSystemTimeReplacer : SingleReplaceAstDelegate<SqlForKeywordPeriodAs, SfAtBeforeTimeTravel,
    BQToSnowContext>
{
    protected override bool IsApplicable(SqlForKeywordPeriodAs node, BQToSnowContext context)
    {
        return context.Parent is SqlTableOrQueryFactor; // To avoid cases like: INSERT [INTO][FOR SYSTEM TIME AS OF myDateTime] tableName AS originalAlias ...
    }

    protected override SfAtBeforeTimeTravel NewNode(SqlForKeywordPeriodAs node, BQToSnowContext ctx)
    {
        SqlExpr pointInTime = node.PointInTime;
        // The point-in-time expression is reused without conversion, paired with the TIMESTAMP
        // offset keyword and AT rather than BEFORE.
        var forSystemTime = Sf.TimestampOffsetStatementKeyword(TimestampOffsetStatement.Timestamp);
        return Sf.AtBeforeTimeTravel(Sf.AtBeforeKeyword(AtBefore.At),
            Sf.TimeTravelOption(forSystemTime, pointInTime));
    }
}
