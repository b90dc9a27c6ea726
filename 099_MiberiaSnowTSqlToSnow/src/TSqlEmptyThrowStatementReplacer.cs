using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Handles empty throw statements, converting it to a raise statement with an in-line exception, or
/// inside a CATCH handler (marked by TSqlTryCatchHandlerThrowPreprocess) to a bare RAISE, which
/// re-raises the caught error.
/// </summary>
[Export(typeof(ITSqlStatHandler))]
public class TSqlEmptyThrowStatementReplacer : TSqlStatHandler
{
    private const string DeclaredException = "DECLARED_EXCEPTION";

    /// <summary>
    /// Only a bare THROW with no arguments qualifies.
    /// </summary>
    public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        if (node.Stat is not TSqlThrowStatement throwStatement) return false;
        if (throwStatement.ExprSequence.Any()) return false;

        return true;
    }

    /// <summary>
    /// Children are skipped because the whole statement is replaced below.
    /// </summary>
    public override void EnterNode(TSqlStat node, TSqlToSnowContext ctx)
        => ctx.Visitor.SkipChildren();

    public override bool ReplaceNode(TSqlStat node, TSqlToSnowContext ctx, out SqlStat[] result)
    {
        // Inside a handler, a bare THROW rethrows the caught error.
        if (node.Stat is TSqlThrowStatement throwStatement && TSqlDecorations.IsInsideTryCatchHandler(throwStatement, ctx.ItemInstance))
        {
            result = [TSql.Stat(Sf.Raise(), true)];
            return true;
        }

        // The declaration must come before the RAISE that names it.
        var newNodes = new List<SqlStat>{CreateInLineDeclaration(), CreateRaiseStat()};
        result = newNodes.ToArray();
        return true;
    }

    private SqlStat CreateInLineDeclaration()
    {
        var exceptionDeclaration = Sf.ExceptionDeclaration(Sql.SimpleName(DeclaredException),null);
        var inlineStatement = Sf.InlineDeclaration(exceptionDeclaration);
        return TSql.Stat(inlineStatement, true);
    }

    private SqlStat CreateRaiseStat()
    {
        var simpleName = Sql.SimpleName(DeclaredException);
        var raiseStatement = Sf.Raise(simpleName);
        return TSql.Stat(raiseStatement, true);
    }
}
