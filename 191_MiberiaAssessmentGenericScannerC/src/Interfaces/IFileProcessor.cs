/*
 * Declares a basic analysis that takes either a dictionary file and an input folder, or a
 * dictionary reader and an explicit list of input files.
 */
using System.Collections.Generic;
using System.IO;

namespace Miberia.Assessment.GenericScanner.Common.Interfaces
{
    public interface IFileProcessor
    {
        bool ExecuteBasicAnalysis(string dictionaryFile, string inputFolder, string extensions, string outputFolder);
        bool ExecuteBasicAnalysis(StringReader dictionary, IEnumerable<string> inputFiles, string extensions, string outputFolder);
    }
}
