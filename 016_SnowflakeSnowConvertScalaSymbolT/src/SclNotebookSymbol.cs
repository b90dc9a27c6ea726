/*
 * Scope symbol for a Spark notebook whose Kind is fixed to Notebook whatever constructor built it;
 * the named constructors are internal and the parameterless one private, so instances come from
 * within this assembly.
 */
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

using Zenletia.Common.Store;

/// <summary>
/// Represent a SparkNotebook symbol
/// </summary>
public class SclNotebookSymbol : SclScopeSymbol, ISclNotebookSymbol
{
    internal SclNotebookSymbol(string name, string fullName, string libraryName, string packageName, Origin origin) : base(name, fullName, libraryName, packageName, SclSymbolKind.Notebook, origin) { }
    internal SclNotebookSymbol(string name) : base(name) { }

    private SclNotebookSymbol() { }

    /// <inheritdoc />
    public override SclSymbolKind Kind => SclSymbolKind.Notebook;
}
