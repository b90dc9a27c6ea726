using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>A table name a flow knows, with the source definition declaring it (null for a target).</summary>
public sealed record EtlTableNameCandidate(string Table, IEtlMiningSchemaSource? Definition);

/// <summary>
/// Maps the spellings a flow's SQL uses for a table onto the name its definitions declare, taking
/// the tiers in order. Written from its callers (no file of the first commit held it).
/// </summary>
public sealed class EtlTableNameCanonicalizer
{
    private readonly IReadOnlyList<Func<IEnumerable<EtlTableNameCandidate>>> tiers;
    private readonly Func<string, string>? prepareName;
    private readonly HashSet<string> mentioned;

    public EtlTableNameCanonicalizer(IReadOnlyList<Func<IEnumerable<EtlTableNameCandidate>>> tiers,
        Func<string, string>? prepareName, IEnumerable<string> mentioned)
    {
        this.tiers = tiers;
        this.prepareName = prepareName;
        this.mentioned = new HashSet<string>(mentioned, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>The declared name of the first tier's candidate matching <paramref name="table"/>, else the table.</summary>
    public string Canonicalize(string table) => Match(table)?.Table ?? table;

    /// <summary>The definition declaring <paramref name="table"/>; null when none does.</summary>
    public IEtlMiningSchemaSource? SourceOf(string table) => Match(table)?.Definition;

    /// <summary>Whether the qualifiers the two names both state agree (the trailing parts compared).</summary>
    public static bool QualifierCompatible(string spelling, string declared)
    {
        var left = spelling.Split('.');
        var right = declared.Split('.');
        var shared = Math.Min(left.Length, right.Length);
        return left.Skip(left.Length - shared).SequenceEqual(right.Skip(right.Length - shared), StringComparer.OrdinalIgnoreCase);
    }

    private EtlTableNameCandidate? Match(string table)
    {
        if (string.IsNullOrEmpty(table)) return null;
        var spelling = prepareName is null ? table : prepareName(table);
        foreach (var tier in tiers)
        {
            // A tier's candidates match when their qualifiers agree; one the flow's SQL mentions wins a tie.
            var matches = tier().Where(candidate => !string.IsNullOrEmpty(candidate.Table)
                && QualifierCompatible(spelling, candidate.Table)).ToList();
            if (matches.Count > 0)
                return matches.FirstOrDefault(candidate => mentioned.Contains(candidate.Table)) ?? matches[0];
        }

        return null;
    }
}
