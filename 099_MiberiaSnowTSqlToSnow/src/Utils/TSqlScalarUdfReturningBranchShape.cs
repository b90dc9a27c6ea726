using System.Linq;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

public static class TSqlScalarUdfReturningBranchShape
{
    /// <summary>
    /// True for a basic double-return body whose IF arms each reduce to a lone RETURN,
    /// or otherwise when no returning IF carries an ELSE or an ELSE IF.
    /// </summary>
    public static bool RendersReturningBranches(
        System.Collections.Generic.List<ISqlCompound> bodyPatterns,
        System.Collections.Generic.Dictionary<IAst, IAst> returnsByBranch)
    {
        var patternInfo = new FunctionPatternInfo
        {
            SqlFunctionBodyPatterns = bodyPatterns,
            ReturnsCteCollection = returnsByBranch,
        };

        // The double-return case is judged only by its first IF; each present arm must reduce to a
        // lone RETURN, and a missing ELSE is accepted.
        if (patternInfo.HasBasicDoubleReturn)
        {
            var ifStatement = bodyPatterns.OfType<SqlBaseIf>().First();
            return LoneReturnStatements(ifStatement.Statements) is not null &&
                   (!ifStatement.Else.HasValue ||
                    LoneReturnStatements(ifStatement.Else.Value!.Statements) is not null);
        }

        // With no returning branches recorded, All over an empty set returns true.
        return returnsByBranch.Values.OfType<SqlBaseIf>().All(branch =>
            !branch.Else.HasValue && branch.ElseIf.Count == 0);
    }

    /// <summary>
    /// The single RETURN chain of an arm, compound blocks without an exception handler
    /// being looked through.
    /// </summary>
    public static Sequence<ISqlStatement>? LoneReturnStatements(Sequence<ISqlStatement> arm)
    {
        // An arm holding more than one statement, or none, ends the loop and yields null.
        while (arm.Count == 1)
        {
            var only = Unwrapped(arm[0]);
            if (only is SqlReturnStatement)
            {
                return arm;
            }

            // A block with an exception handler is not looked through, since flattening it would
            // drop the handler around the RETURN.
            if (only is SqlCompoundStat { Exception: not { HasValue: true } } compound)
            {
                arm = compound.Statements;
                continue;
            }

            return null;
        }

        return null;
    }

    static ISqlStatement Unwrapped(ISqlStatement statement)
    {
        return statement is TSqlStat tsqlStat ? tsqlStat.Stat! : statement;
    }
}
