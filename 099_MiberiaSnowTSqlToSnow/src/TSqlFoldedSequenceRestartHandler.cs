/*
 * Removes an ALTER SEQUENCE statement that `IsFoldedSequenceRestart` accepts, but only when it
 * stands outside a procedural block and was parsed without error. `IsApplicable` selects these
 * statements. `NewNodes` then replaces each one with an empty array and marks the
 * pre-transformation statement as not relevant for assessment.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlsStatHandler))]
    public class TSqlFoldedSequenceRestartHandler : TSqlsStatHandler
    {
        public override PriorityLevel SCPriority => PriorityLevel.Action;

        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {
            return !context.IsEmbeddedInProceduralBlock
                && node.Statement is SqlAlterSequenceStatement { IsError: false } alterSequence
                && alterSequence.IsFoldedSequenceRestart(context.ItemInstance);
        }

        protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
        {
            // The status goes on the statement taken from `ctx.OriginalNode`, not on `node`. If
            // the original is not a statement wrapping a top-level element, nothing is marked, but
            // the statement is still dropped.
            if (ctx.OriginalNode is TSqlsStat originalStatement
                && originalStatement.Statement is IScriptTopLevelElement foldedStatement)
            {
                foldedStatement.MarkTransformation(ctx, AssessmentStatus.NonRelevant);
            }

            return Array.Empty<ITSqlsStatement>();
        }
    }
}
