using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// <para>Comment out sql cast which uses period data types when isn't configured using Period datatype.</para>
    /// <para>For instance:</para>
    /// <para>SELECT CAST('(2011-01-01,2011-02-01)' AS PERIOD(DATE));</para>
    /// <para>would be commented out together with an EWI about the unsupported period cast.</para>
    /// </summary>
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdSplitPeriodSqlCastReplacer : BaseCommentOutEwiReplacer<SqlCast, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.NORMAL;

        protected override bool IsApplicable(SqlCast node, T12ToSnowReplacerContext context)
        {
            // All three conditions are required: period types are not kept natively, splitting is
            // enabled, and the cast really involves a period.
            return !context.UsePeriodDatatype
                   && context.PeriodDataTypeShouldBeSplitted
                   && IsPeriodCast(node, context);
        }

        /// <summary>
        /// The node is commented out with a PeriodCasting issue instead of being translated.
        /// </summary>
        protected override IssueName IssueToApply(SqlCast node, T12ToSnowReplacerContext ctx) =>
            IssueName.PeriodCasting;

        protected override string[] EwiArguments(SqlCast node, T12ToSnowReplacerContext ctx) =>
            new[] { "CAST FOR PERIOD DATA TYPE" };

        private bool IsPeriodCast(SqlCast node, T12ToSnowReplacerContext ctx)
        {
            // The operand's resolved type is checked too, so a cast of a period-typed column is
            // caught even when the target type is not PERIOD.
            var typeTarget = CastSpecificationUtils.GetTypeCasts(node, ctx);
            return CastSpecificationUtils.IsTargetPeriod(node)
                   || CastSpecificationUtils.IsTypePeriod(typeTarget);
        }
    }
}
