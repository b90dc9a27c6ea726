/*
 * Shared base for report writers. It keeps the configuration, session setup, writer model and
 * logger, and takes optional MEF imports for a custom reports path and for mode flags.
 * ShouldReportBeGenerated combines a subclass switch with those flags, and FormattedReportName
 * puts the session timestamp into ReportName's {0}.
 */
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Microsoft.Extensions.Logging;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment;

public abstract class SnowReportWriter : IReport
{
    private readonly IAssessmentWriterModel writerModel;
    private bool parseAndAssess;
    private readonly AssessmentSetup setup;
    private readonly ILogger logger;
    private readonly IAssessmentConfiguration configuration;

    public abstract string ReportName { get; }
    protected abstract string ReportFriendlyName { get; }
    protected virtual bool ShouldBeGenerated { get; init; } = true;

    protected SnowReportWriter(
        IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        ILogger logger)
    {
        // A null provider and a provider without a configuration both fail here, since later
        // members read the configuration directly.
        if (configurationProvider?.Configuration == null)
        {
            throw new ArgumentNullException(nameof(configurationProvider));
        }
        configuration = configurationProvider.Configuration;
        this.setup = setup;
        this.writerModel = writerModel;
        this.logger = logger;
    }

    /// <summary>
    /// Log messages get a "[SC] " prefix only in the lightweight version.
    /// </summary>
    protected string LogId => IsLightWeightVersion ? "[SC] " : string.Empty;

    [Import("ReportsPath", AllowDefault = true)]
    protected string ReportsCustomPath { get; set; }

    [Import("IsLightWeightVersion", AllowDefault = true)]
    protected bool IsLightWeightVersion { get; set; }

    [Import("ParseAndAssess", AllowDefault = true)]
    protected bool ParseAndAssessMode
    {
        get { return parseAndAssess; }
        set { parseAndAssess = value; }
    }

    [Import("ReSync", AllowDefault = true)]
    protected bool ReSyncMode { get; set; }

    public string FormattedReportName => string.Format(ReportName, setup.SessionTimestamp);

    protected IReportFieldDefinition ReportFieldDefinition => configuration.ReportFieldDefinition;

    protected IAssessmentWriterModel WriterModel => writerModel;

    protected ILogger Logger => logger;

    /// <summary>
    /// Reports that check this are skipped in parse-and-assess and resync modes, whatever
    /// ShouldBeGenerated says.
    /// </summary>
    protected bool ShouldReportBeGenerated => ShouldBeGenerated && !ParseAndAssessMode && !ReSyncMode;

    protected IAssessmentConfiguration Configuration => configuration;
}
