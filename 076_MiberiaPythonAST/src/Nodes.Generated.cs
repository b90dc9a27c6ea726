/*
 * Numbers 368 named entries with distinct integers from 0 through 367. Each internal constant is
 * defined as the one declared just before it plus one, so declaration order is numeric order.
 * Every entry appears twice: an internal const for use inside the assembly wherever a compile-time
 * constant is required, and a public static readonly int that other assemblies read at run time.
 * Three internal markers without public twins, LastCompoundValue, _LastLeafValue and _LastValue,
 * close three consecutive bands: 0–281, 282–305 and 306–367. Two comparisons against those markers
 * place any value in its band.
 */
using System;
using System.Collections.Generic;
namespace Miberia.Python.AST
{
	/// <summary>
	/// Coverage tools that honor this attribute leave the class out of their reports, so its
	/// several hundred field initializers are not counted either way.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class PyConstants {
		/// <summary>
		/// The constructor sets nothing, and an instance gives no access to any value, because
		/// every member is const or static; creating one changes nothing.
		/// </summary>
		public PyConstants() {
		}

		/// <summary>
		/// The whole chain starts here, and each later value equals this one plus the number of
		/// entries declared before it. Raising this to 10, for example, would move
		/// _TestTPSDotNameLpar from 281 to 291 and _LastValue from 367 to 377, and every public
		/// value callers read would shift by the same ten.
		/// </summary>
		internal const int _SimpleArgument = 0;
		/// <summary>
		/// C# copies a const into each calling assembly when that assembly compiles, while a static
		/// readonly field is read at run time. Through this twin, outside callers see renumbered
		/// values after only this assembly is rebuilt. A readonly field cannot be a switch case
		/// label, so code inside the assembly needs the underscore const for that.
		/// </summary>
		public static readonly int SimpleArgument = _SimpleArgument;
		/// <summary>
		/// Defined from its immediate predecessor: 0 + 1 = 1. To insert a new entry, define it from
		/// the entry above and redefine the entry below from the new one. If the entry below is
		/// left unchanged, two names get the same value, and a switch using both consts then fails
		/// to compile on the duplicate case label.
		/// </summary>
		internal const int _ArgNamedExpr = _SimpleArgument+1;
		/// <summary>
		/// Every public field here is initialized from a const, so the textual order in which
		/// static initializers run has no effect. A public field initialized from another public
		/// field declared further down would read that field before its assignment and get 0.
		/// </summary>
		public static readonly int ArgNamedExpr = _ArgNamedExpr;
		/// <summary>
		/// _ArgsExprs is 2, and the public twin carries the same 2; each pair keeps one value under
		/// two names.
		/// </summary>
		internal const int _ArgsExprs = _ArgNamedExpr+1;
		public static readonly int ArgsExprs = _ArgsExprs;
		internal const int _ArgsKwargs = _ArgsExprs+1;
		public static readonly int ArgsKwargs = _ArgsKwargs;
		/// <summary>
		/// _ArgStarExpr is 4. Counting the entries above any name recovers its number without
		/// running code: four entries precede this one.
		/// </summary>
		internal const int _ArgStarExpr = _ArgsKwargs+1;
		public static readonly int ArgStarExpr = _ArgStarExpr;
		internal const int _Arguments = _ArgStarExpr+1;
		public static readonly int Arguments = _Arguments;
		internal const int _CommaKwargs = _Arguments+1;
		public static readonly int CommaKwargs = _CommaKwargs;
		/// <summary>
		/// _DoubleStarExpr is 7 and _Kwarg is 8. Comparisons such as less-than between these
		/// identifiers follow declaration order exactly, because the chain only ever adds one.
		/// </summary>
		internal const int _DoubleStarExpr = _CommaKwargs+1;
		public static readonly int DoubleStarExpr = _DoubleStarExpr;
		internal const int _Kwarg = _DoubleStarExpr+1;
		public static readonly int Kwarg = _Kwarg;
		internal const int _KwargOrDoubleStarDoubleStar = _Kwarg+1;
		public static readonly int KwargOrDoubleStarDoubleStar = _KwargOrDoubleStarDoubleStar;
		internal const int _KwargOrDoubleStarKwarg = _KwargOrDoubleStarDoubleStar+1;
		public static readonly int KwargOrDoubleStarKwarg = _KwargOrDoubleStarKwarg;
		internal const int _KwargOrStarKwarg = _KwargOrDoubleStarKwarg+1;
		public static readonly int KwargOrStarKwarg = _KwargOrStarKwarg;
		internal const int _KwargOrStarStar = _KwargOrStarKwarg+1;
		public static readonly int KwargOrStarStar = _KwargOrStarStar;
		internal const int _KwargsDoubleStar = _KwargOrStarStar+1;
		public static readonly int KwargsDoubleStar = _KwargsDoubleStar;
		internal const int _KwargsDoubleStarSeq = _KwargsDoubleStar+1;
		public static readonly int KwargsDoubleStarSeq = _KwargsDoubleStarSeq;
		internal const int _KwargsStar = _KwargsDoubleStarSeq+1;
		public static readonly int KwargsStar = _KwargsStar;
		internal const int _KwargsStarDoubleStar = _KwargsStar+1;
		public static readonly int KwargsStarDoubleStar = _KwargsStarDoubleStar;
		internal const int _KwargsStarSeq = _KwargsStarDoubleStar+1;
		public static readonly int KwargsStarSeq = _KwargsStarSeq;
		/// <summary>
		/// _StarredExpr is 18. It is distinct from _StarExpr in the third band, which works out to
		/// 339, so code testing one name never matches the other.
		/// </summary>
		internal const int _StarredExpr = _KwargsStarSeq+1;
		public static readonly int StarredExpr = _StarredExpr;
		/// <summary>
		/// Starts a run of six adjacent entries, 19 through 24, ending at _DelTName. A range test
		/// from _DelTPrimaryBracedSlices to _DelTName selects exactly those six. The similarly
		/// named _DelTarget (312) and _DelTAtom (313) sit in the third band, outside that range.
		/// </summary>
		internal const int _DelTPrimaryBracedSlices = _StarredExpr+1;
		public static readonly int DelTPrimaryBracedSlices = _DelTPrimaryBracedSlices;
		internal const int _DelTPrimaryDotName = _DelTPrimaryBracedSlices+1;
		public static readonly int DelTPrimaryDotName = _DelTPrimaryDotName;
		internal const int _DelTAtomTarget = _DelTPrimaryDotName+1;
		public static readonly int DelTAtomTarget = _DelTAtomTarget;
		internal const int _DelTAtomTargetsB = _DelTAtomTarget+1;
		public static readonly int DelTAtomTargetsB = _DelTAtomTargetsB;
		internal const int _DelTAtomTargetsP = _DelTAtomTargetsB+1;
		public static readonly int DelTAtomTargetsP = _DelTAtomTargetsP;
		internal const int _DelTName = _DelTAtomTargetsP+1;
		public static readonly int DelTName = _DelTName;
		internal const int _BracedSlices = _DelTName+1;
		public static readonly int BracedSlices = _BracedSlices;
		internal const int _DelTargets = _BracedSlices+1;
		public static readonly int DelTargets = _DelTargets;
		internal const int _DotName = _DelTargets+1;
		public static readonly int DotName = _DotName;
		internal const int _StarTargetsListSeq = _DotName+1;
		public static readonly int StarTargetsListSeq = _StarTargetsListSeq;
		internal const int _TPrimaryBracedSlices = _StarTargetsListSeq+1;
		public static readonly int TPrimaryBracedSlices = _TPrimaryBracedSlices;
		internal const int _TPrimaryDotName = _TPrimaryBracedSlices+1;
		public static readonly int TPrimaryDotName = _TPrimaryDotName;
		internal const int _SingleSubsAttribTargetBrace = _TPrimaryDotName+1;
		public static readonly int SingleSubsAttribTargetBrace = _SingleSubsAttribTargetBrace;
		internal const int _SingleSubsAttribTargetDot = _SingleSubsAttribTargetBrace+1;
		public static readonly int SingleSubsAttribTargetDot = _SingleSubsAttribTargetDot;
		internal const int _SingleTargetName = _SingleSubsAttribTargetDot+1;
		public static readonly int SingleTargetName = _SingleTargetName;
		internal const int _SingleTargetPSingle = _SingleTargetName+1;
		public static readonly int SingleTargetPSingle = _SingleTargetPSingle;
		internal const int _SingleTargetSingleSubscript = _SingleTargetPSingle+1;
		public static readonly int SingleTargetSingleSubscript = _SingleTargetSingleSubscript;
		/// <summary>
		/// _StarAtomBStar is 35, and the run continues through _StarAtomPTarget at 38.
		/// _StarAtomName here is 37, far from _Name at 300 and _AtomName at 60; a shared word in a
		/// name carries no numeric relation.
		/// </summary>
		internal const int _StarAtomBStar = _SingleTargetSingleSubscript+1;
		public static readonly int StarAtomBStar = _StarAtomBStar;
		internal const int _StarAtomName = _StarAtomBStar+1;
		public static readonly int StarAtomName = _StarAtomName;
		internal const int _StarAtomPStar = _StarAtomName+1;
		public static readonly int StarAtomPStar = _StarAtomPStar;
		internal const int _StarAtomPTarget = _StarAtomPStar+1;
		public static readonly int StarAtomPTarget = _StarAtomPTarget;
		internal const int _StarTargetStar = _StarAtomPTarget+1;
		public static readonly int StarTargetStar = _StarTargetStar;
		internal const int _StarTargetWithStarAtom = _StarTargetStar+1;
		public static readonly int StarTargetWithStarAtom = _StarTargetWithStarAtom;
		internal const int _StarTargetsSeq = _StarTargetWithStarAtom+1;
		public static readonly int StarTargetsSeq = _StarTargetsSeq;
		internal const int _StarTargetsSingle = _StarTargetsSeq+1;
		public static readonly int StarTargetsSingle = _StarTargetsSingle;
		/// <summary>
		/// _StarTargetsTupleSequence is 44. _StarTargetsTupleSeq in the third band is 320, so these
		/// two close names hold unrelated values.
		/// </summary>
		internal const int _StarTargetsTupleSequence = _StarTargetsSingle+1;
		public static readonly int StarTargetsTupleSequence = _StarTargetsTupleSequence;
		internal const int _StarTargetsTupleSingle = _StarTargetsTupleSequence+1;
		public static readonly int StarTargetsTupleSingle = _StarTargetsTupleSingle;
		internal const int _TWSABrace = _StarTargetsTupleSingle+1;
		public static readonly int TWSABrace = _TWSABrace;
		internal const int _TWSADot = _TWSABrace+1;
		public static readonly int TWSADot = _TWSADot;
		internal const int _TWSAStar = _TWSADot+1;
		public static readonly int TWSAStar = _TWSAStar;
		internal const int _TPrimary = _TWSAStar+1;
		public static readonly int TPrimary = _TPrimary;
		internal const int _TPSBracedSlices = _TPrimary+1;
		public static readonly int TPSBracedSlices = _TPSBracedSlices;
		internal const int _TPSDotName = _TPSBracedSlices+1;
		public static readonly int TPSDotName = _TPSDotName;
		internal const int _TPSGenExp = _TPSDotName+1;
		public static readonly int TPSGenExp = _TPSGenExp;
		internal const int _TPSPar = _TPSGenExp+1;
		public static readonly int TPSPar = _TPSPar;
		internal const int _GroupNamedExpr = _TPSPar+1;
		public static readonly int GroupNamedExpr = _GroupNamedExpr;
		internal const int _GroupYieldExpr = _GroupNamedExpr+1;
		public static readonly int GroupYieldExpr = _GroupYieldExpr;
		/// <summary>
		/// _AtomEllipsis opens a run from 56 to 61 ending at _AtomStrings. _AtomDict through
		/// _AtomTuple come later, at 130 through 136, and _Atom itself is 344. A common prefix
		/// therefore does not give one contiguous range.
		/// </summary>
		internal const int _AtomEllipsis = _GroupYieldExpr+1;
		public static readonly int AtomEllipsis = _AtomEllipsis;
		internal const int _AtomGenExp = _AtomEllipsis+1;
		public static readonly int AtomGenExp = _AtomGenExp;
		internal const int _AtomGroup = _AtomGenExp+1;
		public static readonly int AtomGroup = _AtomGroup;
		internal const int _AtomLiteral = _AtomGroup+1;
		public static readonly int AtomLiteral = _AtomLiteral;
		internal const int _AtomName = _AtomLiteral+1;
		public static readonly int AtomName = _AtomName;
		internal const int _AtomStrings = _AtomName+1;
		public static readonly int AtomStrings = _AtomStrings;
		internal const int _Dict = _AtomStrings+1;
		public static readonly int Dict = _Dict;
		internal const int _DoubleStarKvpairDouble = _Dict+1;
		public static readonly int DoubleStarKvpairDouble = _DoubleStarKvpairDouble;
		internal const int _DoubleStarKvpairPair = _DoubleStarKvpairDouble+1;
		public static readonly int DoubleStarKvpairPair = _DoubleStarKvpairPair;
		internal const int _DoubleStarKvpairs = _DoubleStarKvpairPair+1;
		public static readonly int DoubleStarKvpairs = _DoubleStarKvpairs;
		internal const int _Kvpair = _DoubleStarKvpairs+1;
		public static readonly int Kvpair = _Kvpair;
		/// <summary>
		/// _Add is 67, and the fifteen entries from here through _Substraction take the consecutive
		/// values 67 to 81. Inserting anything inside that run would split it and push
		/// _Substraction to 82.
		/// </summary>
		internal const int _Add = _Kvpair+1;
		public static readonly int Add = _Add;
		internal const int _BinAnd = _Add+1;
		public static readonly int BinAnd = _BinAnd;
		internal const int _BinOr = _BinAnd+1;
		public static readonly int BinOr = _BinOr;
		internal const int _Distinct = _BinOr+1;
		public static readonly int Distinct = _Distinct;
		internal const int _Division = _Distinct+1;
		public static readonly int Division = _Division;
		internal const int _Eq = _Division+1;
		public static readonly int Eq = _Eq;
		internal const int _FloorDivision = _Eq+1;
		public static readonly int FloorDivision = _FloorDivision;
		internal const int _GreaterThan = _FloorDivision+1;
		public static readonly int GreaterThan = _GreaterThan;
		internal const int _GreaterThanOrEqual = _GreaterThan+1;
		public static readonly int GreaterThanOrEqual = _GreaterThanOrEqual;
		internal const int _In = _GreaterThanOrEqual+1;
		public static readonly int In = _In;
		internal const int _Is = _In+1;
		public static readonly int Is = _Is;
		internal const int _LessThan = _Is+1;
		public static readonly int LessThan = _LessThan;
		internal const int _LessThanOrEqual = _LessThan+1;
		public static readonly int LessThanOrEqual = _LessThanOrEqual;
		internal const int _Modulo = _LessThanOrEqual+1;
		public static readonly int Modulo = _Modulo;
		internal const int _Substraction = _Modulo+1;
		public static readonly int Substraction = _Substraction;
		/// <summary>
		/// _DictExpr is 82, built from _Substraction at 81.
		/// </summary>
		internal const int _DictExpr = _Substraction+1;
		public static readonly int DictExpr = _DictExpr;
		internal const int _ExprAtomExpr = _DictExpr+1;
		public static readonly int ExprAtomExpr = _ExprAtomExpr;
		internal const int _ListExpr = _ExprAtomExpr+1;
		public static readonly int ListExpr = _ListExpr;
		internal const int _SimpleLiteralExpr = _ListExpr+1;
		public static readonly int SimpleLiteralExpr = _SimpleLiteralExpr;
		internal const int _SingleAccess = _SimpleLiteralExpr+1;
		public static readonly int SingleAccess = _SingleAccess;
		internal const int _TupleExpr = _SingleAccess+1;
		public static readonly int TupleExpr = _TupleExpr;
		internal const int _DoubleStarFactor = _TupleExpr+1;
		public static readonly int DoubleStarFactor = _DoubleStarFactor;
		/// <summary>
		/// _FactorOp is 89. Related names fall in all three bands: _FactorOperator is 285 and
		/// _Factor is 327.
		/// </summary>
		internal const int _FactorOp = _DoubleStarFactor+1;
		public static readonly int FactorOp = _FactorOp;
		internal const int _FactorPower = _FactorOp+1;
		public static readonly int FactorPower = _FactorPower;
		internal const int _Power = _FactorPower+1;
		public static readonly int Power = _Power;
		internal const int _SumOpTerm = _Power+1;
		public static readonly int SumOpTerm = _SumOpTerm;
		internal const int _SumTerm = _SumOpTerm+1;
		public static readonly int SumTerm = _SumTerm;
		internal const int _TermFactor = _SumTerm+1;
		public static readonly int TermFactor = _TermFactor;
		internal const int _TermOpFactor = _TermFactor+1;
		public static readonly int TermOpFactor = _TermOpFactor;
		internal const int _BitwiseAndOpShift = _TermOpFactor+1;
		public static readonly int BitwiseAndOpShift = _BitwiseAndOpShift;
		internal const int _BitwiseAndShift = _BitwiseAndOpShift+1;
		public static readonly int BitwiseAndShift = _BitwiseAndShift;
		internal const int _BitwiseOrOpXor = _BitwiseAndShift+1;
		public static readonly int BitwiseOrOpXor = _BitwiseOrOpXor;
		internal const int _BitwiseOrXor = _BitwiseOrOpXor+1;
		public static readonly int BitwiseOrXor = _BitwiseOrXor;
		internal const int _BitwiseXorAnd = _BitwiseOrXor+1;
		public static readonly int BitwiseXorAnd = _BitwiseXorAnd;
		internal const int _BitwiseXorOpAnd = _BitwiseXorAnd+1;
		public static readonly int BitwiseXorOpAnd = _BitwiseXorOpAnd;
		internal const int _ShiftExprOpSum = _BitwiseXorOpAnd+1;
		public static readonly int ShiftExprOpSum = _ShiftExprOpSum;
		internal const int _ShiftExprSum = _ShiftExprOpSum+1;
		public static readonly int ShiftExprSum = _ShiftExprSum;
		/// <summary>
		/// _CompareOp is 104, followed by _CompareOpBitwiseOrPair at 105 and _Comparison at 106.
		/// _CompareOperator, in the second band, is 283.
		/// </summary>
		internal const int _CompareOp = _ShiftExprSum+1;
		public static readonly int CompareOp = _CompareOp;
		internal const int _CompareOpBitwiseOrPair = _CompareOp+1;
		public static readonly int CompareOpBitwiseOrPair = _CompareOpBitwiseOrPair;
		internal const int _Comparison = _CompareOpBitwiseOrPair+1;
		public static readonly int Comparison = _Comparison;
		internal const int _Conjunction = _Comparison+1;
		public static readonly int Conjunction = _Conjunction;
		internal const int _Disjunction = _Conjunction+1;
		public static readonly int Disjunction = _Disjunction;
		internal const int _ExprDisjunction = _Disjunction+1;
		public static readonly int ExprDisjunction = _ExprDisjunction;
		internal const int _IfDisjunction = _ExprDisjunction+1;
		public static readonly int IfDisjunction = _IfDisjunction;
		internal const int _InversionComparison = _IfDisjunction+1;
		public static readonly int InversionComparison = _InversionComparison;
		internal const int _InversionNot = _InversionComparison+1;
		public static readonly int InversionNot = _InversionNot;
		internal const int _Primary = _InversionNot+1;
		public static readonly int Primary = _Primary;
		/// <summary>
		/// _LambdaKwds is 114, and the eleven entries through _LambdaStarEtcStarComma run 114 to
		/// 124. _LambdaStarEtc is 335 in the third band.
		/// </summary>
		internal const int _LambdaKwds = _Primary+1;
		public static readonly int LambdaKwds = _LambdaKwds;
		internal const int _LambdaParam = _LambdaKwds+1;
		public static readonly int LambdaParam = _LambdaParam;
		internal const int _LambdaParamMaybeDefault = _LambdaParam+1;
		public static readonly int LambdaParamMaybeDefault = _LambdaParamMaybeDefault;
		internal const int _LambdaParamNoDefault = _LambdaParamMaybeDefault+1;
		public static readonly int LambdaParamNoDefault = _LambdaParamNoDefault;
		internal const int _LambdaParamsStarEtc = _LambdaParamNoDefault+1;
		public static readonly int LambdaParamsStarEtc = _LambdaParamsStarEtc;
		internal const int _LambdaParamWithDefault = _LambdaParamsStarEtc+1;
		public static readonly int LambdaParamWithDefault = _LambdaParamWithDefault;
		internal const int _LambdaSlashNoDefault = _LambdaParamWithDefault+1;
		public static readonly int LambdaSlashNoDefault = _LambdaSlashNoDefault;
		internal const int _LambdaSlashWithDefault = _LambdaSlashNoDefault+1;
		public static readonly int LambdaSlashWithDefault = _LambdaSlashWithDefault;
		internal const int _LambdaStarEtcKwds = _LambdaSlashWithDefault+1;
		public static readonly int LambdaStarEtcKwds = _LambdaStarEtcKwds;
		internal const int _LambdaStarEtcStar = _LambdaStarEtcKwds+1;
		public static readonly int LambdaStarEtcStar = _LambdaStarEtcStar;
		internal const int _LambdaStarEtcStarComma = _LambdaStarEtcStar+1;
		public static readonly int LambdaStarEtcStarComma = _LambdaStarEtcStarComma;
		internal const int _ForIfClause = _LambdaStarEtcStarComma+1;
		public static readonly int ForIfClause = _ForIfClause;
		internal const int _ForIfClauses = _ForIfClause+1;
		public static readonly int ForIfClauses = _ForIfClauses;
		internal const int _GenExp = _ForIfClauses+1;
		public static readonly int GenExp = _GenExp;
		/// <summary>
		/// _NamedExprExpr is 128 and _NamedExprName is 129, while _NamedExpr is 336, so a band
		/// check would place them differently.
		/// </summary>
		internal const int _NamedExprExpr = _GenExp+1;
		public static readonly int NamedExprExpr = _NamedExprExpr;
		internal const int _NamedExprName = _NamedExprExpr+1;
		public static readonly int NamedExprName = _NamedExprName;
		internal const int _AtomDict = _NamedExprName+1;
		public static readonly int AtomDict = _AtomDict;
		internal const int _AtomDictComp = _AtomDict+1;
		public static readonly int AtomDictComp = _AtomDictComp;
		internal const int _AtomList = _AtomDictComp+1;
		public static readonly int AtomList = _AtomList;
		internal const int _AtomListComp = _AtomList+1;
		public static readonly int AtomListComp = _AtomListComp;
		internal const int _AtomSet = _AtomListComp+1;
		public static readonly int AtomSet = _AtomSet;
		internal const int _AtomSetComp = _AtomSet+1;
		public static readonly int AtomSetComp = _AtomSetComp;
		internal const int _AtomTuple = _AtomSetComp+1;
		public static readonly int AtomTuple = _AtomTuple;
		internal const int _EmbededExpr = _AtomTuple+1;
		public static readonly int EmbededExpr = _EmbededExpr;
		internal const int _Exprs = _EmbededExpr+1;
		public static readonly int Exprs = _Exprs;
		internal const int _StarBitwiseOr = _Exprs+1;
		public static readonly int StarBitwiseOr = _StarBitwiseOr;
		/// <summary>
		/// _UnsupportedExpr is 140; _UnsupportedStat further down is 263.
		/// </summary>
		internal const int _UnsupportedExpr = _StarBitwiseOr+1;
		public static readonly int UnsupportedExpr = _UnsupportedExpr;
		internal const int _StarExprExpr = _UnsupportedExpr+1;
		public static readonly int StarExprExpr = _StarExprExpr;
		internal const int _StarExprStar = _StarExprExpr+1;
		public static readonly int StarExprStar = _StarExprStar;
		internal const int _StarNamedExprs = _StarExprStar+1;
		public static readonly int StarNamedExprs = _StarNamedExprs;
		internal const int _StarNameExprNamed = _StarNamedExprs+1;
		public static readonly int StarNameExprNamed = _StarNameExprNamed;
		internal const int _StarNameExprStar = _StarNameExprNamed+1;
		public static readonly int StarNameExprStar = _StarNameExprStar;
		/// <summary>
		/// _ArgumentList is 146; _Argument, which opens the third band, is 306.
		/// </summary>
		internal const int _ArgumentList = _StarNameExprStar+1;
		public static readonly int ArgumentList = _ArgumentList;
		internal const int _MemberAccessExpr = _ArgumentList+1;
		public static readonly int MemberAccessExpr = _MemberAccessExpr;
		internal const int _SubscriptExpr = _MemberAccessExpr+1;
		public static readonly int SubscriptExpr = _SubscriptExpr;
		internal const int _TrailerExprSeq = _SubscriptExpr+1;
		public static readonly int TrailerExprSeq = _TrailerExprSeq;
		internal const int _YieldExprFrom = _TrailerExprSeq+1;
		public static readonly int YieldExprFrom = _YieldExprFrom;
		internal const int _YieldExprStar = _YieldExprFrom+1;
		public static readonly int YieldExprStar = _YieldExprStar;
		internal const int _DictComp = _YieldExprStar+1;
		public static readonly int DictComp = _DictComp;
		internal const int _ListComp = _DictComp+1;
		public static readonly int ListComp = _ListComp;
		internal const int _SetComp = _ListComp+1;
		public static readonly int SetComp = _SetComp;
		/// <summary>
		/// _List, _Set and _Tuple take 155, 156 and 157 in that order; _ListComp, _SetComp and
		/// _DictComp just above are 154, 153 and 152 in reverse.
		/// </summary>
		internal const int _List = _SetComp+1;
		public static readonly int List = _List;
		internal const int _Set = _List+1;
		public static readonly int Set = _Set;
		internal const int _Tuple = _Set+1;
		public static readonly int Tuple = _Tuple;
		internal const int _TupleExprSeq = _Tuple+1;
		public static readonly int TupleExprSeq = _TupleExprSeq;
		internal const int _DefParameter = _TupleExprSeq+1;
		public static readonly int DefParameter = _DefParameter;
		internal const int _Parameter = _DefParameter+1;
		public static readonly int Parameter = _Parameter;
		internal const int _ParameterList = _Parameter+1;
		public static readonly int ParameterList = _ParameterList;
		internal const int _AssignExpr = _ParameterList+1;
		public static readonly int AssignExpr = _AssignExpr;
		internal const int _Block = _AssignExpr+1;
		public static readonly int Block = _Block;
		internal const int _ColonExpr = _Block+1;
		public static readonly int ColonExpr = _ColonExpr;
		internal const int _Decorator = _ColonExpr+1;
		public static readonly int Decorator = _Decorator;
		internal const int _Decorators = _Decorator+1;
		public static readonly int Decorators = _Decorators;
		internal const int _ExprSequence = _Decorators+1;
		public static readonly int ExprSequence = _ExprSequence;
		internal const int _Negate = _ExprSequence+1;
		public static readonly int Negate = _Negate;
		internal const int _Not = _Negate+1;
		public static readonly int Not = _Not;
		/// <summary>
		/// _Program is 170, in the first band between _Not at 169 and _SliceColon at 171.
		/// </summary>
		internal const int _Program = _Not+1;
		public static readonly int Program = _Program;
		internal const int _SliceColon = _Program+1;
		public static readonly int SliceColon = _SliceColon;
		internal const int _SliceExpr = _SliceColon+1;
		public static readonly int SliceExpr = _SliceExpr;
		internal const int _SliceMultiple = _SliceExpr+1;
		public static readonly int SliceMultiple = _SliceMultiple;
		internal const int _SliceSingle = _SliceMultiple+1;
		public static readonly int SliceSingle = _SliceSingle;
		internal const int _AnnotatedStars = _SliceSingle+1;
		public static readonly int AnnotatedStars = _AnnotatedStars;
		internal const int _AnnotatedYield = _AnnotatedStars+1;
		public static readonly int AnnotatedYield = _AnnotatedYield;
		/// <summary>
		/// _Class is 177, _ClassBody 178 and _Inheritance 179; _ClassDef is 187.
		/// </summary>
		internal const int _Class = _AnnotatedYield+1;
		public static readonly int Class = _Class;
		internal const int _ClassBody = _Class+1;
		public static readonly int ClassBody = _ClassBody;
		internal const int _Inheritance = _ClassBody+1;
		public static readonly int Inheritance = _Inheritance;
		internal const int _ArrowExpr = _Inheritance+1;
		public static readonly int ArrowExpr = _ArrowExpr;
		/// <summary>
		/// _FuncDef is 181 and _FuncDef2 is 197. The two names have separate values, so code
		/// matching one does not match the other.
		/// </summary>
		internal const int _FuncDef = _ArrowExpr+1;
		public static readonly int FuncDef = _FuncDef;
		internal const int _ElifStatElif = _FuncDef+1;
		public static readonly int ElifStatElif = _ElifStatElif;
		internal const int _ElifStatElse = _ElifStatElif+1;
		public static readonly int ElifStatElse = _ElifStatElse;
		internal const int _Else = _ElifStatElse+1;
		public static readonly int Else = _Else;
		internal const int _IfElif = _Else+1;
		public static readonly int IfElif = _IfElif;
		internal const int _IfElse = _IfElif+1;
		public static readonly int IfElse = _IfElse;
		internal const int _ClassDef = _IfElse+1;
		public static readonly int ClassDef = _ClassDef;
		/// <summary>
		/// _For is 188 and _While 189; _For2 and _While2 later take 227 and 228.
		/// </summary>
		internal const int _For = _ClassDef+1;
		public static readonly int For = _For;
		internal const int _While = _For+1;
		public static readonly int While = _While;
		internal const int _Finally = _While+1;
		public static readonly int Finally = _Finally;
		internal const int _TryExcepts = _Finally+1;
		public static readonly int TryExcepts = _TryExcepts;
		internal const int _TryFinally = _TryExcepts+1;
		public static readonly int TryFinally = _TryFinally;
		internal const int _AsStarTarget = _TryFinally+1;
		public static readonly int AsStarTarget = _AsStarTarget;
		internal const int _WithComma = _AsStarTarget+1;
		public static readonly int WithComma = _WithComma;
		internal const int _WithItem = _WithComma+1;
		public static readonly int WithItem = _WithItem;
		internal const int _WithPar = _WithItem+1;
		public static readonly int WithPar = _WithPar;
		internal const int _FuncDef2 = _WithPar+1;
		public static readonly int FuncDef2 = _FuncDef2;
		internal const int _Annotation = _FuncDef2+1;
		public static readonly int Annotation = _Annotation;
		internal const int _Default = _Annotation+1;
		public static readonly int Default = _Default;
		internal const int _Kwds = _Default+1;
		public static readonly int Kwds = _Kwds;
		internal const int _Param = _Kwds+1;
		public static readonly int Param = _Param;
		internal const int _ParamMaybeDefault = _Param+1;
		public static readonly int ParamMaybeDefault = _ParamMaybeDefault;
		internal const int _ParamMaybeDefaultComma = _ParamMaybeDefault+1;
		public static readonly int ParamMaybeDefaultComma = _ParamMaybeDefaultComma;
		internal const int _ParamNoDefault = _ParamMaybeDefaultComma+1;
		public static readonly int ParamNoDefault = _ParamNoDefault;
		internal const int _ParamNoDefaultComma = _ParamNoDefault+1;
		public static readonly int ParamNoDefaultComma = _ParamNoDefaultComma;
		internal const int _ParamsNoDefault = _ParamNoDefaultComma+1;
		public static readonly int ParamsNoDefault = _ParamsNoDefault;
		internal const int _ParamsSlashNoDefault = _ParamsNoDefault+1;
		public static readonly int ParamsSlashNoDefault = _ParamsSlashNoDefault;
		internal const int _ParamsSlashWithDefault = _ParamsSlashNoDefault+1;
		public static readonly int ParamsSlashWithDefault = _ParamsSlashWithDefault;
		internal const int _ParamsStarEtc = _ParamsSlashWithDefault+1;
		public static readonly int ParamsStarEtc = _ParamsStarEtc;
		internal const int _ParamsWithDefault = _ParamsStarEtc+1;
		public static readonly int ParamsWithDefault = _ParamsWithDefault;
		internal const int _ParamWithDefault = _ParamsWithDefault+1;
		public static readonly int ParamWithDefault = _ParamWithDefault;
		internal const int _ParamWithDefaultComma = _ParamWithDefault+1;
		public static readonly int ParamWithDefaultComma = _ParamWithDefaultComma;
		internal const int _SlashComma = _ParamWithDefaultComma+1;
		public static readonly int SlashComma = _SlashComma;
		internal const int _SlashLARPar = _SlashComma+1;
		public static readonly int SlashLARPar = _SlashLARPar;
		internal const int _SlashNoDefault = _SlashLARPar+1;
		public static readonly int SlashNoDefault = _SlashNoDefault;
		internal const int _SlashWithDefault = _SlashNoDefault+1;
		public static readonly int SlashWithDefault = _SlashWithDefault;
		internal const int _StarEtcKwds = _SlashWithDefault+1;
		public static readonly int StarEtcKwds = _StarEtcKwds;
		internal const int _StarEtcMaybeDefault = _StarEtcKwds+1;
		public static readonly int StarEtcMaybeDefault = _StarEtcMaybeDefault;
		internal const int _StarEtcNoDefault = _StarEtcMaybeDefault+1;
		public static readonly int StarEtcNoDefault = _StarEtcNoDefault;
		internal const int _TypeCommentSuffixComma = _StarEtcNoDefault+1;
		public static readonly int TypeCommentSuffixComma = _TypeCommentSuffixComma;
		internal const int _TypeCommentSuffixSingle = _TypeCommentSuffixComma+1;
		public static readonly int TypeCommentSuffixSingle = _TypeCommentSuffixSingle;
		/// <summary>
		/// _If2 is 222, while _If in the third band is 352; likewise _Assignment2 is 223 and
		/// _Assignment is 362.
		/// </summary>
		internal const int _If2 = _TypeCommentSuffixSingle+1;
		public static readonly int If2 = _If2;
		internal const int _Assignment2 = _If2+1;
		public static readonly int Assignment2 = _Assignment2;
		internal const int _AugAssign = _Assignment2+1;
		public static readonly int AugAssign = _AugAssign;
		internal const int _CommaExpr = _AugAssign+1;
		public static readonly int CommaExpr = _CommaExpr;
		internal const int _ExprStat = _CommaExpr+1;
		public static readonly int ExprStat = _ExprStat;
		internal const int _For2 = _ExprStat+1;
		public static readonly int For2 = _For2;
		internal const int _While2 = _For2+1;
		public static readonly int While2 = _While2;
		internal const int _AssignAnnotatedRhs = _While2+1;
		public static readonly int AssignAnnotatedRhs = _AssignAnnotatedRhs;
		internal const int _AssignAugAssign = _AssignAnnotatedRhs+1;
		public static readonly int AssignAugAssign = _AssignAugAssign;
		internal const int _AssignName = _AssignAugAssign+1;
		public static readonly int AssignName = _AssignName;
		internal const int _AssignSingle = _AssignName+1;
		public static readonly int AssignSingle = _AssignSingle;
		internal const int _AssignSingleSubs = _AssignSingle+1;
		public static readonly int AssignSingleSubs = _AssignSingleSubs;
		internal const int _AssignStar = _AssignSingleSubs+1;
		public static readonly int AssignStar = _AssignStar;
		internal const int _StarTargetsAssign = _AssignStar+1;
		public static readonly int StarTargetsAssign = _StarTargetsAssign;
		internal const int _AsName = _StarTargetsAssign+1;
		public static readonly int AsName = _AsName;
		internal const int _Except = _AsName+1;
		public static readonly int Except = _Except;
		internal const int _Excepts = _Except+1;
		public static readonly int Excepts = _Excepts;
		internal const int _ExprAsName = _Excepts+1;
		public static readonly int ExprAsName = _ExprAsName;
		internal const int _DotOrEllipsis = _ExprAsName+1;
		public static readonly int DotOrEllipsis = _DotOrEllipsis;
		internal const int _DottedAsName = _DotOrEllipsis+1;
		public static readonly int DottedAsName = _DottedAsName;
		internal const int _DottedName = _DottedAsName+1;
		public static readonly int DottedName = _DottedName;
		internal const int _ImportFromAsName = _DottedName+1;
		public static readonly int ImportFromAsName = _ImportFromAsName;
		internal const int _ImportFromAsNames = _ImportFromAsName+1;
		public static readonly int ImportFromAsNames = _ImportFromAsNames;
		internal const int _ImportFromAsNameSeq = _ImportFromAsNames+1;
		public static readonly int ImportFromAsNameSeq = _ImportFromAsNameSeq;
		internal const int _ImportFromAsNamesPSeq = _ImportFromAsNameSeq+1;
		public static readonly int ImportFromAsNamesPSeq = _ImportFromAsNamesPSeq;
		internal const int _ImportFromAsStar = _ImportFromAsNamesPSeq+1;
		public static readonly int ImportFromAsStar = _ImportFromAsStar;
		internal const int _ImportFromDot = _ImportFromAsStar+1;
		public static readonly int ImportFromDot = _ImportFromDot;
		internal const int _ImportFromDotName = _ImportFromDot+1;
		public static readonly int ImportFromDotName = _ImportFromDotName;
		internal const int _ImportName = _ImportFromDotName+1;
		public static readonly int ImportName = _ImportName;
		/// <summary>
		/// _AssertStat is 251, opening a run that includes _Break at 252 and _Continue at 253.
		/// </summary>
		internal const int _AssertStat = _ImportName+1;
		public static readonly int AssertStat = _AssertStat;
		internal const int _Break = _AssertStat+1;
		public static readonly int Break = _Break;
		internal const int _Continue = _Break+1;
		public static readonly int Continue = _Continue;
		internal const int _DelStat = _Continue+1;
		public static readonly int DelStat = _DelStat;
		internal const int _EmptyStat = _DelStat+1;
		public static readonly int EmptyStat = _EmptyStat;
		internal const int _GlobalStat = _EmptyStat+1;
		public static readonly int GlobalStat = _GlobalStat;
		internal const int _MigrationNote = _GlobalStat+1;
		public static readonly int MigrationNote = _MigrationNote;
		internal const int _NonLocalStat = _MigrationNote+1;
		public static readonly int NonLocalStat = _NonLocalStat;
		internal const int _Pass = _NonLocalStat+1;
		public static readonly int Pass = _Pass;
		internal const int _Return = _Pass+1;
		public static readonly int Return = _Return;
		internal const int _SimpleStat = _Return+1;
		public static readonly int SimpleStat = _SimpleStat;
		internal const int _StarExprs = _SimpleStat+1;
		public static readonly int StarExprs = _StarExprs;
		internal const int _UnsupportedStat = _StarExprs+1;
		public static readonly int UnsupportedStat = _UnsupportedStat;
		internal const int _YieldStat = _UnsupportedStat+1;
		public static readonly int YieldStat = _YieldStat;
		internal const int _FromExpr = _YieldStat+1;
		public static readonly int FromExpr = _FromExpr;
		internal const int _Raise = _FromExpr+1;
		public static readonly int Raise = _Raise;
		internal const int _RaiseExpr = _Raise+1;
		public static readonly int RaiseExpr = _RaiseExpr;
		/// <summary>
		/// _FString is 268, _RString 269 and _UString 270.
		/// </summary>
		internal const int _FString = _RaiseExpr+1;
		public static readonly int FString = _FString;
		internal const int _RString = _FString+1;
		public static readonly int RString = _RString;
		internal const int _UString = _RString+1;
		public static readonly int UString = _UString;
		internal const int _TailArguments = _UString+1;
		public static readonly int TailArguments = _TailArguments;
		internal const int _TailBSlices = _TailArguments+1;
		public static readonly int TailBSlices = _TailBSlices;
		internal const int _TailDotName = _TailBSlices+1;
		public static readonly int TailDotName = _TailDotName;
		internal const int _TailGenExp = _TailDotName+1;
		public static readonly int TailGenExp = _TailGenExp;
		/// <summary>
		/// _TestArguments is 275, and the seven entries from here through _TestTPSDotNameLpar fill
		/// 275 to 281, closing the first band.
		/// </summary>
		internal const int _TestArguments = _TailGenExp+1;
		public static readonly int TestArguments = _TestArguments;
		internal const int _TestDelStatNewLine = _TestArguments+1;
		public static readonly int TestDelStatNewLine = _TestDelStatNewLine;
		internal const int _TestDelStatSemiColon = _TestDelStatNewLine+1;
		public static readonly int TestDelStatSemiColon = _TestDelStatSemiColon;
		internal const int _TestTPrimaryDot = _TestDelStatSemiColon+1;
		public static readonly int TestTPrimaryDot = _TestTPrimaryDot;
		internal const int _TestTPrimaryDotNameComma = _TestTPrimaryDot+1;
		public static readonly int TestTPrimaryDotNameComma = _TestTPrimaryDotNameComma;
		internal const int _TestTPrimarySuffixDot = _TestTPrimaryDotNameComma+1;
		public static readonly int TestTPrimarySuffixDot = _TestTPrimarySuffixDot;
		/// <summary>
		/// The last entry of the first band, 281. An entry added after it but before the marker
		/// stays outside the first band unless LastCompoundValue is redefined from the new entry.
		/// </summary>
		internal const int _TestTPSDotNameLpar = _TestTPrimarySuffixDot+1;
		public static readonly int TestTPSDotNameLpar = _TestTPSDotNameLpar;
		/// <summary>
		/// Has the same value as the entry above, 281, rather than a new number, and has no public
		/// twin. A test v &lt;= LastCompoundValue therefore includes _TestTPSDotNameLpar.
		/// </summary>
		internal const int LastCompoundValue = _TestTPSDotNameLpar;
		/// <summary>
		/// The second band starts at 282 and is built from the marker, not from a named entry.
		/// Adding an entry to the first band and redefining the marker moves this band, and
		/// everything after it, up by one without further edits.
		/// </summary>
		internal const int _AssignOperator = LastCompoundValue+1;
		public static readonly int AssignOperator = _AssignOperator;
		internal const int _CompareOperator = _AssignOperator+1;
		public static readonly int CompareOperator = _CompareOperator;
		internal const int _DotOrEllipsisPunctuator = _CompareOperator+1;
		public static readonly int DotOrEllipsisPunctuator = _DotOrEllipsisPunctuator;
		internal const int _FactorOperator = _DotOrEllipsisPunctuator+1;
		public static readonly int FactorOperator = _FactorOperator;
		internal const int _Literal = _FactorOperator+1;
		public static readonly int Literal = _Literal;
		internal const int _LiteralString = _Literal+1;
		public static readonly int LiteralString = _LiteralString;
		internal const int _ShiftOperator = _LiteralString+1;
		public static readonly int ShiftOperator = _ShiftOperator;
		internal const int _SumOperator = _ShiftOperator+1;
		public static readonly int SumOperator = _SumOperator;
		internal const int _TermOperator = _SumOperator+1;
		public static readonly int TermOperator = _TermOperator;
		/// <summary>
		/// _And is 291 and _Or is 302. These are not adjacent, and both are unrelated to _BinAnd at
		/// 68 and _BinOr at 69.
		/// </summary>
		internal const int _And = _TermOperator+1;
		public static readonly int And = _And;
		internal const int _Async = _And+1;
		public static readonly int Async = _Async;
		internal const int _Await = _Async+1;
		public static readonly int Await = _Await;
		internal const int _Comma = _Await+1;
		public static readonly int Comma = _Comma;
		internal const int _Dot = _Comma+1;
		public static readonly int Dot = _Dot;
		internal const int _IfKeyword = _Dot+1;
		public static readonly int IfKeyword = _IfKeyword;
		internal const int _Keyword = _IfKeyword+1;
		public static readonly int Keyword = _Keyword;
		internal const int _LSString = _Keyword+1;
		public static readonly int LSString = _LSString;
		internal const int _LString = _LSString+1;
		public static readonly int LString = _LString;
		/// <summary>
		/// _Name is 300 in the second band; _AtomName (60) and _StarAtomName (37) are separate
		/// first-band values.
		/// </summary>
		internal const int _Name = _LString+1;
		public static readonly int Name = _Name;
		internal const int _Operator = _Name+1;
		public static readonly int Operator = _Operator;
		internal const int _Or = _Operator+1;
		public static readonly int Or = _Or;
		internal const int _Punctuator = _Or+1;
		public static readonly int Punctuator = _Punctuator;
		internal const int _SemiColon = _Punctuator+1;
		public static readonly int SemiColon = _SemiColon;
		/// <summary>
		/// _Star is 305, the last entry of the second band.
		/// </summary>
		internal const int _Star = _SemiColon+1;
		public static readonly int Star = _Star;
		/// <summary>
		/// Equals _Star, 305, and is internal only. The second band holds 24 values; v belongs to
		/// it when v &gt; LastCompoundValue and v &lt;= _LastLeafValue, which selects 282 through
		/// 305.
		/// </summary>
		internal const int _LastLeafValue = _Star;
		/// <summary>
		/// The third band begins at 306, chained from _LastLeafValue, so any change in the first
		/// two bands shifts it as well.
		/// </summary>
		internal const int _Argument = _LastLeafValue+1;
		public static readonly int Argument = _Argument;
		internal const int _ArgExpr = _Argument+1;
		public static readonly int ArgExpr = _ArgExpr;
		internal const int _Args = _ArgExpr+1;
		public static readonly int Args = _Args;
		internal const int _KwargOrDoubleStar = _Args+1;
		public static readonly int KwargOrDoubleStar = _KwargOrDoubleStar;
		internal const int _KwargOrStar = _KwargOrDoubleStar+1;
		public static readonly int KwargOrStar = _KwargOrStar;
		internal const int _Kwargs = _KwargOrStar+1;
		public static readonly int Kwargs = _Kwargs;
		internal const int _DelTarget = _Kwargs+1;
		public static readonly int DelTarget = _DelTarget;
		internal const int _DelTAtom = _DelTarget+1;
		public static readonly int DelTAtom = _DelTAtom;
		internal const int _DelTAtomTargets = _DelTAtom+1;
		public static readonly int DelTAtomTargets = _DelTAtomTargets;
		internal const int _SingleSubscriptAttributeTarget = _DelTAtomTargets+1;
		public static readonly int SingleSubscriptAttributeTarget = _SingleSubscriptAttributeTarget;
		internal const int _SingleTarget = _SingleSubscriptAttributeTarget+1;
		public static readonly int SingleTarget = _SingleTarget;
		internal const int _StarAtom = _SingleTarget+1;
		public static readonly int StarAtom = _StarAtom;
		internal const int _StarTarget = _StarAtom+1;
		public static readonly int StarTarget = _StarTarget;
		internal const int _StarTargets = _StarTarget+1;
		public static readonly int StarTargets = _StarTargets;
		internal const int _StarTargetsTupleSeq = _StarTargets+1;
		public static readonly int StarTargetsTupleSeq = _StarTargetsTupleSeq;
		internal const int _TargetWithStarAtom = _StarTargetsTupleSeq+1;
		public static readonly int TargetWithStarAtom = _TargetWithStarAtom;
		internal const int _TPrimarySuffix = _TargetWithStarAtom+1;
		public static readonly int TPrimarySuffix = _TPrimarySuffix;
		internal const int _Group = _TPrimarySuffix+1;
		public static readonly int Group = _Group;
		internal const int _AtomElem = _Group+1;
		public static readonly int AtomElem = _AtomElem;
		internal const int _DoubleStarKvpair = _AtomElem+1;
		public static readonly int DoubleStarKvpair = _DoubleStarKvpair;
		internal const int _ExprAtom = _DoubleStarKvpair+1;
		public static readonly int ExprAtom = _ExprAtom;
		/// <summary>
		/// _Factor is 327, _Sum 328 and _Term 329. Their first-band counterparts _SumTerm and
		/// _TermFactor are 98 and 99.
		/// </summary>
		internal const int _Factor = _ExprAtom+1;
		public static readonly int Factor = _Factor;
		internal const int _Sum = _Factor+1;
		public static readonly int Sum = _Sum;
		internal const int _Term = _Sum+1;
		public static readonly int Term = _Term;
		internal const int _BitwiseAnd = _Term+1;
		public static readonly int BitwiseAnd = _BitwiseAnd;
		internal const int _BitwiseOr = _BitwiseAnd+1;
		public static readonly int BitwiseOr = _BitwiseOr;
		internal const int _BitwiseXor = _BitwiseOr+1;
		public static readonly int BitwiseXor = _BitwiseXor;
		internal const int _ShiftExpr = _BitwiseXor+1;
		public static readonly int ShiftExpr = _ShiftExpr;
		internal const int _Inversion = _ShiftExpr+1;
		public static readonly int Inversion = _Inversion;
		internal const int _LambdaStarEtc = _Inversion+1;
		public static readonly int LambdaStarEtc = _LambdaStarEtc;
		internal const int _NamedExpr = _LambdaStarEtc+1;
		public static readonly int NamedExpr = _NamedExpr;
		internal const int _BinaryOperation = _NamedExpr+1;
		public static readonly int BinaryOperation = _BinaryOperation;
		/// <summary>
		/// _Expr is 338, between _BinaryOperation at 337 and _UnaryOperation at 339.
		/// </summary>
		internal const int _Expr = _BinaryOperation+1;
		public static readonly int Expr = _Expr;
		internal const int _UnaryOperation = _Expr+1;
		public static readonly int UnaryOperation = _UnaryOperation;
		internal const int _StarExpr = _UnaryOperation+1;
		public static readonly int StarExpr = _StarExpr;
		internal const int _StarNamedExpr = _StarExpr+1;
		public static readonly int StarNamedExpr = _StarNamedExpr;
		internal const int _TrailerExpr = _StarNamedExpr+1;
		public static readonly int TrailerExpr = _TrailerExpr;
		internal const int _YieldExpr = _TrailerExpr+1;
		public static readonly int YieldExpr = _YieldExpr;
		internal const int _Atom = _YieldExpr+1;
		public static readonly int Atom = _Atom;
		internal const int _Comment = _Atom+1;
		public static readonly int Comment = _Comment;
		internal const int _Compound = _Comment+1;
		public static readonly int Compound = _Compound;
		internal const int _Slice = _Compound+1;
		public static readonly int Slice = _Slice;
		internal const int _Slices = _Slice+1;
		public static readonly int Slices = _Slices;
		internal const int _AnnotatedRhs = _Slices+1;
		public static readonly int AnnotatedRhs = _AnnotatedRhs;
		internal const int _FuncTypeComment = _AnnotatedRhs+1;
		public static readonly int FuncTypeComment = _FuncTypeComment;
		internal const int _ElifStat = _FuncTypeComment+1;
		public static readonly int ElifStat = _ElifStat;
		/// <summary>
		/// _If is 352, following _ElifStat at 351.
		/// </summary>
		internal const int _If = _ElifStat+1;
		public static readonly int If = _If;
		internal const int _CompoundStat = _If+1;
		public static readonly int CompoundStat = _CompoundStat;
		internal const int _Try = _CompoundStat+1;
		public static readonly int Try = _Try;
		internal const int _With = _Try+1;
		public static readonly int With = _With;
		internal const int _Params = _With+1;
		public static readonly int Params = _Params;
		internal const int _SlashCommaOrSlash = _Params+1;
		public static readonly int SlashCommaOrSlash = _SlashCommaOrSlash;
		internal const int _StarEtc = _SlashCommaOrSlash+1;
		public static readonly int StarEtc = _StarEtc;
		internal const int _TypeComment = _StarEtc+1;
		public static readonly int TypeComment = _TypeComment;
		internal const int _TypeCommentSuffix = _TypeComment+1;
		public static readonly int TypeCommentSuffix = _TypeCommentSuffix;
		/// <summary>
		/// _Stat is 361, and _Assignment follows at 362.
		/// </summary>
		internal const int _Stat = _TypeCommentSuffix+1;
		public static readonly int Stat = _Stat;
		internal const int _Assignment = _Stat+1;
		public static readonly int Assignment = _Assignment;
		internal const int _Import = _Assignment+1;
		public static readonly int Import = _Import;
		internal const int _ImportFrom = _Import+1;
		public static readonly int ImportFrom = _ImportFrom;
		internal const int _ImportFromTargets = _ImportFrom+1;
		public static readonly int ImportFromTargets = _ImportFromTargets;
		internal const int _SmallStat = _ImportFromTargets+1;
		public static readonly int SmallStat = _SmallStat;
		/// <summary>
		/// _Tail is 367, the highest value; _TailArguments is 271 in the first band.
		/// </summary>
		internal const int _Tail = _SmallStat+1;
		public static readonly int Tail = _Tail;
		/// <summary>
		/// Equals _Tail, 367, and has no public twin. The count of all values is _LastValue + 1 =
		/// 368, which is the length an array indexed by these values would need. An entry added
		/// after _Tail stays beyond this marker unless it is redefined.
		/// </summary>
		internal const int _LastValue = _Tail;

	}
}
