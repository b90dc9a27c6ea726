/*
 * Merges every context role the Oracle-to-Snowflake conversion needs into one interface, adding
 * only a read-only flag for whether synonyms are transformed.
 */
namespace Miberia.Snow.OraToSnow;

using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

public interface IOraToSnowContext :
    ISqlToSnowContext,
    ISqlTransformContext,
    IEwiProcessorContext,
    IAssessmentContext,
    ISqlCodeUnitTrackerContext,
    ISymbolResolverContext,
    ILocationContext,
    IOraScopeInformationContext
{
    bool ShouldTransformSynonyms { get; }
}
