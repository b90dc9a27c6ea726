/*
 * Scans a T-SQL job step command with five regexes and records each object name found as a
 * procedure execution or a table insert, update, delete or select. Each pattern runs over the
 * whole command in turn, so results come grouped in that order and are not de-duplicated: INSERT
 * INTO a SELECT * FROM a yields an Insert and a Select for a. Captured names are split by
 * ParseQualifiedName and dropped when they are a listed keyword.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Miberia.Snow.Common.AgentJob;

public sealed class TsqlCommandReference
{
    public string ObjectName { get; set; } = string.Empty;
    public string? Schema { get; set; }
    public TsqlCommandReferenceKind Kind { get; set; }
    public TsqlCommandRelation Relation { get; set; }
}

public static class TsqlCommandReferenceExtractor
{
    /// <summary>
    /// The lookahead skips EXEC followed by a parenthesis, a variable or a string literal, so
    /// dynamic SQL and variable procedure names are not recorded.
    /// </summary>
    private static readonly Regex ExecPattern = new Regex(
        @"\b(?:EXEC(?:UTE)?)\s+(?![(@'])((?:\[[\w\s]+\]|""[\w\s]+""|[\w]+)(?:\.(?:\[[\w\s]+\]|""[\w\s]+""|[\w]+))*)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly Regex InsertPattern = new Regex(
        @"\bINSERT\s+(?:INTO\s+)?((?:\[[\w\s]+\]|""[\w\s]+""|[\w]+)(?:\.(?:\[[\w\s]+\]|""[\w\s]+""|[\w]+))*)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// The lookahead keeps UPDATE STATISTICS from being read as an update of a table named
    /// STATISTICS.
    /// </summary>
    private static readonly Regex UpdatePattern = new Regex(
        @"\bUPDATE\s+(?!STATISTICS\b)((?:\[[\w\s]+\]|""[\w\s]+""|[\w]+)(?:\.(?:\[[\w\s]+\]|""[\w\s]+""|[\w]+))*)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly Regex DeletePattern = new Regex(
        @"\bDELETE\s+(?:FROM\s+)?((?:\[[\w\s]+\]|""[\w\s]+""|[\w]+)(?:\.(?:\[[\w\s]+\]|""[\w\s]+""|[\w]+))*)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// The lookbehind stops DELETE FROM t, already recorded as a delete, from also counting as a
    /// select of t.
    /// </summary>
    private static readonly Regex SelectFromPattern = new Regex(
        @"(?<!\bDELETE\s)\b(?:FROM|JOIN)\s+((?:\[[\w\s]+\]|""[\w\s]+""|[\w]+)(?:\.(?:\[[\w\s]+\]|""[\w\s]+""|[\w]+))*)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private const string QualName = @"(?:\[[\w\s]+\]|""[\w\s]+""|[\w]+)(?:\.(?:\[[\w\s]+\]|""[\w\s]+""|[\w]+))*";

    /// <summary>
    /// Words a pattern can capture in the name position; for example DELETE TOP (10) FROM t
    /// captures TOP, which must not be reported as an object.
    /// </summary>
    private static readonly HashSet<string> SqlKeywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "WITH", "SET", "TOP", "ALL", "DISTINCT", "OUTPUT", "INTO", "VALUES", "DEFAULT",
        "WHERE", "HAVING", "GROUP", "ORDER", "BY"
    };

    public static IReadOnlyList<TsqlCommandReference> Extract(string command)
    {
        if (string.IsNullOrWhiteSpace(command))
        {
            return Array.Empty<TsqlCommandReference>();
        }

        var results = new List<TsqlCommandReference>();

        // Any exception ends the scan, and the references added before it are still returned.
        try
        {
            ExtractMatches(command, ExecPattern, TsqlCommandReferenceKind.Procedure, TsqlCommandRelation.Execute, results);
            ExtractMatches(command, InsertPattern, TsqlCommandReferenceKind.Table, TsqlCommandRelation.Insert, results);
            ExtractMatches(command, UpdatePattern, TsqlCommandReferenceKind.Table, TsqlCommandRelation.Update, results);
            ExtractMatches(command, DeletePattern, TsqlCommandReferenceKind.Table, TsqlCommandRelation.Delete, results);
            ExtractMatches(command, SelectFromPattern, TsqlCommandReferenceKind.Table, TsqlCommandRelation.Select, results);
        }
        catch
        {
            // Gracefully handle regex errors
        }

        return results;
    }

    private static void ExtractMatches(
        string command,
        Regex pattern,
        TsqlCommandReferenceKind kind,
        TsqlCommandRelation relation,
        List<TsqlCommandReference> results)
    {
        var matches = pattern.Matches(command);
        foreach (Match match in matches)
        {
            var qualifiedName = match.Groups[1].Value.Trim();
            if (string.IsNullOrEmpty(qualifiedName))
            {
                continue;
            }

            var (schema, objectName) = ParseQualifiedName(qualifiedName);

            // Guard against captured keywords
            if (SqlKeywords.Contains(objectName))
            {
                continue;
            }

            results.Add(new TsqlCommandReference
            {
                ObjectName = objectName,
                Schema = schema,
                Kind = kind,
                Relation = relation
            });
        }
    }

    public static (string? Schema, string ObjectName) ParseQualifiedName(string raw)
    {
        var parts = raw.Split('.');
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i] = parts[i].Trim('[', ']', '"');
        }

        // With two or more parts only the last two count: srv.db.dbo.T gives schema dbo and object
        // T, and db..T gives an empty schema, returned as null.
        if (parts.Length >= 2)
        {
            var schema = parts[parts.Length - 2];
            var objectName = parts[parts.Length - 1];
            return (string.IsNullOrWhiteSpace(schema) ? null : schema, objectName);
        }

        // A single part, including an empty input, has no schema.
        return (null, parts[0]);
    }
}
