using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Snow.SnowConvert.API;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

/// <summary>
/// Interface that adds common properties for context for Python and Scala visitors
/// </summary>
public interface IPySclReplacerContext : IPySclContext,
    IReplacerContext,
    IAssessmentContext,
    ILocationContext
{
    /// <summary>
    /// Maps one string to another; each key holds a single value.
    /// </summary>
    IDictionary<string, string> AliasInfo { get; }

    bool ShouldAddEwiToInventory { get; }

    ReaderWriterFormat ReadFormat { get; set; }

    /// <summary>
    /// Configured by reader replacer.
    /// Maps: DataSource -> Option To Add
    /// </summary>
    IDictionary<string, PyArgInfo> OptionsToAdd { get; set; }

    /// <summary>
    /// Identifies the execution mode, Interactive or Non Interactive
    /// </summary>
    ExecutionMode ExecutionMode { get; set; }

    int CurrentNotebookCellId { get; set; }

    string NotebookLanguage { get; set; }

    PyStat GetCurrentStatement(IAst currentNode);

    /// <summary>
    /// Settable flag telling whether the extension imports have already been added.
    /// </summary>
    bool ExtensionImportsWereAdded { get; set; }

    bool IsNotebook { get; }

    /// <summary>
    /// Stack of EWI lists; the most recently pushed list sits on top.
    /// </summary>
    Stack<IList<string>> EwiStack { get; }
    
    IList<string> CurrentEwiList { get; }

    ReaderReplacerFlags ReaderReplacerFlags { get; }
    
    string PythonTag { get; }
    
    string ScalaTag { get; }
    
    /// <summary>
    /// A set, so the same import structure is held only once.
    /// </summary>
    ISet<PackageImportStructure> PackageNamesToImport { get; }

    public SnowparkConnectSessionInitializationContext SnowparkConnectSessionInitialization { get; }
    
    SnowConvertLight SnowConvert { get; }

    void CollectEwi(string ewi);

    /// <summary>
    /// Gives the line number for the location of a compound node.
    /// </summary>
    int GetLineFromLocation(ICompound node);
}
