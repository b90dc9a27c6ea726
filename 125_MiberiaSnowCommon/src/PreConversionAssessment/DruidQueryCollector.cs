/*
 * For Druid sources, scans the top-level statements of one parsed script and, when it finds query
 * content and no named DDL, records the whole file as a single DQL object in the query calculator.
 * All work happens in Visit: the migration data service supplies the source language and input
 * path, the location service counts lines, and the configuration provider maps the item's source
 * to a file extension.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Configuration;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.IO;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    /// <summary>
    /// Pre-conversion delegate that detects Druid query scripts and registers each
    /// as a query item in the query calculator.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class DruidQueryCollector : BaseSearchAstDelegate<IScriptUnit, PreConversionAssessmentContext>
    {
        private readonly ILocationService locationService;
        private readonly IMigrationDataService migrationDataService;
        private readonly IQueryCalculator queryCalculator;
        private readonly IAssessmentConfigurationProvider assessmentConfigurationProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="DruidQueryCollector"/> class.
        /// </summary>
        [ImportingConstructor]
        public DruidQueryCollector(
            ILocationService locationService,
            IMigrationDataService migrationDataService,
            IQueryCalculator queryCalculator,
            IAssessmentConfigurationProvider assessmentConfigurationProvider)
        {
            this.locationService = locationService;
            this.migrationDataService = migrationDataService;
            this.queryCalculator = queryCalculator;
            this.assessmentConfigurationProvider = assessmentConfigurationProvider;
        }

        /// <summary>
        /// Registers the current file as a Druid query when it holds top-level queries.
        /// </summary>
        protected sealed override void Visit(IScriptUnit node, PreConversionAssessmentContext ctx)
        {
            // The language check ignores case; for any other source language the file is left
            // unrecorded.
            if (!string.Equals(migrationDataService.SourceLanguage, "Druid", System.StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // One DQL code unit or one top-level statement is enough to set this flag, but a named
            // DDL met later still aborts the whole file.
            bool isDruidQueryFile = false;

            foreach (var statement in node.GetStatements())
            {
                // Statements that lack the termination wrapper, or are marked as errors, are
                // ignored rather than ending the scan.
                if (statement is not IScriptStatWithTermination statementWithTermination || statement.IsError)
                {
                    continue;
                }

                var scriptElement = statementWithTermination.GetStat();
                // A code unit marked as an error is not skipped outright: it reaches the else
                // branch and still counts if it is also an ISqlTopLevelStatement.
                if (scriptElement is ISqlCodeUnit codeUnit && !scriptElement.IsError)
                {
                    // A named DDL element means the file is not a Druid query file;
                    // only top-level DQL code units count as Druid queries.
                    if (codeUnit is ISqlDdl && codeUnit is ISqlNamedElement)
                    {
                        // This return leaves the method, not just the loop, so a file holding a
                        // SELECT and a named CREATE TABLE registers nothing, whatever their order.
                        return;
                    }
                    if (codeUnit.CodeUnitCategory == "DQL")
                    {
                        isDruidQueryFile = true;
                    }
                }
                else if (scriptElement is ISqlTopLevelStatement)
                {
                    // Top-level statements that are not code units count as queries without any
                    // category check.
                    isDruidQueryFile = true;
                }
            }

            if (!isDruidQueryFile)
            {
                return;
            }

            // The relative path serves as both object id and file path, so there is one id per
            // file, not one per query.
            var sqlObjectId = AssessmentExtensions.GetRelativePath(migrationDataService.InputPath, ctx.CurrentFileName);
            var linesOfCode = locationService.GetLinesOfCodeNumber(node, ctx.CurrentFileLocator, true);
            var fileExtension = assessmentConfigurationProvider.GetFileExtension(ctx.CurrentItem.Source);
            // Database and schema are fixed at "N/A" and the line number at "1" because the item
            // covers the whole file rather than one named object.
            var sqlObjectItem = new SqlObjectItem
            {
                FileExtension = fileExtension,
                SourceDatabase = "N/A",
                SourceSchema = "N/A",
                SourceName = Path.GetFileNameWithoutExtension(ctx.CurrentFileName),
                SQLObjectId = sqlObjectId,
                FilePath = sqlObjectId,
                FullPath = ctx.CurrentFileName,
                SQLObjectType = "DQL",
                Presence = "BOTH",
                LineNumber = "1",
                LinesOfCode = linesOfCode.ToString(),
                DeploymentOrder = "0",
                TargetFormat = Snowflake.SnowConvert.CodeUnitRegistry.TargetFormat.Sql,
            };
            // With no calculator injected, the detection result is silently discarded.
            queryCalculator?.AddQueryItem(sqlObjectItem);
        }
    }
}
