using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCalleeInline;

/// <summary>
/// One inlinable scalar call site with an assignment form: the call expression, the
/// callee it resolved to, and the statement the value lands in --
/// <c>SET @v = dbo.F(...)</c> or the first item of <c>SELECT @v = dbo.F(...)</c>.
/// </summary>
public sealed record TSqlInlinedCallSite(
    SqlFunctionExpr Call,
    ISymbolKey Callee,
    TSqlSetLocalVariableStatement Assignment);
