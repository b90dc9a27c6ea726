using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Miberia.Snow.ProcessExtensibilityTasks;

public class SqlFileSplitter
{
  private bool sourceDatabaseHasSchemas;
  public ConcurrentBag<SqlTopLevelObjectInformation> SqlTopLevelObjects { get; set; } = [];

  public SqlFileSplitter(string outputDirectory, bool sourceDatabaseHasSchemas = true)
  {
    OutputDir = outputDirectory;
    this.sourceDatabaseHasSchemas = sourceDatabaseHasSchemas;
  }

  private string OutputDir { get; set; }

  public void SplitFile(string filePath)
  {
    string fileName = Path.GetFileName(filePath);

    foreach (string topLevelObjectCode in this.ReadFileBuffer(filePath))
    {
      SqlTopLevelObjectInformation? topLevelInfo = this.CreateTopLevelInfo(fileName, topLevelObjectCode);
      if (string.IsNullOrEmpty(topLevelInfo?.ObjectName))
      {
        continue;
      }

      topLevelInfo.SourceFilePath = filePath;
      topLevelInfo.UpdateDestinationPath(OutputDir, topLevelInfo.Extension);
      SqlTopLevelObjects.Add(topLevelInfo);
    }
  }

  protected virtual SqlTopLevelObjectInformation CreateTopLevelInfo(string fileName, string objectCode)
  {
    return new SqlTopLevelObjectInformation(objectCode, fileName, sourceDatabaseHasSchemas);
  }

  private IEnumerable<string> ReadFileBuffer(string path)
  {
    StringBuilder buffer = new StringBuilder();
    foreach (string line in File.ReadLines(path))
    {
      // A marker line ends the current chunk and starts the next one. Text before the first
      // marker, possibly empty, is yielded as its own chunk and is dropped by SplitFile if it has
      // no object name.
      if (Regex.IsMatch(line, @"\/\*\s*?<sc-"))
      {
        yield return buffer.ToString();
        buffer.Clear();
      }

      buffer.AppendLine(line);
    }

    yield return buffer.ToString();
    buffer.Clear();
  }
}
