/*
 * Builds one isolated code processor factory per entry in the table below, in table order. Each
 * factory holds license settings built once from the licensing configuration. It also holds a
 * callback that takes an execution mode and makes a processor: the callback decides whether
 * license checks are skipped and creates either the Rust processor or the legacy isolated
 * processor, depending on the engine chosen for that type. CreateAllFactories is the only public
 * entry point.
 */
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvertDesktop.Common.Utils;
using Miberia.Common.Controller.Utilities;
using Miberia.Product.Licensing.Manager.DTOs;

namespace Snowflake.SnowConvert.Jobs.Controller;

public static class CodeProcessorFactoryBuilder
{
    /// <summary>
    /// Pairs each processor type with the licensing-name property it is licensed under, and this
    /// array order becomes the order of the returned list. Spark and Databricks both read
    /// DatabricksLicensingName, so they share one product name.
    /// </summary>
    private static readonly (IsolatedCodeProcessorType, Func<LicensingConfiguration, string>)[] CodeProcessorConfigs =
    [
        (IsolatedCodeProcessorType.Teradata, c => c.TeradataLicensingName),
        (IsolatedCodeProcessorType.Oracle, c => c.OracleLicensingName),
        (IsolatedCodeProcessorType.SqlServer, c => c.SqlServerLicensingName),
        (IsolatedCodeProcessorType.Redshift, c => c.RedshiftLicensingName),
        (IsolatedCodeProcessorType.BigQuery, c => c.BigQueryLicensingName),
        (IsolatedCodeProcessorType.AzureSynapse, c => c.SynapseLicensingName),
        (IsolatedCodeProcessorType.Sybase, c => c.SybaseLicensingName),
        (IsolatedCodeProcessorType.Greenplum, c => c.GreenplumLicensingName),
        (IsolatedCodeProcessorType.Databricks, c => c.DatabricksLicensingName),
        (IsolatedCodeProcessorType.Spark, c => c.DatabricksLicensingName),
        (IsolatedCodeProcessorType.Postgresql, c => c.PostgresqlLicensingName),
        (IsolatedCodeProcessorType.Netezza, c => c.NetezzaLicensingName),
        (IsolatedCodeProcessorType.Vertica, c => c.VerticaLicensingName),
        (IsolatedCodeProcessorType.Hive, c => c.HiveLicensingName),
        (IsolatedCodeProcessorType.Db2, c => c.Db2LicensingName),
        (IsolatedCodeProcessorType.Druid, c => c.DruidLicensingName),
        (IsolatedCodeProcessorType.Python, c => c.PythonLicensingName)
    ];

    private static IsolatedCodeProcessorFactory CreateIsolatedCodeProcessorFactory(
        IsolatedCodeProcessorType type,
        string environment,
        LicensingConfiguration config,
        string licensingName,
        bool throwCodeProcessorExceptions,
        bool useStandardOutputFromChildrenProcesses,
        bool skipLicenseValidation,
        EngineKind engineKind)
    {
        // Built once per factory and captured by the callback, so every processor that factory
        // makes shares this instance. IsDev is true for any environment string other than exactly
        // "prod", including "stage".
        var licenseSettings = new LicenseSettings
        {
            Product = licensingName,
            APIUrl = config.LicensingApiUrl,
            IsOnlineValidation = config.IsOnlineValidation,
            IsDev = environment != "prod"
        };
        // The factory name is the enum member name, for example "AzureSynapse".
        return new IsolatedCodeProcessorFactory(type.ToString(), licenseSettings, (executionMode) =>
        {
            // License checks are skipped in three cases: the caller asked, the type is Python, or
            // the mode is Assessment and RequestAssessmentLicense is not "true" (case ignored).
            // Example: Oracle in Assessment mode with "TRUE" gives false, so the license is
            // checked; with "false" it gives true.
            bool skipLicense = skipLicenseValidation || type == IsolatedCodeProcessorType.Python ||
                (executionMode == Miberia.Common.Contracts.CodeProcessor.ExecutionMode.Assessment && !config.RequestAssessmentLicense.Equals("true", StringComparison.InvariantCultureIgnoreCase));

            // The Rust processor receives no environment, exception flag, standard-output flag or
            // pipe name; only the legacy processor below gets them.
            if (engineKind == EngineKind.Rust)
            {
                return new Rust.RustCodeProcessor(
                    type,
                    licenseSettings,
                    skipLicense,
                    FileSystemUtils.DeleteSnowConvertDesktopProjectFiles);
            }

            return new IsolatedCodeProcessor(
                type,
                licenseSettings,
                config.Environment,
                skipLicense,
                throwCodeProcessorExceptions,
                FileSystemUtils.DeleteSnowConvertDesktopProjectFiles,
                useStandardOutputFromChildrenProcesses,
                config.PipeName);
        });
    }

    public static List<IsolatedCodeProcessorFactory> CreateAllFactories(
        LicensingConfiguration config,
        string environment,
        bool throwCodeProcessorExceptions = false,
        bool useStandardOutputFromChildrenProcesses = false,
        bool skipLicenseValidation = false,
        EngineSelection? engineSelection = null)
    {
        // Null means every type runs on its default engine. A forced engine in the selection
        // overrides all types, Python and Druid included.
        engineSelection ??= EngineSelection.Default;
        return CodeProcessorConfigs
            .Select(pc => CreateIsolatedCodeProcessorFactory(
                pc.Item1, environment, config, pc.Item2(config),
                throwCodeProcessorExceptions, useStandardOutputFromChildrenProcesses, skipLicenseValidation,
                engineSelection.KindFor(pc.Item1)))
            .ToList();
    }
}
