/*
 * Builds a per-instance dispatch table that maps SclConstants values to the instance methods that
 * prepare matchers. Each entry is a delegate that takes an ICompound and an IPrepareContext and
 * returns an IMatcher, bound to the processor being constructed. Every delegate is stored at the
 * index given by its constant, so any kind's preparer can be fetched from the array with one
 * indexed read instead of a chain of tests. The constructor allocates and fills the table in one
 * pass, and slots it does not name keep the array default of null. The Factory field is created by
 * its initializer, so it already exists when the constructor body runs.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Scala.AST.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// The field initializer runs before the constructor body, so every processor has its own
    /// factory before any delegate is bound. The field is public and not readonly, so outside code
    /// can replace the factory after construction, and the new one is the one seen by any code that
    /// reads the field later.
    /// </summary>
    public ASTMatcherFactory Factory = new();

    /// <summary>
    /// This constructor allocates the table and writes every slot that has a preparer, and nothing
    /// else in this file writes to it. The table is complete only after the constructor finishes.
    /// Each delegate captures this, so a processor's table always calls that same processor's
    /// methods. Because the class is abstract, this is always an instance of some derived type. Any
    /// preparer that is virtual and overridden there dispatches to the override.
    /// </summary>
    public MatcherProcessor() {
        // The length fixes the valid indices at 0 through 257. Every constant used below must fall
        // in that range. A constant of 258 or more, or a negative one, throws
        // IndexOutOfRangeException here, so no processor could be constructed at all. Assigning a
        // fresh array also replaces any table that was stored in the field before this point, for
        // example by a base constructor.
        functions = new Func<ICompound, IPrepareContext, IMatcher>[258];
        // The order of these assignments does not change the result as long as every constant has
        // a distinct value. If two constants share a value, the later line overwrites the earlier
        // delegate without any error. The earlier preparer would then never be reachable through
        // the table.
        functions[SclConstants.AccessModifierPrivate] = this.PrepareAccessModifierPrivateMatcher;
        functions[SclConstants.AccessModifierProtected] = this.PrepareAccessModifierProtectedMatcher;
        functions[SclConstants.AccessQualifierId] = this.PrepareAccessQualifierIdMatcher;
        functions[SclConstants.AccessQualifierThis] = this.PrepareAccessQualifierThisMatcher;
        functions[SclConstants.BindingId] = this.PrepareBindingIdMatcher;
        functions[SclConstants.BindingUnderscore] = this.PrepareBindingUnderscoreMatcher;
        functions[SclConstants.ImportSelectorId] = this.PrepareImportSelectorIdMatcher;
        functions[SclConstants.ImportSelectorLambdaId] = this.PrepareImportSelectorLambdaIdMatcher;
        functions[SclConstants.ImportSelectorLambdaUnderscore] = this.PrepareImportSelectorLambdaUnderscoreMatcher;
        functions[SclConstants.ImportSelectorUnderscore] = this.PrepareImportSelectorUnderscoreMatcher;
        // Each syntactic variant, such as the three import expression forms here, is stored under
        // its own constant and bound to its own method. The index alone therefore decides which
        // preparer a node kind resolves to.
        functions[SclConstants.ImportExprId] = this.PrepareImportExprIdMatcher;
        functions[SclConstants.ImportExprImportSelector] = this.PrepareImportExprImportSelectorMatcher;
        functions[SclConstants.ImportExprUnderscore] = this.PrepareImportExprUnderscoreMatcher;
        functions[SclConstants.ImportSelectors] = this.PrepareImportSelectorsMatcher;
        functions[SclConstants.ModifierAccess] = this.PrepareModifierAccessMatcher;
        functions[SclConstants.ModifierLocal] = this.PrepareModifierLocalMatcher;
        functions[SclConstants.ModifierOverride] = this.PrepareModifierOverrideMatcher;
        functions[SclConstants.Annotation] = this.PrepareAnnotationMatcher;
        functions[SclConstants.Bindings] = this.PrepareBindingsMatcher;
        functions[SclConstants.ConstrAnnotation] = this.PrepareConstrAnnotationMatcher;
        functions[SclConstants.Import] = this.PrepareImportMatcher;
        functions[SclConstants.TemplateBody] = this.PrepareTemplateBodyMatcher;
        // These lines create delegates but do not call them, so no preparer runs during
        // construction. Any instance state a preparer reads, such as Factory, is read when the
        // delegate is invoked, not when it is stored here.
        functions[SclConstants.TemplateStatDcl] = this.PrepareTemplateStatDclMatcher;
        functions[SclConstants.TemplateStatDef] = this.PrepareTemplateStatDefMatcher;
        functions[SclConstants.TemplateStatExpr] = this.PrepareTemplateStatExprMatcher;
        functions[SclConstants.TemplateStatImport] = this.PrepareTemplateStatImportMatcher;
        functions[SclConstants.ClassTemplateOptClassTemplate] = this.PrepareClassTemplateOptClassTemplateMatcher;
        functions[SclConstants.ClassTemplateOptTemplateBody] = this.PrepareClassTemplateOptTemplateBodyMatcher;
        functions[SclConstants.ConstrExprConstrBlock] = this.PrepareConstrExprConstrBlockMatcher;
        functions[SclConstants.ConstrExprSelfInvocation] = this.PrepareConstrExprSelfInvocationMatcher;
        functions[SclConstants.SemiBlockStat] = this.PrepareSemiBlockStatMatcher;
        functions[SclConstants.DclFunDcl] = this.PrepareDclFunDclMatcher;
        functions[SclConstants.DclTypeDcl] = this.PrepareDclTypeDclMatcher;
        functions[SclConstants.DclValDcl] = this.PrepareDclValDclMatcher;
        functions[SclConstants.DclVarDcl] = this.PrepareDclVarDclMatcher;
        functions[SclConstants.DefFunDef] = this.PrepareDefFunDefMatcher;
        functions[SclConstants.DefPatVarDef] = this.PrepareDefPatVarDefMatcher;
        functions[SclConstants.DefTmplDef] = this.PrepareDefTmplDefMatcher;
        functions[SclConstants.DefTypeDef] = this.PrepareDefTypeDefMatcher;
        functions[SclConstants.FunDefConstrBlock] = this.PrepareFunDefConstrBlockMatcher;
        functions[SclConstants.FunDefConstrExpr] = this.PrepareFunDefConstrExprMatcher;
        functions[SclConstants.FunDefBlock] = this.PrepareFunDefBlockMatcher;
        functions[SclConstants.FunDefConstr] = this.PrepareFunDefConstrMatcher;
        functions[SclConstants.FunDefExpr] = this.PrepareFunDefExprMatcher;
        functions[SclConstants.PatVarDefVal] = this.PreparePatVarDefValMatcher;
        functions[SclConstants.PatVarDefVar] = this.PreparePatVarDefVarMatcher;
        functions[SclConstants.ClassDef] = this.PrepareClassDefMatcher;
        functions[SclConstants.ClassParents] = this.PrepareClassParentsMatcher;
        functions[SclConstants.ClassTemplate] = this.PrepareClassTemplateMatcher;
        functions[SclConstants.Constr] = this.PrepareConstrMatcher;
        functions[SclConstants.ConstrBlock] = this.PrepareConstrBlockMatcher;
        functions[SclConstants.EarlyDef] = this.PrepareEarlyDefMatcher;
        functions[SclConstants.EarlyDefs] = this.PrepareEarlyDefsMatcher;
        functions[SclConstants.FunDcl] = this.PrepareFunDclMatcher;
        functions[SclConstants.FunSig] = this.PrepareFunSigMatcher;
        functions[SclConstants.Notebook] = this.PrepareNotebookMatcher;
        functions[SclConstants.ObjectDef] = this.PrepareObjectDefMatcher;
        functions[SclConstants.Package] = this.PreparePackageMatcher;
        functions[SclConstants.PackageObject] = this.PreparePackageObjectMatcher;
        functions[SclConstants.Packaging] = this.PreparePackagingMatcher;
        functions[SclConstants.PatDef] = this.PreparePatDefMatcher;
        functions[SclConstants.SelfInvocation] = this.PrepareSelfInvocationMatcher;
        functions[SclConstants.TopStatSeq] = this.PrepareTopStatSeqMatcher;
        functions[SclConstants.TraitDef] = this.PrepareTraitDefMatcher;
        functions[SclConstants.TraitParents] = this.PrepareTraitParentsMatcher;
        functions[SclConstants.TraitTemplate] = this.PrepareTraitTemplateMatcher;
        functions[SclConstants.TypeDcl] = this.PrepareTypeDclMatcher;
        functions[SclConstants.TypeDef] = this.PrepareTypeDefMatcher;
        functions[SclConstants.Unit] = this.PrepareUnitMatcher;
        functions[SclConstants.ValDcl] = this.PrepareValDclMatcher;
        functions[SclConstants.VarDcl] = this.PrepareVarDclMatcher;
        functions[SclConstants.WithAnnotType] = this.PrepareWithAnnotTypeMatcher;
        functions[SclConstants.TmplDefClassDef] = this.PrepareTmplDefClassDefMatcher;
        functions[SclConstants.TmplDefObjectDef] = this.PrepareTmplDefObjectDefMatcher;
        functions[SclConstants.TmplDefTraitDef] = this.PrepareTmplDefTraitDefMatcher;
        functions[SclConstants.TopStatComment] = this.PrepareTopStatCommentMatcher;
        functions[SclConstants.TopStatImport] = this.PrepareTopStatImportMatcher;
        functions[SclConstants.TopStatPackageObject] = this.PrepareTopStatPackageObjectMatcher;
        functions[SclConstants.TopStatPackaging] = this.PrepareTopStatPackagingMatcher;
        functions[SclConstants.TopStatScript] = this.PrepareTopStatScriptMatcher;
        functions[SclConstants.TopStatTmplDef] = this.PrepareTopStatTmplDefMatcher;
        functions[SclConstants.TraitTemplateOptTemplateBody] = this.PrepareTraitTemplateOptTemplateBodyMatcher;
        functions[SclConstants.TraitTemplateOptTraitTemplate] = this.PrepareTraitTemplateOptTraitTemplateMatcher;
        functions[SclConstants.VarDefIdsType] = this.PrepareVarDefIdsTypeMatcher;
        functions[SclConstants.VarDefPatDef] = this.PrepareVarDefPatDefMatcher;
        // Entries for related forms sit next to each other only for readability. The array has no
        // ordering or grouping rule, and each slot is independent of its neighbours.
        functions[SclConstants.ArgumentExprsBlockExpr] = this.PrepareArgumentExprsBlockExprMatcher;
        functions[SclConstants.ArgumentExprsPostfixExpr] = this.PrepareArgumentExprsPostfixExprMatcher;
        functions[SclConstants.BraceArgumentExprs] = this.PrepareBraceArgumentExprsMatcher;
        functions[SclConstants.ExprsComma] = this.PrepareExprsCommaMatcher;
        functions[SclConstants.ParArgumentExprs] = this.PrepareParArgumentExprsMatcher;
        functions[SclConstants.AscriptionAnnotation] = this.PrepareAscriptionAnnotationMatcher;
        functions[SclConstants.AscriptionInfixType] = this.PrepareAscriptionInfixTypeMatcher;
        functions[SclConstants.AscriptionUnderscoreAsterisk] = this.PrepareAscriptionUnderscoreAsteriskMatcher;
        functions[SclConstants.BinaryIdentExpr] = this.PrepareBinaryIdentExprMatcher;
        functions[SclConstants.BlockExprBlock] = this.PrepareBlockExprBlockMatcher;
        functions[SclConstants.BlockExprBlockForLambda] = this.PrepareBlockExprBlockForLambdaMatcher;
        functions[SclConstants.BlockExprCaseClause] = this.PrepareBlockExprCaseClauseMatcher;
        functions[SclConstants.BlockStatDef] = this.PrepareBlockStatDefMatcher;
        functions[SclConstants.BlockStatExpr1] = this.PrepareBlockStatExpr1Matcher;
        functions[SclConstants.BlockStatImport] = this.PrepareBlockStatImportMatcher;
        functions[SclConstants.BlockStatTmplDef] = this.PrepareBlockStatTmplDefMatcher;
        functions[SclConstants.DotIdTail] = this.PrepareDotIdTailMatcher;
        functions[SclConstants.DotIdTailExprArgumentExpr] = this.PrepareDotIdTailExprArgumentExprMatcher;
        functions[SclConstants.DotIdTailExprDotId] = this.PrepareDotIdTailExprDotIdMatcher;
        functions[SclConstants.EnumeratorClauseBrace] = this.PrepareEnumeratorClauseBraceMatcher;
        functions[SclConstants.EnumeratorClausePar] = this.PrepareEnumeratorClauseParMatcher;
        functions[SclConstants.ForExpr1] = this.PrepareForExpr1Matcher;
        functions[SclConstants.ElseClause] = this.PrepareElseClauseMatcher;
        functions[SclConstants.IfExpr1] = this.PrepareIfExpr1Matcher;
        functions[SclConstants.Expr1PostfixAscription] = this.PrepareExpr1PostfixAscriptionMatcher;
        functions[SclConstants.Expr1PostfixExpr] = this.PrepareExpr1PostfixExprMatcher;
        functions[SclConstants.Expr1PostfixMatch] = this.PrepareExpr1PostfixMatchMatcher;
        functions[SclConstants.ArgAssignExpr1] = this.PrepareArgAssignExpr1Matcher;
        functions[SclConstants.DoExpr1] = this.PrepareDoExpr1Matcher;
        functions[SclConstants.IdAssignExpr1] = this.PrepareIdAssignExpr1Matcher;
        functions[SclConstants.ReturnExpr1] = this.PrepareReturnExpr1Matcher;
        functions[SclConstants.ThrowExpr1] = this.PrepareThrowExpr1Matcher;
        functions[SclConstants.WhileExpr1] = this.PrepareWhileExpr1Matcher;
        functions[SclConstants.CatchClause] = this.PrepareCatchClauseMatcher;
        functions[SclConstants.FinallyClause] = this.PrepareFinallyClauseMatcher;
        functions[SclConstants.TryExpr1] = this.PrepareTryExpr1Matcher;
        functions[SclConstants.TryClauseBlock] = this.PrepareTryClauseBlockMatcher;
        functions[SclConstants.TryClauseExpr] = this.PrepareTryClauseExprMatcher;
        functions[SclConstants.ExprLambdaBindings] = this.PrepareExprLambdaBindingsMatcher;
        functions[SclConstants.ExprLambdaId] = this.PrepareExprLambdaIdMatcher;
        functions[SclConstants.ExprLambdaUnderscore] = this.PrepareExprLambdaUnderscoreMatcher;
        functions[SclConstants.ExprExpr1] = this.PrepareExprExpr1Matcher;
        functions[SclConstants.GeneratorGuard] = this.PrepareGeneratorGuardMatcher;
        functions[SclConstants.GeneratorPattern1] = this.PrepareGeneratorPattern1Matcher;
        // Prefix-operator kinds each get a separate slot and a separate method. Sharing one
        // preparer between them would mean storing the same method group under several constants,
        // which the table also allows.
        functions[SclConstants.BitNot] = this.PrepareBitNotMatcher;
        functions[SclConstants.Negative] = this.PrepareNegativeMatcher;
        functions[SclConstants.Not] = this.PrepareNotMatcher;
        functions[SclConstants.Positive] = this.PreparePositiveMatcher;
        functions[SclConstants.PrefixSimpleExpr] = this.PreparePrefixSimpleExprMatcher;
        functions[SclConstants.Pattern1Id] = this.PreparePattern1IdMatcher;
        functions[SclConstants.Pattern1Pattern2] = this.PreparePattern1Pattern2Matcher;
        functions[SclConstants.Pattern1Underscore] = this.PreparePattern1UnderscoreMatcher;
        functions[SclConstants.Pattern2Id] = this.PreparePattern2IdMatcher;
        functions[SclConstants.Pattern2Pattern3] = this.PreparePattern2Pattern3Matcher;
        functions[SclConstants.IdSimplePattern] = this.PrepareIdSimplePatternMatcher;
        functions[SclConstants.Pattern3] = this.PreparePattern3Matcher;
        functions[SclConstants.PatternsPattern] = this.PreparePatternsPatternMatcher;
        functions[SclConstants.PatternsWildcard] = this.PreparePatternsWildcardMatcher;
        functions[SclConstants.CommaPatterns] = this.PrepareCommaPatternsMatcher;
        functions[SclConstants.IdAt] = this.PrepareIdAtMatcher;
        functions[SclConstants.Pattern] = this.PreparePatternMatcher;
        functions[SclConstants.PatternsComma] = this.PreparePatternsCommaMatcher;
        functions[SclConstants.SimplePatternLiteral] = this.PrepareSimplePatternLiteralMatcher;
        functions[SclConstants.SimplePatternPatterns] = this.PrepareSimplePatternPatternsMatcher;
        functions[SclConstants.SimplePatternStableId] = this.PrepareSimplePatternStableIdMatcher;
        functions[SclConstants.SimplePatternStableIdPatterns] = this.PrepareSimplePatternStableIdPatternsMatcher;
        functions[SclConstants.SimplePatternStableIdPatternsWildcard] = this.PrepareSimplePatternStableIdPatternsWildcardMatcher;
        functions[SclConstants.SimplePatternUnderscore] = this.PrepareSimplePatternUnderscoreMatcher;
        functions[SclConstants.ResultExprBlockBindings] = this.PrepareResultExprBlockBindingsMatcher;
        functions[SclConstants.ResultExprBlockCompoundTypeId] = this.PrepareResultExprBlockCompoundTypeIdMatcher;
        functions[SclConstants.ResultExprBlockCompoundTypeUnderscore] = this.PrepareResultExprBlockCompoundTypeUnderscoreMatcher;
        functions[SclConstants.ResultExprExpr1] = this.PrepareResultExprExpr1Matcher;
        // Each method-group conversion like this one creates a new delegate object every time a
        // processor is constructed. Every instance therefore carries its own set of delegates
        // rather than sharing a static table.
        functions[SclConstants.Block] = this.PrepareBlockMatcher;
        functions[SclConstants.CaseClause] = this.PrepareCaseClauseMatcher;
        functions[SclConstants.CaseClauses] = this.PrepareCaseClausesMatcher;
        functions[SclConstants.Enumerators] = this.PrepareEnumeratorsMatcher;
        functions[SclConstants.Exprs] = this.PrepareExprsMatcher;
        functions[SclConstants.Generator] = this.PrepareGeneratorMatcher;
        functions[SclConstants.Guard] = this.PrepareGuardMatcher;
        functions[SclConstants.PostfixExpr] = this.PreparePostfixExprMatcher;
        functions[SclConstants.SimpleExprDot] = this.PrepareSimpleExprDotMatcher;
        functions[SclConstants.CallFunctionExpr] = this.PrepareCallFunctionExprMatcher;
        functions[SclConstants.SimpleExpr] = this.PrepareSimpleExprMatcher;
        functions[SclConstants.SingleExprBlockExpr] = this.PrepareSingleExprBlockExprMatcher;
        functions[SclConstants.SingleExprBraceExprLambda] = this.PrepareSingleExprBraceExprLambdaMatcher;
        functions[SclConstants.SingleExprLiteral] = this.PrepareSingleExprLiteralMatcher;
        functions[SclConstants.SingleExprParExprs] = this.PrepareSingleExprParExprsMatcher;
        functions[SclConstants.SingleExprPath] = this.PrepareSingleExprPathMatcher;
        functions[SclConstants.SingleExprUnderscore] = this.PrepareSingleExprUnderscoreMatcher;
        functions[SclConstants.SingleSqlExpr] = this.PrepareSingleSqlExprMatcher;
        functions[SclConstants.SingleExprNew] = this.PrepareSingleExprNewMatcher;
        functions[SclConstants.SingleExprNewClassTemplate] = this.PrepareSingleExprNewClassTemplateMatcher;
        functions[SclConstants.SingleExprNewTemplateBody] = this.PrepareSingleExprNewTemplateBodyMatcher;
        functions[SclConstants.TailCallFunction] = this.PrepareTailCallFunctionMatcher;
        functions[SclConstants.TailExprArgumentExprs] = this.PrepareTailExprArgumentExprsMatcher;
        functions[SclConstants.TailExprDotId] = this.PrepareTailExprDotIdMatcher;
        functions[SclConstants.TailExprTypeArgs] = this.PrepareTailExprTypeArgsMatcher;
        functions[SclConstants.TailExprUnderscore] = this.PrepareTailExprUnderscoreMatcher;
        functions[SclConstants.InterpolatedBlock] = this.PrepareInterpolatedBlockMatcher;
        functions[SclConstants.InterpolatedId] = this.PrepareInterpolatedIdMatcher;
        functions[SclConstants.InterpolatedString] = this.PrepareInterpolatedStringMatcher;
        functions[SclConstants.Interpolation] = this.PrepareInterpolationMatcher;
        // The delegate type requires each Prepare method to accept exactly an ICompound and an
        // IPrepareContext and to return an IMatcher or a reference type convertible to it. A
        // method with any other signature fails at compile time on its assignment line, not when
        // the table is read.
        functions[SclConstants.Path1Id] = this.PreparePath1IdMatcher;
        functions[SclConstants.Path1SuperId] = this.PreparePath1SuperIdMatcher;
        functions[SclConstants.Path1This] = this.PreparePath1ThisMatcher;
        functions[SclConstants.Path] = this.PreparePathMatcher;
        functions[SclConstants.ClassQualifier] = this.PrepareClassQualifierMatcher;
        functions[SclConstants.Ids] = this.PrepareIdsMatcher;
        functions[SclConstants.QualId] = this.PrepareQualIdMatcher;
        functions[SclConstants.StableId] = this.PrepareStableIdMatcher;
        functions[SclConstants.ClassParam] = this.PrepareClassParamMatcher;
        functions[SclConstants.ClassParamClause] = this.PrepareClassParamClauseMatcher;
        functions[SclConstants.ClassParamClauses] = this.PrepareClassParamClausesMatcher;
        functions[SclConstants.ClassParams] = this.PrepareClassParamsMatcher;
        functions[SclConstants.ImplicitClassParams] = this.PrepareImplicitClassParamsMatcher;
        // Type-related kinds are registered like all the others, with no special handling. A new
        // node kind needs both a new constant below 258 and a line here; otherwise its slot stays
        // null.
        functions[SclConstants.CompoundTypeAnnotType] = this.PrepareCompoundTypeAnnotTypeMatcher;
        functions[SclConstants.CompoundTypeRefinement] = this.PrepareCompoundTypeRefinementMatcher;
        functions[SclConstants.ExistentialDclType] = this.PrepareExistentialDclTypeMatcher;
        functions[SclConstants.ExistentialDclVal] = this.PrepareExistentialDclValMatcher;
        functions[SclConstants.FunctionArgTypesInfixType] = this.PrepareFunctionArgTypesInfixTypeMatcher;
        functions[SclConstants.FunctionArgTypesParamTypes] = this.PrepareFunctionArgTypesParamTypesMatcher;
        functions[SclConstants.RefineStatDcl] = this.PrepareRefineStatDclMatcher;
        functions[SclConstants.RefineStatType] = this.PrepareRefineStatTypeMatcher;
        functions[SclConstants.AnnotType] = this.PrepareAnnotTypeMatcher;
        functions[SclConstants.ColonType] = this.PrepareColonTypeMatcher;
        functions[SclConstants.ExistentialClause] = this.PrepareExistentialClauseMatcher;
        functions[SclConstants.IdCompoundType] = this.PrepareIdCompoundTypeMatcher;
        functions[SclConstants.InfixType] = this.PrepareInfixTypeMatcher;
        functions[SclConstants.LowerType] = this.PrepareLowerTypeMatcher;
        functions[SclConstants.Refinement] = this.PrepareRefinementMatcher;
        functions[SclConstants.TypeArgs] = this.PrepareTypeArgsMatcher;
        functions[SclConstants.TypeParamClause] = this.PrepareTypeParamClauseMatcher;
        functions[SclConstants.Types] = this.PrepareTypesMatcher;
        functions[SclConstants.UpperType] = this.PrepareUpperTypeMatcher;
        functions[SclConstants.VariantTypeParam] = this.PrepareVariantTypeParamMatcher;
        functions[SclConstants.ViewType] = this.PrepareViewTypeMatcher;
        functions[SclConstants.SelfTypeId] = this.PrepareSelfTypeIdMatcher;
        functions[SclConstants.SelfTypeThis] = this.PrepareSelfTypeThisMatcher;
        functions[SclConstants.SimpleTypeId] = this.PrepareSimpleTypeIdMatcher;
        functions[SclConstants.SimpleTypePathType] = this.PrepareSimpleTypePathTypeMatcher;
        functions[SclConstants.SimpleTypeStableId] = this.PrepareSimpleTypeStableIdMatcher;
        functions[SclConstants.SimpleTypeTypeArgs] = this.PrepareSimpleTypeTypeArgsMatcher;
        functions[SclConstants.SimpleTypeTypeBound] = this.PrepareSimpleTypeTypeBoundMatcher;
        functions[SclConstants.SimpleTypeTypes] = this.PrepareSimpleTypeTypesMatcher;
        functions[SclConstants.TypeParamId] = this.PrepareTypeParamIdMatcher;
        functions[SclConstants.TypeParamUnderscore] = this.PrepareTypeParamUnderscoreMatcher;
        functions[SclConstants.TypeFunctionArgTypes] = this.PrepareTypeFunctionArgTypesMatcher;
        functions[SclConstants.TypeInfixType] = this.PrepareTypeInfixTypeMatcher;
        functions[SclConstants.ParamTypeLambda] = this.PrepareParamTypeLambdaMatcher;
        functions[SclConstants.ParamTypeType] = this.PrepareParamTypeTypeMatcher;
        functions[SclConstants.ParamTypeTypeAsterix] = this.PrepareParamTypeTypeAsterixMatcher;
        functions[SclConstants.AssignExpr] = this.PrepareAssignExprMatcher;
        functions[SclConstants.ColonParamType] = this.PrepareColonParamTypeMatcher;
        functions[SclConstants.FunTypeParamClause] = this.PrepareFunTypeParamClauseMatcher;
        functions[SclConstants.ImplicitParams] = this.PrepareImplicitParamsMatcher;
        functions[SclConstants.Param] = this.PrepareParamMatcher;
        functions[SclConstants.ParamClause] = this.PrepareParamClauseMatcher;
        functions[SclConstants.ParamClauses] = this.PrepareParamClausesMatcher;
        functions[SclConstants.Params] = this.PrepareParamsMatcher;
    }
}
