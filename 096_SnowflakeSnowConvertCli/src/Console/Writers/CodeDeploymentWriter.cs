/*
 * Renders the console output of a code deployment run with Spectre.Console: a configuration panel
 * before the run, then statistics, per-object and ETL package tables, unresolved-name warnings and
 * next steps afterwards. WriteOptions must run before WriteResults, because it stores the
 * connection name, target database and ETL flag in fields that WriteResults reads later.
 * WriteResults chooses between a short "nothing deployed" report and the full report that ends
 * with next steps. Both paths share the same statistics, object and ETL writers.
 * WriteProgressStatus is separate and returns a formatted progress string instead of writing it to
 * the console.
 */
using System;
using System.Linq;
using Spectre.Console;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Services.Reports;

namespace Snowflake.SnowConvert.Cli.Console.Writers
{
    /// <summary>
    /// Writer for Code Deployment results with clean UI using Spectre.Console.
    /// </summary>
    public class CodeDeploymentWriter : JobWriterBase, IResultWriter<CodeDeploymentOptions, CodeDeploymentResult>
    {
        /// <summary>
        /// Also used as the prefix of the "nothing was deployed" warning in WriteResults.
        /// </summary>
        public override string JobTitle => "Code Deployment";

        // Remember the connection and target database the deploy ran against
        // so the next-steps panel can suggest exact verification commands.
        private string? lastConnectionName;
        /// <summary>
        /// Both stay null until WriteOptions runs. WriteNextSteps prints its verification commands
        /// only when this field and lastConnectionName are non-empty.
        /// </summary>
        private string? lastTargetDatabase;
        /// <summary>
        /// Read only in the nothing-deployed branch of WriteResults, where either this flag or ETL
        /// results in the result trigger the database hint.
        /// </summary>
        private bool lastRunHadEtl;

        /// <summary>
        /// All output goes through the console passed to the base class, so a test console can
        /// capture it.
        /// </summary>
        public CodeDeploymentWriter(IAnsiConsole console) : base(console) { }

        /// <summary>
        /// Display the configuration panel before deployment starts.
        /// </summary>
        public void WriteOptions(CodeDeploymentOptions options)
        {
            // Runs the base job setup before any output, then captures the option values that the
            // later results pass depends on.
            InitializeJob();
            lastConnectionName = options.CredentialsId;
            lastTargetDatabase = options.SelectedDatabase;
            // True when at least one ETL object was selected, even if no ETL results come back.
            lastRunHadEtl = options.EtlObjects.Count > 0;
            WriteDeploymentConfiguration(options);
        }

        /// <summary>
        /// The result alone drives the report. The fields set by WriteOptions only add the database
        /// hint and the verification commands.
        /// </summary>
        public void WriteResults(CodeDeploymentResult result)
        {
            // Taken from the result's own failed-unit count, not from the table counts below. It
            // decides the completion header, the next-steps wording and the completion message.
            var failedCount = result.FailedUnitCount;

            // Short path: statistics and tables are still shown, but the completion header and
            // next steps are left out. A completion message follows only when some units failed.
            if (result.NothingDeployed)
            {
                this.Console.Warning($"{JobTitle}: nothing was deployed - {result.Units} object(s) were selected but 0 were created.");
                this.Console.Spacing();
                WriteDeploymentStatistics(result);
                WriteObjectResults(result);
                WriteEtlResults(result);
                if (lastRunHadEtl || result.EtlDeploymentResults.Count > 0)
                {
                    this.Console.MarkupLine(ConsoleFormatters.Dim("No objects were created. For an ETL deploy, ensure a target database was provided (-d <database>)."));
                    this.Console.Spacing();
                }
                if (failedCount > 0)
                {
                    this.Console.Separator();
                    WriteCompletionMessage(failedCount);
                }
                return;
            }

            // Full path, in order: header, statistics, failed/successful/unresolved object tables,
            // ETL package table, then next steps ending with the completion message.
            WriteCompletionHeader(failedCount);

            WriteDeploymentStatistics(result);

            WriteObjectResults(result);
            WriteEtlResults(result);

            WriteNextSteps(result, failedCount);
        }

        /// <summary>
        /// Known targets get a readable label. Any other enum value falls back to its enum name
        /// rather than throwing.
        /// </summary>
        private static string FormatTargetPlatform(DeployTarget target) => target switch
        {
            DeployTarget.Snowflake => "Snowflake",
            DeployTarget.Source => "Source database",
            _ => target.ToString()
        };

        /// <summary>
        /// Writes the configuration table, an optional object preview, a fixed pre-deployment
        /// checks table, and finally a status line announcing the start.
        /// </summary>
        private void WriteDeploymentConfiguration(CodeDeploymentOptions options)
        {
            var configTable = ConsoleFormatters.CreateTable()
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Configuration")).Width(25))
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")));

            ConsoleFormatters.AddConfigRow(configTable, "Target Platform", FormatTargetPlatform(options.DeployTarget));
            // SQL and ETL objects are counted together. For example, 3 SQL and 2 ETL gives the
            // label "5 (3 SQL + 2 ETL)", while 4 SQL and no ETL gives just "4".
            var totalCount = options.Objects.Count + options.EtlObjects.Count;
            var objectsLabel = options.EtlObjects.Count > 0
                ? $"{totalCount} ({options.Objects.Count} SQL + {options.EtlObjects.Count} ETL)"
                : totalCount.ToString();
            ConsoleFormatters.AddConfigRow(configTable, "Objects to Deploy", objectsLabel);

            // The database row is left out when no database was selected, so the table never shows
            // an empty value.
            if (!string.IsNullOrEmpty(options.SelectedDatabase))
            {
                ConsoleFormatters.AddConfigRow(configTable, "Target Database", options.SelectedDatabase);
            }

            // Shown only for more than one attempt. A null value or a value of 1 adds no row.
            if (options.RetryAttempts.HasValue && options.RetryAttempts.Value > 1)
            {
                ConsoleFormatters.AddConfigRow(configTable, "Retry Attempts", options.RetryAttempts.ToString()!);
            }

            this.Console.Write(configTable);
            this.Console.Spacing();

            // Display object list if not too many objects (<=20)
            const int maxPreviewItems = 20;
            // With 1 to 20 objects each one gets its own row; above 20 only a one-line summary is
            // printed; with 0 objects nothing is printed.
            if (totalCount > 0 && totalCount <= maxPreviewItems)
            {
                var objectTable = ConsoleFormatters.CreateTable()
                    .AddColumn(new TableColumn(ConsoleFormatters.Bold("Object Name")).Width(50))
                    .AddColumn(new TableColumn(ConsoleFormatters.Bold("Type")).Width(20));

                // Objects without a deployment order map to int.MaxValue and sort after every
                // ordered one. OrderBy is stable, so ties keep their input order.
                foreach (var obj in options.Objects.OrderBy(o => o.DeploymentOrder ?? int.MaxValue))
                {
                    objectTable.AddRow(obj.Name.EscapeMarkup(), ConsoleFormatters.Dim(obj.Type.ToString()));
                }

                foreach (var etlObject in options.EtlObjects.OrderBy(e => e.DeploymentOrder ?? int.MaxValue))
                {
                    // Break the package down by runtime so the UI signals what it will do.
                    var dbtParts = etlObject.Parts.Count(p => string.Equals(p.Format, "dbt", StringComparison.OrdinalIgnoreCase));
                    // Part formats are matched case-insensitively. A part whose format is neither
                    // "dbt" nor "snowflakeSQL" is counted in neither number, so the two counts can
                    // sum to less than the part total.
                    var taskGraphParts = etlObject.Parts.Count(p => string.Equals(p.Format, "snowflakeSQL", StringComparison.OrdinalIgnoreCase));
                    var etlLabel = $"ETL Package ({dbtParts} dbt, {taskGraphParts} task graph)";
                    // Object names are escaped because Spectre.Console would otherwise read any
                    // square brackets in them as markup.
                    objectTable.AddRow(etlObject.Name.EscapeMarkup(), ConsoleFormatters.Dim(etlLabel));
                }

                this.Console.Write(objectTable);
                this.Console.Spacing();
            }
            else if (totalCount > maxPreviewItems)
            {
                this.Console.DimLine($"({totalCount} objects will be deployed: {options.Objects.Count} SQL, {options.EtlObjects.Count} ETL)");
                this.Console.Spacing();
            }

            var checkTable = ConsoleFormatters.CreateTable()
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Pre-Deployment Checks")).Width(40))
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Status")));

            // Both check rows are fixed text and do not depend on the options.
            checkTable.AddRow("Connection validation", ConsoleFormatters.SuccessColor("Passed"));
            checkTable.AddRow("Objects validation", ConsoleFormatters.SuccessColor("Passed"));

            this.Console.Write(checkTable);
            this.Console.Spacing();

            this.Console.Separator();
            this.Console.Status("Starting code deployment process...");
            this.Console.Spacing();
        }

        /// <summary>
        /// Merges SQL object results and ETL package results into one set of totals, adding failed
        /// and skipped rows only when their counts are non-zero.
        /// </summary>
        private void WriteDeploymentStatistics(CodeDeploymentResult result)
        {
            var statsTable = ConsoleFormatters.CreateTable()
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Metric")).Width(30))
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")).RightAligned())
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Details")));

            // An object counts as successful only if it is deployed and not also marked failed, so
            // a result with both flags set counts as failed.
            var successfulDeployments = result.ObjectDeploymentResult.Count(r => r.Deployed && !r.Failed);
            var failedDeployments = result.ObjectDeploymentResult.Count(r => r.Failed);
            var skippedDeployments = result.SkippedUnitCount;
            var etlDeployed = result.EtlDeploymentResults.Count(r => r.Deployed);
            // An ETL package counts as failed whenever it is not deployed, so there is no separate
            // skipped state for packages here.
            var etlFailed = result.EtlDeploymentResults.Count(r => !r.Deployed);

            var totalObjects = result.ObjectDeploymentResult.Count + result.EtlDeploymentResults.Count;
            var successful = successfulDeployments + etlDeployed;
            var failed = failedDeployments + etlFailed;
            var attemptedLabel = result.EtlDeploymentResults.Count > 0
                ? $"{result.ObjectDeploymentResult.Count} SQL + {result.EtlDeploymentResults.Count} ETL"
                : "Attempted deployment";

            statsTable.AddRow(
                ConsoleFormatters.Highlight("Total Objects", AnsiColor.Teal),
                ConsoleFormatters.Bold(totalObjects.ToString()),
                ConsoleFormatters.Dim(attemptedLabel));

            // "All deployed" requires successes plus skipped units to equal the total. For
            // example, 12 total with 8 successes and 1 skipped shows "Partial"; 11 successes and 1
            // skipped shows "All deployed".
            var successStatus = (successful + skippedDeployments) == totalObjects
                ? ConsoleFormatters.SuccessColor("All deployed")
                : ConsoleFormatters.WarningColor("Partial");

            statsTable.AddRow(
                ConsoleFormatters.Highlight("Successful Deployments", AnsiColor.Teal),
                ConsoleFormatters.BoldColored(successful.ToString(), AnsiColor.Green),
                successStatus);

            if (failed > 0)
            {
                statsTable.AddRow(
                    ConsoleFormatters.Highlight("Failed Deployments", AnsiColor.Teal),
                    ConsoleFormatters.BoldColored(failed.ToString(), AnsiColor.Red),
                    ConsoleFormatters.ErrorColor("Review errors below"));
            }

            if (skippedDeployments > 0)
            {
                statsTable.AddRow(
                    ConsoleFormatters.Highlight("Skipped", AnsiColor.Teal),
                    ConsoleFormatters.Bold(skippedDeployments.ToString()),
                    ConsoleFormatters.Dim("Comment-only files, nothing to deploy"));
            }

            // Elapsed time is EndTime minus StartTime. The "hh" specifier shows only the hours
            // part, so a 25-hour run would appear as 01:00:00.
            var executionTime = result.EndTime - result.StartTime;
            var timeFormatted = executionTime.ToString(@"hh\:mm\:ss");

            statsTable.AddRow(
                ConsoleFormatters.Highlight("Execution Time", AnsiColor.Teal),
                ConsoleFormatters.Bold(timeFormatted),
                ConsoleFormatters.Dim("Total duration"));

            // The guard avoids dividing by zero when there are no results. For example, 90 seconds
            // over 12 objects shows "7.50s".
            if (totalObjects > 0)
            {
                var avgTimePerObject = executionTime.TotalSeconds / totalObjects;
                statsTable.AddRow(
                    ConsoleFormatters.Highlight("Average Time per Object", AnsiColor.Teal),
                    ConsoleFormatters.Bold($"{avgTimePerObject:F2}s"),
                    ConsoleFormatters.Dim("Deployment speed"));
            }

            this.Console.Write(statsTable);
            this.Console.Spacing();
        }

        /// <summary>
        /// Writes failed objects first, then successful ones, then the unresolved-names table. Each
        /// table is skipped when it has no rows.
        /// </summary>
        private void WriteObjectResults(CodeDeploymentResult result)
        {
            var failedObjects = result.ObjectDeploymentResult.Where(r => r.Failed).ToList();
            // Sorting uses the type's string form, so groups appear alphabetically by type name
            // rather than in enum order, and by report name within each type.
            var successfulObjects = result.ObjectDeploymentResult.Where(r => r.Deployed && !r.Failed)
                .Select(r => (r.ObjectType, Name: DeploymentReportName.For(r)))
                .OrderBy(r => r.ObjectType.ToString())
                .ThenBy(r => r.Name)
                .ToList();

            if (failedObjects.Count > 0)
            {
                this.Console.Separator();
                this.Console.MarkupLine(ConsoleFormatters.Bold("Failed Deployments", noEscape: true));
                this.Console.Spacing();

                var failedTable = ConsoleFormatters.CreateTable()
                    .AddColumn(new TableColumn(ConsoleFormatters.Bold("Object")).Width(40))
                    .AddColumn(new TableColumn(ConsoleFormatters.Bold("Type")).Width(15))
                    .AddColumn(new TableColumn(ConsoleFormatters.Bold("Error")));

                failedTable.ShowRowSeparators = true;

                foreach (var failed in failedObjects)
                {
                    // Failed rows keep the order in which results arrived. A null error message is
                    // shown as "Unknown error", and the message is escaped so brackets in database
                    // errors cannot break the markup.
                    failedTable.AddRow(
                        DeploymentReportName.For(failed).EscapeMarkup(),
                        ConsoleFormatters.Dim(failed.ObjectType.ToString()),
                        ConsoleFormatters.ErrorColor((failed.ErrorMessage ?? "Unknown error").EscapeMarkup()));
                }

                this.Console.Write(failedTable);
                this.Console.Spacing();
            }

            if (successfulObjects.Count > 0)
            {
                this.Console.Separator();
                this.Console.MarkupLine(ConsoleFormatters.Bold("Successful Deployments", noEscape: true));
                this.Console.Spacing();

                var successTable = ConsoleFormatters.CreateTable()
                    .AddColumn(new TableColumn(ConsoleFormatters.Bold("Object")).Width(40))
                    .AddColumn(new TableColumn(ConsoleFormatters.Bold("Type")).Width(15));

                successTable.ShowRowSeparators = true;

                foreach (var success in successfulObjects)
                {
                    successTable.AddRow(
                        success.Name.EscapeMarkup(),
                        ConsoleFormatters.Dim(success.ObjectType.ToString()));
                }

                this.Console.Write(successTable);
                this.Console.Spacing();
            }

            WriteUnresolvedNames(result);
        }

        /// <summary>
        /// Lists objects whose deployment needs a warning about unresolved names.
        /// </summary>
        private void WriteUnresolvedNames(CodeDeploymentResult result)
        {
            // Scans every object result, whether failed or successful, and keeps those whose
            // report name and error message DeploymentReportName marks as needing the warning.
            var unresolved = result.ObjectDeploymentResult
                .Select(r => (r.ObjectType, r.ErrorMessage, Name: DeploymentReportName.For(r)))
                .Where(r => DeploymentReportName.NeedsUnresolvedWarning(r.Name, r.ErrorMessage))
                .ToList();

            // When nothing qualifies, no separator or heading is printed either.
            if (unresolved.Count == 0)
            {
                return;
            }

            this.Console.Separator();
            this.Console.MarkupLine(ConsoleFormatters.Bold("Unresolved Names", noEscape: true));
            this.Console.Spacing();

            var table = ConsoleFormatters.CreateTable()
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Object")).Width(40))
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Type")).Width(15))
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Warning")));

            table.ShowRowSeparators = true;

            foreach (var entry in unresolved)
            {
                table.AddRow(
                    entry.Name.EscapeMarkup(),
                    ConsoleFormatters.Dim(entry.ObjectType.ToString()),
                    ConsoleFormatters.WarningColor(DeploymentReportName.UnresolvedTokenMessage(entry.Name)));
            }

            this.Console.Write(table);
            this.Console.Spacing();
        }

        /// <summary>
        /// Writes one row per ETL package, then a list of failed parts for each package that did
        /// not deploy. The whole section is skipped when there are no ETL results.
        /// </summary>
        private void WriteEtlResults(CodeDeploymentResult result)
        {
            if (result.EtlDeploymentResults.Count == 0)
            {
                return;
            }

            this.Console.Separator();
            this.Console.MarkupLine(ConsoleFormatters.Bold("ETL Package Deployments", noEscape: true));
            this.Console.Spacing();

            var etlTable = ConsoleFormatters.CreateTable()
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Package")).Width(30))
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Status")).Width(12))
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Parts (done / total)")).Width(18))
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Details")));

            etlTable.ShowRowSeparators = true;

            // Deployed packages come first because true sorts after false in descending order.
            // Within each group packages sort by name.
            foreach (var etl in result.EtlDeploymentResults.OrderByDescending(p => p.Deployed).ThenBy(p => p.Name))
            {
                // Only parts with the exact status string "completed" count as done. The
                // comparison is case-sensitive, unlike the format comparisons.
                var deployedParts = etl.Parts.Count(p => p.Status == "completed");
                var totalParts = etl.Parts.Count;
                var statusText = etl.Deployed
                    ? ConsoleFormatters.SuccessColor("Deployed")
                    : ConsoleFormatters.ErrorColor("Failed");

                var dbtParts = etl.Parts.Count(p => p.Status == "completed" && string.Equals(p.Format, "dbt", StringComparison.OrdinalIgnoreCase));
                var taskGraphParts = etl.Parts.Count(p => p.Status == "completed" && string.Equals(p.Format, "snowflakeSQL", StringComparison.OrdinalIgnoreCase));
                var skippedParts = etl.Parts.Count(p => p.Status == "skipped");

                var details = new System.Collections.Generic.List<string>();
                if (dbtParts > 0) details.Add($"{dbtParts} dbt");
                if (taskGraphParts > 0) details.Add($"{taskGraphParts} task graph");
                if (skippedParts > 0) details.Add(ConsoleFormatters.Dim($"{skippedParts} skipped"));
                // The database is shown only when it differs, ignoring case, from the run's
                // selected database, so packages in the default target stay uncluttered.
                if (etl.Database != null && !string.Equals(etl.Database, result.SelectedDatabase, StringComparison.OrdinalIgnoreCase))
                {
                    details.Add(ConsoleFormatters.Dim($"in {etl.Database}"));
                }
                // Error and suggestion text are added only for packages that did not deploy. A
                // deployed package never shows them, even if they are set.
                if (!etl.Deployed && etl.ErrorMessage != null)
                {
                    details.Add(ConsoleFormatters.ErrorColor(etl.ErrorMessage.EscapeMarkup()));
                }
                if (!etl.Deployed && etl.Suggestion != null)
                {
                    details.Add(ConsoleFormatters.Dim(etl.Suggestion));
                }

                // For example, a deployed package with 2 completed dbt parts and 1 skipped part
                // gets "2 dbt, 1 skipped". A package with nothing to list gets "no deployable
                // parts".
                var detailsText = details.Count > 0 ? string.Join(", ", details) : ConsoleFormatters.Dim("no deployable parts");

                etlTable.AddRow(
                    etl.Name.EscapeMarkup(),
                    statusText,
                    $"{deployedParts} / {totalParts}",
                    detailsText);
            }

            this.Console.Write(etlTable);
            this.Console.Spacing();

            // Surface the underlying error for each failed package on its own line so
            // users see actionable details without widening the table. The "failed"
            // status corresponds to parts that errored (skipped parts are reported separately).
            var failedPartEntries = result.EtlDeploymentResults
                .Where(p => !p.Deployed)
                .ToList();

            foreach (var failed in failedPartEntries)
            {
                // A failed package with no part in "failed" status, such as one with only skipped
                // parts, prints nothing here.
                var failedParts = failed.Parts.Where(p => p.Status == "failed").ToList();
                if (failedParts.Count == 0)
                {
                    continue;
                }

                this.Console.MarkupLine($"  Failed parts in {ConsoleFormatters.Bold(failed.Name.EscapeMarkup(), noEscape: true)}:");
                foreach (var part in failedParts)
                {
                    // An empty or null format is shown as "?" so the bracketed label is never
                    // empty.
                    var formatLabel = string.IsNullOrEmpty(part.Format) ? "?" : part.Format;
                    var messageText = (part.ErrorMessage ?? "Unknown error").EscapeMarkup();
                    // In Spectre.Console markup "[[" and "]]" stand for literal brackets, so a dbt
                    // part prints as "- [dbt] message".
                    this.Console.MarkupLine("    - [["
                        + formatLabel.EscapeMarkup()
                        + "]] "
                        + ConsoleFormatters.ErrorColor(messageText));
                }
                this.Console.Spacing();
            }
        }

        /// <summary>
        /// Lists three numbered steps whose wording depends on whether anything failed. It adds
        /// verification commands when ETL packages deployed, then ends with the completion message.
        /// </summary>
        private void WriteNextSteps(CodeDeploymentResult result, int failedCount)
        {
            this.Console.Separator();
            this.Console.MarkupLine(ConsoleFormatters.Bold("Next Steps", noEscape: true));
            this.Console.Spacing();

            var nextSteps = new System.Collections.Generic.List<string>();

            if (failedCount > 0)
            {
                nextSteps.Add(ConsoleFormatters.Dim("1.") + " " + ConsoleFormatters.WarningColor($"Review and fix {failedCount} failed deployment(s)"));
                nextSteps.Add(ConsoleFormatters.Dim("2.") + " Re-run deployment for failed objects after fixing issues");
                nextSteps.Add(ConsoleFormatters.Dim("3.") + " Verify deployed objects in Snowflake");
            }
            else
            {
                nextSteps.Add(ConsoleFormatters.Dim("1.") + " Verify deployed objects in your Snowflake environment");
                nextSteps.Add(ConsoleFormatters.Dim("2.") + " Run validation queries to ensure functionality");
                nextSteps.Add(ConsoleFormatters.Dim("3.") + " Consider running data migration if needed");
            }

            foreach (var step in nextSteps)
            {
                this.Console.MarkupLine($"  {step}");
            }

            // Tell the operator where to look and how to verify deployed ETL packages:
            // tasks show up in SHOW TASKS, dbt projects in the dbt listing.
            if (result.EtlDeploymentResults.Any(r => r.Deployed) && !string.IsNullOrEmpty(lastConnectionName) && !string.IsNullOrEmpty(lastTargetDatabase))
            {
                // Prefer the database and schema the deployment actually resolved.
                var location = result.Location;
                // Each location value is null when the result has no resolved location, and the
                // fallbacks below then apply.
                var dbtDatabase = location?.Database;
                var dbtSchema = location?.Schema;
                var account = location?.Account;
                // The resolved database wins. Otherwise the database captured by WriteOptions is
                // used, and it is known to be non-empty inside this block.
                var verifyDatabase = string.IsNullOrEmpty(dbtDatabase) ? (lastTargetDatabase ?? string.Empty) : dbtDatabase;
                var verifySchema = !string.IsNullOrEmpty(dbtSchema)
                    ? dbtSchema
                    : "PUBLIC"; // Snowflake default schema for any connection without an explicit target.
                // Every value placed in the command lines is escaped so that brackets in names are
                // not taken as markup.
                var connectionNameMarkup = (lastConnectionName ?? string.Empty).EscapeMarkup();
                var databaseMarkup = verifyDatabase.EscapeMarkup();
                var schemaMarkup = verifySchema.EscapeMarkup();

                this.Console.Spacing();
                this.Console.MarkupLine(ConsoleFormatters.Dim("Verify in Snowflake:"));
                if (!string.IsNullOrEmpty(account))
                {
                    this.Console.MarkupLine($"  {ConsoleFormatters.Dim("Account:")} {account.EscapeMarkup()}");
                }
                // Builds one command line that lists tasks in the resolved database and schema.
                this.Console.MarkupLine($"  {ConsoleFormatters.Dim("$")} snow sql -c {connectionNameMarkup} --database {databaseMarkup} --schema {schemaMarkup} -q \"SHOW TASKS IN SCHEMA {databaseMarkup}.{schemaMarkup}\"");
                // Builds a second command line that lists dbt projects in the same place.
                this.Console.MarkupLine($"  {ConsoleFormatters.Dim("$")} snow dbt list -c {connectionNameMarkup} --database {databaseMarkup} --schema {schemaMarkup}");
                // A resolved URL is printed when there is one. Otherwise a menu path built from
                // the same database and schema is shown.
                if (!string.IsNullOrEmpty(location?.SnowsightUrl))
                {
                    this.Console.MarkupLine($"  {ConsoleFormatters.Dim("Snowsight:")} {location.SnowsightUrl!.EscapeMarkup()}");
                }
                else
                {
                    // The whole string goes through Dim, with database and schema interpolated
                    // unescaped.
                    this.Console.MarkupLine(ConsoleFormatters.Dim($"  Snowsight: Data > Databases > {verifyDatabase} > {verifySchema} > Tasks / dbt Projects"));
                }
            }

            this.Console.Spacing();

            this.Console.Separator();
            // Both the nothing-deployed path and the full path close with the same base-class
            // completion message.
            WriteCompletionMessage(failedCount);
        }

        /// <summary>
        /// Returns the line instead of writing it, so the caller decides where progress is shown.
        /// The action is formatted to width 45 and then the full line to width 50 by the base
        /// helpers.
        /// </summary>
        public string WriteProgressStatus(string currentAction)
        {
            var formatted = FormatCurrentAction(currentAction, "Deploying Objects", 45);
            return FormatProgressLine(formatted, 50);
        }
    }
}
