/*
 * Deploys one ETL package by first planning its dbt parts, then deploying each part in order and
 * recording a per-part outcome. PlanDbtDeploysAsync checks every dbt part before anything is
 * deployed: it resolves one deploy name per dbt path and builds the reference-to-name renames that
 * Snowflake SQL parts are bound against. If planning fails, no part is deployed. Otherwise dbt
 * parts go to the ETL executor, and SQL parts get either the sole dbt project name or the rename
 * map. The package result starts as deployed and is cleared by any planning failure, failed part,
 * skipped part or empty part list.
 */
using System.Text;
using System.Runtime.CompilerServices;
using Snowflake.SnowConvert.Jobs;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Results;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Orchestrates the code deployment job.
/// </summary>
public partial class CodeDeploymentOrchestrator
    : JobOrchestratorBase<
        CodeDeploymentOptions,
        CodeDeploymentResult,
        CodeDeploymentStateData
    >,
        ICodeDeploymentOrchestrator
{
    /// <summary>
    /// Deploy a single ETL package (dbt or Snowflake SQL).
    /// </summary>
    private async Task<EtlDeploymentResult> DeployEtlPackageAsync(
        EtlDeploymentObject etl,
        string connection,
        string database,
        string aimDatabase,
        string schema,
        string warehouse,
        IReadOnlyDictionary<string, string>? databaseBindings,
        IReadOnlyDictionary<string, string>? identityBindings,
        CancellationToken cancellationToken
    )
    {
        // Deployed starts true and is only ever set to false below, so one bad part marks the
        // whole package undeployed while the later parts are still attempted.
        var pkgResult = new EtlDeploymentResult
        {
            CodeUnitId = etl.CodeUnitId,
            Name = etl.Name,
            Deployed = true,
        };

        // The schema is resolved once per package, before planning, so every part in the package
        // deploys into the same schema.
        schema = ResolvePackageSchema(schema, databaseBindings, aimDatabase);

        // Only parts whose format is "dbt" in any casing are planned; pathless dbt parts are kept
        // here because planning checks their references too.
        var dbtParts = etl.Parts
            .Where(p => string.Equals(p.Format, "dbt", StringComparison.OrdinalIgnoreCase))
            .ToList();

        var planResult = await PlanDbtDeploysAsync(etl, dbtParts, cancellationToken);
        // A planning failure returns before any part is deployed, so a package never ends up
        // partly deployed because of a naming conflict.
        if (!planResult.TryRead(out var dbtPlan, out var planError))
        {
            pkgResult.Deployed = false;
            pkgResult.ErrorMessage = planError.Message;
            // The failing part is found from the error's "partId" context entry, when present. It
            // is looked up among all dbt parts, so a pathless part that planning rejected is also
            // reported.
            string? failedPartId =
                planError.Context.TryGetValue("partId", out var pid) ? pid as string : null;
            var failedPart = failedPartId is null
                ? null
                : dbtParts.FirstOrDefault(part => part.PartId == failedPartId);
            // If the error names no part, or names one that is not found, the package result
            // carries only the error message and no part entries.
            if (failedPart is not null)
            {
                pkgResult.Parts.Add(new EtlPartDeploymentResult
                {
                    PartId = failedPart.PartId,
                    Format = failedPart.Format ?? string.Empty,
                    Path = failedPart.Path,
                    Status = "failed",
                    ErrorCode = planError.Code,
                    ErrorMessage = planError.Message,
                    Suggestion = planError.Suggestion,
                });
            }
            return pkgResult;
        }

        var soleDbtProjectName = dbtPlan.SoleRename;
        var seenPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var part in etl.Parts)
        {
            Logger.LogInformation(
                "  Part: id={Id} format={Fmt} path={Path}",
                part.PartId,
                part.Format ?? "<none>",
                part.Path ?? "<none>"
            );

            // A part with no format or no path can't be deployed. It is recorded as skipped and
            // never enters seenPaths, so later duplicate detection ignores it.
            if (string.IsNullOrEmpty(part.Format) || string.IsNullOrEmpty(part.Path))
            {
                pkgResult.Parts.Add(
                    new EtlPartDeploymentResult
                    {
                        PartId = part.PartId,
                        Format = part.Format ?? string.Empty,
                        Status = "skipped",
                        Path = part.Path,
                        ErrorMessage = "Part has no deployable target (format or path missing).",
                    }
                );
                continue;
            }

            // A repeated path (compared case-insensitively) is given the outcome of the first part
            // with that path, without a second deploy, so each target is deployed once. Planning has already rejected a path
            // shared by a dbt part and a non-dbt part, so a repeat always has the same kind as the
            // first.
            if (!seenPaths.Add(part.Path))
            {
                // The first entry for this path always exists, because the first part with this
                // path was added to Parts before the loop continued. The format check skips
                // entries for parts that had no format.
                var firstForPath = pkgResult.Parts.First(p =>
                    !string.IsNullOrEmpty(p.Format)
                    && string.Equals(p.Path, part.Path, StringComparison.OrdinalIgnoreCase));
                pkgResult.Parts.Add(
                    new EtlPartDeploymentResult
                    {
                        PartId = part.PartId,
                        Format = part.Format,
                        Status = firstForPath.Status,
                        Path = part.Path,
                        DeployedAt = firstForPath.DeployedAt,
                        ErrorCode = firstForPath.ErrorCode,
                        ErrorMessage = firstForPath.ErrorMessage,
                        Suggestion = firstForPath.Suggestion,
                    }
                );
                continue;
            }

            // Format matching ignores case, so "DBT" and "SnowflakeSql" are both accepted.
            var isDbt = string.Equals(part.Format, "dbt", StringComparison.OrdinalIgnoreCase);
            var isSnowflakeSql = string.Equals(
                part.Format,
                "snowflakeSQL",
                StringComparison.OrdinalIgnoreCase
            );

            // Unsupported formats are skipped rather than failed, but they still add their path to
            // seenPaths, so a repeat of that path copies the "skipped" status.
            if (!isDbt && !isSnowflakeSql)
            {
                pkgResult.Parts.Add(
                    new EtlPartDeploymentResult
                    {
                        PartId = part.PartId,
                        Format = part.Format,
                        Status = "skipped",
                        Path = part.Path,
                        ErrorMessage = "Unsupported part format: " + part.Format,
                    }
                );
                continue;
            }

            Result partResult;
            if (isDbt)
            {
                // The deploy name lookup can't miss: planning stored a name for every dbt part
                // with a path, and this part has one. CompileCheck only selects the overload that
                // takes the extra true argument.
                partResult = etl.CompileCheck
                    ? await etlExecutor.DeployDbtProjectAsync(
                        connection,
                        database,
                        schema,
                        dbtPlan.DeployNameByPartId[part.PartId],
                        part.Path,
                        true,
                        cancellationToken
                    )
                    : await etlExecutor.DeployDbtProjectAsync(
                        connection,
                        database,
                        schema,
                        dbtPlan.DeployNameByPartId[part.PartId],
                        part.Path,
                        cancellationToken
                    );
            }
            else
            {
                // SQL parts receive both binding forms. The plan fills SoleRename only when the
                // package has exactly one dbt part, and Renames only when it has several, so at
                // most one of them is non-null.
                partResult = await DeployBoundOrchestrationSqlAsync(
                    connection,
                    database,
                    schema,
                    part.Path,
                    cancellationToken,
                    dbtProjectRename: soleDbtProjectName,
                    warehouse: warehouse,
                    dbtProjectRenames: dbtPlan.Renames,
                    databaseBindings: databaseBindings,
                    aimDatabase: aimDatabase,
                    identityBindings: identityBindings
                );
            }

            // Only successful parts get a DeployedAt timestamp, taken in UTC when the deploy
            // returns.
            if (partResult.Ok)
            {
                pkgResult.Parts.Add(
                    new EtlPartDeploymentResult
                    {
                        PartId = part.PartId,
                        Format = part.Format,
                        Status = "completed",
                        Path = part.Path,
                        DeployedAt = DateTime.UtcNow,
                    }
                );
                continue;
            }

            pkgResult.Deployed = false;
            // ??= keeps the first failure's message as the package message, so later failures only
            // show up in their own part entries.
            pkgResult.ErrorMessage ??= partResult.Error?.Message;
            pkgResult.Parts.Add(
                new EtlPartDeploymentResult
                {
                    PartId = part.PartId,
                    Format = part.Format,
                    Status = "failed",
                    Path = part.Path,
                    ErrorCode = partResult.Error?.Code,
                    ErrorMessage = partResult.Error?.Message,
                    Suggestion = partResult.Error?.Suggestion,
                }
            );
        }

        var skippedParts = pkgResult
            .Parts.Where(p => p.Status == "skipped")
            .ToList();
        // Any skipped part marks the package undeployed, even if every other part completed. With
        // zero parts both counts are 0, so the "No deployable parts" message is chosen.
        if (pkgResult.Parts.Count == 0 || skippedParts.Count > 0)
        {
            pkgResult.Deployed = false;
            // For example, parts p1 completed and p2 skipped give "Part(s) skipped, no deployable
            // target: p2.", unless an earlier failure already set the message.
            pkgResult.ErrorMessage ??=
                skippedParts.Count == pkgResult.Parts.Count
                    ? "No deployable parts in ETL package."
                    : $"Part(s) skipped, no deployable target: {string.Join(", ", skippedParts.Select(p => p.PartId))}.";
        }

        return pkgResult;
    }

    /// <summary>
    /// Resolves each <c>dbt</c> part's deploy name and builds the reference->name rename map.
    /// </summary>
    private async Task<Result<DbtDeployPlan>> PlanDbtDeploysAsync(
        EtlDeploymentObject etl,
        IReadOnlyList<EtlDeploymentPart> dbtParts,
        CancellationToken cancellationToken
    )
    {
        // Pathless dbt parts are not deployed, but they are still checked against the rename
        // lookup near the end.
        var deployableDbtParts = dbtParts.Where(p => !string.IsNullOrEmpty(p.Path)).ToList();

        var deployNameByPartId = new Dictionary<string, string>(StringComparer.Ordinal);
        // With no deployable dbt part, the plan has no sole name and no renames, so SQL parts are
        // deployed without dbt bindings.
        if (deployableDbtParts.Count == 0)
        {
            return Result<DbtDeployPlan>.Success(
                new DbtDeployPlan(null, null, deployNameByPartId)
            );
        }

        // All parts with both a path and a format are grouped by path, ignoring case. The first
        // path claimed by both a dbt part and a non-dbt part fails the plan with DEP0036, which is
        // what lets the deploy loop treat repeated paths as the same kind.
        var conflictingParts = etl.Parts
            .Where(part => !string.IsNullOrEmpty(part.Path) && !string.IsNullOrEmpty(part.Format))
            .GroupBy(part => part.Path!, StringComparer.OrdinalIgnoreCase)
            .Select(group => new
            {
                Dbt = group.FirstOrDefault(part => string.Equals(part.Format, "dbt", StringComparison.OrdinalIgnoreCase)),
                NonDbt = group.FirstOrDefault(part => !string.Equals(part.Format, "dbt", StringComparison.OrdinalIgnoreCase)),
            })
            .FirstOrDefault(pair => pair.Dbt is not null && pair.NonDbt is not null);
        if (conflictingParts is not null)
        {
            return Result<DbtDeployPlan>.Failure(
                "DEP0036",
                ("objectName", etl.Name),
                ("partId", conflictingParts.Dbt!.PartId),
                ("path", conflictingParts.Dbt.Path!),
                ("conflictingPartId", conflictingParts.NonDbt!.PartId),
                ("conflictingFormat", conflictingParts.NonDbt.Format ?? string.Empty)
            );
        }

        var renameMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var deployNameByPath = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var ownerByDeployName = new Dictionary<string, EtlDeploymentPart>(StringComparer.OrdinalIgnoreCase);
        foreach (var part in deployableDbtParts)
        {
            string? deployName;
            // Parts sharing a path reuse the name already resolved for it, so the executor is
            // asked at most once per distinct path.
            if (!deployNameByPath.TryGetValue(part.Path!, out deployName))
            {
                // For example, package "Sales ETL" and part "p1" give the fallback "sales_etl_p1".
                var fallback = SanitizeDbtProjectName($"{etl.Name}_{part.PartId}");
                var resolveResult = await etlExecutor.ResolveDbtProjectDeployNameAsync(
                    part.Path!,
                    fallback,
                    cancellationToken
                );
                if (!resolveResult.Ok)
                {
                    Logger.LogWarning(
                        "Failed to resolve dbt project deploy name for '{Path}'; using fallback '{Fallback}'. Error: {Error}",
                        part.Path,
                        fallback,
                        resolveResult.Error?.Message
                    );
                }

                // A failed or blank resolution falls back to the sanitized name; the warning above
                // is logged only when the call itself failed.
                deployName =
                    resolveResult.Ok && !string.IsNullOrWhiteSpace(resolveResult.Data)
                        ? resolveResult.Data
                        : fallback;

                // Two different paths resolving to the same deploy name fail with DEP0035, naming
                // both parts and their paths, because one deployed project would replace the
                // other.
                if (ownerByDeployName.TryGetValue(deployName!, out var existingOwner))
                {
                    return Result<DbtDeployPlan>.Failure(
                        "DEP0035",
                        ("objectName", etl.Name),
                        ("partId", part.PartId),
                        ("path", part.Path!),
                        ("existingPartId", existingOwner.PartId),
                        ("existingPath", existingOwner.Path!),
                        ("deployName", deployName!)
                    );
                }
                deployNameByPath[part.Path!] = deployName!;
                ownerByDeployName[deployName!] = part;
            }

            deployNameByPartId[part.PartId] = deployName!;

            // The count includes pathless dbt parts. Only a package with exactly one dbt part
            // skips building references, since SQL parts then bind by the sole name.
            if (dbtParts.Count == 1)
            {
                continue;
            }

            // A part that yields no reference from its model name, name or path fails with
            // DEP0034, since SQL parts could not be bound to it.
            var reference = OrchestrationDbtReference(part);
            if (reference is null)
            {
                return Result<DbtDeployPlan>.Failure(
                    "DEP0034",
                    ("objectName", etl.Name),
                    ("partId", part.PartId)
                );
            }

            // A reference may repeat only if it maps to the same deploy name, as happens when two
            // parts share a path. Otherwise the plan fails with DEP0033.
            if (renameMap.TryGetValue(reference, out var alreadyMapped)
                && !string.Equals(alreadyMapped, deployName, StringComparison.OrdinalIgnoreCase))
            {
                return Result<DbtDeployPlan>.Failure(
                    "DEP0033",
                    ("objectName", etl.Name),
                    ("partId", part.PartId),
                    ("reference", reference)
                );
            }

            renameMap[reference] = deployName!;
        }

        // Here the single dbt part must be deployable, since an empty deployable list returned
        // earlier, so index 0 is safe.
        if (dbtParts.Count == 1)
        {
            return Result<DbtDeployPlan>.Success(
                new DbtDeployPlan(deployNameByPartId[deployableDbtParts[0].PartId], null, deployNameByPartId)
            );
        }

        // When the executor reports an ambiguous reference, the first deployable part with that
        // reference is named in the DEP0033 failure.
        if (!SnowCliEtlDeploymentExecutor.TryBuildDbtProjectRenameLookup(
            renameMap,
            out var lookup,
            out var ambiguousReference
        ))
        {
            var failedPart = deployableDbtParts.First(part =>
                string.Equals(OrchestrationDbtReference(part), ambiguousReference, StringComparison.OrdinalIgnoreCase)
            );
            return Result<DbtDeployPlan>.Failure(
                "DEP0033",
                ("objectName", etl.Name),
                ("partId", failedPart.PartId),
                ("reference", ambiguousReference ?? string.Empty)
            );
        }

        // A pathless dbt part whose reference matches a key of the lookup fails with DEP0033,
        // because SQL bound to that reference would reach a different, deployed project.
        foreach (var part in dbtParts.Where(part => string.IsNullOrEmpty(part.Path)))
        {
            var reference = OrchestrationDbtReference(part);
            if (reference is not null && lookup!.ContainsKey(reference))
            {
                return Result<DbtDeployPlan>.Failure(
                    "DEP0033",
                    ("objectName", etl.Name),
                    ("partId", part.PartId),
                    ("reference", reference)
                );
            }
        }

        return Result<DbtDeployPlan>.Success(
            new DbtDeployPlan(null, renameMap, deployNameByPartId)
        );
    }

    /// <summary>
    /// Derives the name SQL uses to refer to a dbt part, trying the model name, then the name, then
    /// the path. It returns null when none of them gives a usable value.
    /// </summary>
    private static string? OrchestrationDbtReference(EtlDeploymentPart part)
    {
        if (!string.IsNullOrWhiteSpace(part.ModelName))
        {
            return part.ModelName.Trim();
        }
        if (!string.IsNullOrWhiteSpace(part.Name))
        {
            // Backslashes become slashes so only the last segment is kept; for example, "
            // models\\orders " gives "orders".
            var normalized = part.Name.Replace('\\', '/').Trim();
            var lastSlash = normalized.LastIndexOf('/');
            var candidate = (lastSlash >= 0 ? normalized[(lastSlash + 1)..] : normalized).Trim();
            if (candidate.Length > 0)
            {
                return candidate;
            }
        }
        if (!string.IsNullOrWhiteSpace(part.Path))
        {
            // Trailing separators are trimmed first so a directory path such as "proj/dbt/" gives
            // "dbt" rather than an empty string.
            var leaf = Path.GetFileName(part.Path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            // "." and ".." are rejected because they name no project folder.
            if (!string.IsNullOrWhiteSpace(leaf) && leaf != "." && leaf != "..")
            {
                return leaf;
            }
        }

        return null;
    }

    /// <summary>
    /// Mirrors <c>sanitize_parameter_value</c> in the CLI project scaffolding (lowercase, digits, underscores).
    /// </summary>
    internal static string SanitizeDbtProjectName(string raw)
    {
        var sb = new StringBuilder(raw.Length);
        foreach (var ch in raw)
        {
            // Every character that is not a letter or digit becomes an underscore, so "Sales-ETL
            // p1" gives "sales_etl_p1".
            sb.Append(char.IsLetterOrDigit(ch) ? char.ToLowerInvariant(ch) : '_');
        }

        // A leading digit gets a "t_" prefix, so "3sales" becomes "t_3sales". An empty input stays
        // empty.
        if (sb.Length > 0 && char.IsDigit(sb[0]))
        {
            return "t_" + sb;
        }

        return sb.ToString();
    }

    /// <summary>
    /// Resolves a single schema for the ETL application by gathering all non-empty schemas
    /// across all ETL objects, case-insensitively.
    /// Returns the resolved schema if there is exactly one distinct value, otherwise null.
    /// </summary>
    private string? ResolveSingleEtlSchema(
        IReadOnlyList<EtlDeploymentObject> etlObjects)
    {
        // Schemas are grouped ignoring case, so "Sales" and "SALES" count as one value, and the
        // key keeps the casing seen first. Each key maps to its package names for the debug
        // message.
        var schemas = etlObjects
            .Where(etl => !string.IsNullOrWhiteSpace(etl.Schema))
            .GroupBy(etl => etl.Schema!, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.Select(etl => etl.Name).ToList(), StringComparer.OrdinalIgnoreCase);

        // When exactly one schema is declared, packages that declare none don't prevent it from
        // being returned.
        if (schemas.Count == 1)
            return schemas.Keys.First();

        if (schemas.Count == 0)
        {
            Logger.LogDebug(
                "ETL schema resolution returned null: no schemas declared. Packages: {Packages}",
                string.Join(", ", etlObjects.Select(etl => etl.Name))
            );
        }
        else
        {
            // Each ambiguous schema is listed with the packages declaring it, for example "a (p1);
            // b (p2)".
            var schemaDetails = string.Join("; ",
                schemas.Select(kvp => $"{kvp.Key} ({string.Join(", ", kvp.Value)})"));
            Logger.LogDebug(
                "ETL schema resolution returned null: ambiguous schemas. Details: {SchemaDetails}",
                schemaDetails
            );
        }

        return null;
    }
}
