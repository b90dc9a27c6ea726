/*
 * Resolves output and working-directory paths for converted files and copies the readme and
 * written files into the output.
 */
using Miberia.Snow.Assessment.Interfaces;
using System.Collections.Concurrent;

namespace Miberia.Snow.Common;

public interface IOutputFilePathProducer : IConvertedFileNameResolver
{
    /// <summary>
    /// A ConcurrentBag allows concurrent adds but keeps no order and no uniqueness, so a path can
    /// appear twice.
    /// </summary>
    ConcurrentBag<string> FilesCopiedToOutput { get; }
    void CopyReadmeToOutput();
    string GetOutputPath(string fileName);
    string GetWorkingDirectoryPath(string fileName);
    string GetOutputDirectoryName(string currentFilePath);
    void EnsureOutputCopy(string writtenFilePath, string inputFileName);
    string GetOutputPath(params string[] pathParts);
}
