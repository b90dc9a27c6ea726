using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.SnowFlake.Script.Ast;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Alignment;

/// <summary>
/// Parses raw Snowflake target text into <see cref="ParsedTarget"/>s, each carrying its
/// <see cref="StatementFingerprint"/> and the scanned statement it was built from.
/// </summary>
internal static class TargetTextParser
{
    /// <summary>
    /// Parses the raw Snowflake text into all its statements, each with its scanner-computed
    /// fingerprint (without a canonical key) and the scanned statement.
    /// Null, empty or whitespace-only text yields no statements.
    /// </summary>
    /// <param name="targetText">Raw Snowflake SQL read from the code unit's stored property.</param>
    public static IReadOnlyList<ParsedTarget> ParseAll(string? targetText, IScaiLogger? logger = null)
    {
        // Returning early keeps the scanner from ever seeing blank input; null, empty and
        // whitespace-only text all give an empty list.
        if (string.IsNullOrWhiteSpace(targetText))
        {
            return [];
        }

        // Every scanned statement becomes one ParsedTarget in scanner order, so list position
        // follows the order of the statements in the target text.
        return SnowflakeSqlScanner.Scan(targetText, logger).Select(statement => new ParsedTarget(StatementFingerprint.From(statement, withCanonicalKey: false), statement)).ToList();
    }

    /// <summary>One parsed Snowflake target statement: its fingerprint plus the scanner node.</summary>
    internal sealed record ParsedTarget(StatementFingerprint Fingerprint, SnowflakeSqlScanner.ScannedStatement Statement)
    {
        /// <summary>
        /// The canonical key of the parsed target — the scanner's kind plus <see cref="CanonicalSignature"/>
        /// over the parsed node, the same <see cref="StatementFingerprint.ComputeCanonicalKey"/> source
        /// statements get.
        /// </summary>
        public string ComputeCanonicalKey() =>
            StatementFingerprint.ComputeCanonicalKey(Statement.Kind, Statement.Node);
    }
}
