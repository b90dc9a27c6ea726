/*
 * Transforms names in two forms, AST nodes and plain strings; each node overload returns the same
 * node type it takes, so callers keep the node kind.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System.ComponentModel.Composition;
using static Miberia.Transact.Sql.Ast.TSqlEmitExt;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>The contract of <see cref="TSqlToSnowNameTransformer"/>, as its callers use it.</summary>
public interface ITSqlToSnowCanonicalNameTransformer
{
    SqlSimpleName Transform(SqlSimpleName node);
    string TransformNameString(string name);
    /// <summary>
    /// A separate entry from TransformNameString, for callers that want the canonical-case form.
    /// </summary>
    string TransformNameStringWithCanonicalCase(string name);
    TSqlSingleNameExpr Transform(TSqlSingleNameExpr node);
}
