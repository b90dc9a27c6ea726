/*
 * Turns a PL/SQL cursor definition into a JavaScript `let` statement of the form `let name = new
 * CURSOR(query, (params) => bindings)`. Transform sorts the already-transformed child results into
 * the cursor name, the parameter list and an optional `EXEC` call. GetTransformedQueryAndBindings
 * then takes the query and bindings from that call, or, if there is none, transforms the original
 * select query itself. The bindings become the body of an arrow function over the cursor
 * parameters, so they are evaluated only when that function is called.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;

namespace Miberia.Snow.OraToSnow
{
	[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
	public class OraPlCursorDefinitionTransformer : OraScopeTransformAstDelegate<OraPlCursorDefinition, Miberia.Snow.OraToSnow.OraToJsContext>
	{
		private readonly IdentifierConverter ProceduralIdentifierConverter;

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

		/// <summary>
		/// MEF fills this constructor with the converter exported under the contract name
		/// "ProceduralIdentifierConverter".
		/// </summary>
		[ImportingConstructor]
		public OraPlCursorDefinitionTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
		{
			this.ProceduralIdentifierConverter = proceduralIdentifierConverter;
		}

		protected override bool Transform(OraPlCursorDefinition node, ref PostfixResult postfixResult, Miberia.Snow.OraToSnow.OraToJsContext context, out ICompound result)
		{
			// The cursor node's comments are captured before the new tree is built and are
			// attached to the finished statement at the end.
			Dictionary<CommentPos, List<IComment>> nodeComments = CommentUtils.CopyNodeComments<OraPlCursorDefinition>(node, EmbeddedCommentsBehavior.SafeLeft, null, null);
			// Registers the CURSOR helper generator, which the `new CURSOR(...)` expression built
			// below depends on.
			context.HelpersManager.AddHelperGenerator<OraToJsContext>("CURSOR", OraCursorHelperGenerator.Instance.GetCursorHelper);
			JSSingleAccess cursorName = null;
			JSArgList parameters = Js.ArgList(null, default(Comments));
			JSExpressionStat execStatement = null;
			// Only the first single access becomes the cursor name, and later ones are ignored.
			// The last argument list wins. Expression statements are kept only if they are EXEC
			// calls. With no argument list, parameters stays empty and the arrow function takes no
			// arguments.
			for (int i = 0; i < postfixResult.Count; i++)
			{
				ICompound value = postfixResult[i];
				JSSingleAccess singleAccess;
				if ((singleAccess = (value as JSSingleAccess)) == null)
				{
					JSArgList argList;
					if ((argList = (value as JSArgList)) == null)
					{
						JSExpressionStat expressionStat;
						if ((expressionStat = (value as JSExpressionStat)) != null && IsExecQuery(expressionStat))
						{
							execStatement = expressionStat;
						}
					}
					else
					{
						parameters = argList;
					}
				}
				else if (cursorName == null)
				{
					cursorName = singleAccess;
				}
			}
			// embeddedContext is set only when the original query is transformed here. It stays
			// null on the EXEC path.
			this.GetTransformedQueryAndBindings(execStatement, node.SelectQuery, context, out JSExpr query, out JSExpr bindings, out OraEmbeddedStatementContext embeddedContext);
			JSArrowFunction bindingsFunction = Js.ArrowFunction(parameters, bindings, null, default(Comments));
			JSArgList cursorArguments = JSEmitExt.ArgList(Js, new JSExpr[2]
			{
				query,
				bindingsFunction
			});
			JSNewObject expr = Js.NewObject(Js.SingleAccess("CURSOR"), cursorArguments, default(Comments));
			JSVarInit init = Js.VarInit(expr, default(Comments));
			// cursorName is dereferenced here, so a single-access child result is required.
			JSVarDeclarator declarator = Js.VarDeclarator(cursorName.Name, init);
			context.PreserveEwisDecoration(cursorName, declarator);
			JSVarStat varStat = JSEmitExt.VarStat(Js, VarDeclarationKeyword.Let, new JSVarDecl[1]
			{
				declarator
			});
			// On the EXEC path, that statement's comments are also kept on the generated
			// declaration.
			if (execStatement != null)
			{
				Dictionary<CommentPos, List<IComment>> comments = CommentUtils.CopyNodeComments<JSExpressionStat>(execStatement, EmbeddedCommentsBehavior.SafeLeft, null, null);
				varStat = varStat.AddOriginalComments(comments);
			}
			OraCursorHelperGenerator.Instance.AddStatementHasMissingDependenciesWarning(varStat, embeddedContext);
			result = varStat.AddOriginalComments(nodeComments);
			return true;
		}

		/// <summary>
		/// Returns true only for a call whose callee is a plain identifier named EXEC. A member
		/// call such as `a.EXEC()` does not count.
		/// </summary>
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

		/// <summary>
		/// The casts rely on IsExecQuery having already matched a call. The first argument is the
		/// query. The second is the bindings, or an empty array literal if only one argument
		/// exists. Any further arguments are ignored.
		/// </summary>
		private void GetStatementAndBindings(JSExpressionStat stat, out JSExpr query, out JSExpr bindings)
		{
			JSArgList argList = (JSArgList)((JSCall)stat.Expr).Arguments;
			query = argList.Arguments.First;
			bindings = ((argList.Arguments.Count == 1) ? Js.ArrayLiteral(null, default(Comments)) : argList.Arguments[1]);
		}

		private void GetTransformedQueryAndBindings(JSExpressionStat transformedSubquery, SqlSubQuery originalSubquery, Miberia.Snow.OraToSnow.OraToJsContext context, out JSExpr resultQuery, out JSExpr bindings, out OraEmbeddedStatementContext embeddedContext)
		{
			embeddedContext = null;
			if (transformedSubquery != null)
			{
				GetStatementAndBindings(transformedSubquery, out resultQuery, out bindings);
				return;
			}
			SqlCompound node = OraToSnowTransformationUtils.TransformNodeToSnow(originalSubquery, context, out embeddedContext);
			// The transformed node is pretty-printed, trimmed and wrapped in a backtick template
			// literal, so multi-line SQL stays intact.
			resultQuery = Js.Literal(CommonUtils.PrettyPrint(node, context.CurrentFileLocator, true, false, null).Trim(), QuoteType.BackTick);
			bindings = Js.ArrayLiteral(embeddedContext?.Bindings, default(Comments));
		}
	}
}
