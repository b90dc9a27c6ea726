using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Models;

namespace Snowflake.SnowConvert.Testing.Seed.Etl.Platforms.Ssis;

/// <summary>
/// The SSIS platform adapter: locates the converted packages in SSISDB or msdb through an
/// <see cref="ISourceQueryRunner"/> and decides the seeded source shape. It is an instance over the
/// runner handed in through <see cref="ForRun"/>; the adapter built without a locator can not build sources.
///
/// Source shape, driven by the lookup outcome. An existing <c>method: out_of_band</c> source is kept
/// (with a warning) when the lookup can not tell where the package is deployed.
/// </summary>
internal sealed class SsisSeedPlatform : IEtlSeedPlatform
{
    /// <summary>
    /// Compared ordinally after trimming, so "Out_Of_Band" or any other casing does not count as
    /// the out-of-band method.
    /// </summary>
    private const string OutOfBandMethod = "out_of_band";

    /// <summary>
    /// Inputs a user may have hand-edited on an out_of_band source; PreserveUserEdits carries each
    /// one from the existing file into the fresh one.
    /// </summary>
    private static readonly string[] OutOfBandInputKeys = ["package_file", "testbed_manifest", "files"];

    /// <summary>The generated-testbed manifest, as the testbed CLI writes it into each package.</summary>
    private const string TestbedManifestPath = ".scai/testbed/manifest.json";

    private static readonly IReadOnlyList<string> AgentJobHeaderNotes =
    [
        "#   execution.source.method: agent_job",
        "#     folder/project/job_name resolved from SSISDB.catalog at execute time;",
        "#     SQL Agent job auto-created if missing.",
        "#     Override by setting any of these explicitly under execution.source.",
    ];

    private static readonly IReadOnlyList<string> OutOfBandHeaderNotes =
    [
        "#   execution.source.method: out_of_band",
        "#     the package is deployed to neither SSISDB nor msdb, so package_file runs through the",
        "#     SSIS agent proxy (ssis_proxy: in test_config.yaml) with the testbed's generated files",
        "#     from testbed_manifest. Run 'scai testbed generate' before etl-validate.",
    ];

    internal const string PlatformName = "ssis";

    private const string SsisProxySection = "ssis_proxy";

    /// <summary>
    /// Raised only when the lookup outcome is Unknown, the existing file already runs out_of_band
    /// and a source path exists.
    /// </summary>
    private const string KeptOutOfBandWarning =
        $"{SsisProxySection} is configured and the existing etl-test file runs the package out_of_band, but the " +
        "package lookup could not establish where it is deployed (no source connection, a query failed, or the login " +
        "cannot see the whole SSIS catalog); keeping the out_of_band source. Re-seed with a source connection to " +
        "switch to the native source if the package has since been deployed.";

    /// <summary>
    /// Raised when the lookup outcome is Unknown and the out_of_band source cannot be kept, so the
    /// native source wins.
    /// </summary>
    private const string UnknownLookupWarning =
        $"{SsisProxySection} is configured but the package lookup could not establish that the package is deployed " +
        "nowhere (no source connection, a query failed, or the login cannot see the whole SSIS catalog); seeding the " +
        "native SSIS source, not out_of_band. Seed with a source connection whose login is sysadmin or in SSISDB's " +
        "ssis_admin role to let a package deployed nowhere use the proxy.";

    /// <summary>
    /// The out_of_band shape needs a package_file, so a NotDeployed package with no source path
    /// falls back to the native source.
    /// </summary>
    private const string PathlessNotDeployedWarning =
        $"{SsisProxySection} is configured and the package is deployed nowhere, but the CUR records no source path to " +
        "send as package_file; seeding the native SSIS source, which has no job to run. Set package_file by hand.";

    private readonly IScaiLogger logger;
    private readonly IFileSystem fileSystem;
    private readonly SsisGeneratedPackagePart generatedPackagePart;

    /// <summary>The package locator <see cref="ForRun"/> shares across units; null on the registry's adapter.</summary>
    private readonly SsisPackageLocator locator;

    /// <summary>Cached answer to "does the test config configure the SSIS agent proxy?", read once per run.</summary>
    private bool? proxyConfigured;

    public string Platform => PlatformName;

    /// <summary>
    /// The instance seeding goes through: same logger and file system, plus a
    /// locator bound to this run's source connection. Reads <c>E2E_SSIS_FOLDER</c> once.
    /// </summary>
    public IEtlSeedPlatform ForRun(ISourceQueryRunner sourceQueryRunner)
    {
        // Blank or whitespace values count as unset; otherwise the value is trimmed before it
        // reaches the locator.
        string pinnedFolder = Environment.GetEnvironmentVariable("E2E_SSIS_FOLDER");

        return new SsisSeedPlatform(
            logger, fileSystem,
            new SsisPackageLocator(logger, sourceQueryRunner, string.IsNullOrWhiteSpace(pinnedFolder) ? null : pinnedFolder.Trim()));
    }

    public SsisSeedPlatform(IScaiLogger logger, IFileSystem fileSystem)
        : this(logger, fileSystem, null)
    {
    }

    /// <summary>
    /// Only ForRun passes a non-null locator, which is why BuildSourceAsync throws on the adapter
    /// built by the public constructor.
    /// </summary>
    private SsisSeedPlatform(IScaiLogger logger, IFileSystem fileSystem, SsisPackageLocator locator)
    {
        this.logger = logger;
        this.fileSystem = fileSystem;
        this.locator = locator;
        generatedPackagePart = new SsisGeneratedPackagePart(logger, fileSystem);
    }

    // ---- IEtlSeedPlatform --------------------------------------------------

    public IReadOnlyList<string> SourceHeaderNotes(IEtlSource source) =>
        source is SsisSourceV2 ssis && ssis.Method == OutOfBandMethod ? OutOfBandHeaderNotes : AgentJobHeaderNotes;

    public List<Parts> MapParts(CodeUnit unit, List<Parts> parts, string projectRoot) =>
        generatedPackagePart.Map(unit, parts, projectRoot);

    /// <summary>
    /// Marks the tool's own scaffolding parts. <see cref="SsisGeneratedPackagePart"/> re-attaches every
    /// configured DTSX with a <c>TransactSSIS + FullPackage</c> target and no object type; customer
    /// parts always carry one, so this never claims user code. The VersionFiles branch is defensive.
    /// </summary>
    public bool IsScaffoldingPart(Parts part)
    {
        var format = part.Target?.Format;
        // A DTSX part counts as scaffolding only when it has no object type, so parts that carry
        // an object type are never claimed.
        var isDtsxPart = format == TargetFormat.TransactSSIS || format == TargetFormat.VersionFiles;
        return isDtsxPart && part.Target?.ObjectType == null;
    }

    public async Task<IEtlSource> BuildSourceAsync(EtlSeedUnitContext context, CancellationToken cancellationToken)
    {
        // Fails fast rather than returning a source built without a lookup.
        SsisPackageLookup lookup = await (locator ?? throw new InvalidOperationException(
            $"{nameof(SsisSeedPlatform)}.{nameof(BuildSourceAsync)} was called on the registered adapter; seed through the instance " +
            $"{nameof(ForRun)} returns.")).LookupAsync(context.BaseName, cancellationToken);
        // The method on the existing file is read only to decide whether an Unknown lookup may
        // keep out_of_band; a missing file or missing key reads as false.
        bool existingSourceIsOutOfBand = string.Equals((context.ExistingSource?.GetValueOrDefault("method") as string)?.Trim(), OutOfBandMethod, StringComparison.Ordinal);

        // The proxy check is cached per instance, so its config warning is logged at most once per
        // run.
        var (source, warning) = SelectSource(lookup, ProxyConfigured(context.TestConfig), context.SourceFilePath,
            existingSourceIsOutOfBand, context.BaseName);

        if (warning != null)
        {
            Dictionary<string, object> fields = context.LogContext();
            fields["package"] = context.BaseName;
            logger.Warning(warning, fields);
        }

        return source;
    }

    public void PreserveUserEdits(Dictionary<object, object> existing, Dictionary<object, object> fresh)
    {
        Dictionary<object, object> existingSource = SsisSourceOf(existing);
        // expected_failure is carried over only when both the existing and the fresh documents
        // hold an ssis_package source.
        if (existingSource != null && SsisSourceOf(fresh) is { } freshSource)
        {
            if (existingSource.GetValueOrDefault("expected_failure") is { } expectedFailure)
            {
                freshSource["expected_failure"] = expectedFailure;  // user-authored contract
            }
        }

        Dictionary<object, object> at = OutOfBandSourceOf(fresh);
        // The existing document is only inspected when the fresh source is out_of_band.
        Dictionary<object, object> existingAt = at == null ? null : OutOfBandSourceOf(existing);
        if (at == null || existingAt == null)
        {
            return;
        }

        // Each key copies a user value across when one exists; otherwise the freshly seeded value
        // is dropped, except for package_file, which stays as seeded.
        foreach (string key in OutOfBandInputKeys)
        {
            if (existingAt.GetValueOrDefault(key) is { } value)
            {
                at[key] = value;
                continue;
            }

            if (key != "package_file")
            {
                at.Remove(key);
            }
        }
    }

    // ---- Source shape ------------------------------------------------------

    private static (SsisSourceV2 Source, string Warning) SelectSource(
        SsisPackageLookup lookup,
        bool ssisProxyConfigured,
        string sourceFilePath,
        bool existingSourceIsOutOfBand,
        string baseName)
    {
        SsisSourceV2 native = BuildNativeSource(baseName, sourceFilePath, lookup.Location);
        // Without a configured proxy the lookup outcome never matters, and no warning is raised.
        if (!ssisProxyConfigured)
        {
            return (native, null);
        }

        // An all-whitespace path counts as no path, because package_file could not point at
        // anything.
        bool hasSourcePath = !string.IsNullOrWhiteSpace(sourceFilePath);
        switch (lookup.Outcome)
        {
            case SsisLookupOutcome.NotDeployed:
                return hasSourcePath
                    ? (BuildOutOfBandSource(sourceFilePath), null)
                    : (native, PathlessNotDeployedWarning);

            case SsisLookupOutcome.Unknown:
                return existingSourceIsOutOfBand && hasSourcePath
                    ? (BuildOutOfBandSource(sourceFilePath), KeptOutOfBandWarning)
                    : (native, UnknownLookupWarning);

            // A located package always takes the native source, even when the proxy is configured.
            default:
                return (native, null);
        }
    }

    /// <summary>
    /// Location fields stay null when the package was not located, leaving folder and project to be
    /// resolved at execute time.
    /// </summary>
    private static SsisSourceV2 BuildNativeSource(string baseName, string sourceFilePath, SsisPackageLocation location) =>
        new()
        {
            Folder = location?.Folder,
            Project = location?.Project,
            // Without a located package name, derive it from the CUR part's file name, or the unit name.
            Package = location?.PackageName
                      ?? (string.IsNullOrEmpty(sourceFilePath) ? baseName + ".dtsx" : Path.GetFileName(sourceFilePath)),
            PackageStore = location?.PackageStore,
            Synchronized = false,
            TimeoutSeconds = 3600,
            PollIntervalSeconds = 10
        };

    /// <summary>
    /// Backslashes become forward slashes, so for example "Pkgs\A.dtsx" becomes "Pkgs/A.dtsx"
    /// inside the agent container.
    /// </summary>
    private static SsisSourceV2 BuildOutOfBandSource(string sourceFilePath) =>
        new()
        {
            Method = OutOfBandMethod,
            Package = Path.GetFileName(sourceFilePath),
            PackageFile = sourceFilePath.Replace('\\', '/'),
            TestbedManifest = TestbedManifestPath,
            Synchronized = false,
            TimeoutSeconds = 3600,
            PollIntervalSeconds = 10
        };

    /// <summary>The execution.source mapping, or null when the on-disk file isn't an SSIS package source.</summary>
    private static Dictionary<object, object> SsisSourceOf(Dictionary<object, object> doc) =>
        EtlYaml.GetNestedDict(doc, "execution") is { } exec
        && EtlYaml.GetNestedDict(exec, "source") is { } source
        && source.GetValueOrDefault("type") is string { } type
        && string.Equals(type.Trim(), "ssis_package", StringComparison.Ordinal)
            ? source
            : null;

    /// <summary>The execution.source mapping, or null when it doesn't run the package out_of_band.</summary>
    private static Dictionary<object, object> OutOfBandSourceOf(Dictionary<object, object> doc) =>
        doc.GetValueOrDefault("execution") is Dictionary<object, object> exec
        && exec.GetValueOrDefault("source") is Dictionary<object, object> source
        && source.GetValueOrDefault("method") is string method
        && string.Equals(method.Trim(), OutOfBandMethod, StringComparison.Ordinal)
            ? source
            : null;

    // ---- Test config -------------------------------------------------------

    /// <summary>
    /// Whether the test config configures the SSIS agent proxy that runs <c>method: out_of_band</c>
    /// packages. A top-level <c>ssis_proxy:</c> section is the toggle, used by <see cref="SelectSource"/>.
    /// Computed once per instance, so the warning fires once instead of once per unit.
    /// </summary>
    private bool ProxyConfigured(EtlSeedTestConfig testConfig) => proxyConfigured ??= ReadProxyConfigured(testConfig);

    /// <summary>A <c>ssis_proxy:</c> section that doesn't map makes out_of_band seeding a silent no-op, so it warns.</summary>
    private bool ReadProxyConfigured(EtlSeedTestConfig testConfig)
    {
        if (!testConfig.HasSection(SsisProxySection))
        {
            return false;
        }

        // Only a mapping with a non-blank url turns the proxy on; a scalar or url-less section is
        // ignored with a warning.
        if (testConfig.Section(SsisProxySection) is Dictionary<object, object> proxy && !string.IsNullOrWhiteSpace(proxy.GetValueOrDefault("url")?.ToString()))
        {
            return true;
        }

        logger.Warning(
            $"{SsisProxySection} in {testConfig.Path} has no url: mapping entry — ignoring it and " +
            $"seeding the native SSIS source. Add 'url: http://host:port' under {SsisProxySection}: to opt in.");
        return false;
    }
}
