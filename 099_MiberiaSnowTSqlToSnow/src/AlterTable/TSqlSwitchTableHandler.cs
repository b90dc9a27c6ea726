/*
 * Rewrites ALTER TABLE source SWITCH TO target into Snowflake SQL in one of two forms: ALTER TABLE
 * target with a swap action naming source, or INSERT INTO target SELECT * FROM source.
 * TSqlSwitchTableRewriteBuilder extracts the two names and builds either node. The abstract
 * handler wraps the result in a semicolon-terminated statement and marks the original as migrated
 * with warnings. Which concrete handler applies is decided by the rewrite kind read from the
 * statement's decorations.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using SnowFlake.Common.Script.Ast;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.AlterTable
{
    public static class TSqlSwitchTableRewriteBuilder
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;

        public static bool TryGetNames(TSqlsStat node, out SqlName sourceName, out SqlName targetName, out TSqlSwitchAlterTableAction switchAction)
        {
            return TryGetNames(node.Statement, out sourceName, out targetName, out switchAction);
        }

        /// <summary>
        /// Succeeds only for an ALTER TABLE with exactly one table name and exactly one action,
        /// where that action is a SWITCH. On failure all three outputs stay null.
        /// </summary>
        public static bool TryGetNames(ICompound statement, out SqlName sourceName, out SqlName targetName, out TSqlSwitchAlterTableAction switchAction)
        {
            sourceName = null;
            targetName = null;
            switchAction = null;

            if (statement is not SqlAlterTableStatement alterTableStatement
                || alterTableStatement.TableName is not { Count: 1 }
                || alterTableStatement.AlterTableAction is not { Count: 1 }
                || alterTableStatement.AlterTableAction.First is not TSqlSwitchAlterTableAction switchTableAction)
            {
                return false;
            }

            sourceName = alterTableStatement.TableName.First;
            targetName = switchTableAction.TargetName;
            switchAction = switchTableAction;
            return true;
        }

        public static SqlAlterTableStatement BuildSwap(
            SqlName sourceName,
            SqlName targetName)
        {
            // The altered table becomes the switch target and the swap action names the source, so
            // the two names trade places compared with the SWITCH statement.
            var swapAction = Sf.AlterTableSwapAction(sourceName);
            return Sf.AlterTableStatement(
                ifExists: null,
                tableName: Zenletia.Common.AST.Sequence.Create<SqlName, SqlComma>(targetName),
                alterTableAction: Zenletia.Common.AST.Sequence.Create<SqlAlterTableAction>(swapAction));
        }

        public static SqlInsertStatement BuildCopy(
            SqlName sourceName,
            SqlName targetName)
        {
            // Builds INSERT INTO target SELECT * FROM source. Rows go into target columns by
            // position.
            var sourceFactor = Sql.TableOrQueryFactor(sourceName);
            var fromClause = Sql.FromClause(
                from: true,
                tables: Zenletia.Common.AST.Sequence.Create<SqlFromElement, SqlComma>(sourceFactor));
            var selectBody = Sql.SelectBody(
                columns: Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(Sql.SingleNameExpr("*")),
                selectBodyClauses: Zenletia.Common.AST.Sequence.Create<SqlSelectBodyClause>(fromClause));
            var select = Sql.Select(selectBody);
            var insertBody = Sql.InsertIntoBody(
                Sql.InsertionTargetName(targetName),
                into: true,
                insertBody: Sql.InsertValuesSubQuery(select));

            return Sql.InsertStatement(
                Sql.InsertStartKeyword(),
                insertBody);
        }
    }

    public abstract class TSqlSwitchTableHandler : TSqlsStatHandler
    {
        protected abstract IScriptTopLevelElement BuildReplacement(SqlName sourceName, SqlName targetName);

        protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
        {
            // The discarded output is the switch action, which the replacement does not need.
            TSqlSwitchTableRewriteBuilder.TryGetNames(node, out var sourceName, out var targetName, out _);
            var replacement = TSqls.Stat(
                BuildReplacement(sourceName, targetName),
                TSqls.StatementTermination(StatementTerminationEnum.Semicolon));

            // The assessment status is recorded on the original statement taken from the context,
            // not on the replacement.
            if (ctx.OriginalNode is TSqlsStat originalStat)
            {
                originalStat.Statement.MarkTransformation(ctx, AssessmentStatus.MigratedWithWarnings);
            }

            return [replacement];
        }
    }

    [Export(typeof(Miberia.Snow.TSqlToSnow.ITSqlsStatHandler))]
    public class TSqlSwitchTableToSwapHandler : TSqlSwitchTableHandler
    {
        public override PriorityLevel SCPriority => PriorityLevel.ObjectDefinition;

        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {
            // Applies only when the decoration selects Swap. The copy handler checks Copy, so at
            // most one of the two matches a given statement.
            return TSqlDecorations.GetSwitchTableRewriteKind(node, context.ItemInstance) == TSqlSwitchTableRewriteKind.Swap;
        }

        protected override IScriptTopLevelElement BuildReplacement(SqlName sourceName, SqlName targetName)
        {
            return TSqlSwitchTableRewriteBuilder.BuildSwap(sourceName, targetName);
        }
    }

    [Export(typeof(Miberia.Snow.TSqlToSnow.ITSqlsStatHandler))]
    public class TSqlSwitchTableToCopyHandler : TSqlSwitchTableHandler
    {
        public override PriorityLevel SCPriority => PriorityLevel.ObjectDefinition;

        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {
            return TSqlDecorations.GetSwitchTableRewriteKind(node, context.ItemInstance) == TSqlSwitchTableRewriteKind.Copy;
        }

        protected override IScriptTopLevelElement BuildReplacement(SqlName sourceName, SqlName targetName)
        {
            return TSqlSwitchTableRewriteBuilder.BuildCopy(sourceName, targetName);
        }
    }
}
