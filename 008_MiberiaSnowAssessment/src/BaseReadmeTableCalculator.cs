/*
 * Base for readme table calculators. It gives subclasses the configured readme template
 * information, and subclasses supply the table index and items. By default it reports no total
 * rows and no total values. A subclass turns totals on by overriding TotalRows with a positive
 * number and overriding GetTotalValues.
 */
using System.Collections.Generic;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Assessment.Readme;

namespace Miberia.Snow.Assessment
{
    public abstract class BaseReadmeTableCalculator : IReadmeTableCalculator
    {
        public abstract int TableIndex { get; }
        public abstract IEnumerable<IMarkdownTableItem> GetTableItems(IAssessmentModeModel model);
        protected BaseReadmeTableCalculator(IAssessmentConfigurationProvider provider)
        {
            // Reads Configuration at construction, so the provider and its configuration must
            // already be set then.
            TemplateInformation = provider.Configuration.ReadmeTemplateInformation;
        }

        public virtual int TotalRows => 0;

        public bool HasTotalRows => TotalRows > 0;

        protected IReadmeTemplateInformation TemplateInformation { get; }


        public virtual IEnumerable<TotalValueInformation> GetTotalValues(int tableRowsCount)
        {
            return Enumerable.Empty<TotalValueInformation>();
        }
    }
}
