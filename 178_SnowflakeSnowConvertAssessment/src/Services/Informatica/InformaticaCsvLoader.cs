/*
 * Turns the Informatica CSV exports into typed lists wrapped in a Result. LoadElements reads the
 * element inventory in the SSIS row shape and filters it into InformaticaComponent values, while
 * LoadIssues returns the issue rows as read. Both hand reading to the injected list reader and
 * turn its failure into an ASM0004 failure result rather than throwing. Only a blank path or a
 * null constructor argument throws.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.Informatica;
using Snowflake.SnowConvert.Assessment.Services.Ssis;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Informatica
{
    /// <summary>
    /// Reads and filters the legacy InformaticaPowerCenter CSV exports. The element inventory is read with
    /// the SSIS <c>ETL-Elements.csv</c> column contract (<see cref="SsisElementsCsvRow"/>) because the
    /// Informatica and SSIS analyzers share that format. Rows of other technologies, rows without a file or
    /// component name and analysis artifacts (SubType <c>Scheduler</c>) are dropped.
    /// </summary>
    internal sealed class InformaticaCsvLoader
    {
        private readonly IListReaderService _csvReader;
        private readonly ILogger _logger;

        public InformaticaCsvLoader(IListReaderService csvReader, ILogger logger)
        {
            ArgumentNullException.ThrowIfNull(csvReader);
            ArgumentNullException.ThrowIfNull(logger);
            _csvReader = csvReader;
            _logger = logger;
        }

        public Result<IReadOnlyList<InformaticaComponent>> LoadElements(string elementsCsvPath)
        {
            ArgumentException.ThrowIfNullOrWhiteSpace(elementsCsvPath);

            // Reading with SsisElementsCsvRow binds the file to the SSIS column contract. On a
            // read failure the method returns early and processes no rows.
            var csv = _csvReader.ReadAll<SsisElementsCsvRow>(elementsCsvPath);
            if (!csv.Ok)
            {
                return Result<IReadOnlyList<InformaticaComponent>>.Failure(
                    "ASM0004", $"Failed to load ETL Elements CSV: {csv.Error?.Message ?? "unknown error"}");
            }

            var loaded = new List<InformaticaComponent>();
            int excluded = 0, unnamed = 0;
            // A successful read with null Data is treated as an empty list, so it yields an empty
            // success rather than a failure.
            foreach (var row in csv.Data ?? [])
            {
                // The filters run in order: technology, then naming, then SubType. A Scheduler row
                // with a blank name is therefore counted as unnamed, not excluded, and rows of
                // other technologies are skipped without being counted.
                if (!string.Equals(row.Technology, InformaticaConstants.Technology, StringComparison.Ordinal))
                    continue;

                if (string.IsNullOrWhiteSpace(row.FileName) || string.IsNullOrWhiteSpace(row.FullName))
                {
                    unnamed++;
                    continue;
                }

                // ExcludedSubTypes compares ordinally, so only an exact "Scheduler" is dropped,
                // while "scheduler" is kept.
                if (InformaticaConstants.ExcludedSubTypes.Contains(row.SubType))
                {
                    excluded++;
                    continue;
                }

                // Status, EntryKind and AdditionalInfo become empty strings when null, while
                // Category and SubType are copied as read.
                loaded.Add(new InformaticaComponent
                {
                    FileName = row.FileName,
                    FullName = row.FullName,
                    Category = row.Category,
                    SubType = row.SubType,
                    Status = row.Status ?? string.Empty,
                    EntryKind = row.EntryKind ?? string.Empty,
                    AdditionalInfo = row.AdditionalInfo ?? string.Empty
                });
            }

            // The counts cover only Informatica rows. For example, 10 Informatica rows with 1
            // Scheduler and 2 unnamed log loaded 7, excluded 1, unnamed 2.
            _logger.LogInformation(
                "Total Informatica components loaded: {Loaded} (excluded: {Excluded}, naming no file or component: {Unnamed})",
                loaded.Count, excluded, unnamed);

            return Result<IReadOnlyList<InformaticaComponent>>.Success(loaded);
        }

        public Result<IReadOnlyList<InformaticaIssueRow>> LoadIssues(string issuesCsvPath)
        {
            ArgumentException.ThrowIfNullOrWhiteSpace(issuesCsvPath);
            var csv = _csvReader.ReadAll<InformaticaIssueRow>(issuesCsvPath);
            if (!csv.Ok)
            {
                return Result<IReadOnlyList<InformaticaIssueRow>>.Failure(
                    "ASM0004", $"Failed to load ETL Issues CSV: {csv.Error?.Message ?? "unknown error"}");
            }
            // Unlike elements, issue rows get no technology, name or SubType filtering, and null
            // Data again becomes an empty list.
            return Result<IReadOnlyList<InformaticaIssueRow>>.Success(csv.Data ?? []);
        }
    }
}
