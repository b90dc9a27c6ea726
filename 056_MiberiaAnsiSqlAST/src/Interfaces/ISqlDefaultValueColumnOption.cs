// Added: the first commit uses this interface (in the dialects' node classes: 161, 117; and the column
// loader of 085) but does not hold it; written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A column option that may carry the column's DEFAULT clause.</summary>
public interface ISqlDefaultValueColumnOption : ISqlCompound
{
    /// <summary>The DEFAULT clause the option holds, or null when it holds none.</summary>
    SqlDefaultClause GetDefaultClause();
}
