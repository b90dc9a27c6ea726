/*
 * Declares a test and a builder for an SqlInsertStatement under a TSqlToSnowContext. The builder
 * takes the pristine and converted inserts and may return a null array.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>The contract of <see cref="TSqlInsertOutputCapture"/>, as its callers use it.</summary>
public interface ITSqlInsertOutputCapture
{
    bool IsRewritable(SqlInsertStatement node, TSqlToSnowContext ctx);
    ISqlTopLevelStatement[]? BuildStatements(SqlInsertStatement pristine, SqlInsertStatement converted, TSqlToSnowContext ctx);
}
