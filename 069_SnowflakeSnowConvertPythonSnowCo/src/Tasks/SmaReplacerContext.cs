using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.SqlElementsInfo;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using Snowflake.SnowConvert.SparkCommon.Issues;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Miberia.Snow.SnowConvert.API;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

/// <summary>
/// SMA implementation for an given file
/// </summary>
[ExcludeFromCodeCoverage]
public class SmaReplacerContext : ReplaceContext, IPySclReplacerContext
{
    public IDictionary<string, string> AliasInfo { get; private set; }
    /// <summary>
    /// Placeholder text kept until the caller sets the real file name; FileId is derived from this
    /// value.
    /// </summary>
    public string CurrentFileName { get; set; } = "current filename source is empty";
    public string InputPath { get; set; }
    public string InputFolderName { get; init; }
    public string OutputPath { get; set; }
    public string ProjectId { get; set; }
    public int LineForEmbedded { get; set; }
    public string PythonCurrentPackageName { get; set; }
    public string ScalaCurrentPackageName { get; set; }
    /// <summary>
    /// Sql query tag, it is added to the conversion of python files
    /// </summary>
    public string SqlQueryTag { get; }

    public string PythonTag { get; }
    
    public string ScalaTag { get; }

    public Stack<string> ParsingErrorMessages { get; set; } = new();

    public AstLocatorToken CurrentFileLocator
    {
        get { return CurrentItem.Source.GetLocatorToken(); }
    }

    public ILogger Logger { get; set; }

    public IPySymbolResolver PySymbolResolver { get; set; }

    public IEnumerable<ICompound> Parents => GetParents();

    public IMappingDictionaries MappingDictionaries { get; set; }

    public ConversionStatusData ConversionStatusData { get; set; }

    public ConversionStatusDbxElementsData ConversionStatusDbxElementsData { get; set; }

    public bool ShouldAddEwiToInventory { get; set; } = true;

    /// <summary>
    /// Recomputed on each read as CurrentFileName with the InputPath prefix trimmed and the
    /// directories kept, so it follows any later change to either property.
    /// </summary>
    public string FileId => PathsHelper.TrimStartPath(this.CurrentFileName, InputPath);

    public int PackageScopesOpened { get; set; }

    public ISclSymbolResolver SclSymbolResolver { get; set; }

    public SqlFlavor SqlFlavor { get; }
    /// <summary>
    /// Field that defines if there were modifications of an additional flag in table
    /// </summary>
    public bool IsUnsetTblProperty { get; set; }
    /// <summary>
    /// Field that defines if there was comments for columns and table at the same time
    /// </summary>
    public bool HasCommentTblProperty { get; set; }
    /// <summary>
    /// Field that defines if all properties were supported
    /// </summary>
    public bool AllTblPropertiesSupported { get; set; }
    public ISqlElementsInfoData SqlElementsInfoData { get; set; }
    public AssessmentState AssessmentState { get; set; }
    public ICodeModelWriter CodeModelWriter { get; set; }
    public Action<AstSourceBuilder> OverrideInstanceAsFailed { get; set; }
    public TransformationVisitors TransformationVisitors { get; set; }
    /// <summary>
    /// Has no setter, so the same stack lasts for the whole life of the context and callers push
    /// and pop on it directly.
    /// </summary>
    public Stack<IAst> ApplicableNodeStack { get; }

    public IIssueManager IssueManager { get; set; }
    public bool IsSqlEmbeddedFunction { get; set; }
    /// <summary>
    /// The tags depend only on the SQL flavor and the core version, so they are worked out once
    /// here and stay read-only for the context's lifetime.
    /// </summary>
    public SmaReplacerContext(SqlFlavor sqlFlavor, ExceptionHandler exceptionHandler, Version assemblyCoreVersion) : base(exceptionHandler)
    {
        AssessmentState = new();
        ApplicableNodeStack = new Stack<IAst>();
        AliasInfo = new Dictionary<string, string>();
        // IssueManager receives Logger and EwiCatalog while they are still unset, because both are
        // settable properties assigned only after construction.
        IssueManager = new IssueManager(this, Logger, EwiCatalog);
        SqlFlavor = sqlFlavor;
        SqlQueryTag = SitTaggingHelper.GetSqlTaggingComment(sqlFlavor, assemblyCoreVersion);
        PythonTag = SitTaggingHelper.GetSmaTaggingComment(Language.Python, assemblyCoreVersion);
        ScalaTag = SitTaggingHelper.GetSmaTaggingComment(Language.Scala, assemblyCoreVersion);
        // The EWI stack starts empty; CurrentEwiList creates a list when none is available.
        EwiStack = new Stack<IList<string>>();
        OptionsToAdd = new Dictionary<string, PyArgInfo>();
        PackageNamesToImport = new HashSet<PackageImportStructure>();
        SnowparkConnectSessionInitialization = new SnowparkConnectSessionInitializationContext();
    }

    public IDecorable ItemInstance { get; set; }
    public WritableDecoration<(int line, int column, int endLine, int endColumn)> NotebookCellLocationDecoration { get; set; }
    public ReaderWriterFormat ReadFormat { get; set; }
    public bool HasNotMatchBySource { get; set; }
    
    /// <summary>
    /// Represent when a table is only a table reference and is not a part of an insert, select nor delete
    /// </summary>
    public bool UsingTableIsTableReference { get; set; }

    public bool NotSupportedCommand { get; set; }

    /// <summary>
    /// Finds the statement that encloses the node. A node that is already a statement is returned
    /// as it is, and a node with no statement parent yields null unless the node is itself a
    /// PyStat.
    /// </summary>
    public PyStat GetCurrentStatement(IAst currentNode)
    {
        PyStat parentStatement = null;

        if (Parents.Any() && !IsStatementNode(currentNode))
        {
            // FirstOrDefault picks the first PyStat that Parents yields, so the result depends on
            // the order in which Parents lists the ancestors.
            parentStatement = Parents.OfType<PyStat>().FirstOrDefault(x => IsStatementNode(x));
        }

        // A PySmallStat that is not a PyStat falls through to the cast here and comes back as
        // null.
        return parentStatement ?? currentNode as PyStat;
    }

    public bool ExtensionImportsWereAdded { get; set; }

    public bool IsNotebook { get; set; }

    public NotebookType NotebookType => NotebookSourceUtils.GetNotebookType(this.CurrentItem.Source);

    public string NotebookLanguage { get; set; }

    /// <summary>
    /// Stack that tracks EWI collections per function declaration scope.
    /// Push when entering a function def, pop when exiting.
    /// Peek() may return null upon finishing the analysis of module-level statements and should check if they are desired at that point.
    /// Use CurrentEwiList to get or initialize the current EWI collection for the function (if any statement is analyzed in scope)
    /// </summary>
    public Stack<IList<string>> EwiStack { get; }

    public IList<string> CurrentEwiList {
        // An empty stack or a null entry on top is replaced by a new list before it is returned.
        get
        {
            if (EwiStack.Count == 0 || EwiStack.Peek() == null)
            {
                if (EwiStack.Count > 0) EwiStack.Pop();
                EwiStack.Push(new List<string>());
            }
            return EwiStack.Peek();
        }
    }

    public ReaderReplacerFlags ReaderReplacerFlags { get; set; }

    public IDictionary<string, PyArgInfo> OptionsToAdd { get; set; }

    public ISet<PackageImportStructure> PackageNamesToImport { get; }

    /// <summary>
    /// Required, so every object initializer has to set the execution mode.
    /// </summary>
    public required Miberia.Common.Contracts.CodeProcessor.ExecutionMode ExecutionMode { get; set; }

    public int CurrentNotebookCellId { get; set; }

    /// <summary>
    /// Adds to the list given by CurrentEwiList, which is created when no list is available.
    /// </summary>
    public void CollectEwi(string ewi)
    {
        CurrentEwiList.Add(ewi);
    }
    
    public SnowparkConnectSessionInitializationContext SnowparkConnectSessionInitialization { get; }

    public IEwiCatalog EwiCatalog { get; set; }
    public SnowConvertLight SnowConvert { get; init; }
    public AstLocatorToken? LocatorToken => CurrentFileLocator;

    /// <summary>
    /// A notebook cell location takes precedence over the file location. Like
    /// GetLineFromLocation, this uses the file location if NotebookCellLocationDecoration has not been set.
    /// </summary>
    public int GetLocationLine(ICompound node)
    {
        int returnValue = 0;

        if (NotebookCellLocationDecoration?.TryGetValue(node, out var notebookLocation) == true)
        {
            returnValue = notebookLocation.line;
        }
        else
        {
            returnValue = node.GetLocation(CurrentFileLocator).Line;
        }

        return returnValue;
    }

    public int GetLineFromLocation(ICompound node)
    {
        int result;

        (int Line, int Column, int StartIndex, int EndIndex) notebookLocation = default;

        // The null-conditional call falls back to the file location when there is no notebook
        // decoration, as happens with plain source files.
        var hasValue = NotebookCellLocationDecoration?.TryGetValue(node, out notebookLocation) ?? false;

        if (hasValue)
        {
            result = notebookLocation.Line;
        }
        else
        {
            result = node.GetLocation(CurrentFileLocator).Line;
        }

        return result;
    }

    /// <summary>
    /// We know a node instanced by PyStat is a statement and it should not be analyzed unless the node itself is the one that is being
    /// analyzed at a specific certain moment
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    private bool IsStatementNode(IAst node)
    {
        // A PyStarExprs counts as a small statement in the tree but is still treated as an
        // expression here, so the search carries on to its enclosing statement.
        var returnValue = node is PyStat || node is PySmallStat and not PyStarExprs;
        return returnValue;
    }
}
