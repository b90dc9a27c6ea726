/*
 * Republishes the Scala syntax and token kind numbers from SclConstants as a parallel set of
 * public static read-only integers, one per kind. Each field is a bitwise OR of the private
 * ExtentMask with the SclConstants member of the same name. Because ExtentMask is zero, each field
 * ends up numerically equal to its SclConstants counterpart, and the OR is the single place where
 * a shared bit pattern would be stamped onto every tag at once. The fields share no state beyond
 * that mask and never read each other, so they are filled once when the type is initialized and
 * callers need no particular order of access.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST;

/// <summary>
/// The attribute comes from System.Diagnostics.CodeAnalysis, which is why that namespace is
/// imported. Coverage tools that honor it skip the whole class, including the static field
/// initializers, so these assignments neither raise nor lower coverage figures.
/// </summary>
[ExcludeFromCodeCoverage]
public class SclTaggedConstants
{
    /// <summary>
    /// This is a private compile-time constant ORed into every tag below. At 0 it changes no bit: a
    /// SclConstants value of 37 gives 0 | 37, which is 37. Because it is const, its value is
    /// substituted where it is used, so changing it only takes effect once this class is
    /// recompiled.
    /// </summary>
    const int ExtentMask = 0;

    /// <summary>
    /// Each initializer reads only ExtentMask and one SclConstants member, never another field of
    /// this class, so the textual order of these declarations can change freely. If a new
    /// initializer read a field of this class declared further down, it would see 0, because static
    /// fields are assigned top to bottom and start at their default value.
    /// </summary>
    public static readonly int AccessModifierPrivate = ExtentMask | SclConstants.AccessModifierPrivate;

    /// <summary>
    /// These are static readonly rather than const, so each value is fixed during type
    /// initialization. That means they cannot appear where C# demands a constant expression, such
    /// as a plain case label or an attribute argument. Compare tags against them with ==, an if
    /// chain, or a pattern with a when guard instead.
    /// </summary>
    public static readonly int AccessModifierProtected = ExtentMask | SclConstants.AccessModifierProtected;

    /// <summary>
    /// AccessQualifierId and AccessQualifierThis read two distinct SclConstants members, so whether
    /// their tags differ depends entirely on SclConstants. Nothing in this class checks uniqueness,
    /// and two SclConstants members with the same number would produce two tags with the same
    /// number.
    /// </summary>
    public static readonly int AccessQualifierId = ExtentMask | SclConstants.AccessQualifierId;

    public static readonly int AccessQualifierThis = ExtentMask | SclConstants.AccessQualifierThis;

    /// <summary>
    /// If evaluating a SclConstants member throws during this class's initialization, the first
    /// access to any field here fails with TypeInitializationException. The runtime does not retry
    /// the initializer afterwards, so every later access to this class fails the same way.
    /// </summary>
    public static readonly int BindingId = ExtentMask | SclConstants.BindingId;

    public static readonly int BindingUnderscore = ExtentMask | SclConstants.BindingUnderscore;

    public static readonly int ImportSelectorId = ExtentMask | SclConstants.ImportSelectorId;

    /// <summary>
    /// The OR only ever adds bits and never clears them. If ExtentMask were 256, a field whose
    /// SclConstants value is 5 would become 261, while one whose value is 300 would stay 300
    /// because 300 already contains the 256 bit. Tags could then coincide with raw SclConstants
    /// numbers of other kinds.
    /// </summary>
    public static readonly int ImportSelectorLambdaId = ExtentMask | SclConstants.ImportSelectorLambdaId;

    public static readonly int ImportSelectorLambdaUnderscore = ExtentMask | SclConstants.ImportSelectorLambdaUnderscore;

    public static readonly int ImportSelectorUnderscore = ExtentMask | SclConstants.ImportSelectorUnderscore;

    public static readonly int ImportExprId = ExtentMask | SclConstants.ImportExprId;

    public static readonly int ImportExprImportSelector = ExtentMask | SclConstants.ImportExprImportSelector;

    public static readonly int ImportExprUnderscore = ExtentMask | SclConstants.ImportExprUnderscore;

    public static readonly int ImportSelectors = ExtentMask | SclConstants.ImportSelectors;

    /// <summary>
    /// Any comparison that mixes a value from this class with one from SclConstants holds only
    /// while ExtentMask is 0. With any other mask the two numbers for the same kind could differ.
    /// </summary>
    public static readonly int ModifierAccess = ExtentMask | SclConstants.ModifierAccess;

    public static readonly int ModifierLocal = ExtentMask | SclConstants.ModifierLocal;

    public static readonly int ModifierOverride = ExtentMask | SclConstants.ModifierOverride;

    public static readonly int Annotation = ExtentMask | SclConstants.Annotation;

    public static readonly int Bindings = ExtentMask | SclConstants.Bindings;

    public static readonly int ConstrAnnotation = ExtentMask | SclConstants.ConstrAnnotation;

    /// <summary>
    /// To add a kind, declare it in SclConstants and add a line here in the same form. The compiler
    /// checks that the referenced SclConstants member exists, so a member that is renamed or
    /// removed there breaks the build at the matching line here rather than failing at run time.
    /// </summary>
    public static readonly int Import = ExtentMask | SclConstants.Import;

    public static readonly int TemplateBody = ExtentMask | SclConstants.TemplateBody;

    public static readonly int TemplateStatDcl = ExtentMask | SclConstants.TemplateStatDcl;

    public static readonly int TemplateStatDef = ExtentMask | SclConstants.TemplateStatDef;

    public static readonly int TemplateStatExpr = ExtentMask | SclConstants.TemplateStatExpr;

    public static readonly int TemplateStatImport = ExtentMask | SclConstants.TemplateStatImport;

    /// <summary>
    /// The class has no static constructor, so the runtime may run these initializers at any point
    /// before the first access to a static field, not necessarily at that access. Code that depends
    /// on the initializers running at an exact moment cannot rely on that timing.
    /// </summary>
    public static readonly int ClassTemplateOptClassTemplate = ExtentMask | SclConstants.ClassTemplateOptClassTemplate;

    public static readonly int ClassTemplateOptTemplateBody = ExtentMask | SclConstants.ClassTemplateOptTemplateBody;

    public static readonly int ConstrExprConstrBlock = ExtentMask | SclConstants.ConstrExprConstrBlock;

    public static readonly int ConstrExprSelfInvocation = ExtentMask | SclConstants.ConstrExprSelfInvocation;

    public static readonly int SemiBlockStat = ExtentMask | SclConstants.SemiBlockStat;

    public static readonly int DclFunDcl = ExtentMask | SclConstants.DclFunDcl;

    public static readonly int DclTypeDcl = ExtentMask | SclConstants.DclTypeDcl;

    public static readonly int DclValDcl = ExtentMask | SclConstants.DclValDcl;

    public static readonly int DclVarDcl = ExtentMask | SclConstants.DclVarDcl;

    /// <summary>
    /// As readonly fields, these can be assigned only by their initializers or a static constructor
    /// of this class. After initialization, code elsewhere cannot change DefFunDef or any other
    /// tag, and a compile error results if it tries.
    /// </summary>
    public static readonly int DefFunDef = ExtentMask | SclConstants.DefFunDef;

    public static readonly int DefPatVarDef = ExtentMask | SclConstants.DefPatVarDef;

    public static readonly int DefTmplDef = ExtentMask | SclConstants.DefTmplDef;

    public static readonly int DefTypeDef = ExtentMask | SclConstants.DefTypeDef;

    public static readonly int FunDefConstrBlock = ExtentMask | SclConstants.FunDefConstrBlock;

    public static readonly int FunDefConstrExpr = ExtentMask | SclConstants.FunDefConstrExpr;

    public static readonly int FunDefBlock = ExtentMask | SclConstants.FunDefBlock;

    public static readonly int FunDefConstr = ExtentMask | SclConstants.FunDefConstr;

    public static readonly int FunDefExpr = ExtentMask | SclConstants.FunDefExpr;

    public static readonly int PatVarDefVal = ExtentMask | SclConstants.PatVarDefVal;

    public static readonly int PatVarDefVar = ExtentMask | SclConstants.PatVarDefVar;

    /// <summary>
    /// Every member is static and there are no instance members, so tags are read as
    /// SclTaggedConstants.ClassDef and so on. Creating an instance of the class gives access to
    /// nothing extra.
    /// </summary>
    public static readonly int ClassDef = ExtentMask | SclConstants.ClassDef;

    public static readonly int ClassParents = ExtentMask | SclConstants.ClassParents;

    public static readonly int ClassTemplate = ExtentMask | SclConstants.ClassTemplate;

    public static readonly int Constr = ExtentMask | SclConstants.Constr;

    public static readonly int ConstrBlock = ExtentMask | SclConstants.ConstrBlock;

    public static readonly int EarlyDef = ExtentMask | SclConstants.EarlyDef;

    public static readonly int EarlyDefs = ExtentMask | SclConstants.EarlyDefs;

    public static readonly int FunDcl = ExtentMask | SclConstants.FunDcl;

    public static readonly int FunSig = ExtentMask | SclConstants.FunSig;

    public static readonly int Notebook = ExtentMask | SclConstants.Notebook;

    public static readonly int ObjectDef = ExtentMask | SclConstants.ObjectDef;

    public static readonly int Package = ExtentMask | SclConstants.Package;

    public static readonly int PackageObject = ExtentMask | SclConstants.PackageObject;

    public static readonly int Packaging = ExtentMask | SclConstants.Packaging;

    public static readonly int PatDef = ExtentMask | SclConstants.PatDef;

    public static readonly int SelfInvocation = ExtentMask | SclConstants.SelfInvocation;

    public static readonly int TopStatSeq = ExtentMask | SclConstants.TopStatSeq;

    public static readonly int TraitDef = ExtentMask | SclConstants.TraitDef;

    public static readonly int TraitParents = ExtentMask | SclConstants.TraitParents;

    public static readonly int TraitTemplate = ExtentMask | SclConstants.TraitTemplate;

    public static readonly int TypeDcl = ExtentMask | SclConstants.TypeDcl;

    public static readonly int TypeDef = ExtentMask | SclConstants.TypeDef;

    public static readonly int Unit = ExtentMask | SclConstants.Unit;

    public static readonly int ValDcl = ExtentMask | SclConstants.ValDcl;

    public static readonly int VarDcl = ExtentMask | SclConstants.VarDcl;

    public static readonly int WithAnnotType = ExtentMask | SclConstants.WithAnnotType;

    public static readonly int TmplDefClassDef = ExtentMask | SclConstants.TmplDefClassDef;

    public static readonly int TmplDefObjectDef = ExtentMask | SclConstants.TmplDefObjectDef;

    public static readonly int TmplDefTraitDef = ExtentMask | SclConstants.TmplDefTraitDef;

    /// <summary>
    /// TopStatComment through TopStatTmplDef are six independent reads. Nothing in this class lets
    /// a caller test a tag against all of them at once, so such a check needs one comparison per
    /// field or a collection built from these values.
    /// </summary>
    public static readonly int TopStatComment = ExtentMask | SclConstants.TopStatComment;

    public static readonly int TopStatImport = ExtentMask | SclConstants.TopStatImport;

    public static readonly int TopStatPackageObject = ExtentMask | SclConstants.TopStatPackageObject;

    public static readonly int TopStatPackaging = ExtentMask | SclConstants.TopStatPackaging;

    public static readonly int TopStatScript = ExtentMask | SclConstants.TopStatScript;

    public static readonly int TopStatTmplDef = ExtentMask | SclConstants.TopStatTmplDef;

    public static readonly int TraitTemplateOptTemplateBody = ExtentMask | SclConstants.TraitTemplateOptTemplateBody;

    public static readonly int TraitTemplateOptTraitTemplate = ExtentMask | SclConstants.TraitTemplateOptTraitTemplate;

    public static readonly int VarDefIdsType = ExtentMask | SclConstants.VarDefIdsType;

    public static readonly int VarDefPatDef = ExtentMask | SclConstants.VarDefPatDef;

    public static readonly int ArgumentExprsBlockExpr = ExtentMask | SclConstants.ArgumentExprsBlockExpr;

    public static readonly int ArgumentExprsPostfixExpr = ExtentMask | SclConstants.ArgumentExprsPostfixExpr;

    public static readonly int BraceArgumentExprs = ExtentMask | SclConstants.BraceArgumentExprs;

    public static readonly int ExprsComma = ExtentMask | SclConstants.ExprsComma;

    public static readonly int ParArgumentExprs = ExtentMask | SclConstants.ParArgumentExprs;

    public static readonly int AscriptionAnnotation = ExtentMask | SclConstants.AscriptionAnnotation;

    public static readonly int AscriptionInfixType = ExtentMask | SclConstants.AscriptionInfixType;

    public static readonly int AscriptionUnderscoreAsterisk = ExtentMask | SclConstants.AscriptionUnderscoreAsterisk;

    /// <summary>
    /// A bitwise OR cannot overflow, so checked or unchecked context makes no difference here. A
    /// negative SclConstants value passes through unchanged while ExtentMask is 0; for example, 0 |
    /// -1 is -1.
    /// </summary>
    public static readonly int BinaryIdentExpr = ExtentMask | SclConstants.BinaryIdentExpr;

    public static readonly int BlockExprBlock = ExtentMask | SclConstants.BlockExprBlock;

    public static readonly int BlockExprBlockForLambda = ExtentMask | SclConstants.BlockExprBlockForLambda;

    public static readonly int BlockExprCaseClause = ExtentMask | SclConstants.BlockExprCaseClause;

    public static readonly int BlockStatDef = ExtentMask | SclConstants.BlockStatDef;

    public static readonly int BlockStatExpr1 = ExtentMask | SclConstants.BlockStatExpr1;

    public static readonly int BlockStatImport = ExtentMask | SclConstants.BlockStatImport;

    public static readonly int BlockStatTmplDef = ExtentMask | SclConstants.BlockStatTmplDef;

    public static readonly int DotIdTail = ExtentMask | SclConstants.DotIdTail;

    public static readonly int DotIdTailExprArgumentExpr = ExtentMask | SclConstants.DotIdTailExprArgumentExpr;

    public static readonly int DotIdTailExprDotId = ExtentMask | SclConstants.DotIdTailExprDotId;

    public static readonly int EnumeratorClauseBrace = ExtentMask | SclConstants.EnumeratorClauseBrace;

    public static readonly int EnumeratorClausePar = ExtentMask | SclConstants.EnumeratorClausePar;

    /// <summary>
    /// The runtime runs the type initializer once, and other threads that touch the class wait
    /// until it finishes. Concurrent readers of ForExpr1 or any sibling field therefore get
    /// assigned values rather than a partly filled set.
    /// </summary>
    public static readonly int ForExpr1 = ExtentMask | SclConstants.ForExpr1;

    public static readonly int ElseClause = ExtentMask | SclConstants.ElseClause;

    public static readonly int IfExpr1 = ExtentMask | SclConstants.IfExpr1;

    public static readonly int Expr1PostfixAscription = ExtentMask | SclConstants.Expr1PostfixAscription;

    public static readonly int Expr1PostfixExpr = ExtentMask | SclConstants.Expr1PostfixExpr;

    public static readonly int Expr1PostfixMatch = ExtentMask | SclConstants.Expr1PostfixMatch;

    public static readonly int ArgAssignExpr1 = ExtentMask | SclConstants.ArgAssignExpr1;

    public static readonly int DoExpr1 = ExtentMask | SclConstants.DoExpr1;

    public static readonly int IdAssignExpr1 = ExtentMask | SclConstants.IdAssignExpr1;

    public static readonly int ReturnExpr1 = ExtentMask | SclConstants.ReturnExpr1;

    public static readonly int ThrowExpr1 = ExtentMask | SclConstants.ThrowExpr1;

    public static readonly int WhileExpr1 = ExtentMask | SclConstants.WhileExpr1;

    public static readonly int CatchClause = ExtentMask | SclConstants.CatchClause;

    public static readonly int FinallyClause = ExtentMask | SclConstants.FinallyClause;

    public static readonly int TryExpr1 = ExtentMask | SclConstants.TryExpr1;

    public static readonly int TryClauseBlock = ExtentMask | SclConstants.TryClauseBlock;

    public static readonly int TryClauseExpr = ExtentMask | SclConstants.TryClauseExpr;

    public static readonly int ExprLambdaBindings = ExtentMask | SclConstants.ExprLambdaBindings;

    public static readonly int ExprLambdaId = ExtentMask | SclConstants.ExprLambdaId;

    public static readonly int ExprLambdaUnderscore = ExtentMask | SclConstants.ExprLambdaUnderscore;

    public static readonly int ExprExpr1 = ExtentMask | SclConstants.ExprExpr1;

    public static readonly int GeneratorGuard = ExtentMask | SclConstants.GeneratorGuard;

    public static readonly int GeneratorPattern1 = ExtentMask | SclConstants.GeneratorPattern1;

    /// <summary>
    /// BitNot, Negative, Not and Positive read four separate SclConstants members, and no combined
    /// mask for them is defined here. A test that should accept any of these four tags has to
    /// compare against each one.
    /// </summary>
    public static readonly int BitNot = ExtentMask | SclConstants.BitNot;

    public static readonly int Negative = ExtentMask | SclConstants.Negative;

    public static readonly int Not = ExtentMask | SclConstants.Not;

    public static readonly int Positive = ExtentMask | SclConstants.Positive;

    public static readonly int PrefixSimpleExpr = ExtentMask | SclConstants.PrefixSimpleExpr;

    public static readonly int Pattern1Id = ExtentMask | SclConstants.Pattern1Id;

    public static readonly int Pattern1Pattern2 = ExtentMask | SclConstants.Pattern1Pattern2;

    public static readonly int Pattern1Underscore = ExtentMask | SclConstants.Pattern1Underscore;

    public static readonly int Pattern2Id = ExtentMask | SclConstants.Pattern2Id;

    public static readonly int Pattern2Pattern3 = ExtentMask | SclConstants.Pattern2Pattern3;

    public static readonly int IdSimplePattern = ExtentMask | SclConstants.IdSimplePattern;

    public static readonly int Pattern3 = ExtentMask | SclConstants.Pattern3;

    public static readonly int PatternsPattern = ExtentMask | SclConstants.PatternsPattern;

    public static readonly int PatternsWildcard = ExtentMask | SclConstants.PatternsWildcard;

    public static readonly int CommaPatterns = ExtentMask | SclConstants.CommaPatterns;

    public static readonly int IdAt = ExtentMask | SclConstants.IdAt;

    public static readonly int Pattern = ExtentMask | SclConstants.Pattern;

    public static readonly int PatternsComma = ExtentMask | SclConstants.PatternsComma;

    public static readonly int SimplePatternLiteral = ExtentMask | SclConstants.SimplePatternLiteral;

    public static readonly int SimplePatternPatterns = ExtentMask | SclConstants.SimplePatternPatterns;

    public static readonly int SimplePatternStableId = ExtentMask | SclConstants.SimplePatternStableId;

    public static readonly int SimplePatternStableIdPatterns = ExtentMask | SclConstants.SimplePatternStableIdPatterns;

    /// <summary>
    /// Long names such as this one follow the same rule as the short ones: the field name is copied
    /// from the SclConstants member it reads. Keeping the two names identical is what lets readers
    /// map each tag to its source without looking it up.
    /// </summary>
    public static readonly int SimplePatternStableIdPatternsWildcard = ExtentMask | SclConstants.SimplePatternStableIdPatternsWildcard;

    public static readonly int SimplePatternUnderscore = ExtentMask | SclConstants.SimplePatternUnderscore;

    public static readonly int ResultExprBlockBindings = ExtentMask | SclConstants.ResultExprBlockBindings;

    public static readonly int ResultExprBlockCompoundTypeId = ExtentMask | SclConstants.ResultExprBlockCompoundTypeId;

    public static readonly int ResultExprBlockCompoundTypeUnderscore = ExtentMask | SclConstants.ResultExprBlockCompoundTypeUnderscore;

    public static readonly int ResultExprExpr1 = ExtentMask | SclConstants.ResultExprExpr1;

    public static readonly int Block = ExtentMask | SclConstants.Block;

    public static readonly int CaseClause = ExtentMask | SclConstants.CaseClause;

    public static readonly int CaseClauses = ExtentMask | SclConstants.CaseClauses;

    public static readonly int Enumerators = ExtentMask | SclConstants.Enumerators;

    public static readonly int Exprs = ExtentMask | SclConstants.Exprs;

    public static readonly int Generator = ExtentMask | SclConstants.Generator;

    public static readonly int Guard = ExtentMask | SclConstants.Guard;

    public static readonly int PostfixExpr = ExtentMask | SclConstants.PostfixExpr;

    public static readonly int SimpleExprDot = ExtentMask | SclConstants.SimpleExprDot;

    public static readonly int CallFunctionExpr = ExtentMask | SclConstants.CallFunctionExpr;

    public static readonly int SimpleExpr = ExtentMask | SclConstants.SimpleExpr;

    public static readonly int SingleExprBlockExpr = ExtentMask | SclConstants.SingleExprBlockExpr;

    public static readonly int SingleExprBraceExprLambda = ExtentMask | SclConstants.SingleExprBraceExprLambda;

    public static readonly int SingleExprLiteral = ExtentMask | SclConstants.SingleExprLiteral;

    public static readonly int SingleExprParExprs = ExtentMask | SclConstants.SingleExprParExprs;

    public static readonly int SingleExprPath = ExtentMask | SclConstants.SingleExprPath;

    public static readonly int SingleExprUnderscore = ExtentMask | SclConstants.SingleExprUnderscore;

    /// <summary>
    /// SingleSqlExpr sits among the SingleExpr-named fields but is built the same way as they are.
    /// It reads its own SclConstants member and is not derived from SingleExpr or any other field.
    /// </summary>
    public static readonly int SingleSqlExpr = ExtentMask | SclConstants.SingleSqlExpr;

    public static readonly int SingleExprNew = ExtentMask | SclConstants.SingleExprNew;

    public static readonly int SingleExprNewClassTemplate = ExtentMask | SclConstants.SingleExprNewClassTemplate;

    public static readonly int SingleExprNewTemplateBody = ExtentMask | SclConstants.SingleExprNewTemplateBody;

    public static readonly int TailCallFunction = ExtentMask | SclConstants.TailCallFunction;

    public static readonly int TailExprArgumentExprs = ExtentMask | SclConstants.TailExprArgumentExprs;

    public static readonly int TailExprDotId = ExtentMask | SclConstants.TailExprDotId;

    public static readonly int TailExprTypeArgs = ExtentMask | SclConstants.TailExprTypeArgs;

    public static readonly int TailExprUnderscore = ExtentMask | SclConstants.TailExprUnderscore;

    public static readonly int InterpolatedBlock = ExtentMask | SclConstants.InterpolatedBlock;

    public static readonly int InterpolatedId = ExtentMask | SclConstants.InterpolatedId;

    public static readonly int InterpolatedString = ExtentMask | SclConstants.InterpolatedString;

    public static readonly int Interpolation = ExtentMask | SclConstants.Interpolation;

    public static readonly int Path1Id = ExtentMask | SclConstants.Path1Id;

    public static readonly int Path1SuperId = ExtentMask | SclConstants.Path1SuperId;

    public static readonly int Path1This = ExtentMask | SclConstants.Path1This;

    public static readonly int Path = ExtentMask | SclConstants.Path;

    public static readonly int ClassQualifier = ExtentMask | SclConstants.ClassQualifier;

    public static readonly int Ids = ExtentMask | SclConstants.Ids;

    public static readonly int QualId = ExtentMask | SclConstants.QualId;

    public static readonly int StableId = ExtentMask | SclConstants.StableId;

    public static readonly int ClassParam = ExtentMask | SclConstants.ClassParam;

    public static readonly int ClassParamClause = ExtentMask | SclConstants.ClassParamClause;

    public static readonly int ClassParamClauses = ExtentMask | SclConstants.ClassParamClauses;

    public static readonly int ClassParams = ExtentMask | SclConstants.ClassParams;

    public static readonly int ImplicitClassParams = ExtentMask | SclConstants.ImplicitClassParams;

    public static readonly int CompoundTypeAnnotType = ExtentMask | SclConstants.CompoundTypeAnnotType;

    public static readonly int CompoundTypeRefinement = ExtentMask | SclConstants.CompoundTypeRefinement;

    public static readonly int ExistentialDclType = ExtentMask | SclConstants.ExistentialDclType;

    public static readonly int ExistentialDclVal = ExtentMask | SclConstants.ExistentialDclVal;

    public static readonly int FunctionArgTypesInfixType = ExtentMask | SclConstants.FunctionArgTypesInfixType;

    public static readonly int FunctionArgTypesParamTypes = ExtentMask | SclConstants.FunctionArgTypesParamTypes;

    public static readonly int RefineStatDcl = ExtentMask | SclConstants.RefineStatDcl;

    public static readonly int RefineStatType = ExtentMask | SclConstants.RefineStatType;

    public static readonly int AnnotType = ExtentMask | SclConstants.AnnotType;

    public static readonly int ColonType = ExtentMask | SclConstants.ColonType;

    public static readonly int ExistentialClause = ExtentMask | SclConstants.ExistentialClause;

    public static readonly int IdCompoundType = ExtentMask | SclConstants.IdCompoundType;

    public static readonly int InfixType = ExtentMask | SclConstants.InfixType;

    public static readonly int LowerType = ExtentMask | SclConstants.LowerType;

    public static readonly int Refinement = ExtentMask | SclConstants.Refinement;

    public static readonly int TypeArgs = ExtentMask | SclConstants.TypeArgs;

    public static readonly int TypeParamClause = ExtentMask | SclConstants.TypeParamClause;

    public static readonly int Types = ExtentMask | SclConstants.Types;

    public static readonly int UpperType = ExtentMask | SclConstants.UpperType;

    public static readonly int VariantTypeParam = ExtentMask | SclConstants.VariantTypeParam;

    public static readonly int ViewType = ExtentMask | SclConstants.ViewType;

    public static readonly int SelfTypeId = ExtentMask | SclConstants.SelfTypeId;

    public static readonly int SelfTypeThis = ExtentMask | SclConstants.SelfTypeThis;

    public static readonly int SimpleTypeId = ExtentMask | SclConstants.SimpleTypeId;

    public static readonly int SimpleTypePathType = ExtentMask | SclConstants.SimpleTypePathType;

    public static readonly int SimpleTypeStableId = ExtentMask | SclConstants.SimpleTypeStableId;

    public static readonly int SimpleTypeTypeArgs = ExtentMask | SclConstants.SimpleTypeTypeArgs;

    public static readonly int SimpleTypeTypeBound = ExtentMask | SclConstants.SimpleTypeTypeBound;

    public static readonly int SimpleTypeTypes = ExtentMask | SclConstants.SimpleTypeTypes;

    public static readonly int TypeParamId = ExtentMask | SclConstants.TypeParamId;

    public static readonly int TypeParamUnderscore = ExtentMask | SclConstants.TypeParamUnderscore;

    public static readonly int TypeFunctionArgTypes = ExtentMask | SclConstants.TypeFunctionArgTypes;

    public static readonly int TypeInfixType = ExtentMask | SclConstants.TypeInfixType;

    public static readonly int ParamTypeLambda = ExtentMask | SclConstants.ParamTypeLambda;

    public static readonly int ParamTypeType = ExtentMask | SclConstants.ParamTypeType;

    public static readonly int ParamTypeTypeAsterix = ExtentMask | SclConstants.ParamTypeTypeAsterix;

    public static readonly int AssignExpr = ExtentMask | SclConstants.AssignExpr;

    public static readonly int ColonParamType = ExtentMask | SclConstants.ColonParamType;

    public static readonly int FunTypeParamClause = ExtentMask | SclConstants.FunTypeParamClause;

    public static readonly int ImplicitParams = ExtentMask | SclConstants.ImplicitParams;

    public static readonly int Param = ExtentMask | SclConstants.Param;

    public static readonly int ParamClause = ExtentMask | SclConstants.ParamClause;

    public static readonly int ParamClauses = ExtentMask | SclConstants.ParamClauses;

    public static readonly int Params = ExtentMask | SclConstants.Params;

    /// <summary>
    /// Keyword, With, Comma, Dot, Punctuator, Semi, Vertical and the names that follow use the same
    /// form as the syntax-node tags above. Token kinds and node kinds therefore share one number
    /// space, spaced however SclConstants spaces them; with ExtentMask at 0, nothing in this class
    /// separates the two groups.
    /// </summary>
    public static readonly int Keyword = ExtentMask | SclConstants.Keyword;

    public static readonly int With = ExtentMask | SclConstants.With;

    public static readonly int Comma = ExtentMask | SclConstants.Comma;

    public static readonly int Dot = ExtentMask | SclConstants.Dot;

    public static readonly int Punctuator = ExtentMask | SclConstants.Punctuator;

    public static readonly int Semi = ExtentMask | SclConstants.Semi;

    public static readonly int Vertical = ExtentMask | SclConstants.Vertical;

    public static readonly int Ident = ExtentMask | SclConstants.Ident;

    public static readonly int ImplicitOrLazy = ExtentMask | SclConstants.ImplicitOrLazy;

    public static readonly int LiteralValue = ExtentMask | SclConstants.LiteralValue;

    public static readonly int LocalModifierKeyword = ExtentMask | SclConstants.LocalModifierKeyword;

    public static readonly int Operator = ExtentMask | SclConstants.Operator;

    public static readonly int PlusOrMinusOperator = ExtentMask | SclConstants.PlusOrMinusOperator;

    public static readonly int ValOrVar = ExtentMask | SclConstants.ValOrVar;

    /// <summary>
    /// From here to the end, the fields carry the shorter names, such as AccessModifier, Binding
    /// and ImportSelector, that also begin earlier names like AccessModifierPrivate or BindingId.
    /// Each is still read directly from SclConstants, so a short-named tag and the longer-named
    /// ones share no bits by construction here.
    /// </summary>
    public static readonly int AccessModifier = ExtentMask | SclConstants.AccessModifier;

    public static readonly int AccessQualifier = ExtentMask | SclConstants.AccessQualifier;

    public static readonly int Binding = ExtentMask | SclConstants.Binding;

    public static readonly int ImportSelector = ExtentMask | SclConstants.ImportSelector;

    public static readonly int ImportExpr = ExtentMask | SclConstants.ImportExpr;

    public static readonly int Modifier = ExtentMask | SclConstants.Modifier;

    public static readonly int TemplateStat = ExtentMask | SclConstants.TemplateStat;

    public static readonly int ClassTemplateOpt = ExtentMask | SclConstants.ClassTemplateOpt;

    public static readonly int ConstrExpr = ExtentMask | SclConstants.ConstrExpr;

    public static readonly int Dcl = ExtentMask | SclConstants.Dcl;

    public static readonly int Def = ExtentMask | SclConstants.Def;

    public static readonly int FunDefConstrClause = ExtentMask | SclConstants.FunDefConstrClause;

    public static readonly int FunDef = ExtentMask | SclConstants.FunDef;

    public static readonly int PatVarDef = ExtentMask | SclConstants.PatVarDef;

    public static readonly int TmplDef = ExtentMask | SclConstants.TmplDef;

    public static readonly int TopStat = ExtentMask | SclConstants.TopStat;

    public static readonly int TraitTemplateOpt = ExtentMask | SclConstants.TraitTemplateOpt;

    public static readonly int VarDef = ExtentMask | SclConstants.VarDef;

    public static readonly int ArgumentExprs = ExtentMask | SclConstants.ArgumentExprs;

    public static readonly int Ascription = ExtentMask | SclConstants.Ascription;

    public static readonly int BlockExpr = ExtentMask | SclConstants.BlockExpr;

    public static readonly int BlockStat = ExtentMask | SclConstants.BlockStat;

    public static readonly int DotIdTailExpr = ExtentMask | SclConstants.DotIdTailExpr;

    public static readonly int EnumeratorClause = ExtentMask | SclConstants.EnumeratorClause;

    /// <summary>
    /// Expr1 and the earlier fields whose names end in Expr1, such as IfExpr1, WhileExpr1 and
    /// TryExpr1, are separate reads. Renaming a field here does not rename its SclConstants source:
    /// the compiler checks only that the source exists, so keeping the names matched is left to
    /// whoever edits this class.
    /// </summary>
    public static readonly int Expr1 = ExtentMask | SclConstants.Expr1;

    public static readonly int TryClause = ExtentMask | SclConstants.TryClause;

    public static readonly int ExprLambda = ExtentMask | SclConstants.ExprLambda;

    public static readonly int Expr = ExtentMask | SclConstants.Expr;

    public static readonly int GeneratorClause = ExtentMask | SclConstants.GeneratorClause;

    public static readonly int PrefixOperatorExpr = ExtentMask | SclConstants.PrefixOperatorExpr;

    public static readonly int InfixExpr = ExtentMask | SclConstants.InfixExpr;

    public static readonly int PrefixExpr = ExtentMask | SclConstants.PrefixExpr;

    public static readonly int Pattern1 = ExtentMask | SclConstants.Pattern1;

    public static readonly int Pattern2 = ExtentMask | SclConstants.Pattern2;

    public static readonly int Patterns = ExtentMask | SclConstants.Patterns;

    public static readonly int SimplePattern = ExtentMask | SclConstants.SimplePattern;

    public static readonly int ResultExpr = ExtentMask | SclConstants.ResultExpr;

    /// <summary>
    /// ResultExprBlock and ResultExprBlockCompoundType stand beside the earlier
    /// ResultExprBlockBindings, ResultExprBlockCompoundTypeId and
    /// ResultExprBlockCompoundTypeUnderscore. All five are independent values, so none can be found
    /// from another by masking.
    /// </summary>
    public static readonly int ResultExprBlock = ExtentMask | SclConstants.ResultExprBlock;

    public static readonly int ResultExprBlockCompoundType = ExtentMask | SclConstants.ResultExprBlockCompoundType;

    public static readonly int SimpleExprBase = ExtentMask | SclConstants.SimpleExprBase;

    public static readonly int SingleExpr = ExtentMask | SclConstants.SingleExpr;

    public static readonly int SingleExprXmlExpr = ExtentMask | SclConstants.SingleExprXmlExpr;

    public static readonly int TailExpr = ExtentMask | SclConstants.TailExpr;

    public static readonly int InterpolationItem = ExtentMask | SclConstants.InterpolationItem;

    public static readonly int Compound = ExtentMask | SclConstants.Compound;

    public static readonly int Atom = ExtentMask | SclConstants.Atom;

    public static readonly int Path1 = ExtentMask | SclConstants.Path1;

    public static readonly int CompoundType = ExtentMask | SclConstants.CompoundType;

    public static readonly int ExistentialDcl = ExtentMask | SclConstants.ExistentialDcl;

    public static readonly int FunctionArgTypes = ExtentMask | SclConstants.FunctionArgTypes;

    public static readonly int RefineStat = ExtentMask | SclConstants.RefineStat;

    public static readonly int SelfType = ExtentMask | SclConstants.SelfType;

    public static readonly int SimpleType = ExtentMask | SclConstants.SimpleType;

    public static readonly int TypeParam = ExtentMask | SclConstants.TypeParam;

    public static readonly int Type = ExtentMask | SclConstants.Type;

    /// <summary>
    /// As with every field, while ExtentMask is 0 ParamType holds exactly SclConstants.ParamType.
    /// If that member were 42, this initializer computes 0 | 42, giving 42, and a node tagged with
    /// either class's value would compare equal under ==.
    /// </summary>
    public static readonly int ParamType = ExtentMask | SclConstants.ParamType;
}
