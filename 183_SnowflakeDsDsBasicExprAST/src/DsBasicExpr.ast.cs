/*
 * Registers the DsBasicExpr language with the shared language-services base: its name, comment
 * syntax, line-end characters, node-type table and pretty printer. The static constructor creates
 * the single Instance and then runs Init, which registers the count of non-compound node kinds.
 * CreateLanguageSetup describes the fifteen compound node kinds, their names, their indices and
 * the sets they belong to. The pretty-printer template is read on its first request and cached
 * after that.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.Ds.DsBasicExpr.Tools.PrettyPrinter;
using Miberia.Common;
using Miberia.Common.Text;


namespace Snowflake.Ds.DsBasicExpr.AST {
	public enum Keyword {
	And, Or, Not, Cat, Match, Matches, Eq, Ne, Lt, Gt, Le, Ge, Operator, If, Then, 
	Else, MatchKeyword, Is, Null
	}
	public enum LiteralKind {
	Integer, RealNumber, ScientificNumber, SingleQuoteString, DoubleQuoteString, BackslashString
	}
	public enum Operator {
	Plus, Minus, Multiply, Divide, Power, DoubleStar, Concat, Eq, NotEq, Hash, LtGt, GtLt, 
	Lt, Gt, Le, Ge, EqLt, GtEq, HashGt, HashLt, Ampersand, Exclamation, Operator, PlusEq, 
	MinusEq, ColonEq
	}
	public enum Punctuator {
	Lpar, Rpar, Lbrack, Rbrack, Langle, Rangle, Comma, Semicolon, Colon
	}
	public partial class DsBasicExprLanguageServices : LanguageServices {
		/// <summary>The name of the language and the prefix of its node names.</summary>
		public const string DsBasicExpr = "DsBasicExpr";

		public static DsBasicExprLanguageServices Instance;
		internal static Nil InitToken;

		/// <summary>
		/// Runs once, before the type is first used. Instance is assigned before Init runs, so the
		/// shared object already exists when registration happens.
		/// </summary>
		static DsBasicExprLanguageServices () {
			Instance = new DsBasicExprLanguageServices();
			InitToken = Init();
		}

		protected override string InitName { get { return DsBasicExpr; } }

		protected override ImmutableArray<string> InitLineCommentMarks () {
			// Any of these four markers starts a line comment. Because no block markers are
			// returned below, a comment cannot span more than one line.
			return ImmutableArray.Create("*", "!", "REM", "$*");
		}

		protected override ImmutableArray<(string, string)> InitBlockCommentMarks () {
			return ImmutableArray<(string, string)>.Empty;
		}

		protected override (string, string, string) InitCommentedAstMarks () {
			// Commented-out AST regions begin and end with "#", with no auxiliary prefix.
			return (Start: "#", End: "#", AuxPrefix: null);
		}

		protected override EolFinder CreateEolFinder () {
			// The line-end characters are carriage return, line feed, next-line (U+0085), line
			// separator (U+2028) and paragraph separator (U+2029).
			return new EolFinder(true, false, new char[] {'\r', '\n', '\u0085', '\u2028', '\u2029'});
		}

		[ExcludeFromCodeCoverage]
		static ref LanguageSetup CreateLanguageSetup ([UnscopedRef] out LanguageSetup setup) {
			// Entries 0 to 14 are singleton sets for the compound kinds, in compNames order.
			// Entries 15 to 20 are singletons for the six token kinds. After them come one set of
			// all tokens, one of all compounds, and one of every compound except Prog.
			int[][] compSets = new[] {
				new[] {DsBasicExprTaggedConstants.Prog},
				new[] {DsBasicExprTaggedConstants.AtVariable},
				new[] {DsBasicExprTaggedConstants.BinaryExpr},
				new[] {DsBasicExprTaggedConstants.Call},
				new[] {DsBasicExprTaggedConstants.DynArrayAccess},
				new[] {DsBasicExprTaggedConstants.IdentRef},
				new[] {DsBasicExprTaggedConstants.IfExpression},
				new[] {DsBasicExprTaggedConstants.KeywordBinaryExpr},
				new[] {DsBasicExprTaggedConstants.LiteralExpr},
				new[] {DsBasicExprTaggedConstants.MatchExpr},
				new[] {DsBasicExprTaggedConstants.NestedExpr},
				new[] {DsBasicExprTaggedConstants.Not},
				new[] {DsBasicExprTaggedConstants.NullPredicate},
				new[] {DsBasicExprTaggedConstants.SubstringAccess},
				new[] {DsBasicExprTaggedConstants.UnaryExpr},
				new[] {DsBasicExprTaggedConstants.Comma},
				new[] {DsBasicExprTaggedConstants.Ident},
				new[] {DsBasicExprTaggedConstants.Keyword},
				new[] {DsBasicExprTaggedConstants.Literal},
				new[] {DsBasicExprTaggedConstants.Operator},
				new[] {DsBasicExprTaggedConstants.Punctuator},
				new[] {DsBasicExprTaggedConstants.Punctuator, DsBasicExprTaggedConstants.Comma, DsBasicExprTaggedConstants.Ident, DsBasicExprTaggedConstants.Keyword, DsBasicExprTaggedConstants.Literal, DsBasicExprTaggedConstants.Operator},
				new[] {DsBasicExprTaggedConstants.Prog, DsBasicExprTaggedConstants.AtVariable, DsBasicExprTaggedConstants.BinaryExpr, DsBasicExprTaggedConstants.Call, DsBasicExprTaggedConstants.DynArrayAccess, DsBasicExprTaggedConstants.IdentRef, DsBasicExprTaggedConstants.IfExpression, DsBasicExprTaggedConstants.KeywordBinaryExpr, DsBasicExprTaggedConstants.LiteralExpr, DsBasicExprTaggedConstants.MatchExpr, DsBasicExprTaggedConstants.NestedExpr, DsBasicExprTaggedConstants.Not, DsBasicExprTaggedConstants.NullPredicate, DsBasicExprTaggedConstants.SubstringAccess, DsBasicExprTaggedConstants.UnaryExpr},
				new[] {DsBasicExprTaggedConstants.AtVariable, DsBasicExprTaggedConstants.BinaryExpr, DsBasicExprTaggedConstants.Call, DsBasicExprTaggedConstants.DynArrayAccess, DsBasicExprTaggedConstants.IdentRef, DsBasicExprTaggedConstants.IfExpression, DsBasicExprTaggedConstants.KeywordBinaryExpr, DsBasicExprTaggedConstants.LiteralExpr, DsBasicExprTaggedConstants.MatchExpr, DsBasicExprTaggedConstants.NestedExpr, DsBasicExprTaggedConstants.Not, DsBasicExprTaggedConstants.NullPredicate, DsBasicExprTaggedConstants.SubstringAccess, DsBasicExprTaggedConstants.UnaryExpr},
			};
			// Left at its default, so the setup carries no descendants table.
			int[] descInfo = default;
			// compNames and compMap must stay in step: each name's value in compMap is its
			// position in compNames. For example, "Call" is index 3 in both.
			string[] compNames = new[] {"Prog", "AtVariable", "BinaryExpr", "Call", "DynArrayAccess", "IdentRef", "IfExpression", "KeywordBinaryExpr", "LiteralExpr", "MatchExpr", "NestedExpr", "Not", "NullPredicate", "SubstringAccess", "UnaryExpr"};
			Dictionary<string, int> compMap = new() {
				{ "Prog", 0 },
				{ "AtVariable", 1 },
				{ "BinaryExpr", 2 },
				{ "Call", 3 },
				{ "DynArrayAccess", 4 },
				{ "IdentRef", 5 },
				{ "IfExpression", 6 },
				{ "KeywordBinaryExpr", 7 },
				{ "LiteralExpr", 8 },
				{ "MatchExpr", 9 },
				{ "NestedExpr", 10 },
				{ "Not", 11 },
				{ "NullPredicate", 12 },
				{ "SubstringAccess", 13 },
				{ "UnaryExpr", 14 },
			};

			setup = default;
			setup.Parent = null;
			setup.Extent = 0;
			// Counting from zero, 20 is the last index across the 15 compound kinds and the six
			// non-compound kinds registered in Init, 21 kinds in all.
			setup.LastNodeType = 20;
			setup.CompoundSets = compSets;
			setup.DescendantsInfo = descInfo;
			setup.CompoundNames = compNames;
			setup.CompoundMap = compMap;
			setup.Prefix = DsBasicExpr;
			return ref setup;
		}

		[ExcludeFromCodeCoverage]
		static Nil Init () {
			// Six matches the number of token kinds in compSets: Comma, Ident, Keyword, Literal,
			// Operator and Punctuator.
			RegisterNonCompoundCount(6);
			return default;
		}

		[ExcludeFromCodeCoverage]
		protected override TemplateReader GetTemplateReader () => new DsBasicExprTemplateReader();

		[ExcludeFromCodeCoverage]
		public override SingleLanguageTemplate GetPrettyPrinterTemplate () {
			// Because of ??=, "DsBasicExprTemplate.pp" is read only on the first call; later calls
			// return the cached template.
			return template ??= base.ReadTemplate<DsBasicExprPrettyPrinter>("DsBasicExprTemplate.pp");
		}

		[ExcludeFromCodeCoverage]
		protected override void OnLanguageSetUpdated () {
			DsBasicExprPrettyPrinter.Reset();
		}

		[ExcludeFromCodeCoverage]
		public override IPrettyPrinter PrettyPrinter => DsBasicExprPrettyPrinter.Instance;
	}
}
