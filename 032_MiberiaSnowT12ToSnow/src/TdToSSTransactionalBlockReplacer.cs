/*
 * Converts a T12 BEGIN/END REQUEST block into a compound statement that runs the original
 * statements, commits at the end, and rolls back in a handler that catches any other exception.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToSSTransactionalBlockReplacer : TdSingleReplaceAstDelegate<TdBeginEndRequest, SfCompoundStat, T12ToSnowReplacerContext>
{
     public override PriorityLevel SCPriority => PriorityLevel.VeryHighest;

    protected override SfCompoundStat NewNode(TdBeginEndRequest node, T12ToSnowReplacerContext ctx)
    {
        // The statements are copied into a new list, so appending the commit does not change the
        // collection of the source node.
        var body = new List<ISqlStatement>(node.Statements);

        body.Add(Sf.Stat(Sql.Commit(null, null)));

        // The rollback sits in the handler for any other exception, so a failing statement undoes
        // the work instead of reaching the commit.
        SqlExceptionHandlerSection exceptionHandler = TdToSSExceptionHandlerEmitter.WhenOther(
            Sf.Stat(Sql.Rollback(null, null))
        );

        return Sf.CompoundStat(null, body, exceptionHandler);
    }
}
