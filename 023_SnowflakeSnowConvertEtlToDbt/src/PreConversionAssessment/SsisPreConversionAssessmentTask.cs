using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

/// <summary>
/// Standalone SSIS pre-conversion assessment task.
/// </summary>
[Export(typeof(IEtlPreConversionAssessmentTask))]
public class SsisPreConversionAssessmentTask
  : BaseEtlPreConversionAssessmentTask<SsisPreConversionAssessmentContext>
{
  private readonly IMigrationDataService migrationDataService;
  private readonly ISymbolTableProvider? symbolTableProvider;
  /// <summary>
  /// Lazy so Project.params and the .conmgr files are read at most once per task instance, and only
  /// when the first context is built.
  /// </summary>
  private readonly System.Lazy<(ISsisConnectionManagerService ConnectionManagers,
    ISsisProjectParameterService ProjectParameters)?> projectServices;
  private readonly IFileSystemService? fileSystemService;
  private readonly IEtlSqlProcessor? sqlProcessor;

  // Memoises the Dbt-Name catalogue, keyed by the Mining root: a package stages to
  // `land_{Catalog}.{StageName}`, where the catalogue comes from that project's own
  // `Project.params` and the Dbt Name is read once per mining project - so one catalogue
  // lookup per package-per-run is too many. The key keeps it from serving a stale
  // catalogue should a process ever cover more than one mining root.
  private PackageStageNamesCache? packageStageNames;

  /// <summary>
  /// The last three imports are optional, and without a file service or a logger the project
  /// services and stage names resolve to null.
  /// </summary>
  [ImportingConstructor]
  public SsisPreConversionAssessmentTask(
    TransformationVisitors transformationVisitors,
    IMigrationDataService migrationDataService,
    [Import(AllowDefault = true)] ISymbolTableProvider? symbolTableProvider,
    [Import(AllowDefault = true)] IEtlSqlProcessor? sqlProcessor = null,
    [Import(AllowDefault = true)] IFileSystemService? fileSystemService = null,
    [Import(AllowDefault = true)] Microsoft.Extensions.Logging.ILogger? logger = null
  ) : base(transformationVisitors)
  {
    this.migrationDataService = migrationDataService;
    this.symbolTableProvider = symbolTableProvider;
    // SSIS resolves ${P::param} against the mining root's Project.params. Load it (and
    // the .conmgr connection managers, same directory) lazily so the assessment stays
    // usable for sources without a mining root.
    this.projectServices = new System.Lazy<(ISsisConnectionManagerService, ISsisProjectParameterService)?>(
      () => LoadProjectServices(fileSystemService, logger));
    this.fileSystemService = fileSystemService;
    this.sqlProcessor = sqlProcessor;
  }

  public override string SourceType => "DtsxSource";
  protected override string PreConversionAssessmentContract => "EtlPreConversionAssessment";

  protected override SsisPreConversionAssessmentContext
    CreateContext(IAstSource source, ref AstSourceBuilder builder)
  {
    // Read once and reused, so the catalogue lookup, the stage-name lookup and the package key all
    // use the same path string.
    string parentFilePath = source.GetItemName();
    // Package is null for any source that is not a DtsxSource, and the helpers below then return
    // empty results.
    DtsxExecutable? package = (source as DtsxSource)?.Unit;

    IReadOnlyDictionary<string, string> connectionCatalogs =
      ConnectionCatalogsOf(package, parentFilePath, projectServices.Value?.ConnectionManagers);

    return new SsisPreConversionAssessmentContext
    {
      ItemInstance = builder,
      ParentFilePath = parentFilePath,
      Package = package,
      PackageKey = PackageKeyOf(parentFilePath),
      LandPackageName = PackageStageNames()?.NameOf(parentFilePath),
      FlatFileConnections = new SsisFlatFileConnectionResolver(
        package, parentFilePath, projectServices.Value?.ConnectionManagers),
      ConnectionCatalogs = connectionCatalogs,
      InferredConnectionCatalogs = InferConnectionCatalogs(package, connectionCatalogs),
      ProjectParameters = projectServices.Value?.ProjectParameters,
      MigrationDataService = migrationDataService,
      SymbolResolver = (IAnsiSymbolResolver?)CreateResolver(),
      SqlProcessor = sqlProcessor
    };
  }

  /// <summary>
  /// An SSIS connection manager can carry no `Database=` property at all - the fixed
  /// business DW catalogue exists only in the lineage-extract script that references
  /// it. Infer per-connection-manager catalogues from those scripts, deferring to every
  /// explicit resolution (deployment override, connection-string catalogue, project
  /// parameter default).
  /// </summary>
  private IReadOnlyDictionary<string, string> InferConnectionCatalogs(
    DtsxExecutable? package,
    IReadOnlyDictionary<string, string> connectionCatalogs)
  {
    // Without a symbol table no inference is attempted, and the empty map leaves every catalogue
    // to the explicit lookup alone.
    if (CreateResolver() is not IAnsiSymbolResolver symbolResolver)
    {
      return new Dictionary<string, string>();
    }

    // The explicit connectionCatalogs are passed in so the inferrer can defer to entries already
    // resolved there.
    return new SsisConnectionCatalogInferrer(symbolResolver).Infer(package, connectionCatalogs);
  }

  /// <summary>
  /// The package's SQL resolves its <c>{Schema}.{Table}</c> references through the ETL
  /// symbol table - the same symbol source the instruction-driven conversions use
  /// (<c>db_mapping_to_schema</c> metadata).
  /// </summary>
  private ISymbolResolver? CreateResolver()
  {
    // A new resolver is created on each call; CreateContext calls this twice per package, once
    // here and once for the context field.
    ISqlSymbolTable? symbolTable = symbolTableProvider?.GetSymbolTable(migrationDataService.SourceLanguage);
    return symbolTable?.CreateSymbolResolver();
  }

  /// <summary>
  /// The package's own <c>&lt;Type&gt;.ConnectionManager</c> blocks (cached per
  /// package) overlaid with the package's <c>.conmgr</c> file-connection blocks - the
  /// same lookup the code conversion builds, so assessment classification counts the
  /// same reads as embedded.
  /// </summary>
  private static IReadOnlyDictionary<string, string> ConnectionCatalogsOf(
    DtsxExecutable? package,
    string packagePath,
    ISsisConnectionManagerService? connectionManagers)
  {
    // With no parsed package there are no ConnectionManager blocks to read, so the lookup is an
    // empty map.
    if (package is null)
    {
      return new Dictionary<string, string>();
    }

    return SsisEmbeddedSqlEnumerator.BuildConnectionManagerLookup(
      package, connectionManagers, packagePath);
  }

  /// <summary>
  /// Loads the mining root's <c>Project.params</c> and <c>.conmgr</c> deployment
  /// shadows (they deploy as siblings of the .dtproj). Returns null when the source has
  /// no mining root or a service dependency is unavailable - resolution then falls back
  /// to configuration rows and connection strings.
  /// </summary>
  private (ISsisConnectionManagerService ConnectionManagers, ISsisProjectParameterService ProjectParameters)?
    LoadProjectServices(IFileSystemService? fileSystemService, Microsoft.Extensions.Logging.ILogger? logger)
  {
    string miningRoot = EtlTestbedPaths.ResolveMiningRoot(migrationDataService);
    // Returns null when the file service or logger is missing, or when there is no mining root,
    // and the Lazy caches that null for the task's lifetime.
    if (fileSystemService is null || logger is null || string.IsNullOrEmpty(miningRoot))
    {
      return null;
    }

    SsisProjectParameterService projectParameters = new(fileSystemService, logger);
    // The connection managers get the parameter service so that connection values can resolve
    // against the project parameters.
    SsisConnectionManagerService connectionManagers = new(fileSystemService, logger, projectParameters);
    // Loaded eagerly here, inside the Lazy, so this directory scan runs at most once per task.
    connectionManagers.LoadConnectionManagers(miningRoot);
    return (connectionManagers, projectParameters);
  }

  /// <summary>
  /// Builds the assessment units' package-stage-name catalogue (the Dbt Name from each
  /// mining project's own <c>Project.params</c>, keyed to the Package Path it belongs
  /// to) - one catalogue per assessment, memoised for every package the task converts.
  /// Null when there is no file service.
  /// </summary>
  private SsisPackageStageNames? PackageStageNames()
  {
    if (fileSystemService is null)
    {
      return null;
    }

    string miningRoot = EtlTestbedPaths.ResolveMiningRoot(migrationDataService);
    // The cache is rebuilt whenever the mining root changes. The compare ignores case, so roots
    // that differ only in case share one catalogue.
    if (packageStageNames is null ||
      !string.Equals(packageStageNames.Root, miningRoot, StringComparison.OrdinalIgnoreCase))
    {
      // Also reached with an empty mining root, in which case the catalogue is built for that
      // empty root.
      packageStageNames = new PackageStageNamesCache(
        miningRoot,
        new SsisPackageStageNames(fileSystemService, miningRoot));
    }

    return packageStageNames.Names;
  }

  /// <summary>
  /// The package's identity in the collected inventory, sources, and class map. A
  /// mining assessment reports it in mapping-key form (<c>sql/{Domain}/{SubDomain}/
  /// {Project}/{Name}.dtsx</c>) - the form the legacy conversion keys packages by - so
  /// the inventory's package list uses the same names the SSIS design rules do.
  /// </summary>
  private string PackageKeyOf(string parentFilePath)
  {
    string name;
    // Without a mining root the key is just the file name, so packages with the same name in
    // different folders get the same key.
    if (string.IsNullOrEmpty(EtlTestbedPaths.ResolveMiningRoot(migrationDataService)))
    {
      name = Path.GetFileName(parentFilePath);
    }
    else
    {
      name = EtlTestbedPaths.GetMappingKey(migrationDataService, parentFilePath);
    }

    // Backslashes are normalised so that keys built on Windows and elsewhere match the
    // forward-slash mapping-key form.
    return name.Replace('\\', '/');
  }

  /// <summary>
  /// The stage names resolved for one assessment root - the catalogue only serves the
  /// root it was built for.
  /// </summary>
  private sealed record PackageStageNamesCache(
    string? Root,
    SsisPackageStageNames Names);
}
