/*
 * Keeps a SYS-qualified DBMS_SCHEDULER.ENABLE call unchanged and marks it as an unsupported
 * built-in package call when no task name can be taken from it. Its applicability test repeats the
 * converting replacer's nested-call and scheduler-enable checks, adds the SYS qualification, and
 * negates TryGetTaskName. As a result, at most one of the two replacers applies to a given call.
 * An unqualified call whose task name cannot be resolved matches neither replacer.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.BuiltInPackages
{
    /// <summary>
    /// Companion to <see cref="OraDbmsSchedulerEnableProcedureCallReplacer"/> that marks
    /// <c>SYS.DBMS_SCHEDULER.ENABLE</c> calls whose task name cannot be resolved as an
    /// unsupported built-in package call.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDbmsSchedulerEnableUnconvertibleSysCallReplacer : OraToSSSingleReplaceAstDelegate<OraPlProcedureCall, SqlStat, OraToSnowContext>
    {
        private readonly IOraBuiltInPackageUtils oraBuiltInPackageUtils;
        private readonly IOraBuiltInPackageTransformationUtils oraBuiltInPackageTransformationUtils;

        [ImportingConstructor]
        public OraDbmsSchedulerEnableUnconvertibleSysCallReplacer(IOraBuiltInPackageUtils oraBuiltInPackageUtils,
            IOraBuiltInPackageTransformationUtils oraBuiltInPackageTransformationUtils)
        {
            this.oraBuiltInPackageUtils = oraBuiltInPackageUtils;
            this.oraBuiltInPackageTransformationUtils = oraBuiltInPackageTransformationUtils;
        }

        /// <inheritdoc />
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <inheritdoc />
        protected override object[] GetSelectionKeys()
        {
            return new[] { "SYS.DBMS_SCHEDULER.ENABLE" };
        }

        /// <inheritdoc />
        protected override bool CustomIsApplicable(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            // The conditions short-circuit, so TryGetTaskName is only evaluated for SYS-qualified
            // scheduler-enable calls without nested calls; only its failure makes this replacer
            // apply.
            return node.NestedCall.Count == 0
                && OraDbmsSchedulerEnableCallUtils.IsSysQualified(node)
                && OraDbmsSchedulerEnableCallUtils.IsSchedulerEnable(node, oraBuiltInPackageUtils, ctx)
                && !OraDbmsSchedulerEnableCallUtils.TryGetTaskName(node, out _);
        }

        /// <inheritdoc />
        protected override SqlStat NewNode(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            OraDbmsSchedulerEnableCallUtils.RemoveFalseMissingDependency(node, ctx);
            // The call's own qualified name, taken from node.Name, is what the unsupported-package
            // EWI reports.
            oraBuiltInPackageTransformationUtils.AddUnsupportedBuiltInPackageEwi(node, node.Name.GetName(), ctx);
            // Returning the same node leaves the original call in the output, carrying only the
            // added markers.
            return node;
        }
    }
}
