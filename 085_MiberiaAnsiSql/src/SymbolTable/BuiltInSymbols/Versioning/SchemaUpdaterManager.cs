/*
 * Migrates a JSON symbol document to a higher schema version by chaining exported ISchemaUpdater
 * steps. Updaters are indexed by their (source, target) pair. At each step the largest target not
 * past the goal is taken, so a direct jump is preferred over smaller steps. A missing path or a
 * failing step is logged, and the document reached so far is returned instead of an exception.
 * CanUpdateToVersion walks the same path without running any updater.
 */
using System.Text.Json;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using System;
using Miberia.Common.Utils.LoggerUtils;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Versioning;

[Export(typeof(ISchemaUpdaterManager))]
public class SchemaUpdaterManager : ISchemaUpdaterManager
{
    [ImportingConstructor]
    public SchemaUpdaterManager(
        [ImportMany] IEnumerable<ISchemaUpdater> schemaUpdaters
    )
    {
        // Two updaters with the same source and target make ToDictionary throw when the manager is
        // constructed.
        this.schemaUpdaters = schemaUpdaters.ToDictionary(
            schemaUpdater => (schemaUpdater.SourceVersion, schemaUpdater.TargetVersion),
            schemaUpdater => schemaUpdater
        );
    }

    /// <summary>
    /// Nothing imports this property, so it stays null unless a caller sets it, and every log call
    /// here is then skipped.
    /// </summary>
    public ILogger logger { get; set; } = null;

    /// <summary>
    /// FindNextVersion returns this when no updater leaves the current version without passing the
    /// target.
    /// </summary>
    private const int NO_NEXT_VERSION = -1;
    readonly Dictionary<(int SourceVersion, int TargetVersion), ISchemaUpdater> schemaUpdaters;

    /// <summary>
    /// Here the latest version is 1.
    /// </summary>
    public JsonDocument UpdateToLatestVersion(JsonDocument jsonDocument, int sourceVersion)
        => UpdateToVersion(jsonDocument, sourceVersion, 1);

    /// <summary>
    /// Equal versions and downgrades both return the input unchanged. Example with updaters 1→2,
    /// 1→3 and 3→4 and target 4: the first step jumps from 1 to 3, the largest target not past 4,
    /// then 3 goes to 4.
    /// </summary>
    public JsonDocument UpdateToVersion(JsonDocument jsonDocument, int sourceVersion, int targetVersion)
    {
        if (sourceVersion == targetVersion)
        {
            return jsonDocument;
        }
        else if (sourceVersion > targetVersion)
        {
            // Only logged; the loop below then does not run, because the current version is
            // already above the target.
            logger?.LogDebug($"Cannot downgrade from version {sourceVersion} to {targetVersion}. Downgrades are not supported.");
        }

        var currentDocument = jsonDocument;
        int currentVersion = sourceVersion;

        // Apply updates sequentially until we reach target version
        while (currentVersion < targetVersion)
        {
            // Find next version jump available
            var nextVersion = FindNextVersion(currentVersion, targetVersion);
            if (nextVersion == NO_NEXT_VERSION)
            {
                logger?.LogDebug($"No migration path found from version {currentVersion} to {targetVersion}");
                return currentDocument;
            }

            // Find and apply the appropriate updater
            if (!schemaUpdaters.TryGetValue((currentVersion, nextVersion), out var updater))
            {
                logger?.LogDebug($"No updater found for migration from version {currentVersion} to {nextVersion}");
                return currentDocument;
            }

            try
            {
                // If an updater throws, the chain stops and the caller gets the last document
                // produced, which may be at an intermediate version.
                currentDocument = updater.Update(currentDocument);
                currentVersion = nextVersion;
            }
            catch (Exception ex)
            {
                logger?.LogDebug($"Failed to update from version {currentVersion} to {nextVersion}: {ex.Message}");
                return currentDocument;
            }
        }

        return currentDocument;
    }

    /// <summary>
    /// Follows the same path search as UpdateToVersion, but a downgrade returns false here instead
    /// of the input.
    /// </summary>
    public bool CanUpdateToVersion(int sourceVersion, int targetVersion)
    {
        if (sourceVersion == targetVersion)
            return true;

        if (sourceVersion > targetVersion)
            return false; // Cannot downgrade

        try
        {
            int currentVersion = sourceVersion;
            while (currentVersion < targetVersion)
            {
                var nextVersion = FindNextVersion(currentVersion, targetVersion);
                if (nextVersion == NO_NEXT_VERSION || !schemaUpdaters.ContainsKey((currentVersion, nextVersion)))
                {
                    return false;
                }
                currentVersion = nextVersion;
            }
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Only updaters that start at currentVersion and do not pass targetVersion qualify. Example:
    /// from 1 toward 3 with keys (1,2), (1,3) and (1,5), the result is 3.
    /// </summary>
    private int FindNextVersion(int currentVersion, int targetVersion)
    {
        var eligibleVersions = schemaUpdaters.Keys
            .Where(key => key.SourceVersion == currentVersion && key.TargetVersion <= targetVersion)
            .ToList();

        if (!eligibleVersions.Any())
        {
            return NO_NEXT_VERSION;
        }

        return eligibleVersions.Max(key => key.TargetVersion);
    }
}
