/*
 * Registered at the lowest priority, this transformer handles a SET statement by emitting an empty
 * JavaScript statement. A block comment above it holds an unsupported-SET issue message followed
 * by the original statement's pretty-printed SQL.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Zenletia.JavaScript.AST;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlSetStatementTransformer : TSqlBaseTransformer<TSqlSetStatement, TSqlToJSContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Lowest;
    protected override void Transform(TSqlSetStatement node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        JSEmptyStat jsStat = Js.EmptyStat();
        List<string> comments = new List<string>();
        comments.Add(EwiProcessor.ProcessEWI(node, ctx, IssueName.UnsupportedSetCommand, true, "SET"));
        comments.Add(node.PrettyPrint(locator: ctx.CurrentFileLocator));
        // The helper returns the statement carrying the comments, so the reassigned value is the
        // one added to the target.
        jsStat = NodeCommentsUtils.ApplyBlockCommentToSqlNodeAbove(comments, jsStat, "");
        target.Add(jsStat);
    }
}
