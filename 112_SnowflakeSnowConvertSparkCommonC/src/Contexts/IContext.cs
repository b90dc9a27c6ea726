using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;

/// <summary>
/// Base context shared by the collector and replacer contexts.
/// </summary>
public interface IContext
{
    /// <summary>
    /// Gets the path to the root of the input directory.
    /// </summary>
    string InputPath { get; }

    /// <summary>
    /// Name of the input directory provided by the user.
    /// </summary>
    string InputFolderName { get; }

    /// <summary>
    /// Gets the path to the root the output directory.
    /// </summary> 
    string OutputPath { get; }

    /// <summary>
    /// Gets the current cell being processed localization.
    /// </summary>
    public int CurrentNotebookCellId { get; set; }


    /// <summary>
    /// Gets the project id
    /// </summary>
    public string ProjectId { get; }

    /// <summary>
    /// Current file being processed.
    /// </summary>
    public string CurrentFileName { get; }

    /// <summary>
    /// Gets the current file locator token
    /// </summary>
    public AstLocatorToken CurrentFileLocator { get; }

    /// <summary>
    /// Gets or sets the logger.
    /// </summary>
    public ILogger Logger { get; set; }

    /// <summary>
    /// Gets the lexicographically sorted collection of parents for a node being processed by this search context.
    /// </summary>
    IEnumerable<ICompound> Parents { get; }

    /// <summary>
    /// Gets or sets the suggested line number for asts that correspond to embedded code.
    /// Embedded code contains new lines \n or is expressed over higher order languades like sql.
    /// </summary>
    int LineForEmbedded { get; set; }

    /// <summary>
    /// Gets or sets the ast item instance that is being processed in the current context
    /// </summary>
    IDecorable ItemInstance { get; set; }

    /// <summary>
    /// Gets the SqlFlavor configured in the workspace
    /// </summary>
    SqlFlavor SqlFlavor { get; }

    /// <summary>
    /// Gets location of the first statement for a Dbx notebook cell.
    /// </summary>
    WritableDecoration<(int line, int column, int endLine, int endColumn)> NotebookCellLocationDecoration { get; set; }

    /// <summary>
    /// Gets the EwiCatalog with all the catalog of transformations
    /// </summary>
    IEwiCatalog EwiCatalog { get; set; }
}
