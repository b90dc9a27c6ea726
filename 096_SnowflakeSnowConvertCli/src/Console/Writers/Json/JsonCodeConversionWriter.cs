/*
 * Turns a code conversion outcome into the JSON result of a run, which is set once on a shared
 * envelope writer. Options arrive first through WriteOptions and are kept in a field. WriteResults
 * then reads the EWI summary from the reports under the options' output path, builds separate code
 * conversion, ETL, Power BI and Seldavex sections, and hands them to the envelope as one object. A
 * section with nothing to report becomes a text marker instead of counts. No progress output is
 * produced: the progress bar is unsupported and the status text is empty.
 */
using System.Linq;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Services.Reports;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion.Models;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Results.Extensions;
using Miberia.Common.Contracts.Controller;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json
{
    public sealed class JsonCodeConversionWriter
        : ICodeConversionResultWriter
    {
        /// <summary>
        /// Marker text for a section with nothing to report; all four sections use it in the same
        /// single-property text shape.
        /// </summary>
        private const string NoneFound = "None found";

        private readonly IJsonEnvelopeWriter _envelope;
        private readonly IAssessmentReportReader _assessmentReportReader;
        /// <summary>
        /// Null until WriteOptions runs. While it is null, no EWI summary is read and detailed EWIs
        /// stay off, so WriteOptions must come before WriteResults for the ewi_summary block to
        /// appear.
        /// </summary>
        private CodeConversionOptions? _currentOptions;

        public string JobTitle => "Code Conversion";
        public bool SupportsProgressBar => false;

        public JsonCodeConversionWriter(
            IJsonEnvelopeWriter envelope,
            IAssessmentReportReader assessmentReportReader)
        {
            _envelope = envelope;
            _assessmentReportReader = assessmentReportReader;
        }

        public void WriteOptions(CodeConversionOptions options)
        {
            _currentOptions = options;
        }

        /// <summary>
        /// Overload for runs with only the controller result: ETL, Power BI and Seldavex sections
        /// are filled from empty summaries, and none are marked requested, so each reports "None
        /// found".
        /// </summary>
        public void WriteResults(ControllerExecutionResult result)
        {
            WriteResults(new CodeConversionOutcome(
                result,
                EngineEtlSummary.Empty,
                EnginePowerBiSummary.Empty,
                EngineSeldavexSummary.Empty,
                EtlRequested: false,
                PowerBiRequested: false,
                SeldavexRequested: false,
                EtlOutputPath: null,
                PowerBiOutputPath: null,
                SeldavexOutputPath: null));
        }

        public void WriteResults(CodeConversionOutcome outcome)
        {
            // The summary is read once, before any section is built. A null here comes from
            // missing options, an empty output path or a failed read, and is not treated as an
            // error.
            var ewiSummary = LoadEwiSummary();

            var codeConversion = BuildCodeConversionJson(outcome, ewiSummary);
            var etl = BuildEtlJson(outcome);
            var powerBi = BuildPowerBiJson(outcome);
            var seldavex = BuildSeldavexJson(outcome);

            // The anonymous property names become the JSON keys; the ETL and Seldavex sections
            // take their keys from the variable names.
            _envelope.SetResult(new
            {
                code_conversion = codeConversion,
                etl,
                power_bi = powerBi,
                seldavex,
            });
        }

        private object BuildCodeConversionJson(
            CodeConversionOutcome outcome,
            EwiSummary? ewiSummary)
        {
            var result = outcome.Result;
            // With no files converted, the whole section is the text marker, even if a summary was
            // loaded.
            if (result.Files == 0)
            {
                return new { text = NoneFound };
            }

            // A missing summary is replaced by empty lists and zero totals so the code below needs
            // no null checks; ewi_summary itself is still written as null in that case.
            var ewis = ewiSummary?.Ewis ?? System.Array.Empty<EwiSummaryEntry>();
            var fdms = ewiSummary?.Fdms ?? System.Array.Empty<EwiSummaryEntry>();
            var prfs = ewiSummary?.Prfs ?? System.Array.Empty<EwiSummaryEntry>();
            var oos = ewiSummary?.Ooss ?? System.Array.Empty<EwiSummaryEntry>();
            var totalEwiInstances = ewiSummary?.TotalEwiInstances ?? 0;
            var totalNorvevexInstances = ewiSummary?.TotalNorvevexInstances ?? 0;
            var totalPrfInstances = ewiSummary?.TotalPrfInstances ?? 0;
            var totalOosInstances = ewiSummary?.TotalOosInstances ?? 0;
            // Despite its JSON name, distinct_ewis_found carries the sum of instances across all
            // four categories, e.g. 5 EWI + 2 NORVEVEX + 0 PRF + 1 OOS gives 8.
            var totalInstances = totalEwiInstances + totalNorvevexInstances + totalPrfInstances + totalOosInstances;

            object? ewisDetail = null;
            // Per-code EWI rows appear only when the options ask for them and there is at least
            // one EWI entry; otherwise detail stays null.
            if ((_currentOptions?.ShowDetailedEwis ?? false) && ewis.Count > 0)
            {
                ewisDetail = ewis.Select(e => new
                {
                    code = e.ErrorCode,
                    name = e.Description,
                    instances = e.Instances,
                    severity = e.Level.ToLowerInvariant(),
                });
            }

            // by_severity counts distinct EWI entries per Severity value, not instances. The fdms,
            // prfs and oos blocks are null only when both the distinct count and the instance
            // total are zero. For example, no FDM entries but 3 NORVEVEX instances still yields
            // distinct 0 and instances 3.
            return new
            {
                files = result.Files,
                code_units_converted = outcome.CodeUnitsConverted,
                code_units_not_supported = result.Units,
                execution_seconds = result.ExecutionTime.TotalSeconds,
                errors = result.Errors,
                objects_written = outcome.ObjectsWritten,
                objects_kept = outcome.ObjectsKept,
                ewi_summary = ewiSummary == null
                    ? null
                    : new
                    {
                        distinct_ewis_found = (int?)totalInstances,
                        ewis = new
                        {
                            distinct = ewis.Count,
                            instances = (int?)totalEwiInstances,
                            by_severity = new
                            {
                                critical = ewis.Count(e => e.Severity == EwiSeverity.Critical),
                                high = ewis.Count(e => e.Severity == EwiSeverity.High),
                                medium = ewis.Count(e => e.Severity == EwiSeverity.Medium),
                                low = ewis.Count(e => e.Severity == EwiSeverity.Low),
                            },
                            detail = ewisDetail,
                        },
                        fdms = fdms.Count == 0 && totalNorvevexInstances == 0
                            ? null
                            : new { distinct = fdms.Count, instances = (int?)totalNorvevexInstances },
                        prfs = prfs.Count == 0 && totalPrfInstances == 0
                            ? null
                            : new { distinct = prfs.Count, instances = (int?)totalPrfInstances },
                        oos = oos.Count == 0 && totalOosInstances == 0
                            ? null
                            : new { distinct = oos.Count, instances = (int?)totalOosInstances },
                    },
            };
        }

        private static object BuildEtlJson(CodeConversionOutcome outcome)
        {
            // Unlike Power BI and Seldavex, the ETL section depends only on whether items were
            // processed, not on whether ETL was requested.
            if (!outcome.Etl.HasProcessedItems)
            {
                return new { text = NoneFound };
            }

            return new
            {
                files = outcome.Etl.ProcessedFiles,
                errors = outcome.Etl.TotalIssues,
                ewis = outcome.Etl.TotalEwis,
                fdms = outcome.Etl.TotalFdms,
                prfs = outcome.Etl.TotalPrfs,
            };
        }

        private static object BuildPowerBiJson(CodeConversionOutcome outcome)
        {
            // Both conditions must hold. A run that processed nothing, or that processed items
            // without a request, yields the marker.
            if (!outcome.PowerBiRequested || !outcome.PowerBi.HasProcessedItems)
            {
                return new { text = NoneFound };
            }

            return new
            {
                files = outcome.PowerBi.RepointingProcessedFiles,
                entries = outcome.PowerBi.TotalEntries,
                contains_sql = outcome.PowerBi.ContainsSqlCount,
                pending_work = outcome.PowerBi.PendingWorkCount,
            };
        }

        private static object BuildSeldavexJson(CodeConversionOutcome outcome)
        {
            // Seldavex follows the same rule as Power BI: requested and processed, or the text
            // marker.
            if (!outcome.SeldavexRequested || !outcome.Seldavex.HasProcessedItems)
            {
                return new { text = NoneFound };
            }

            return new
            {
                files = outcome.Seldavex.ProcessedFiles,
                output_dir = outcome.SeldavexOutputPath,
            };
        }

        /// <summary>
        /// Returns no status text, matching SupportsProgressBar being false.
        /// </summary>
        public string WriteProgressStatus(string currentAction) => string.Empty;

        private EwiSummary? LoadEwiSummary()
        {
            // Without options or an output path there is no report location to read, so the
            // summary is skipped.
            if (_currentOptions == null || string.IsNullOrEmpty(_currentOptions.OutputPath))
            {
                return null;
            }

            var summaryResult = _assessmentReportReader.GetEwiSummary(
                _currentOptions.OutputPath,
                _currentOptions.ReportsNotBeforeUtc);
            // A failed read is not surfaced. It yields null, which makes ewi_summary null in the
            // code conversion section rather than stopping the write.
            return summaryResult.Ok ? summaryResult.Data : null;
        }
    }
}
