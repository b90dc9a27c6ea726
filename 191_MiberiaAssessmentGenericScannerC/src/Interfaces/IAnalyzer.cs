/*
 * Defines an analysis pass, which exposes its name, file system and progress descriptor and runs
 * over the given files with the total count, working directories and a logger.
 */
using Miberia.Common.Utils.FileSystemUtils.Interfaces;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;
using System.Collections.Generic;

namespace Miberia.Assessment.GenericScanner.Common.Interfaces
{

    public interface IAnalyzer
    {
        string AnalyzerName { get; }
        IFileSystem FileSystem { get; }
        IProgressDescriptor ProgressDescriptor { get; }
        void ExecuteAnalysis(int totalFiles, WorkingDirectoriesInfo directories, IEnumerable<FileDescriptor> inputFiles, ILogger logger);
    }

}
