/*
 * Rewrites a list of converted script statements so each eligible statement ends with a semicolon
 * terminator. AddSequenceStatAndModifyCreateTable only materializes the result of
 * ChangeSeparators. Some statements pass through untouched, in their original order: errors,
 * statements commented out for the current item, empty Snowflake queries, and statements without a
 * termination. For the rest, a copy is built with the new terminator and the comments from the old
 * terminator are reattached. Decorations are then copied over from the original statement.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Ora.Script.Ast;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using SF = Miberia.SnowFlake.Sql.Ast;
using MS = Miberia.Snow.Common;
using SA = SnowFlake.Common.Script.Ast;
using Th = Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.OraToSnow
{
    [Export]
    public class OraIdentityColumnConverter
    {
        [ImportingConstructor]
        public OraIdentityColumnConverter()
        {
        }

        public Sequence<SA.IScriptStat> AddSequenceStatAndModifyCreateTable(OrasUnit node, IEnumerable<SA.IScriptStat> reducedStatements,
            OraToSnowContext ctx)
        {
            return ChangeSeparators(reducedStatements, ctx).ToList();
        }

        public List<SA.IScriptStat> ChangeSeparators(IEnumerable<SA.IScriptStat> stats, OraToSnowContext oraToSnowContext)
        {
            var stmtTermination = OrasEmit.Instance.StatementTermination(StatementTerminationEnum.Semicolon);
            var newStats = new List<SA.IScriptStat>();
            foreach (var stat in stats)
            {
                SA.IScriptStat newStat;
                if (!stat.IsError && !IsQueryNodeCommentedOut(stat, oraToSnowContext)
                    && stat is OrasStatWithTermination statWithTermination)
                {
                    // Comments are taken from the old terminator before copying, because the copy
                    // gets a fresh terminator and would otherwise lose them.
                    var comments = CommentUtils.ExtractAtomComments(statWithTermination.StatTermination.Value);
                    newStat = statWithTermination.Copy(
                        null,
                        stmtTermination, oraToSnowContext); // We create a new one instead of modifying statWithTermination beacuse the child must be modified

                    newStat = newStat.AddOriginalComments(comments);

                    oraToSnowContext.CurrentItem.SourceBuilder.CopyDecorations(newStat, statWithTermination, true);
                }
                else
                {
                    newStat = stat;
                }

                newStats.Add(newStat);
            }

            return newStats;
        }

        private bool IsQueryNodeCommentedOut(SA.IScriptStat oraStat, OraToSnowContext context)
        {
            return oraStat is OrasStatWithTermination statWithTermination && 
                        (statWithTermination.Stat.IsCommented(context.ItemInstance) || statWithTermination.Stat is SF.SfEmptyQuery);
        }
    }
}
