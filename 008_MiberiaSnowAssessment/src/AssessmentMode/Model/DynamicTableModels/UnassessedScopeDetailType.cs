// Added: the first commit uses this enum (DynamicTablesGenerator names the unassessed-scope rows by
// its members) but does not hold it; written from its caller.
namespace Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;

/// <summary>The kinds of code left out of the assessment that get a row in the unassessed-scope table.</summary>
public enum UnassessedScopeDetailType
{
    Grant,
    Trigger,
}
