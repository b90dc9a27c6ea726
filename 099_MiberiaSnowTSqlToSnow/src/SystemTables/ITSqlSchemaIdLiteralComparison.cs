/*
 * Reads a schema name literal from a call, alone or within a comparison, and builds a schema-name
 * lookup expression from that literal body; TryReadComparedSchemaName and TryReadSchemaName hand
 * literalBody out, and BuildSchemaNameLookup takes it in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>The contract of <see cref="TSqlSchemaIdLiteralComparison"/>, as its callers use it.</summary>
public interface ITSqlSchemaIdLiteralComparison
{
    bool TryReadComparedSchemaName(SqlFunctionExpr call, IAst comparison, TSqlToSnowContext ctx, out string literalBody);
    bool TryReadSchemaName(SqlFunctionExpr call, out string literalBody);
    bool ConvertsOwnWhereComparisons(TSqlToSnowContext ctx);
    SqlExpr BuildSchemaNameLookup(string literalBody);
    /// <summary>
    /// NotNullWhen(true): schemaColumn is non-null only after a true return.
    /// </summary>
    bool TryGetNegatedSchemaColumn(SqlExpr node, TSqlToSnowContext ctx, [NotNullWhen(true)] out SqlExpr? schemaColumn);
}
