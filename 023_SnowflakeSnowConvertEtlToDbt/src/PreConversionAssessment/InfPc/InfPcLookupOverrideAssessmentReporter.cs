/*
 * Reports conversion issues for session Lookup SQL overrides in an Informatica repository
 * document. Report first probes once whether the SQL processor parses the source file cleanly. It
 * then enumerates issues from the document, the processor's current language name, the optional
 * migration registry and that probe result, and registers each issue with the EWI service. A
 * registration failure is logged as a warning naming the component, and the loop goes on to the
 * next issue.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.InfPc;

/// <summary>
/// Exported as the IInfPcLookupOverrideAssessmentReporter implementation for MEF composition.
/// </summary>
[Export(typeof(IInfPcLookupOverrideAssessmentReporter))]
public class InfPcLookupOverrideAssessmentReporter : IInfPcLookupOverrideAssessmentReporter
{
    private readonly IEtlEwiService ewiService;
    private readonly IEtlSqlProcessor sqlProcessor;
    private readonly ILogger logger;
    /// <summary>
    /// May be null; it is passed to the enumerator unchanged.
    /// </summary>
    private readonly IInfPcMigrationRegistry? migrationRegistry;

    // AllowDefault on the [Import] lets composition succeed when no
    // IInfPcMigrationRegistry is exported: MEF leaves the slot null
    // instead of rejecting.
    [ImportingConstructor]
    public InfPcLookupOverrideAssessmentReporter(
        IEtlEwiService ewiService,
        IEtlSqlProcessor sqlProcessor,
        ILogger logger,
        [Import(AllowDefault = true)] IInfPcMigrationRegistry? migrationRegistry = null)
    {
        this.ewiService = ewiService;
        this.sqlProcessor = sqlProcessor;
        this.logger = logger;
        this.migrationRegistry = migrationRegistry;
    }

    public void Report(InfPcPowrmart powrmart, string sourceFileName)
    {
        var parses = InfPcLookupOverrideIssueDetector.ParsesCleanlyProbe(sqlProcessor, sourceFileName);
        var issues = InfPcLookupOverrideIssueEnumerator.Enumerate(
            powrmart, sqlProcessor.CurrentLanguageName, migrationRegistry, parses);
        foreach (var issue in issues)
        {
            // One component failing to register must not skip the rest.
            try
            {
                // The issue's name, component full name and arguments are passed through without
                // change.
                ewiService.RegisterConversionLevelIssue(
                    issue.IssueName, issue.ComponentFullName, issue.Args);
            }
            catch (Exception ex)
            {
                logger.LogWarning(
                    ex,
                    "[InfPc Non-AST Lineage] Failed to report session Lookup override issue for {Caller}",
                    issue.ComponentFullName);
            }
        }
    }
}

/// <summary>
/// One session's Lookup-override conversion issue.
/// </summary>
internal readonly record struct InfPcLookupOverrideIssue(
    IssueName IssueName,
    string ComponentFullName,
    object[] Args);
