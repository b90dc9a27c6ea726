namespace Miberia.Snow.Issues;
/// <summary>
/// Extends the per-type tracker with counts broken down by sub-category within one issue type.
/// </summary>
public interface IIssueTypeWithSubTypesTracker : IIssueTypeTracker
{
    // Get the incidence count of a sub-category
    int GetSubTypeCount(string subCategoryName);
}
