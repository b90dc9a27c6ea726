/*
 * Collects SqlCreateView nodes, optionally with a source table name, and serializes them.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

public interface ICreateViewManager
{
    void Serialize();
    void AddView(SqlCreateView createView);
    void AddView(SqlCreateView createView, string sourceTableName);
}
