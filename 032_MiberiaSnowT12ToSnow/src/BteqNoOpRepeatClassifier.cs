using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using System.Globalization;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Classifies BTEQ <c>REPEAT</c> blocks that execute their request exactly once.
/// </summary>
public static class BteqNoOpRepeatClassifier
{
    /// <summary>
    /// The loop count a REPEAT must carry to run its request once.
    /// </summary>
    private const int SingleSubmission = 1;

    /// <summary>
    /// Returns true only for an unbatched REPEAT with count 1 whose request is non-empty and
    /// entirely plain SQL.
    /// </summary>
    public static bool IsSingleSubmission(TdsRepeat repeat)
    {
        // REPEAT PACK and REPEAT REQBUFLEN change how BTEQ batches the loop's
        // submissions, so they are never treated as a single submission.
        if (repeat.PackConfiguration.HasValue || repeat.ReqBufLenConfiguration.HasValue)
        {
            return false;
        }

        // The count must be exactly the literal 1, not merely "starts with 1".
        if (repeat.LoopArg is
            {
                // A missing count also fails, so a REPEAT without an explicit 1 is never single.
                HasValue1: true,
                Value1: { } loopCountLiteral,
            }
            && int.TryParse(
                loopCountLiteral.Text,
                NumberStyles.None,
                CultureInfo.InvariantCulture,
                out var loopCount)
            && loopCount == SingleSubmission)
        {
            // Only plain SQL statements qualify.
            if (repeat.StatementRequest.Count > 0
                && repeat.StatementRequest.All(IsPlainSqlStatement))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Statements flagged with parse errors also disqualify the whole REPEAT.
    /// </summary>
    private static bool IsPlainSqlStatement(IScriptTopLevelElement element)
    {
        // A USING request modifier is not plain SQL.
        return element is ISqlTopLevelStatement
               and not TdUsingRequestModifier
               && !element.IsError;
    }
}
