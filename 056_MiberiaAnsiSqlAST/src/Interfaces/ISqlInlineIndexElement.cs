// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (056 SqlTableElementList).
namespace Miberia.AnsiSql.AST;

/// <summary>
/// A table element or column option that declares an index inline (e.g. INDEX in a CREATE TABLE);
/// <c>columnName</c> is the owning column for a column option, null for a table element.
/// </summary>
public interface ISqlInlineIndexElement
{
    SqlInlineIndexInfo GetInlineIndexDefinition(SqlName columnName);
}
