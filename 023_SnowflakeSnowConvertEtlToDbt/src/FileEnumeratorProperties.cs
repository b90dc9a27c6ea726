/*
 * Immutable holder of a file enumeration's settings: folder, file pattern, whether to recurse into
 * subfolders, and how file names are returned.
 */
namespace Snowflake.SnowConvert.EtlToDbt;

public class FileEnumeratorProperties(
    string folder,
    string fileSpec,
    bool traverseSubfolders,
    RetrieveFileNameMode retrieveMode)
{
    public string Folder { get; } = folder;

    public string FileSpec { get; } = fileSpec;

    public bool TraverseSubfolders { get; } = traverseSubfolders;

    public RetrieveFileNameMode RetrieveMode { get; } = retrieveMode;
}
