using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Tools;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Guards a compound (<c>BEGIN...END</c>) statement in a script context against becoming
    /// empty. Skips top-level statement wrappers and the BEGIN/END body of a routine.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSCompoundStatEmptyReplacer
        : TSqlSingleReplaceAstDelegate<SqlCompoundStat, SqlCompoundStat, TSqlToSnowContext>
    {
        private readonly IDefaultTransformationHelper defaultTransformationHelper;

        /// <summary>
        /// Injection constructor. Imports the default transformation helper applied while
        /// entering and replacing compound statements.
        /// </summary>
        /// <param name="defaultTransformationHelper">Helper invoked while entering and replacing compound statements.</param>
        [ImportingConstructor]
        public TSqlToSSCompoundStatEmptyReplacer(IDefaultTransformationHelper defaultTransformationHelper)
        {
            this.defaultTransformationHelper = defaultTransformationHelper;
        }
        public override PriorityLevel SCPriority
        {
            get { return PriorityLevel.Low; }
        }

        /// <summary>
        /// Target type predicate. Applies to T-SQL compound statements that should be
        /// migrated to Snowflake Scripting (either inside a script node or directly inside
        /// a top-level block), excluding the <c>BEGIN</c> body of a routine and top-level
        /// statement wrappers.
        /// </summary>
        /// <param name="node">The compound statement under inspection.</param>
        /// <param name="context">The transformation context.</param>
        /// <returns><c>true</c> when the compound statement should be guarded against emptiness.</returns>
        protected override bool IsApplicable(SqlCompoundStat node, TSqlToSnowContext context)
        {
            // Compound statements outside a scripting migration are never touched.
            if (!context.ShouldMigrateToSnowScript) return false;

            // Apply when inside a script node OR inside a top-level block.
            if (!context.IsInsideScriptNode() && !IsInsideTopLevelBlock(context))
                return false;

            // Skip the BEGIN/END body of a routine.
            if (IsRoutineBodyBlock(context))
                return false;

            // Skip top-level statement wrappers.
            if (TSqlToSSTopLevelCompoundStatEmptyReplacer.IsTopLevelBlock(node, context))
                return false;

            return true;
        }

        /// <summary>
        /// Lets the default transformation helper process the compound statement on entry.
        /// </summary>
        /// <param name="node">The compound statement entering the replacer.</param>
        /// <param name="ctx">The transformation context.</param>
        protected override void EnterNode(SqlCompoundStat node, TSqlToSnowContext ctx)
        {
            // The helper sees the node before the base class enters it.
            defaultTransformationHelper.EnterNode(node, ctx);
            base.EnterNode(node, ctx);
        }

        /// <summary>
        /// Ensures the compound is not empty, then lets the default transformation helper
        /// process the replacement.
        /// </summary>
        /// <param name="node">The original compound statement.</param>
        /// <param name="ctx">The transformation context.</param>
        /// <returns>The non-empty replacement compound statement.</returns>
        protected override SqlCompoundStat NewNode(SqlCompoundStat node, TSqlToSnowContext ctx)
        {
            // The guarded block is what the helper processes and what is returned, so both act on
            // the same non-empty instance.
            var ensured = TSqlEmptyBlockGuard.EnsureNonEmpty(node, ctx);

            defaultTransformationHelper.ReplaceNode(ensured, ctx);

            return ensured;
        }

        // The first ancestor that is not a terminated statement decides: the block is a routine
        // body when that ancestor is a TSqlRoutineBody wrapping a compound statement.
        private static bool IsRoutineBodyBlock(TSqlToSnowContext context)
        {
            // Terminated-statement wrappers are skipped, so a body wrapped in one still counts as
            // a routine body.
            foreach (var compound in context.GetParents())
            {
                if (compound is ISqlStatementWithTermination) continue;
                return compound is TSqlRoutineBody routine
                    && TSqlRoutineBodyHelper.IsCompound(routine, out _);
            }
            // No qualifying ancestor means the block is not a routine body.
            return false;
        }

        // A block is top-level when the nearest TSqlsStat ancestor holds a compound statement.
        private static bool IsInsideTopLevelBlock(TSqlToSnowContext context)
        {
            // Only the nearest TSqlsStat ancestor counts; a compound further up does not make this
            // block top-level.
            return context.GetParents().FirstOfType<TSqlsStat>(context) is { Statement: SqlCompoundStat };
        }
    }
}
