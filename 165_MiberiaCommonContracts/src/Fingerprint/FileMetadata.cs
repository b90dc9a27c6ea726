/*
 * Mutable record of a file's name, relative path, ELOC and size.
 */
namespace Miberia.Common.Contracts.Fingerprint;

public class FileMetadata
{
    public string Filename { get; set; }
    public string RelativePath { get; set; }
    public int ELOC { get; set; }
    public int Size { get; set; }
}
