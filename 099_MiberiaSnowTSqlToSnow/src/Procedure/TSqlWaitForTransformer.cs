/*
 * Translates WAITFOR into JavaScript that runs a SYSTEM$WAIT call. This applies only to a DELAY
 * whose expression is a literal, parses to an exact duration, and is a whole number of seconds.
 * Any other form gets an empty JavaScript statement, topped by a block comment holding a
 * WaitForNotMappable issue and the pretty-printed source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlWaitForTransformer : TSqlBaseTransformer<TSqlWaitFor, TSqlToJSContext>
{
    protected override void Transform(TSqlWaitFor node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // The checks run in order, and the first failure falls back. The tick check rejects
        // fractions: 1.5 seconds is 15,000,000 ticks, and 15,000,000 % 10,000,000 leaves
        // 5,000,000.
        if (node.Item is not TSqlWaitForTimeOrDelay timeItem ||
            timeItem.TimeOrDelay.Kind != Miberia.Transact.Sql.Ast.Keyword.Delay ||
            timeItem.Expression is not SqlLiteralExpr literalExpr ||
            !TSqlWaitForUtilities.TryGetExactSystemWaitDuration(literalExpr, out var timeSpan) ||
            timeSpan.Ticks % TimeSpan.TicksPerSecond != 0)
        {
            this.AddEmptyStatWithEwi(node, target, ctx);
            return;
        }

        // Conversion is exact after the tick check; for example, a 5-second delay gives
        // SYSTEM$WAIT(5).
        var timeInSeconds = Convert.ToInt32(timeSpan.TotalSeconds);
        var args = new SqlArgumentBase[] { SqlEmit.Instance.Argument(SqlEmit.Instance.LiteralExpr(timeInSeconds)) }.ToSeq<SqlArgumentBase, SqlComma>();
        var argList = Sql.ArgumentList(args);
        var systemWaitFunctionExpr = Sql.FunctionExpr(TSql.SingleNameExpr("SYSTEM$WAIT"), argList);
        // The embedded context copies file location, code-unit hierarchy and assessment setup from
        // the JavaScript context, so the generated statement is tracked against the same source.
        var embeddedContext = new TSqlEmbeddedStatementContext(EwiProcessor, LocationService, null)
        {
            CurrentFileLocator = ctx.CurrentFileLocator,
            CodeUnitInformationHierarchy = ctx.CodeUnitInformationHierarchy,
            AssessmentSetup = ctx.AssessmentSetup,
        };
        TSqlToJsTransformationUtilities.Instance.AddJsStatementCheckingParameters(systemWaitFunctionExpr, target, embeddedContext);
    }

    private void AddEmptyStatWithEwi(TSqlWaitFor node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        var emptyStatement = JSEmit.Instance.EmptyStat();
        var commentInfo = new List<string>();
        var ewiComment = this.EwiProcessor.ProcessEWI(node, ctx, IssueName.WaitForNotMappable, true, "WAIT FOR");
        commentInfo.Add(ewiComment);
        // The second comment line is the original WAITFOR text, kept above the empty statement.
        commentInfo.Add(CommonUtils.PrettyPrint(node, ctx.CurrentFileLocator));
        emptyStatement = NodeCommentsUtils.ApplyBlockCommentToSqlNodeAbove(commentInfo, emptyStatement);

        TargetUtils.Add(target, emptyStatement);
    }
}
