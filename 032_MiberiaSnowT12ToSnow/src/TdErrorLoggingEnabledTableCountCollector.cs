/*
 * Reports the shared ErrorTableNamesRegistry's FlaggedBaseTableCount under
 * "ErrorLoggingEnabledTableCount", submitting it again each time a logging-errors clause is
 * visited.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Common.Contracts;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
namespace Miberia.Snow.T12ToSnow
{    
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdErrorLoggingEnabledTableCountCollector : TdBaseAssessmentCollector<TdLoggingErrors>
    {        
        private readonly ErrorTableNamesRegistry registry;
        /// <summary>
        /// MEF supplies the registry through this constructor when it creates the collector.
        /// </summary>
        [ImportingConstructor]
        public TdErrorLoggingEnabledTableCountCollector(ErrorTableNamesRegistry registry)
        {
            this.registry = registry;
        }
        protected override string Key => "ErrorLoggingEnabledTableCount";

        protected override void Visit(TdLoggingErrors node, TdPreConversionAssessmentContext ctx)
        {
            // The node is not inspected and base.Visit is not called; the value comes from the
            // registry and is passed with overrideValue set.
            SourceCalculator.Add(Key, registry.FlaggedBaseTableCount, overrideValue: true);
        }       
    }
}
