/*
 * Records comparisons that match a string-typed column against an integer-typed operand as integer
 * uses of the object being mined. Visit checks both orientations, so a column on either side of
 * the operator is found. Each orientation that qualifies is passed to the base class's
 * AddIntegerUse, labelled with the integer type's text.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    // A comparison of a string-typed column reference against an integer-typed operand, on
    // either side. Comparisons inside a SET clause are skipped.
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TestbedIntegerComparisonCollector : IntegerUseCollectorBase<SqlComparisonOperation>
    {
        [ImportingConstructor]
        public TestbedIntegerComparisonCollector(ITestbedMiningStore store, IMigrationDataService migrationDataService, IColumnOriginResolver originResolver)
            : base(store, migrationDataService, originResolver)
        {
        }

        protected override void Visit(SqlComparisonOperation node, PreConversionAssessmentContext ctx)
        {
            // Comparisons inside a SET clause are left out, so assignments are not counted as
            // comparisons.
            if (!ctx.IsMineableObjectScope || ctx.InsideSetClause)
                return;

            var reading = new IntegerUseReader(ctx.Mappings, ctx.SymbolResolver);
            AddIfConverted(ctx, reading, node, node.Left, node.Right);
            // Swapping the arguments lets the same check catch a string column on the right-hand
            // side.
            AddIfConverted(ctx, reading, node, node.Right, node.Left);
        }

        private void AddIfConverted(PreConversionAssessmentContext ctx, IntegerUseReader reading, SqlComparisonOperation node, SqlExpr side, SqlExpr other)
        {
            if (reading.StringColumn(side) is not { } column)
                return;
            if (reading.IntegerOperandType(other) is not { } integerType)
                return;

            // Upper-casing the type's text gives a label independent of the casing that ToString
            // returns.
            AddIntegerUse(ctx, column, integerType, integerType.ToString().ToUpperInvariant(), node);
        }
    }
}
