// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (085 SqlSymbolFactory reads the columns of an external table).
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlCreateExternalTable : ISqlCompound
{
    /// <summary>The column list of the table.</summary>
    ISqlTableContentsSource GetColumnsList { get; }
}
