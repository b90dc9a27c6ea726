/*
 * Records string-typed columns passed to a conversion function as conversion uses of the
 * function's target type. The reader first decides whether the call is a conversion and what type
 * it converts to, and a call with no such target ends the visit. Each operand the reader returns
 * is tested on its own. Several string columns in one call each yield a record, and other operands
 * are skipped.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    // A conversion call such as `TO_NUMBER(col[, …])`: each string-typed column operand is
    // recorded as a conversion use of the call's target type.
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TestbedIntegerConversionCallCollector : IntegerUseCollectorBase<SqlFunctionExpr>
    {
        [ImportingConstructor]
        public TestbedIntegerConversionCallCollector(ITestbedMiningStore store, IMigrationDataService migrationDataService, IColumnOriginResolver originResolver)
            : base(store, migrationDataService, originResolver)
        {
        }

        protected override void Visit(SqlFunctionExpr node, PreConversionAssessmentContext ctx)
        {
            if (!ctx.IsMineableObjectScope)
                return;

            var reading = new IntegerUseReader(ctx.Mappings, ctx.SymbolResolver);
            if (reading.ConversionTarget(node) is not { } target)
                return;

            foreach (SqlExpr operand in reading.ConversionOperands(node))
            {
                if (reading.StringColumn(operand) is not { } column)
                    continue;

                // The target supplies both the data type and its full name, which serves as the
                // label.
                AddConversionUse(ctx, column, target.Value, target.GetName(NameFormat.Fullname), node);
            }
        }
    }
}
