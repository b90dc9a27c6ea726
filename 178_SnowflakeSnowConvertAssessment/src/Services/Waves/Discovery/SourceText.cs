/*
 * Reads a unit's source file relative to the project root through the file-system service. A file
 * that is missing or larger than MaxBytes gives null instead of a partial read. Header pulls up to
 * HeaderLines short description lines from the text. It first takes comment lines from the top of
 * the text, then falls back to XML DESCRIPTION attributes. PathOf is shared with callers that need
 * the normalized path without reading the file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Discovery
{
    /// <summary>Project-relative source reads for the discovery analyzer, with the
    /// cited size gate. An oversized source is unreadable — never truncated to a
    /// misleading prefix.</summary>
    internal sealed partial class SourceText
    {
        private readonly IFileSystemService _fileSystem;
        private readonly string _projectRoot;

        public SourceText(IFileSystemService fileSystem, string projectRoot)
        {
            _fileSystem = fileSystem;
            _projectRoot = projectRoot;
        }

        /// <summary>
        /// This is 4 MiB, or 4,194,304 bytes. A file of exactly this size is still read.
        /// </summary>
        public const long MaxBytes = 4L * 1024 * 1024;
        public const int HeaderLines = 5;
        /// <summary>
        /// Only this many leading lines are looked at for comments. Lines of code in that range are
        /// skipped, not treated as the end of the header.
        /// </summary>
        private const int HeaderScanLines = 40;
        private const int MaxHeaderLineLength = 160;

        [GeneratedRegex(@"\bDESCRIPTION\s*=\s*""([^""]+)""", RegexOptions.IgnoreCase)]
        private static partial Regex XmlDescription();

        /// <summary>The unit's recorded source path, slash-normalized; null when it
        /// has none.</summary>
        public static string PathOf(CodeUnit unit)
        {
            return string.IsNullOrWhiteSpace(unit.Files?.Source?.Path)
                ? null
                : unit.Files.Source.Path.Replace('\\', '/');
        }

        public string Read(CodeUnit unit)
        {
            var sourcePath = PathOf(unit);
            if (sourcePath == null) return null;
            // A rooted path is used as is. Only relative paths are joined to the project root.
            var path = Path.IsPathRooted(sourcePath) ? sourcePath : Path.Combine(_projectRoot, sourcePath);
            return !_fileSystem.FileExists(path) || _fileSystem.GetFileLength(path) > MaxBytes
                ? null
                : _fileSystem.ReadAllText(path);
        }

        /// <summary>The leading header comment lines, capped in count and length.</summary>
        public static IReadOnlyList<string> Header(string text)
        {
            var lines = new List<string>();
            foreach (var raw in text.Split('\n').Take(HeaderScanLines))
            {
                var line = raw.Trim().Replace("*/", string.Empty, System.StringComparison.Ordinal);
                var content = line.StartsWith("--", System.StringComparison.Ordinal) ? line[2..]
                              : line.StartsWith("/*", System.StringComparison.Ordinal) ? line[2..]
                              : line.StartsWith('*') ? line[1..]
                              : line.StartsWith('#') && !line.StartsWith("#!", System.StringComparison.Ordinal) ? line[1..]
                              : null;
                Add(lines, content?.Replace("*/", string.Empty, System.StringComparison.Ordinal));
                // Once five lines are found the method returns, so the DESCRIPTION scan runs only
                // when the comment header is short.
                if (lines.Count == HeaderLines) return lines;
            }
            // XML packages carry no comment header: the useful content lives in
            // DESCRIPTION attributes, so read those as well.
            foreach (Match match in XmlDescription().Matches(text))
            {
                Add(lines, match.Groups[1].Value);
                if (lines.Count == HeaderLines) break;
            }
            return lines;
        }

        private static void Add(List<string> lines, string candidate)
        {
            // Decoration characters are trimmed from both ends, so a rule line such as "-- ======"
            // becomes empty and is dropped.
            var trimmed = candidate?.Trim(' ', '\t', '\r', '-', '*', '=', '#');
            if (string.IsNullOrEmpty(trimmed)) return;
            // Longer lines are cut to their first 160 characters.
            lines.Add(trimmed.Length <= MaxHeaderLineLength ? trimmed : trimmed[..MaxHeaderLineLength]);
        }
    }
}
