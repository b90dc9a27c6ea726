/*
 * Describes a project by name and relative path, with its files' metadata; a null file list
 * becomes an empty list.
 */
namespace Miberia.Common.Contracts.Fingerprint;

public class ProjectMetadata
{
    public ProjectMetadata(string name, string relativePath, 
        IEnumerable<FileMetadata> projectFilesMetadata = null)
    {
        Name = name;
        RelativePath = relativePath;
        ProjectFilesMetadata = projectFilesMetadata ?? new List<FileMetadata>();
    }
    
    public string Name { get; }
    public string RelativePath { get; }
    
    public IEnumerable<FileMetadata> ProjectFilesMetadata { get;}
}
