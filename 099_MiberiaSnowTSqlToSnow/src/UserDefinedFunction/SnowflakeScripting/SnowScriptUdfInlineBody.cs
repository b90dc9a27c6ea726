using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

/// <summary>
/// Determines whether a T-SQL routine body qualifies to be emitted inline and, if so, yields its single
/// return value. A body qualifies when it consists of exactly one statement and that statement is a RETURN
/// carrying a value.
/// </summary>
public static class SnowScriptUdfInlineBody
{
    public static bool IsInlineEmittableSource(TSqlRoutineBody body)
    {
        var stmts = TSqlRoutineBodyHelper.GetStatements(body);
        // Unwrap strips a statement terminator first, so a RETURN followed by a semicolon still
        // counts as the single statement.
        return stmts is { Count: 1 } && Unwrap(stmts[0]) is SqlReturnStatement r && r.ReturnValue.HasValue;
    }

    public static bool TryGetInlineReturnValue(Sequence<ISqlStatement> bodyStatements, SqlDeclareStatement declareSection,
        out ISqlStatement returnValue)
    {
        returnValue = null;
        // Any declare section rules out inlining, even with a single RETURN, since a declared
        // variable would have no place in an inline body.
        if (declareSection is not null || bodyStatements is null || bodyStatements.Count != 1) return false;
        // A RETURN whose value is not a statement node yields false with returnValue left null.
        if (Unwrap(bodyStatements[0]) is SqlReturnStatement r && r.ReturnValue is { HasValue: true } rv && rv.Value is ISqlStatement s)
        {
            returnValue = s;
            return true;
        }
        return false;
    }

    private static ISqlStatement Unwrap(ISqlStatement s) => s is ISqlStatementWithTermination sw ? sw.GetStatement() : s;
}
