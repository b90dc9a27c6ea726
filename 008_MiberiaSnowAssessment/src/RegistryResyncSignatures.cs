/*
 * Rebuilds the target side of each converted SQL object's signature and writes every result to the
 * registry in one batch. Execute walks the calculator's items in parallel, optionally filtered by
 * changed converted paths. For each item it finds the single matching registry entry through the
 * shared RegistryResyncOperations cache, resolves the source symbol, and lets the signature
 * builder enrich that entry's signature. The cache must be loaded first, or every lookup misses
 * and each item is skipped.
 */
using System.Collections.Concurrent;

using Microsoft.Extensions.Logging;

using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Providers;
using Miberia.Snow.Assessment.Signatures;

using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Re-syncs code unit signatures in the registry.
/// </summary>
internal sealed class RegistryResyncSignatures
{
    private readonly ILogger logger;
    private readonly RegistryResyncOperations resyncOperations;
    private readonly ISignatureBuilder signatureBuilder;
    /// <summary>
    /// Null disables filtering so every item is considered; otherwise it holds converted paths that
    /// still carry the project-folder prefix.
    /// </summary>
    private readonly HashSet<string>? changedConvertedPaths;

    public RegistryResyncSignatures(
        ILogger logger,
        RegistryResyncOperations operations,
        ISignatureBuilder signatureBuilder,
        HashSet<string>? changedConvertedPaths = null)
    {
        this.logger = logger;
        resyncOperations = operations;
        this.signatureBuilder = signatureBuilder;
        this.changedConvertedPaths = changedConvertedPaths;
    }

    public void Execute(IObjectsCalculator objectsCalculator, IAnsiSymbolResolver resolver)
    {
        logger.LogInformation("Re-syncing code unit registry signatures.");

        var signatureUpdates = new ConcurrentBag<(string Id, Signature Signature)>();
        // Counts items that reached the lookup but produced no update; items dropped by the path
        // filter are not counted.
        var skippedCount = 0;

        Parallel.ForEach(objectsCalculator.Items, item =>
        {
            // When a changed-path filter is active, skip items whose converted path did not
            // appear in the input delta. This keeps re-sync aligned with RegistryOperations,
            // which only re-indexes checksums for changed inputs.
            // Changed paths carry the project-folder prefix that the item's path lacks, so the
            // prefix is stripped before the whole paths are compared.
            if (changedConvertedPaths != null
                && !changedConvertedPaths.Any(c => RegistryResyncOperations.GetCacheKey(c) == RegistryPath.ComparisonKey(item.FilePath)))
            {
                return;
            }

            var update = TryBuildSignatureUpdate(item, resolver);
            if (update.HasValue)
            {
                signatureUpdates.Add(update.Value);
            }
            else
            {
                // Interlocked because the loop body runs on several threads at once, and a plain
                // increment could lose counts.
                Interlocked.Increment(ref skippedCount);
            }
        });

        // Runs once after the parallel loop finishes, so all signatures go to the registry in a
        // single batch; with no updates nothing is written.
        resyncOperations.UpdateSignatureBatch(signatureUpdates);

        logger.LogInformation(
            "Signature re-sync completed. Updated: {Updated}, Skipped (not found): {Skipped}.",
            signatureUpdates.Count,
            skippedCount);
    }

    private (string Id, Signature Signature)? TryBuildSignatureUpdate(
        ICodeUnitItem item,
        IAnsiSymbolResolver resolver)
    {
        // Catching here keeps one failing item from aborting the whole Parallel.ForEach, and the
        // null result makes Execute count it as skipped.
        try
        {
            return BuildSignatureUpdate(item, resolver);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error re-syncing signature for {ObjectId}", item.ObjectId);
            return null;
        }
    }

    private (string Id, Signature Signature)? BuildSignatureUpdate(
        ICodeUnitItem item,
        IAnsiSymbolResolver resolver)
    {
        if (item is not SqlObjectItem sqlItem)
        {
            return null;
        }

        var convertedPath = sqlItem.FilePath;

        // Null both when no entry matches and when several entries share the path, so ambiguous
        // matches are never updated.
        var codeUnit = resyncOperations.GetCodeUnitFromConvertedPath(convertedPath);
        if (codeUnit is null)
        {
            return null;
        }

        if (string.IsNullOrEmpty(codeUnit.Id))
        {
            logger.LogDebug(
                "Registry entry for Converted.Path={ConvertedPath} has no ID. Skipping.",
                convertedPath);
            return null;
        }

        var symbol = sqlItem.SourceSymbolKey is not null
            ? resolver.GetSymbol(sqlItem.SourceSymbolKey)
            : null;

        if (symbol is null)
        {
            logger.LogDebug("No symbol found for {TargetName}. Skipping.", sqlItem.SourceName);
            return null;
        }

        // The entry's own signature, or an empty one when absent, is handed to the builder, and
        // that same object is returned as the update.
        var currentSignature = codeUnit.Signature ?? new Signature();
        signatureBuilder.EnrichWithTargetForResync(currentSignature, symbol, resolver);

        return (codeUnit.Id, currentSignature);
    }
}
