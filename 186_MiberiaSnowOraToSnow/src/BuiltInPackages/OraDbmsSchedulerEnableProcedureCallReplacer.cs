/*
 * Replaces a matched DBMS_SCHEDULER.ENABLE procedure call with an ALTER TASK statement that
 * resumes the named task and carries an EWI marker naming that task. The framework offers calls
 * that match either selection key, CustomIsApplicable filters them, and NewNode builds the
 * replacement. TryGetTaskName runs in both steps, so it must give the same answer for the same
 * node. SYS-qualified calls that fail it are handled by the companion replacer.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.BuiltInPackages
{
    /// <summary>
    /// Converts a call to the <b>DBMS_SCHEDULER.ENABLE</b> built-in package procedure into
    /// an <c>ALTER TASK &lt;name&gt; RESUME</c> statement when the task name can be resolved from the call.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDbmsSchedulerEnableProcedureCallReplacer : OraToSSSingleReplaceAstDelegate<OraPlProcedureCall, SqlStat, OraToSnowContext>
    {
        private readonly IOraBuiltInPackageUtils oraBuiltInPackageUtils;

        [ImportingConstructor]
        public OraDbmsSchedulerEnableProcedureCallReplacer(IOraBuiltInPackageUtils oraBuiltInPackageUtils)
        {
            this.oraBuiltInPackageUtils = oraBuiltInPackageUtils;
        }

        /// <inheritdoc />
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <inheritdoc />
        protected override object[] GetSelectionKeys()
        {
            return new[] { "DBMS_SCHEDULER.ENABLE", "SYS.DBMS_SCHEDULER.ENABLE" };
        }

        /// <inheritdoc />
        protected override bool CustomIsApplicable(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            // A call with nested calls is never converted, even if its name and arguments would
            // otherwise match.
            if (node.NestedCall.Count > 0
                || !OraDbmsSchedulerEnableCallUtils.IsSchedulerEnable(node, oraBuiltInPackageUtils, ctx))
            {
                return false;
            }

            // The extracted name is thrown away here and extracted again in NewNode.
            return OraDbmsSchedulerEnableCallUtils.TryGetTaskName(node, out _);
        }

        /// <inheritdoc />
        protected override SqlStat NewNode(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            // This runs before the replacement is built, while the original call node is still at
            // hand.
            OraDbmsSchedulerEnableCallUtils.RemoveFalseMissingDependency(node, ctx);
            OraDbmsSchedulerEnableCallUtils.TryGetTaskName(node, out var taskName);

            var replacement = Sf.AlterTask(Sql.SimpleName(taskName), Sf.ResumeAlterAction());
            // The task name is passed to the EWI marker so the message can name the resumed task.
            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.SF1384_DBMS_SCHEDULER_ENABLE_TASK_RESUME_CONTEXT, default, taskName);
            return replacement;
        }
    }
}
