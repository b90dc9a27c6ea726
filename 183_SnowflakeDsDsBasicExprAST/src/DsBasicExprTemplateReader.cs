/*
 * Supplies the base TemplateReader with a table, built in the Setup override, that maps node
 * category names to the DsBasicExprConstants kinds in each category. The parameterless constructor
 * adds nothing beyond base().
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Snowflake.Ds.DsBasicExpr.AST
{
	[ExcludeFromCodeCoverage]
	public class DsBasicExprTemplateReader : TemplateReader
	{
		protected override System.Collections.Generic.Dictionary<string, int[]> Setup()
		{
			// Dictionary.Add throws on a duplicate key, so each category name may be added only
			// once.
			var defs_exp_cons = new System.Collections.Generic.Dictionary<string, int[]>();
			// Comma appears here and again directly in Atom, so a single kind can belong to
			// several categories.
			defs_exp_cons.Add("Punctuator", new int[1]
			{
				DsBasicExprConstants.Comma
			});
			// The sized initializers fix each array's length, so adding a kind also means raising
			// the size or the code won't compile.
			defs_exp_cons.Add("Atom", new int[6]
			{
				DsBasicExprConstants.Punctuator,
				DsBasicExprConstants.Comma,
				DsBasicExprConstants.Ident,
				DsBasicExprConstants.Keyword,
				DsBasicExprConstants.Literal,
				DsBasicExprConstants.Operator
			});
			// Compound is Prog followed by exactly the fourteen Expression kinds, so Expression
			// equals Compound without Prog.
			defs_exp_cons.Add("Compound", new int[15]
			{
				DsBasicExprConstants.Prog,
				DsBasicExprConstants.AtVariable,
				DsBasicExprConstants.BinaryExpr,
				DsBasicExprConstants.Call,
				DsBasicExprConstants.DynArrayAccess,
				DsBasicExprConstants.IdentRef,
				DsBasicExprConstants.IfExpression,
				DsBasicExprConstants.KeywordBinaryExpr,
				DsBasicExprConstants.LiteralExpr,
				DsBasicExprConstants.MatchExpr,
				DsBasicExprConstants.NestedExpr,
				DsBasicExprConstants.Not,
				DsBasicExprConstants.NullPredicate,
				DsBasicExprConstants.SubstringAccess,
				DsBasicExprConstants.UnaryExpr
			});
			defs_exp_cons.Add("Expression", new int[14]
			{
				DsBasicExprConstants.AtVariable,
				DsBasicExprConstants.BinaryExpr,
				DsBasicExprConstants.Call,
				DsBasicExprConstants.DynArrayAccess,
				DsBasicExprConstants.IdentRef,
				DsBasicExprConstants.IfExpression,
				DsBasicExprConstants.KeywordBinaryExpr,
				DsBasicExprConstants.LiteralExpr,
				DsBasicExprConstants.MatchExpr,
				DsBasicExprConstants.NestedExpr,
				DsBasicExprConstants.Not,
				DsBasicExprConstants.NullPredicate,
				DsBasicExprConstants.SubstringAccess,
				DsBasicExprConstants.UnaryExpr
			});
			return defs_exp_cons;
		}

		public DsBasicExprTemplateReader()
			: base()
		{
		}
	}
}
