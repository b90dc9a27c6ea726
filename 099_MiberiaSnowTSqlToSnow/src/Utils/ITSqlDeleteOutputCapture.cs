/*
 * Declares a test and a builder for a TSqlDelete under a TSqlToSnowContext. The builder takes the
 * pristine node and the converted SfDelete and returns an SqlInsertStatement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>The contract of <see cref="TSqlDeleteOutputCapture"/>, as its callers use it.</summary>
public interface ITSqlDeleteOutputCapture
{
    bool IsRewritable(TSqlDelete node, TSqlToSnowContext ctx);
    SqlInsertStatement BuildCapture(TSqlDelete pristine, SfDelete convertedDelete, TSqlToSnowContext ctx);
}
