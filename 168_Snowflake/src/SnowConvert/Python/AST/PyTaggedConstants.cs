/*
 * Publishes a flat set of integer tags: public static readonly fields, each built by ORing a
 * private zero mask with a value read from PyConstants. ORing with zero changes no bit, so every
 * field holds exactly the same number as its PyConstants source, and testing a value against
 * either one gives the same answer. The runtime fills all fields once, when it initializes the
 * type, and nothing writes them afterwards. So the class holds no changing state, and callers need
 * no setup call and no order of calls. If a PyConstants member is itself a static field, reading
 * it makes the runtime initialize PyConstants first.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST;

/// <summary>
/// Coverage tools that honor this attribute skip the class, so its long run of field initializers
/// does not change coverage figures. The attribute is metadata only and does not change what the
/// code does at run time.
/// </summary>
[ExcludeFromCodeCoverage]
public class PyTaggedConstants
{
    /// <summary>
    /// The constructor takes no arguments and does nothing, the same as the one C# would supply if
    /// none were written. An instance carries no data because every field is static. C# does not
    /// allow a static field to be read through an instance, so callers write PyTaggedConstants.Name
    /// rather than obj.Name, and creating objects of this class affects no value.
    /// </summary>
    public PyTaggedConstants()
    {
    }

    /// <summary>
    /// Every tag below is ExtentMask | source. With the mask at 0, x | 0 == x for any int, so a
    /// source of 37 gives 0 | 37 = 37. As a private const, the mask is fixed at compile time and
    /// cannot be seen outside the class. With set bits in the mask, those bits would be ORed into
    /// every tag, and sources differing only in them would merge. For a mask of 4, sources 1 and 5
    /// would both give 5, and sources 0 and 4 would both give 4.
    /// </summary>
    private const int ExtentMask = 0;

    // ArgExpr
    public static readonly int ArgAssigExpr = ExtentMask | PyConstants.ArgAssigExpr;
    /// <summary>
    /// These are static readonly fields, not const, so the type initializer sets them and they are
    /// not compile-time constants. They cannot be switch case labels, constant patterns, attribute
    /// arguments or optional parameter defaults. Code that branches on them must compare with == or
    /// use a when guard, for example case var k when k == PyTaggedConstants.Kwarg.
    /// </summary>
    public static readonly int ArgExprExpr = ExtentMask | PyConstants.ArgExprExpr;
    public static readonly int ArgsExprs = ExtentMask | PyConstants.ArgsExprs;
    public static readonly int ArgsKwargs = ExtentMask | PyConstants.ArgsKwargs;
    public static readonly int ArgStarExpr = ExtentMask | PyConstants.ArgStarExpr;
    public static readonly int Arguments = ExtentMask | PyConstants.Arguments;
    public static readonly int CommaKwargOrStar = ExtentMask | PyConstants.CommaKwargOrStar;
    public static readonly int CommaKwargs = ExtentMask | PyConstants.CommaKwargs;
    public static readonly int DoubleStarExpr = ExtentMask | PyConstants.DoubleStarExpr;
    public static readonly int Kwarg = ExtentMask | PyConstants.Kwarg;
    public static readonly int KwargOrDoubleStarDoubleStar = ExtentMask | PyConstants.KwargOrDoubleStarDoubleStar;
    public static readonly int KwargOrDoubleStarKwarg = ExtentMask | PyConstants.KwargOrDoubleStarKwarg;
    public static readonly int KwargOrStarKwarg = ExtentMask | PyConstants.KwargOrStarKwarg;
    public static readonly int KwargOrStarStar = ExtentMask | PyConstants.KwargOrStarStar;
    public static readonly int KwargsDoubleStar = ExtentMask | PyConstants.KwargsDoubleStar;
    public static readonly int KwargsDoubleStarSeq = ExtentMask | PyConstants.KwargsDoubleStarSeq;
    public static readonly int KwargsStar = ExtentMask | PyConstants.KwargsStar;
    public static readonly int KwargsStarDoubleStar = ExtentMask | PyConstants.KwargsStarDoubleStar;
    public static readonly int KwargsStarSeq = ExtentMask | PyConstants.KwargsStarSeq;
    /// <summary>
    /// The source must give an int when ORed with the int mask. A byte or short source widens to
    /// int and works. A long source would make the OR a long, and assigning that to an int field
    /// would not compile.
    /// </summary>
    public static readonly int StarredExpr = ExtentMask | PyConstants.StarredExpr;

    // Assignment
    public static readonly int DelTPrimaryBracedSlices = ExtentMask | PyConstants.DelTPrimaryBracedSlices;
    /// <summary>
    /// The runtime runs the initializers in the order they are written. None of them reads another
    /// static field of this class, only the const mask and PyConstants. Moving, reordering or
    /// regrouping these lines therefore cannot change any value.
    /// </summary>
    public static readonly int DelTPrimaryDotName = ExtentMask | PyConstants.DelTPrimaryDotName;
    public static readonly int DelTAtomTarget = ExtentMask | PyConstants.DelTAtomTarget;
    public static readonly int DelTAtomTargetsB = ExtentMask | PyConstants.DelTAtomTargetsB;
    public static readonly int DelTAtomTargetsP = ExtentMask | PyConstants.DelTAtomTargetsP;
    public static readonly int DelTName = ExtentMask | PyConstants.DelTName;

    /// <summary>
    /// Two fields hold the same value only when their PyConstants sources do, since the zero mask
    /// adds nothing. Distinct names here do not by themselves make the tags distinct.
    /// </summary>
    public static readonly int BracedSlices = ExtentMask | PyConstants.BracedSlices;
    public static readonly int DelTargets = ExtentMask | PyConstants.DelTargets;
    public static readonly int DotName = ExtentMask | PyConstants.DotName;
    public static readonly int StarTargetsListSeq = ExtentMask | PyConstants.StarTargetsListSeq;
    public static readonly int TPrimaryBracedSlices = ExtentMask | PyConstants.TPrimaryBracedSlices;
    public static readonly int TPrimaryDotName = ExtentMask | PyConstants.TPrimaryDotName;

    /// <summary>
    /// Each field reads the PyConstants member spelled exactly as the field itself, so one name
    /// search finds both the tag and its source. A new line must follow the same shape. Naming a
    /// member that PyConstants lacks stops the build rather than yielding a zero.
    /// </summary>
    public static readonly int SingleSubsAttribTargetBrace = ExtentMask | PyConstants.SingleSubsAttribTargetBrace;
    public static readonly int SingleSubsAttribTargetDot = ExtentMask | PyConstants.SingleSubsAttribTargetDot;
    public static readonly int SingleTargetName = ExtentMask | PyConstants.SingleTargetName;
    public static readonly int SingleTargetPSingle = ExtentMask | PyConstants.SingleTargetPSingle;
    public static readonly int SingleTargetSingleSubscript = ExtentMask | PyConstants.SingleTargetSingleSubscript;

    /// <summary>
    /// Only PyConstants decides these numbers. If a source value changes there, the matching tag
    /// here takes the new value the next time the type is initialized, with no edit to this class.
    /// While the mask stays zero, no edit here can give a tag a value different from its source.
    /// </summary>
    public static readonly int StarAtomBStar = ExtentMask | PyConstants.StarAtomBStar;
    public static readonly int StarAtomName = ExtentMask | PyConstants.StarAtomName;
    public static readonly int StarAtomPStar = ExtentMask | PyConstants.StarAtomPStar;
    public static readonly int StarAtomPTarget = ExtentMask | PyConstants.StarAtomPTarget;
    public static readonly int StarTargetsTupleSequence = ExtentMask | PyConstants.StarTargetsTupleSequence;
    public static readonly int StarTargetsTupleSingle = ExtentMask | PyConstants.StarTargetsTupleSingle;
    public static readonly int StarTargetsSeq = ExtentMask | PyConstants.StarTargetsSeq;
    public static readonly int StarTargetsSingle = ExtentMask | PyConstants.StarTargetsSingle;
    public static readonly int StarTargetStar = ExtentMask | PyConstants.StarTargetStar;
    public static readonly int StarTargetWithStarAtom = ExtentMask | PyConstants.StarTargetWithStarAtom;

    /// <summary>
    /// Abbreviated names such as TWSABrace and TPSPar are kept exactly as the source spells them,
    /// because the field name and the member it reads are written identically on each line.
    /// </summary>
    public static readonly int TWSABrace = ExtentMask | PyConstants.TWSABrace;
    public static readonly int TWSADot = ExtentMask | PyConstants.TWSADot;
    public static readonly int TWSAStar = ExtentMask | PyConstants.TWSAStar;

    /// <summary>
    /// Readonly means a field can be assigned only in its declaration or in a static constructor of
    /// this class. Any assignment elsewhere fails to compile, so the values callers see are fixed
    /// once initialization finishes.
    /// </summary>
    public static readonly int TPrimary = ExtentMask | PyConstants.TPrimary;
    public static readonly int TPSBracedSlices = ExtentMask | PyConstants.TPSBracedSlices;
    public static readonly int TPSDotName = ExtentMask | PyConstants.TPSDotName;
    public static readonly int TPSGenExp = ExtentMask | PyConstants.TPSGenExp;
    public static readonly int TPSPar = ExtentMask | PyConstants.TPSPar;

    /// <summary>
    /// All initializers run together no later than the first use of any member of the class. The
    /// runtime lets one thread run them while other threads wait, so a reader on any thread sees
    /// every field fully set.
    /// </summary>
    public static readonly int Dict = ExtentMask | PyConstants.Dict;
    public static readonly int DoubleStarKvpairDoubleFExpr = ExtentMask | PyConstants.DoubleStarKvpairDoubleFExpr;
    public static readonly int DoubleStarKvpairPair = ExtentMask | PyConstants.DoubleStarKvpairPair;
    public static readonly int DoubleStarKvpairs = ExtentMask | PyConstants.DoubleStarKvpairs;
    public static readonly int Kvpair = ExtentMask | PyConstants.Kvpair;
    public static readonly int PrimaryAtomElem = ExtentMask | PyConstants.PrimaryAtomElem;
    public static readonly int PrimaryFuncCall = ExtentMask | PyConstants.PrimaryFuncCall;

    /// <summary>
    /// The OR is evaluated once per field, during initialization. After that, reading a tag is a
    /// plain static load that repeats no arithmetic.
    /// </summary>
    public static readonly int ExprLambDef = ExtentMask | PyConstants.ExprLambDef;
    public static readonly int LambdaKwds = ExtentMask | PyConstants.LambdaKwds;
    public static readonly int LambdaParam = ExtentMask | PyConstants.LambdaParam;
    public static readonly int LambdaParamMaybeDefault = ExtentMask | PyConstants.LambdaParamMaybeDefault;
    public static readonly int LambdaParamNoDefault = ExtentMask | PyConstants.LambdaParamNoDefault;
    public static readonly int LambdaParamsNoDefault = ExtentMask | PyConstants.LambdaParamsNoDefault;
    public static readonly int LambdaParamsSlashNoDefault = ExtentMask | PyConstants.LambdaParamsSlashNoDefault;
    public static readonly int LambdaParamsSlashWithDefault = ExtentMask | PyConstants.LambdaParamsSlashWithDefault;
    public static readonly int LambdaParamsStarEtc = ExtentMask | PyConstants.LambdaParamsStarEtc;
    public static readonly int LambdaParamsWithDefault = ExtentMask | PyConstants.LambdaParamsWithDefault;
    public static readonly int LambdaParamWithDefault = ExtentMask | PyConstants.LambdaParamWithDefault;
    public static readonly int LambdaSlashNoDefault = ExtentMask | PyConstants.LambdaSlashNoDefault;
    public static readonly int LambdaSlashWithDefault = ExtentMask | PyConstants.LambdaSlashWithDefault;
    public static readonly int LambdaStarEtcKwds = ExtentMask | PyConstants.LambdaStarEtcKwds;
    public static readonly int LambdaStarEtcStar = ExtentMask | PyConstants.LambdaStarEtcStar;
    public static readonly int LambdaStarEtcStarComma = ExtentMask | PyConstants.LambdaStarEtcStarComma;
    public static readonly int LambDef = ExtentMask | PyConstants.LambDef;

    public static readonly int ForIfClause = ExtentMask | PyConstants.ForIfClause;
    public static readonly int ForIfClauses = ExtentMask | PyConstants.ForIfClauses;
    public static readonly int GenExpAssign = ExtentMask | PyConstants.GenExpAssign;
    public static readonly int GenExpExp = ExtentMask | PyConstants.GenExpExp;
    public static readonly int IfFExpr = ExtentMask | PyConstants.IfFExpr;

    /// <summary>
    /// The tags are plain ints, so nothing at compile time ties them to a kind of value. Any int
    /// can be compared with them, and comparing against an unrelated number still compiles.
    /// </summary>
    public static readonly int MagicExpr = ExtentMask | PyConstants.MagicExpr;
    public static readonly int AssignmentExpr = ExtentMask | PyConstants.AssignmentExpr;
    public static readonly int NamedExprExpr = ExtentMask | PyConstants.NamedExprExpr;
    public static readonly int NamedExprName = ExtentMask | PyConstants.NamedExprName;
    public static readonly int GroupNamedExpr = ExtentMask | PyConstants.GroupNamedExpr;
    public static readonly int GroupYieldExpr = ExtentMask | PyConstants.GroupYieldExpr;
    public static readonly int AtomDict = ExtentMask | PyConstants.AtomDict;
    public static readonly int AtomDictComp = ExtentMask | PyConstants.AtomDictComp;
    public static readonly int AtomEllipsis = ExtentMask | PyConstants.AtomEllipsis;
    public static readonly int AtomGenExp = ExtentMask | PyConstants.AtomGenExp;
    public static readonly int AtomGroup = ExtentMask | PyConstants.AtomGroup;
    public static readonly int AtomList = ExtentMask | PyConstants.AtomList;
    public static readonly int AtomListComp = ExtentMask | PyConstants.AtomListComp;
    public static readonly int AtomLiteral = ExtentMask | PyConstants.AtomLiteral;
    public static readonly int AtomName = ExtentMask | PyConstants.AtomName;
    public static readonly int AtomSet = ExtentMask | PyConstants.AtomSet;
    public static readonly int AtomSetComp = ExtentMask | PyConstants.AtomSetComp;
    public static readonly int AtomStrings = ExtentMask | PyConstants.AtomStrings;
    public static readonly int AtomTuple = ExtentMask | PyConstants.AtomTuple;
    public static readonly int BinaryExpr = ExtentMask | PyConstants.BinaryExpr;
    public static readonly int EmbededExpr = ExtentMask | PyConstants.EmbededExpr;
    public static readonly int Exprs = ExtentMask | PyConstants.Exprs;
    public static readonly int FExprIf = ExtentMask | PyConstants.FExprIf;
    public static readonly int IfFExprElse = ExtentMask | PyConstants.IfFExprElse;

    public static readonly int StarBitwiseOr = ExtentMask | PyConstants.StarBitwiseOr;
    public static readonly int TypeHint = ExtentMask | PyConstants.TypeHint;
    public static readonly int UnaryExpr = ExtentMask | PyConstants.UnaryExpr;

    /// <summary>
    /// The Unsupported tags follow the same copy rule as the rest. Their values come from
    /// PyConstants like every other tag, and nothing in this class checks or treats them specially.
    /// </summary>
    public static readonly int UnsupportedExpr = ExtentMask | PyConstants.UnsupportedExpr;
    public static readonly int StarExprExpr = ExtentMask | PyConstants.StarExprExpr;

    public static readonly int StarExprStar = ExtentMask | PyConstants.StarExprStar;
    public static readonly int StarNamedExprs = ExtentMask | PyConstants.StarNamedExprs;
    public static readonly int StarNameExprNamed = ExtentMask | PyConstants.StarNameExprNamed;
    public static readonly int StarNameExprStar = ExtentMask | PyConstants.StarNameExprStar;
    public static readonly int YieldExprFrom = ExtentMask | PyConstants.YieldExprFrom;
    public static readonly int YieldExprStar = ExtentMask | PyConstants.YieldExprStar;
    public static readonly int DictComp = ExtentMask | PyConstants.DictComp;
    public static readonly int ListComp = ExtentMask | PyConstants.ListComp;
    public static readonly int SetComp = ExtentMask | PyConstants.SetComp;
    /// <summary>
    /// List, Set, Tuple and Dict here are int fields, not collection types. Callers read them as
    /// PyTaggedConstants.List and so on, which keeps them apart from collection types of the same
    /// short name in the caller's code.
    /// </summary>
    public static readonly int List = ExtentMask | PyConstants.List;
    public static readonly int LiteralSql = ExtentMask | PyConstants.LiteralSql;
    public static readonly int LitStringLiteral = ExtentMask | PyConstants.LitStringLiteral;
    public static readonly int LitStringOptBackSlash = ExtentMask | PyConstants.LitStringOptBackSlash;
    public static readonly int Set = ExtentMask | PyConstants.Set;
    public static readonly int Tuple = ExtentMask | PyConstants.Tuple;
    public static readonly int TupleExprSeq = ExtentMask | PyConstants.TupleExprSeq;

    /// <summary>
    /// The pattern tags are ordinary ints like the others. Being named Pattern or MappingPattern
    /// gives them no link to C# pattern-matching syntax, and they still cannot appear as constant
    /// patterns, because they are readonly rather than const.
    /// </summary>
    public static readonly int MaybePattern = ExtentMask | PyConstants.MaybePattern;
    public static readonly int MaybeSPattern = ExtentMask | PyConstants.MaybeSPattern;
    public static readonly int AsPatternCaptureTarget = ExtentMask | PyConstants.AsPatternCaptureTarget;
    public static readonly int Attr = ExtentMask | PyConstants.Attr;
    public static readonly int CapturePattern = ExtentMask | PyConstants.CapturePattern;
    public static readonly int CaseBlock = ExtentMask | PyConstants.CaseBlock;
    public static readonly int ClassPattern = ExtentMask | PyConstants.ClassPattern;
    public static readonly int CPLiteralPatternOrStr = ExtentMask | PyConstants.CPLiteralPatternOrStr;
    public static readonly int CPUnderscore = ExtentMask | PyConstants.CPUnderscore;
    public static readonly int DoubleStarPattern = ExtentMask | PyConstants.DoubleStarPattern;
    public static readonly int GroupPattern = ExtentMask | PyConstants.GroupPattern;
    public static readonly int Guard = ExtentMask | PyConstants.Guard;
    public static readonly int ItemsPattern = ExtentMask | PyConstants.ItemsPattern;
    public static readonly int KeyAttrPattern = ExtentMask | PyConstants.KeyAttrPattern;
    public static readonly int KeyValuePattern = ExtentMask | PyConstants.KeyValuePattern;
    public static readonly int KeywordPattern = ExtentMask | PyConstants.KeywordPattern;
    public static readonly int KeywordPatterns = ExtentMask | PyConstants.KeywordPatterns;
    public static readonly int KPLiteralPatternOrStr = ExtentMask | PyConstants.KPLiteralPatternOrStr;
    public static readonly int LiteralPatternOrStr = ExtentMask | PyConstants.LiteralPatternOrStr;
    public static readonly int MappingPattern = ExtentMask | PyConstants.MappingPattern;
    public static readonly int Match = ExtentMask | PyConstants.Match;
    public static readonly int MaybeSequencePattern = ExtentMask | PyConstants.MaybeSequencePattern;
    public static readonly int OpenSequencePattern = ExtentMask | PyConstants.OpenSequencePattern;
    public static readonly int OrPattern = ExtentMask | PyConstants.OrPattern;
    public static readonly int Pattern = ExtentMask | PyConstants.Pattern;
    public static readonly int PositionalPatterns = ExtentMask | PyConstants.PositionalPatterns;
    public static readonly int SubjectStarNamedExpr = ExtentMask | PyConstants.SubjectStarNamedExpr;
    public static readonly int ValuePattern = ExtentMask | PyConstants.ValuePattern;
    public static readonly int BMaybeSeqPattern = ExtentMask | PyConstants.BMaybeSeqPattern;
    public static readonly int POpenSeqPattern = ExtentMask | PyConstants.POpenSeqPattern;
    public static readonly int StarCapturePattern = ExtentMask | PyConstants.StarCapturePattern;
    public static readonly int StarWildcard = ExtentMask | PyConstants.StarWildcard;

    /// <summary>
    /// Block, Program and the slice tags read their sources the same way. No field in the class
    /// depends on another field's value, so any one line can be removed or added without changing
    /// the rest.
    /// </summary>
    public static readonly int Block = ExtentMask | PyConstants.Block;
    public static readonly int ColonExpr = ExtentMask | PyConstants.ColonExpr;
    public static readonly int Decorator = ExtentMask | PyConstants.Decorator;
    public static readonly int Decorators = ExtentMask | PyConstants.Decorators;
    public static readonly int Program = ExtentMask | PyConstants.Program;
    public static readonly int SliceColon = ExtentMask | PyConstants.SliceColon;
    public static readonly int SliceExpr = ExtentMask | PyConstants.SliceExpr;
    public static readonly int SliceExprSlice = ExtentMask | PyConstants.SliceExprSlice;
    public static readonly int SliceMultiple = ExtentMask | PyConstants.SliceMultiple;
    public static readonly int SliceSingle = ExtentMask | PyConstants.SliceSingle;
    public static readonly int SliceStarred = ExtentMask | PyConstants.SliceStarred;
    public static readonly int AnnotatedStars = ExtentMask | PyConstants.AnnotatedStars;
    public static readonly int AnnotatedYield = ExtentMask | PyConstants.AnnotatedYield;
    public static readonly int ArrowExpr = ExtentMask | PyConstants.ArrowExpr;
    public static readonly int FuncDef = ExtentMask | PyConstants.FuncDef;
    public static readonly int ElifStatElif = ExtentMask | PyConstants.ElifStatElif;
    public static readonly int ElifStatElse = ExtentMask | PyConstants.ElifStatElse;
    /// <summary>
    /// Else, For, While, Finally and, further down, Break, Continue, Return and Pass compile as
    /// identifiers because C# keywords are lowercase and case-sensitive. The lowercase spellings
    /// would need an @ prefix to be used as names.
    /// </summary>
    public static readonly int Else = ExtentMask | PyConstants.Else;
    public static readonly int IfElif = ExtentMask | PyConstants.IfElif;
    public static readonly int IfElse = ExtentMask | PyConstants.IfElse;
    public static readonly int ClassDef = ExtentMask | PyConstants.ClassDef;
    public static readonly int For = ExtentMask | PyConstants.For;
    public static readonly int While = ExtentMask | PyConstants.While;
    public static readonly int Finally = ExtentMask | PyConstants.Finally;
    public static readonly int TryExcepts = ExtentMask | PyConstants.TryExcepts;
    public static readonly int TryExceptStar = ExtentMask | PyConstants.TryExceptStar;
    public static readonly int TryFinally = ExtentMask | PyConstants.TryFinally;
    public static readonly int AsStarTarget = ExtentMask | PyConstants.AsStarTarget;
    public static readonly int WithComma = ExtentMask | PyConstants.WithComma;
    public static readonly int WithItem = ExtentMask | PyConstants.WithItem;
    public static readonly int WithPar = ExtentMask | PyConstants.WithPar;
    public static readonly int Annotation = ExtentMask | PyConstants.Annotation;
    public static readonly int Default = ExtentMask | PyConstants.Default;
    public static readonly int Kwds = ExtentMask | PyConstants.Kwds;
    public static readonly int Param = ExtentMask | PyConstants.Param;
    public static readonly int ParamMaybeDefault = ExtentMask | PyConstants.ParamMaybeDefault;
    public static readonly int ParamMaybeDefaultComma = ExtentMask | PyConstants.ParamMaybeDefaultComma;
    public static readonly int ParamNoDefault = ExtentMask | PyConstants.ParamNoDefault;
    public static readonly int ParamNoDefaultComma = ExtentMask | PyConstants.ParamNoDefaultComma;
    public static readonly int ParamNoDefStarAnnotation = ExtentMask | PyConstants.ParamNoDefStarAnnotation;
    public static readonly int ParamNoDefStarAnnotationComma = ExtentMask | PyConstants.ParamNoDefStarAnnotationComma;
    public static readonly int ParamsNoDefault = ExtentMask | PyConstants.ParamsNoDefault;
    public static readonly int ParamsSlashNoDefault = ExtentMask | PyConstants.ParamsSlashNoDefault;
    public static readonly int ParamsSlashWithDefault = ExtentMask | PyConstants.ParamsSlashWithDefault;
    public static readonly int ParamsStarEtc = ExtentMask | PyConstants.ParamsStarEtc;
    public static readonly int ParamStarAnnotation = ExtentMask | PyConstants.ParamStarAnnotation;
    public static readonly int ParamsWithDefault = ExtentMask | PyConstants.ParamsWithDefault;
    public static readonly int ParamWithDefault = ExtentMask | PyConstants.ParamWithDefault;
    public static readonly int ParamWithDefaultComma = ExtentMask | PyConstants.ParamWithDefaultComma;
    public static readonly int SlashComma = ExtentMask | PyConstants.SlashComma;
    public static readonly int SlashLARPar = ExtentMask | PyConstants.SlashLARPar;
    public static readonly int SlashNoDefault = ExtentMask | PyConstants.SlashNoDefault;
    public static readonly int SlashWithDefault = ExtentMask | PyConstants.SlashWithDefault;
    public static readonly int StarAnnotation = ExtentMask | PyConstants.StarAnnotation;
    public static readonly int StarEtcKwds = ExtentMask | PyConstants.StarEtcKwds;
    public static readonly int StarEtcMaybeDefault = ExtentMask | PyConstants.StarEtcMaybeDefault;
    public static readonly int StarEtcNoDefault = ExtentMask | PyConstants.StarEtcNoDefault;
    public static readonly int StarEtcNoDefaultStar = ExtentMask | PyConstants.StarEtcNoDefaultStar;
    public static readonly int TypeCommentSuffixComma = ExtentMask | PyConstants.TypeCommentSuffixComma;
    public static readonly int TypeCommentSuffixSingle = ExtentMask | PyConstants.TypeCommentSuffixSingle;
    /// <summary>
    /// The assignment and annotation tags differ only by the source each line names. Copying a line
    /// and changing only the field name, but not the source, would give the new field the old
    /// field's value.
    /// </summary>
    public static readonly int AugAssign = ExtentMask | PyConstants.AugAssign;
    public static readonly int CommaExpr = ExtentMask | PyConstants.CommaExpr;
    public static readonly int AssignAnnotatedRhs = ExtentMask | PyConstants.AssignAnnotatedRhs;
    public static readonly int AssignAugAssign = ExtentMask | PyConstants.AssignAugAssign;
    public static readonly int AssignName = ExtentMask | PyConstants.AssignName;
    public static readonly int AssignSingle = ExtentMask | PyConstants.AssignSingle;
    public static readonly int AssignSingleSubs = ExtentMask | PyConstants.AssignSingleSubs;
    public static readonly int AssignStar = ExtentMask | PyConstants.AssignStar;
    public static readonly int StarTargetsAssign = ExtentMask | PyConstants.StarTargetsAssign;

    /// <summary>
    /// To add a tag, add one line of the same shape naming an existing PyConstants member. Where
    /// the line goes in the class changes neither its value nor any other field's value.
    /// </summary>
    public static readonly int AsName = ExtentMask | PyConstants.AsName;
    public static readonly int Except = ExtentMask | PyConstants.Except;
    public static readonly int Excepts = ExtentMask | PyConstants.Excepts;
    public static readonly int ExceptStarBlock = ExtentMask | PyConstants.ExceptStarBlock;
    public static readonly int ExprAsName = ExtentMask | PyConstants.ExprAsName;
    public static readonly int DotOrEllipsis = ExtentMask | PyConstants.DotOrEllipsis;
    public static readonly int DottedAsName = ExtentMask | PyConstants.DottedAsName;
    public static readonly int DottedName = ExtentMask | PyConstants.DottedName;
    public static readonly int ImportFromAsName = ExtentMask | PyConstants.ImportFromAsName;
    public static readonly int ImportFromAsNames = ExtentMask | PyConstants.ImportFromAsNames;
    public static readonly int ImportFromAsNameSeq = ExtentMask | PyConstants.ImportFromAsNameSeq;
    public static readonly int ImportFromAsNamesPSeq = ExtentMask | PyConstants.ImportFromAsNamesPSeq;
    public static readonly int ImportFromAsStar = ExtentMask | PyConstants.ImportFromAsStar;
    public static readonly int ImportFromDot = ExtentMask | PyConstants.ImportFromDot;
    public static readonly int ImportFromDotName = ExtentMask | PyConstants.ImportFromDotName;
    public static readonly int ImportName = ExtentMask | PyConstants.ImportName;

    /// <summary>
    /// OR sets bits without carrying, unlike addition. With a nonzero mask, a bit already set in
    /// the source would stay set rather than carry into the next bit. For example, source 6 with
    /// mask 2 gives 6 by OR but 8 by addition. With the zero mask, both would return the source
    /// unchanged.
    /// </summary>
    public static readonly int AssertStat = ExtentMask | PyConstants.AssertStat;
    public static readonly int Break = ExtentMask | PyConstants.Break;
    public static readonly int CommentStat = ExtentMask | PyConstants.CommentStat;
    public static readonly int Continue = ExtentMask | PyConstants.Continue;
    public static readonly int DelStat = ExtentMask | PyConstants.DelStat;
    public static readonly int EmptyStat = ExtentMask | PyConstants.EmptyStat;
    public static readonly int GlobalStat = ExtentMask | PyConstants.GlobalStat;
    public static readonly int GlobalStatName = ExtentMask | PyConstants.GlobalStatName;
    public static readonly int MigrationNote = ExtentMask | PyConstants.MigrationNote;
    public static readonly int NonLocalStat = ExtentMask | PyConstants.NonLocalStat;
    public static readonly int Pass = ExtentMask | PyConstants.Pass;
    public static readonly int Return = ExtentMask | PyConstants.Return;
    public static readonly int SimpleStat = ExtentMask | PyConstants.SimpleStat;
    public static readonly int StarExprs = ExtentMask | PyConstants.StarExprs;
    public static readonly int UnsupportedStat = ExtentMask | PyConstants.UnsupportedStat;
    public static readonly int YieldStat = ExtentMask | PyConstants.YieldStat;

    public static readonly int FromExpr = ExtentMask | PyConstants.FromExpr;
    public static readonly int Raise = ExtentMask | PyConstants.Raise;
    public static readonly int RaiseExpr = ExtentMask | PyConstants.RaiseExpr;

    /// <summary>
    /// Fields whose names begin with Test are declared and initialized exactly like every other
    /// field, and nothing in this class treats them differently.
    /// </summary>
    public static readonly int FuncCall = ExtentMask | PyConstants.FuncCall;
    public static readonly int TailArguments = ExtentMask | PyConstants.TailArguments;
    public static readonly int TailBSlices = ExtentMask | PyConstants.TailBSlices;
    public static readonly int TailDotName = ExtentMask | PyConstants.TailDotName;
    public static readonly int TailFuncCall = ExtentMask | PyConstants.TailFuncCall;
    public static readonly int TailGenExp = ExtentMask | PyConstants.TailGenExp;
    public static readonly int TestArguments = ExtentMask | PyConstants.TestArguments;
    public static readonly int TestDelStatNewLine = ExtentMask | PyConstants.TestDelStatNewLine;
    public static readonly int TestDelStatSemiColon = ExtentMask | PyConstants.TestDelStatSemiColon;
    public static readonly int TestTPrimaryDot = ExtentMask | PyConstants.TestTPrimaryDot;
    public static readonly int TestTPrimaryDotNameComma = ExtentMask | PyConstants.TestTPrimaryDotNameComma;
    public static readonly int TestTPrimarySuffixDot = ExtentMask | PyConstants.TestTPrimarySuffixDot;
    public static readonly int TestTPSDotNameLpar = ExtentMask | PyConstants.TestTPSDotNameLpar;

    /// <summary>
    /// The operator, literal and punctuation tags are copied from their sources like the rest. A
    /// tag here tells nothing about which operator or token it names beyond what its PyConstants
    /// source holds.
    /// </summary>
    public static readonly int AssignOperator = ExtentMask | PyConstants.AssignOperator;
    public static readonly int BinaryOperator = ExtentMask | PyConstants.BinaryOperator;
    public static readonly int CompareOperator = ExtentMask | PyConstants.CompareOperator;
    public static readonly int DotOrEllipsisPunctuator = ExtentMask | PyConstants.DotOrEllipsisPunctuator;
    public static readonly int FactorOperator = ExtentMask | PyConstants.FactorOperator;
    public static readonly int Literal = ExtentMask | PyConstants.Literal;
    public static readonly int LiteralString = ExtentMask | PyConstants.LiteralString;
    public static readonly int SumOperator = ExtentMask | PyConstants.SumOperator;
    public static readonly int TermOperator = ExtentMask | PyConstants.TermOperator;
    public static readonly int UnaryOperator = ExtentMask | PyConstants.UnaryOperator;

    public static readonly int MagicArgs = ExtentMask | PyConstants.MagicArgs;
    public static readonly int MagicName = ExtentMask | PyConstants.MagicName;

    public static readonly int LiteralLit = ExtentMask | PyConstants.LiteralLit;
    public static readonly int LiteralPattern = ExtentMask | PyConstants.LiteralPattern;

    /// <summary>
    /// And, Or, Await and Async are valid field names because their C# keyword forms, where they
    /// exist, are lowercase or contextual. Each still holds only its PyConstants source value.
    /// </summary>
    public static readonly int And = ExtentMask | PyConstants.And;
    public static readonly int Async = ExtentMask | PyConstants.Async;
    public static readonly int Await = ExtentMask | PyConstants.Await;
    public static readonly int Comma = ExtentMask | PyConstants.Comma;
    public static readonly int Dot = ExtentMask | PyConstants.Dot;
    public static readonly int IfKeyword = ExtentMask | PyConstants.IfKeyword;
    public static readonly int Keyword = ExtentMask | PyConstants.Keyword;
    public static readonly int LSString = ExtentMask | PyConstants.LSString;
    public static readonly int LString = ExtentMask | PyConstants.LString;
    public static readonly int Name = ExtentMask | PyConstants.Name;
    public static readonly int Operator = ExtentMask | PyConstants.Operator;
    public static readonly int Or = ExtentMask | PyConstants.Or;
    public static readonly int Pipe = ExtentMask | PyConstants.Pipe;
    public static readonly int Punctuator = ExtentMask | PyConstants.Punctuator;
    public static readonly int SemiColon = ExtentMask | PyConstants.SemiColon;
    public static readonly int Star = ExtentMask | PyConstants.Star;
    /// <summary>
    /// Some names here repeat earlier ones without a suffix, such as ArgExpr beside ArgExprExpr
    /// near the top. Each is a separate field reading its own source. C# rejects two fields with
    /// the same name in one class, so a duplicated line would not compile.
    /// </summary>
    public static readonly int ArgExpr = ExtentMask | PyConstants.ArgExpr;
    public static readonly int Args = ExtentMask | PyConstants.Args;
    public static readonly int KwargOrDoubleStar = ExtentMask | PyConstants.KwargOrDoubleStar;
    public static readonly int KwargOrStar = ExtentMask | PyConstants.KwargOrStar;
    public static readonly int Kwargs = ExtentMask | PyConstants.Kwargs;
    public static readonly int DelTarget = ExtentMask | PyConstants.DelTarget;
    public static readonly int DelTAtom = ExtentMask | PyConstants.DelTAtom;
    public static readonly int DelTAtomTargets = ExtentMask | PyConstants.DelTAtomTargets;
    public static readonly int SingleSubscriptAttributeTarget = ExtentMask | PyConstants.SingleSubscriptAttributeTarget;
    public static readonly int SingleTarget = ExtentMask | PyConstants.SingleTarget;
    public static readonly int StarAtom = ExtentMask | PyConstants.StarAtom;
    public static readonly int StarTargetsTupleSeq = ExtentMask | PyConstants.StarTargetsTupleSeq;
    public static readonly int StarTargets = ExtentMask | PyConstants.StarTargets;
    public static readonly int StarTarget = ExtentMask | PyConstants.StarTarget;
    public static readonly int TargetWithStarAtom = ExtentMask | PyConstants.TargetWithStarAtom;
    public static readonly int TPrimarySuffix = ExtentMask | PyConstants.TPrimarySuffix;
    public static readonly int DoubleStarKvpair = ExtentMask | PyConstants.DoubleStarKvpair;
    public static readonly int Primary = ExtentMask | PyConstants.Primary;
    public static readonly int LambdaParams = ExtentMask | PyConstants.LambdaParams;
    public static readonly int LambdaStarEtc = ExtentMask | PyConstants.LambdaStarEtc;
    public static readonly int GenExp = ExtentMask | PyConstants.GenExp;
    public static readonly int NamedExpr = ExtentMask | PyConstants.NamedExpr;
    public static readonly int Group = ExtentMask | PyConstants.Group;
    public static readonly int AtomElem = ExtentMask | PyConstants.AtomElem;
    public static readonly int Expr = ExtentMask | PyConstants.Expr;
    public static readonly int FExpr = ExtentMask | PyConstants.FExpr;
    public static readonly int StarExpr = ExtentMask | PyConstants.StarExpr;
    public static readonly int StarNamedExpr = ExtentMask | PyConstants.StarNamedExpr;
    public static readonly int YieldExpr = ExtentMask | PyConstants.YieldExpr;
    public static readonly int LitString = ExtentMask | PyConstants.LitString;
    public static readonly int MaybeStarPattern = ExtentMask | PyConstants.MaybeStarPattern;
    public static readonly int ClosedPattern = ExtentMask | PyConstants.ClosedPattern;
    public static readonly int KeyPattern = ExtentMask | PyConstants.KeyPattern;
    public static readonly int Patterns = ExtentMask | PyConstants.Patterns;
    public static readonly int SubjectExpr = ExtentMask | PyConstants.SubjectExpr;
    public static readonly int SequencePattern = ExtentMask | PyConstants.SequencePattern;
    public static readonly int StarPattern = ExtentMask | PyConstants.StarPattern;
    /// <summary>
    /// Atom, Slice and the other short names are separate fields with their own sources. They are
    /// not aggregates of the longer AtomX or SliceX tags, and their values may or may not relate to
    /// them, depending only on PyConstants.
    /// </summary>
    public static readonly int Atom = ExtentMask | PyConstants.Atom;
    public static readonly int Comment = ExtentMask | PyConstants.Comment;
    public static readonly int Compound = ExtentMask | PyConstants.Compound;
    public static readonly int Slice = ExtentMask | PyConstants.Slice;
    public static readonly int Slices = ExtentMask | PyConstants.Slices;
    public static readonly int SliceStarredExpr = ExtentMask | PyConstants.SliceStarredExpr;
    public static readonly int AnnotatedRhs = ExtentMask | PyConstants.AnnotatedRhs;
    public static readonly int FuncTypeComment = ExtentMask | PyConstants.FuncTypeComment;
    public static readonly int ElifStat = ExtentMask | PyConstants.ElifStat;
    public static readonly int If = ExtentMask | PyConstants.If;
    public static readonly int CompoundStat = ExtentMask | PyConstants.CompoundStat;
    public static readonly int Try = ExtentMask | PyConstants.Try;
    public static readonly int With = ExtentMask | PyConstants.With;
    public static readonly int ParamNoDefaultStarAnnotation = ExtentMask | PyConstants.ParamNoDefaultStarAnnotation;
    public static readonly int Params = ExtentMask | PyConstants.Params;
    public static readonly int SlashCommaOrSlash = ExtentMask | PyConstants.SlashCommaOrSlash;
    public static readonly int StarEtc = ExtentMask | PyConstants.StarEtc;
    public static readonly int TypeComment = ExtentMask | PyConstants.TypeComment;
    public static readonly int TypeCommentSuffix = ExtentMask | PyConstants.TypeCommentSuffix;
    public static readonly int Stat = ExtentMask | PyConstants.Stat;
    public static readonly int Assignment = ExtentMask | PyConstants.Assignment;
    public static readonly int Import = ExtentMask | PyConstants.Import;
    public static readonly int ImportFrom = ExtentMask | PyConstants.ImportFrom;
    public static readonly int ImportFromTargets = ExtentMask | PyConstants.ImportFromTargets;
    public static readonly int SmallStat = ExtentMask | PyConstants.SmallStat;
    /// <summary>
    /// Tail is the last initializer in the class. Once it has run, the type is initialized and
    /// every field keeps its value for the rest of the run.
    /// </summary>
    public static readonly int Tail = ExtentMask | PyConstants.Tail;
}
