/*
 * Builds a dispatch table that links each PyConstants node-kind value to the method that prepares
 * a matcher for that kind. The constructor allocates an array of delegates, each taking an
 * ICompound and an IPrepareContext and returning an IMatcher. It then stores one Prepare…Matcher
 * method group at the index given by each constant. Code that holds a node kind can index the
 * table to get the preparation routine without a switch. The constructor only creates delegates
 * and calls none of them, so no matcher is built while the table is filled.
 */
namespace Miberia.Python.AST.AMG
{
    using Zenletia.Common.AST;
    using Miberia.Python.AST;
    using Zenletia.Common.Tools.Matching;

	public abstract partial class MatcherProcessor
        :
            BaseMatcherProcessor
    {

		/// <summary>
		/// A public, per-instance factory, set by a field initializer. C# runs instance field
		/// initializers before the base constructor and before the constructor body, so Factory is
		/// already non-null when the table below is built. Nothing in this constructor reads it.
		/// </summary>
		public ASTMatcherFactory Factory = new ASTMatcherFactory();

		/// <summary>
		/// Replaces any earlier table with a new array on every construction, so each processor
		/// instance owns its own table. Each delegate captures this instance. If a Prepare method
		/// is virtual, the delegate calls the most-derived override of the concrete subclass.
		/// </summary>
		public MatcherProcessor()
		{
			// The length of 306 is the upper bound for every index written below: a PyConstants
			// value of 306 or more, or a negative one, makes this constructor throw
			// IndexOutOfRangeException. There are 282 assignments into 306 slots, so at least 24
			// slots stay null. A lookup on such a slot gets null rather than a delegate.
			functions = new
				System.Func<ICompound, IPrepareContext, IMatcher>[306];
			// Each entry pairs constant X with method PrepareXMatcher. New entries should keep
			// that pattern so the table can be checked by eye. This first run covers the argument,
			// keyword-argument and starred-argument constants.
			functions[PyConstants.SimpleArgument] = PrepareSimpleArgumentMatcher;
			functions[PyConstants.ArgNamedExpr] = PrepareArgNamedExprMatcher;
			functions[PyConstants.ArgsExprs] = PrepareArgsExprsMatcher;
			functions[PyConstants.ArgsKwargs] = PrepareArgsKwargsMatcher;
			functions[PyConstants.ArgStarExpr] = PrepareArgStarExprMatcher;
			functions[PyConstants.Arguments] = PrepareArgumentsMatcher;
			functions[PyConstants.CommaKwargs] = PrepareCommaKwargsMatcher;
			functions[PyConstants.DoubleStarExpr] = PrepareDoubleStarExprMatcher;
			functions[PyConstants.Kwarg] = PrepareKwargMatcher;
			functions[PyConstants.KwargOrDoubleStarDoubleStar] = PrepareKwargOrDoubleStarDoubleStarMatcher;
			functions[PyConstants.KwargOrDoubleStarKwarg] = PrepareKwargOrDoubleStarKwargMatcher;
			functions[PyConstants.KwargOrStarKwarg] = PrepareKwargOrStarKwargMatcher;
			functions[PyConstants.KwargOrStarStar] = PrepareKwargOrStarStarMatcher;
			functions[PyConstants.KwargsDoubleStar] = PrepareKwargsDoubleStarMatcher;
			functions[PyConstants.KwargsDoubleStarSeq] = PrepareKwargsDoubleStarSeqMatcher;
			functions[PyConstants.KwargsStar] = PrepareKwargsStarMatcher;
			functions[PyConstants.KwargsStarDoubleStar] = PrepareKwargsStarDoubleStarMatcher;
			functions[PyConstants.KwargsStarSeq] = PrepareKwargsStarSeqMatcher;
			functions[PyConstants.StarredExpr] = PrepareStarredExprMatcher;
			// The Del… constants get their own entries, separate from the plain target ones
			// further down. If two constants ever had the same numeric value, the later assignment
			// would silently replace the earlier delegate.
			functions[PyConstants.DelTPrimaryBracedSlices] = PrepareDelTPrimaryBracedSlicesMatcher;
			functions[PyConstants.DelTPrimaryDotName] = PrepareDelTPrimaryDotNameMatcher;
			functions[PyConstants.DelTAtomTarget] = PrepareDelTAtomTargetMatcher;
			functions[PyConstants.DelTAtomTargetsB] = PrepareDelTAtomTargetsBMatcher;
			functions[PyConstants.DelTAtomTargetsP] = PrepareDelTAtomTargetsPMatcher;
			functions[PyConstants.DelTName] = PrepareDelTNameMatcher;
			functions[PyConstants.BracedSlices] = PrepareBracedSlicesMatcher;
			functions[PyConstants.DelTargets] = PrepareDelTargetsMatcher;
			functions[PyConstants.DotName] = PrepareDotNameMatcher;
			// The star-target, single-target and TPrimary families follow. They are listed by name
			// prefix, not by numeric value, so the order of these lines has no effect unless two
			// constants collide.
			functions[PyConstants.StarTargetsListSeq] = PrepareStarTargetsListSeqMatcher;
			functions[PyConstants.TPrimaryBracedSlices] = PrepareTPrimaryBracedSlicesMatcher;
			functions[PyConstants.TPrimaryDotName] = PrepareTPrimaryDotNameMatcher;
			functions[PyConstants.SingleSubsAttribTargetBrace] = PrepareSingleSubsAttribTargetBraceMatcher;
			functions[PyConstants.SingleSubsAttribTargetDot] = PrepareSingleSubsAttribTargetDotMatcher;
			functions[PyConstants.SingleTargetName] = PrepareSingleTargetNameMatcher;
			functions[PyConstants.SingleTargetPSingle] = PrepareSingleTargetPSingleMatcher;
			functions[PyConstants.SingleTargetSingleSubscript] = PrepareSingleTargetSingleSubscriptMatcher;
			functions[PyConstants.StarAtomBStar] = PrepareStarAtomBStarMatcher;
			functions[PyConstants.StarAtomName] = PrepareStarAtomNameMatcher;
			functions[PyConstants.StarAtomPStar] = PrepareStarAtomPStarMatcher;
			functions[PyConstants.StarAtomPTarget] = PrepareStarAtomPTargetMatcher;
			functions[PyConstants.StarTargetStar] = PrepareStarTargetStarMatcher;
			functions[PyConstants.StarTargetWithStarAtom] = PrepareStarTargetWithStarAtomMatcher;
			functions[PyConstants.StarTargetsSeq] = PrepareStarTargetsSeqMatcher;
			functions[PyConstants.StarTargetsSingle] = PrepareStarTargetsSingleMatcher;
			functions[PyConstants.StarTargetsTupleSequence] = PrepareStarTargetsTupleSequenceMatcher;
			functions[PyConstants.StarTargetsTupleSingle] = PrepareStarTargetsTupleSingleMatcher;
			// The TWSA and TPS constants are stored exactly as written; their prepare methods
			// follow the same naming pattern with the abbreviation unchanged.
			functions[PyConstants.TWSABrace] = PrepareTWSABraceMatcher;
			functions[PyConstants.TWSADot] = PrepareTWSADotMatcher;
			functions[PyConstants.TWSAStar] = PrepareTWSAStarMatcher;
			functions[PyConstants.TPrimary] = PrepareTPrimaryMatcher;
			functions[PyConstants.TPSBracedSlices] = PrepareTPSBracedSlicesMatcher;
			functions[PyConstants.TPSDotName] = PrepareTPSDotNameMatcher;
			functions[PyConstants.TPSGenExp] = PrepareTPSGenExpMatcher;
			functions[PyConstants.TPSPar] = PrepareTPSParMatcher;
			// Group, atom, dictionary and key-value pair entries.
			functions[PyConstants.GroupNamedExpr] = PrepareGroupNamedExprMatcher;
			functions[PyConstants.GroupYieldExpr] = PrepareGroupYieldExprMatcher;
			functions[PyConstants.AtomEllipsis] = PrepareAtomEllipsisMatcher;
			functions[PyConstants.AtomGenExp] = PrepareAtomGenExpMatcher;
			functions[PyConstants.AtomGroup] = PrepareAtomGroupMatcher;
			functions[PyConstants.AtomLiteral] = PrepareAtomLiteralMatcher;
			functions[PyConstants.AtomName] = PrepareAtomNameMatcher;
			functions[PyConstants.AtomStrings] = PrepareAtomStringsMatcher;
			functions[PyConstants.Dict] = PrepareDictMatcher;
			functions[PyConstants.DoubleStarKvpairDouble] = PrepareDoubleStarKvpairDoubleMatcher;
			functions[PyConstants.DoubleStarKvpairPair] = PrepareDoubleStarKvpairPairMatcher;
			functions[PyConstants.DoubleStarKvpairs] = PrepareDoubleStarKvpairsMatcher;
			functions[PyConstants.Kvpair] = PrepareKvpairMatcher;
			// Each binary and comparison operator constant has its own slot, so a lookup by the
			// operator's kind reaches the matching prepare method directly, with no shared
			// operator handler.
			functions[PyConstants.Add] = PrepareAddMatcher;
			functions[PyConstants.BinAnd] = PrepareBinAndMatcher;
			functions[PyConstants.BinOr] = PrepareBinOrMatcher;
			functions[PyConstants.Distinct] = PrepareDistinctMatcher;
			functions[PyConstants.Division] = PrepareDivisionMatcher;
			functions[PyConstants.Eq] = PrepareEqMatcher;
			functions[PyConstants.FloorDivision] = PrepareFloorDivisionMatcher;
			functions[PyConstants.GreaterThan] = PrepareGreaterThanMatcher;
			functions[PyConstants.GreaterThanOrEqual] = PrepareGreaterThanOrEqualMatcher;
			functions[PyConstants.In] = PrepareInMatcher;
			functions[PyConstants.Is] = PrepareIsMatcher;
			functions[PyConstants.LessThan] = PrepareLessThanMatcher;
			functions[PyConstants.LessThanOrEqual] = PrepareLessThanOrEqualMatcher;
			functions[PyConstants.Modulo] = PrepareModuloMatcher;
			functions[PyConstants.Substraction] = PrepareSubstractionMatcher;
			// Expression wrappers such as DictExpr, ListExpr and TupleExpr have entries here. The
			// bare Dict, List, Set and Tuple constants get their own separate entries further
			// down, so each form dispatches on its own.
			functions[PyConstants.DictExpr] = PrepareDictExprMatcher;
			functions[PyConstants.ExprAtomExpr] = PrepareExprAtomExprMatcher;
			functions[PyConstants.ListExpr] = PrepareListExprMatcher;
			functions[PyConstants.SimpleLiteralExpr] = PrepareSimpleLiteralExprMatcher;
			functions[PyConstants.SingleAccess] = PrepareSingleAccessMatcher;
			functions[PyConstants.TupleExpr] = PrepareTupleExprMatcher;
			// The arithmetic layers come in pairs, such as SumOpTerm and SumTerm or TermOpFactor
			// and TermFactor. Both members of each pair need an entry, or a lookup on the missing
			// one finds null.
			functions[PyConstants.DoubleStarFactor] = PrepareDoubleStarFactorMatcher;
			functions[PyConstants.FactorOp] = PrepareFactorOpMatcher;
			functions[PyConstants.FactorPower] = PrepareFactorPowerMatcher;
			functions[PyConstants.Power] = PreparePowerMatcher;
			functions[PyConstants.SumOpTerm] = PrepareSumOpTermMatcher;
			functions[PyConstants.SumTerm] = PrepareSumTermMatcher;
			functions[PyConstants.TermFactor] = PrepareTermFactorMatcher;
			functions[PyConstants.TermOpFactor] = PrepareTermOpFactorMatcher;
			// The bitwise and shift layers use the same paired layout, one constant for the form
			// with an operator and one without.
			functions[PyConstants.BitwiseAndOpShift] = PrepareBitwiseAndOpShiftMatcher;
			functions[PyConstants.BitwiseAndShift] = PrepareBitwiseAndShiftMatcher;
			functions[PyConstants.BitwiseOrOpXor] = PrepareBitwiseOrOpXorMatcher;
			functions[PyConstants.BitwiseOrXor] = PrepareBitwiseOrXorMatcher;
			functions[PyConstants.BitwiseXorAnd] = PrepareBitwiseXorAndMatcher;
			functions[PyConstants.BitwiseXorOpAnd] = PrepareBitwiseXorOpAndMatcher;
			functions[PyConstants.ShiftExprOpSum] = PrepareShiftExprOpSumMatcher;
			functions[PyConstants.ShiftExprSum] = PrepareShiftExprSumMatcher;
			// Comparison, conjunction, disjunction and inversion entries.
			functions[PyConstants.CompareOp] = PrepareCompareOpMatcher;
			functions[PyConstants.CompareOpBitwiseOrPair] = PrepareCompareOpBitwiseOrPairMatcher;
			functions[PyConstants.Comparison] = PrepareComparisonMatcher;
			functions[PyConstants.Conjunction] = PrepareConjunctionMatcher;
			functions[PyConstants.Disjunction] = PrepareDisjunctionMatcher;
			functions[PyConstants.ExprDisjunction] = PrepareExprDisjunctionMatcher;
			functions[PyConstants.IfDisjunction] = PrepareIfDisjunctionMatcher;
			functions[PyConstants.InversionComparison] = PrepareInversionComparisonMatcher;
			functions[PyConstants.InversionNot] = PrepareInversionNotMatcher;
			functions[PyConstants.Primary] = PreparePrimaryMatcher;
			// The lambda parameter constants map to their own Lambda… methods. They are separate
			// from the Param… entries for function definitions further down, so changing one
			// family does not affect the other.
			functions[PyConstants.LambdaKwds] = PrepareLambdaKwdsMatcher;
			functions[PyConstants.LambdaParam] = PrepareLambdaParamMatcher;
			functions[PyConstants.LambdaParamMaybeDefault] = PrepareLambdaParamMaybeDefaultMatcher;
			functions[PyConstants.LambdaParamNoDefault] = PrepareLambdaParamNoDefaultMatcher;
			functions[PyConstants.LambdaParamsStarEtc] = PrepareLambdaParamsStarEtcMatcher;
			functions[PyConstants.LambdaParamWithDefault] = PrepareLambdaParamWithDefaultMatcher;
			functions[PyConstants.LambdaSlashNoDefault] = PrepareLambdaSlashNoDefaultMatcher;
			functions[PyConstants.LambdaSlashWithDefault] = PrepareLambdaSlashWithDefaultMatcher;
			functions[PyConstants.LambdaStarEtcKwds] = PrepareLambdaStarEtcKwdsMatcher;
			functions[PyConstants.LambdaStarEtcStar] = PrepareLambdaStarEtcStarMatcher;
			functions[PyConstants.LambdaStarEtcStarComma] = PrepareLambdaStarEtcStarCommaMatcher;
			// Comprehension clause and generator entries, followed by the two NamedExpr variants.
			functions[PyConstants.ForIfClause] = PrepareForIfClauseMatcher;
			functions[PyConstants.ForIfClauses] = PrepareForIfClausesMatcher;
			functions[PyConstants.GenExp] = PrepareGenExpMatcher;
			functions[PyConstants.NamedExprExpr] = PrepareNamedExprExprMatcher;
			functions[PyConstants.NamedExprName] = PrepareNamedExprNameMatcher;
			// The Atom… collection constants, each in a plain and a Comp form, all get separate
			// entries.
			functions[PyConstants.AtomDict] = PrepareAtomDictMatcher;
			functions[PyConstants.AtomDictComp] = PrepareAtomDictCompMatcher;
			functions[PyConstants.AtomList] = PrepareAtomListMatcher;
			functions[PyConstants.AtomListComp] = PrepareAtomListCompMatcher;
			functions[PyConstants.AtomSet] = PrepareAtomSetMatcher;
			functions[PyConstants.AtomSetComp] = PrepareAtomSetCompMatcher;
			functions[PyConstants.AtomTuple] = PrepareAtomTupleMatcher;
			functions[PyConstants.EmbededExpr] = PrepareEmbededExprMatcher;
			functions[PyConstants.Exprs] = PrepareExprsMatcher;
			// UnsupportedExpr is stored like any other kind. A node with that kind therefore
			// dispatches to PrepareUnsupportedExprMatcher instead of landing on a null slot.
			functions[PyConstants.StarBitwiseOr] = PrepareStarBitwiseOrMatcher;
			functions[PyConstants.UnsupportedExpr] = PrepareUnsupportedExprMatcher;
			functions[PyConstants.StarExprExpr] = PrepareStarExprExprMatcher;
			functions[PyConstants.StarExprStar] = PrepareStarExprStarMatcher;
			functions[PyConstants.StarNamedExprs] = PrepareStarNamedExprsMatcher;
			functions[PyConstants.StarNameExprNamed] = PrepareStarNameExprNamedMatcher;
			functions[PyConstants.StarNameExprStar] = PrepareStarNameExprStarMatcher;
			// Argument list, member access, subscript and trailer sequence entries, then the two
			// yield forms.
			functions[PyConstants.ArgumentList] = PrepareArgumentListMatcher;
			functions[PyConstants.MemberAccessExpr] = PrepareMemberAccessExprMatcher;
			functions[PyConstants.SubscriptExpr] = PrepareSubscriptExprMatcher;
			functions[PyConstants.TrailerExprSeq] = PrepareTrailerExprSeqMatcher;
			functions[PyConstants.YieldExprFrom] = PrepareYieldExprFromMatcher;
			functions[PyConstants.YieldExprStar] = PrepareYieldExprStarMatcher;
			// Comprehension and bare collection entries. These sit beside the Atom… and …Expr
			// entries above, so all three shapes can be matched independently.
			functions[PyConstants.DictComp] = PrepareDictCompMatcher;
			functions[PyConstants.ListComp] = PrepareListCompMatcher;
			functions[PyConstants.SetComp] = PrepareSetCompMatcher;
			functions[PyConstants.List] = PrepareListMatcher;
			functions[PyConstants.Set] = PrepareSetMatcher;
			functions[PyConstants.Tuple] = PrepareTupleMatcher;
			functions[PyConstants.TupleExprSeq] = PrepareTupleExprSeqMatcher;
			// The parameter-list and statement-level constants start here, such as Block,
			// Decorator and Program.
			functions[PyConstants.DefParameter] = PrepareDefParameterMatcher;
			functions[PyConstants.Parameter] = PrepareParameterMatcher;
			functions[PyConstants.ParameterList] = PrepareParameterListMatcher;
			functions[PyConstants.AssignExpr] = PrepareAssignExprMatcher;
			functions[PyConstants.Block] = PrepareBlockMatcher;
			functions[PyConstants.ColonExpr] = PrepareColonExprMatcher;
			functions[PyConstants.Decorator] = PrepareDecoratorMatcher;
			functions[PyConstants.Decorators] = PrepareDecoratorsMatcher;
			functions[PyConstants.ExprSequence] = PrepareExprSequenceMatcher;
			functions[PyConstants.Negate] = PrepareNegateMatcher;
			functions[PyConstants.Not] = PrepareNotMatcher;
			functions[PyConstants.Program] = PrepareProgramMatcher;
			// There are four slice constants. Each needs its own entry, because a missing one
			// leaves a null slot rather than falling back to another slice method.
			functions[PyConstants.SliceColon] = PrepareSliceColonMatcher;
			functions[PyConstants.SliceExpr] = PrepareSliceExprMatcher;
			functions[PyConstants.SliceMultiple] = PrepareSliceMultipleMatcher;
			functions[PyConstants.SliceSingle] = PrepareSliceSingleMatcher;
			functions[PyConstants.AnnotatedStars] = PrepareAnnotatedStarsMatcher;
			functions[PyConstants.AnnotatedYield] = PrepareAnnotatedYieldMatcher;
			// Class, inheritance, function definition and the if/elif/else family. ClassDef and
			// Class point to different methods.
			functions[PyConstants.Class] = PrepareClassMatcher;
			functions[PyConstants.ClassBody] = PrepareClassBodyMatcher;
			functions[PyConstants.Inheritance] = PrepareInheritanceMatcher;
			functions[PyConstants.ArrowExpr] = PrepareArrowExprMatcher;
			functions[PyConstants.FuncDef] = PrepareFuncDefMatcher;
			functions[PyConstants.ElifStatElif] = PrepareElifStatElifMatcher;
			functions[PyConstants.ElifStatElse] = PrepareElifStatElseMatcher;
			functions[PyConstants.Else] = PrepareElseMatcher;
			functions[PyConstants.IfElif] = PrepareIfElifMatcher;
			functions[PyConstants.IfElse] = PrepareIfElseMatcher;
			functions[PyConstants.ClassDef] = PrepareClassDefMatcher;
			// Loop, try/finally and with-statement entries.
			functions[PyConstants.For] = PrepareForMatcher;
			functions[PyConstants.While] = PrepareWhileMatcher;
			functions[PyConstants.Finally] = PrepareFinallyMatcher;
			functions[PyConstants.TryExcepts] = PrepareTryExceptsMatcher;
			functions[PyConstants.TryFinally] = PrepareTryFinallyMatcher;
			functions[PyConstants.AsStarTarget] = PrepareAsStarTargetMatcher;
			functions[PyConstants.WithComma] = PrepareWithCommaMatcher;
			functions[PyConstants.WithItem] = PrepareWithItemMatcher;
			functions[PyConstants.WithPar] = PrepareWithParMatcher;
			// FuncDef2, If2, For2, While2 and Assignment2 each have their own slots, apart from
			// FuncDef, IfElif, For, While and the Assign… entries. Both members of each pair must
			// stay registered.
			functions[PyConstants.FuncDef2] = PrepareFuncDef2Matcher;
			// This is the largest block of the table: the annotation, default and parameter
			// constants for function definitions, including the With/No/Maybe Default forms and
			// their …Comma variants.
			functions[PyConstants.Annotation] = PrepareAnnotationMatcher;
			functions[PyConstants.Default] = PrepareDefaultMatcher;
			functions[PyConstants.Kwds] = PrepareKwdsMatcher;
			functions[PyConstants.Param] = PrepareParamMatcher;
			functions[PyConstants.ParamMaybeDefault] = PrepareParamMaybeDefaultMatcher;
			functions[PyConstants.ParamMaybeDefaultComma] = PrepareParamMaybeDefaultCommaMatcher;
			functions[PyConstants.ParamNoDefault] = PrepareParamNoDefaultMatcher;
			functions[PyConstants.ParamNoDefaultComma] = PrepareParamNoDefaultCommaMatcher;
			functions[PyConstants.ParamsNoDefault] = PrepareParamsNoDefaultMatcher;
			functions[PyConstants.ParamsSlashNoDefault] = PrepareParamsSlashNoDefaultMatcher;
			functions[PyConstants.ParamsSlashWithDefault] = PrepareParamsSlashWithDefaultMatcher;
			functions[PyConstants.ParamsStarEtc] = PrepareParamsStarEtcMatcher;
			functions[PyConstants.ParamsWithDefault] = PrepareParamsWithDefaultMatcher;
			functions[PyConstants.ParamWithDefault] = PrepareParamWithDefaultMatcher;
			functions[PyConstants.ParamWithDefaultComma] = PrepareParamWithDefaultCommaMatcher;
			functions[PyConstants.SlashComma] = PrepareSlashCommaMatcher;
			functions[PyConstants.SlashLARPar] = PrepareSlashLARParMatcher;
			functions[PyConstants.SlashNoDefault] = PrepareSlashNoDefaultMatcher;
			functions[PyConstants.SlashWithDefault] = PrepareSlashWithDefaultMatcher;
			functions[PyConstants.StarEtcKwds] = PrepareStarEtcKwdsMatcher;
			functions[PyConstants.StarEtcMaybeDefault] = PrepareStarEtcMaybeDefaultMatcher;
			functions[PyConstants.StarEtcNoDefault] = PrepareStarEtcNoDefaultMatcher;
			functions[PyConstants.TypeCommentSuffixComma] = PrepareTypeCommentSuffixCommaMatcher;
			functions[PyConstants.TypeCommentSuffixSingle] = PrepareTypeCommentSuffixSingleMatcher;
			functions[PyConstants.If2] = PrepareIf2Matcher;
			functions[PyConstants.Assignment2] = PrepareAssignment2Matcher;
			functions[PyConstants.AugAssign] = PrepareAugAssignMatcher;
			functions[PyConstants.CommaExpr] = PrepareCommaExprMatcher;
			functions[PyConstants.ExprStat] = PrepareExprStatMatcher;
			functions[PyConstants.For2] = PrepareFor2Matcher;
			functions[PyConstants.While2] = PrepareWhile2Matcher;
			// The assignment target variants, then the except-clause entries.
			functions[PyConstants.AssignAnnotatedRhs] = PrepareAssignAnnotatedRhsMatcher;
			functions[PyConstants.AssignAugAssign] = PrepareAssignAugAssignMatcher;
			functions[PyConstants.AssignName] = PrepareAssignNameMatcher;
			functions[PyConstants.AssignSingle] = PrepareAssignSingleMatcher;
			functions[PyConstants.AssignSingleSubs] = PrepareAssignSingleSubsMatcher;
			functions[PyConstants.AssignStar] = PrepareAssignStarMatcher;
			functions[PyConstants.StarTargetsAssign] = PrepareStarTargetsAssignMatcher;
			functions[PyConstants.AsName] = PrepareAsNameMatcher;
			functions[PyConstants.Except] = PrepareExceptMatcher;
			functions[PyConstants.Excepts] = PrepareExceptsMatcher;
			functions[PyConstants.ExprAsName] = PrepareExprAsNameMatcher;
			// The import constants, covering the dotted-name, as-name, sequence and star forms.
			functions[PyConstants.DotOrEllipsis] = PrepareDotOrEllipsisMatcher;
			functions[PyConstants.DottedAsName] = PrepareDottedAsNameMatcher;
			functions[PyConstants.DottedName] = PrepareDottedNameMatcher;
			functions[PyConstants.ImportFromAsName] = PrepareImportFromAsNameMatcher;
			functions[PyConstants.ImportFromAsNames] = PrepareImportFromAsNamesMatcher;
			functions[PyConstants.ImportFromAsNameSeq] = PrepareImportFromAsNameSeqMatcher;
			functions[PyConstants.ImportFromAsNamesPSeq] = PrepareImportFromAsNamesPSeqMatcher;
			functions[PyConstants.ImportFromAsStar] = PrepareImportFromAsStarMatcher;
			functions[PyConstants.ImportFromDot] = PrepareImportFromDotMatcher;
			functions[PyConstants.ImportFromDotName] = PrepareImportFromDotNameMatcher;
			functions[PyConstants.ImportName] = PrepareImportNameMatcher;
			// Single-keyword statements such as Break, Continue, Pass and Return each get a slot.
			// UnsupportedStat is registered just like UnsupportedExpr above.
			functions[PyConstants.AssertStat] = PrepareAssertStatMatcher;
			functions[PyConstants.Break] = PrepareBreakMatcher;
			functions[PyConstants.Continue] = PrepareContinueMatcher;
			functions[PyConstants.DelStat] = PrepareDelStatMatcher;
			functions[PyConstants.EmptyStat] = PrepareEmptyStatMatcher;
			functions[PyConstants.GlobalStat] = PrepareGlobalStatMatcher;
			functions[PyConstants.MigrationNote] = PrepareMigrationNoteMatcher;
			functions[PyConstants.NonLocalStat] = PrepareNonLocalStatMatcher;
			functions[PyConstants.Pass] = PreparePassMatcher;
			functions[PyConstants.Return] = PrepareReturnMatcher;
			functions[PyConstants.SimpleStat] = PrepareSimpleStatMatcher;
			functions[PyConstants.StarExprs] = PrepareStarExprsMatcher;
			functions[PyConstants.UnsupportedStat] = PrepareUnsupportedStatMatcher;
			functions[PyConstants.YieldStat] = PrepareYieldStatMatcher;
			// The raise entries, then the three prefixed string constants.
			functions[PyConstants.FromExpr] = PrepareFromExprMatcher;
			functions[PyConstants.Raise] = PrepareRaiseMatcher;
			functions[PyConstants.RaiseExpr] = PrepareRaiseExprMatcher;
			functions[PyConstants.FString] = PrepareFStringMatcher;
			functions[PyConstants.RString] = PrepareRStringMatcher;
			functions[PyConstants.UString] = PrepareUStringMatcher;
			// The Tail… constants map to their own methods.
			functions[PyConstants.TailArguments] = PrepareTailArgumentsMatcher;
			functions[PyConstants.TailBSlices] = PrepareTailBSlicesMatcher;
			functions[PyConstants.TailDotName] = PrepareTailDotNameMatcher;
			functions[PyConstants.TailGenExp] = PrepareTailGenExpMatcher;
			// The Test… constants are ordinary entries in the same table. Every instance registers
			// them at construction, the same as the others. This is the last assignment, so after
			// the constructor returns the table is complete and any slot not set here stays null.
			functions[PyConstants.TestArguments] = PrepareTestArgumentsMatcher;
			functions[PyConstants.TestDelStatNewLine] = PrepareTestDelStatNewLineMatcher;
			functions[PyConstants.TestDelStatSemiColon] = PrepareTestDelStatSemiColonMatcher;
			functions[PyConstants.TestTPrimaryDot] = PrepareTestTPrimaryDotMatcher;
			functions[PyConstants.TestTPrimaryDotNameComma] = PrepareTestTPrimaryDotNameCommaMatcher;
			functions[PyConstants.TestTPrimarySuffixDot] = PrepareTestTPrimarySuffixDotMatcher;
			functions[PyConstants.TestTPSDotNameLpar] = PrepareTestTPSDotNameLparMatcher;
		}
    }
}
