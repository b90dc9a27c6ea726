/*
 * Name-keyed store of variable initializer expressions: Add writes an entry and TryGet reads it
 * back.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

public interface ITSqlScriptVariableInitializerRegistry
{
    void Add(string variableName, SqlExpr initializer);

    bool TryGet(string variableName, out SqlExpr initializer);
}
