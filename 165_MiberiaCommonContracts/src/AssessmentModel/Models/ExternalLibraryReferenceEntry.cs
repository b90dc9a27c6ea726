namespace Miberia.Common.Contracts.AssessmentModel.Models;

public class ExternalLibraryReferenceEntry
{
    /// <summary>
    /// Creates a new external library reference entry.
    /// </summary>
    /// <param name="projectId">The project ID.</param>
    /// <param name="externalLibraryId">The ID of the referenced external library.</param>
    public ExternalLibraryReferenceEntry(string projectId, string externalLibraryId)
    {
        ProjectId = projectId;
        ExternalLibraryId = externalLibraryId;
    }

    /// <summary>
    /// The ID of the project that is referencing the external library
    /// </summary>
    public string ProjectId { get; }

    /// <summary>
    /// The external library's id.
    /// </summary>
    public string ExternalLibraryId { get; }
}
