/*
 * Combines eleven context interfaces, including ICastTransformationContext, into one context type
 * and adds two read-only bool properties. Two of the inherited interfaces share the name
 * IAssessmentContext, so each is written with its namespace to tell them apart.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    public interface ITdToSnowContext : 
        ISqlToSnowContext,
        ISqlTransformContext,
        ISearchState,
        IEwiProcessorContext,
        Miberia.Assessment.AssessmentMode.Interfaces.IAssessmentContext,
        IContextItem,
        ISqlCodeUnitTrackerContext,
        ISymbolResolverContext,
        ILocationContext,
        Miberia.Snow.Assessment.Teradata.IAssessmentContext,
        ICastTransformationContext
    {
        bool PeriodDataTypeShouldBeSplitted { get; }

        bool UsePeriodDatatype { get; }
    }
}
