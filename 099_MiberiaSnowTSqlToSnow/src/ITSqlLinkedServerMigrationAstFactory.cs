/*
 * Try-style conversion of a linked-server migration plan into one script unit.
 */
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

public interface ITSqlLinkedServerMigrationAstFactory
{
    bool TryCreateUnit(
        TSqlLinkedServerMigrationPlan plan,
        out IScriptUnit unit);
}
