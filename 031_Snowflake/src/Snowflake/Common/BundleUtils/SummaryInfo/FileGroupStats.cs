/*
 * Aggregates the kilobytes, file count and line total of a group of file entries, computing all
 * three once in the constructor from the entries and a map of line counts keyed by file path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Common.Contracts.AssessmentModel.Models;

namespace Snowflake.Common.BundleUtils.SummaryInfo
{
  public class FileGroupStats
  {
    public FileGroupStats(IEnumerable<FileInfoEntry> files, IDictionary<string, long> linesByFile)
    {
      // Fractional kilobytes are summed as a double and then rounded to the nearest integer, with
      // ties to even: files of 1536 and 512 bytes give 1.5 + 0.5 = 2, and a single 2560-byte file
      // gives 2.5, which rounds to 2.
      Kilobytes = Convert.ToInt64(files.Select(file => file.Bytes / 1024.0).Sum());
      Count = files.Count();
      Lines = CalculateTotalLines(files, linesByFile);
    }

    public long Kilobytes { get; private set; }

    public long Count { get; private set; }

    public long Lines { get; private set; }

    private static long CalculateTotalLines(IEnumerable<FileInfoEntry> files, IDictionary<string, long> linesByFile)
    {
      long totalLines = 0;

      foreach (var file in files)
      {
        // A file whose Path is not a key in the map adds no lines instead of throwing.
        if (linesByFile.TryGetValue(file.Path, out long lines))
        {
          totalLines += lines;
        }
      }

      return totalLines;
    }
  }
}
