/*
 * Replaces a T-SQL DBCC statement in the JavaScript output with an empty statement that carries
 * only a block comment. The comment holds an issue message for the command, then the
 * pretty-printed original statement, so the command is reported instead of translated. The
 * transformer applies only when the statement has a command name.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
    public class TSqlDbccStatementTransformer : TSqlBaseTransformer<TSqlDbccStatement, TSqlToJSContext>
    {
        protected override bool IsApplicable(TSqlDbccStatement delegator, TSqlToJSContext context)
        {
            return delegator.CommandName != null;
        }

        protected override void Transform(TSqlDbccStatement node, Zenletia.Common.AST.IBuilderSlot target, TSqlToJSContext ctx)
        {
            var comment = JSEmit.Instance.EmptyStat(new Zenletia.Common.AST.Comments());
            var cmdName = node.CommandName.GetName(Miberia.AnsiSql.AST.NameFormat.Normalized);
            var comments = new List<string>{
                EwiProcessor.ProcessEWI(node, ctx, IssueName.DbccEwi, true, cmdName)
            };
            comments.Add(CommonUtils.PrettyPrint(node, ctx.CurrentFileLocator));
            // The list order puts the issue message before the original SQL in the block comment.
            comment = NodeCommentsUtils.ApplyBlockCommentToSqlNodeAbove<JSEmptyStat>(comments, comment, "");

            TargetUtils.Add(target, comment);
        }
    }
}
