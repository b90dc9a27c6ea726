/*
 * Builds a declare statement from the context, optionally given the statements already emitted
 * (null by default).
 */
using Miberia.AnsiSql.AST;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow;
public interface ITSqlDeclareStatementProvider
{
    SqlDeclareStatement GetSnowScriptDeclareStatement(
        TSqlToSnowContext context,
        List<ISqlStatement> emittedStatements = null);
}
