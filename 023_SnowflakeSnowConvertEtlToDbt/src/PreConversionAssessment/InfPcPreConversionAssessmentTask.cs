using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.InfPc;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

/// <summary>
/// Exported under the shared task interface, so every registered assessment task sees every parsed
/// source and each must filter on its own source type.
/// </summary>
[Export(typeof(IEtlPreConversionAssessmentTask))]
public class InfPcPreConversionAssessmentTask
  : BaseEtlPreConversionAssessmentTask<EtlToDbt.PreConversionAssessment.Context.InfPcPreConversionAssessmentContext>
{
  private readonly ILogger logger;
  private readonly IMigrationDataService migrationDataService;
  /// <summary>
  /// Optional import: null when no symbol table provider is composed, and the context then carries
  /// a null symbol resolver.
  /// </summary>
  private readonly ISymbolTableProvider? symbolTableProvider;
  private readonly IPowrmartLookupServiceFactory lookupServiceFactory;
  /// <summary>
  /// Optional import: may be null, and the context receives it as is.
  /// </summary>
  private readonly IEtlSqlProcessor? sqlProcessor;

  [ImportingConstructor]
  public InfPcPreConversionAssessmentTask(
    TransformationVisitors transformationVisitors,
    ILogger logger,
    IMigrationDataService migrationDataService,
    [Import(AllowDefault = true)] ISymbolTableProvider? symbolTableProvider,
    IPowrmartLookupServiceFactory lookupServiceFactory,
    [Import(AllowDefault = true)] IEtlSqlProcessor? sqlProcessor
  ) : base(transformationVisitors)
  {
    this.logger = logger;
    this.migrationDataService = migrationDataService;
    this.symbolTableProvider = symbolTableProvider;
    this.lookupServiceFactory = lookupServiceFactory;
    this.sqlProcessor = sqlProcessor;
  }

  public override string SourceType => "InfPcSource";
  protected override string PreConversionAssessmentContract => "EtlPreConversionAssessment";

  protected override EtlToDbt.PreConversionAssessment.Context.InfPcPreConversionAssessmentContext
    CreateContext(IAstSource source, ref AstSourceBuilder builder)
  {
    return new EtlToDbt.PreConversionAssessment.Context.InfPcPreConversionAssessmentContext
    {
      ItemInstance = builder,
      ParentFilePath = source.GetItemName(),
      SharedFolders = SharedFoldersOf(source, logger),
      Folders = FoldersOf(source),
      Logger = logger,
      SymbolResolver = (IAnsiSymbolResolver?)symbolTableProvider?
        .GetSymbolTable(migrationDataService.SourceLanguage)
        ?.CreateSymbolResolver(),
      SqlProcessor = sqlProcessor,
      MigrationDataService = migrationDataService,
      LookupServiceFactory = lookupServiceFactory
    };
  }

  /// <summary>
  /// The package's shared-folder supplements - mapplets and sorter configs fetched
  /// from the source's other folders - so the pre-conversion registry's mapplet
  /// rewiring and sorter planning see the same graph the conversion-time builds do.
  /// </summary>
  private static IReadOnlyList<InformaticaSharedFolderContents> SharedFoldersOf(
    IAstSource source, ILogger logger)
  {
    // Any source that is not an InfPcSource, or has no parsed unit, yields no shared folders
    // rather than failing.
    InfPcPowrmart? unit = (source as InfPcSource)?.Unit;
    if (unit is null)
    {
      return Array.Empty<InformaticaSharedFolderContents>();
    }

    // Folders from every repository are flattened into one sequence, so shared-folder contents can
    // come from any repository in the unit.
    return InfPcSharedFolders.From(
      unit.Repositories.SelectMany(repository => repository.Folders),
      logger);
  }

  /// <summary>
  /// The package's folders, in the order the parser folded them in - the order the
  /// `scai etl pkg` folder summary reports.
  /// </summary>
  private static IReadOnlyList<InfPcFolder> FoldersOf(IAstSource source)
  {
    InfPcPowrmart? unit = (source as InfPcSource)?.Unit;
    if (unit is null)
    {
      return Array.Empty<InfPcFolder>();
    }

    // Materialised into a list so the context holds a fixed snapshot and the folder order is not
    // re-enumerated later.
    return unit.Repositories.SelectMany(repository => repository.Folders).ToList();
  }

  /// <summary>
  /// `scai code add` feeds EVERY parsed package file to every assessment task, so an
  /// unarranged multi-folder package whose workflows reference mapplets that live in
  /// another folder comes in as many half-connected fragments. The Informatica
  /// registry is built for arranged input (a single workflow or mapping), so the
  /// collection is gated: by default the file is skipped with a warning; the explicit
  /// comparison switches collect anyway.
  /// </summary>
  protected override bool ShouldAssess(IAstSource source)
  {
    // A source with no InfPcPowrmart unit is let through, since there are no folders to count and
    // nothing to gate on.
    InfPcPowrmart? unit = (source as InfPcSource)?.Unit;
    if (unit is null)
    {
      return true;
    }

    // Used only for the warning text; the gate itself decides on the workflow and mapping count
    // alone.
    int folderCount = unit.Repositories.Sum(r => r.Folders.Count());
    // Counts workflows plus mappings across all folders, so two folders with one mapping each give
    // 2, the same as one folder holding two.
    int primaryCount = unit.Repositories
      .SelectMany(r => r.Folders)
      .Sum(f => f.Workflows.Count() + f.Mappings.Count());

    InfPcArrangementGate.InfPcCollectionDecision decision =
      InfPcArrangementGate.Evaluate(primaryCount);

    if (decision == InfPcArrangementGate.InfPcCollectionDecision.SkipUnarranged)
    {
      // Warns only for SkipUnarranged; any other non-Collect decision skips without a message.
      logger.LogWarning(
        "[CUR-INFPC] {Path} is not arranged ({PrimaryCount} workflows/mappings across " +
        "{FolderCount} folders); the Informatica registry needs arranged input (a " +
        "single workflow or mapping). Skipping registry collection for this file - " +
        "run via `scai code add` or pass `--etl-arrange`.",
        source.GetItemName(),
        primaryCount,
        folderCount);
    }

    // Only an explicit Collect decision assesses the file; every other outcome from the gate
    // returns false.
    return decision == InfPcArrangementGate.InfPcCollectionDecision.Collect;
  }
}
