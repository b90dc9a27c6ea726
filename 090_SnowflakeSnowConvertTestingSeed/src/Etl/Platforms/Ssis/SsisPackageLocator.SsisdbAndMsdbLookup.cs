using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;

namespace Snowflake.SnowConvert.Testing.Seed.Etl.Platforms.Ssis;

/// <summary>
/// Resolves where a package was deployed on the SQL Server instance by running read-only queries
/// against the SSISDB catalog and msdb. The package is looked up by name (case-insensitive, with or
/// without its .dtsx extension) in both stores, and the folder/project/package_store found is
/// reported. When nothing can be located, no location is returned and the columns stay omitted.
///
/// When the package is present in both stores (the same name deployed via SSISDB project deployment
/// AND via package deployment to msdb), the SSISDB row wins.
/// </summary>
internal sealed class SsisPackageLocator
{
    internal const string SsisdbStore = "ssisdb";
    internal const string MsdbStore = "msdb";

    private const string PackageNameParameter = "packageName";

    // Both sources match the name with and without the .dtsx extension. Each arm tags its rows
    // with package_store ('ssisdb' or 'msdb').
    private const string SsisdbArm = """
                                     SELECT 'ssisdb' AS package_store,
                                            f.name  AS folder_name,
                                            pr.name AS project_name,
                                            pk.name AS package_name
                                     FROM SSISDB.catalog.packages pk
                                         INNER JOIN SSISDB.catalog.projects pr ON pk.project_id = pr.project_id
                                         INNER JOIN SSISDB.catalog.folders  f  ON pr.folder_id  = f.folder_id
                                     WHERE pk.name IN (@packageName, @packageName + '.dtsx')
                                     """;

    /// <summary>
    /// Kept as its own constant so the UNION and the msdb-only fallback return the same four
    /// columns, which MapRow and PickPreferred read by name.
    /// </summary>
    private const string MsdbArm = """
                                   SELECT 'msdb' AS package_store,
                                          fl.foldername AS folder_name,
                                          NULL          AS project_name,
                                          p.name        AS package_name
                                   FROM msdb.dbo.sysssispackages p
                                       LEFT JOIN msdb.dbo.sysssispackagefolders fl ON p.folderid = fl.folderid
                                   WHERE p.name IN (@packageName, @packageName + '.dtsx')
                                   """;

    // Both sources in one round trip. A missing or unreadable SSISDB makes the whole UNION fail,
    // in which case the msdb-only query below is used instead. A name present in both stores is
    // resolved to its SSISDB row by PickPreferred.
    private const string CombinedQuery =
        SsisdbArm + "\nUNION ALL\n" + MsdbArm + "\nORDER BY package_store, folder_name, project_name;";

    // The fallback when the combined query fails for this principal: msdb alone.
    private const string MsdbOnlyQuery = """
                                         SELECT 'msdb' AS package_store,
                                                fl.foldername AS folder_name,
                                                NULL          AS project_name,
                                                p.name        AS package_name
                                         FROM msdb.dbo.sysssispackages p
                                             LEFT JOIN msdb.dbo.sysssispackagefolders fl ON p.folderid = fl.folderid
                                         WHERE p.name IN (@packageName, @packageName + '.dtsx')
                                         ORDER BY folder_name;
                                         """;

    // The probes tell a confirmed miss apart from one that cannot be trusted:
    //
    //   SsisdbPresenceQuery    - 1 when SSISDB exists, 0 when it does not and the principal may see
    //                            every database (so its absence is proven), NULL otherwise. Only 0
    //                            counts as absent; the answer is remembered for the run and skips
    //                            the combined query for later packages.
    //
    //   CatalogVisibilityQuery - 1 when this principal sees the whole catalog (sysadmin or
    //                            ssis_admin), so an empty combined result is a real miss.
    private static readonly IReadOnlyDictionary<string, object?> NoParameters = new Dictionary<string, object?>();

    private const string SsisdbPresenceQuery = """
                                               SELECT CASE
                                                          WHEN DB_ID(N'SSISDB') IS NOT NULL THEN 1
                                                          WHEN HAS_PERMS_BY_NAME(NULL, NULL, 'VIEW ANY DATABASE') = 1 THEN 0
                                                      END AS ssisdb_present;
                                               """;

    /// <summary>
    /// Runs through SSISDB's sp_executesql so IS_ROLEMEMBER checks ssis_admin inside SSISDB rather
    /// than the current database. When SSISDB cannot be reached the call fails, which counts as not
    /// seeing the whole catalog.
    /// </summary>
    private const string CatalogVisibilityQuery = """
                                                  EXEC SSISDB.sys.sp_executesql N'SELECT CASE
                                                             WHEN IS_SRVROLEMEMBER(''sysadmin'') = 1 OR IS_ROLEMEMBER(''ssis_admin'') = 1 THEN 1
                                                             ELSE 0
                                                         END AS sees_whole_catalog;';
                                                  """;

    private IScaiLogger logger;
    private ISourceQueryRunner? queryRunner;

    // bare package name -> resolution; every outcome is cached, Unknown included
    private readonly Dictionary<string, SsisPackageLookup> cache;

    // Run-level knowledge, learned lazily and remembered for the whole run.
    private bool? ssisdbAbsent;
    private bool? seesWholeCatalog;

    // The requested SSISDB folder (null = unset). Preference, not a filter: when the package is
    // deployed under that folder, its folder/project/package_store come from there rather than
    // from the default pick.
    private readonly string? preferredFolder;

    public SsisPackageLocator(IScaiLogger logger, ISourceQueryRunner? queryRunner, string? preferredFolder = null)
    {
        this.logger = logger;
        this.queryRunner = queryRunner;
        this.preferredFolder = preferredFolder;
        cache = new Dictionary<string, SsisPackageLookup>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Locates where the named package was deployed. Returns null when the package could not be
    /// located, including when there is no source to query.
    /// </summary>
    internal async Task<SsisPackageLocation?> LocateAsync(string packageName, CancellationToken cancellationToken = default)
        => (await LookupAsync(packageName, cancellationToken)).Location;

    internal async Task<SsisPackageLookup> LookupAsync(string packageName, CancellationToken cancellationToken = default)
    {
        // No runner or a blank name yields Unknown without querying, and nothing is cached.
        if (queryRunner is null || string.IsNullOrWhiteSpace(packageName))
            return SsisPackageLookup.Unknown;

        // The lookup works on the bare name; callers may still pass 'x.dtsx'.
        var bareName = packageName.EndsWith(".dtsx", StringComparison.OrdinalIgnoreCase)
            ? packageName[..^".dtsx".Length]
            : packageName;

        // Keys compare case-insensitively, so "Load", "load.dtsx" and "LOAD" share one entry and
        // one set of queries.
        if (cache.TryGetValue(bareName, out var cached)) return cached; // incl. Unknown: never retry a failed source name

        var resolved = await ResolveAsync(bareName, cancellationToken);
        cache[bareName] = resolved;
        return resolved;
    }

    private async Task<SsisPackageLookup> ResolveAsync(string bareName, CancellationToken cancellationToken)
    {
        var parameters = new Dictionary<string, object?> { [PackageNameParameter] = bareName };

        // Both sources in one round trip, unless SSISDB is already known to be absent.
        var combinedResult = ssisdbAbsent == true
            ? SourceQueryResult.Failed
            : await TryQueryAsync(CombinedQuery, parameters, bareName, cancellationToken);

        var combinedRows = combinedResult.Rows;

        // An empty result only proves the package is not deployed when the principal sees the
        // whole catalog.
        var lookupOutcome = combinedResult.Succeeded
            ? combinedRows.Count > 0 || await SeesWholeCatalogAsync(cancellationToken)
                ? SsisLookupOutcome.NotDeployed
                : SsisLookupOutcome.Unknown
            : (SsisLookupOutcome?)null;

        // Also reached when the UNION was skipped because SSISDB is known absent; then the msdb
        // rows alone decide.
        if (!combinedResult.Succeeded)
        {
            // The UNION failed (or was skipped): query msdb alone. An empty msdb result is a real
            // miss only when SSISDB is proven absent.
            combinedResult = await TryQueryAsync(MsdbOnlyQuery, parameters, bareName, cancellationToken);

            // With SSISDB not proven absent, an msdb-only miss says nothing about the catalog, so
            // it stays Unknown. The presence probe runs only here, after a failed or skipped
            // UNION.
            lookupOutcome = combinedResult.Succeeded && await IsSsisdbAbsentAsync(cancellationToken)
                ? SsisLookupOutcome.NotDeployed
                : SsisLookupOutcome.Unknown;
        }

        var rows = combinedResult.Rows;

        // No match: NotDeployed when the miss is confirmed, Unknown otherwise.
        if (rows.Count == 0)
        {
            logger.Debug("SSIS package not found in SSISDB.catalog or msdb; omitting folder/project/package_store",
                new Dictionary<string, object?>
                {
                    [PackageNameParameter] = bareName,
                    ["lookupOutcome"] = lookupOutcome.ToString(),
                });
            return lookupOutcome == SsisLookupOutcome.NotDeployed
                ? SsisPackageLookup.NotDeployed
                : SsisPackageLookup.Unknown;
        }

        // PickPreferred reads rows[0] last, which is safe only because the empty case returned
        // above.
        var row = PickPreferred(rows);
        if (rows.Count > 1)
        {
            logger.Warning("SSIS package name matches more than one deployment; using the ssisdb match when there is one, else the first row in folder/project order",
                new Dictionary<string, object?>
                {
                    [PackageNameParameter] = bareName,
                    ["matches"] = rows.Count,
                    ["chosenStore"] = Value(row, "package_store") ?? "unknown",
                    ["chosenFolder"] = Value(row, "folder_name") ?? "",
                });
        }

        var location = MapRow(row);
        // A row lacking package_store or package_name gives Unknown, not NotDeployed, because the
        // package did match.
        return location is null ? SsisPackageLookup.Unknown : new SsisPackageLookup(SsisLookupOutcome.Found, location);
    }

    /// <summary>Which deployment's folder/project/package_store we report.</summary>
    /// <remarks>
    /// An SSISDB row in the requested <see cref="preferredFolder"/> wins; otherwise the first
    /// SSISDB row, else the first row. folder_name can be NULL for msdb rows; the location then
    /// has no folder but still carries package_store.
    /// </remarks>
    private IReadOnlyDictionary<string, object?> PickPreferred(IReadOnlyList<IReadOnlyDictionary<string, object?>> rows)
    {
        if (!string.IsNullOrWhiteSpace(preferredFolder))
        {
            // Only SSISDB rows qualify, since msdb folders are a different namespace. Folder names
            // compare case-insensitively.
            var preferred = rows.FirstOrDefault(
                r => string.Equals(Value(r, "package_store"), SsisdbStore, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(Value(r, "folder_name"), preferredFolder, StringComparison.OrdinalIgnoreCase));
            if (preferred is not null)
                return preferred;

            // The warning repeats for every package that has rows but none under the requested
            // folder.
            logger.Warning("E2E_SSIS_FOLDER did not match a deployed SSISDB folder; using the default pick",
                new Dictionary<string, object?> { ["preferredFolder"] = preferredFolder });
        }

        // With no preferred match, ORDER BY puts 'msdb' before 'ssisdb', so this explicit search
        // is what makes SSISDB win. Among SSISDB rows the first in folder then project order is
        // taken.
        return rows.FirstOrDefault(
                   r => string.Equals(Value(r, "package_store"), SsisdbStore, StringComparison.OrdinalIgnoreCase))
               ?? rows[0];
    }

    private async Task<bool> IsSsisdbAbsentAsync(CancellationToken cancellationToken)
    {
        if (ssisdbAbsent.HasValue) return ssisdbAbsent.Value;

        // SsisdbStore is passed only as the name logged on failure; the probe takes no parameters.
        var result = await TryQueryAsync(SsisdbPresenceQuery, NoParameters, SsisdbStore, cancellationToken);
        var absent = false;
        if (result.Succeeded && result.Rows.Count == 1)
        {
            object? value = result.Rows[0].GetValueOrDefault("ssisdb_present");
            // NULL = existence unproven; only a proven 0 counts as absent.
            absent = value is not null && value != DBNull.Value && Convert.ToInt32(value, CultureInfo.InvariantCulture) == 0;
        }

        // The result is stored even after a failed probe, so a transient error keeps SSISDB
        // treated as possibly present for the rest of the run.
        ssisdbAbsent = absent;
        return absent;
    }

    private async Task<bool> SeesWholeCatalogAsync(CancellationToken cancellationToken)
    {
        if (seesWholeCatalog.HasValue) return seesWholeCatalog.Value;

        var result = await TryQueryAsync(CatalogVisibilityQuery, NoParameters, SsisdbStore, cancellationToken);
        var wholeCatalog = false;
        if (result.Succeeded && result.Rows.Count == 1)
        {
            object? value = result.Rows[0].GetValueOrDefault("sees_whole_catalog");
            // Only an explicit 1 counts; NULL, 0, a failure or an unexpected row count all count
            // as partial visibility, keeping empty results Unknown.
            wholeCatalog = value is not null && value != DBNull.Value && Convert.ToInt32(value, CultureInfo.InvariantCulture) == 1;
        }

        // Cached per locator like ssisdbAbsent; a failed probe is not retried.
        seesWholeCatalog = wholeCatalog;
        return wholeCatalog;
    }

    /// <summary>
    /// One query attempt; failures are logged and end up as SourceQueryResult.Failed so the caller
    /// can fall back and classify. Cancellation always propagates.
    /// </summary>
    private async Task<SourceQueryResult> TryQueryAsync(
        string sql,
        IReadOnlyDictionary<string, object?> parameters,
        string packageName,
        CancellationToken cancellationToken)
    {
        try
        {
            return await queryRunner!.QueryAsync(sql, parameters, cancellationToken);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex)
        {
            logger.Error("SSIS package lookup query failed", ex, new Dictionary<string, object?>
            {
                [PackageNameParameter] = packageName,
            });
            return SourceQueryResult.Failed;
        }
    }

    private static SsisPackageLocation? MapRow(IReadOnlyDictionary<string, object?> row)
    {
        var store = Value(row, "package_store");
        var folder = Value(row, "folder_name");
        var package = Value(row, "package_name");
        // Folder and project may be missing, for example msdb rows without a folder and every msdb
        // row's project, but store and name identify the location.
        if (store is null || package is null)
            return null; // identity, not optional metadata

        return new SsisPackageLocation(
            PackageStore: store,
            Folder: folder,
            Project: Value(row, "project_name"),
            PackageName: package);
    }

    private static string? Value(IReadOnlyDictionary<string, object?> row, string column)
    {
        // Database NULL can arrive as either null or DBNull depending on the runner, so both mean
        // absent.
        if (!row.TryGetValue(column, out var raw) || raw is null || raw is DBNull) return null;
        // A whitespace-only value is treated as absent.
        var text = raw.ToString();
        return string.IsNullOrWhiteSpace(text) ? null : text;
    }
}
