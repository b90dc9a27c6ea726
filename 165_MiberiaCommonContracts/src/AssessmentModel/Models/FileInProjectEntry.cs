/*
 * Links a file ID to a project ID; both are fixed once the entry is constructed.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Models;

public class FileInProjectEntry
{
    public FileInProjectEntry(string fileId, string projectId)
    {
        
        FileId = fileId;
        ProjectId = projectId;
    }
    
    public string FileId { get; }
    public string ProjectId { get;}
}
