/*
 * Describes a project by name and path, with its files. Units and Bytes are summed over the files
 * on each access, giving 0 when there are none.
 */
namespace Miberia.Common.Contracts.CodeProcessor;

[Serializable]
public class ProjectDescriptor
{
    public ProjectDescriptor(string name, string path, IEnumerable<FileDescriptor> fileDescriptors = null)
    {
        Name = name;
        Path = path;
        this.FileDescriptors = fileDescriptors ?? new List<FileDescriptor>();
    }
    
    public string Name { get; }
    public string Path { get; }
    public long Units => FileDescriptors.Sum(x => x.Units);
    public long Bytes => FileDescriptors.Sum(x => x.Bytes);
    public IEnumerable<FileDescriptor> FileDescriptors{ get; }
}
