/*
 * Data shapes for one aggregated conversion issue and the source locations where it occurs. The
 * sample extractor reads only the first entry of SampleFiles. It finds the input file and its
 * converted counterpart through ParentFile, marks the EWI at Line, and uses the code-unit start
 * line and line count, when both are positive, to trim the input excerpt.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment.EwiTicketCreation
{
    public class ConversionIssueEntry
    {
        public int Id { get; set; }
        public int Rank { get; set; }
        public string Code { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string Severity { get; set; } = string.Empty;
        public string IssueType { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public int Count { get; set; }
        public int ObjectsImpacted { get; set; }
        public List<string> CodeUnits { get; set; } = new();
        public List<ConversionIssueSampleFile> SampleFiles { get; set; } = new();
    }

    public class ConversionIssueSampleFile
    {
        /// <summary>
        /// Path relative to both the input and output directories; joined to each directory to
        /// locate the two files.
        /// </summary>
        public string ParentFile { get; set; } = string.Empty;
        /// <summary>
        /// 1-based EWI line in the input file; zero or less adds no marker.
        /// </summary>
        public int Line { get; set; }
        public int LinesOfCode { get; set; }
        public string CodeUnit { get; set; } = string.Empty;
        public string CodeUnitId { get; set; } = string.Empty;
        // 1-based start line and line count of the enclosing code unit.
        public int CodeUnitStartLine { get; set; }
        public int CodeUnitLines { get; set; }
    }
}
