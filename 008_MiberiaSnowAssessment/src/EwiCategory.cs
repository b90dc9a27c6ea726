// Added: the first commit uses this enum (IEwiProcessor.GetCategoryCount, the EWI repositories'
// category column, AssessmentEwiCalculator) but does not hold it; written from its callers.
namespace Miberia.Snow.Assessment;

/// <summary>
/// The generic bucket of an EWI: warnings and informations are <see cref="Warning"/>, every other
/// kind is <see cref="Error"/>. Stored as its number in the repositories' category column.
/// </summary>
public enum EwiCategory
{
    Error = 0,
    Warning = 1,
}
