using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Miberia.Snow.Assessment.EwiTicketCreation
{
    public class CodeSampleExtractor
    {
        private readonly string _inputDir;
        private readonly string _outputDir;
        /// <summary>
        /// Paths are compared ignoring case, so two casings of one path share a single cached read.
        /// </summary>
        private readonly Dictionary<string, string?> _fileCache = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Script file extensions whose converted output is named <c>&lt;script&gt;_&lt;EXT&gt;.sql</c>
        /// or <c>&lt;script&gt;_&lt;EXT&gt;.py</c> rather than after the script itself.
        /// </summary>
        private static readonly HashSet<string> ScriptExtensions = new(StringComparer.OrdinalIgnoreCase)
        {
            ".bteq", ".btq", ".fl", ".fload", ".ml", ".mld", ".mload", ".tp", ".tpump", ".tpt"
        };

        /// <summary>
        /// Extensions whose converted output is a <c>.sql</c> file of the same name.
        /// </summary>
        private static readonly HashSet<string> SqlAliasExtensions = new(StringComparer.OrdinalIgnoreCase)
        {
            ".ddl", ".dml"
        };

        /// <summary>
        /// Lines kept on each side of the EWI line when an excerpt is cut; with 50, a file of at
        /// most 101 lines is shown whole.
        /// </summary>
        private const int ExcerptContext = 50;

        public CodeSampleExtractor(string inputDir, string outputDir)
        {
            _inputDir = inputDir;
            _outputDir = outputDir;
        }

        public CodeSample? ExtractSample(ConversionIssueEntry ewi)
        {
            // Only the first sample file of an issue is rendered; the others are ignored.
            var sample = ewi.SampleFiles.FirstOrDefault();
            if (sample == null)
            {
                return null;
            }

            var parentFile = sample.ParentFile;
            var ewiLine = sample.Line;
            var inputPath = Path.Combine(_inputDir, parentFile);
            var outputPath = ResolveOutputPath(_outputDir, parentFile);

            // Files are cached, so several samples sharing a parent file read it from disk once.
            var inputContent = CachedReadFile(inputPath);
            var outputContent = CachedReadFile(outputPath);
            // If either side is missing, no sample is produced at all, rather than half of one.
            if (inputContent == null || outputContent == null)
            {
                return null;
            }

            // The marker goes in before extraction so it survives whichever excerpt is cut; a Line
            // of 0 or less adds none.
            inputContent = AddEwiMarkers(inputContent, ewiLine > 0 ? new[] { ewiLine } : []);

            // When the code unit's bounds are known, show only its own lines.
            // Otherwise fall back to an excerpt around the EWI with context lines.
            (string input, int inputStartLine) input;
            // Both bounds must be positive; if either is 0, the excerpt falls back to the EWI
            // line.
            if (sample.CodeUnitStartLine > 0 && sample.CodeUnitLines > 0)
            {
                input = ExtractCodeUnit(inputContent, sample.CodeUnitStartLine, sample.CodeUnitLines);
            }
            else
            {
                input = ExtractInputExcerpt(inputContent, ewiLine, ExcerptContext);
            }

            // The output excerpt centres on the first line holding the description text, not on a
            // line number, since output lines do not match input lines.
            var output = ExtractOutputExcerpt(outputContent, ewi.Description, ExcerptContext);

            var inputNumbered = AddLineNumbers(input.input, input.inputStartLine);
            var outputNumbered = AddLineNumbers(output.output, output.outputStartLine);

            // A trailing newline is added so each block ends cleanly when placed into the
            // description.
            if (!inputNumbered.EndsWith(Environment.NewLine))
            {
                inputNumbered += Environment.NewLine;
            }

            if (!outputNumbered.EndsWith(Environment.NewLine))
            {
                outputNumbered += Environment.NewLine;
            }

            return new CodeSample
            {
                InputCode = inputNumbered,
                OutputCode = outputNumbered,
                Sample = sample
            };
        }

        /// <summary>
        /// Resolves the converted file for a parent file. Prefers the 1:1 counterpart. A script file
        /// instead converts into <c>&lt;script&gt;_&lt;EXT&gt;.sql</c> or <c>&lt;script&gt;_&lt;EXT&gt;.py</c>,
        /// and a DDL/DML file into its <c>.sql</c> counterpart. Returns the 1:1 path when nothing resolves,
        /// so the caller reports the missing converted file accurately.
        /// </summary>
        public static string ResolveOutputPath(string outputDir, string parentFile)
        {
            // The exact counterpart always wins, even for script extensions that usually convert
            // under a different name.
            var direct = Path.Combine(outputDir, parentFile);
            if (File.Exists(direct))
            {
                return direct;
            }

            var extension = Path.GetExtension(parentFile);
            if (!string.IsNullOrEmpty(extension))
            {
                string script;
                if (ScriptExtensions.Contains(extension))
                {
                    script = Path.ChangeExtension(parentFile, null);
                    // The suffix is the extension in upper case without its dot: "load.mload"
                    // gives "load_MLOAD.sql", and then "load_MLOAD.py".
                    var resultSet = extension.TrimStart('.').ToUpperInvariant();
                    // .sql is tried before .py, so when both exist the .sql file is chosen.
                    foreach (var converted in new[] { ".sql", ".py" })
                    {
                        var perResultSet = Path.Combine(outputDir, $"{script}_{resultSet}{converted}");
                        if (File.Exists(perResultSet))
                        {
                            return perResultSet;
                        }
                    }
                }
                else if (SqlAliasExtensions.Contains(extension))
                {
                    // Path.Combine returns outputDir unchanged when parentFile is rooted, so the
                    // parent file is expected to be relative.
                    script = Path.Combine(outputDir, Path.ChangeExtension(parentFile, ".sql"));
                    if (File.Exists(script))
                    {
                        return script;
                    }
                }
            }

            return direct;
        }

        /// <summary>
        /// Returns content with an end-of-line marker added on each EWI line so the code sample shows
        /// exactly where each EWI was created. A line that already carries a marker is skipped.
        /// </summary>
        public static string AddEwiMarkers(string content, int[] ewiLines)
        {
            // Lines are rejoined with Environment.NewLine, so CRLF and LF input both come out in
            // the platform's style.
            var lines = content.Split(["\r\n", "\n"], StringSplitOptions.None);

            foreach (var ewiLine in ewiLines)
            {
                var idx = ewiLine - 1;
                // Line numbers are 1-based; out-of-range lines are skipped, and the Contains check
                // keeps a second pass from adding a second marker.
                if (idx >= 0 && idx < lines.Length && !lines[idx].Contains("-- <<< EWI"))
                {
                    // Trailing whitespace is trimmed so the marker sits one space after the code.
                    lines[idx] = lines[idx].TrimEnd() + " -- <<< EWI";
                }
            }

            return string.Join(Environment.NewLine, lines);
        }

        public static string AddLineNumbers(string content, int startLine = 1)
        {
            var lines = content.Split(["\r\n", "\n"], StringSplitOptions.None);
            var endLine = startLine + lines.Length - 1;
            // Numbers are padded to the widest one so the bars line up: lines 98 to 102 print as "
            // 98 |" up to "102 |".
            var maxWidth = endLine.ToString().Length;
            var result = new string[lines.Length];
            for (var i = 0; i < lines.Length; i++)
            {
                var num = startLine + i;
                result[i] = $"{num.ToString().PadLeft(maxWidth)} | {lines[i]}";
            }

            return string.Join(Environment.NewLine, result);
        }

        /// <summary>
        /// Extracts an entire code unit given its 1-based start line (inclusive) and line count.
        /// Returns (text, 1-based start line of the returned block).
        /// </summary>
        public static (string input, int inputStartLine) ExtractCodeUnit(string content, int cuStartLine, int cuLines)
        {
            var lines = content.Split(["\r\n", "\n"], StringSplitOptions.None);
            // A start line of 0 or less clamps to the first line, and a count running past the end
            // stops at the last line.
            var start = Math.Max(0, cuStartLine - 1);
            var end = Math.Min(lines.Length, start + cuLines);
            return (string.Join(Environment.NewLine, lines.Skip(start).Take(end - start)), start + 1);
        }

        /// <summary>
        /// Extracts an excerpt around an EWI line in the input (SQL) file.
        /// Returns (excerpt, inputStartLine) where inputStartLine is the 1-based line number of the first excerpt line.
        /// </summary>
        public static (string input, int inputStartLine) ExtractInputExcerpt(string content, int ewiLine, int context = 50)
        {
            var lines = content.Split(["\r\n", "\n"], StringSplitOptions.None);
            // Short files come back whole from line 1, whatever the EWI line.
            if (lines.Length <= 2 * context + 1)
            {
                return (content, 1);
            }

            var ewiZeroBased = ewiLine - 1;
            // Near the top the window is clamped instead of shifted, so it holds fewer than
            // 2*context+1 lines. EWI line 10 with context 50 covers lines 1 to 60.
            var start = Math.Max(0, ewiZeroBased - context);
            var end = Math.Min(lines.Length, ewiZeroBased + context + 1);
            return (string.Join(Environment.NewLine, lines.Skip(start).Take(end - start)), start + 1);
        }

        /// <summary>
        /// Finds the 1-based line number of the first output file line containing a given EWI description.
        /// Returns 0 if not found.
        /// </summary>
        public static int FindFirstEwiLine(string outputContent, string ewiDescription)
        {
            var lines = outputContent.Split(["\r\n", "\n"], StringSplitOptions.None);
            for (var i = 0; i < lines.Length; i++)
            {
                // An ordinal substring match; an empty description matches the first line.
                if (lines[i].Contains(ewiDescription))
                {
                    return i + 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Extracts an excerpt around the first EWI line in the output file.
        /// Returns (excerpt, outputStartLine) where outputStartLine is the 1-based line number of the first excerpt line.
        /// </summary>
        public static (string output, int outputStartLine) ExtractOutputExcerpt(string content, string ewiDescription, int context = 50)
        {
            var lines = content.Split(["\r\n", "\n"], StringSplitOptions.None);
            if (lines.Length <= 2 * context + 1)
            {
                return (content, 1);
            }

            var ewiLine = FindFirstEwiLine(content, ewiDescription);
            // If the description is not found, the whole output file is returned instead of an
            // excerpt.
            if (ewiLine == 0)
            {
                return (content, 1);
            }

            var ewiZeroBased = ewiLine - 1;
            var start = Math.Max(0, ewiZeroBased - context);
            var end = Math.Min(lines.Length, ewiZeroBased + context + 1);
            return (string.Join(Environment.NewLine, lines.Skip(start).Take(end - start)), start + 1);
        }

        // Reads each distinct file once per extractor instance; a missing file is cached as null.
        private string? CachedReadFile(string path)
        {
            // A cached null is returned as well, so a missing file is never checked again, even if
            // it appears later.
            if (_fileCache.TryGetValue(path, out var cached))
            {
                return cached;
            }

            string? content = null;
            if (File.Exists(path))
            {
                content = File.ReadAllText(path);
            }

            _fileCache[path] = content;
            return content;
        }
    }
}
