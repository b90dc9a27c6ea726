using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Transpiles T-SQL PRINT to an empty JS statement carrying a warning and
/// the original statement as a block comment.
/// </summary>
[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlPrintTransformer : TSqlBaseTransformer<TSqlPrint, TSqlToJSContext>
{
    protected override void Transform(TSqlPrint node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // The empty statement keeps the statement's position in the JS output and carries the
        // comments.
        JSEmptyStat block = JSEmit.Instance.EmptyStat();

        var messages = new List<string>();
        // The warning comes first and the pretty-printed original second, so the warning sits
        // above the original source.
        messages.Add(EwiProcessor.ProcessEWI(node, ctx, IssueName.PrintStatementApplied, true, [NamingUtils.GetNodeTypeName(node)]));
        messages.Add(CommonUtils.PrettyPrint(node, ctx.CurrentFileLocator));

        block = NodeCommentsUtils.ApplyBlockCommentToSqlNodeAbove(messages, block);

        target.Add(block);
    }
}
