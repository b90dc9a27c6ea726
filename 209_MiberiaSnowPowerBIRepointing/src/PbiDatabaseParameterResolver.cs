using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.PowerBIRepointing;

/// <summary>
/// Per-migration-run resolver that decides whether to emit a single
/// <c>SF_DB_NAME</c> Power BI parameter (legacy single-DB mode) or one parameter
/// per source database (<c>SF_DB_&lt;SanitizedName&gt;</c>) when the migration
/// touches multiple databases.
/// </summary>
public class PbiDatabaseParameterResolver
{
    private static readonly Lazy<PbiDatabaseParameterResolver> LazyInstance = new(() => new PbiDatabaseParameterResolver());

    public static PbiDatabaseParameterResolver Instance => LazyInstance.Value;

    /// <summary>
    /// Source database name (case-insensitive) → SF_DB_* parameter name.
    /// Populated by <see cref="CollectDatabases"/>.
    /// </summary>
    private readonly Dictionary<string, string> sourceDbToParamName = new(StringComparer.OrdinalIgnoreCase);

    public PbiDatabaseParameterResolver()
    {
    }

    /// <summary>
    /// False after Reset and whenever fewer than two distinct source databases were collected.
    /// </summary>
    public bool IsMultiDatabaseMode { get; private set; }

    /// <summary>
    /// Resets internal state.
    /// </summary>
    public void Reset()
    {
        this.sourceDbToParamName.Clear();
        this.IsMultiDatabaseMode = false;
    }

    /// <summary>
    /// Populates the resolver from the set of source database names.
    /// Empty / whitespace entries are dropped. When exactly zero or one
    /// distinct names are present, the resolver stays in single-DB mode and
    /// callers fall back to <c>SF_DB_NAME</c>. With ≥ 2 distinct
    /// names, multi-DB mode is enabled and each source DB gets its own
    /// dedicated SF_DB_* parameter.
    /// </summary>
    public void CollectDatabases(IReadOnlyCollection<string> sourceDbNames)
    {
        // Clears earlier results, so each call replaces the previous mapping rather than adding to
        // it.
        this.Reset();

        var distinctSources = sourceDbNames
            .Where(name => !string.IsNullOrWhiteSpace(name))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();

        // Single-DB mode: zero or one distinct source DB. A single source DB
        // is mapped to SF_DB_NAME; with zero DBs nothing is registered and
        // ResolveParameterName falls back to SF_DB_NAME.
        if (distinctSources.Count <= 1)
        {
            this.IsMultiDatabaseMode = false;
            if (distinctSources.Count == 1)
            {
                // The single source database maps to the legacy SF_DB_NAME name, so its lookups
                // and fallbacks give the same result.
                this.sourceDbToParamName[distinctSources[0]] = "SF_DB_NAME";
            }
            return;
        }

        this.IsMultiDatabaseMode = true;

        var usedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var sourceDb in distinctSources)
        {
            // Different names can sanitize to the same text; the collision step below keeps the
            // parameter names unique.
            var sanitized = PbiDatabaseNameSanitizer.Sanitize(sourceDb);
            var candidate = $"SF_DB_{sanitized}";
            // E.g. a second SF_DB_SALES becomes SF_DB_SALES_2, a third SF_DB_SALES_3; names depend
            // on the order of distinctSources.
            candidate = ResolveCollision(candidate, usedNames);
            usedNames.Add(candidate);
            this.sourceDbToParamName[sourceDb] = candidate;
        }
    }

    /// <summary>
    /// Returns the SF_DB_* parameter name corresponding to the given source DB
    /// name. Unknown / empty source DB names fall back to
    /// <c>SF_DB_NAME</c>.
    /// </summary>
    public string ResolveParameterName(string sourceDbName)
    {
        if (string.IsNullOrWhiteSpace(sourceDbName))
        {
            return "SF_DB_NAME";
        }

        return this.sourceDbToParamName.TryGetValue(sourceDbName, out var paramName)
            ? paramName
            : "SF_DB_NAME";
    }

    /// <summary>
    /// Returns the full set of SF_DB_* parameters that should be declared in
    /// DataModelSchema.json's <c>model.tables</c> array, keyed by source DB
    /// name → parameter name. When no databases were collected, a single
    /// entry with an empty key mapping to <c>SF_DB_NAME</c> is returned.
    /// </summary>
    public IReadOnlyDictionary<string, string> GetAllDatabaseParameters()
    {
        // The empty key marks the fallback entry and matches no real source database.
        if (sourceDbToParamName.Count == 0)
        {
            //In Single-DB mode we should have SF_DB_NAME in the list.
            return new Dictionary<string, string>
            {
                [string.Empty] = "SF_DB_NAME"
            };
        }

        // The live internal dictionary is returned, so a later CollectDatabases or Reset changes
        // what callers hold.
        return this.sourceDbToParamName;
    }

    private static string ResolveCollision(string paramName, HashSet<string> usedNames)
    {
        if (!usedNames.Contains(paramName))
        {
            return paramName;
        }

        var suffix = 2;
        while (usedNames.Contains($"{paramName}_{suffix}"))
        {
            suffix++;
        }

        return $"{paramName}_{suffix}";
    }
}
