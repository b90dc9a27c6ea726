using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Shared helpers for emitting a statement-level error-code dispatch as a
/// Snowflake <c>EXCEPTION WHEN STATEMENT_ERROR THEN IF (SQLCODE = N)
/// THEN ... ELSEIF ... ELSE RAISE;</c> block.
/// </summary>
public static class OraStatementErrorCodeDispatch
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Builds the test SQLCODE = code, with code emitted as a literal.
    /// </summary>
    public static SqlExpr SqlCodeEquals(int code) =>
        Sql.Eql(Sql.SingleNameExpr("SQLCODE"),
            Sql.LiteralExpr(code));

    /// <summary>
    /// The ELSE branch re-raises, so any error code that no branch handles still propagates.
    /// </summary>
    public static SqlElse Reraise() =>
        Sql.Else(Sequence.Create<ISqlStatement>(
            Sf.Stat(Sql.Raise(), true)));

    public static ISqlStatement Dispatch(int code,
        Sequence<ISqlStatement> statements, Sequence<SqlElseIf> elseIfs,
        SqlElse otherwise) =>
        Sf.Stat(Sf.IfStatement(SqlCodeEquals(code), statements,
            elseIfs, otherwise), true);

    /// <summary>
    /// Wraps the dispatch in a handler that catches STATEMENT_ERROR only. Other exception kinds are
    /// not caught here.
    /// </summary>
    public static SqlExceptionHandler StatementError(ISqlStatement dispatch) =>
        Sql.ExceptionHandler(true,
            Sequence.Create<SqlExceptionCondition, SqlComma>(
                Sql.ExceptionOrSequence(
                    Sql.SimpleName("STATEMENT_ERROR"), null)),
            true,
            Sequence.Create(dispatch));
}
