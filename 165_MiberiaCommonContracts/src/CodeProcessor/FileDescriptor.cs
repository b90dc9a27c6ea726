/*
 * Describes one file by name and path, with its unit count and byte size, which ProjectDescriptor
 * sums.
 */
namespace Miberia.Common.Contracts.CodeProcessor;

[Serializable]
public class FileDescriptor
{
    public FileDescriptor(string name, string path, long units, long bytes)
    {
        Name = name;
        Path = path;
        Units = units;
        Bytes = bytes;
    }
    public string Name { get; }
    
    public string Path { get; }
    public long Units { get; }
    
    public long Bytes { get; }
}
