/*
 * Contract for an analysis pass: a named analyzer that has its own file system and progress
 * descriptor and processes a sequence of file descriptors.
 */
using Miberia.Common.Utils.FileSystemUtils.Interfaces;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;
using System.Collections.Generic;

namespace Snowflake.Assessment.GenericScanner.Common.Interfaces
{
  public interface IAnalyzer
  {
    string AnalyzerName { get; }

    IFileSystem FileSystem { get; }

    IProgressDescriptor ProgressDescriptor { get; }

    void ExecuteAnalysis(int totalFiles,
      WorkingDirectoriesInfo directories,
      IEnumerable<FileDescriptor> inputFiles, ILogger logger);
  }
}
