/*
 * Turns a raw sync-strategy string and its optional settings into a validated ResolvedDataSync.
 * Resolve normalizes the strategy and checks it against the caller's allow-list. It then asks
 * FindConflict for the first strategy/option mismatch and uses ParseColumns to reject an empty
 * primary-key list. Each failure carries the error code the caller passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Resolves the OPTIONAL data-sync shared options into one canonical configuration,
/// and detects when the selected sync strategy and these strategy-scoped options conflict. The
/// migration and validation commands share the same precedence rules but restrict them to disjoint
/// strategy sets — migration accepts full-replace/checksum/watermark, validation accepts
/// checksum/watermark — so each supplies its own allow-list.
/// </summary>
public static class DataSyncOptionsResolver
{
    /// <summary>
    /// "none" is in both lists, so a blank strategy is accepted by either command, while
    /// "full-replace" passes only with the migration list.
    /// </summary>
    public static readonly IReadOnlyList<string> MigrationStrategies =
        ["none", "full-replace", "checksum", "watermark"];

    public static readonly IReadOnlyList<string> ValidationStrategies =
        ["none", "checksum", "watermark"];

    public static Result<ResolvedDataSync> Resolve(
        string strategy,
        DataSyncOptions options,
        IReadOnlyList<string> allowedStrategies,
        string invalidStrategyCode,
        string invalidOptionsCode)
    {
        // A null options object counts as every option being absent, so only the strategy is
        // checked.
        options ??= new DataSyncOptions(null, null, null, null, null);
        // For example, " Checksum " becomes "checksum", and null or whitespace becomes "none".
        var normalizedStrategy = string.IsNullOrWhiteSpace(strategy)
            ? "none"
            : strategy.Trim().ToLowerInvariant();

        if (!allowedStrategies.Contains(normalizedStrategy))
        {
            // The failure reports the strategy exactly as given, not the normalized form, and uses
            // an empty string when it was null.
            return Result<ResolvedDataSync>.Failure(invalidStrategyCode, ("Strategy", strategy ?? string.Empty));
        }

        var conflict = FindConflict(normalizedStrategy, options);
        // The primary-key check runs only when no other conflict was found, so only one detail
        // message is ever returned; an input such as " , " parses to zero columns and fails here.
        if (conflict == null && options.PrimaryKeyColumns != null &&
            ParseColumns(options.PrimaryKeyColumns).Length == 0)
        {
            conflict = $"--primary-key-columns must name at least one column";
        }

        if (conflict != null)
        {
            return Result<ResolvedDataSync>.Failure(invalidOptionsCode, ("Detail", conflict));
        }

        // The primary-key result stays null when the option was omitted, which keeps it distinct
        // from a parsed array.
        return Result<ResolvedDataSync>.Success(new ResolvedDataSync(
            normalizedStrategy,
            options.ChecksumExpression?.Trim(),
            options.WatermarkColumn?.Trim(),
            options.TrackModifications,
            options.TrackDeletions,
            options.PrimaryKeyColumns == null ? null : ParseColumns(options.PrimaryKeyColumns)));
    }

    /// <summary>
    /// Returns a human-readable description of the first conflict between the strategy and the
    /// strategy-scoped options, or null when the combination is acceptable.
    /// </summary>
    private static string? FindConflict(string strategy, DataSyncOptions options)
    {
        var isChecksum = strategy == "checksum";
        var isWatermark = strategy == "watermark";

        // These checks run only when an expression was supplied, in this order: wrong strategy,
        // then blank, then a ';'.
        if (options.ChecksumExpression != null)
        {
            if (!isChecksum)
            {
                return $"--checksum-expression is only valid with --sync-strategy checksum, got '{strategy}'";
            }

            if (string.IsNullOrWhiteSpace(options.ChecksumExpression))
            {
                return $"--checksum-expression must not be empty";
            }

            if (options.ChecksumExpression.Contains(';'))
            {
                return $"--checksum-expression must not contain ';'";
            }
        }

        // Every watermark-only option present is gathered into one message, such as
        // "--watermark-column, --track-deletions are only valid…". Returning here means the
        // required-option checks below apply only to watermark.
        if (!isWatermark)
        {
            var watermarkOnly = new List<string>();
            if (options.WatermarkColumn != null)
            {
                watermarkOnly.Add("--watermark-column");
            }
            if (options.TrackModifications != null)
            {
                watermarkOnly.Add("--track-modifications");
            }
            if (options.TrackDeletions != null)
            {
                watermarkOnly.Add("--track-deletions");
            }

            return watermarkOnly.Count == 0
                ? null
                : $"{string.Join(", ", watermarkOnly)} {(watermarkOnly.Count == 1 ? "is" : "are")} only valid with --sync-strategy watermark, got '{strategy}'";
        }

        // Watermark requires all three options, and a whitespace-only column counts as missing;
        // every missing option is listed together.
        var missing = new List<string>();
        if (string.IsNullOrWhiteSpace(options.WatermarkColumn))
        {
            missing.Add("--watermark-column");
        }
        if (options.TrackModifications == null)
        {
            missing.Add("--track-modifications true|false");
        }
        if (options.TrackDeletions == null)
        {
            missing.Add("--track-deletions true|false");
        }

        return missing.Count == 0
            ? null
            : $"--sync-strategy watermark requires {string.Join(", ", missing)}";
    }

    /// <summary>
    /// Entries are trimmed before empties are removed, so " a, ,b " yields ["a", "b"].
    /// </summary>
    private static string[] ParseColumns(string columns) => columns.Split(
        [','],
        StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
}
