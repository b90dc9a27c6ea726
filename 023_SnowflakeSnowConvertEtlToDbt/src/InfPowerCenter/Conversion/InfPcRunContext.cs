/*
 * Gathers the services and settings that one Informatica PowerCenter conversion run needs into a
 * single MEF export, so converters can take one object instead of about twenty separate imports.
 * The importing constructor receives every dependency from the container, stores each as a
 * get-only property, and reads three run settings from the migration data service. Once built,
 * nothing on the instance can be reassigned. Only the mapplet scripting converter may be absent,
 * in which case its property stays null.
 */
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Conversion;

[Export]
public class InfPcRunContext
{
    /// <summary>
    /// MEF calls this constructor and supplies each parameter from the container. Parameters marked
    /// with a named Import are matched by that contract name rather than by type alone, so those
    /// exports must be registered under exactly these names, or composition fails.
    /// </summary>
    [ImportingConstructor]
    public InfPcRunContext(
        IMigrationDataService migrationDataService,
        ILogger logger,
        IFileSystemService fileSystemService,
        IEtlEwiService ewiService,
        [Import("INFORMATICA_POWERCENTER_REPORTS_SERVICE")]
        IEtlAssessmentReportsService replatformReports,
        IInfPcInventoryCollectorExecutor collector,
        IEtlOrchestrationConverter<InfPcWorkflow, InfPcOrchestrationConversionContext> orchestrationConverter,
        [Import("InfPcToDbtAndSnowflakeScripting")]
        IInfPcVariableDefinitionExtractionService variableDefinitionService,
        IEtlConversionOutputSerializer etlConversionOutputSerializer,
        [Import("InfPcToDbtAndSnowflakeScripting")]
        IPackageReferenceAnalyzer packageReferenceAnalyzer,
        IInfPcMappletConverter mappletConverter,
        IInfPcReusableTransformationTracker reusableTransformationTracker,
        IInfPcWorkletTracker workletTracker,
        UdfManager udfManager,
        IEtlOrchestrationConverter<InfPcWorklet, InfPcOrchestrationConversionContext> workletOrchestrationConverter,
        IInfPcMappingSessionOverrideService mappingSessionOverrideService,
        IPrettyPrinterService prettyPrinterService,
        IInfPcCodeUnitInventory codeUnitInventory,
        IInfPcExecutableOutputTracker outputTracker,
        IInfPcMigrationRegistry migrationRegistry,
        [Import(AllowDefault = true)] IInfPcMappletScriptingConverter? mappletScriptingConverter = null)
    {
        // Each injected dependency is stored unchanged; the constructor does no null checks, so
        // what the container supplies is what consumers get.
        Logger = logger;
        FileSystemService = fileSystemService;
        EwiService = ewiService;
        ReplatformReports = replatformReports;
        Collector = collector;
        OrchestrationConverter = orchestrationConverter;
        VariableDefinitionService = variableDefinitionService;
        EtlConversionOutputSerializer = etlConversionOutputSerializer;
        PackageReferenceAnalyzer = packageReferenceAnalyzer;
        MappletConverter = mappletConverter;
        ReusableTransformationTracker = reusableTransformationTracker;
        WorkletTracker = workletTracker;
        UdfManager = udfManager;
        WorkletOrchestrationConverter = workletOrchestrationConverter;
        MappingSessionOverrideService = mappingSessionOverrideService;
        PrettyPrinterService = prettyPrinterService;
        CodeUnitInventory = codeUnitInventory;
        OutputTracker = outputTracker;
        MigrationRegistry = migrationRegistry;
        MappletScriptingConverter = mappletScriptingConverter;
        // These three settings are read once, when the context is built. A change made to the
        // migration data service afterwards does not show up in these properties.
        InlineSqlModeEnabled = migrationDataService.InformaticaToSnowflakeScripting;
        EtlReplatformPath = migrationDataService.EtlInputPath;
        ConsolidateDbtProjects = migrationDataService.ConsolidateDbtProjects;
    }

    /// <summary>
    /// The properties that follow expose the injected services, giving every consumer of this
    /// context the same instances the container supplied.
    /// </summary>
    public ILogger Logger { get; }

    public IFileSystemService FileSystemService { get; }

    public IEtlEwiService EwiService { get; }

    public IEtlAssessmentReportsService ReplatformReports { get; }

    public IInfPcInventoryCollectorExecutor Collector { get; }

    public IEtlOrchestrationConverter<InfPcWorkflow, InfPcOrchestrationConversionContext>
        OrchestrationConverter { get; }

    public IInfPcVariableDefinitionExtractionService VariableDefinitionService { get; }

    public IEtlConversionOutputSerializer EtlConversionOutputSerializer { get; }

    public IPackageReferenceAnalyzer PackageReferenceAnalyzer { get; }

    public IInfPcMappletConverter MappletConverter { get; }

    public IInfPcReusableTransformationTracker ReusableTransformationTracker { get; }

    public IInfPcWorkletTracker WorkletTracker { get; }

    public UdfManager UdfManager { get; }

    public IEtlOrchestrationConverter<InfPcWorklet, InfPcOrchestrationConversionContext>
        WorkletOrchestrationConverter { get; }

    public IInfPcMappingSessionOverrideService MappingSessionOverrideService { get; }
    public IPrettyPrinterService PrettyPrinterService { get; }
    public IInfPcCodeUnitInventory CodeUnitInventory { get; }
    public IInfPcExecutableOutputTracker OutputTracker { get; }
    public IInfPcMigrationRegistry MigrationRegistry { get; }
    /// <summary>
    /// Input path of the ETL package, read from the migration data service's EtlInputPath when the
    /// context was built.
    /// </summary>
    public string EtlReplatformPath { get; }
    /// <summary>
    /// Copied from the migration data service when the context was built; true requests
    /// consolidated dbt projects.
    /// </summary>
    public bool ConsolidateDbtProjects { get; }
    /// <summary>
    /// Mirrors the migration data service's InformaticaToSnowflakeScripting flag at construction
    /// time.
    /// </summary>
    public bool InlineSqlModeEnabled { get; }

    /// <summary>
    /// Scripting converter for embedding inline SQL.
    /// Optional: null when MEF cannot resolve an export for it.
    /// </summary>
    public IInfPcMappletScriptingConverter? MappletScriptingConverter { get; }
}
