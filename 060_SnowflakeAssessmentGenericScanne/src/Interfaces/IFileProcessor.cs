/*
 * Declares a basic analysis in two overloads, each returning a bool result.
 */
using System.Collections.Generic;
using System.IO;

namespace Snowflake.Assessment.GenericScanner.Common.Interfaces
{

  public interface IFileProcessor
  {

    public bool ExecuteBasicAnalysis(string dictionaryFile, string inputFolder, string extensions, string outputFolder);

    /// <summary>
    /// The same analysis, but with an open dictionary reader and an explicit list of input file
    /// paths.
    /// </summary>
    public bool ExecuteBasicAnalysis(StringReader dictionary, IEnumerable<string> inputFiles, string extensions, string outputFolder);

  }
}
