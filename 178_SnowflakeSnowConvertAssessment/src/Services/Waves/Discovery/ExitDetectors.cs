/*
 * Scans a unit's source text for ways it leaves the warehouse other than returning results: BTEQ
 * exports, mail commands, and Informatica file targets, foreign database targets and e-mail tasks.
 * Which checks run depends on the unit: BTEQ, PowerShell script, or Informatica PowerCenter
 * source. Detect gives at most one detection per kind. Each detection cites the file and the
 * 1-based line of its first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Discovery
{
    /// <summary>Finds the non-result exits a discovered unit crosses.</summary>
    internal static partial class ExitDetectors
    {
        private static readonly HashSet<string> FileTargetTypes = new(new[] { "Flat File", "XML" }, System.StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Matches .EXPORT at the start of a line after optional spaces or tabs, but not ".EXPORT
        /// RESET".
        /// </summary>
        [GeneratedRegex(@"^[ \t]*\.EXPORT\b(?![ \t]+RESET\b)", RegexOptions.IgnoreCase | RegexOptions.Multiline)]
        private static partial Regex BteqExport();

        [GeneratedRegex(@"\b(?:mailx|sendmail)\b", RegexOptions.IgnoreCase)]
        private static partial Regex MailCommand();

        /// <summary>
        /// Group 1 captures the quoted DATABASETYPE value inside a TARGET tag.
        /// </summary>
        [GeneratedRegex(@"<TARGET\b[^>]*?\bDATABASETYPE\s*=\s*""([^""]+)""", RegexOptions.IgnoreCase)]
        private static partial Regex InformaticaTarget();

        [GeneratedRegex(@"<TASK\b[^>]*?\bTYPE\s*=\s*""Email""", RegexOptions.IgnoreCase)]
        private static partial Regex InformaticaEmailTask();

        public static bool IsFileTargetType(string type) => FileTargetTypes.Contains(type);

        public static IReadOnlyList<string> InformaticaTargetTypes(string text)
            => InformaticaTarget().Matches(text).Select(match => match.Groups[1].Value.Trim()).ToList();

        public static IReadOnlyList<ExitDetection> Detect(CodeUnit unit, string path, string text,
            string warehouseTargetType)
        {
            System.ArgumentNullException.ThrowIfNull(unit);
            var found = new List<ExitDetection>();
            if (WaveUnitFacts.IsBteq(unit))
                AddFirst(found, "bteqExport", path, text, BteqExport(), "BTEQ .EXPORT");
            if (unit.Kind == CodeUnitKind.PowerShellScript)
                AddFirst(found, "emailStep", path, text, MailCommand(), "mail command");
            if (unit.Source?.Platform == SourcePlatform.INFORMATICA_POWERCENTER)
            {
                foreach (System.Text.RegularExpressions.Match match in InformaticaTarget().Matches(text))
                {
                    var type = match.Groups[1].Value.Trim();
                    // File types win. A target counts as an external database only when a
                    // warehouse type is given and differs from it, ignoring case. With a null
                    // warehouseTargetType, non-file targets are never reported.
                    var kind = IsFileTargetType(type)
                                   ? "fileTarget"
                                   : warehouseTargetType != null
                                       && !string.Equals(type, warehouseTargetType, System.StringComparison.OrdinalIgnoreCase)
                                           ? "externalDatabaseTarget"
                                           : null;
                    // Only the first target of each kind is kept, and its detail names that
                    // target's type with no count, unlike AddFirst.
                    if (kind != null && found.TrueForAll(existing => existing.Kind != kind))
                        found.Add(new ExitDetection
                        {
                            Kind = kind,
                            Citation = Cite(path, text, match.Index),
                            Detail = $"Informatica {type} target"
                        });
                }
                // This runs after the target loop, so an emailStep found here sits after any
                // target detections in the list.
                AddFirst(found, "emailStep", path, text, InformaticaEmailTask(),
                    "Informatica e-mail task");
            }
            return found;
        }

        private static void AddFirst(List<ExitDetection> found, string kind, string path, string text,
            Regex pattern, string detail)
        {
            var matches = pattern.Matches(text);
            // If a detection of the same kind already exists, nothing is added, keeping one
            // detection per kind.
            if (matches.Count == 0 || found.Exists(existing => existing.Kind == kind)) return;
            found.Add(new ExitDetection
            {
                Kind = kind,
                Citation = Cite(path, text, matches[0].Index),
                Detail = matches.Count == 1 ? detail : $"{detail} ({matches.Count})"
            });
        }

        /// <summary>
        /// The line number is the count of '\n' before the index plus one. A match after two
        /// newlines cites "path:3".
        /// </summary>
        private static string Cite(string path, string text, int index)
            => $"{path}:{text.AsSpan(0, index).Count('\n') + 1}";
    }
}
