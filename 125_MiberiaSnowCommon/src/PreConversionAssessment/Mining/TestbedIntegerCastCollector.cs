/*
 * Records each string-typed column that a CAST converts to another type as a conversion use of the
 * object being mined. Visit builds an IntegerUseReader over the context's mappings and symbol
 * resolver. It stops unless both a target data type and a string column operand are found. It then
 * hands the column, the type and a display text to the base class's AddConversionUse.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    // `CAST(col AS <type>)`, where a string-typed column is cast to another type: recorded as a
    // conversion use of that column, named by the cast's target type.
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TestbedIntegerCastCollector : IntegerUseCollectorBase<SqlCastSpecification>
    {
        [ImportingConstructor]
        public TestbedIntegerCastCollector(ITestbedMiningStore store, IMigrationDataService migrationDataService, IColumnOriginResolver originResolver)
            : base(store, migrationDataService, originResolver)
        {
        }

        protected override void Visit(SqlCastSpecification node, PreConversionAssessmentContext ctx)
        {
            if (!ctx.IsMineableObjectScope)
                return;

            var reading = new IntegerUseReader(ctx.Mappings, ctx.SymbolResolver);
            if (node.Target.GetDataType() is not { } target)
                return;
            if (reading.StringColumn(node.CastOperand.Operand.Value1) is not { } column)
                return;

            // `CAST(col AS <Target.TypeTarget>)`
            string targetText = target.ToString();
            // The target type's full name is preferred as display text; when that name comes back
            // null, the data type's own text is kept.
            if (node.Target is SqlCastTargetType castTarget)
                targetText = castTarget.TypeTarget.GetName(NameFormat.Fullname) ?? target.ToString();
            AddConversionUse(ctx, column, target, targetText, node);
        }
    }
}
