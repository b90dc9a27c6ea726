using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Common.BindableDatabase;

/// <summary>
/// Default <see cref="IBindableDatabaseRegistry"/>. Each source-side bare
/// identifier handed in is canonicalized through the dialect comparer and
/// recorded once per canonical form.
/// </summary>
// Exported both as the registry and as a post-transformation cleanup that
// clears the recorded bindings.
[Export(typeof(IBindableDatabaseRegistry))]
[Export(typeof(IPostTransformationCleanup))]
public class BindableDatabaseRegistry : IBindableDatabaseRegistry, IPostTransformationCleanup
{
    // A bare identifier: word characters only. A database-qualified or
    // other composite name must not seed a binding.
    private static readonly Regex BareIdentifierRegex =
        new(@"^[a-zA-Z0-9_]+$", RegexOptions.Compiled);

    // SQL-Server engine databases: never registered as bindings, so a
    // source reference to one stays verbatim.
    private static readonly HashSet<string> SqlServerSystemDatabases =
        new(StringComparer.OrdinalIgnoreCase) { "master", "model", "msdb", "tempdb" };

    private readonly IMigrationDataService migrationDataService;
    private readonly ISymbolTableProvider? symbolTableProvider;
    private readonly Lazy<IdentifierNameComparer> comparer;
    private readonly Lazy<ConcurrentDictionary<string, DatabaseBinding>> bindings;

    [ImportingConstructor]
    public BindableDatabaseRegistry(
        IMigrationDataService migrationDataService,
        [Import(AllowDefault = true)] ISymbolTableProvider? symbolTableProvider = null)
    {
        this.migrationDataService = migrationDataService;
        this.symbolTableProvider = symbolTableProvider;
        // The comparer is created on first use, after the source language
        // has been set.
        this.comparer = new Lazy<IdentifierNameComparer>(CreateComparer);
        // The dictionary uses the comparer for its own keys so two spellings
        // of one name resolve to one entry.
        this.bindings = new Lazy<ConcurrentDictionary<string, DatabaseBinding>>(
            () => new ConcurrentDictionary<string, DatabaseBinding>(this.comparer.Value));
    }

    /// <summary>
    /// Bindings are active only when at least one bindable output is requested and the source
    /// dialect has databases.
    /// </summary>
    public bool IsEnabled =>
        (migrationDataService.GenerateSnowflakeBindableFormat
            || migrationDataService.GenerateSourceBindableFormat)
        && DialectHasDatabaseConcept();

    public IEqualityComparer<string> NameComparer => comparer.Value;

    public void Register(string sourceName)
    {
        // Blank names are dropped here so the comparer never canonicalizes an empty string.
        if (!IsEnabled || string.IsNullOrWhiteSpace(sourceName))
        {
            return;
        }

        RegisterName(sourceName);
    }

    // Records a target-side name verbatim as its own binding.
    public void RegisterTarget(string targetName)
    {
        // Target names are gated only on the Snowflake flag and are not canonicalized, because
        // they are already in target form.
        if (!migrationDataService.GenerateSnowflakeBindableFormat
            || string.IsNullOrWhiteSpace(targetName))
        {
            return;
        }

        // Same bare-identifier check as RegisterName.
        if (!BareIdentifierRegex.IsMatch(targetName))
        {
            return;
        }

        // TryAdd keeps the first entry, so a repeated name never replaces an existing binding.
        bindings.Value.TryAdd(targetName,
            new DatabaseBinding(targetName, targetName, targetName));
    }

    private void RegisterName(string name)
    {
        // The canonical form is checked instead of the raw text, so a delimited name such as [db]
        // still counts as a bare identifier.
        string canonical = comparer.Value.Canonicalize(name);

        // Only a bare identifier that is neither a dynamic SQL placeholder
        // nor a SQL Server system database is recorded.
        if (!BareIdentifierRegex.IsMatch(canonical) ||
            ProcedureConstants.DynamicSqlPlaceholderPattern.IsMatch(canonical) ||
            IsSqlServerSystemDatabase(canonical))
        {
            return;
        }

        // Keyed by the canonical form. The dictionary's comparer merges other spellings of the
        // same name into the first entry recorded.
        bindings.Value.TryAdd(canonical,
            new DatabaseBinding(canonical, Unquote(name, canonical), canonical));
    }

    // The source spelling is the trimmed name without its bracket,
    // double-quote or backtick delimiters when it equals the canonical form
    // ignoring case; otherwise it is the canonical form.
    private static string Unquote(string name, string canonical)
    {
        string content = name.Trim();
        // The length must exceed 2, so a lone "[]" or a two-character delimiter pair is left as it
        // is.
        if (content.Length > 2 &&
            ((content[0] == '[' && content[^1] == ']') ||
             (content[0] == '"' && content[^1] == '"') ||
             (content[0] == '`' && content[^1] == '`')))
        {
            content = content[1..^1];
        }

        // For example, with canonical SALES, "[Sales]" keeps Sales, while a name whose content
        // differs falls back to SALES.
        if (string.Equals(content, canonical, StringComparison.OrdinalIgnoreCase))
        {
            return content;
        }

        return canonical;
    }

    // SQL-Server engine databases are only excluded for the SQL Server
    // family of source dialects.
    private bool IsSqlServerSystemDatabase(string canonical)
    {
        var dialect = migrationDataService.SourceLanguage;
        var sqlServerFamily =
            string.Equals(dialect, "Transact", StringComparison.OrdinalIgnoreCase)
            || string.Equals(dialect, "AzureSynapse", StringComparison.OrdinalIgnoreCase);
        return sqlServerFamily && SqlServerSystemDatabases.Contains(canonical);
    }

    public bool TryGetToken(string candidate, out string token)
    {
        token = string.Empty;
        // The Snowflake token is built as <%canonical%>, so MyDb becomes <%MyDb%> if that is its
        // canonical form.
        if (!migrationDataService.GenerateSnowflakeBindableFormat
            || !TryGetCanonical(candidate, out var canonical))
        {
            return false;
        }

        token = "<%" + canonical + "%>";
        return true;
    }

    // The source-side delegate MUST query through this seam, not the snow
    // TryGetToken above: source-bindable bindings use the ${db} syntax, and
    // reusing the snow token here would stamp <%db%> markers into the source
    // output.
    public bool TryGetSourceToken(string candidate, out string token)
    {
        token = string.Empty;
        if (!migrationDataService.GenerateSourceBindableFormat
            || !TryGetCanonical(candidate, out var canonical))
        {
            return false;
        }

        // For example, canonical Sales yields ${Sales}.
        token = "${" + canonical + "}";
        return true;
    }

    // Shared read path for both token seams. The IsEnabled combined gate is
    // deliberately bypassed here: each seam gates on its own flag before
    // calling in.
    private bool TryGetCanonical(string candidate, out string canonical)
    {
        canonical = string.Empty;
        // The dialect check is repeated here because the two token methods skip IsEnabled.
        if (!DialectHasDatabaseConcept() || string.IsNullOrWhiteSpace(candidate))
        {
            return false;
        }

        string candidateCanonical = comparer.Value.Canonicalize(candidate);

        // Only a registered bare identifier may be token-matched.
        if (!BareIdentifierRegex.IsMatch(candidateCanonical) ||
            !bindings.Value.ContainsKey(candidateCanonical))
        {
            return false;
        }

        canonical = candidateCanonical;
        return true;
    }

    public IReadOnlyCollection<DatabaseBinding> GetBindings()
    {
        // When nothing has been registered, the dictionary and the comparer are never created.
        if (!bindings.IsValueCreated)
        {
            return Array.Empty<DatabaseBinding>();
        }

        // Ordinal ordering makes the binding list, and so the YAML, deterministic across runs.
        return bindings.Value.Values.OrderBy(
            binding => binding.Canonical, StringComparer.Ordinal).ToList();
    }

    public void Clear()
    {
        // This avoids creating the comparer just to clear an empty store.
        if (bindings.IsValueCreated)
        {
            bindings.Value.Clear();
        }
    }

    // Oracle and Teradata have no database concept to bind.
    private bool DialectHasDatabaseConcept()
    {
        var dialect = migrationDataService.SourceLanguage;
        return !string.Equals(dialect, "Oracle", StringComparison.OrdinalIgnoreCase)
            && !string.Equals(dialect, "Teradata", StringComparison.OrdinalIgnoreCase);
    }

    private IdentifierNameComparer CreateComparer()
    {
        var dialect = migrationDataService.SourceLanguage;
        // The comparer depends on the source language, which is why CreateComparer runs lazily.
        return IdentifierNameComparerFactory.Create(dialect, symbolTableProvider);
    }
}
