/*
 * Builds a lookup table that maps each Python syntax-node kind constant to the method that
 * prepares a matcher for nodes of that kind, once per processor instance. The constructor
 * allocates a 308-slot array of delegates. Each delegate takes an ICompound node and an
 * IPrepareContext and returns an IMatcher. The constructor then stores one Prepare...Matcher
 * method at the index equal to each PyConstants value it names. Code that reads the table with a
 * node's constant gets the registered preparer, or null where nothing was stored. The Factory
 * field is created alongside the table, and both belong to the instance, so each processor has its
 * own.
 */
namespace Snowflake.SnowConvert.Python.AST.AMG;

public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
    /// <summary>
    /// The field initializer creates the factory for every processor instance, including each
    /// derived one, before the constructor body runs. The field is public and not readonly, so
    /// outside code can replace it after construction. Anything that reads Factory afterwards then
    /// sees the replacement, not the instance created here.
    /// </summary>
    public ASTMatcherFactory Factory = new ASTMatcherFactory();

    /// <summary>
    /// The class is abstract, so this body runs whenever a concrete subclass is built, and every
    /// subclass gets a filled table without registering anything itself. The body only stores
    /// delegates and never invokes a preparer. Construction therefore does no matching work: its
    /// cost is one array allocation plus one delegate per registration.
    /// </summary>
    public MatcherProcessor()
    {
        // Every PyConstants value used as an index below must be between 0 and 307. A constant of
        // 308 or more, or a negative one, throws IndexOutOfRangeException during construction. The
        // body makes 278 assignments, so at most 278 of the 308 slots are filled and at least 30
        // stay null. A lookup into a null slot finds no preparer, and invoking that slot directly
        // would throw NullReferenceException. A new node kind whose constant is 308 or more needs
        // this length raised first.
        this.functions = new global::System.Func<global::Zenletia.Common.AST.ICompound, global::Zenletia.Common.Tools.Matching.IPrepareContext, global::Zenletia.Common.Tools.Matching.IMatcher>[308];
        // Each line converts a method group to the Func delegate type, so the named Prepare method
        // must take an ICompound and an IPrepareContext and return an IMatcher, or the line will
        // not compile. Indexing by the constant itself makes a lookup a single array access: for a
        // node kind k, functions[k] is whatever was stored at k. If two constants ever share a
        // value, the later write silently replaces the earlier one, because a plain array store
        // does not check for an existing entry.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ArgAssigExpr] = PrepareArgAssigExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ArgExprExpr] = PrepareArgExprExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ArgsExprs] = PrepareArgsExprsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ArgsKwargs] = PrepareArgsKwargsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ArgStarExpr] = PrepareArgStarExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Arguments] = PrepareArgumentsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.CommaKwargOrStar] = PrepareCommaKwargOrStarMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.CommaKwargs] = PrepareCommaKwargsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DoubleStarExpr] = PrepareDoubleStarExprMatcher;
        // Ten Kwarg-named kinds follow, each with its own slot. A node of any one of them reaches
        // only its own preparer. A change meant for all ten therefore has to be made in each of
        // their methods, or in code those methods share, not in this table.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Kwarg] = PrepareKwargMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.KwargOrDoubleStarDoubleStar] = PrepareKwargOrDoubleStarDoubleStarMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.KwargOrDoubleStarKwarg] = PrepareKwargOrDoubleStarKwargMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.KwargOrStarKwarg] = PrepareKwargOrStarKwargMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.KwargOrStarStar] = PrepareKwargOrStarStarMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.KwargsDoubleStar] = PrepareKwargsDoubleStarMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.KwargsDoubleStarSeq] = PrepareKwargsDoubleStarSeqMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.KwargsStar] = PrepareKwargsStarMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.KwargsStarDoubleStar] = PrepareKwargsStarDoubleStarMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.KwargsStarSeq] = PrepareKwargsStarSeqMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarredExpr] = PrepareStarredExprMatcher;
        // The next 35 registrations cover target forms used by del and assignment. Names that
        // differ only by a short suffix, such as DelTAtomTargetsB and DelTAtomTargetsP, are
        // separate constants with separate slots. Every Prepare method has the same delegate
        // shape, so swapping two of them would still compile, and each kind would then get the
        // other's matcher. The compiler checks only the signature, so the pairing of constant to
        // method is kept by hand.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DelTPrimaryBracedSlices] = PrepareDelTPrimaryBracedSlicesMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DelTPrimaryDotName] = PrepareDelTPrimaryDotNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DelTAtomTarget] = PrepareDelTAtomTargetMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DelTAtomTargetsB] = PrepareDelTAtomTargetsBMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DelTAtomTargetsP] = PrepareDelTAtomTargetsPMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DelTName] = PrepareDelTNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.BracedSlices] = PrepareBracedSlicesMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DelTargets] = PrepareDelTargetsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DotName] = PrepareDotNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarTargetsListSeq] = PrepareStarTargetsListSeqMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TPrimaryBracedSlices] = PrepareTPrimaryBracedSlicesMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TPrimaryDotName] = PrepareTPrimaryDotNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SingleSubsAttribTargetBrace] = PrepareSingleSubsAttribTargetBraceMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SingleSubsAttribTargetDot] = PrepareSingleSubsAttribTargetDotMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SingleTargetName] = PrepareSingleTargetNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SingleTargetPSingle] = PrepareSingleTargetPSingleMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SingleTargetSingleSubscript] = PrepareSingleTargetSingleSubscriptMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarAtomBStar] = PrepareStarAtomBStarMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarAtomName] = PrepareStarAtomNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarAtomPStar] = PrepareStarAtomPStarMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarAtomPTarget] = PrepareStarAtomPTargetMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarTargetsTupleSequence] = PrepareStarTargetsTupleSequenceMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarTargetsTupleSingle] = PrepareStarTargetsTupleSingleMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarTargetsSeq] = PrepareStarTargetsSeqMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarTargetsSingle] = PrepareStarTargetsSingleMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarTargetStar] = PrepareStarTargetStarMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarTargetWithStarAtom] = PrepareStarTargetWithStarAtomMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TWSABrace] = PrepareTWSABraceMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TWSADot] = PrepareTWSADotMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TWSAStar] = PrepareTWSAStarMatcher;
        // Registration order does not affect the finished table. Each line writes one index, so
        // moving these TPrimary lines elsewhere in the body produces the same array, as long as no
        // two constants share a value. All that matters is that every line runs before the table
        // is read, and that holds because they all run inside this constructor.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TPrimary] = PrepareTPrimaryMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TPSBracedSlices] = PrepareTPSBracedSlicesMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TPSDotName] = PrepareTPSDotNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TPSGenExp] = PrepareTPSGenExpMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TPSPar] = PrepareTPSParMatcher;
        // Deleting a registration such as PrepareDictMatcher does not fail at construction or at
        // compile time. It only leaves that kind's slot null, and the difference appears when a
        // node of that kind is looked up. Removing any line here changes behaviour silently rather
        // than loudly.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Dict] = PrepareDictMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DoubleStarKvpairDoubleFExpr] = PrepareDoubleStarKvpairDoubleFExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DoubleStarKvpairPair] = PrepareDoubleStarKvpairPairMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DoubleStarKvpairs] = PrepareDoubleStarKvpairsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Kvpair] = PrepareKvpairMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.PrimaryAtomElem] = PreparePrimaryAtomElemMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.PrimaryFuncCall] = PreparePrimaryFuncCallMatcher;
        // Many of the Lambda-named kinds have similarly named counterparts among the
        // function-parameter registrations further down. They are still different constants
        // occupying different slots. Changing a Param preparer leaves lambda nodes untouched, and
        // changing a Lambda preparer leaves function parameters untouched, unless both methods are
        // edited.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ExprLambDef] = PrepareExprLambDefMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LambdaKwds] = PrepareLambdaKwdsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LambdaParam] = PrepareLambdaParamMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LambdaParamMaybeDefault] = PrepareLambdaParamMaybeDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LambdaParamNoDefault] = PrepareLambdaParamNoDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LambdaParamsNoDefault] = PrepareLambdaParamsNoDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LambdaParamsSlashNoDefault] = PrepareLambdaParamsSlashNoDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LambdaParamsSlashWithDefault] = PrepareLambdaParamsSlashWithDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LambdaParamsStarEtc] = PrepareLambdaParamsStarEtcMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LambdaParamsWithDefault] = PrepareLambdaParamsWithDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LambdaParamWithDefault] = PrepareLambdaParamWithDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LambdaSlashNoDefault] = PrepareLambdaSlashNoDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LambdaSlashWithDefault] = PrepareLambdaSlashWithDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LambdaStarEtcKwds] = PrepareLambdaStarEtcKwdsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LambdaStarEtcStar] = PrepareLambdaStarEtcStarMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LambdaStarEtcStarComma] = PrepareLambdaStarEtcStarCommaMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LambDef] = PrepareLambDefMatcher;
        // Each slot holds exactly one delegate, so the table cannot chain two preparers for one
        // kind. If ForIfClause and ForIfClauses need shared behaviour, it cannot come from this
        // table. It has to come from the two methods themselves.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ForIfClause] = PrepareForIfClauseMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ForIfClauses] = PrepareForIfClausesMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.GenExpAssign] = PrepareGenExpAssignMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.GenExpExp] = PrepareGenExpExpMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.IfFExpr] = PrepareIfFExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.MagicExpr] = PrepareMagicExprMatcher;
        // Worked case: for a node whose kind constant is PyConstants.NamedExprName, reading
        // functions at that index yields the delegate bound to PrepareNamedExprNameMatcher.
        // Invoking it with the node and a prepare context returns that method's IMatcher. The
        // neighbouring kind NamedExprExpr reaches a different method through its own index.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AssignmentExpr] = PrepareAssignmentExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.NamedExprExpr] = PrepareNamedExprExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.NamedExprName] = PrepareNamedExprNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.GroupNamedExpr] = PrepareGroupNamedExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.GroupYieldExpr] = PrepareGroupYieldExprMatcher;
        // The global:: prefix on every constant makes each name resolve from the root namespace. A
        // type added later under Snowflake.SnowConvert.Python.AST.AMG with a clashing name, such
        // as its own PyConstants, therefore cannot redirect these indices to other values.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AtomDict] = PrepareAtomDictMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AtomDictComp] = PrepareAtomDictCompMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AtomEllipsis] = PrepareAtomEllipsisMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AtomGenExp] = PrepareAtomGenExpMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AtomGroup] = PrepareAtomGroupMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AtomList] = PrepareAtomListMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AtomListComp] = PrepareAtomListCompMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AtomLiteral] = PrepareAtomLiteralMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AtomName] = PrepareAtomNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AtomSet] = PrepareAtomSetMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AtomSetComp] = PrepareAtomSetCompMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AtomStrings] = PrepareAtomStringsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AtomTuple] = PrepareAtomTupleMatcher;
        // The constants are used directly as array indices, so each must be of an integer type or
        // convert implicitly to one; an enum member would not compile here without a cast. The
        // value itself picks the slot. Renumbering a constant moves its preparer to a new index
        // without any change to this line.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.BinaryExpr] = PrepareBinaryExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.EmbededExpr] = PrepareEmbededExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Exprs] = PrepareExprsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.FExprIf] = PrepareFExprIfMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.IfFExprElse] = PrepareIfFExprElseMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarBitwiseOr] = PrepareStarBitwiseOrMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TypeHint] = PrepareTypeHintMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.UnaryExpr] = PrepareUnaryExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.UnsupportedExpr] = PrepareUnsupportedExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarExprExpr] = PrepareStarExprExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarExprStar] = PrepareStarExprStarMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarNamedExprs] = PrepareStarNamedExprsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarNameExprNamed] = PrepareStarNameExprNamedMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarNameExprStar] = PrepareStarNameExprStarMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.YieldExprFrom] = PrepareYieldExprFromMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.YieldExprStar] = PrepareYieldExprStarMatcher;
        // DictComp, ListComp and SetComp get slots distinct from AtomDictComp, AtomListComp and
        // AtomSetComp registered above. Each set is looked up independently, so preparing a
        // matcher for one form does not involve the other through this table.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DictComp] = PrepareDictCompMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ListComp] = PrepareListCompMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SetComp] = PrepareSetCompMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.List] = PrepareListMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LiteralSql] = PrepareLiteralSqlMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LitStringLiteral] = PrepareLitStringLiteralMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LitStringOptBackSlash] = PrepareLitStringOptBackSlashMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Set] = PrepareSetMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Tuple] = PrepareTupleMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TupleExprSeq] = PrepareTupleExprSeqMatcher;
        // The 32 pattern-matching registrations run through StarWildcard. For an instance method,
        // each method-group conversion allocates a new delegate object, so building one processor
        // creates up to 278 delegates in this body. Building processors repeatedly repeats that
        // cost, which reusing an instance avoids.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.MaybePattern] = PrepareMaybePatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.MaybeSPattern] = PrepareMaybeSPatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AsPatternCaptureTarget] = PrepareAsPatternCaptureTargetMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Attr] = PrepareAttrMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.CapturePattern] = PrepareCapturePatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.CaseBlock] = PrepareCaseBlockMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ClassPattern] = PrepareClassPatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.CPLiteralPatternOrStr] = PrepareCPLiteralPatternOrStrMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.CPUnderscore] = PrepareCPUnderscoreMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DoubleStarPattern] = PrepareDoubleStarPatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.GroupPattern] = PrepareGroupPatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Guard] = PrepareGuardMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ItemsPattern] = PrepareItemsPatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.KeyAttrPattern] = PrepareKeyAttrPatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.KeyValuePattern] = PrepareKeyValuePatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.KeywordPattern] = PrepareKeywordPatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.KeywordPatterns] = PrepareKeywordPatternsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.KPLiteralPatternOrStr] = PrepareKPLiteralPatternOrStrMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.LiteralPatternOrStr] = PrepareLiteralPatternOrStrMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.MappingPattern] = PrepareMappingPatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Match] = PrepareMatchMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.MaybeSequencePattern] = PrepareMaybeSequencePatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.OpenSequencePattern] = PrepareOpenSequencePatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.OrPattern] = PrepareOrPatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Pattern] = PreparePatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.PositionalPatterns] = PreparePositionalPatternsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SubjectStarNamedExpr] = PrepareSubjectStarNamedExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ValuePattern] = PrepareValuePatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.BMaybeSeqPattern] = PrepareBMaybeSeqPatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.POpenSeqPattern] = PreparePOpenSeqPatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarCapturePattern] = PrepareStarCapturePatternMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarWildcard] = PrepareStarWildcardMatcher;
        // Block, Program and the slice kinds follow. The top of this body assigns a fresh array to
        // functions, so whatever that field referenced before the body ran is replaced, not
        // merged. Only entries written in this constructor end up in the table.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Block] = PrepareBlockMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ColonExpr] = PrepareColonExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Decorator] = PrepareDecoratorMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Decorators] = PrepareDecoratorsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Program] = PrepareProgramMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SliceColon] = PrepareSliceColonMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SliceExpr] = PrepareSliceExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SliceExprSlice] = PrepareSliceExprSliceMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SliceMultiple] = PrepareSliceMultipleMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SliceSingle] = PrepareSliceSingleMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SliceStarred] = PrepareSliceStarredMatcher;
        // If a registered method is virtual and a subclass overrides it, the delegate created here
        // already targets the override, because binding a method group on this resolves against
        // the runtime type. A derived processor can therefore change how FuncDef nodes are
        // prepared by overriding the method, without touching this table.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AnnotatedStars] = PrepareAnnotatedStarsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AnnotatedYield] = PrepareAnnotatedYieldMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ArrowExpr] = PrepareArrowExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.FuncDef] = PrepareFuncDefMatcher;
        // An exception thrown partway through this body, such as from an out-of-range index, means
        // construction fails. The object being built is never handed back to the caller, so a
        // half-filled table is never handed out through a successful construction.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ElifStatElif] = PrepareElifStatElifMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ElifStatElse] = PrepareElifStatElseMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Else] = PrepareElseMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.IfElif] = PrepareIfElifMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.IfElse] = PrepareIfElseMatcher;
        // The table is filled with plain stores and no locking, by the thread running the
        // constructor. The table is complete by the time the constructor returns.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ClassDef] = PrepareClassDefMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.For] = PrepareForMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.While] = PrepareWhileMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Finally] = PrepareFinallyMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TryExcepts] = PrepareTryExceptsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TryExceptStar] = PrepareTryExceptStarMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TryFinally] = PrepareTryFinallyMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AsStarTarget] = PrepareAsStarTargetMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.WithComma] = PrepareWithCommaMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.WithItem] = PrepareWithItemMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.WithPar] = PrepareWithParMatcher;
        // The 29 parameter-related registrations run through TypeCommentSuffixSingle. Pairs such
        // as ParamNoDefault and ParamNoDefaultComma, or ParamWithDefault and
        // ParamWithDefaultComma, differ only by a suffix but are distinct kinds. A new variant
        // needs a new constant below 308, a Prepare method of the same delegate shape, and a line
        // here; without the line, nodes of that kind find no preparer.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Annotation] = PrepareAnnotationMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Default] = PrepareDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Kwds] = PrepareKwdsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Param] = PrepareParamMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ParamMaybeDefault] = PrepareParamMaybeDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ParamMaybeDefaultComma] = PrepareParamMaybeDefaultCommaMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ParamNoDefault] = PrepareParamNoDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ParamNoDefaultComma] = PrepareParamNoDefaultCommaMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ParamNoDefStarAnnotation] = PrepareParamNoDefStarAnnotationMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ParamNoDefStarAnnotationComma] = PrepareParamNoDefStarAnnotationCommaMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ParamsNoDefault] = PrepareParamsNoDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ParamsSlashNoDefault] = PrepareParamsSlashNoDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ParamsSlashWithDefault] = PrepareParamsSlashWithDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ParamsStarEtc] = PrepareParamsStarEtcMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ParamStarAnnotation] = PrepareParamStarAnnotationMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ParamsWithDefault] = PrepareParamsWithDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ParamWithDefault] = PrepareParamWithDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ParamWithDefaultComma] = PrepareParamWithDefaultCommaMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SlashComma] = PrepareSlashCommaMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SlashLARPar] = PrepareSlashLARParMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SlashNoDefault] = PrepareSlashNoDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SlashWithDefault] = PrepareSlashWithDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarAnnotation] = PrepareStarAnnotationMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarEtcKwds] = PrepareStarEtcKwdsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarEtcMaybeDefault] = PrepareStarEtcMaybeDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarEtcNoDefault] = PrepareStarEtcNoDefaultMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarEtcNoDefaultStar] = PrepareStarEtcNoDefaultStarMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TypeCommentSuffixComma] = PrepareTypeCommentSuffixCommaMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TypeCommentSuffixSingle] = PrepareTypeCommentSuffixSingleMatcher;
        // Assignment forms run from AugAssign through StarTargetsAssign. Each line names its
        // method and its constant directly, so renaming either one breaks compilation at that
        // line. That keeps this table in step with the names. Changing only a constant's value
        // does not break compilation; it silently moves the preparer to another slot.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AugAssign] = PrepareAugAssignMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.CommaExpr] = PrepareCommaExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AssignAnnotatedRhs] = PrepareAssignAnnotatedRhsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AssignAugAssign] = PrepareAssignAugAssignMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AssignName] = PrepareAssignNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AssignSingle] = PrepareAssignSingleMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AssignSingleSubs] = PrepareAssignSingleSubsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AssignStar] = PrepareAssignStarMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarTargetsAssign] = PrepareStarTargetsAssignMatcher;
        // Registering the same method under two constants would be allowed and would simply give
        // both slots the same preparer. The reverse, writing one index twice, keeps only the last
        // write. Neither case raises an error, so the pairing rests on the constant values staying
        // distinct.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AsName] = PrepareAsNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Except] = PrepareExceptMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Excepts] = PrepareExceptsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ExceptStarBlock] = PrepareExceptStarBlockMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ExprAsName] = PrepareExprAsNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DotOrEllipsis] = PrepareDotOrEllipsisMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DottedAsName] = PrepareDottedAsNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DottedName] = PrepareDottedNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ImportFromAsName] = PrepareImportFromAsNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ImportFromAsNames] = PrepareImportFromAsNamesMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ImportFromAsNameSeq] = PrepareImportFromAsNameSeqMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ImportFromAsNamesPSeq] = PrepareImportFromAsNamesPSeqMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ImportFromAsStar] = PrepareImportFromAsStarMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ImportFromDot] = PrepareImportFromDotMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ImportFromDotName] = PrepareImportFromDotNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.ImportName] = PrepareImportNameMatcher;
        // Statement kinds run from AssertStat through RaiseExpr. Entries such as MigrationNote,
        // CommentStat and UnsupportedStat get preparers like any other kind. Nodes of these kinds
        // are therefore matched through the same table rather than falling into a null slot.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.AssertStat] = PrepareAssertStatMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Break] = PrepareBreakMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.CommentStat] = PrepareCommentStatMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Continue] = PrepareContinueMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.DelStat] = PrepareDelStatMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.EmptyStat] = PrepareEmptyStatMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.GlobalStat] = PrepareGlobalStatMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.GlobalStatName] = PrepareGlobalStatNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.MigrationNote] = PrepareMigrationNoteMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.NonLocalStat] = PrepareNonLocalStatMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Pass] = PreparePassMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Return] = PrepareReturnMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.SimpleStat] = PrepareSimpleStatMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.StarExprs] = PrepareStarExprsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.UnsupportedStat] = PrepareUnsupportedStatMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.YieldStat] = PrepareYieldStatMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.FromExpr] = PrepareFromExprMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.Raise] = PrepareRaiseMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.RaiseExpr] = PrepareRaiseExprMatcher;
        // FuncCall here and PrimaryFuncCall earlier are different constants in different slots.
        // Changing one of their preparers leaves nodes of the other kind untouched. The same holds
        // for TailFuncCall and the other Tail-named kinds.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.FuncCall] = PrepareFuncCallMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TailArguments] = PrepareTailArgumentsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TailBSlices] = PrepareTailBSlicesMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TailDotName] = PrepareTailDotNameMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TailFuncCall] = PrepareTailFuncCallMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TailGenExp] = PrepareTailGenExpMatcher;
        // The Test-named kinds are registered exactly like the others and occupy real slots in the
        // same 308-entry array. Their values count against the same bound and the same rule that
        // no two kinds may share an index.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TestArguments] = PrepareTestArgumentsMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TestDelStatNewLine] = PrepareTestDelStatNewLineMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TestDelStatSemiColon] = PrepareTestDelStatSemiColonMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TestTPrimaryDot] = PrepareTestTPrimaryDotMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TestTPrimaryDotNameComma] = PrepareTestTPrimaryDotNameCommaMatcher;
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TestTPrimarySuffixDot] = PrepareTestTPrimarySuffixDotMatcher;
        // This is the final write, after which the table holds every entry this constructor gives
        // it. A node kind added to PyConstants without a line in this body keeps a null slot. Each
        // new kind therefore needs a registration here as well as its Prepare method.
        this.functions[global::Snowflake.SnowConvert.Python.AST.PyConstants.TestTPSDotNameLpar] = PrepareTestTPSDotNameLparMatcher;
    }
}
