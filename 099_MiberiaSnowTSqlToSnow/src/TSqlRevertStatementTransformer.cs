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
/// Transpiles REVERT to a JS empty statement carrying a warning and the
/// original statement as a block comment, mirroring the PRINT pattern.
/// </summary>
[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlRevertStatementTransformer : TSqlBaseTransformer<TSqlRevertStatement, TSqlToJSContext>
{
    protected override void Transform(TSqlRevertStatement node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        JSEmptyStat block = JSEmit.Instance.EmptyStat();

        var messages = new List<string>();
        // This reuses the PrintStatementApplied issue; the node type name passed as an argument
        // tells REVERT apart in the message.
        messages.Add(EwiProcessor.ProcessEWI(node, ctx, IssueName.PrintStatementApplied, true, [NamingUtils.GetNodeTypeName(node)]));
        messages.Add(CommonUtils.PrettyPrint(node, ctx.CurrentFileLocator));

        // The rendered REVERT text is kept only as a comment, so it does not execute in the JS
        // output.
        block = NodeCommentsUtils.ApplyBlockCommentToSqlNodeAbove(messages, block);

        target.Add(block);
    }
}
