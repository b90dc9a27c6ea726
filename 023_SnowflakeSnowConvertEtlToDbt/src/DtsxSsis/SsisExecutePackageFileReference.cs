/*
 * Finds the child package stem named by an Execute Package Task's connection manager, and finds a
 * connection manager on a package by its DTSID. TryGetPackageStem reads the manager's connection
 * string first, then its connection-string property expressions, and passes each text to
 * StemFromText, where a regex picks out a .dtsx path. FindOnPackage compares DTSIDs through
 * IdsEqual, which ignores case and surrounding braces.
 */
using Miberia.Snow.Common.AgentJob;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis
{
    internal static class SsisExecutePackageFileReference
    {
        /// <summary>
        /// Extracts the child package stem from an Execute Package Task's package-location connection.
        /// Prefer ConnectionString; fall back to PropertyExpression (evaluated value often hidden behind variables).
        /// </summary>
        public static string? TryGetPackageStem(DtsxExecutableConnectionManager? connectionManager)
        {
            if (connectionManager is null)
            {
                return null;
            }

            // The literal connection string takes priority; property expressions are read only
            // when it yields no stem, and the first expression that yields one wins.
            var stem = StemFromText(ReadConnectionString(connectionManager));
            if (stem is not null)
            {
                return stem;
            }

            var propertyExpressions = connectionManager.PropertyExpressions;
            if (propertyExpressions is null)
            {
                return null;
            }

            foreach (var propertyExpression in propertyExpressions)
            {
                // Only expressions that SsisPathExpressionUtils recognises as targeting the
                // connection string are parsed.
                if (!SsisPathExpressionUtils.IsConnectionStringProperty(propertyExpression.Name?.Value.AsString()))
                {
                    continue;
                }

                stem = StemFromText(propertyExpression.TextContents?.Value.AsString());
                if (stem is not null)
                {
                    return stem;
                }
            }

            return null;
        }

        public static DtsxExecutableConnectionManager? FindOnPackage(DtsxExecutable? package, string? connectionId)
        {
            if (package is null || string.IsNullOrWhiteSpace(connectionId))
            {
                return null;
            }

            var connectionManagers = package.ConnectionManagers;
            if (connectionManagers is null)
            {
                return null;
            }

            foreach (var connectionManager in connectionManagers)
            {
                // The first match in collection order is returned, and managers without a DTSID
                // never match because IdsEqual rejects a blank left side.
                if (IdsEqual(connectionManager.DTSID?.Value.AsString(), connectionId))
                {
                    return connectionManager;
                }
            }

            return null;
        }

        private static string? ReadConnectionString(DtsxExecutableConnectionManager connectionManager)
        {
            var objectData = connectionManager.ObjectData;
            if (objectData?.ConnectionManager.HasValue != true)
            {
                return null;
            }

            var connMgr = objectData.ConnectionManager.Value;
            if (connMgr is null || connMgr.ConnectionString.HasValue != true)
            {
                return null;
            }

            return connMgr.ConnectionString.Value?.Value.AsString();
        }

        private static string? StemFromText(string? text)
        {
            // This substring check skips the regex for text that contains no .dtsx at all.
            if (string.IsNullOrWhiteSpace(text) || text.IndexOf(".dtsx", StringComparison.OrdinalIgnoreCase) < 0)
            {
                return null;
            }

            // RightToLeft makes the match the last .dtsx path in the text. For example,
            // "C:\\Pkgs\\Child.dtsx" matches the quoted form, and its doubled backslashes collapse
            // to C:\Pkgs\Child.dtsx before the name is extracted.
            var match = DtsxPathPattern.Match(text);
            if (!match.Success)
            {
                return null;
            }

            return SsisCommandPackageExtractor.ExtractNameFromPath(
                match.Groups["path"].Value.Replace(@"\\", @"\", StringComparison.Ordinal));
        }

        private static bool IdsEqual(string? left, string? right)
        {
            if (string.IsNullOrWhiteSpace(left))
            {
                return false;
            }

            // For example, {1A2B} and 1a2b fail this comparison but match once their braces are
            // stripped.
            if (string.Equals(left, right, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return string.Equals(StripBraces(left), StripBraces(right), StringComparison.OrdinalIgnoreCase);
        }

        private static string? StripBraces(string? dtsId)
        {
            // The null-forgiving operator relies on the callers: left is already checked as
            // non-blank, and right comes from FindOnPackage, which rejects blank ids.
            return dtsId!.Trim('{', '}');
        }

        /// <summary>
        /// There are three forms: a double-quoted path with backslash escapes, a single-quoted
        /// path, or an unquoted run without whitespace or quotes. Each ends in .dtsx,
        /// case-insensitively.
        /// </summary>
        private static readonly Regex DtsxPathPattern = new(
            @"""(?<path>(?:\\.|[^""])*\.dtsx)""|'(?<path>(?:\\.|[^'])*\.dtsx)'|(?<path>[^\s""']+\.dtsx)",
            RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.RightToLeft | RegexOptions.CultureInvariant);
    }
}
