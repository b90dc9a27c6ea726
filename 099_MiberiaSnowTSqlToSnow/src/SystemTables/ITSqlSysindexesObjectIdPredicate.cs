/*
 * Recognises sysindexes object-id comparisons: IsMatch answers only yes or no, while the two
 * TryRead methods also hand out the parts they read; their outputs have the same shape as the
 * fields of TSqlSysindexesObjectIdContext and TSqlSysindexesIndexNameFilterContext.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utilities;
using Zenletia.Common.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>The contract of <see cref="TSqlSysindexesObjectIdPredicate"/>, as its callers use it.</summary>
public interface ITSqlSysindexesObjectIdPredicate
{
    bool IsMatch(SqlEql comparison, TSqlToSnowContext ctx);
    bool TryRead( SqlEql comparison, TSqlToSnowContext ctx, out string schemaName, out string tableName, out string qualifier);
    bool TryReadIndexNameFilter( SqlEql comparison, TSqlToSnowContext ctx, out string indexName, out string qualifier);
}
