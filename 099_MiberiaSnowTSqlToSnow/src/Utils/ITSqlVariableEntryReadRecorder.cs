/*
 * Declares three operations on TSqlAtNameExpr reads under a TSqlFunctionToSqlContext. Record takes
 * the reads with three names, and the other two examine a TSqlSetLocalVariableStatement.
 */
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>The contract of <see cref="TSqlVariableEntryReadRecorder"/>, as its callers use it.</summary>
public interface ITSqlVariableEntryReadRecorder
{
    void Record(IEnumerable<TSqlAtNameExpr> reads, string sourceVariableName, string variable, string previousOwner, TSqlFunctionToSqlContext ctx);
    /// <summary>
    /// Compares the set against a stored SqlExpr for one variable.
    /// </summary>
    bool StoresUnchanged(TSqlSetLocalVariableStatement set, SqlExpr stored, string variable, TSqlFunctionToSqlContext ctx);
    List<TSqlAtNameExpr> SelfReadsOf(TSqlSetLocalVariableStatement set, TSqlFunctionToSqlContext ctx);
}
