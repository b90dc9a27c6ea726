/*
 * Holds the state of the replace pass that rewrites Python and Scala trees, on top of
 * ReplaceContext. It collects an issue manager, a stack of EWI lists, a stack of applicable nodes,
 * and reader and writer format flags. It also holds options and package imports to add,
 * session-initialization statements, and the locator used for line numbers. Visitors push and peek
 * the stacks during the walk, so CollectEwi and CurrentEwiList need a list already pushed.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Snow.SnowConvert.API;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using Snowflake.SnowConvert.SparkCommon.Issues;
using Snowflake.SnowConvert.SparkCommon.Utils;
using ExecutionMode = Miberia.Common.Contracts.CodeProcessor.ExecutionMode;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

public class PySclReplacerContext
    : ReplaceContext, IPySclReplacerContext
{
    private readonly AstLocatorToken currentFileLocator;

    public bool ShouldAddEwiToInventory { get; set; } = true;

    /// <summary>
    /// The issue manager is created once here with this context as its owner. IssueManager has no
    /// setter, so it cannot be replaced later.
    /// </summary>
    public PySclReplacerContext(ExceptionHandler exceptionHandler = null)
        : base(exceptionHandler)
    {
        IssueManager = new IssueManager(this, Logger, EwiCatalog);
    }

    public Stack<IAst> ApplicableNodeStack { get; } = new();

    public TransformationVisitors TransformationVisitors { get; set; }
    public IIssueManager IssueManager { get; }

    public bool IsSqlEmbeddedFunction { get; set; }
    public SqlFlavor SqlFlavor { get; }

    public string InputPath { get; init; } = string.Empty;

    public string InputFolderName { get; } = string.Empty;

    public string OutputPath { get; init; }

    public string ProjectId { get; init; }
    public int LineForEmbedded { get; set; }
    /// <summary>
    /// Unlike the collector context, this always calls TrimStartPath, with no check for an empty
    /// file name or input path.
    /// </summary>
    public string FileId => PathsHelper.TrimStartPath(CurrentFileName, InputPath);

    public IMappingDictionaries MappingDictionaries { get; set; }
    public ConversionStatusData ConversionStatusData { get; set; }

    public ConversionStatusDbxElementsData ConversionStatusDbxElementsData { get; set; }

    public Action<AstSourceBuilder> OverrideInstanceAsFailed { get; set; }

    /// <summary>
    /// Visitors push a list per scope. CollectEwi adds to the top list, and Stack.Peek throws
    /// InvalidOperationException when nothing has been pushed.
    /// </summary>
    public Stack<IList<string>> EwiStack { get; } = new();

    public ILogger Logger { get; set; }
    public IDecorable ItemInstance { get; set; }

    public WritableDecoration<(int line, int column, int endLine, int endColumn)> NotebookCellLocationDecoration { get; set; }
    public string CurrentFileName { get; init; } = string.Empty;

    public AstLocatorToken CurrentFileLocator { get => currentFileLocator; init => currentFileLocator = value; }

    public ICodeModelWriter CodeModelWriter { get; set; }

    public AssessmentState AssessmentState { get; set; } = new();

    public string PythonCurrentPackageName { get; set; }
    public string ScalaCurrentPackageName { get; set; }

    public IPySymbolResolver PySymbolResolver { get; set; }
    public int PackageScopesOpened { get; set; }

    public ISclSymbolResolver SclSymbolResolver { get; set; }


    public IEnumerable<ICompound> Parents => GetParents();

    /// <summary>
    /// When the current node is not itself a statement, this returns the first PyStat among
    /// Parents. Otherwise, or when none is found, it falls back to currentNode cast to PyStat,
    /// which is null if the node is not one.
    /// </summary>
    public PyStat GetCurrentStatement(IAst currentNode)
    {
        PyStat parentStatement = null;
        if (Parents.Any() && !IsStatementNode(currentNode))
        {
            parentStatement = Parents.OfType<PyStat>().FirstOrDefault(x => IsStatementNode(x));
        }
        return parentStatement ?? currentNode as PyStat;
    }

    /// <summary>
    /// Star-expression small statements are excluded, so they never count as the enclosing
    /// statement.
    /// </summary>
    private static bool IsStatementNode(IAst node) => node is PyStat || node is PySmallStat and not PyStarExprs;

    public bool ExtensionImportsWereAdded { get; set; }

    public bool IsNotebook { get; set; }
    public NotebookType NotebookType => NotebookSourceUtils.GetNotebookType(CurrentItem.Source);
    public string NotebookLanguage { get; set; }

    public ReaderWriterFormat ReaderFormat { get; set; }
    public ReaderReplacerFlags ReaderReplacerFlags { get; set; }
    /// <summary>
    /// Starts empty and has no setter; callers add and read entries on this one dictionary.
    /// </summary>
    public IDictionary<string, string> AliasInfo { get; } = new Dictionary<string, string>();
    public ReaderWriterFormat ReadFormat { get; set; }

    public string PythonTag { get; }
    public string ScalaTag { get; }

    public AstLocatorToken? LocatorToken => CurrentFileLocator;
    public IList<string> CurrentEwiList => EwiStack.Peek();
    public IDictionary<string, Utils.PyArgInfo> OptionsToAdd { get; set; } = new Dictionary<string, Utils.PyArgInfo>();
    /// <summary>
    /// A HashSet, so adding an import structure equal to one already present leaves a single entry.
    /// </summary>
    public ISet<PackageImportStructure> PackageNamesToImport { get; } = new HashSet<PackageImportStructure>();
    /// <summary>
    /// One shared instance with no setter. Callers fill and clear its statements rather than
    /// replacing it.
    /// </summary>
    public SnowparkConnectSessionInitializationContext SnowparkConnectSessionInitialization { get; } = new();
    public SnowConvertLight SnowConvert { get; init; }

    public IEwiCatalog EwiCatalog { get; set; }
    public ExecutionMode ExecutionMode { get; set; }
    public Version AssemblyCoreVersion { get; set; }
    public int CurrentNotebookCellId { get; set; } = 0;

    /// <summary>
    /// Appends to whichever list is on top of EwiStack at the time of the call.
    /// </summary>
    public void CollectEwi(string ewi)
    {
        CurrentEwiList.Add(ewi);
    }

    /// <summary>
    /// A notebook cell location stored for the node takes precedence over the file locator. The ==
    /// true comparison also treats a null decoration as "no entry", so such nodes fall back to
    /// GetLocation against CurrentFileLocator.
    /// </summary>
    public int GetLineFromLocation(ICompound node)
    {
        int line = NotebookCellLocationDecoration?.TryGetValue(node, out var notebookCellLocation) == true
            ? notebookCellLocation.line : node.GetLocation(CurrentFileLocator).Line;
        return line;
    }
}
