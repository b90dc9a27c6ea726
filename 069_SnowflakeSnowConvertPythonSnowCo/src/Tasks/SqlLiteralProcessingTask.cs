/*
 * Processes each repository item in one of two ways, chosen by its file name: SQL files have their
 * semantic information loaded through snowConvert, and every other file gets a replacer context
 * and is run through the "LiteralSql" replacer. Before any item is processed, the repository is
 * exported into the composition container and the shared symbol table is initialized. After all
 * items are done, the symbol table is stored.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Threading.Tasks;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.SymbolTable.Interfaces;
using static Miberia.Common.Tasks.EFCustomTask;
using Miberia.Snow.SnowConvert.API;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks.DbxExportedCode;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.Common;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

/// <summary>
/// SqlLiteralProcessingTask class represents a concrete <see cref="Task"/> that will search for SQL in Spark code.
/// </summary>
public class SqlLiteralProcessingTask : ItemsTaskBase
{
  /// <summary>
  /// Lazy, so the visitors are only built when the first context reads Value.
  /// </summary>
  [TaskParam(Required = true)]
  protected Lazy<TransformationVisitors> transformationVisitors;

  /// <summary>
  /// This table and sclSymbolTable feed TaskUtils.CreateResolvers for every non-SQL item.
  /// </summary>
  [TaskParam(Required = true)]
  private readonly PySymbolTable pySymbolTable;

  [TaskParam(Required = true)]
  private readonly SclSymbolTable sclSymbolTable;

  /// <summary>
  /// Base path used to derive the Python package name of each item.
  /// </summary>
  [TaskParam(Required = true)]
  protected readonly string inputPath;

  /// <summary>
  /// Maps an item name to the file id that becomes the context's CurrentFileName.
  /// </summary>
  [TaskParam(Required = true)]
  protected DbxExportedAliasNamingUtils dbxExportedAliasNaming;

  /// <summary>
  /// Copied into each replacer context.
  /// </summary>
  [TaskParam(Required = true)]
  protected Snowflake.SnowConvert.SparkCommon.Contracts.Issue.IEwiCatalog ewiCatalog;

  /// <summary>
  /// Instance that provides out advanced and customized methods
  /// </summary>
  [TaskParam(Required = true)]
  protected SnowConvertLight snowConvert;

  /// <summary>
  /// Path for output of the task.
  /// </summary>
  [TaskParam(Required = true)]
  protected string outputPath;

  /// <summary>
  /// When set, controls the ExecutionMode used by the code processor (light vs full).
  /// Defaults to ExecutionMode.Full when not specified.
  /// </summary>
  [TaskParam(Required = true)]
  private ExecutionMode? ExecutionModeValue;

  /// <inheritdoc />
  public SqlLiteralProcessingTask(bool parallelize) : base("SQL literal processing task", parallelize)
  {
  }

  ///<inheritDoc />
  protected override Task<bool> BeforeProcessingAsync()
  {
    // The repository is exported first so that it can be resolved from the container during item
    // processing.
    Container.ComposeExportedValue(Repository.Value);
    // Runs once before any item is processed and is paired with Store in AfterProcessingAsync.
    snowConvert.SymbolTable.Init();
    return base.BeforeProcessingAsync();
  }

  /// <summary>
  /// Persists the symbol table once, after every item has been processed.
  /// </summary>
  protected override Task<bool> AfterProcessingAsync()
  {
    snowConvert.SymbolTable.Store();
    return base.AfterProcessingAsync();
  }

  /// <inheritdoc />
  public override RepositoryItemBuilder UpdateItem(IAstSource item, ref AstSourceBuilder builder)
  {
    // Null when the item is not an AstSource, because the cast uses "as".
    var source = item as AstSource;
    // The file name alone decides which of the two branches below runs.
    var isSQLFile = SqlUtils.IsSqlFile(item.Name);
    // Computed before the branch, although only the non-SQL path passes it on.
    var fileId = dbxExportedAliasNaming.GetSource(item.Name);
    if (isSQLFile)
    {
      snowConvert.LoadSemanticInformation(source, ref builder);
    }
    else
    {
      // Both item and builder are passed by ref, so the context can see or replace the current
      // instances.
      var ctx = CreateSmaReplacerContext(source, fileId, ref item, ref builder);
      // The returned bool is discarded here.
      ExecuteSqlLiteralsReplacers(ref item, ctx);
    }

    // Returns the builder as it stands after the ref calls, which may have replaced it.
    return builder;
  }

  /// <summary>
  /// Returns true whenever item is still non-null after the replacer has run.
  /// </summary>
  private bool ExecuteSqlLiteralsReplacers(ref IAstSource item, IPySclReplacerContext ctx)
  {
    // Key under which the SQL-literal replacer is looked up in the transformation visitors.
    var visitout = "LiteralSql";
    // The context's ItemInstance holds the builder, so this cast recovers the AstSourceBuilder.
    var targetSource = ctx.ItemInstance as AstSourceBuilder;
    ctx.TransformationVisitors.GetReplacer<IPySclReplacerContext>(visitout).Execute(targetSource, ctx);
    return item is not null;
  }

  /// <summary>
  /// Creates a replacer context for SMA processing.
  /// </summary>
  /// <param name="source">The source AST.</param>
  /// <param name="fileId">The file identifier.</param>
  /// <param name="item">Reference to the current item.</param>
  /// <param name="builder">Reference to the builder.</param>
  /// <param name="addResolvers">Whether to add symbol resolvers (default: true).</param>
  /// <returns>The created IPySclReplacerContext.</returns>
  private IPySclReplacerContext CreateSmaReplacerContext(
    AstSource source,
    string fileId,
    ref IAstSource item,
    ref AstSourceBuilder builder,
    bool addResolvers = true)
  {
    // Must be exported under "SqlFlavor", because GetExportedValue throws when the export is
    // missing.
    var sqlFlavor = Container.GetExportedValue<SqlFlavor>("SqlFlavor");
    // Optional: resolves to null when no version has been exported.
    var assemblyCodeProcessorVersion = Container.GetExportedValueOrDefault<Version>("AssemblyCodeProcessorVersion");
    // Package name is computed relative to inputPath.
    var packageName = NamesHelper.GetPackageName(item.Name, inputPath);
    // Both resolvers stay null when addResolvers is false, but the only caller relies on the
    // default of true.
    IPySymbolResolver pyResolver = null;
    ISclSymbolResolver sclResolver = null;

    if (addResolvers)
    {
      (pyResolver, sclResolver) = TaskUtils.CreateResolvers(source, pySymbolTable, sclSymbolTable);
    }

    // IsNotebook is true for JsonSource inputs. The notebook cell location is read from the
    // builder decoration stored under the given key, and ExecutionMode falls back to Full when no
    // value was supplied.
    return new SmaReplacerContext(sqlFlavor, null, assemblyCodeProcessorVersion)
    {
      TransformationVisitors = transformationVisitors.Value,
      Logger = Logger,
      CurrentFileName = fileId,
      PySymbolResolver = pyResolver,
      SclSymbolResolver = sclResolver,
      ScalaCurrentPackageName = string.Empty,
      ProjectId = projectId,
      ExtensionImportsWereAdded = false,
      IsNotebook = source is JsonSource,
      ReaderReplacerFlags = new ReaderReplacerFlags(),
      ItemInstance = builder,
      NotebookCellLocationDecoration = builder.GetDecoration<(int, int, int, int)>(638580215149252970L),
      PythonCurrentPackageName = packageName,
      EwiCatalog = ewiCatalog,
      SnowConvert = snowConvert,
      ExecutionMode = ExecutionModeValue ?? ExecutionMode.Full
    };
  }
}
