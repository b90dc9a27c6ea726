/*
 * Declares a bool test on a type name, and a builder that returns an SqlTableFactor from a type
 * name, a parameter name and table-factor options; both run under a TSqlToSnowContext.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>The contract of <see cref="TSqlTableValuedParameterFlattenBuilder"/>, as its callers use it.</summary>
public interface ITSqlTableValuedParameterFlattenBuilder
{
    bool IsLowerable(string typeName, TSqlToSnowContext ctx);
    SqlTableFactor TryBuildRowSource( string typeName, string parameterName, Sequence<ISqlTableFactorOption> options, TSqlToSnowContext ctx);
}
