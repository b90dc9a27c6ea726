/*
 * Declares a test and a builder for a TSqlUpdateStatement under a TSqlToSnowContext. The builder
 * takes the pristine update and the converted SqlUpdateStatement and returns top-level statements.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>The contract of <see cref="TSqlUpdateOutputCapture"/>, as its callers use it.</summary>
public interface ITSqlUpdateOutputCapture
{
    bool IsRewritable(TSqlUpdateStatement node, TSqlToSnowContext ctx);
    ISqlTopLevelStatement[] BuildStatements( TSqlUpdateStatement pristine, SqlUpdateStatement converted, TSqlToSnowContext ctx);
}
