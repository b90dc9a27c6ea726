/*
 * Builds a table that groups numeric node-kind codes from PyConstants under string names, for the
 * template reader of the pretty-printing library. Setup creates a new dictionary on each call,
 * adds one entry per name, and returns it. Each value is an int array of the kinds that belong to
 * that name. Groups overlap freely: a kind can appear under several names, and broad names such as
 * Expr, Stat and Compound repeat the members of narrower ones. A name's array is therefore the
 * full set of kinds it covers, not a reference to other names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using System.CodeDom.Compiler;

namespace Miberia.Python.AST 
{ 
		   /// <summary>
		   /// PyTemplateReader adds only the Setup override; all other behaviour comes from
		   /// TemplateReader.
		   /// </summary>
		   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				public class PyTemplateReader : TemplateReader
		{
				/// <summary>
				/// Returns the name-to-kinds map. Dictionary.Add throws ArgumentException on a
				/// repeated key, so each name may be added only once. To put a kind into an
				/// existing group, edit that group's array; a new group needs a new, unused key.
				/// </summary>
				protected override Dictionary<string,int[]> Setup ()
				{
						Dictionary<string,int[]> ret = new Dictionary<string,int[]>();
						// A group may hold a single kind, as Argument does with SimpleArgument.
						ret.Add("Argument", new int[]{PyConstants.SimpleArgument});
			ret.Add("ArgExpr", new int[]{PyConstants.ArgNamedExpr,PyConstants.ArgStarExpr});
			ret.Add("Args", new int[]{PyConstants.ArgsExprs,PyConstants.ArgsKwargs});
			ret.Add("KwargOrDoubleStar", new int[]{PyConstants.KwargOrDoubleStarDoubleStar,PyConstants.KwargOrDoubleStarKwarg});
			ret.Add("KwargOrStar", new int[]{PyConstants.KwargOrStarKwarg,PyConstants.KwargOrStarStar});
			ret.Add("Kwargs", new int[]{PyConstants.KwargsDoubleStar,PyConstants.KwargsStar,PyConstants.KwargsStarDoubleStar});
			// DelTarget contains the smaller delete groups: DelTAtom holds the last four of its
			// six kinds, and DelTAtomTargets holds the B and P forms among those four.
			ret.Add("DelTarget", new int[]{PyConstants.DelTPrimaryBracedSlices,PyConstants.DelTPrimaryDotName,PyConstants.DelTAtomTarget,PyConstants.DelTAtomTargetsB,PyConstants.DelTAtomTargetsP,PyConstants.DelTName});
			ret.Add("DelTAtom", new int[]{PyConstants.DelTAtomTarget,PyConstants.DelTAtomTargetsB,PyConstants.DelTAtomTargetsP,PyConstants.DelTName});
			ret.Add("DelTAtomTargets", new int[]{PyConstants.DelTAtomTargetsB,PyConstants.DelTAtomTargetsP});
			ret.Add("SingleSubscriptAttributeTarget", new int[]{PyConstants.SingleSubsAttribTargetBrace,PyConstants.SingleSubsAttribTargetDot});
			ret.Add("SingleTarget", new int[]{PyConstants.SingleTargetName,PyConstants.SingleTargetPSingle,PyConstants.SingleTargetSingleSubscript});
			ret.Add("StarAtom", new int[]{PyConstants.StarAtomBStar,PyConstants.StarAtomName,PyConstants.StarAtomPStar,PyConstants.StarAtomPTarget});
			ret.Add("StarTarget", new int[]{PyConstants.StarTargetStar,PyConstants.StarTargetWithStarAtom});
			// StarTargets and StarTargetsTupleSeq hold different codes. StarTargetsListSeq is in
			// neither group; it is listed only under Compound.
			ret.Add("StarTargets", new int[]{PyConstants.StarTargetsSeq,PyConstants.StarTargetsSingle});
			ret.Add("StarTargetsTupleSeq", new int[]{PyConstants.StarTargetsTupleSequence,PyConstants.StarTargetsTupleSingle});
			// TargetWithStarAtom and TPrimarySuffix use abbreviated constant names (TWSA, TPS),
			// whose kinds are repeated under Compound.
			ret.Add("TargetWithStarAtom", new int[]{PyConstants.TWSABrace,PyConstants.TWSADot,PyConstants.TWSAStar});
			ret.Add("TPrimarySuffix", new int[]{PyConstants.TPSBracedSlices,PyConstants.TPSDotName,PyConstants.TPSGenExp,PyConstants.TPSPar});
			ret.Add("Group", new int[]{PyConstants.GroupNamedExpr,PyConstants.GroupYieldExpr});
			// AtomElem lists thirteen kinds, from AtomEllipsis through AtomTuple. All of them also
			// appear under Compound, so each of these kinds is matched both by this specific name
			// and by the catch-all one.
			ret.Add("AtomElem", new int[]{PyConstants.AtomEllipsis,PyConstants.AtomGenExp,PyConstants.AtomGroup,PyConstants.AtomLiteral,PyConstants.AtomName,PyConstants.AtomStrings,PyConstants.AtomDict,PyConstants.AtomDictComp,PyConstants.AtomList,PyConstants.AtomListComp,PyConstants.AtomSet,PyConstants.AtomSetComp,PyConstants.AtomTuple});
			// Literal maps to LiteralString, LSString and LString, not to PyConstants.Literal,
			// because a key's name need not match a constant in its own array. All three codes
			// also sit under Atom.
			ret.Add("Literal", new int[]{PyConstants.LiteralString,PyConstants.LSString,PyConstants.LString});
			ret.Add("DoubleStarKvpair", new int[]{PyConstants.DoubleStarKvpairDouble,PyConstants.DoubleStarKvpairPair});
			// ExprAtom's five kinds reappear under Expr, which adds ExprAtomExpr next to them.
			ret.Add("ExprAtom", new int[]{PyConstants.DictExpr,PyConstants.ListExpr,PyConstants.SimpleLiteralExpr,PyConstants.SingleAccess,PyConstants.TupleExpr});
			ret.Add("Factor", new int[]{PyConstants.FactorOp,PyConstants.FactorPower});
			// Sum, Term, the three bitwise groups and ShiftExpr each hold two kinds: a plain form
			// and a form with Op in its name, for example SumTerm and SumOpTerm.
			ret.Add("Sum", new int[]{PyConstants.SumOpTerm,PyConstants.SumTerm});
			ret.Add("Term", new int[]{PyConstants.TermFactor,PyConstants.TermOpFactor});
			ret.Add("BitwiseAnd", new int[]{PyConstants.BitwiseAndOpShift,PyConstants.BitwiseAndShift});
			ret.Add("BitwiseOr", new int[]{PyConstants.BitwiseOrOpXor,PyConstants.BitwiseOrXor});
			ret.Add("BitwiseXor", new int[]{PyConstants.BitwiseXorAnd,PyConstants.BitwiseXorOpAnd});
			ret.Add("ShiftExpr", new int[]{PyConstants.ShiftExprOpSum,PyConstants.ShiftExprSum});
			// Inversion pairs the comparison form with the not form; neither kind is in Expr, only
			// in Compound.
			ret.Add("Inversion", new int[]{PyConstants.InversionComparison,PyConstants.InversionNot});
			ret.Add("LambdaStarEtc", new int[]{PyConstants.LambdaStarEtcKwds,PyConstants.LambdaStarEtcStar,PyConstants.LambdaStarEtcStarComma});
			ret.Add("NamedExpr", new int[]{PyConstants.NamedExprExpr,PyConstants.NamedExprName});
			// BinaryOperation's fifteen kinds are the first fifteen entries of Expr, in the same
			// order.
			ret.Add("BinaryOperation", new int[]{PyConstants.Add,PyConstants.BinAnd,PyConstants.BinOr,PyConstants.Distinct,PyConstants.Division,PyConstants.Eq,PyConstants.FloorDivision,PyConstants.GreaterThan,PyConstants.GreaterThanOrEqual,PyConstants.In,PyConstants.Is,PyConstants.LessThan,PyConstants.LessThanOrEqual,PyConstants.Modulo,PyConstants.Substraction});
			// Expr is the union of BinaryOperation, ExprAtom plus ExprAtomExpr, UnaryOperation,
			// and TrailerExpr plus TrailerExprSeq. It also holds ExprDisjunction, EmbededExpr,
			// UnsupportedExpr and the FString, RString and UString kinds, thirty-three codes in
			// all. A kind added to one of the smaller groups must be added here separately.
			ret.Add("Expr", new int[]{PyConstants.Add,PyConstants.BinAnd,PyConstants.BinOr,PyConstants.Distinct,PyConstants.Division,PyConstants.Eq,PyConstants.FloorDivision,PyConstants.GreaterThan,PyConstants.GreaterThanOrEqual,PyConstants.In,PyConstants.Is,PyConstants.LessThan,PyConstants.LessThanOrEqual,PyConstants.Modulo,PyConstants.Substraction,PyConstants.DictExpr,PyConstants.ExprAtomExpr,PyConstants.ListExpr,PyConstants.SimpleLiteralExpr,PyConstants.SingleAccess,PyConstants.TupleExpr,PyConstants.ExprDisjunction,PyConstants.EmbededExpr,PyConstants.UnsupportedExpr,PyConstants.ArgumentList,PyConstants.MemberAccessExpr,PyConstants.SubscriptExpr,PyConstants.TrailerExprSeq,PyConstants.Negate,PyConstants.Not,PyConstants.FString,PyConstants.RString,PyConstants.UString});
			ret.Add("UnaryOperation", new int[]{PyConstants.Negate,PyConstants.Not});
			// StarExpr and StarNamedExpr hold distinct codes (StarExpr… versus StarNameExpr…).
			// Compound lists both pairs as well as StarNamedExprs.
			ret.Add("StarExpr", new int[]{PyConstants.StarExprExpr,PyConstants.StarExprStar});
			ret.Add("StarNamedExpr", new int[]{PyConstants.StarNameExprNamed,PyConstants.StarNameExprStar});
			// TrailerExpr does not include TrailerExprSeq, although Expr and Compound do.
			ret.Add("TrailerExpr", new int[]{PyConstants.ArgumentList,PyConstants.MemberAccessExpr,PyConstants.SubscriptExpr});
			ret.Add("YieldExpr", new int[]{PyConstants.YieldExprFrom,PyConstants.YieldExprStar});
			// Atom holds twenty-four kinds. These include PyConstants.Operator, Punctuator and
			// Keyword as codes in their own right, along with every member of the Operator,
			// Punctuator, Keyword and Literal groups.
			ret.Add("Atom", new int[]{PyConstants.Operator,PyConstants.AssignOperator,PyConstants.CompareOperator,PyConstants.Punctuator,PyConstants.DotOrEllipsisPunctuator,PyConstants.FactorOperator,PyConstants.Literal,PyConstants.LiteralString,PyConstants.ShiftOperator,PyConstants.SumOperator,PyConstants.TermOperator,PyConstants.And,PyConstants.Keyword,PyConstants.Async,PyConstants.Await,PyConstants.Comma,PyConstants.Dot,PyConstants.IfKeyword,PyConstants.LSString,PyConstants.LString,PyConstants.Name,PyConstants.Or,PyConstants.SemiColon,PyConstants.Star});
			// Compound is the widest group. It runs from arguments and targets through
			// expressions, parameters and statements to the Tail and Test kinds at its end, so it
			// overlaps nearly every other key. It shares no code with Atom, so the two names split
			// the kinds between them.
			ret.Add("Compound", new int[]{PyConstants.SimpleArgument,PyConstants.ArgNamedExpr,PyConstants.ArgsExprs,PyConstants.ArgsKwargs,PyConstants.ArgStarExpr,PyConstants.Arguments,PyConstants.CommaKwargs,PyConstants.DoubleStarExpr,PyConstants.Kwarg,PyConstants.KwargOrDoubleStarDoubleStar,PyConstants.KwargOrDoubleStarKwarg,PyConstants.KwargOrStarKwarg,PyConstants.KwargOrStarStar,PyConstants.KwargsDoubleStar,PyConstants.KwargsDoubleStarSeq,PyConstants.KwargsStar,PyConstants.KwargsStarDoubleStar,PyConstants.KwargsStarSeq,PyConstants.StarredExpr,PyConstants.DelTPrimaryBracedSlices,PyConstants.DelTPrimaryDotName,PyConstants.DelTAtomTarget,PyConstants.DelTAtomTargetsB,PyConstants.DelTAtomTargetsP,PyConstants.DelTName,PyConstants.BracedSlices,PyConstants.DelTargets,PyConstants.DotName,PyConstants.StarTargetsListSeq,PyConstants.TPrimaryBracedSlices,PyConstants.TPrimaryDotName,PyConstants.SingleSubsAttribTargetBrace,PyConstants.SingleSubsAttribTargetDot,PyConstants.SingleTargetName,PyConstants.SingleTargetPSingle,PyConstants.SingleTargetSingleSubscript,PyConstants.StarAtomBStar,PyConstants.StarAtomName,PyConstants.StarAtomPStar,PyConstants.StarAtomPTarget,PyConstants.StarTargetStar,PyConstants.StarTargetWithStarAtom,PyConstants.StarTargetsSeq,PyConstants.StarTargetsSingle,PyConstants.StarTargetsTupleSequence,PyConstants.StarTargetsTupleSingle,PyConstants.TWSABrace,PyConstants.TWSADot,PyConstants.TWSAStar,PyConstants.TPrimary,PyConstants.TPSBracedSlices,PyConstants.TPSDotName,PyConstants.TPSGenExp,PyConstants.TPSPar,PyConstants.GroupNamedExpr,PyConstants.GroupYieldExpr,PyConstants.AtomEllipsis,PyConstants.AtomGenExp,PyConstants.AtomGroup,PyConstants.AtomLiteral,PyConstants.AtomName,PyConstants.AtomStrings,PyConstants.Dict,PyConstants.DoubleStarKvpairDouble,PyConstants.DoubleStarKvpairPair,PyConstants.DoubleStarKvpairs,PyConstants.Kvpair,PyConstants.Add,PyConstants.BinAnd,PyConstants.BinOr,PyConstants.Distinct,PyConstants.Division,PyConstants.Eq,PyConstants.FloorDivision,PyConstants.GreaterThan,PyConstants.GreaterThanOrEqual,PyConstants.In,PyConstants.Is,PyConstants.LessThan,PyConstants.LessThanOrEqual,PyConstants.Modulo,PyConstants.Substraction,PyConstants.DictExpr,PyConstants.ExprAtomExpr,PyConstants.ListExpr,PyConstants.SimpleLiteralExpr,PyConstants.SingleAccess,PyConstants.TupleExpr,PyConstants.DoubleStarFactor,PyConstants.FactorOp,PyConstants.FactorPower,PyConstants.Power,PyConstants.SumOpTerm,PyConstants.SumTerm,PyConstants.TermFactor,PyConstants.TermOpFactor,PyConstants.BitwiseAndOpShift,PyConstants.BitwiseAndShift,PyConstants.BitwiseOrOpXor,PyConstants.BitwiseOrXor,PyConstants.BitwiseXorAnd,PyConstants.BitwiseXorOpAnd,PyConstants.ShiftExprOpSum,PyConstants.ShiftExprSum,PyConstants.CompareOp,PyConstants.CompareOpBitwiseOrPair,PyConstants.Comparison,PyConstants.Conjunction,PyConstants.Disjunction,PyConstants.ExprDisjunction,PyConstants.IfDisjunction,PyConstants.InversionComparison,PyConstants.InversionNot,PyConstants.Primary,PyConstants.LambdaKwds,PyConstants.LambdaParam,PyConstants.LambdaParamMaybeDefault,PyConstants.LambdaParamNoDefault,PyConstants.LambdaParamsStarEtc,PyConstants.LambdaParamWithDefault,PyConstants.LambdaSlashNoDefault,PyConstants.LambdaSlashWithDefault,PyConstants.LambdaStarEtcKwds,PyConstants.LambdaStarEtcStar,PyConstants.LambdaStarEtcStarComma,PyConstants.ForIfClause,PyConstants.ForIfClauses,PyConstants.GenExp,PyConstants.NamedExprExpr,PyConstants.NamedExprName,PyConstants.AtomDict,PyConstants.AtomDictComp,PyConstants.AtomList,PyConstants.AtomListComp,PyConstants.AtomSet,PyConstants.AtomSetComp,PyConstants.AtomTuple,PyConstants.EmbededExpr,PyConstants.Exprs,PyConstants.StarBitwiseOr,PyConstants.UnsupportedExpr,PyConstants.StarExprExpr,PyConstants.StarExprStar,PyConstants.StarNamedExprs,PyConstants.StarNameExprNamed,PyConstants.StarNameExprStar,PyConstants.ArgumentList,PyConstants.MemberAccessExpr,PyConstants.SubscriptExpr,PyConstants.TrailerExprSeq,PyConstants.YieldExprFrom,PyConstants.YieldExprStar,PyConstants.DictComp,PyConstants.ListComp,PyConstants.SetComp,PyConstants.List,PyConstants.Set,PyConstants.Tuple,PyConstants.TupleExprSeq,PyConstants.DefParameter,PyConstants.Parameter,PyConstants.ParameterList,PyConstants.AssignExpr,PyConstants.Block,PyConstants.ColonExpr,PyConstants.Decorator,PyConstants.Decorators,PyConstants.ExprSequence,PyConstants.Negate,PyConstants.Not,PyConstants.Program,PyConstants.SliceColon,PyConstants.SliceExpr,PyConstants.SliceMultiple,PyConstants.SliceSingle,PyConstants.AnnotatedStars,PyConstants.AnnotatedYield,PyConstants.Class,PyConstants.ClassBody,PyConstants.Inheritance,PyConstants.ArrowExpr,PyConstants.FuncDef,PyConstants.ElifStatElif,PyConstants.ElifStatElse,PyConstants.Else,PyConstants.IfElif,PyConstants.IfElse,PyConstants.ClassDef,PyConstants.For,PyConstants.While,PyConstants.Finally,PyConstants.TryExcepts,PyConstants.TryFinally,PyConstants.AsStarTarget,PyConstants.WithComma,PyConstants.WithItem,PyConstants.WithPar,PyConstants.FuncDef2,PyConstants.Annotation,PyConstants.Default,PyConstants.Kwds,PyConstants.Param,PyConstants.ParamMaybeDefault,PyConstants.ParamMaybeDefaultComma,PyConstants.ParamNoDefault,PyConstants.ParamNoDefaultComma,PyConstants.ParamsNoDefault,PyConstants.ParamsSlashNoDefault,PyConstants.ParamsSlashWithDefault,PyConstants.ParamsStarEtc,PyConstants.ParamsWithDefault,PyConstants.ParamWithDefault,PyConstants.ParamWithDefaultComma,PyConstants.SlashComma,PyConstants.SlashLARPar,PyConstants.SlashNoDefault,PyConstants.SlashWithDefault,PyConstants.StarEtcKwds,PyConstants.StarEtcMaybeDefault,PyConstants.StarEtcNoDefault,PyConstants.TypeCommentSuffixComma,PyConstants.TypeCommentSuffixSingle,PyConstants.If2,PyConstants.Assignment2,PyConstants.AugAssign,PyConstants.CommaExpr,PyConstants.ExprStat,PyConstants.For2,PyConstants.While2,PyConstants.AssignAnnotatedRhs,PyConstants.AssignAugAssign,PyConstants.AssignName,PyConstants.AssignSingle,PyConstants.AssignSingleSubs,PyConstants.AssignStar,PyConstants.StarTargetsAssign,PyConstants.AsName,PyConstants.Except,PyConstants.Excepts,PyConstants.ExprAsName,PyConstants.DotOrEllipsis,PyConstants.DottedAsName,PyConstants.DottedName,PyConstants.ImportFromAsName,PyConstants.ImportFromAsNames,PyConstants.ImportFromAsNameSeq,PyConstants.ImportFromAsNamesPSeq,PyConstants.ImportFromAsStar,PyConstants.ImportFromDot,PyConstants.ImportFromDotName,PyConstants.ImportName,PyConstants.AssertStat,PyConstants.Break,PyConstants.Continue,PyConstants.DelStat,PyConstants.EmptyStat,PyConstants.GlobalStat,PyConstants.MigrationNote,PyConstants.NonLocalStat,PyConstants.Pass,PyConstants.Return,PyConstants.SimpleStat,PyConstants.StarExprs,PyConstants.UnsupportedStat,PyConstants.YieldStat,PyConstants.FromExpr,PyConstants.Raise,PyConstants.RaiseExpr,PyConstants.FString,PyConstants.RString,PyConstants.UString,PyConstants.TailArguments,PyConstants.TailBSlices,PyConstants.TailDotName,PyConstants.TailGenExp,PyConstants.TestArguments,PyConstants.TestDelStatNewLine,PyConstants.TestDelStatSemiColon,PyConstants.TestTPrimaryDot,PyConstants.TestTPrimaryDotNameComma,PyConstants.TestTPrimarySuffixDot,PyConstants.TestTPSDotNameLpar});
			// Keyword, Operator and Punctuator are each subsets of Atom and share no code with one
			// another.
			ret.Add("Keyword", new int[]{PyConstants.Async,PyConstants.Await,PyConstants.IfKeyword});
			ret.Add("Operator", new int[]{PyConstants.AssignOperator,PyConstants.CompareOperator,PyConstants.FactorOperator,PyConstants.ShiftOperator,PyConstants.SumOperator,PyConstants.TermOperator,PyConstants.And,PyConstants.Or,PyConstants.Star});
			ret.Add("Punctuator", new int[]{PyConstants.DotOrEllipsisPunctuator,PyConstants.Comma,PyConstants.Dot,PyConstants.SemiColon});
			// Slice and Slices hold different codes: SliceColon and SliceExpr here, SliceMultiple
			// and SliceSingle below.
			ret.Add("Slice", new int[]{PyConstants.SliceColon,PyConstants.SliceExpr});
			ret.Add("Slices", new int[]{PyConstants.SliceMultiple,PyConstants.SliceSingle});
			ret.Add("AnnotatedRhs", new int[]{PyConstants.AnnotatedStars,PyConstants.AnnotatedYield});
			// ElifStatElif and ElifStatElse appear only here and under Compound; neither
			// CompoundStat nor Stat includes them.
			ret.Add("ElifStat", new int[]{PyConstants.ElifStatElif,PyConstants.ElifStatElse});
			ret.Add("If", new int[]{PyConstants.IfElif,PyConstants.IfElse});
			// CompoundStat contains all of If, Try and With, plus FuncDef, ClassDef, For and
			// While. Every one of its eleven kinds is repeated under Stat.
			ret.Add("CompoundStat", new int[]{PyConstants.FuncDef,PyConstants.IfElif,PyConstants.IfElse,PyConstants.ClassDef,PyConstants.For,PyConstants.While,PyConstants.TryExcepts,PyConstants.TryFinally,PyConstants.WithComma,PyConstants.WithItem,PyConstants.WithPar});
			ret.Add("Try", new int[]{PyConstants.TryExcepts,PyConstants.TryFinally});
			ret.Add("With", new int[]{PyConstants.WithComma,PyConstants.WithItem,PyConstants.WithPar});
			// ParamMaybeDefault, ParamNoDefault and ParamWithDefault each map only to their Comma
			// variant. The constants with the bare names are listed under Compound alone.
			ret.Add("ParamMaybeDefault", new int[]{PyConstants.ParamMaybeDefaultComma});
			ret.Add("ParamNoDefault", new int[]{PyConstants.ParamNoDefaultComma});
			ret.Add("Params", new int[]{PyConstants.ParamsNoDefault,PyConstants.ParamsSlashNoDefault,PyConstants.ParamsSlashWithDefault,PyConstants.ParamsStarEtc,PyConstants.ParamsWithDefault});
			ret.Add("ParamWithDefault", new int[]{PyConstants.ParamWithDefaultComma});
			ret.Add("SlashCommaOrSlash", new int[]{PyConstants.SlashComma,PyConstants.SlashLARPar});
			ret.Add("StarEtc", new int[]{PyConstants.StarEtcKwds,PyConstants.StarEtcMaybeDefault,PyConstants.StarEtcNoDefault});
			// TypeCommentSuffix holds the comma and single forms, and both also appear under
			// Compound.
			ret.Add("TypeCommentSuffix", new int[]{PyConstants.TypeCommentSuffixComma,PyConstants.TypeCommentSuffixSingle});
			// Stat is CompoundStat and SmallStat merged, plus DelTargets, Class, SimpleStat,
			// FuncDef2, If2, Assignment2, ExprStat, For2 and While2. A kind added to either
			// smaller group must also be added here.
			ret.Add("Stat", new int[]{PyConstants.DelTargets,PyConstants.Class,PyConstants.FuncDef,PyConstants.IfElif,PyConstants.IfElse,PyConstants.ClassDef,PyConstants.For,PyConstants.While,PyConstants.TryExcepts,PyConstants.TryFinally,PyConstants.WithComma,PyConstants.WithItem,PyConstants.WithPar,PyConstants.FuncDef2,PyConstants.If2,PyConstants.Assignment2,PyConstants.ExprStat,PyConstants.For2,PyConstants.While2,PyConstants.AssignAugAssign,PyConstants.AssignName,PyConstants.AssignSingle,PyConstants.AssignSingleSubs,PyConstants.AssignStar,PyConstants.Except,PyConstants.ImportFromDot,PyConstants.ImportFromDotName,PyConstants.ImportName,PyConstants.AssertStat,PyConstants.Break,PyConstants.Continue,PyConstants.DelStat,PyConstants.EmptyStat,PyConstants.GlobalStat,PyConstants.MigrationNote,PyConstants.NonLocalStat,PyConstants.Pass,PyConstants.Return,PyConstants.SimpleStat,PyConstants.StarExprs,PyConstants.UnsupportedStat,PyConstants.YieldStat,PyConstants.Raise});
			// Assignment and Import are subsets of SmallStat, and ImportFrom is in turn a subset
			// of Import.
			ret.Add("Assignment", new int[]{PyConstants.AssignAugAssign,PyConstants.AssignName,PyConstants.AssignSingle,PyConstants.AssignSingleSubs,PyConstants.AssignStar});
			ret.Add("Import", new int[]{PyConstants.ImportFromDot,PyConstants.ImportFromDotName,PyConstants.ImportName});
			ret.Add("ImportFrom", new int[]{PyConstants.ImportFromDot,PyConstants.ImportFromDotName});
			// ImportFromTargets holds only target forms; its three kinds are under Compound but
			// under no statement group.
			ret.Add("ImportFromTargets", new int[]{PyConstants.ImportFromAsNameSeq,PyConstants.ImportFromAsNamesPSeq,PyConstants.ImportFromAsStar});
			ret.Add("SmallStat", new int[]{PyConstants.AssignAugAssign,PyConstants.AssignName,PyConstants.AssignSingle,PyConstants.AssignSingleSubs,PyConstants.AssignStar,PyConstants.Except,PyConstants.ImportFromDot,PyConstants.ImportFromDotName,PyConstants.ImportName,PyConstants.AssertStat,PyConstants.Break,PyConstants.Continue,PyConstants.DelStat,PyConstants.EmptyStat,PyConstants.GlobalStat,PyConstants.MigrationNote,PyConstants.NonLocalStat,PyConstants.Pass,PyConstants.Return,PyConstants.StarExprs,PyConstants.UnsupportedStat,PyConstants.YieldStat,PyConstants.Raise});
			// Tail's four kinds also appear under Compound, just before the Test kinds that close
			// that list.
			ret.Add("Tail", new int[]{PyConstants.TailArguments,PyConstants.TailBSlices,PyConstants.TailDotName,PyConstants.TailGenExp});
			// A name not added above is absent from the result, so an indexer lookup for it throws
			// KeyNotFoundException.
			return ret;
		}
	}
}
