/*
 * Turns a T-SQL RAISERROR statement into a JavaScript call to a RAISERROR helper. The call is
 * built from the statement's first three arguments, each translated by its expression kind. The
 * translated arguments and the whole argument list are marked as transformed. After the children
 * are visited, the generator that creates the RAISERROR helper is registered with the context's
 * helpers manager.
 */
using Miberia.Snow.TSqlToSnow.Utils;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Assessment.AssessmentMode;
using System.Collections.Generic;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Procedure
{
	[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
	public class TSqlRaiserrorTransformer : TSqlBaseTransformer<TSqlRaiserrorStatement, TSqlToJSContext>
	{
		private readonly Common.IProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;
		private readonly TSqlRaiserrorHelperGenerator raiserrorHelperGenerator;

		[ImportingConstructor]
		public TSqlRaiserrorTransformer(Common.IProcedureVariableTransformationProvider procedureVariableTransformationProvider,
			TSqlRaiserrorHelperGenerator raiserrorHelperGenerator)
		{
			ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
			this.raiserrorHelperGenerator = raiserrorHelperGenerator;
		}

		protected override void Transform(TSqlRaiserrorStatement node, IBuilderSlot target, TSqlToJSContext ctx)
		{
			var emit = JSEmit.Instance;
			var translatedArguments = GetTranslatedArguments(node.Arguments, ctx);

			var jsCall = emit.Call(
				emit.SingleAccess("RAISERROR"),
				emit.ArgList(translatedArguments));

			// Marks the whole argument list; the loop has already marked each of the three
			// arguments one by one.
			node.Arguments.MarkTransformation(ctx);
			target.Add(emit.ExpressionStat(jsCall, true));
		}

		protected override void AfterChildren(TSqlRaiserrorStatement node, TSqlToJSContext ctx)
		{
			ctx.HelpersManager.AddHelperAdderMethod<TSqlToJSContext>("RAISERROR", raiserrorHelperGenerator.CreateRaiserrorHelper);
		}

		private List<JSExpr> GetTranslatedArguments(SqlArgumentList arguments, TSqlToJSContext ctx)
		{
			var translatedArgumentLists = new List<JSExpr>();
			// Only the first three arguments are translated and passed, matching RAISERROR's
			// message, severity and state.
			for (int i = 0; i < 3; i++)
			{
				SqlArgumentBase argument = arguments.Arguments[i];
				translatedArgumentLists.Add(TranslateArgument(argument, ctx));
				argument.MarkTransformation(ctx, overrideDecoration: true);
			}
			return translatedArgumentLists;
		}

		private JSExpr TranslateArgument(SqlArgumentBase argument, TSqlToJSContext ctx)
		{
			// N-prefixed literals are matched first, so N'Failed' becomes Failed; other literals
			// only lose surrounding quotes, so 16 passes through as 16, and @ variables become a
			// reference to their transformed name.
			return argument.GetExpr() switch
			{
				SqlNLiteralExpr e => JSEmit.Instance.Literal(e.LiteralValue.Text.TrimStart('N').Trim('\'')),
				TSqlAtNameExpr e => JSEmit.Instance.SingleAccess(ProcedureVariableTransformationProvider.TransformName(e, ctx)),
				SqlLiteralExpr e => JSEmit.Instance.Literal(e.Literal.Text.Trim('\'')),
				_ => throw new System.NotImplementedException($"{argument.GetExpr().GetType()} argument type is not supported yet.")
			};
		}
	}
}
