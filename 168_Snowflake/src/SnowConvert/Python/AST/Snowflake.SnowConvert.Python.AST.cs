/*
 * Configures the Python language for the shared AST, comment and pretty-printing machinery by
 * overriding LanguageServices hooks. The hooks return the language name, comment marks, an
 * end-of-line finder, a template reader, a pretty-printer template and a pretty printer. A private
 * static method fills a LanguageSetup with three parallel tables and returns it by reference: rows
 * of PyTaggedConstants values, 278 compound names, and a map from name to index. The static
 * constructor builds Instance and then runs Init, which registers a non-compound count of 30. The
 * template is read on first use and cached, and a language-set update resets PyPrettyPrinter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Common.Text;
using Snowflake.SnowConvert.Python.Tools.PrettyPrinter;

namespace Snowflake.SnowConvert.Python.AST
{
	using LanguageSetup = LanguageServices.LanguageSetup;

	/// <summary>
	/// Python Language Services
	/// </summary>
	[ExcludeFromCodeCoverage
	]
	public class PyLanguageServices : LanguageServices
	{
		/// <summary>
		/// Used to initialize this name of the language.
		/// </summary>
		protected  override string InitName
		{
			// Returns the same literal on every read and depends on no state, so the name is fixed
			// for every instance of this class.
			get { return "Python"; }
		}

		/// <summary>
		/// Supplies the markers that start a comment running to the end of the line. Only one
		/// marker is returned, the Python hash sign.
		/// </summary>
		protected override ImmutableArray<string> InitLineCommentMarks()
		{
			// ImmutableArray.Create builds a new one-element immutable array on each call, so no
			// caller can change the set of marks by writing into the result.
			return ImmutableArray.Create("#");
		}
		
		/// <summary>
		/// Supplies the opening and closing pairs for comments that span lines. Python has no block
		/// comment syntax, but a lone triple-quoted string is commonly used that way, so the pair
		/// uses three-quote text.
		/// </summary>
		protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
		{
			// Both tuple elements are the same three-character text, and only the single-quote
			// form appears. A triple double-quote string is not given as a block mark here, so
			// only the ''' form is covered by this hook.
			return ImmutableArray.Create(("'''", "'''"));
		}
		/// <summary>
		/// The signature makes only the second and third elements nullable, so the first element
		/// must always be a real string, while the second and third may be null.
		/// </summary>
		protected override (string, string?, string?) InitCommentedAstMarks()
		{
			// The first two marks are the Python hash sign and the third is null. With the value
			// ("#", "#", null), the same character is used in both of the first positions and the
			// last position is left empty.
			return ("#", "#", null);
		}


		/// <summary>
		/// Builds a fresh EolFinder on every call rather than caching one, so state inside one
		/// finder is never shared with the finder from another call. The arguments it receives are
		/// always the same.
		/// </summary>
		protected override EolFinder CreateEolFinder()
		{
			// The arguments are true, the default value of the second parameter's type (zero or
			// null), and the carriage return and line feed characters. Together those two
			// characters cover both CRLF and bare LF line endings.
			return new EolFinder(true, default,
				new [] {'\r', '\n'});


		}
		/// <summary>
		/// Fills the caller's LanguageSetup and hands back a reference to that same variable, not a
		/// copy. C# treats out parameters as scoped, which forbids returning them by ref;
		/// [UnscopedRef] lifts that limit, so a write through the returned ref changes the caller's
		/// setup. Every table is built anew on each call, so two calls yield separate arrays and
		/// dictionaries. ExcludeFromCodeCoverage keeps the method out of coverage results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
		{
			// One zero-length array is placed at three positions in compoundSets. A zero-length
			// array has no element to overwrite, so sharing one reference among those rows cannot
			// let a change in one row show up in another.
			var emptyCompoundSets = Array.Empty<int>();
			// Jagged table of PyTaggedConstants values. The first 278 rows each hold one tag, in
			// the same order as compoundNames, so row i and compoundNames[i] name the same item:
			// row 5 is Arguments, and compoundNames[5] is "Arguments". The next 30 single-tag
			// rows, AssignOperator through Star, have no entry in compoundNames. That count of 30
			// is also the number Init registers. The remaining rows list several tags each, or are
			// the shared empty array.
			var compoundSets = new[]
				{
					new[] {PyTaggedConstants.ArgAssigExpr},
					new[] {PyTaggedConstants.ArgExprExpr},
					new[] {PyTaggedConstants.ArgsExprs},
					new[] {PyTaggedConstants.ArgsKwargs},
					new[] {PyTaggedConstants.ArgStarExpr},
					new[] {PyTaggedConstants.Arguments},
					new[] {PyTaggedConstants.CommaKwargOrStar},
					new[] {PyTaggedConstants.CommaKwargs},
					new[] {PyTaggedConstants.DoubleStarExpr},
					new[] {PyTaggedConstants.Kwarg},
					new[] {PyTaggedConstants.KwargOrDoubleStarDoubleStar},
					new[] {PyTaggedConstants.KwargOrDoubleStarKwarg},
					new[] {PyTaggedConstants.KwargOrStarKwarg},
					new[] {PyTaggedConstants.KwargOrStarStar},
					new[] {PyTaggedConstants.KwargsDoubleStar},
					new[] {PyTaggedConstants.KwargsDoubleStarSeq},
					new[] {PyTaggedConstants.KwargsStar},
					new[] {PyTaggedConstants.KwargsStarDoubleStar},
					new[] {PyTaggedConstants.KwargsStarSeq},
					new[] {PyTaggedConstants.StarredExpr},
					new[] {PyTaggedConstants.DelTPrimaryBracedSlices},
					new[] {PyTaggedConstants.DelTPrimaryDotName},
					new[] {PyTaggedConstants.DelTAtomTarget},
					new[] {PyTaggedConstants.DelTAtomTargetsB},
					new[] {PyTaggedConstants.DelTAtomTargetsP},
					new[] {PyTaggedConstants.DelTName},
					new[] {PyTaggedConstants.BracedSlices},
					new[] {PyTaggedConstants.DelTargets},
					new[] {PyTaggedConstants.DotName},
					new[] {PyTaggedConstants.StarTargetsListSeq},
					new[] {PyTaggedConstants.TPrimaryBracedSlices},
					new[] {PyTaggedConstants.TPrimaryDotName},
					new[] {PyTaggedConstants.SingleSubsAttribTargetBrace},
					new[] {PyTaggedConstants.SingleSubsAttribTargetDot},
					new[] {PyTaggedConstants.SingleTargetName},
					new[] {PyTaggedConstants.SingleTargetPSingle},
					new[] {PyTaggedConstants.SingleTargetSingleSubscript},
					new[] {PyTaggedConstants.StarAtomBStar},
					new[] {PyTaggedConstants.StarAtomName},
					new[] {PyTaggedConstants.StarAtomPStar},
					new[] {PyTaggedConstants.StarAtomPTarget},
					new[] {PyTaggedConstants.StarTargetsTupleSequence},
					new[] {PyTaggedConstants.StarTargetsTupleSingle},
					new[] {PyTaggedConstants.StarTargetsSeq},
					new[] {PyTaggedConstants.StarTargetsSingle},
					new[] {PyTaggedConstants.StarTargetStar},
					new[] {PyTaggedConstants.StarTargetWithStarAtom},
					new[] {PyTaggedConstants.TWSABrace},
					new[] {PyTaggedConstants.TWSADot},
					new[] {PyTaggedConstants.TWSAStar},
					new[] {PyTaggedConstants.TPrimary},
					new[] {PyTaggedConstants.TPSBracedSlices},
					new[] {PyTaggedConstants.TPSDotName},
					new[] {PyTaggedConstants.TPSGenExp},
					new[] {PyTaggedConstants.TPSPar},
					new[] {PyTaggedConstants.Dict},
					new[] {PyTaggedConstants.DoubleStarKvpairDoubleFExpr},
					new[] {PyTaggedConstants.DoubleStarKvpairPair},
					new[] {PyTaggedConstants.DoubleStarKvpairs},
					new[] {PyTaggedConstants.Kvpair},
					new[] {PyTaggedConstants.PrimaryAtomElem},
					new[] {PyTaggedConstants.PrimaryFuncCall},
					new[] {PyTaggedConstants.ExprLambDef},
					new[] {PyTaggedConstants.LambdaKwds},
					new[] {PyTaggedConstants.LambdaParam},
					new[] {PyTaggedConstants.LambdaParamMaybeDefault},
					new[] {PyTaggedConstants.LambdaParamNoDefault},
					new[] {PyTaggedConstants.LambdaParamsNoDefault},
					new[] {PyTaggedConstants.LambdaParamsSlashNoDefault},
					new[] {PyTaggedConstants.LambdaParamsSlashWithDefault},
					new[] {PyTaggedConstants.LambdaParamsStarEtc},
					new[] {PyTaggedConstants.LambdaParamsWithDefault},
					new[] {PyTaggedConstants.LambdaParamWithDefault},
					new[] {PyTaggedConstants.LambdaSlashNoDefault},
					new[] {PyTaggedConstants.LambdaSlashWithDefault},
					new[] {PyTaggedConstants.LambdaStarEtcKwds},
					new[] {PyTaggedConstants.LambdaStarEtcStar},
					new[] {PyTaggedConstants.LambdaStarEtcStarComma},
					new[] {PyTaggedConstants.LambDef},
					new[] {PyTaggedConstants.ForIfClause},
					new[] {PyTaggedConstants.ForIfClauses},
					new[] {PyTaggedConstants.GenExpAssign},
					new[] {PyTaggedConstants.GenExpExp},
					new[] {PyTaggedConstants.IfFExpr},
					new[] {PyTaggedConstants.MagicExpr},
					new[] {PyTaggedConstants.AssignmentExpr},
					new[] {PyTaggedConstants.NamedExprExpr},
					new[] {PyTaggedConstants.NamedExprName},
					new[] {PyTaggedConstants.GroupNamedExpr},
					new[] {PyTaggedConstants.GroupYieldExpr},
					new[] {PyTaggedConstants.AtomDict},
					new[] {PyTaggedConstants.AtomDictComp},
					new[] {PyTaggedConstants.AtomEllipsis},
					new[] {PyTaggedConstants.AtomGenExp},
					new[] {PyTaggedConstants.AtomGroup},
					new[] {PyTaggedConstants.AtomList},
					new[] {PyTaggedConstants.AtomListComp},
					new[] {PyTaggedConstants.AtomLiteral},
					new[] {PyTaggedConstants.AtomName},
					new[] {PyTaggedConstants.AtomSet},
					new[] {PyTaggedConstants.AtomSetComp},
					new[] {PyTaggedConstants.AtomStrings},
					new[] {PyTaggedConstants.AtomTuple},
					new[] {PyTaggedConstants.BinaryExpr},
					new[] {PyTaggedConstants.EmbededExpr},
					new[] {PyTaggedConstants.Exprs},
					new[] {PyTaggedConstants.FExprIf},
					new[] {PyTaggedConstants.IfFExprElse},
					new[] {PyTaggedConstants.StarBitwiseOr},
					new[] {PyTaggedConstants.TypeHint},
					new[] {PyTaggedConstants.UnaryExpr},
					new[] {PyTaggedConstants.UnsupportedExpr},
					new[] {PyTaggedConstants.StarExprExpr},
					new[] {PyTaggedConstants.StarExprStar},
					new[] {PyTaggedConstants.StarNamedExprs},
					new[] {PyTaggedConstants.StarNameExprNamed},
					new[] {PyTaggedConstants.StarNameExprStar},
					new[] {PyTaggedConstants.YieldExprFrom},
					new[] {PyTaggedConstants.YieldExprStar},
					new[] {PyTaggedConstants.DictComp},
					new[] {PyTaggedConstants.ListComp},
					new[] {PyTaggedConstants.SetComp},
					new[] {PyTaggedConstants.List},
					new[] {PyTaggedConstants.LiteralSql},
					new[] {PyTaggedConstants.LitStringLiteral},
					new[] {PyTaggedConstants.LitStringOptBackSlash},
					new[] {PyTaggedConstants.Set},
					new[] {PyTaggedConstants.Tuple},
					new[] {PyTaggedConstants.TupleExprSeq},
					new[] {PyTaggedConstants.MaybePattern},
					new[] {PyTaggedConstants.MaybeSPattern},
					new[] {PyTaggedConstants.AsPatternCaptureTarget},
					new[] {PyTaggedConstants.Attr},
					new[] {PyTaggedConstants.CapturePattern},
					new[] {PyTaggedConstants.CaseBlock},
					new[] {PyTaggedConstants.ClassPattern},
					new[] {PyTaggedConstants.CPLiteralPatternOrStr},
					new[] {PyTaggedConstants.CPUnderscore},
					new[] {PyTaggedConstants.DoubleStarPattern},
					new[] {PyTaggedConstants.GroupPattern},
					new[] {PyTaggedConstants.Guard},
					new[] {PyTaggedConstants.ItemsPattern},
					new[] {PyTaggedConstants.KeyAttrPattern},
					new[] {PyTaggedConstants.KeyValuePattern},
					new[] {PyTaggedConstants.KeywordPattern},
					new[] {PyTaggedConstants.KeywordPatterns},
					new[] {PyTaggedConstants.KPLiteralPatternOrStr},
					new[] {PyTaggedConstants.LiteralPatternOrStr},
					new[] {PyTaggedConstants.MappingPattern},
					new[] {PyTaggedConstants.Match},
					new[] {PyTaggedConstants.MaybeSequencePattern},
					new[] {PyTaggedConstants.OpenSequencePattern},
					new[] {PyTaggedConstants.OrPattern},
					new[] {PyTaggedConstants.Pattern},
					new[] {PyTaggedConstants.PositionalPatterns},
					new[] {PyTaggedConstants.SubjectStarNamedExpr},
					new[] {PyTaggedConstants.ValuePattern},
					new[] {PyTaggedConstants.BMaybeSeqPattern},
					new[] {PyTaggedConstants.POpenSeqPattern},
					new[] {PyTaggedConstants.StarCapturePattern},
					new[] {PyTaggedConstants.StarWildcard},
					new[] {PyTaggedConstants.Block},
					new[] {PyTaggedConstants.ColonExpr},
					new[] {PyTaggedConstants.Decorator},
					new[] {PyTaggedConstants.Decorators},
					new[] {PyTaggedConstants.Program},
					new[] {PyTaggedConstants.SliceColon},
					new[] {PyTaggedConstants.SliceExpr},
					new[] {PyTaggedConstants.SliceExprSlice},
					new[] {PyTaggedConstants.SliceMultiple},
					new[] {PyTaggedConstants.SliceSingle},
					new[] {PyTaggedConstants.SliceStarred},
					new[] {PyTaggedConstants.AnnotatedStars},
					new[] {PyTaggedConstants.AnnotatedYield},
					new[] {PyTaggedConstants.ArrowExpr},
					new[] {PyTaggedConstants.FuncDef},
					new[] {PyTaggedConstants.ElifStatElif},
					new[] {PyTaggedConstants.ElifStatElse},
					new[] {PyTaggedConstants.Else},
					new[] {PyTaggedConstants.IfElif},
					new[] {PyTaggedConstants.IfElse},
					new[] {PyTaggedConstants.ClassDef},
					new[] {PyTaggedConstants.For},
					new[] {PyTaggedConstants.While},
					new[] {PyTaggedConstants.Finally},
					new[] {PyTaggedConstants.TryExcepts},
					new[] {PyTaggedConstants.TryExceptStar},
					new[] {PyTaggedConstants.TryFinally},
					new[] {PyTaggedConstants.AsStarTarget},
					new[] {PyTaggedConstants.WithComma},
					new[] {PyTaggedConstants.WithItem},
					new[] {PyTaggedConstants.WithPar},
					new[] {PyTaggedConstants.Annotation},
					new[] {PyTaggedConstants.Default},
					new[] {PyTaggedConstants.Kwds},
					new[] {PyTaggedConstants.Param},
					new[] {PyTaggedConstants.ParamMaybeDefault},
					new[] {PyTaggedConstants.ParamMaybeDefaultComma},
					new[] {PyTaggedConstants.ParamNoDefault},
					new[] {PyTaggedConstants.ParamNoDefaultComma},
					new[] {PyTaggedConstants.ParamNoDefStarAnnotation},
					new[] {PyTaggedConstants.ParamNoDefStarAnnotationComma},
					new[] {PyTaggedConstants.ParamsNoDefault},
					new[] {PyTaggedConstants.ParamsSlashNoDefault},
					new[] {PyTaggedConstants.ParamsSlashWithDefault},
					new[] {PyTaggedConstants.ParamsStarEtc},
					new[] {PyTaggedConstants.ParamStarAnnotation},
					new[] {PyTaggedConstants.ParamsWithDefault},
					new[] {PyTaggedConstants.ParamWithDefault},
					new[] {PyTaggedConstants.ParamWithDefaultComma},
					new[] {PyTaggedConstants.SlashComma},
					new[] {PyTaggedConstants.SlashLARPar},
					new[] {PyTaggedConstants.SlashNoDefault},
					new[] {PyTaggedConstants.SlashWithDefault},
					new[] {PyTaggedConstants.StarAnnotation},
					new[] {PyTaggedConstants.StarEtcKwds},
					new[] {PyTaggedConstants.StarEtcMaybeDefault},
					new[] {PyTaggedConstants.StarEtcNoDefault},
					new[] {PyTaggedConstants.StarEtcNoDefaultStar},
					new[] {PyTaggedConstants.TypeCommentSuffixComma},
					new[] {PyTaggedConstants.TypeCommentSuffixSingle},
					new[] {PyTaggedConstants.AugAssign},
					new[] {PyTaggedConstants.CommaExpr},
					new[] {PyTaggedConstants.AssignAnnotatedRhs},
					new[] {PyTaggedConstants.AssignAugAssign},
					new[] {PyTaggedConstants.AssignName},
					new[] {PyTaggedConstants.AssignSingle},
					new[] {PyTaggedConstants.AssignSingleSubs},
					new[] {PyTaggedConstants.AssignStar},
					new[] {PyTaggedConstants.StarTargetsAssign},
					new[] {PyTaggedConstants.AsName},
					new[] {PyTaggedConstants.Except},
					new[] {PyTaggedConstants.Excepts},
					new[] {PyTaggedConstants.ExceptStarBlock},
					new[] {PyTaggedConstants.ExprAsName},
					new[] {PyTaggedConstants.DotOrEllipsis},
					new[] {PyTaggedConstants.DottedAsName},
					new[] {PyTaggedConstants.DottedName},
					new[] {PyTaggedConstants.ImportFromAsName},
					new[] {PyTaggedConstants.ImportFromAsNames},
					new[] {PyTaggedConstants.ImportFromAsNameSeq},
					new[] {PyTaggedConstants.ImportFromAsNamesPSeq},
					new[] {PyTaggedConstants.ImportFromAsStar},
					new[] {PyTaggedConstants.ImportFromDot},
					new[] {PyTaggedConstants.ImportFromDotName},
					new[] {PyTaggedConstants.ImportName},
					new[] {PyTaggedConstants.AssertStat},
					new[] {PyTaggedConstants.Break},
					new[] {PyTaggedConstants.CommentStat},
					new[] {PyTaggedConstants.Continue},
					new[] {PyTaggedConstants.DelStat},
					new[] {PyTaggedConstants.EmptyStat},
					new[] {PyTaggedConstants.GlobalStat},
					new[] {PyTaggedConstants.GlobalStatName},
					new[] {PyTaggedConstants.MigrationNote},
					new[] {PyTaggedConstants.NonLocalStat},
					new[] {PyTaggedConstants.Pass},
					new[] {PyTaggedConstants.Return},
					new[] {PyTaggedConstants.SimpleStat},
					new[] {PyTaggedConstants.StarExprs},
					new[] {PyTaggedConstants.UnsupportedStat},
					new[] {PyTaggedConstants.YieldStat},
					new[] {PyTaggedConstants.FromExpr},
					new[] {PyTaggedConstants.Raise},
					new[] {PyTaggedConstants.RaiseExpr},
					new[] {PyTaggedConstants.FuncCall},
					new[] {PyTaggedConstants.TailArguments},
					new[] {PyTaggedConstants.TailBSlices},
					new[] {PyTaggedConstants.TailDotName},
					new[] {PyTaggedConstants.TailFuncCall},
					new[] {PyTaggedConstants.TailGenExp},
					new[] {PyTaggedConstants.TestArguments},
					new[] {PyTaggedConstants.TestDelStatNewLine},
					new[] {PyTaggedConstants.TestDelStatSemiColon},
					new[] {PyTaggedConstants.TestTPrimaryDot},
					new[] {PyTaggedConstants.TestTPrimaryDotNameComma},
					new[] {PyTaggedConstants.TestTPrimarySuffixDot},
					new[] {PyTaggedConstants.TestTPSDotNameLpar},
					new[] {PyTaggedConstants.AssignOperator},
					new[] {PyTaggedConstants.BinaryOperator},
					new[] {PyTaggedConstants.CompareOperator},
					new[] {PyTaggedConstants.DotOrEllipsisPunctuator},
					new[] {PyTaggedConstants.FactorOperator},
					new[] {PyTaggedConstants.Literal},
					new[] {PyTaggedConstants.LiteralString},
					new[] {PyTaggedConstants.SumOperator},
					new[] {PyTaggedConstants.TermOperator},
					new[] {PyTaggedConstants.UnaryOperator},
					new[] {PyTaggedConstants.MagicArgs},
					new[] {PyTaggedConstants.MagicName},
					new[] {PyTaggedConstants.LiteralLit},
					new[] {PyTaggedConstants.LiteralPattern},
					new[] {PyTaggedConstants.And},
					new[] {PyTaggedConstants.Async},
					new[] {PyTaggedConstants.Await},
					new[] {PyTaggedConstants.Comma},
					new[] {PyTaggedConstants.Dot},
					new[] {PyTaggedConstants.IfKeyword},
					new[] {PyTaggedConstants.Keyword},
					new[] {PyTaggedConstants.LSString},
					new[] {PyTaggedConstants.LString},
					new[] {PyTaggedConstants.Name},
					new[] {PyTaggedConstants.Operator},
					new[] {PyTaggedConstants.Or},
					new[] {PyTaggedConstants.Pipe},
					new[] {PyTaggedConstants.Punctuator},
					new[] {PyTaggedConstants.SemiColon},
					new[] {PyTaggedConstants.Star},
					new[] {PyTaggedConstants.ArgAssigExpr,PyTaggedConstants.ArgExprExpr,PyTaggedConstants.ArgStarExpr},
					new[] {PyTaggedConstants.ArgsExprs,PyTaggedConstants.ArgsKwargs},
					new[] {PyTaggedConstants.KwargOrDoubleStarDoubleStar,PyTaggedConstants.KwargOrDoubleStarKwarg},
					new[] {PyTaggedConstants.KwargOrStarKwarg,PyTaggedConstants.KwargOrStarStar},
					new[] {PyTaggedConstants.KwargsDoubleStar,PyTaggedConstants.KwargsStar,PyTaggedConstants.KwargsStarDoubleStar},
					new[] {PyTaggedConstants.DelTPrimaryBracedSlices,PyTaggedConstants.DelTPrimaryDotName,PyTaggedConstants.DelTAtomTarget,PyTaggedConstants.DelTAtomTargetsB,PyTaggedConstants.DelTAtomTargetsP,PyTaggedConstants.DelTName},
					new[] {PyTaggedConstants.DelTAtomTarget,PyTaggedConstants.DelTAtomTargetsB,PyTaggedConstants.DelTAtomTargetsP,PyTaggedConstants.DelTName},
					new[] {PyTaggedConstants.DelTAtomTargetsB,PyTaggedConstants.DelTAtomTargetsP},
					new[] {PyTaggedConstants.SingleSubsAttribTargetBrace,PyTaggedConstants.SingleSubsAttribTargetDot},
					new[] {PyTaggedConstants.SingleTargetName,PyTaggedConstants.SingleTargetPSingle,PyTaggedConstants.SingleTargetSingleSubscript},
					new[] {PyTaggedConstants.StarAtomBStar,PyTaggedConstants.StarAtomName,PyTaggedConstants.StarAtomPStar,PyTaggedConstants.StarAtomPTarget},
					new[] {PyTaggedConstants.StarTargetsTupleSequence,PyTaggedConstants.StarTargetsTupleSingle},
					new[] {PyTaggedConstants.StarTargetsSeq,PyTaggedConstants.StarTargetsSingle},
					new[] {PyTaggedConstants.StarTargetStar,PyTaggedConstants.StarTargetWithStarAtom},
					new[] {PyTaggedConstants.TWSABrace,PyTaggedConstants.TWSADot,PyTaggedConstants.TWSAStar},
					new[] {PyTaggedConstants.TPSBracedSlices,PyTaggedConstants.TPSDotName,PyTaggedConstants.TPSGenExp,PyTaggedConstants.TPSPar},
					new[] {PyTaggedConstants.DoubleStarKvpairDoubleFExpr,PyTaggedConstants.DoubleStarKvpairPair},
					new[] {PyTaggedConstants.PrimaryAtomElem,PyTaggedConstants.PrimaryFuncCall},
					new[] {PyTaggedConstants.LambdaParamsNoDefault,PyTaggedConstants.LambdaParamsSlashNoDefault,PyTaggedConstants.LambdaParamsSlashWithDefault,PyTaggedConstants.LambdaParamsStarEtc,PyTaggedConstants.LambdaParamsWithDefault},
					new[] {PyTaggedConstants.LambdaStarEtcKwds,PyTaggedConstants.LambdaStarEtcStar,PyTaggedConstants.LambdaStarEtcStarComma},
					new[] {PyTaggedConstants.GenExpAssign,PyTaggedConstants.GenExpExp},
					new[] {PyTaggedConstants.NamedExprExpr,PyTaggedConstants.NamedExprName},
					new[] {PyTaggedConstants.GroupNamedExpr,PyTaggedConstants.GroupYieldExpr},
					new[] {PyTaggedConstants.AtomDict,PyTaggedConstants.AtomDictComp,PyTaggedConstants.AtomEllipsis,PyTaggedConstants.AtomGenExp,PyTaggedConstants.AtomGroup,PyTaggedConstants.AtomList,PyTaggedConstants.AtomListComp,PyTaggedConstants.AtomLiteral,PyTaggedConstants.AtomName,PyTaggedConstants.AtomSet,PyTaggedConstants.AtomSetComp,PyTaggedConstants.AtomStrings,PyTaggedConstants.AtomTuple},
					new[] {PyTaggedConstants.ExprLambDef,PyTaggedConstants.MagicExpr,PyTaggedConstants.EmbededExpr,PyTaggedConstants.FExprIf,PyTaggedConstants.UnsupportedExpr},
					new[] {PyTaggedConstants.PrimaryAtomElem,PyTaggedConstants.PrimaryFuncCall,PyTaggedConstants.BinaryExpr,PyTaggedConstants.UnaryExpr},
					new[] {PyTaggedConstants.StarExprExpr,PyTaggedConstants.StarExprStar},
					new[] {PyTaggedConstants.StarNameExprNamed,PyTaggedConstants.StarNameExprStar},
					new[] {PyTaggedConstants.YieldExprFrom,PyTaggedConstants.YieldExprStar},
					new[] {PyTaggedConstants.LiteralSql,PyTaggedConstants.LitStringLiteral},
					new[] {PyTaggedConstants.MaybePattern,PyTaggedConstants.MaybeSPattern},
					new[] {PyTaggedConstants.CapturePattern,PyTaggedConstants.ClassPattern,PyTaggedConstants.CPLiteralPatternOrStr,PyTaggedConstants.CPUnderscore,PyTaggedConstants.GroupPattern,PyTaggedConstants.MappingPattern,PyTaggedConstants.ValuePattern,PyTaggedConstants.BMaybeSeqPattern,PyTaggedConstants.POpenSeqPattern},
					new[] {PyTaggedConstants.KeyAttrPattern,PyTaggedConstants.KPLiteralPatternOrStr},
					new[] {PyTaggedConstants.OpenSequencePattern,PyTaggedConstants.Pattern},
					new[] {PyTaggedConstants.NamedExprExpr,PyTaggedConstants.NamedExprName,PyTaggedConstants.SubjectStarNamedExpr},
					new[] {PyTaggedConstants.BMaybeSeqPattern,PyTaggedConstants.POpenSeqPattern},
					new[] {PyTaggedConstants.StarCapturePattern,PyTaggedConstants.StarWildcard},
					new[] {PyTaggedConstants.Operator,PyTaggedConstants.AssignOperator,PyTaggedConstants.BinaryOperator,PyTaggedConstants.CompareOperator,PyTaggedConstants.Punctuator,PyTaggedConstants.DotOrEllipsisPunctuator,PyTaggedConstants.FactorOperator,PyTaggedConstants.Literal,PyTaggedConstants.LiteralString,PyTaggedConstants.SumOperator,PyTaggedConstants.TermOperator,PyTaggedConstants.UnaryOperator,PyTaggedConstants.MagicArgs,PyTaggedConstants.MagicName,PyTaggedConstants.LiteralLit,PyTaggedConstants.LiteralPattern,PyTaggedConstants.And,PyTaggedConstants.Keyword,PyTaggedConstants.Async,PyTaggedConstants.Await,PyTaggedConstants.Comma,PyTaggedConstants.Dot,PyTaggedConstants.IfKeyword,PyTaggedConstants.LSString,PyTaggedConstants.LString,PyTaggedConstants.Name,PyTaggedConstants.Or,PyTaggedConstants.Pipe,PyTaggedConstants.SemiColon,PyTaggedConstants.Star},
					emptyCompoundSets,
					new[] {
					PyTaggedConstants.ArgAssigExpr,PyTaggedConstants.ArgExprExpr,PyTaggedConstants.ArgsExprs,PyTaggedConstants.ArgsKwargs,PyTaggedConstants.ArgStarExpr,PyTaggedConstants.Arguments,PyTaggedConstants.CommaKwargOrStar,PyTaggedConstants.CommaKwargs,PyTaggedConstants.DoubleStarExpr,PyTaggedConstants.Kwarg,PyTaggedConstants.KwargOrDoubleStarDoubleStar,PyTaggedConstants.KwargOrDoubleStarKwarg,PyTaggedConstants.KwargOrStarKwarg,PyTaggedConstants.KwargOrStarStar,PyTaggedConstants.KwargsDoubleStar,PyTaggedConstants.KwargsDoubleStarSeq,PyTaggedConstants.KwargsStar,PyTaggedConstants.KwargsStarDoubleStar,PyTaggedConstants.KwargsStarSeq,PyTaggedConstants.StarredExpr,PyTaggedConstants.DelTPrimaryBracedSlices,PyTaggedConstants.DelTPrimaryDotName,PyTaggedConstants.DelTAtomTarget,PyTaggedConstants.DelTAtomTargetsB,PyTaggedConstants.DelTAtomTargetsP,PyTaggedConstants.DelTName,PyTaggedConstants.BracedSlices,PyTaggedConstants.DelTargets,PyTaggedConstants.DotName,PyTaggedConstants.StarTargetsListSeq,PyTaggedConstants.TPrimaryBracedSlices,PyTaggedConstants.TPrimaryDotName,PyTaggedConstants.SingleSubsAttribTargetBrace,PyTaggedConstants.SingleSubsAttribTargetDot,PyTaggedConstants.SingleTargetName,PyTaggedConstants.SingleTargetPSingle,PyTaggedConstants.SingleTargetSingleSubscript,PyTaggedConstants.StarAtomBStar,PyTaggedConstants.StarAtomName,PyTaggedConstants.StarAtomPStar,PyTaggedConstants.StarAtomPTarget,PyTaggedConstants.StarTargetsTupleSequence,PyTaggedConstants.StarTargetsTupleSingle,PyTaggedConstants.StarTargetsSeq,PyTaggedConstants.StarTargetsSingle,PyTaggedConstants.StarTargetStar,PyTaggedConstants.StarTargetWithStarAtom,PyTaggedConstants.TWSABrace,PyTaggedConstants.TWSADot,PyTaggedConstants.TWSAStar,PyTaggedConstants.TPrimary,PyTaggedConstants.TPSBracedSlices,PyTaggedConstants.TPSDotName,PyTaggedConstants.TPSGenExp,PyTaggedConstants.TPSPar,PyTaggedConstants.Dict,PyTaggedConstants.DoubleStarKvpairDoubleFExpr,PyTaggedConstants.DoubleStarKvpairPair,PyTaggedConstants.DoubleStarKvpairs,PyTaggedConstants.Kvpair,PyTaggedConstants.PrimaryAtomElem,PyTaggedConstants.PrimaryFuncCall,PyTaggedConstants.ExprLambDef,PyTaggedConstants.LambdaKwds,PyTaggedConstants.LambdaParam,PyTaggedConstants.LambdaParamMaybeDefault,PyTaggedConstants.LambdaParamNoDefault,PyTaggedConstants.LambdaParamsNoDefault,PyTaggedConstants.LambdaParamsSlashNoDefault,PyTaggedConstants.LambdaParamsSlashWithDefault,PyTaggedConstants.LambdaParamsStarEtc,PyTaggedConstants.LambdaParamsWithDefault,PyTaggedConstants.LambdaParamWithDefault,PyTaggedConstants.LambdaSlashNoDefault,PyTaggedConstants.LambdaSlashWithDefault,PyTaggedConstants.LambdaStarEtcKwds,PyTaggedConstants.LambdaStarEtcStar,PyTaggedConstants.LambdaStarEtcStarComma,PyTaggedConstants.LambDef,PyTaggedConstants.ForIfClause,PyTaggedConstants.ForIfClauses,PyTaggedConstants.GenExpAssign,PyTaggedConstants.GenExpExp,PyTaggedConstants.IfFExpr,PyTaggedConstants.MagicExpr,PyTaggedConstants.AssignmentExpr,PyTaggedConstants.NamedExprExpr,PyTaggedConstants.NamedExprName,PyTaggedConstants.GroupNamedExpr,PyTaggedConstants.GroupYieldExpr,PyTaggedConstants.AtomDict,PyTaggedConstants.AtomDictComp,PyTaggedConstants.AtomEllipsis,PyTaggedConstants.AtomGenExp,PyTaggedConstants.AtomGroup,PyTaggedConstants.AtomList,PyTaggedConstants.AtomListComp,PyTaggedConstants.AtomLiteral,PyTaggedConstants.AtomName,PyTaggedConstants.AtomSet,PyTaggedConstants.AtomSetComp,PyTaggedConstants.AtomStrings,PyTaggedConstants.AtomTuple,PyTaggedConstants.BinaryExpr,PyTaggedConstants.EmbededExpr,PyTaggedConstants.Exprs,PyTaggedConstants.FExprIf,PyTaggedConstants.IfFExprElse,PyTaggedConstants.StarBitwiseOr,PyTaggedConstants.TypeHint,PyTaggedConstants.UnaryExpr,PyTaggedConstants.UnsupportedExpr,PyTaggedConstants.StarExprExpr,PyTaggedConstants.StarExprStar,PyTaggedConstants.StarNamedExprs,PyTaggedConstants.StarNameExprNamed,PyTaggedConstants.StarNameExprStar,PyTaggedConstants.YieldExprFrom,PyTaggedConstants.YieldExprStar,PyTaggedConstants.DictComp,PyTaggedConstants.ListComp,PyTaggedConstants.SetComp,PyTaggedConstants.List,PyTaggedConstants.LiteralSql,PyTaggedConstants.LitStringLiteral,PyTaggedConstants.LitStringOptBackSlash,PyTaggedConstants.Set,PyTaggedConstants.Tuple,PyTaggedConstants.TupleExprSeq,PyTaggedConstants.MaybePattern,PyTaggedConstants.MaybeSPattern,PyTaggedConstants.AsPatternCaptureTarget,PyTaggedConstants.Attr,PyTaggedConstants.CapturePattern,PyTaggedConstants.CaseBlock,PyTaggedConstants.ClassPattern,PyTaggedConstants.CPLiteralPatternOrStr,PyTaggedConstants.CPUnderscore,PyTaggedConstants.DoubleStarPattern,PyTaggedConstants.GroupPattern,PyTaggedConstants.Guard,PyTaggedConstants.ItemsPattern,PyTaggedConstants.KeyAttrPattern,PyTaggedConstants.KeyValuePattern,PyTaggedConstants.KeywordPattern,PyTaggedConstants.KeywordPatterns,PyTaggedConstants.KPLiteralPatternOrStr,PyTaggedConstants.LiteralPatternOrStr,PyTaggedConstants.MappingPattern,PyTaggedConstants.Match,PyTaggedConstants.MaybeSequencePattern,PyTaggedConstants.OpenSequencePattern,PyTaggedConstants.OrPattern,PyTaggedConstants.Pattern,PyTaggedConstants.PositionalPatterns,PyTaggedConstants.SubjectStarNamedExpr,PyTaggedConstants.ValuePattern,PyTaggedConstants.BMaybeSeqPattern,PyTaggedConstants.POpenSeqPattern,PyTaggedConstants.StarCapturePattern,PyTaggedConstants.StarWildcard,PyTaggedConstants.Block,PyTaggedConstants.ColonExpr,PyTaggedConstants.Decorator,PyTaggedConstants.Decorators,PyTaggedConstants.Program,PyTaggedConstants.SliceColon,PyTaggedConstants.SliceExpr,PyTaggedConstants.SliceExprSlice,PyTaggedConstants.SliceMultiple,PyTaggedConstants.SliceSingle,PyTaggedConstants.SliceStarred,PyTaggedConstants.AnnotatedStars,PyTaggedConstants.AnnotatedYield,PyTaggedConstants.ArrowExpr,PyTaggedConstants.FuncDef,PyTaggedConstants.ElifStatElif,PyTaggedConstants.ElifStatElse,PyTaggedConstants.Else,PyTaggedConstants.IfElif,PyTaggedConstants.IfElse,PyTaggedConstants.ClassDef,PyTaggedConstants.For,PyTaggedConstants.While,PyTaggedConstants.Finally,PyTaggedConstants.TryExcepts,PyTaggedConstants.TryExceptStar,PyTaggedConstants.TryFinally,PyTaggedConstants.AsStarTarget,PyTaggedConstants.WithComma,PyTaggedConstants.WithItem,PyTaggedConstants.WithPar,PyTaggedConstants.Annotation,PyTaggedConstants.Default,PyTaggedConstants.Kwds,PyTaggedConstants.Param,PyTaggedConstants.ParamMaybeDefault,PyTaggedConstants.ParamMaybeDefaultComma,PyTaggedConstants.ParamNoDefault,PyTaggedConstants.ParamNoDefaultComma,PyTaggedConstants.ParamNoDefStarAnnotation,PyTaggedConstants.ParamNoDefStarAnnotationComma,PyTaggedConstants.ParamsNoDefault,PyTaggedConstants.ParamsSlashNoDefault,PyTaggedConstants.ParamsSlashWithDefault,PyTaggedConstants.ParamsStarEtc,PyTaggedConstants.ParamStarAnnotation,PyTaggedConstants.ParamsWithDefault,PyTaggedConstants.ParamWithDefault,PyTaggedConstants.ParamWithDefaultComma,PyTaggedConstants.SlashComma,PyTaggedConstants.SlashLARPar,PyTaggedConstants.SlashNoDefault,PyTaggedConstants.SlashWithDefault,PyTaggedConstants.StarAnnotation,PyTaggedConstants.StarEtcKwds,PyTaggedConstants.StarEtcMaybeDefault,PyTaggedConstants.StarEtcNoDefault,PyTaggedConstants.StarEtcNoDefaultStar,PyTaggedConstants.TypeCommentSuffixComma,PyTaggedConstants.TypeCommentSuffixSingle,PyTaggedConstants.AugAssign,PyTaggedConstants.CommaExpr,PyTaggedConstants.AssignAnnotatedRhs,PyTaggedConstants.AssignAugAssign,PyTaggedConstants.AssignName,PyTaggedConstants.AssignSingle,PyTaggedConstants.AssignSingleSubs,PyTaggedConstants.AssignStar,PyTaggedConstants.StarTargetsAssign,PyTaggedConstants.AsName,PyTaggedConstants.Except,PyTaggedConstants.Excepts,PyTaggedConstants.ExceptStarBlock,PyTaggedConstants.ExprAsName,PyTaggedConstants.DotOrEllipsis,PyTaggedConstants.DottedAsName,PyTaggedConstants.DottedName,PyTaggedConstants.ImportFromAsName,PyTaggedConstants.ImportFromAsNames,PyTaggedConstants.ImportFromAsNameSeq,PyTaggedConstants.ImportFromAsNamesPSeq,PyTaggedConstants.ImportFromAsStar,PyTaggedConstants.ImportFromDot,PyTaggedConstants.ImportFromDotName,PyTaggedConstants.ImportName,PyTaggedConstants.AssertStat,PyTaggedConstants.Break,PyTaggedConstants.CommentStat,PyTaggedConstants.Continue,PyTaggedConstants.DelStat,PyTaggedConstants.EmptyStat,PyTaggedConstants.GlobalStat,PyTaggedConstants.GlobalStatName,PyTaggedConstants.MigrationNote,PyTaggedConstants.NonLocalStat,PyTaggedConstants.Pass,PyTaggedConstants.Return,PyTaggedConstants.SimpleStat,PyTaggedConstants.StarExprs,PyTaggedConstants.UnsupportedStat,PyTaggedConstants.YieldStat,PyTaggedConstants.FromExpr,PyTaggedConstants.Raise,PyTaggedConstants.RaiseExpr,PyTaggedConstants.FuncCall,PyTaggedConstants.TailArguments,PyTaggedConstants.TailBSlices,PyTaggedConstants.TailDotName,PyTaggedConstants.TailFuncCall,PyTaggedConstants.TailGenExp,PyTaggedConstants.TestArguments,PyTaggedConstants.TestDelStatNewLine,PyTaggedConstants.TestDelStatSemiColon,PyTaggedConstants.TestTPrimaryDot,PyTaggedConstants.TestTPrimaryDotNameComma,PyTaggedConstants.TestTPrimarySuffixDot,PyTaggedConstants.TestTPSDotNameLpar},
					new[] {PyTaggedConstants.SliceColon,PyTaggedConstants.SliceExpr},
					new[] {PyTaggedConstants.SliceMultiple,PyTaggedConstants.SliceSingle},
					new[] {PyTaggedConstants.SliceExprSlice,PyTaggedConstants.SliceStarred},
					new[] {PyTaggedConstants.AnnotatedStars,PyTaggedConstants.AnnotatedYield},
					emptyCompoundSets,
					new[] {PyTaggedConstants.ElifStatElif,PyTaggedConstants.ElifStatElse},
					new[] {PyTaggedConstants.IfElif,PyTaggedConstants.IfElse},
					new[] {PyTaggedConstants.Match,PyTaggedConstants.FuncDef,PyTaggedConstants.IfElif,PyTaggedConstants.IfElse,PyTaggedConstants.ClassDef,PyTaggedConstants.For,PyTaggedConstants.While,PyTaggedConstants.TryExcepts,PyTaggedConstants.TryExceptStar,PyTaggedConstants.TryFinally,PyTaggedConstants.WithComma,PyTaggedConstants.WithItem,PyTaggedConstants.WithPar},
					new[] {PyTaggedConstants.TryExcepts,PyTaggedConstants.TryExceptStar,PyTaggedConstants.TryFinally},
					new[] {PyTaggedConstants.WithComma,PyTaggedConstants.WithItem,PyTaggedConstants.WithPar},
					new[] {PyTaggedConstants.ParamNoDefStarAnnotation,PyTaggedConstants.ParamNoDefStarAnnotationComma},
					new[] {PyTaggedConstants.ParamsNoDefault,PyTaggedConstants.ParamsSlashNoDefault,PyTaggedConstants.ParamsSlashWithDefault,PyTaggedConstants.ParamsStarEtc,PyTaggedConstants.ParamsWithDefault},
					new[] {PyTaggedConstants.SlashComma,PyTaggedConstants.SlashLARPar},
					new[] {PyTaggedConstants.StarEtcKwds,PyTaggedConstants.StarEtcMaybeDefault,PyTaggedConstants.StarEtcNoDefault,PyTaggedConstants.StarEtcNoDefaultStar},
					emptyCompoundSets,
					new[] {PyTaggedConstants.TypeCommentSuffixComma,PyTaggedConstants.TypeCommentSuffixSingle},
					new[] {PyTaggedConstants.Match,PyTaggedConstants.FuncDef,PyTaggedConstants.IfElif,PyTaggedConstants.IfElse,PyTaggedConstants.ClassDef,PyTaggedConstants.For,PyTaggedConstants.While,PyTaggedConstants.TryExcepts,PyTaggedConstants.TryExceptStar,PyTaggedConstants.TryFinally,PyTaggedConstants.WithComma,PyTaggedConstants.WithItem,PyTaggedConstants.WithPar,PyTaggedConstants.SimpleStat},
					new[] {PyTaggedConstants.AssignAugAssign,PyTaggedConstants.AssignName,PyTaggedConstants.AssignSingle,PyTaggedConstants.AssignSingleSubs,PyTaggedConstants.AssignStar},
					new[] {PyTaggedConstants.ImportFromDot,PyTaggedConstants.ImportFromDotName,PyTaggedConstants.ImportName},
					new[] {PyTaggedConstants.ImportFromDot,PyTaggedConstants.ImportFromDotName},
					new[] {PyTaggedConstants.ImportFromAsNameSeq,PyTaggedConstants.ImportFromAsNamesPSeq,PyTaggedConstants.ImportFromAsStar},
					new[] {PyTaggedConstants.AssignAugAssign,PyTaggedConstants.AssignName,PyTaggedConstants.AssignSingle,PyTaggedConstants.AssignSingleSubs,PyTaggedConstants.AssignStar,PyTaggedConstants.Except,PyTaggedConstants.ImportFromDot,PyTaggedConstants.ImportFromDotName,PyTaggedConstants.ImportName,PyTaggedConstants.AssertStat,PyTaggedConstants.Break,PyTaggedConstants.CommentStat,PyTaggedConstants.Continue,PyTaggedConstants.DelStat,PyTaggedConstants.EmptyStat,PyTaggedConstants.GlobalStat,PyTaggedConstants.MigrationNote,PyTaggedConstants.NonLocalStat,PyTaggedConstants.Pass,PyTaggedConstants.Return,PyTaggedConstants.StarExprs,PyTaggedConstants.UnsupportedStat,PyTaggedConstants.YieldStat,PyTaggedConstants.Raise},
					new[] {PyTaggedConstants.TailArguments,PyTaggedConstants.TailBSlices,PyTaggedConstants.TailDotName,PyTaggedConstants.TailFuncCall,PyTaggedConstants.TailGenExp}
				};
			// Left null, so the DescendantsInfo member of the setup receives no array from this
			// method. Any code reading that member through this setup has to cope with a null
			// value.
			int[] descendatsInfo = null;
			// Names of the 278 compound entries, indices 0 to 277. Each name's position must match
			// its single-tag row in compoundSets and its value in compoundMap. For example,
			// "Program" sits at index 165, row 165 holds PyTaggedConstants.Program, and
			// compoundMap maps "Program" to 165. Inserting a name anywhere but the end shifts
			// every later index, so all three tables must change together.
			var compoundNames = new[]
				{
					"ArgAssigExpr",
					"ArgExprExpr",
					"ArgsExprs",
					"ArgsKwargs",
					"ArgStarExpr",
					"Arguments",
					"CommaKwargOrStar",
					"CommaKwargs",
					"DoubleStarExpr",
					"Kwarg",
					"KwargOrDoubleStarDoubleStar",
					"KwargOrDoubleStarKwarg",
					"KwargOrStarKwarg",
					"KwargOrStarStar",
					"KwargsDoubleStar",
					"KwargsDoubleStarSeq",
					"KwargsStar",
					"KwargsStarDoubleStar",
					"KwargsStarSeq",
					"StarredExpr",
					"DelTPrimaryBracedSlices",
					"DelTPrimaryDotName",
					"DelTAtomTarget",
					"DelTAtomTargetsB",
					"DelTAtomTargetsP",
					"DelTName",
					"BracedSlices",
					"DelTargets",
					"DotName",
					"StarTargetsListSeq",
					"TPrimaryBracedSlices",
					"TPrimaryDotName",
					"SingleSubsAttribTargetBrace",
					"SingleSubsAttribTargetDot",
					"SingleTargetName",
					"SingleTargetPSingle",
					"SingleTargetSingleSubscript",
					"StarAtomBStar",
					"StarAtomName",
					"StarAtomPStar",
					"StarAtomPTarget",
					"StarTargetsTupleSequence",
					"StarTargetsTupleSingle",
					"StarTargetsSeq",
					"StarTargetsSingle",
					"StarTargetStar",
					"StarTargetWithStarAtom",
					"TWSABrace",
					"TWSADot",
					"TWSAStar",
					"TPrimary",
					"TPSBracedSlices",
					"TPSDotName",
					"TPSGenExp",
					"TPSPar",
					"Dict",
					"DoubleStarKvpairDoubleFExpr",
					"DoubleStarKvpairPair",
					"DoubleStarKvpairs",
					"Kvpair",
					"PrimaryAtomElem",
					"PrimaryFuncCall",
					"ExprLambDef",
					"LambdaKwds",
					"LambdaParam",
					"LambdaParamMaybeDefault",
					"LambdaParamNoDefault",
					"LambdaParamsNoDefault",
					"LambdaParamsSlashNoDefault",
					"LambdaParamsSlashWithDefault",
					"LambdaParamsStarEtc",
					"LambdaParamsWithDefault",
					"LambdaParamWithDefault",
					"LambdaSlashNoDefault",
					"LambdaSlashWithDefault",
					"LambdaStarEtcKwds",
					"LambdaStarEtcStar",
					"LambdaStarEtcStarComma",
					"LambDef",
					"ForIfClause",
					"ForIfClauses",
					"GenExpAssign",
					"GenExpExp",
					"IfFExpr",
					"MagicExpr",
					"AssignmentExpr",
					"NamedExprExpr",
					"NamedExprName",
					"GroupNamedExpr",
					"GroupYieldExpr",
					"AtomDict",
					"AtomDictComp",
					"AtomEllipsis",
					"AtomGenExp",
					"AtomGroup",
					"AtomList",
					"AtomListComp",
					"AtomLiteral",
					"AtomName",
					"AtomSet",
					"AtomSetComp",
					"AtomStrings",
					"AtomTuple",
					"BinaryExpr",
					"EmbededExpr",
					"Exprs",
					"FExprIf",
					"IfFExprElse",
					"StarBitwiseOr",
					"TypeHint",
					"UnaryExpr",
					"UnsupportedExpr",
					"StarExprExpr",
					"StarExprStar",
					"StarNamedExprs",
					"StarNameExprNamed",
					"StarNameExprStar",
					"YieldExprFrom",
					"YieldExprStar",
					"DictComp",
					"ListComp",
					"SetComp",
					"List",
					"LiteralSql",
					"LitStringLiteral",
					"LitStringOptBackSlash",
					"Set",
					"Tuple",
					"TupleExprSeq",
					"MaybePattern",
					"MaybeSPattern",
					"AsPatternCaptureTarget",
					"Attr",
					"CapturePattern",
					"CaseBlock",
					"ClassPattern",
					"CPLiteralPatternOrStr",
					"CPUnderscore",
					"DoubleStarPattern",
					"GroupPattern",
					"Guard",
					"ItemsPattern",
					"KeyAttrPattern",
					"KeyValuePattern",
					"KeywordPattern",
					"KeywordPatterns",
					"KPLiteralPatternOrStr",
					"LiteralPatternOrStr",
					"MappingPattern",
					"Match",
					"MaybeSequencePattern",
					"OpenSequencePattern",
					"OrPattern",
					"Pattern",
					"PositionalPatterns",
					"SubjectStarNamedExpr",
					"ValuePattern",
					"BMaybeSeqPattern",
					"POpenSeqPattern",
					"StarCapturePattern",
					"StarWildcard",
					"Block",
					"ColonExpr",
					"Decorator",
					"Decorators",
					"Program",
					"SliceColon",
					"SliceExpr",
					"SliceExprSlice",
					"SliceMultiple",
					"SliceSingle",
					"SliceStarred",
					"AnnotatedStars",
					"AnnotatedYield",
					"ArrowExpr",
					"FuncDef",
					"ElifStatElif",
					"ElifStatElse",
					"Else",
					"IfElif",
					"IfElse",
					"ClassDef",
					"For",
					"While",
					"Finally",
					"TryExcepts",
					"TryExceptStar",
					"TryFinally",
					"AsStarTarget",
					"WithComma",
					"WithItem",
					"WithPar",
					"Annotation",
					"Default",
					"Kwds",
					"Param",
					"ParamMaybeDefault",
					"ParamMaybeDefaultComma",
					"ParamNoDefault",
					"ParamNoDefaultComma",
					"ParamNoDefStarAnnotation",
					"ParamNoDefStarAnnotationComma",
					"ParamsNoDefault",
					"ParamsSlashNoDefault",
					"ParamsSlashWithDefault",
					"ParamsStarEtc",
					"ParamStarAnnotation",
					"ParamsWithDefault",
					"ParamWithDefault",
					"ParamWithDefaultComma",
					"SlashComma",
					"SlashLARPar",
					"SlashNoDefault",
					"SlashWithDefault",
					"StarAnnotation",
					"StarEtcKwds",
					"StarEtcMaybeDefault",
					"StarEtcNoDefault",
					"StarEtcNoDefaultStar",
					"TypeCommentSuffixComma",
					"TypeCommentSuffixSingle",
					"AugAssign",
					"CommaExpr",
					"AssignAnnotatedRhs",
					"AssignAugAssign",
					"AssignName",
					"AssignSingle",
					"AssignSingleSubs",
					"AssignStar",
					"StarTargetsAssign",
					"AsName",
					"Except",
					"Excepts",
					"ExceptStarBlock",
					"ExprAsName",
					"DotOrEllipsis",
					"DottedAsName",
					"DottedName",
					"ImportFromAsName",
					"ImportFromAsNames",
					"ImportFromAsNameSeq",
					"ImportFromAsNamesPSeq",
					"ImportFromAsStar",
					"ImportFromDot",
					"ImportFromDotName",
					"ImportName",
					"AssertStat",
					"Break",
					"CommentStat",
					"Continue",
					"DelStat",
					"EmptyStat",
					"GlobalStat",
					"GlobalStatName",
					"MigrationNote",
					"NonLocalStat",
					"Pass",
					"Return",
					"SimpleStat",
					"StarExprs",
					"UnsupportedStat",
					"YieldStat",
					"FromExpr",
					"Raise",
					"RaiseExpr",
					"FuncCall",
					"TailArguments",
					"TailBSlices",
					"TailDotName",
					"TailFuncCall",
					"TailGenExp",
					"TestArguments",
					"TestDelStatNewLine",
					"TestDelStatSemiColon",
					"TestTPrimaryDot",
					"TestTPrimaryDotNameComma",
					"TestTPrimarySuffixDot",
					"TestTPSDotNameLpar"
				};
			// Reverse lookup from name to index in compoundNames, written out literally rather
			// than derived from that array, so the two must be edited in step. The dictionary uses
			// the default string comparer, which is ordinal and case-sensitive: "Block" finds 161,
			// "block" finds nothing. A repeated key in this initializer makes Dictionary.Add throw
			// ArgumentException when the method runs, so a duplicated name fails at setup time
			// instead of overwriting an earlier index.
			var compoundMap = new Dictionary<string, int>
			{
				 		{"ArgAssigExpr", 0}, 		{"ArgExprExpr", 1}, 		{"ArgsExprs", 2}, 		{"ArgsKwargs", 3}, 		{"ArgStarExpr", 4}, 		{"Arguments", 5}, 		{"CommaKwargOrStar", 6}, 		{"CommaKwargs", 7}, 		{"DoubleStarExpr", 8}, 		{"Kwarg", 9}, 		{"KwargOrDoubleStarDoubleStar", 10}, 		{"KwargOrDoubleStarKwarg", 11}, 		{"KwargOrStarKwarg", 12}, 		{"KwargOrStarStar", 13}, 		{"KwargsDoubleStar", 14}, 		{"KwargsDoubleStarSeq", 15}, 		{"KwargsStar", 16}, 		{"KwargsStarDoubleStar", 17}, 		{"KwargsStarSeq", 18}, 		{"StarredExpr", 19}, 		{"DelTPrimaryBracedSlices", 20}, 		{"DelTPrimaryDotName", 21}, 		{"DelTAtomTarget", 22}, 		{"DelTAtomTargetsB", 23}, 		{"DelTAtomTargetsP", 24}, 		{"DelTName", 25}, 		{"BracedSlices", 26}, 		{"DelTargets", 27}, 		{"DotName", 28}, 		{"StarTargetsListSeq", 29}, 		{"TPrimaryBracedSlices", 30}, 		{"TPrimaryDotName", 31}, 		{"SingleSubsAttribTargetBrace", 32}, 		{"SingleSubsAttribTargetDot", 33}, 		{"SingleTargetName", 34}, 		{"SingleTargetPSingle", 35}, 		{"SingleTargetSingleSubscript", 36}, 		{"StarAtomBStar", 37}, 		{"StarAtomName", 38}, 		{"StarAtomPStar", 39}, 		{"StarAtomPTarget", 40}, 		{"StarTargetsTupleSequence", 41}, 		{"StarTargetsTupleSingle", 42}, 		{"StarTargetsSeq", 43}, 		{"StarTargetsSingle", 44}, 		{"StarTargetStar", 45}, 		{"StarTargetWithStarAtom", 46}, 		{"TWSABrace", 47}, 		{"TWSADot", 48}, 		{"TWSAStar", 49}, 		{"TPrimary", 50}, 		{"TPSBracedSlices", 51}, 		{"TPSDotName", 52}, 		{"TPSGenExp", 53}, 		{"TPSPar", 54}, 		{"Dict", 55}, 		{"DoubleStarKvpairDoubleFExpr", 56}, 		{"DoubleStarKvpairPair", 57}, 		{"DoubleStarKvpairs", 58}, 		{"Kvpair", 59}, 		{"PrimaryAtomElem", 60}, 		{"PrimaryFuncCall", 61}, 		{"ExprLambDef", 62}, 		{"LambdaKwds", 63}, 		{"LambdaParam", 64}, 		{"LambdaParamMaybeDefault", 65}, 		{"LambdaParamNoDefault", 66}, 		{"LambdaParamsNoDefault", 67}, 		{"LambdaParamsSlashNoDefault", 68}, 		{"LambdaParamsSlashWithDefault", 69}, 		{"LambdaParamsStarEtc", 70}, 		{"LambdaParamsWithDefault", 71}, 		{"LambdaParamWithDefault", 72}, 		{"LambdaSlashNoDefault", 73}, 		{"LambdaSlashWithDefault", 74}, 		{"LambdaStarEtcKwds", 75}, 		{"LambdaStarEtcStar", 76}, 		{"LambdaStarEtcStarComma", 77}, 		{"LambDef", 78}, 		{"ForIfClause", 79}, 		{"ForIfClauses", 80}, 		{"GenExpAssign", 81}, 		{"GenExpExp", 82}, 		{"IfFExpr", 83}, 		{"MagicExpr", 84}, 		{"AssignmentExpr", 85}, 		{"NamedExprExpr", 86}, 		{"NamedExprName", 87}, 		{"GroupNamedExpr", 88}, 		{"GroupYieldExpr", 89}, 		{"AtomDict", 90}, 		{"AtomDictComp", 91}, 		{"AtomEllipsis", 92}, 		{"AtomGenExp", 93}, 		{"AtomGroup", 94}, 		{"AtomList", 95}, 		{"AtomListComp", 96}, 		{"AtomLiteral", 97}, 		{"AtomName", 98}, 		{"AtomSet", 99}, 		{"AtomSetComp", 100}, 		{"AtomStrings", 101}, 		{"AtomTuple", 102}, 		{"BinaryExpr", 103}, 		{"EmbededExpr", 104}, 		{"Exprs", 105}, 		{"FExprIf", 106}, 		{"IfFExprElse", 107}, 		{"StarBitwiseOr", 108}, 		{"TypeHint", 109}, 		{"UnaryExpr", 110}, 		{"UnsupportedExpr", 111}, 		{"StarExprExpr", 112}, 		{"StarExprStar", 113}, 		{"StarNamedExprs", 114}, 		{"StarNameExprNamed", 115}, 		{"StarNameExprStar", 116}, 		{"YieldExprFrom", 117}, 		{"YieldExprStar", 118}, 		{"DictComp", 119}, 		{"ListComp", 120}, 		{"SetComp", 121}, 		{"List", 122}, 		{"LiteralSql", 123}, 		{"LitStringLiteral", 124}, 		{"LitStringOptBackSlash", 125}, 		{"Set", 126}, 		{"Tuple", 127}, 		{"TupleExprSeq", 128}, 		{"MaybePattern", 129}, 		{"MaybeSPattern", 130}, 		{"AsPatternCaptureTarget", 131}, 		{"Attr", 132}, 		{"CapturePattern", 133}, 		{"CaseBlock", 134}, 		{"ClassPattern", 135}, 		{"CPLiteralPatternOrStr", 136}, 		{"CPUnderscore", 137}, 		{"DoubleStarPattern", 138}, 		{"GroupPattern", 139}, 		{"Guard", 140}, 		{"ItemsPattern", 141}, 		{"KeyAttrPattern", 142}, 		{"KeyValuePattern", 143}, 		{"KeywordPattern", 144}, 		{"KeywordPatterns", 145}, 		{"KPLiteralPatternOrStr", 146}, 		{"LiteralPatternOrStr", 147}, 		{"MappingPattern", 148}, 		{"Match", 149}, 		{"MaybeSequencePattern", 150}, 		{"OpenSequencePattern", 151}, 		{"OrPattern", 152}, 		{"Pattern", 153}, 		{"PositionalPatterns", 154}, 		{"SubjectStarNamedExpr", 155}, 		{"ValuePattern", 156}, 		{"BMaybeSeqPattern", 157}, 		{"POpenSeqPattern", 158}, 		{"StarCapturePattern", 159}, 		{"StarWildcard", 160}, 		{"Block", 161}, 		{"ColonExpr", 162}, 		{"Decorator", 163}, 		{"Decorators", 164}, 		{"Program", 165}, 		{"SliceColon", 166}, 		{"SliceExpr", 167}, 		{"SliceExprSlice", 168}, 		{"SliceMultiple", 169}, 		{"SliceSingle", 170}, 		{"SliceStarred", 171}, 		{"AnnotatedStars", 172}, 		{"AnnotatedYield", 173}, 		{"ArrowExpr", 174}, 		{"FuncDef", 175}, 		{"ElifStatElif", 176}, 		{"ElifStatElse", 177}, 		{"Else", 178}, 		{"IfElif", 179}, 		{"IfElse", 180}, 		{"ClassDef", 181}, 		{"For", 182}, 		{"While", 183}, 		{"Finally", 184}, 		{"TryExcepts", 185}, 		{"TryExceptStar", 186}, 		{"TryFinally", 187}, 		{"AsStarTarget", 188}, 		{"WithComma", 189}, 		{"WithItem", 190}, 		{"WithPar", 191}, 		{"Annotation", 192}, 		{"Default", 193}, 		{"Kwds", 194}, 		{"Param", 195}, 		{"ParamMaybeDefault", 196}, 		{"ParamMaybeDefaultComma", 197}, 		{"ParamNoDefault", 198}, 		{"ParamNoDefaultComma", 199}, 		{"ParamNoDefStarAnnotation", 200}, 		{"ParamNoDefStarAnnotationComma", 201}, 		{"ParamsNoDefault", 202}, 		{"ParamsSlashNoDefault", 203}, 		{"ParamsSlashWithDefault", 204}, 		{"ParamsStarEtc", 205}, 		{"ParamStarAnnotation", 206}, 		{"ParamsWithDefault", 207}, 		{"ParamWithDefault", 208}, 		{"ParamWithDefaultComma", 209}, 		{"SlashComma", 210}, 		{"SlashLARPar", 211}, 		{"SlashNoDefault", 212}, 		{"SlashWithDefault", 213}, 		{"StarAnnotation", 214}, 		{"StarEtcKwds", 215}, 		{"StarEtcMaybeDefault", 216}, 		{"StarEtcNoDefault", 217}, 		{"StarEtcNoDefaultStar", 218}, 		{"TypeCommentSuffixComma", 219}, 		{"TypeCommentSuffixSingle", 220}, 		{"AugAssign", 221}, 		{"CommaExpr", 222}, 		{"AssignAnnotatedRhs", 223}, 		{"AssignAugAssign", 224}, 		{"AssignName", 225}, 		{"AssignSingle", 226}, 		{"AssignSingleSubs", 227}, 		{"AssignStar", 228}, 		{"StarTargetsAssign", 229}, 		{"AsName", 230}, 		{"Except", 231}, 		{"Excepts", 232}, 		{"ExceptStarBlock", 233}, 		{"ExprAsName", 234}, 		{"DotOrEllipsis", 235}, 		{"DottedAsName", 236}, 		{"DottedName", 237}, 		{"ImportFromAsName", 238}, 		{"ImportFromAsNames", 239}, 		{"ImportFromAsNameSeq", 240}, 		{"ImportFromAsNamesPSeq", 241}, 		{"ImportFromAsStar", 242}, 		{"ImportFromDot", 243}, 		{"ImportFromDotName", 244}, 		{"ImportName", 245}, 		{"AssertStat", 246}, 		{"Break", 247}, 		{"CommentStat", 248}, 		{"Continue", 249}, 		{"DelStat", 250}, 		{"EmptyStat", 251}, 		{"GlobalStat", 252}, 		{"GlobalStatName", 253}, 		{"MigrationNote", 254}, 		{"NonLocalStat", 255}, 		{"Pass", 256}, 		{"Return", 257}, 		{"SimpleStat", 258}, 		{"StarExprs", 259}, 		{"UnsupportedStat", 260}, 		{"YieldStat", 261}, 		{"FromExpr", 262}, 		{"Raise", 263}, 		{"RaiseExpr", 264}, 		{"FuncCall", 265}, 		{"TailArguments", 266}, 		{"TailBSlices", 267}, 		{"TailDotName", 268}, 		{"TailFuncCall", 269}, 		{"TailGenExp", 270}, 		{"TestArguments", 271}, 		{"TestDelStatNewLine", 272}, 		{"TestDelStatSemiColon", 273}, 		{"TestTPrimaryDot", 274}, 		{"TestTPrimaryDotNameComma", 275}, 		{"TestTPrimarySuffixDot", 276}, 		{"TestTPSDotNameLpar", 277},
			};

			// C# requires an out parameter to be assigned before return. Assigning default first
			// satisfies that and gives every member a zero or null value, so any LanguageSetup
			// member not set below keeps that value.
			setup = default;
			// Parent is set to null explicitly, matching what default already gave it. The setup
			// built here has no parent setup.
			setup.Parent = null;
			// Extent is set to 0, the same zero that default produced on the line above.
			setup.Extent = 0;
			// 307 is the last row index of the single-tag part of compoundSets. The 278 named rows
			// plus 30 unnamed rows make 308 rows, numbered 0 to 307. Adding a single-tag row to
			// that part without raising this number would put the two out of step.
			setup.LastNodeType = 307;
			// After the 308 single-tag rows, the multi-tag rows group related tags, such as
			// ArgAssigExpr, ArgExprExpr and ArgStarExpr, or TryExcepts, TryExceptStar and
			// TryFinally. A tag may occur in several rows: PrimaryAtomElem and PrimaryFuncCall
			// form a row of their own and also appear with BinaryExpr and UnaryExpr. One long row
			// lists compound tags from ArgAssigExpr to TestTPSDotNameLpar. Another row holds the
			// 30 unnamed tags in a different order, and three rows are the shared empty array.
			setup.CompoundSets =
				compoundSets;
			// Receives the null prepared earlier, so this setup supplies no descendants table of
			// its own.
			setup.DescendantsInfo = descendatsInfo;
			// CompoundNames and CompoundMap receive the two parallel name tables. They agree only
			// while both literals are kept aligned with each other and with the single-tag rows of
			// CompoundSets.
			setup.CompoundNames = compoundNames;
			setup.CompoundMap = compoundMap;
			// "Py" is the same short form that begins the Python type names used in this code,
			// such as PyTaggedConstants, PyTemplateReader and PyPrettyPrinter.
			setup.Prefix = "Py";
			// Returns a reference to the out parameter itself, which [UnscopedRef] permits. The
			// caller's variable and the returned ref are the same storage, so no copy of the
			// struct is made here.
			return ref setup;
		}

		/// <summary>
		/// Assigned once, in the static constructor, and readonly afterwards. The type initializer
		/// runs before the first access to any static member, so code that reads Instance sees the
		/// constructed object, never null.
		/// </summary>
		public static readonly PyLanguageServices Instance;

		/// <summary>
		/// Receives the Nil that Init returns, which makes the registration call part of type
		/// initialization. Init always returns default(Nil), so the field holds only that default
		/// value.
		/// </summary>
		internal static Nil InitToken;

		/// <summary>
		/// Runs once, before the type is first used. The steps run in the order written:
		/// PyLanguageServices is constructed and stored in Instance, and only then does Init
		/// register the non-compound count.
		/// </summary>
		static PyLanguageServices()
		{
			// Building the instance runs the PyLanguageServices constructor and any base-class
			// construction, before the registration below has happened.
			Instance = new PyLanguageServices();
			// Init is called here, after Instance is assigned. Its Nil result is stored in
			// InitToken.
			InitToken = Init();
		}

		/// <summary>
		/// Registers the number of non-compound entries and returns default(Nil), so the call can
		/// be used as the value of a static field assignment.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static Nil Init()
		{
			// 30 equals the number of single-tag rows in compoundSets that follow the 278 named
			// ones, AssignOperator through Star. It is also the size of the multi-tag row that
			// groups those same tags. Changing the count of those rows without changing this
			// number breaks that match.
			RegisterNonCompoundCount(30);
			// The returned value carries no data. It exists so that Init has a result to assign to
			// InitToken.
			return default(Nil);
		}


		/// <summary>
		/// Supplies the reader the base class uses for template text. This hook returns a
		/// Python-specific reader type rather than a shared one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TemplateReader GetTemplateReader()
		{
            // A new PyTemplateReader is created on each call and none is kept, unlike the
            // pretty-printer template below, which is cached.
            return new PyTemplateReader();
        }

		/// <summary>
		/// Returns the pretty-printer template, reading it at most once while the read succeeds.
		/// The template field it uses is inherited, since this class declares none.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override SingleLanguageTemplate GetPrettyPrinterTemplate()
		{
			// The ?? returns the stored template when it is non-null. Otherwise the assignment
			// reads PyTemplate.pp with PyPrettyPrinter as the type argument, stores the result,
			// and returns it. The first call pays for the read, and later calls reuse the same
			// object. If ReadTemplate yields null, nothing is cached and the next call reads
			// again.
			return template ?? ( template = ReadTemplate<PyPrettyPrinter>("PyTemplate.pp"));
		}

		/// <summary>
		/// Hook for a language-set update. Its only work is the PyPrettyPrinter reset below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override void OnLanguageSetUpdated()
		{
            // Only PyPrettyPrinter is reset. The cached template field is not cleared here, so a
            // template read earlier stays in use after the update.
            PyPrettyPrinter.Reset();
		}

		/// <summary>
		/// The expression-bodied getter evaluates PyPrettyPrinter.Instance on every access. No
		/// field in this class holds the printer, so whatever that member returns at the time is
		/// what callers receive.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override IPrettyPrinter PrettyPrinter => PyPrettyPrinter.Instance;
	}
}
