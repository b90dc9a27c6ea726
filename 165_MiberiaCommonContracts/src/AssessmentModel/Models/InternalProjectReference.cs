/*
 * Records that one project references another, as a directed pair running from the source project
 * ID to the target project ID.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Models;

public class InternalProjectReference
{
    public InternalProjectReference(string sourceProjectId, string targetProjectId)
    {
        SourceProjectId = sourceProjectId;
        TargetProjectId = targetProjectId;
    }

    public string SourceProjectId { get; }
    public string TargetProjectId { get; }
}
