/*
 * Summarises a group of files as three totals: size in kilobytes, number of files, and lines found
 * by looking up each file's path in a supplied line-count map.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Common.BundleUtils.SummaryInfo
{
    public class FileGroupStats
    {
        public long Kilobytes { get; private set; }
        public long Count { get; private set; }
        public long Lines { get; private set; }

        public FileGroupStats(IEnumerable<FileInfoEntry> files, IDictionary<string, long> linesByFile)        
        {
            // Sizes are summed as fractional kilobytes and rounded once, so files of 1536 and 512
            // bytes give 1.5 + 0.5 = 2, not 1 + 0 as per-file truncation would.
            Kilobytes = Convert.ToInt64(files.Select(file => (double)file.Bytes / 1024).Sum());
            Count = files.Count();
            Lines = CalculateTotalLines(files, linesByFile);
        }

        private static long CalculateTotalLines(IEnumerable<FileInfoEntry> files, IDictionary<string, long> linesByFile)
        {
            long total = 0;
            foreach (var file in files)
            {
                // A file with no entry in the map adds nothing instead of failing.
                if (linesByFile.TryGetValue(file.Path, out var lines))
                {
                    total += lines;
                }
            }
            return total;
        }
    }
}
