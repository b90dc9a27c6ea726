/*
 * Converts SQL function calls, and bare names that resolve to user-defined functions, into
 * JavaScript. It does not apply when the parent is a SELECT body with an INTO clause. Child
 * traversal is skipped, so the whole source node is converted in one step. Some calls are replaced
 * by a JavaScript null that carries the original SQL as a block comment plus a CollectionMethod
 * EWI. All other calls go through the exec helper. Either way, an interpolated-expression
 * decoration is saved for the node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using static Zenletia.JavaScript.AST.JSEmitExt;
using static Miberia.AnsiSql.AST.SqlEmit;
using static Miberia.Snow.Common.NameManipulationUtils;
using static Miberia.Snow.OraToSnow.OraCollectionHelper;

namespace Miberia.Snow.OraToSnow
{
	[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
	public class OraFunctionExprTransformer : OraBaseTransformAstDelegate<SqlExpr, OraToJsContext>
	{
		public override PriorityLevel SCPriority => PriorityLevel.Low;

		protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

		protected override bool IsApplicable(SqlExpr delegator, OraToJsContext context)
		{
			//ignore select into statement which is handled in the delegate for selects
			if (context.Parent is SqlSelectBody { IntoClause: {} })
			{
				return false;
			}

			// Because && binds tighter than ||, every SqlFunctionExpr qualifies, while a name
			// expression qualifies only when the resolver identifies it as a user-defined
			// function.
			return delegator is SqlFunctionExpr
				|| NameManipulationUtils.IsNameExpr(delegator) // For handling cases where the function does not have parenthesis
				&& OraUdfTransformationService.IsUserDefinedFunction(delegator as SqlExprName, context, context.SymbolResolver);

		}
        protected override void BeforeChildren(SqlExpr node, OraToJsContext context)
        {
            // Children are not visited, so postfixResult is not consulted in Transform; the
            // original SQL node is used directly.
            context.Visitor.SkipChildren();
        }

        protected override bool Transform(SqlExpr node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
		{
			// For a function call, the check uses the function's name; for a bare name, it uses
			// the node itself.
			if (ShouldBeCommented((node as SqlFunctionExpr)?.Name ?? node, context.SymbolResolver))
			{
				var newNode = Js.Null();

				// The pretty-printed source SQL becomes a block comment above the null literal,
				// keeping the original text visible in the output.
				newNode = NodeCommentsUtils.ApplyBlockCommentToNodeAbove(
					CommonUtils.PrettyPrint(node, context.CurrentFileLocator), newNode, "");

				result = newNode;

				// The EWI is added only when an EwiProcessor is present.
				EwiProcessor?.AddEwiDecoration(result, node, context, IssueName.CollectionMethod);
			}
			else
			{
				var delegateNode = ConvertNodeToFunction(node);
				result = OraExecHelperGenerator.Instance.GetExecFirstElement(delegateNode, context);
			}

			context.SaveInterpolatedExpressionDecoration(node, result);

			return true;
		}

		/// <summary>
		/// Wraps a bare name as a function call with null arguments, so the exec helper always
		/// receives the call form. Nodes that are already calls are returned unchanged.
		/// </summary>
		private SqlExpr ConvertNodeToFunction(SqlExpr node)
		{
			if (node is SqlExprName name)
			{
				return SqlEmit.Instance.FunctionExpr(name, null);
			}
			return node;
		}
	}
}
