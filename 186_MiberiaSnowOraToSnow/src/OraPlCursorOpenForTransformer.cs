/*
 * Rewrites `OPEN cursor FOR ...` into the expression statement `cursor.OPEN({ query: ..., binds:
 * ... })`. Transform sorts the child results into the cursor name, a FOR value expression, USING
 * items and an optional `EXEC` call. GetValuePropertyAssignment builds the `query` property and
 * reports any bindings it found. ShouldAddBindingArray and GetBindings then decide whether a
 * `binds` property is added and what it holds.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
	[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
	public class OraPlCursorOpenForTransformer : OraBaseTransformAstDelegate<OraPlOpenForStatement, Miberia.Snow.OraToSnow.OraToJsContext>
	{
		public override PriorityLevel SCPriority
		{
			get
			{
				return unchecked((PriorityLevel)(-10));
			}
		}

		protected override ICompound DefaultValue
		{
			get
			{
				return JSDefaults.DefaultStatement;
			}
		}

		protected override bool Transform(OraPlOpenForStatement node, ref PostfixResult postfixResult, Miberia.Snow.OraToSnow.OraToJsContext context, out ICompound result)
		{
			Dictionary<CommentPos, List<IComment>> nodeComments = CommentUtils.CopyNodeComments<OraPlOpenForStatement>(node, EmbeddedCommentsBehavior.SafeLeft, null, null);
			JSSingleAccess cursorName = null;
			JSExpr forValueExpr = null;
			JSArrayLiteral usingItems = null;
			JSExpressionStat execStatement = null;
			// The first single access is the cursor name, and a second one becomes the FOR value.
			// Array literals are tested before the general JSExpr case, so they always go to
			// usingItems. Any other expression becomes the FOR value. Expression statements are
			// kept only if they are EXEC calls.
			for (int i = 0; i < postfixResult.Count; i++)
			{
				ICompound value = postfixResult[i];
				JSSingleAccess singleAccess;
				if ((singleAccess = (value as JSSingleAccess)) == null)
				{
					JSArrayLiteral arrayLiteral;
					if ((arrayLiteral = (value as JSArrayLiteral)) == null)
					{
						JSExpr expr;
						if ((expr = (value as JSExpr)) == null)
						{
							JSExpressionStat expressionStat;
							if ((expressionStat = (value as JSExpressionStat)) != null && IsExecQuery(expressionStat))
							{
								execStatement = expressionStat;
							}
						}
						else
						{
							forValueExpr = expr;
						}
					}
					else
					{
						usingItems = arrayLiteral;
					}
				}
				else if (cursorName != null)
				{
					forValueExpr = singleAccess;
				}
				else
				{
					cursorName = singleAccess;
				}
			}
			// This call also sets transformedBindings and embeddedContext, which the binds
			// decision below reads.
			List<JSPropertyAssignment> list = new List<JSPropertyAssignment>
			{
				GetValuePropertyAssignment(node, context, forValueExpr, execStatement, out JSExpr transformedBindings, out OraEmbeddedStatementContext embeddedContext)
			};
			// `binds` is left out only when there is no USING clause, no EXEC bindings and no
			// non-empty embedded bindings.
			if (ShouldAddBindingArray(node, embeddedContext?.Bindings, transformedBindings))
			{
				JSExpr bindingsValue = GetBindings(transformedBindings, usingItems, embeddedContext);
				JSNameValuePropertyAssignment item = Js.NameValuePropertyAssignment(Js.PropertyName("binds"), bindingsValue, default(Comments));
				list.Add(item);
			}
			JSObjectLiteral options = Js.ObjectLiteral(list, default(Comments));
			JSExprMemberAccess openAccess = Js.ExprMemberAccess(cursorName, "OPEN", default(Comments));
			JSCall openCall = Js.Call(openAccess, JSEmitExt.ArgList(Js, new JSExpr[1]
			{
				options
			}));
			JSExpressionStat statement = Js.ExpressionStat(openCall, true).AddOriginalComments(nodeComments);
			if (execStatement != null)
			{
				Dictionary<CommentPos, List<IComment>> comments = CommentUtils.CopyNodeComments<JSExpressionStat>(execStatement, EmbeddedCommentsBehavior.SafeLeft, null, null);
				statement = statement.AddOriginalComments(comments);
			}
			// embeddedContext is non-null only when ForValue was transformed inside
			// GetValuePropertyAssignment.
			OraCursorHelperGenerator.Instance.AddStatementHasMissingDependenciesWarning(statement, embeddedContext);
			result = statement;
			return true;
		}

		/// <summary>
		/// The query source is chosen in this order: an explicit FOR value expression, then the
		/// first argument of an EXEC call, then a fresh transformation of the query alternative of
		/// node.ForValue.
		/// </summary>
		private JSNameValuePropertyAssignment GetValuePropertyAssignment(OraPlOpenForStatement node, Miberia.Snow.OraToSnow.OraToJsContext ctx, JSExpr forValueExpr, JSExpressionStat transformedSubquery, out JSExpr transformedBindings, out OraEmbeddedStatementContext embeddedContext)
		{
			embeddedContext = null;
			transformedBindings = null;
			JSPropertyName x = Js.PropertyName("query");
			if (forValueExpr != null)
			{
				return Js.NameValuePropertyAssignment(x, forValueExpr, default(Comments));
			}
			if (transformedSubquery != null)
			{
				JSArgList argList = (JSArgList)((JSCall)transformedSubquery.Expr).Arguments;
				// Unlike the cursor definition transformer, a single-argument EXEC leaves bindings
				// null rather than an empty array, so that ShouldAddBindingArray can tell that no
				// bindings were given.
				transformedBindings = ((argList.Arguments.Count == 1) ? null : argList.Arguments[1]);
				return Js.NameValuePropertyAssignment(x, argList.Arguments.First, default(Comments));
			}
			Choice<SqlQuery, SqlExpr> forValue = node.ForValue;
			SqlCompound transformedQuery = OraToSnowTransformationUtils.TransformNodeToSnow(forValue.Value1, ctx, out embeddedContext);
			// Only this path sets embeddedContext. The printed SQL is trimmed and emitted as a
			// backtick literal.
			return Js.NameValuePropertyAssignment(x, Js.Literal(CommonUtils.PrettyPrint(transformedQuery, ctx.CurrentFileLocator, true, false, null).Trim(), QuoteType.BackTick), default(Comments));
		}

		/// <summary>
		/// With a USING clause or EXEC bindings, this returns true. Otherwise it depends on the
		/// embedded bindings: `[a]` gives true, while null or an empty list gives false.
		/// </summary>
		private bool ShouldAddBindingArray(OraPlOpenForStatement node, List<JSExpr> bindings, JSExpr transformedBindings)
		{
			Option<SqlUsing> usingClause = node.UsingClause;
			if (!usingClause.HasValue && transformedBindings == null)
			{
				if (bindings != null)
				{
					return bindings.Any();
				}
				return false;
			}
			return true;
		}

		private bool IsExecQuery(JSExpressionStat expressionStat)
		{
			JSCall call = expressionStat.Expr as JSCall;
			if (call != null)
			{
				JSSingleAccess method = call.Method as JSSingleAccess;
				if (method != null)
				{
					return method.Name.Text == "EXEC";
				}
			}
			return false;
		}

		private JSExpr GetBindings(JSExpr transformedBindings, JSArrayLiteral usingItems, OraEmbeddedStatementContext context)
		{
			// The bindings are taken in this order: EXEC bindings, then the USING array, then an
			// array built from the embedded statement's bindings.
			return transformedBindings ?? (usingItems ?? Js.ArrayLiteral(context.Bindings, default(Comments)));
		}
	}
}
