/*
 * Builds statements that carry OUT parameters and cursors across procedure calls: return
 * statements from a procedure's parameters, calls from a name and argument list, temporary tables
 * from a cursor's query or the last query, and output cursor statements over a temporary table.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using System.Collections.Generic;

namespace Miberia.Snow.Common;

public interface IOutParameterHelper
{
    SqlReturnStatement BuildReturnStatement(IEnumerable<IParameterSymbol> procedureParameters);
    SqlStat BuildReturnStat(IEnumerable<IParameterSymbol> procedureParameters);
    /// <summary>
    /// Takes the called procedure's parameters and the call's arguments together and returns a list
    /// of statements.
    /// </summary>
    List<SqlStat> HandleOutParameters(IReplacerEwiProcessorContext ctx, List<IParameterSymbol> calledProcedureParameters, SqlArgumentList callArguments, int countOutParameter = 0);
    Miberia.SnowFlake.Sql.Ast.SfStat BuildCall(SqlName name, SqlArgumentList argumentList);
    bool IsOutParameter(IParameterSymbol parameter);
    SqlStat BuildTempTableForCursor(ISqlName name, SqlQuery query);
    SqlStat BuildTempTableForLastQuery(ISqlName name);
    IEnumerable<SqlStat> CreateOutputCursorStatements(string cursorName, string tempTableName);
    /// <summary>
    /// The overloads take no ordering, an ORDER BY node, or one ordering column name.
    /// </summary>
    IEnumerable<SqlStat> CreateOutputCursorStatements(string cursorName, string tempTableName, SqlOrderBy orderBy);
    IEnumerable<SqlStat> CreateOutputCursorStatements(string cursorName, string tempTableName, string orderColumnName);
}
