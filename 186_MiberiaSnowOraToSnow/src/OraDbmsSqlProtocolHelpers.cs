using Miberia.Ora.Sql.Ast;
using Miberia.Ora.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Shared name/argument helpers for recognized <c>DBMS_SQL</c> calls and the <c>error_results</c> sentinel.
/// </summary>
/// <remarks>
/// Argument expressions are reached through <c>FunctionArgumentUtils.GetExpression</c>, returning the raw
/// <see cref="SqlExpr"/> (variable ref or literal) without re-deriving its type.
/// </remarks>
public static class OraDbmsSqlProtocolHelpers
{
    /// <summary>
    /// Lowercase identifier the generated <c>IF … THEN RETURN error_results; END IF;</c> relies on.
    /// </summary>
    public const string ErrorResultsName = "error_results";

    /// <summary>
    /// The routine name (non-dotted first name, which for <c>DBMS_SQL.X</c> is the routine). Case-insensitive
    /// compare is the caller's job.
    /// </summary>
    public static bool TryGetCallName(OraPlProcedureCall call, out string name)
    {
        // An empty or missing name reports false so callers skip the call.
        name = call.Name.GetName(NameFormat.Ansi);
        return !string.IsNullOrEmpty(name);
    }

    /// <summary>
    /// The <paramref name="index"/>-th actual argument expression (unwraps the named-parameter-detail wrapper),
    /// or <c>null</c> when there are fewer arguments than requested.
    /// </summary>
    public static SqlExpr? ArgumentAt(OraPlProcedureCall call, int index)
    {
        // Negative or out-of-range indexes, and calls with no parameter list, give null instead of
        // throwing.
        if (!call.ParameterList.HasValue || index < 0 || index >= call.ParameterList.Value.Arguments.Count)
        {
            return null;
        }
        return FunctionArgumentUtils.GetExpression(call.ParameterList.Value.Arguments[index]);
    }

    /// <summary>
    /// Returns the raw statement wrapped by an <c>OraStat</c>. Falls back to the statement itself when it is
    /// not wrapped.
    /// </summary>
    public static ISqlStatement Unwrap(ISqlStatement statement)
        => statement is OraStat raw ? raw.Stat : statement;

    /// <summary>
    /// Ordinal ignore-case, so "Error_Results" and "ERROR_RESULTS" both match.
    /// </summary>
    public static bool NamesEqual(string left, string right)
        => string.Equals(left, right, System.StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// True when <paramref name="statement"/> is a RETURN whose value is the <c>error_results</c> identifier,
    /// as in the generated <c>IF … THEN RETURN error_results; END IF;</c>.
    /// </summary>
    public static bool IsGeneratedErrorReturn(ISqlStatement statement)
    {
        var unwrapped = Unwrap(statement);
        // A Snowflake-side wrapper takes precedence over the Oracle one, so the check works both
        // before and after conversion.
        if (statement is SfStat sfStat)
        {
            unwrapped = sfStat.Stat;
        }

        // Only a RETURN whose value is a name qualifies; a RETURN of a literal or other expression
        // never matches.
        if (unwrapped is SqlReturnStatement ret && ret.ReturnValue is { Value: ISqlName name })
        {
            return NamesEqual(name.GetName(NameFormat.Unquoted), ErrorResultsName);
        }
        return false;
    }
}
