/*
 * Lists helper file names under a helpers folder and writes them through an abstracted file system
 * to a path or directory.
 */
using System.Collections.Generic;
using System.IO.Abstractions;

namespace Miberia.Snow.Common;

public interface IUsedHelpersInventory
{
    string HelpersFolderName { get; }
    IEnumerable<string> UsedHelperFileNames { get; }
    void Serialize(IFileSystem fileSystem, string outputPath);
    void SerializeTo(IFileSystem fileSystem, string targetDirectory);
}
