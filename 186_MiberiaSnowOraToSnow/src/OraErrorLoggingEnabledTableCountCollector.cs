/*
 * On each error-logging clause, adds the registry's count of flagged base tables to
 * ErrorLoggingEnabledTableCount, rather than a value derived from the clause itself.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraErrorLoggingEnabledTableCountCollector : OraBaseAssessmentCollector<OraErrorLoggingClause>
    {
        private readonly ErrorTableNamesRegistry registry;

        [ImportingConstructor]
        public OraErrorLoggingEnabledTableCountCollector(ErrorTableNamesRegistry registry)
        {
            this.registry = registry;
        }

        protected override string Key => "ErrorLoggingEnabledTableCount";

        protected override void Visit(OraErrorLoggingClause node, OraPreConversionAssessmentContext ctx)
        {
            // The value is the registry total at this point in the walk, and the third argument is
            // passed as true.
            SourceCalculator.Add(Key, registry.FlaggedBaseTableCount, true);
        }
    }
}
