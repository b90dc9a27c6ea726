/*
 * Converts a BQ table clone clause into a Snowflake clone table source. It keeps the source table
 * and turns a FOR SYSTEM_TIME period-as point into an AT TIMESTAMP time-travel clause, at very
 * high priority.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.BQ.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQTableCloneClauseReplacer : SingleReplaceAstDelegate<BQTableCloneClause, SfCloneTableSource, BQToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override SfCloneTableSource NewNode(BQTableCloneClause node, BQToSnowContext ctx)
    {
        // When the translation returns null, the clone statement is built with no time-travel
        // part.
        var statement = Sf.CloneStatement(node.SourceTable, TransformForSystemTimeNode(node.ForSystemTime.Value));
        return Sf.CloneTableSource(statement);
    }

    private SfAtBeforeTimeTravel? TransformForSystemTimeNode(SqlForKeywordTime? forSystemTimeNode)
    {
        // Only the period-as form is translated, and any other form, or null, yields null.
        if (forSystemTimeNode is SqlForKeywordPeriodAs periodAs)
        {
            // The period's PointInTime expression is reused unchanged as the timestamp value.
            return Sf.AtBeforeTimeTravel(
                Sf.AtBeforeKeyword(AtBefore.At),
                Sf.TimeTravelOption(Sf.TimestampOffsetStatementKeyword(TimestampOffsetStatement.Timestamp), periodAs.PointInTime));
        }

        return null;
    }
}
