using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Utils;
using Error = Snowflake.SnowConvert.Results.Error;
using Result = Snowflake.SnowConvert.Results.Result;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Selects where an ETL package is deployed. An ETL package is converted independently of
/// DDL and DML batches, so its original source catalog is not authoritative when the user
/// selects an AIM_DB override. A package's target catalog is still attached to ordinary
/// source dependencies; detecting those catalogs prevents one DTSX file being deployed to
/// two unrelated databases or to the selected default.
/// </summary>
public sealed class EtlPackageDatabase
{
    /// <summary>
    /// Non-greedy with Singleline, so a block comment can span lines and each one ends at its first
    /// closing marker instead of swallowing the SQL between two comments.
    /// </summary>
    static readonly Regex BlockComment = new("/\\*.*?\\*/", RegexOptions.Compiled | RegexOptions.Singleline);
    /// <summary>
    /// Runs after block comments are removed, so a "--" inside a block comment cannot cut off the
    /// text that follows that comment.
    /// </summary>
    static readonly Regex LineComment = new("--[^\\r\\n]*", RegexOptions.Compiled);

    /// <summary>Source of <c>{{AIM_DB}}</c> for packages: an installation without a converted DW/PRESENTATION catalog binds AIM_DB onto another catalog and must not be packaged.</summary>
    public string AimDatabase(
        string targetDatabase,
        IReadOnlyDictionary<string, string> bindings)
    {
        return DatabaseGroupResolver.AimDatabase(bindings, targetDatabase);
    }

    /// <summary>The bound AIM_DB contradicts the user's codemap catalog selection.</summary>
    public bool AimSelectionContradicts(
        string targetDatabase,
        IReadOnlyDictionary<string, string> bindings,
        [NotNullWhen(true)] out string? boundDatabase)
    {
        boundDatabase = null;
        var selected = DatabaseGroupResolver.SelectedCatalog(bindings, targetDatabase);
        if (selected is null)
            return false;

        if (DatabaseGroupResolver.Bound(bindings, "AIM_DB") is not { } bound)
            return false;

        boundDatabase = bound;
        return !string.Equals(bound.Trim(), selected.Trim(), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>Portable package catalog identity used for <c>{{PKG::...}}</c> bindings.</summary>
    public string? PackageToken(
        CodeUnit unit,
        IReadOnlyDictionary<string, CodeUnit> catalog)
        => Catalogs(unit, catalog, null).Token;

    /// <summary>
    /// Unifies portable {{PKG::...}} identity with live fully qualified targets. A fresh parser
    /// resource can resolve a <c>TABLE B</c> inside the package body instead of using its
    /// <c>{{PKG::B}}.B</c> tokens. If the deployed SQL has no object-qualified reference, its
    /// catalog is excluded while its dependency relation is retained.
    /// </summary>
    public (string? Token, IReadOnlyList<EtlPackageCatalog> Candidates) Catalogs(
        CodeUnit unit,
        IReadOnlyDictionary<string, CodeUnit> catalog,
        string? deployedSql)
    {
        // An explicit target catalog other than AIM_DB decides the package without looking at
        // dependencies, and in that case no candidates are reported.
        var explicitCatalog = Canonical(unit.Target?.Database);
        if (IsPackageCatalog(explicitCatalog))
            return (explicitCatalog, Array.Empty<EtlPackageCatalog>());

        // When no deployed SQL is given, every dependency counts. When it is given, a dependency
        // counts only if the live SQL still names its object without a database.
        var liveSql = deployedSql is null ? null : WithoutComments(deployedSql);
        var dependencies = Dependencies(unit).Where(dependency =>
        {
            if (liveSql is null)
                return true;

            return dependency.Id is { Length: > 0 } id &&
                   catalog.TryGetValue(id, out var referenced) &&
                   NamedWithoutDatabase(referenced, liveSql);
        }).ToList();

        // Catalogs the package writes to take precedence, so a package that only reads from
        // another catalog still resolves to the one it writes.
        var writes = CatalogsOf(
            dependencies.Where(dependency =>
                RelationTypeClassifier.IsWriteOrStructuralWrite(dependency.RelationTypes)),
            catalog);

        // Zero candidates, or two or more, give no token. The caller then gets the candidate list
        // so it can report or bind them. Exactly one gives its canonical form.
        var candidates = writes.Count > 0 ? writes : CatalogsOf(dependencies, catalog);
        if (candidates.Count != 1)
            return (null, candidates);

        return (Canonical(candidates[0].Catalog), Array.Empty<EtlPackageCatalog>());
    }

    static List<EtlPackageCatalog> CatalogsOf(
        IEnumerable<Dependency> dependencies,
        IReadOnlyDictionary<string, CodeUnit> catalog)
    {
        // Keyed case-insensitively, so "Dw" and "DW" merge into one candidate. The display keeps
        // the trimmed spelling of the first dependency seen.
        var catalogs = new Dictionary<string, (string Display, SortedSet<string> Objects)>(StringComparer.OrdinalIgnoreCase);

        foreach (var dependency in dependencies)
        {
            if (dependency.Id is not { Length: > 0 } id || !catalog.TryGetValue(id, out var referenced))
                continue;

            // Dependencies on AIM_DB, on "N/A" or on a unit with no target database are not
            // candidates.
            if (referenced.Target?.Database is not { } database
                || Canonical(database) is not { } token
                || !IsPackageCatalog(token))
            {
                continue;
            }

            if (!catalogs.TryGetValue(token, out var group))
            {
                group = (database.Trim(), new SortedSet<string>(StringComparer.OrdinalIgnoreCase));
                catalogs[token] = group;
            }

            // Falls back from target name to source name to the dependency id, so every counted
            // dependency lists something under its catalog.
            group.Objects.Add(referenced.Target?.Name ?? referenced.Source?.Name ?? id);
        }

        // Sorted by catalog, with objects sorted in their sets, so the candidate list and the
        // DEP0037 message come out the same on every run.
        return catalogs
            .OrderBy(pair => pair.Key, StringComparer.OrdinalIgnoreCase)
            .Select(pair => new EtlPackageCatalog(pair.Value.Display, pair.Value.Objects.ToList()))
            .ToList();
    }

    /// <summary>Comment text can retain an old database qualifier without creating a dependency.</summary>
    static string WithoutComments(string sql)
        => LineComment.Replace(BlockComment.Replace(sql, " "), " ");

    /// <summary>Whether SQL references the converted relation or call target without a database.</summary>
    static bool NamedWithoutDatabase(CodeUnit referenced, string liveSql)
    {
        var schema = Segment(referenced.Target?.Schema) ?? Segment(referenced.Source?.Schema);
        var name = Segment(referenced.Target?.Name) ?? Segment(referenced.Source?.Name);
        if (name is null)
            return false;

        // The lookahead stops a match on a longer name (B against B2), on a closing quote, or on a
        // further ".member", so the name has to be the final segment.
        var remainder = "\"?" + Regex.Escape(name) + "\"?(?![\\w$\".])";

        // The lookbehinds reject a schema that follows an identifier character, a dot or a closing
        // brace, bracket or '>'. "DB.S.B" is therefore database-qualified and does not match, and
        // neither does a bind parameter used as qualifier.
        if (schema is not null &&
            Regex.IsMatch(
                liveSql,
                // A bind parameter ({{PARAM::P}}) is not a qualifier: `{{PARAM::P}}.B` maps to
                // the database {{PARAM::P}} with a B member.
                @"(?<![\w$"".%>}\]])(?<!\.\s*)""?" + Regex.Escape(schema) + @"""?\s*\.\s*" + remainder,
                RegexOptions.IgnoreCase))
            return true;

        // An unqualified name counts only after a keyword that introduces an object reference. A
        // bare column or alias with the same text does not match.
        return Regex.IsMatch(
            liveSql,
            "\\b(?:from|join|into|update|table|call)\\s+" + remainder,
            RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// "N/A" anywhere in a segment is treated like an absent value. Brackets and quotes are
    /// stripped, so "[dbo]" and "dbo" match the same SQL.
    /// </summary>
    static string? Segment(string? value)
        => string.IsNullOrWhiteSpace(value) || value.Contains("N/A", StringComparison.OrdinalIgnoreCase)
            ? null
            : value.Trim().Trim('[', ']', '"') is { Length: > 0 } trimmed ? trimmed : null;

    /// <summary>Editor selection or DB2 placeholder must not hide the other candidates.</summary>
    public bool TryResolveDeployDatabase(
        string? packageToken,
        IReadOnlyList<EtlPackageCatalog> candidates,
        IReadOnlyDictionary<string, string>? bindings,
        string? selectedDatabase,
        out string database,
        out string? missingBinding)
    {
        database = string.Empty;
        missingBinding = null;
        var hasBindings = bindings is { Count: > 0 };

        // A token with bindings is final. An unbound token is reported as missing and does not
        // fall back to the selected database.
        if (!string.IsNullOrWhiteSpace(packageToken) && hasBindings)
        {
            if (DatabaseGroupResolver.Bound(bindings!, packageToken) is { } resolved)
            {
                database = resolved;
                return true;
            }

            missingBinding = packageToken;
            return false;
        }

        var packageCatalogs = DatabaseGroupResolver.PackageCatalogs(bindings);
        // This branch runs only when bindings define several package catalogs and the unit had
        // candidates. Otherwise the single package catalog or the editor selection is used.
        if (packageCatalogs.Count > 1 && candidates.Count > 0)
        {
            // A shared unit may span several packages. Deploy it only if every candidate
            // catalog resolves to one database; otherwise refuse rather than pick one silently.
            var targets = candidates
                .Select(candidate => DatabaseGroupResolver.Bound(bindings!, Canonical(candidate.Catalog) ?? candidate.Catalog))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            // Unbound candidates produce null targets. [null] and [X, null] both fail this
            // pattern, so one unbound catalog blocks deployment.
            if (targets is [{ } single])
            {
                database = single!;
                return true;
            }

            return false;
        }

        // With exactly one package catalog it wins over the editor selection. With none, the
        // selection is used, and blank means unresolved.
        var resolvedDatabase = packageCatalogs.Count == 1 ? packageCatalogs[0] : selectedDatabase;
        if (string.IsNullOrWhiteSpace(resolvedDatabase))
            return false;

        database = resolvedDatabase;
        return true;
    }

    /// <summary>Refuse to guess a destination when one package spans several catalogs.</summary>
    public Error Unplaced(EtlDeploymentObject etl)
        => Result.CreateError(
            "DEP0037",
            ("PackageName", etl.Name),
            ("Candidates", string.Join(
                "; ",
                etl.DatabaseCandidates.Select(candidate => candidate.Catalog + " (" + string.Join(", ", candidate.Objects) + ")"))),
            ("Choices", string.Join(", ", etl.DatabaseCandidates.Select(candidate => candidate.Catalog))));

    /// <summary>
    /// An ETL package carries its deployment dependencies on its own unit: a data-flow
    /// component depends on each object it reads and writes. Its part groups are deployed
    /// separately, so their dependencies are gathered too rather than being pooled there.
    /// </summary>
    static IEnumerable<Dependency> Dependencies(CodeUnit unit)
    {
        // Own dependencies come first, then each part's in order. Duplicates are not removed here;
        // CatalogsOf collapses them through the set.
        if (unit.Dependencies?.DependsOn is { } own)
            foreach (var dependency in own)
                yield return dependency;

        if (unit.Parts is not { } parts)
            yield break;

        foreach (var part in parts)
            if (part.Dependencies?.DependsOn is { } partDependencies)
                foreach (var dependency in partDependencies)
                    yield return dependency;
    }

    static string? Canonical(string? database)
    {
        // Unwraps a binding token to its catalog name, so a "{{PKG::...}}" form and a plain name
        // compare as the same key.
        var canonical = SnowflakeIdentifierFolding.UnwrapBindingToken(database);
        return canonical is null || canonical.Contains("N/A", StringComparison.OrdinalIgnoreCase)
            ? null
            : canonical;
    }

    /// <summary>Any real catalog except AIM_DB.</summary>
    static bool IsPackageCatalog([NotNullWhen(true)] string? token)
        => token is not null
           && !string.Equals(token, "AIM_DB", StringComparison.OrdinalIgnoreCase);
}
