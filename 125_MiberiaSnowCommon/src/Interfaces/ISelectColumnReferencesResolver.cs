/*
 * Tests whether a column name expression refers to a local column.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.Interfaces;

public interface ISelectColumnReferencesResolver
{
    bool IsFunctionalResolver { get; set; }
    bool IsLocalColumnReference(SqlExprName columnExprName);
}
