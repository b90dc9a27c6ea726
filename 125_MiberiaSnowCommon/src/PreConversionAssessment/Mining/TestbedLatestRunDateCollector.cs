/*
 * Records a latest-run-date constant predicate when an equality ties a latest-batch variable to
 * the run-date clock. Each equality in a mineable scope is checked against the object's shared
 * record, which must already hold latest-row assignments from earlier statements. Both operands
 * are classified, and each side is tried in turn as the latest variable, with the other side as
 * the clock. A side counts as the clock if the run-date recognizer accepts it, or if it is a
 * variable whose every write is a recorded clock write. The latest variable's last latest-row
 * assignment supplies the table, column and filter of the emitted predicate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    /// <summary>
    /// Records a latest-run-date predicate where an equality compares a
    /// latest-batch variable with the run-date clock.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TestbedLatestRunDateCollector : TestbedMiningCollectorBase<SqlComparisonOperation>
    {
        private readonly IValueExpressionClassifier classifier;

        [ImportingConstructor]
        public TestbedLatestRunDateCollector(
            ITestbedMiningStore store,
            Miberia.Snow.Assessment.IMigrationDataService migrationDataService,
            IValueExpressionClassifier classifier)
            : base(store, migrationDataService)
        {
            this.classifier = classifier;
        }

        protected sealed override void EnterNodeLogic(SqlComparisonOperation node, PreConversionAssessmentContext ctx)
        {
            // Only equality qualifies, tested after the operator's spelling is normalized.
            if (!ctx.IsMineableObjectScope
                || !CardinalityComparison.Normalize(node.Operator).Equals("="))
            {
                return;
            }

            MiningObjectRecord record = GetObjectRecord(ctx);
            // With no latest-row assignments no variable can pass, so the classifier is never
            // called.
            if (record.LatestRowAssignments.IsEmpty)
            {
                return;
            }

            // The results keep the input order: operands[0] is Left and operands[1] is Right.
            IReadOnlyList<ValueNode> operands = classifier.BuildOperands(
                new SqlExpr[] { node.Left, node.Right },
                ctx);
            // Either operand order.
            if (TryEmit(record, operands[0], operands[1], node.Right, ctx))
            {
                return;
            }
            // The roles are swapped: Right becomes the latest variable and Left is rendered as the
            // clock value. Because the first success returns, at most one predicate is added per
            // comparison.
            TryEmit(record, operands[1], operands[0], node.Left, ctx);
        }

        private static bool ReadsClock(
            MiningObjectRecord record,
            ValueNode clock,
            string? clockVariable,
            PreConversionAssessmentContext ctx)
        {
            // A recognized run-date expression is accepted directly, without looking at variables.
            if (RunDateRecognizer.IsRunDate(ctx.Mappings, clock))
            {
                return true;
            }
            // A variable whose writes are all recognized clock writes is the clock.
            int recognized = clockVariable == null
                ? 0
                : record.ClockVariables.Count(name => SameVariable(name, clockVariable));
            // A null clock variable always fails. For example, @RunDt with two recorded clock
            // writes and two writes in total passes, but a third write of any other kind fails.
            return clockVariable != null && HoldsOnlyRecognizedWrites(record, clockVariable, recognized);
        }

        /// <summary>
        /// True when the variable has at least one recognized write and its
        /// writes are exactly the recognized ones.
        /// </summary>
        private static bool HoldsOnlyRecognizedWrites(MiningObjectRecord record, string variable, int recognized)
            => recognized > 0 && record.VariableWrites.Count(name => SameVariable(name, variable)) == recognized;

        /// <summary>
        /// Only the stored name is normalized here. The variable argument comes already normalized
        /// from VariableName, and the match ignores case.
        /// </summary>
        private static bool SameVariable(string name, string variable)
            => string.Equals(
                MiningResolution.NormalizeVariableName(name),
                variable,
                StringComparison.OrdinalIgnoreCase);

        private bool TryEmit(
            MiningObjectRecord record,
            ValueNode latest,
            ValueNode clock,
            SqlExpr clockExpression,
            PreConversionAssessmentContext ctx)
        {
            // Both sides are mapped back to their unconverted form before a variable name is read
            // from them.
            string? variable = VariableName(RunDateRecognizer.Unconverted(ctx.Mappings, latest));
            string? clockVariable = VariableName(RunDateRecognizer.Unconverted(ctx.Mappings, clock));
            if (variable == null || !ReadsClock(record, clock, clockVariable, ctx))
            {
                return false;
            }

            // The latest batch is established by the statements before this;
            // its latest-row assignments must be the variable's only writes.
            List<LatestRowAssignmentRecord> writes = record.LatestRowAssignments
                .Where(candidate => SameVariable(candidate.Variable, variable))
                .ToList();
            // The last matching assignment in record order is the one the predicate describes.
            LatestRowAssignmentRecord? latestWrite = writes.LastOrDefault();
            // The counts must be equal. For example, two latest-row assignments and two writes
            // pass, but a third write, such as a plain SET, makes it 2 against 3 and rejects.
            if (latestWrite == null || !HoldsOnlyRecognizedWrites(record, variable, writes.Count))
            {
                return false;
            }

            // The table and column come from the assignment, and the value is the rendered clock
            // expression.
            record.ConstantPredicates.Add(new ConstantPredicateRecord(
                latestWrite.BaseTable,
                latestWrite.Column,
                "=",
                new[] { MiningResolution.RenderValue(clockExpression, ctx) })
            {
                ValueKind = "latest_run_date",
                LatestOf = latestWrite.Filter,
            });
            return true;
        }

        /// <summary>
        /// The variable a value node names: a parameter, or a column spelled
        /// with a variable sigil.
        /// </summary>
        private static string? VariableName(ValueNode node)
        {
            switch (node.Kind)
            {
                case "parameter" when !string.IsNullOrEmpty(node.Parameter):
                    return MiningResolution.NormalizeVariableName(node.Parameter);
                // A column name carrying a variable sigil is read as a variable reference.
                case "column" when node.Column != null
                    && MiningResolution.HasVariableSigil(node.Column):
                    return MiningResolution.NormalizeVariableName(node.Column);
                default:
                    return null;
            }
        }
    }
}
