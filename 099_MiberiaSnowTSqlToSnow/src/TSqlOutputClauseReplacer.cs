/*
 * Leaves recognized OUTPUT clauses to other lowering code and warns about every other form.
 * BeforeChildren lets the traversal enter the clause body only for captured INSERT INTO ... OUTPUT
 * clauses and two admitted MERGE kinds. NewNode then tests in order: a captured clause returns
 * early, with its action columns restored from the original when there is one. Next come a clause
 * already marked convertible, any admitted MERGE kind judged on the original clause, and a DML
 * statement's own clause when output capture is already claimed. Only a clause that passes none of
 * these gets the warning.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Common.Collections;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// T-SQL OUTPUT clause converter.
    /// Captured INSERT INTO ... OUTPUT clauses and admitted MERGE OUTPUT forms are left to
    /// their lowerers; any other OUTPUT form gets a warning.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOutputClauseReplacer
        : TSqlSingleReplaceAstDelegate<SqlOutputClause, SqlOutputClause, TSqlToSnowContext>
    {

        protected override void BeforeChildren(SqlOutputClause node, TSqlToSnowContext ctx)
        {
            base.BeforeChildren(node, ctx);

            // Only the recognized forms have their body expressions visited.
            var kind = TSqlMergeOutputLowerer.GetAdmittedKind(node, ctx);
            // The captured test uses the current parent chain, so the same clause can be
            // recognized differently depending on where it sits.
            bool captured = TSqlInsertIntoWithDmlFactorUtilities.IsCapturedOutputClause(node, ctx.GetParents(), ctx);
            bool recognized = kind == TSqlMergeOutputLoweringKind.UpdateOnlyInsertedInto
                || kind == TSqlMergeOutputLoweringKind.ComposableInsertUpdate
                || captured;

            if (!recognized)
            {
                // Children of unrecognized clauses are never visited, so their expressions keep
                // their source form.
                ctx.Visitor.SkipChildren();
            }
        }

        protected override SqlOutputClause NewNode(SqlOutputClause node, TSqlToSnowContext ctx)
        {
            var resultNode = node;

            if (Miberia.Snow.TSqlToSnow.Utils.TSqlInsertIntoWithDmlFactorUtilities.IsCapturedOutputClause(node, ctx.GetParents(), ctx))
            {
                if (ctx.OriginalNode is SqlOutputClause srcOutJ)
                {
                    // Action columns are taken from the original clause so they stay as written
                    // rather than as converted.
                    resultNode = TSqlInsertIntoWithDmlFactorUtilities.KeepActionColumnsAsWritten(node, srcOutJ, ctx);
                }
                return resultNode;
            }

            if (TSqlDecorations.IsOutputClauseConvertible(node, ctx.ItemInstance))
            {
                return resultNode;
            }

            // Admission is judged on the original clause when one exists, otherwise on the current
            // node.
            var oncOutput = node;
            if (ctx.OriginalNode is SqlOutputClause srcOut)
            {
                oncOutput = srcOut;
            }

            if (TSqlMergeOutputLowerer.GetAdmittedKind(oncOutput, ctx)
                != TSqlMergeOutputLoweringKind.NotAdmitted)
            {
                // Admitted MERGE OUTPUT forms are lowered elsewhere; nothing to do here.
                return resultNode;
            }

            // Both conditions must hold; a claimed capture alone does not suppress the warning for
            // a clause belonging to some other statement.
            if (ctx.DmlOutputCaptureClaimed
                && IsOwnClauseOfDmlStatement(node, ctx))
            {
                // The statement's output capture is already claimed; the clause does not warn again.
                return resultNode;
            }

            EwiProcessor.AddEwiDecoration(
                resultNode,
                ctx,
                IssueName.OutputClauseNotSupported,
                CommentPos.Above,
                "OUTPUT CLAUSE");

            return resultNode;
        }

        /// <summary>
        /// Returns true only when the nearest DML statement owns this exact clause and is the Stat
        /// of the nearest TSqlStat or, failing that, the Statement of the nearest TSqlsStat.
        /// </summary>
        private static bool IsOwnClauseOfDmlStatement(SqlOutputClause node, TSqlToSnowContext ctx)
        {
            var parents = ctx.GetParents();

            var statement = parents.FirstOfType<SqlDataManipulationLanguage>(ctx);
            if (statement is null || !OwnsOutputClause(statement, node))
            {
                return false;
            }

            var sqlStat = parents.FirstOfType<TSqlStat>(ctx);
            // The TSqlsStat check runs only when there is no TSqlStat or it wraps a different
            // statement.
            if (sqlStat is null || !ReferenceEquals(sqlStat.Stat, statement))
            {
                var statementsStat = parents.FirstOfType<TSqlsStat>(ctx);
                return statementsStat is not null
                    && ReferenceEquals(statementsStat.Statement, statement);
            }

            return true;
        }

        private static bool OwnsOutputClause(SqlDataManipulationLanguage statement, SqlOutputClause node)
        {
            // Ownership is reference identity, so a structurally equal copy of the clause does not
            // count.
            return ReferenceEquals(TSqlOutputClauseReader.GetOutputClause(statement), node);
        }

    }
}
