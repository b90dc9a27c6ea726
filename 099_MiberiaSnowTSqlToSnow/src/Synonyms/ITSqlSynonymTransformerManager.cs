/*
 * Resolves names through synonyms for procedures, columns and tables, and maps a synonym back to
 * its original object name. The resolvers return nullable results, so callers must handle null;
 * the table resolver gives both the qualified name and the real table symbol as one nullable
 * tuple.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Synonyms;

/// <summary>The contract of <see cref="TSqlSynonymTransformerManager"/>, as its callers use it.</summary>
public interface ITSqlSynonymTransformerManager
{
    bool IsApplicable(string name, TSqlToSnowContext ctx);
    /// <summary>
    /// Two procedure routes: by a plain name here, or by the body of an EXECUTE in
    /// ResolveExecutedProcedure.
    /// </summary>
    IProcedureSymbol? ResolveProcedureThroughSynonym(string name, IAnsiSymbolResolver resolver);
    IProcedureSymbol? ResolveExecutedProcedure(TSqlExecuteBody body, IAnsiSymbolResolver resolver);
    string GetOriginalObjectName(string synonymName, TSqlToSnowContext ctx);
    IColumnSymbol? GetColumnThroughSynonym(ISymbolKey columnKey, IAnsiSymbolResolver resolver);
    (string QualifiedName, ITableSymbol Real)? ResolveTableThroughSynonym(string name, IAnsiSymbolResolver resolver);
}
