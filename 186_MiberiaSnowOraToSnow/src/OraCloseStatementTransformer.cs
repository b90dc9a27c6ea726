/*
 * Rewrites a cursor CLOSE statement as a JavaScript expression statement that calls CLOSE() on the
 * converted cursor expression. Comments are copied off the SQL node before the call is built, then
 * reattached to the new statement.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraCloseStatementTransformer : OraBaseTransformAstDelegate<SqlCloseStatement, OraToJsContext>
{
	public override PriorityLevel SCPriority => PriorityLevel.Low;

	protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

	protected override bool Transform(SqlCloseStatement node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
	{
		Dictionary<CommentPos, List<IComment>> comments = CommentUtils.CopyNodeComments<SqlCloseStatement>(node, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);
		// The first converted child must be the cursor expression. An empty result or a non-JSExpr
		// child throws.
		JSExpr arg = (JSExpr)postfixResult[0];
		// If the cursor converts to the identifier c1, this builds c1.CLOSE() with no arguments.
		JSCall closeCall = Js.Call(Js.ExprMemberAccess(arg, (JSIdent)"CLOSE", default(Comments)), Js.ArgList(null, default(Comments)));
		result = NodeCommentsUtils.AddOriginalComments<JSExpressionStat>(Js.ExpressionStat(closeCall, true, default(Comments)), comments, null);
		return true;
	}
}
