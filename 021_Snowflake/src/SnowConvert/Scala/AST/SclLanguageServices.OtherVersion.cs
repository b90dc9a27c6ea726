/*
 * Supplies the Scala-specific settings that the LanguageServices base reads through its overrides:
 * the language name, the comment markers, the line-end characters, a template reader, the
 * pretty-printer template and the printer itself. CreateLanguageSetup fills a LanguageSetup with
 * three views of the compound node kinds: tag sets in compoundSets, names by position in
 * compoundNames, and positions by name in compoundMap. compoundNames and compoundMap must agree
 * index for index. The static constructor creates Instance and then runs Init, which registers a
 * non-compound count of fourteen. The template is read once and then cached, and the printer is
 * reset whenever the base reports that the language set has changed.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Common.Text;
using Snowflake.SnowConvert.Scala.Tools.PrettyPrinter;

namespace Snowflake.SnowConvert.Scala.AST
{
    public partial class SclLanguageServices : LanguageServices
    {
        /// <summary>
        /// The language name is read from the static Scala member of this class, not from a string
        /// literal, so every use of the name stays tied to that one member.
        /// </summary>
        protected override string InitName => SclLanguageServices.Scala;

        /// <summary>
        /// Only one line-comment marker is registered. Text after "//" is the only line-comment
        /// form this language reports; a second marker would need another element in the array.
        /// </summary>
        protected override ImmutableArray<string> InitLineCommentMarks() =>
            ImmutableArray.Create("//");

        /// <summary>
        /// One start and end pair is given for block comments. The tuple names Start and End tell
        /// the base which string opens the comment and which closes it.
        /// </summary>
        protected override ImmutableArray<(string Start, string End)> InitBlockCommentMarks() =>
            ImmutableArray.Create(("/*", "*/"));

        /// <summary>
        /// The commented-AST marks reuse "//" for both the full mark and the start, and the end is
        /// null. Unlike the block-comment pair, this form therefore has no closing text.
        /// </summary>
        protected override (string FullMark, string Start, string End) InitCommentedAstMarks() =>
            ("//", "//", null);

        /// <summary>
        /// The character list holds carriage return, line feed, next line (U+0085), line separator
        /// (U+2028) and paragraph separator (U+2029). The two leading flags are passed to EolFinder
        /// as they stand.
        /// </summary>
        protected override EolFinder CreateEolFinder() =>
            new EolFinder(true, false, '\r', '\n', '\u0085', '\u2028', '\u2029');

        /// <summary>
        /// Builds the whole Scala LanguageSetup and returns a reference to the caller's own out
        /// argument. C# treats out parameters as scoped, so returning one by ref is only allowed
        /// because of [UnscopedRef]. The caller can use the call directly as a ref expression over
        /// the variable it passed. ExcludeFromCodeCoverage keeps this long table-building method
        /// out of coverage results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static ref LanguageServices.LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageServices.LanguageSetup setup)
        {
            // Each inner array is a set of tag constants. The first run holds one one-tag set per
            // compound, following the order of compoundNames, then one-tag sets for fourteen token
            // tags from Keyword to ValOrVar. Later sets group related tags, such as the two access
            // modifiers or the four Dcl forms, and some groups nest: for example, BitNot,
            // Negative, Not and Positive form a set alone, again with PrefixSimpleExpr, and again
            // with BinaryIdentExpr as well. An empty set follows the SingleExpr group. One long
            // set gathers the compound tags, and the next gathers the fourteen token tags.
            var compoundSets = new[] {
                new[] { SclTaggedConstants.AccessModifierPrivate },
                new[] { SclTaggedConstants.AccessModifierProtected },
                new[] { SclTaggedConstants.AccessQualifierId },
                new[] { SclTaggedConstants.AccessQualifierThis },
                new[] { SclTaggedConstants.BindingId },
                new[] { SclTaggedConstants.BindingUnderscore },
                new[] { SclTaggedConstants.ImportSelectorId },
                new[] { SclTaggedConstants.ImportSelectorLambdaId },
                new[] { SclTaggedConstants.ImportSelectorLambdaUnderscore },
                new[] { SclTaggedConstants.ImportSelectorUnderscore },
                new[] { SclTaggedConstants.ImportExprId },
                new[] { SclTaggedConstants.ImportExprImportSelector },
                new[] { SclTaggedConstants.ImportExprUnderscore },
                new[] { SclTaggedConstants.ImportSelectors },
                new[] { SclTaggedConstants.ModifierAccess },
                new[] { SclTaggedConstants.ModifierLocal },
                new[] { SclTaggedConstants.ModifierOverride },
                new[] { SclTaggedConstants.Annotation },
                new[] { SclTaggedConstants.Bindings },
                new[] { SclTaggedConstants.ConstrAnnotation },
                new[] { SclTaggedConstants.Import },
                new[] { SclTaggedConstants.TemplateBody },
                new[] { SclTaggedConstants.TemplateStatDcl },
                new[] { SclTaggedConstants.TemplateStatDef },
                new[] { SclTaggedConstants.TemplateStatExpr },
                new[] { SclTaggedConstants.TemplateStatImport },
                new[] { SclTaggedConstants.ClassTemplateOptClassTemplate },
                new[] { SclTaggedConstants.ClassTemplateOptTemplateBody },
                new[] { SclTaggedConstants.ConstrExprConstrBlock },
                new[] { SclTaggedConstants.ConstrExprSelfInvocation },
                new[] { SclTaggedConstants.SemiBlockStat },
                new[] { SclTaggedConstants.DclFunDcl },
                new[] { SclTaggedConstants.DclTypeDcl },
                new[] { SclTaggedConstants.DclValDcl },
                new[] { SclTaggedConstants.DclVarDcl },
                new[] { SclTaggedConstants.DefFunDef },
                new[] { SclTaggedConstants.DefPatVarDef },
                new[] { SclTaggedConstants.DefTmplDef },
                new[] { SclTaggedConstants.DefTypeDef },
                new[] { SclTaggedConstants.FunDefConstrBlock },
                new[] { SclTaggedConstants.FunDefConstrExpr },
                new[] { SclTaggedConstants.FunDefBlock },
                new[] { SclTaggedConstants.FunDefConstr },
                new[] { SclTaggedConstants.FunDefExpr },
                new[] { SclTaggedConstants.PatVarDefVal },
                new[] { SclTaggedConstants.PatVarDefVar },
                new[] { SclTaggedConstants.ClassDef },
                new[] { SclTaggedConstants.ClassParents },
                new[] { SclTaggedConstants.ClassTemplate },
                new[] { SclTaggedConstants.Constr },
                new[] { SclTaggedConstants.ConstrBlock },
                new[] { SclTaggedConstants.EarlyDef },
                new[] { SclTaggedConstants.EarlyDefs },
                new[] { SclTaggedConstants.FunDcl },
                new[] { SclTaggedConstants.FunSig },
                new[] { SclTaggedConstants.Notebook },
                new[] { SclTaggedConstants.ObjectDef },
                new[] { SclTaggedConstants.Package },
                new[] { SclTaggedConstants.PackageObject },
                new[] { SclTaggedConstants.Packaging },
                new[] { SclTaggedConstants.PatDef },
                new[] { SclTaggedConstants.SelfInvocation },
                new[] { SclTaggedConstants.TopStatSeq },
                new[] { SclTaggedConstants.TraitDef },
                new[] { SclTaggedConstants.TraitParents },
                new[] { SclTaggedConstants.TraitTemplate },
                new[] { SclTaggedConstants.TypeDcl },
                new[] { SclTaggedConstants.TypeDef },
                new[] { SclTaggedConstants.Unit },
                new[] { SclTaggedConstants.ValDcl },
                new[] { SclTaggedConstants.VarDcl },
                new[] { SclTaggedConstants.WithAnnotType },
                new[] { SclTaggedConstants.TmplDefClassDef },
                new[] { SclTaggedConstants.TmplDefObjectDef },
                new[] { SclTaggedConstants.TmplDefTraitDef },
                new[] { SclTaggedConstants.TopStatComment },
                new[] { SclTaggedConstants.TopStatImport },
                new[] { SclTaggedConstants.TopStatPackageObject },
                new[] { SclTaggedConstants.TopStatPackaging },
                new[] { SclTaggedConstants.TopStatScript },
                new[] { SclTaggedConstants.TopStatTmplDef },
                new[] { SclTaggedConstants.TraitTemplateOptTemplateBody },
                new[] { SclTaggedConstants.TraitTemplateOptTraitTemplate },
                new[] { SclTaggedConstants.VarDefIdsType },
                new[] { SclTaggedConstants.VarDefPatDef },
                new[] { SclTaggedConstants.ArgumentExprsBlockExpr },
                new[] { SclTaggedConstants.ArgumentExprsPostfixExpr },
                new[] { SclTaggedConstants.BraceArgumentExprs },
                new[] { SclTaggedConstants.ExprsComma },
                new[] { SclTaggedConstants.ParArgumentExprs },
                new[] { SclTaggedConstants.AscriptionAnnotation },
                new[] { SclTaggedConstants.AscriptionInfixType },
                new[] { SclTaggedConstants.AscriptionUnderscoreAsterisk },
                new[] { SclTaggedConstants.BinaryIdentExpr },
                new[] { SclTaggedConstants.BlockExprBlock },
                new[] { SclTaggedConstants.BlockExprBlockForLambda },
                new[] { SclTaggedConstants.BlockExprCaseClause },
                new[] { SclTaggedConstants.BlockStatDef },
                new[] { SclTaggedConstants.BlockStatExpr1 },
                new[] { SclTaggedConstants.BlockStatImport },
                new[] { SclTaggedConstants.BlockStatTmplDef },
                new[] { SclTaggedConstants.DotIdTail },
                new[] { SclTaggedConstants.DotIdTailExprArgumentExpr },
                new[] { SclTaggedConstants.DotIdTailExprDotId },
                new[] { SclTaggedConstants.EnumeratorClauseBrace },
                new[] { SclTaggedConstants.EnumeratorClausePar },
                new[] { SclTaggedConstants.ForExpr1 },
                new[] { SclTaggedConstants.ElseClause },
                new[] { SclTaggedConstants.IfExpr1 },
                new[] { SclTaggedConstants.Expr1PostfixAscription },
                new[] { SclTaggedConstants.Expr1PostfixExpr },
                new[] { SclTaggedConstants.Expr1PostfixMatch },
                new[] { SclTaggedConstants.ArgAssignExpr1 },
                new[] { SclTaggedConstants.DoExpr1 },
                new[] { SclTaggedConstants.IdAssignExpr1 },
                new[] { SclTaggedConstants.ReturnExpr1 },
                new[] { SclTaggedConstants.ThrowExpr1 },
                new[] { SclTaggedConstants.WhileExpr1 },
                new[] { SclTaggedConstants.CatchClause },
                new[] { SclTaggedConstants.FinallyClause },
                new[] { SclTaggedConstants.TryExpr1 },
                new[] { SclTaggedConstants.TryClauseBlock },
                new[] { SclTaggedConstants.TryClauseExpr },
                new[] { SclTaggedConstants.ExprLambdaBindings },
                new[] { SclTaggedConstants.ExprLambdaId },
                new[] { SclTaggedConstants.ExprLambdaUnderscore },
                new[] { SclTaggedConstants.ExprExpr1 },
                new[] { SclTaggedConstants.GeneratorGuard },
                new[] { SclTaggedConstants.GeneratorPattern1 },
                new[] { SclTaggedConstants.BitNot },
                new[] { SclTaggedConstants.Negative },
                new[] { SclTaggedConstants.Not },
                new[] { SclTaggedConstants.Positive },
                new[] { SclTaggedConstants.PrefixSimpleExpr },
                new[] { SclTaggedConstants.Pattern1Id },
                new[] { SclTaggedConstants.Pattern1Pattern2 },
                new[] { SclTaggedConstants.Pattern1Underscore },
                new[] { SclTaggedConstants.Pattern2Id },
                new[] { SclTaggedConstants.Pattern2Pattern3 },
                new[] { SclTaggedConstants.IdSimplePattern },
                new[] { SclTaggedConstants.Pattern3 },
                new[] { SclTaggedConstants.PatternsPattern },
                new[] { SclTaggedConstants.PatternsWildcard },
                new[] { SclTaggedConstants.CommaPatterns },
                new[] { SclTaggedConstants.IdAt },
                new[] { SclTaggedConstants.Pattern },
                new[] { SclTaggedConstants.PatternsComma },
                new[] { SclTaggedConstants.SimplePatternLiteral },
                new[] { SclTaggedConstants.SimplePatternPatterns },
                new[] { SclTaggedConstants.SimplePatternStableId },
                new[] { SclTaggedConstants.SimplePatternStableIdPatterns },
                new[] { SclTaggedConstants.SimplePatternStableIdPatternsWildcard },
                new[] { SclTaggedConstants.SimplePatternUnderscore },
                new[] { SclTaggedConstants.ResultExprBlockBindings },
                new[] { SclTaggedConstants.ResultExprBlockCompoundTypeId },
                new[] { SclTaggedConstants.ResultExprBlockCompoundTypeUnderscore },
                new[] { SclTaggedConstants.ResultExprExpr1 },
                new[] { SclTaggedConstants.Block },
                new[] { SclTaggedConstants.CaseClause },
                new[] { SclTaggedConstants.CaseClauses },
                new[] { SclTaggedConstants.Enumerators },
                new[] { SclTaggedConstants.Exprs },
                new[] { SclTaggedConstants.Generator },
                new[] { SclTaggedConstants.Guard },
                new[] { SclTaggedConstants.PostfixExpr },
                new[] { SclTaggedConstants.SimpleExprDot },
                new[] { SclTaggedConstants.CallFunctionExpr },
                new[] { SclTaggedConstants.SimpleExpr },
                new[] { SclTaggedConstants.SingleExprBlockExpr },
                new[] { SclTaggedConstants.SingleExprBraceExprLambda },
                new[] { SclTaggedConstants.SingleExprLiteral },
                new[] { SclTaggedConstants.SingleExprParExprs },
                new[] { SclTaggedConstants.SingleExprPath },
                new[] { SclTaggedConstants.SingleExprUnderscore },
                new[] { SclTaggedConstants.SingleExprNew },
                new[] { SclTaggedConstants.SingleExprNewClassTemplate },
                new[] { SclTaggedConstants.SingleExprNewTemplateBody },
                new[] { SclTaggedConstants.TailCallFunction },
                new[] { SclTaggedConstants.TailExprArgumentExprs },
                new[] { SclTaggedConstants.TailExprDotId },
                new[] { SclTaggedConstants.TailExprTypeArgs },
                new[] { SclTaggedConstants.TailExprUnderscore },
                new[] { SclTaggedConstants.InterpolatedBlock },
                new[] { SclTaggedConstants.InterpolatedId },
                new[] { SclTaggedConstants.InterpolatedString },
                new[] { SclTaggedConstants.Interpolation },
                new[] { SclTaggedConstants.Path1Id },
                new[] { SclTaggedConstants.Path1SuperId },
                new[] { SclTaggedConstants.Path1This },
                new[] { SclTaggedConstants.Path },
                new[] { SclTaggedConstants.ClassQualifier },
                new[] { SclTaggedConstants.Ids },
                new[] { SclTaggedConstants.QualId },
                new[] { SclTaggedConstants.StableId },
                new[] { SclTaggedConstants.ClassParam },
                new[] { SclTaggedConstants.ClassParamClause },
                new[] { SclTaggedConstants.ClassParamClauses },
                new[] { SclTaggedConstants.ClassParams },
                new[] { SclTaggedConstants.ImplicitClassParams },
                new[] { SclTaggedConstants.CompoundTypeAnnotType },
                new[] { SclTaggedConstants.CompoundTypeRefinement },
                new[] { SclTaggedConstants.ExistentialDclType },
                new[] { SclTaggedConstants.ExistentialDclVal },
                new[] { SclTaggedConstants.FunctionArgTypesInfixType },
                new[] { SclTaggedConstants.FunctionArgTypesParamTypes },
                new[] { SclTaggedConstants.RefineStatDcl },
                new[] { SclTaggedConstants.RefineStatType },
                new[] { SclTaggedConstants.AnnotType },
                new[] { SclTaggedConstants.ColonType },
                new[] { SclTaggedConstants.ExistentialClause },
                new[] { SclTaggedConstants.IdCompoundType },
                new[] { SclTaggedConstants.InfixType },
                new[] { SclTaggedConstants.LowerType },
                new[] { SclTaggedConstants.Refinement },
                new[] { SclTaggedConstants.TypeArgs },
                new[] { SclTaggedConstants.TypeParamClause },
                new[] { SclTaggedConstants.Types },
                new[] { SclTaggedConstants.UpperType },
                new[] { SclTaggedConstants.VariantTypeParam },
                new[] { SclTaggedConstants.ViewType },
                new[] { SclTaggedConstants.SelfTypeId },
                new[] { SclTaggedConstants.SelfTypeThis },
                new[] { SclTaggedConstants.SimpleTypeId },
                new[] { SclTaggedConstants.SimpleTypePathType },
                new[] { SclTaggedConstants.SimpleTypeStableId },
                new[] { SclTaggedConstants.SimpleTypeTypeArgs },
                new[] { SclTaggedConstants.SimpleTypeTypeBound },
                new[] { SclTaggedConstants.SimpleTypeTypes },
                new[] { SclTaggedConstants.TypeParamId },
                new[] { SclTaggedConstants.TypeParamUnderscore },
                new[] { SclTaggedConstants.TypeFunctionArgTypes },
                new[] { SclTaggedConstants.TypeInfixType },
                new[] { SclTaggedConstants.ParamTypeLambda },
                new[] { SclTaggedConstants.ParamTypeType },
                new[] { SclTaggedConstants.ParamTypeTypeAsterix },
                new[] { SclTaggedConstants.AssignExpr },
                new[] { SclTaggedConstants.ColonParamType },
                new[] { SclTaggedConstants.FunTypeParamClause },
                new[] { SclTaggedConstants.ImplicitParams },
                new[] { SclTaggedConstants.Param },
                new[] { SclTaggedConstants.ParamClause },
                new[] { SclTaggedConstants.ParamClauses },
                new[] { SclTaggedConstants.Params },
                new[] { SclTaggedConstants.Keyword },
                new[] { SclTaggedConstants.With },
                new[] { SclTaggedConstants.Comma },
                new[] { SclTaggedConstants.Dot },
                new[] { SclTaggedConstants.Punctuator },
                new[] { SclTaggedConstants.Semi },
                new[] { SclTaggedConstants.Vertical },
                new[] { SclTaggedConstants.Ident },
                new[] { SclTaggedConstants.ImplicitOrLazy },
                new[] { SclTaggedConstants.LiteralValue },
                new[] { SclTaggedConstants.LocalModifierKeyword },
                new[] { SclTaggedConstants.Operator },
                new[] { SclTaggedConstants.PlusOrMinusOperator },
                new[] { SclTaggedConstants.ValOrVar },
                new[] { SclTaggedConstants.AccessModifierPrivate, SclTaggedConstants.AccessModifierProtected },
                new[] { SclTaggedConstants.AccessQualifierId, SclTaggedConstants.AccessQualifierThis },
                new[] { SclTaggedConstants.BindingId, SclTaggedConstants.BindingUnderscore },
                new[] { SclTaggedConstants.ImportSelectorId, SclTaggedConstants.ImportSelectorLambdaId, SclTaggedConstants.ImportSelectorLambdaUnderscore, SclTaggedConstants.ImportSelectorUnderscore },
                new[] { SclTaggedConstants.ImportExprId, SclTaggedConstants.ImportExprImportSelector, SclTaggedConstants.ImportExprUnderscore },
                new[] { SclTaggedConstants.ModifierAccess, SclTaggedConstants.ModifierLocal, SclTaggedConstants.ModifierOverride },
                new[] { SclTaggedConstants.TemplateStatDcl, SclTaggedConstants.TemplateStatDef, SclTaggedConstants.TemplateStatExpr, SclTaggedConstants.TemplateStatImport },
                new[] { SclTaggedConstants.ClassTemplateOptClassTemplate, SclTaggedConstants.ClassTemplateOptTemplateBody },
                new[] { SclTaggedConstants.ConstrExprConstrBlock, SclTaggedConstants.ConstrExprSelfInvocation },
                new[] { SclTaggedConstants.DclFunDcl, SclTaggedConstants.DclTypeDcl, SclTaggedConstants.DclValDcl, SclTaggedConstants.DclVarDcl },
                new[] { SclTaggedConstants.DefFunDef, SclTaggedConstants.DefPatVarDef, SclTaggedConstants.DefTmplDef, SclTaggedConstants.DefTypeDef },
                new[] { SclTaggedConstants.FunDefConstrBlock, SclTaggedConstants.FunDefConstrExpr },
                new[] { SclTaggedConstants.FunDefBlock, SclTaggedConstants.FunDefConstr, SclTaggedConstants.FunDefExpr },
                new[] { SclTaggedConstants.PatVarDefVal, SclTaggedConstants.PatVarDefVar },
                new[] { SclTaggedConstants.TmplDefClassDef, SclTaggedConstants.TmplDefObjectDef, SclTaggedConstants.TmplDefTraitDef },
                new[] { SclTaggedConstants.TopStatComment, SclTaggedConstants.TopStatImport, SclTaggedConstants.TopStatPackageObject, SclTaggedConstants.TopStatPackaging, SclTaggedConstants.TopStatScript, SclTaggedConstants.TopStatTmplDef },
                new[] { SclTaggedConstants.TraitTemplateOptTemplateBody, SclTaggedConstants.TraitTemplateOptTraitTemplate },
                new[] { SclTaggedConstants.VarDefIdsType, SclTaggedConstants.VarDefPatDef },
                new[] { SclTaggedConstants.ArgumentExprsBlockExpr, SclTaggedConstants.ArgumentExprsPostfixExpr, SclTaggedConstants.BraceArgumentExprs, SclTaggedConstants.ParArgumentExprs },
                new[] { SclTaggedConstants.AscriptionAnnotation, SclTaggedConstants.AscriptionInfixType, SclTaggedConstants.AscriptionUnderscoreAsterisk },
                new[] { SclTaggedConstants.BlockExprBlock, SclTaggedConstants.BlockExprBlockForLambda, SclTaggedConstants.BlockExprCaseClause },
                new[] { SclTaggedConstants.BlockStatDef, SclTaggedConstants.BlockStatExpr1, SclTaggedConstants.BlockStatImport, SclTaggedConstants.BlockStatTmplDef },
                new[] { SclTaggedConstants.DotIdTailExprArgumentExpr, SclTaggedConstants.DotIdTailExprDotId },
                new[] { SclTaggedConstants.EnumeratorClauseBrace, SclTaggedConstants.EnumeratorClausePar },
                new[] { SclTaggedConstants.ForExpr1, SclTaggedConstants.IfExpr1, SclTaggedConstants.Expr1PostfixExpr, SclTaggedConstants.Expr1PostfixAscription, SclTaggedConstants.Expr1PostfixMatch, SclTaggedConstants.ArgAssignExpr1, SclTaggedConstants.DoExpr1, SclTaggedConstants.IdAssignExpr1, SclTaggedConstants.ReturnExpr1, SclTaggedConstants.ThrowExpr1, SclTaggedConstants.WhileExpr1, SclTaggedConstants.TryExpr1 },
                new[] { SclTaggedConstants.TryClauseBlock, SclTaggedConstants.TryClauseExpr },
                new[] { SclTaggedConstants.ExprLambdaBindings, SclTaggedConstants.ExprLambdaId, SclTaggedConstants.ExprLambdaUnderscore },
                new[] { SclTaggedConstants.ExprLambdaBindings, SclTaggedConstants.ExprLambdaId, SclTaggedConstants.ExprLambdaUnderscore, SclTaggedConstants.ExprExpr1 },
                new[] { SclTaggedConstants.GeneratorGuard, SclTaggedConstants.GeneratorPattern1 },
                new[] { SclTaggedConstants.BitNot, SclTaggedConstants.Negative, SclTaggedConstants.Not, SclTaggedConstants.Positive },
                new[] { SclTaggedConstants.BinaryIdentExpr, SclTaggedConstants.BitNot, SclTaggedConstants.Negative, SclTaggedConstants.Not, SclTaggedConstants.Positive, SclTaggedConstants.PrefixSimpleExpr },
                new[] { SclTaggedConstants.BitNot, SclTaggedConstants.Negative, SclTaggedConstants.Not, SclTaggedConstants.Positive, SclTaggedConstants.PrefixSimpleExpr },
                new[] { SclTaggedConstants.Pattern1Id, SclTaggedConstants.Pattern1Pattern2, SclTaggedConstants.Pattern1Underscore },
                new[] { SclTaggedConstants.Pattern2Id, SclTaggedConstants.Pattern2Pattern3 },
                new[] { SclTaggedConstants.PatternsPattern, SclTaggedConstants.PatternsWildcard },
                new[] { SclTaggedConstants.SimplePatternLiteral, SclTaggedConstants.SimplePatternPatterns, SclTaggedConstants.SimplePatternStableId, SclTaggedConstants.SimplePatternStableIdPatterns, SclTaggedConstants.SimplePatternStableIdPatternsWildcard, SclTaggedConstants.SimplePatternUnderscore },
                new[] { SclTaggedConstants.ResultExprBlockBindings, SclTaggedConstants.ResultExprBlockCompoundTypeId, SclTaggedConstants.ResultExprBlockCompoundTypeUnderscore, SclTaggedConstants.ResultExprExpr1 },
                new[] { SclTaggedConstants.ResultExprBlockBindings, SclTaggedConstants.ResultExprBlockCompoundTypeId, SclTaggedConstants.ResultExprBlockCompoundTypeUnderscore },
                new[] { SclTaggedConstants.ResultExprBlockCompoundTypeId, SclTaggedConstants.ResultExprBlockCompoundTypeUnderscore },
                new[] { SclTaggedConstants.CallFunctionExpr, SclTaggedConstants.SimpleExpr },
                new[] { SclTaggedConstants.SingleExprBlockExpr, SclTaggedConstants.SingleExprBraceExprLambda, SclTaggedConstants.SingleExprLiteral, SclTaggedConstants.SingleExprParExprs, SclTaggedConstants.SingleExprPath, SclTaggedConstants.SingleExprUnderscore, SclTaggedConstants.SingleExprNew, SclTaggedConstants.SingleExprNewClassTemplate, SclTaggedConstants.SingleExprNewTemplateBody, SclTaggedConstants.Interpolation },
                new int[] {  },
                new[] { SclTaggedConstants.TailCallFunction, SclTaggedConstants.TailExprArgumentExprs, SclTaggedConstants.TailExprDotId, SclTaggedConstants.TailExprTypeArgs, SclTaggedConstants.TailExprUnderscore },
                new[] { SclTaggedConstants.InterpolatedBlock, SclTaggedConstants.InterpolatedId, SclTaggedConstants.InterpolatedString },
                new[] { SclTaggedConstants.AccessModifierPrivate, SclTaggedConstants.AccessModifierProtected, SclTaggedConstants.AccessQualifierId, SclTaggedConstants.AccessQualifierThis, SclTaggedConstants.BindingId, SclTaggedConstants.BindingUnderscore, SclTaggedConstants.ImportSelectorId, SclTaggedConstants.ImportSelectorLambdaId, SclTaggedConstants.ImportSelectorLambdaUnderscore, SclTaggedConstants.ImportSelectorUnderscore, SclTaggedConstants.ImportExprId, SclTaggedConstants.ImportExprImportSelector, SclTaggedConstants.ImportExprUnderscore, SclTaggedConstants.ImportSelectors, SclTaggedConstants.ModifierAccess, SclTaggedConstants.ModifierLocal, SclTaggedConstants.ModifierOverride, SclTaggedConstants.Annotation, SclTaggedConstants.Bindings, SclTaggedConstants.ConstrAnnotation, SclTaggedConstants.Import, SclTaggedConstants.TemplateBody, SclTaggedConstants.TemplateStatDcl, SclTaggedConstants.TemplateStatDef, SclTaggedConstants.TemplateStatExpr, SclTaggedConstants.TemplateStatImport, SclTaggedConstants.ClassTemplateOptClassTemplate, SclTaggedConstants.ClassTemplateOptTemplateBody, SclTaggedConstants.ConstrExprConstrBlock, SclTaggedConstants.ConstrExprSelfInvocation, SclTaggedConstants.SemiBlockStat, SclTaggedConstants.DclFunDcl, SclTaggedConstants.DclTypeDcl, SclTaggedConstants.DclValDcl, SclTaggedConstants.DclVarDcl, SclTaggedConstants.DefFunDef, SclTaggedConstants.DefPatVarDef, SclTaggedConstants.DefTmplDef, SclTaggedConstants.DefTypeDef, SclTaggedConstants.FunDefConstrBlock, SclTaggedConstants.FunDefConstrExpr, SclTaggedConstants.FunDefBlock, SclTaggedConstants.FunDefConstr, SclTaggedConstants.FunDefExpr, SclTaggedConstants.PatVarDefVal, SclTaggedConstants.PatVarDefVar, SclTaggedConstants.ClassDef, SclTaggedConstants.ClassParents, SclTaggedConstants.ClassTemplate, SclTaggedConstants.Constr, SclTaggedConstants.ConstrBlock, SclTaggedConstants.EarlyDef, SclTaggedConstants.EarlyDefs, SclTaggedConstants.FunDcl, SclTaggedConstants.FunSig, SclTaggedConstants.Notebook, SclTaggedConstants.ObjectDef, SclTaggedConstants.Package, SclTaggedConstants.PackageObject, SclTaggedConstants.Packaging, SclTaggedConstants.PatDef, SclTaggedConstants.SelfInvocation, SclTaggedConstants.TopStatSeq, SclTaggedConstants.TraitDef, SclTaggedConstants.TraitParents, SclTaggedConstants.TraitTemplate, SclTaggedConstants.TypeDcl, SclTaggedConstants.TypeDef, SclTaggedConstants.Unit, SclTaggedConstants.ValDcl, SclTaggedConstants.VarDcl, SclTaggedConstants.WithAnnotType, SclTaggedConstants.TmplDefClassDef, SclTaggedConstants.TmplDefObjectDef, SclTaggedConstants.TmplDefTraitDef, SclTaggedConstants.TopStatComment, SclTaggedConstants.TopStatImport, SclTaggedConstants.TopStatPackageObject, SclTaggedConstants.TopStatPackaging, SclTaggedConstants.TopStatScript, SclTaggedConstants.TopStatTmplDef, SclTaggedConstants.TraitTemplateOptTemplateBody, SclTaggedConstants.TraitTemplateOptTraitTemplate, SclTaggedConstants.VarDefIdsType, SclTaggedConstants.VarDefPatDef, SclTaggedConstants.ArgumentExprsBlockExpr, SclTaggedConstants.ArgumentExprsPostfixExpr, SclTaggedConstants.BraceArgumentExprs, SclTaggedConstants.ExprsComma, SclTaggedConstants.ParArgumentExprs, SclTaggedConstants.AscriptionAnnotation, SclTaggedConstants.AscriptionInfixType, SclTaggedConstants.AscriptionUnderscoreAsterisk, SclTaggedConstants.BinaryIdentExpr, SclTaggedConstants.BlockExprBlock, SclTaggedConstants.BlockExprBlockForLambda, SclTaggedConstants.BlockExprCaseClause, SclTaggedConstants.BlockStatDef, SclTaggedConstants.BlockStatExpr1, SclTaggedConstants.BlockStatImport, SclTaggedConstants.BlockStatTmplDef, SclTaggedConstants.DotIdTail, SclTaggedConstants.DotIdTailExprArgumentExpr, SclTaggedConstants.DotIdTailExprDotId, SclTaggedConstants.EnumeratorClauseBrace, SclTaggedConstants.EnumeratorClausePar, SclTaggedConstants.ForExpr1, SclTaggedConstants.ElseClause, SclTaggedConstants.IfExpr1, SclTaggedConstants.Expr1PostfixExpr, SclTaggedConstants.Expr1PostfixAscription, SclTaggedConstants.Expr1PostfixMatch, SclTaggedConstants.ArgAssignExpr1, SclTaggedConstants.DoExpr1, SclTaggedConstants.IdAssignExpr1, SclTaggedConstants.ReturnExpr1, SclTaggedConstants.ThrowExpr1, SclTaggedConstants.WhileExpr1, SclTaggedConstants.CatchClause, SclTaggedConstants.FinallyClause, SclTaggedConstants.TryExpr1, SclTaggedConstants.TryClauseBlock, SclTaggedConstants.TryClauseExpr, SclTaggedConstants.ExprLambdaBindings, SclTaggedConstants.ExprLambdaId, SclTaggedConstants.ExprLambdaUnderscore, SclTaggedConstants.ExprExpr1, SclTaggedConstants.GeneratorGuard, SclTaggedConstants.GeneratorPattern1, SclTaggedConstants.BitNot, SclTaggedConstants.Negative, SclTaggedConstants.Not, SclTaggedConstants.Positive, SclTaggedConstants.PrefixSimpleExpr, SclTaggedConstants.Pattern1Id, SclTaggedConstants.Pattern1Pattern2, SclTaggedConstants.Pattern1Underscore, SclTaggedConstants.Pattern2Id, SclTaggedConstants.Pattern2Pattern3, SclTaggedConstants.IdSimplePattern, SclTaggedConstants.Pattern3, SclTaggedConstants.PatternsPattern, SclTaggedConstants.PatternsWildcard, SclTaggedConstants.CommaPatterns, SclTaggedConstants.IdAt, SclTaggedConstants.Pattern, SclTaggedConstants.PatternsComma, SclTaggedConstants.SimplePatternLiteral, SclTaggedConstants.SimplePatternPatterns, SclTaggedConstants.SimplePatternStableId, SclTaggedConstants.SimplePatternStableIdPatterns, SclTaggedConstants.SimplePatternStableIdPatternsWildcard, SclTaggedConstants.SimplePatternUnderscore, SclTaggedConstants.ResultExprBlockBindings, SclTaggedConstants.ResultExprBlockCompoundTypeId, SclTaggedConstants.ResultExprBlockCompoundTypeUnderscore, SclTaggedConstants.ResultExprExpr1, SclTaggedConstants.Block, SclTaggedConstants.CaseClause, SclTaggedConstants.CaseClauses, SclTaggedConstants.Enumerators, SclTaggedConstants.Exprs, SclTaggedConstants.Generator, SclTaggedConstants.Guard, SclTaggedConstants.PostfixExpr, SclTaggedConstants.SimpleExprDot, SclTaggedConstants.CallFunctionExpr, SclTaggedConstants.SimpleExpr, SclTaggedConstants.SingleExprBlockExpr, SclTaggedConstants.SingleExprBraceExprLambda, SclTaggedConstants.SingleExprLiteral, SclTaggedConstants.SingleExprParExprs, SclTaggedConstants.SingleExprPath, SclTaggedConstants.SingleExprUnderscore, SclTaggedConstants.SingleExprNew, SclTaggedConstants.SingleExprNewClassTemplate, SclTaggedConstants.SingleExprNewTemplateBody, SclTaggedConstants.TailCallFunction, SclTaggedConstants.TailExprArgumentExprs, SclTaggedConstants.TailExprDotId, SclTaggedConstants.TailExprTypeArgs, SclTaggedConstants.TailExprUnderscore, SclTaggedConstants.InterpolatedBlock, SclTaggedConstants.InterpolatedId, SclTaggedConstants.InterpolatedString, SclTaggedConstants.Interpolation, SclTaggedConstants.Path1Id, SclTaggedConstants.Path1SuperId, SclTaggedConstants.Path1This, SclTaggedConstants.StableId, SclTaggedConstants.Path, SclTaggedConstants.ClassQualifier, SclTaggedConstants.Ids, SclTaggedConstants.QualId, SclTaggedConstants.ClassParam, SclTaggedConstants.ClassParamClause, SclTaggedConstants.ClassParamClauses, SclTaggedConstants.ClassParams, SclTaggedConstants.ImplicitClassParams, SclTaggedConstants.CompoundTypeAnnotType, SclTaggedConstants.CompoundTypeRefinement, SclTaggedConstants.ExistentialDclType, SclTaggedConstants.ExistentialDclVal, SclTaggedConstants.FunctionArgTypesInfixType, SclTaggedConstants.FunctionArgTypesParamTypes, SclTaggedConstants.RefineStatDcl, SclTaggedConstants.RefineStatType, SclTaggedConstants.AnnotType, SclTaggedConstants.ColonType, SclTaggedConstants.ExistentialClause, SclTaggedConstants.IdCompoundType, SclTaggedConstants.InfixType, SclTaggedConstants.LowerType, SclTaggedConstants.Refinement, SclTaggedConstants.TypeArgs, SclTaggedConstants.TypeParamClause, SclTaggedConstants.Types, SclTaggedConstants.UpperType, SclTaggedConstants.VariantTypeParam, SclTaggedConstants.ViewType, SclTaggedConstants.SelfTypeId, SclTaggedConstants.SelfTypeThis, SclTaggedConstants.SimpleTypeId, SclTaggedConstants.SimpleTypePathType, SclTaggedConstants.SimpleTypeStableId, SclTaggedConstants.SimpleTypeTypeArgs, SclTaggedConstants.SimpleTypeTypeBound, SclTaggedConstants.SimpleTypeTypes, SclTaggedConstants.TypeParamId, SclTaggedConstants.TypeParamUnderscore, SclTaggedConstants.TypeFunctionArgTypes, SclTaggedConstants.TypeInfixType, SclTaggedConstants.ParamTypeLambda, SclTaggedConstants.ParamTypeType, SclTaggedConstants.ParamTypeTypeAsterix, SclTaggedConstants.AssignExpr, SclTaggedConstants.ColonParamType, SclTaggedConstants.FunTypeParamClause, SclTaggedConstants.ImplicitParams, SclTaggedConstants.Param, SclTaggedConstants.ParamClause, SclTaggedConstants.ParamClauses, SclTaggedConstants.Params },
                new[] { SclTaggedConstants.Keyword, SclTaggedConstants.With, SclTaggedConstants.Punctuator, SclTaggedConstants.Comma, SclTaggedConstants.Dot, SclTaggedConstants.Semi, SclTaggedConstants.Vertical, SclTaggedConstants.Ident, SclTaggedConstants.ImplicitOrLazy, SclTaggedConstants.LiteralValue, SclTaggedConstants.LocalModifierKeyword, SclTaggedConstants.Operator, SclTaggedConstants.PlusOrMinusOperator, SclTaggedConstants.ValOrVar },
                new[] { SclTaggedConstants.Path1Id, SclTaggedConstants.Path1SuperId, SclTaggedConstants.Path1This },
                new[] { SclTaggedConstants.CompoundTypeAnnotType, SclTaggedConstants.CompoundTypeRefinement },
                new[] { SclTaggedConstants.ExistentialDclType, SclTaggedConstants.ExistentialDclVal },
                new[] { SclTaggedConstants.FunctionArgTypesInfixType, SclTaggedConstants.FunctionArgTypesParamTypes },
                new[] { SclTaggedConstants.RefineStatDcl, SclTaggedConstants.RefineStatType },
                new[] { SclTaggedConstants.SelfTypeId, SclTaggedConstants.SelfTypeThis },
                new[] { SclTaggedConstants.SimpleTypeId, SclTaggedConstants.SimpleTypePathType, SclTaggedConstants.SimpleTypeStableId, SclTaggedConstants.SimpleTypeTypeArgs, SclTaggedConstants.SimpleTypeTypeBound, SclTaggedConstants.SimpleTypeTypes },
                new[] { SclTaggedConstants.TypeParamId, SclTaggedConstants.TypeParamUnderscore },
                new[] { SclTaggedConstants.TypeFunctionArgTypes, SclTaggedConstants.TypeInfixType },
                new[] { SclTaggedConstants.ParamTypeLambda, SclTaggedConstants.ParamTypeType, SclTaggedConstants.ParamTypeTypeAsterix }
            };

            // Nothing in this method fills this array, so the setup is built with a null
            // DescendantsInfo.
            int[] descendantsInfo = null;
            // Position i holds the name of compound i, and compoundMap below is the reverse
            // lookup. For example, compoundNames[17] is "Annotation" and the map gives
            // "Annotation" the value 17. Inserting a name in the middle shifts every later
            // position, and each shifted map value would then have to move with it.
            string[] compoundNames = {
                "AccessModifierPrivate",
                "AccessModifierProtected",
                "AccessQualifierId",
                "AccessQualifierThis",
                "BindingId",
                "BindingUnderscore",
                "ImportSelectorId",
                "ImportSelectorLambdaId",
                "ImportSelectorLambdaUnderscore",
                "ImportSelectorUnderscore",
                "ImportExprId",
                "ImportExprImportSelector",
                "ImportExprUnderscore",
                "ImportSelectors",
                "ModifierAccess",
                "ModifierLocal",
                "ModifierOverride",
                "Annotation",
                "Bindings",
                "ConstrAnnotation",
                "Import",
                "TemplateBody",
                "TemplateStatDcl",
                "TemplateStatDef",
                "TemplateStatExpr",
                "TemplateStatImport",
                "ClassTemplateOptClassTemplate",
                "ClassTemplateOptTemplateBody",
                "ConstrExprConstrBlock",
                "ConstrExprSelfInvocation",
                "SemiBlockStat",
                "DclFunDcl",
                "DclTypeDcl",
                "DclValDcl",
                "DclVarDcl",
                "DefFunDef",
                "DefPatVarDef",
                "DefTmplDef",
                "DefTypeDef",
                "FunDefConstrBlock",
                "FunDefConstrExpr",
                "FunDefBlock",
                "FunDefConstr",
                "FunDefExpr",
                "PatVarDefVal",
                "PatVarDefVar",
                "ClassDef",
                "ClassParents",
                "ClassTemplate",
                "Constr",
                "ConstrBlock",
                "EarlyDef",
                "EarlyDefs",
                "FunDcl",
                "FunSig",
                "Notebook",
                "ObjectDef",
                "Package",
                "PackageObject",
                "Packaging",
                "PatDef",
                "SelfInvocation",
                "TopStatSeq",
                "TraitDef",
                "TraitParents",
                "TraitTemplate",
                "TypeDcl",
                "TypeDef",
                "Unit",
                "ValDcl",
                "VarDcl",
                "WithAnnotType",
                "TmplDefClassDef",
                "TmplDefObjectDef",
                "TmplDefTraitDef",
                "TopStatComment",
                "TopStatImport",
                "TopStatPackageObject",
                "TopStatPackaging",
                "TopStatScript",
                "TopStatTmplDef",
                "TraitTemplateOptTemplateBody",
                "TraitTemplateOptTraitTemplate",
                "VarDefIdsType",
                "VarDefPatDef",
                "ArgumentExprsBlockExpr",
                "ArgumentExprsPostfixExpr",
                "BraceArgumentExprs",
                "ExprsComma",
                "ParArgumentExprs",
                "AscriptionAnnotation",
                "AscriptionInfixType",
                "AscriptionUnderscoreAsterisk",
                "BinaryIdentExpr",
                "BlockExprBlock",
                "BlockExprBlockForLambda",
                "BlockExprCaseClause",
                "BlockStatDef",
                "BlockStatExpr1",
                "BlockStatImport",
                "BlockStatTmplDef",
                "DotIdTail",
                "DotIdTailExprArgumentExpr",
                "DotIdTailExprDotId",
                "EnumeratorClauseBrace",
                "EnumeratorClausePar",
                "ForExpr1",
                "ElseClause",
                "IfExpr1",
                "Expr1PostfixAscription",
                "Expr1PostfixExpr",
                "Expr1PostfixMatch",
                "ArgAssignExpr1",
                "DoExpr1",
                "IdAssignExpr1",
                "ReturnExpr1",
                "ThrowExpr1",
                "WhileExpr1",
                "CatchClause",
                "FinallyClause",
                "TryExpr1",
                "TryClauseBlock",
                "TryClauseExpr",
                "ExprLambdaBindings",
                "ExprLambdaId",
                "ExprLambdaUnderscore",
                "ExprExpr1",
                "GeneratorGuard",
                "GeneratorPattern1",
                "BitNot",
                "Negative",
                "Not",
                "Positive",
                "PrefixSimpleExpr",
                "Pattern1Id",
                "Pattern1Pattern2",
                "Pattern1Underscore",
                "Pattern2Id",
                "Pattern2Pattern3",
                "IdSimplePattern",
                "Pattern3",
                "PatternsPattern",
                "PatternsWildcard",
                "CommaPatterns",
                "IdAt",
                "Pattern",
                "PatternsComma",
                "SimplePatternLiteral",
                "SimplePatternPatterns",
                "SimplePatternStableId",
                "SimplePatternStableIdPatterns",
                "SimplePatternStableIdPatternsWildcard",
                "SimplePatternUnderscore",
                "ResultExprBlockBindings",
                "ResultExprBlockCompoundTypeId",
                "ResultExprBlockCompoundTypeUnderscore",
                "ResultExprExpr1",
                "Block",
                "CaseClause",
                "CaseClauses",
                "Enumerators",
                "Exprs",
                "Generator",
                "Guard",
                "PostfixExpr",
                "SimpleExprDot",
                "CallFunctionExpr",
                "SimpleExpr",
                "SingleExprBlockExpr",
                "SingleExprBraceExprLambda",
                "SingleExprLiteral",
                "SingleExprParExprs",
                "SingleExprPath",
                "SingleExprUnderscore",
                "SingleExprNew",
                "SingleExprNewClassTemplate",
                "SingleExprNewTemplateBody",
                "TailCallFunction",
                "TailExprArgumentExprs",
                "TailExprDotId",
                "TailExprTypeArgs",
                "TailExprUnderscore",
                "InterpolatedBlock",
                "InterpolatedId",
                "InterpolatedString",
                "Interpolation",
                "Path1Id",
                "Path1SuperId",
                "Path1This",
                "Path",
                "ClassQualifier",
                "Ids",
                "QualId",
                "StableId",
                "ClassParam",
                "ClassParamClause",
                "ClassParamClauses",
                "ClassParams",
                "ImplicitClassParams",
                "CompoundTypeAnnotType",
                "CompoundTypeRefinement",
                "ExistentialDclType",
                "ExistentialDclVal",
                "FunctionArgTypesInfixType",
                "FunctionArgTypesParamTypes",
                "RefineStatDcl",
                "RefineStatType",
                "AnnotType",
                "ColonType",
                "ExistentialClause",
                "IdCompoundType",
                "InfixType",
                "LowerType",
                "Refinement",
                "TypeArgs",
                "TypeParamClause",
                "Types",
                "UpperType",
                "VariantTypeParam",
                "ViewType",
                "SelfTypeId",
                "SelfTypeThis",
                "SimpleTypeId",
                "SimpleTypePathType",
                "SimpleTypeStableId",
                "SimpleTypeTypeArgs",
                "SimpleTypeTypeBound",
                "SimpleTypeTypes",
                "TypeParamId",
                "TypeParamUnderscore",
                "TypeFunctionArgTypes",
                "TypeInfixType",
                "ParamTypeLambda",
                "ParamTypeType",
                "ParamTypeTypeAsterix",
                "AssignExpr",
                "ColonParamType",
                "FunTypeParamClause",
                "ImplicitParams",
                "Param",
                "ParamClause",
                "ParamClauses",
                "Params"
            };

            // Dictionary uses the default string comparer, which is ordinal and case-sensitive, so
            // "Annotation" is found and "annotation" is not. Add throws ArgumentException on a
            // repeated key, so listing a name twice stops the setup instead of overwriting the
            // earlier value.
            var compoundMap = new System.Collections.Generic.Dictionary<string, int>();
            // Index 0 starts the map, matching compoundNames[0]. The tags named
            // AccessModifierPrivate and AccessModifierProtected at 0 and 1 also appear together as
            // a two-tag set in compoundSets.
            compoundMap.Add("AccessModifierPrivate", 0);
            compoundMap.Add("AccessModifierProtected", 1);
            // AccessQualifierId and AccessQualifierThis, at 2 and 3, form another two-tag set in
            // compoundSets.
            compoundMap.Add("AccessQualifierId", 2);
            compoundMap.Add("AccessQualifierThis", 3);
            // BindingId and BindingUnderscore, at 4 and 5, are paired in one compoundSets entry.
            compoundMap.Add("BindingId", 4);
            compoundMap.Add("BindingUnderscore", 5);
            // Indices 6 to 9 name the four ImportSelector forms, which share a four-tag set.
            // ImportSelectors at 13 is not part of that set; it appears only as its own one-tag
            // set and in the long set.
            compoundMap.Add("ImportSelectorId", 6);
            compoundMap.Add("ImportSelectorLambdaId", 7);
            compoundMap.Add("ImportSelectorLambdaUnderscore", 8);
            compoundMap.Add("ImportSelectorUnderscore", 9);
            // Indices 10 to 12 name the three ImportExpr forms, which are grouped as a three-tag
            // set in compoundSets.
            compoundMap.Add("ImportExprId", 10);
            compoundMap.Add("ImportExprImportSelector", 11);
            compoundMap.Add("ImportExprUnderscore", 12);
            compoundMap.Add("ImportSelectors", 13);
            // ModifierAccess, ModifierLocal and ModifierOverride, at 14 to 16, make up a three-tag
            // set.
            compoundMap.Add("ModifierAccess", 14);
            compoundMap.Add("ModifierLocal", 15);
            compoundMap.Add("ModifierOverride", 16);
            // None of Annotation, Bindings, ConstrAnnotation, Import and TemplateBody, at 17 to
            // 21, sits in a smaller multi-tag set. They appear only as one-tag sets and in the
            // long set.
            compoundMap.Add("Annotation", 17);
            compoundMap.Add("Bindings", 18);
            compoundMap.Add("ConstrAnnotation", 19);
            compoundMap.Add("Import", 20);
            compoundMap.Add("TemplateBody", 21);
            // Indices 22 to 25 name the four TemplateStat forms, which are grouped together in
            // compoundSets.
            compoundMap.Add("TemplateStatDcl", 22);
            compoundMap.Add("TemplateStatDef", 23);
            compoundMap.Add("TemplateStatExpr", 24);
            compoundMap.Add("TemplateStatImport", 25);
            // The two ClassTemplateOpt forms at 26 and 27 make up one two-tag set.
            compoundMap.Add("ClassTemplateOptClassTemplate", 26);
            compoundMap.Add("ClassTemplateOptTemplateBody", 27);
            // ConstrExprConstrBlock and ConstrExprSelfInvocation, at 28 and 29, are paired.
            // SemiBlockStat at 30 belongs to no smaller group.
            compoundMap.Add("ConstrExprConstrBlock", 28);
            compoundMap.Add("ConstrExprSelfInvocation", 29);
            compoundMap.Add("SemiBlockStat", 30);
            // Indices 31 to 34 name the four Dcl forms (fun, type, val and var), which share one
            // four-tag set.
            compoundMap.Add("DclFunDcl", 31);
            compoundMap.Add("DclTypeDcl", 32);
            compoundMap.Add("DclValDcl", 33);
            compoundMap.Add("DclVarDcl", 34);
            // Indices 35 to 38 name the four Def forms, which are grouped as a four-tag set.
            compoundMap.Add("DefFunDef", 35);
            compoundMap.Add("DefPatVarDef", 36);
            compoundMap.Add("DefTmplDef", 37);
            compoundMap.Add("DefTypeDef", 38);
            // FunDefConstrBlock and FunDefConstrExpr, at 39 and 40, form their own pair. They are
            // kept apart from the FunDef set at 41 to 43, even though the names share a prefix.
            compoundMap.Add("FunDefConstrBlock", 39);
            compoundMap.Add("FunDefConstrExpr", 40);
            // FunDefBlock, FunDefConstr and FunDefExpr, at 41 to 43, make up a three-tag set.
            compoundMap.Add("FunDefBlock", 41);
            compoundMap.Add("FunDefConstr", 42);
            compoundMap.Add("FunDefExpr", 43);
            // PatVarDefVal and PatVarDefVar, at 44 and 45, are paired in compoundSets.
            compoundMap.Add("PatVarDefVal", 44);
            compoundMap.Add("PatVarDefVar", 45);
            // From ClassDef at 46 through WithAnnotType at 71, none of the names sits in a smaller
            // multi-tag set. Each appears only as its own one-tag set and in the long set.
            compoundMap.Add("ClassDef", 46);
            compoundMap.Add("ClassParents", 47);
            compoundMap.Add("ClassTemplate", 48);
            compoundMap.Add("Constr", 49);
            compoundMap.Add("ConstrBlock", 50);
            compoundMap.Add("EarlyDef", 51);
            compoundMap.Add("EarlyDefs", 52);
            compoundMap.Add("FunDcl", 53);
            compoundMap.Add("FunSig", 54);
            compoundMap.Add("Notebook", 55);
            compoundMap.Add("ObjectDef", 56);
            compoundMap.Add("Package", 57);
            compoundMap.Add("PackageObject", 58);
            compoundMap.Add("Packaging", 59);
            compoundMap.Add("PatDef", 60);
            compoundMap.Add("SelfInvocation", 61);
            compoundMap.Add("TopStatSeq", 62);
            compoundMap.Add("TraitDef", 63);
            compoundMap.Add("TraitParents", 64);
            compoundMap.Add("TraitTemplate", 65);
            compoundMap.Add("TypeDcl", 66);
            compoundMap.Add("TypeDef", 67);
            compoundMap.Add("Unit", 68);
            compoundMap.Add("ValDcl", 69);
            compoundMap.Add("VarDcl", 70);
            compoundMap.Add("WithAnnotType", 71);
            // The three TmplDef forms at 72 to 74 (class, object and trait) form one three-tag
            // set.
            compoundMap.Add("TmplDefClassDef", 72);
            compoundMap.Add("TmplDefObjectDef", 73);
            compoundMap.Add("TmplDefTraitDef", 74);
            // Indices 75 to 80 name the six TopStat forms, which are grouped as a six-tag set.
            compoundMap.Add("TopStatComment", 75);
            compoundMap.Add("TopStatImport", 76);
            compoundMap.Add("TopStatPackageObject", 77);
            compoundMap.Add("TopStatPackaging", 78);
            compoundMap.Add("TopStatScript", 79);
            compoundMap.Add("TopStatTmplDef", 80);
            // The two TraitTemplateOpt forms at 81 and 82 make up a pair.
            compoundMap.Add("TraitTemplateOptTemplateBody", 81);
            compoundMap.Add("TraitTemplateOptTraitTemplate", 82);
            // VarDefIdsType and VarDefPatDef, at 83 and 84, are paired.
            compoundMap.Add("VarDefIdsType", 83);
            compoundMap.Add("VarDefPatDef", 84);
            // The argument set in compoundSets holds the tags named at 85, 86, 87 and 89. It is
            // not a contiguous range, because ExprsComma at 88 is left out of it.
            compoundMap.Add("ArgumentExprsBlockExpr", 85);
            compoundMap.Add("ArgumentExprsPostfixExpr", 86);
            compoundMap.Add("BraceArgumentExprs", 87);
            // ExprsComma at 88 lies inside the argument range but is not in that four-tag set; it
            // has only its own one-tag set and the long set.
            compoundMap.Add("ExprsComma", 88);
            compoundMap.Add("ParArgumentExprs", 89);
            // The three Ascription forms at 90 to 92 form a three-tag set.
            compoundMap.Add("AscriptionAnnotation", 90);
            compoundMap.Add("AscriptionInfixType", 91);
            compoundMap.Add("AscriptionUnderscoreAsterisk", 92);
            // BinaryIdentExpr at 93 appears, away from its neighbours, in the six-tag set together
            // with the prefix operators and PrefixSimpleExpr at 129 to 133.
            compoundMap.Add("BinaryIdentExpr", 93);
            // BlockExprBlock, BlockExprBlockForLambda and BlockExprCaseClause, at 94 to 96, make
            // up a three-tag set.
            compoundMap.Add("BlockExprBlock", 94);
            compoundMap.Add("BlockExprBlockForLambda", 95);
            compoundMap.Add("BlockExprCaseClause", 96);
            // The four BlockStat forms at 97 to 100 share one four-tag set.
            compoundMap.Add("BlockStatDef", 97);
            compoundMap.Add("BlockStatExpr1", 98);
            compoundMap.Add("BlockStatImport", 99);
            compoundMap.Add("BlockStatTmplDef", 100);
            // DotIdTail at 101 is not in the pair formed by the two DotIdTailExpr forms at 102 and
            // 103.
            compoundMap.Add("DotIdTail", 101);
            compoundMap.Add("DotIdTailExprArgumentExpr", 102);
            compoundMap.Add("DotIdTailExprDotId", 103);
            // EnumeratorClauseBrace and EnumeratorClausePar, at 104 and 105, are paired.
            compoundMap.Add("EnumeratorClauseBrace", 104);
            compoundMap.Add("EnumeratorClausePar", 105);
            // ForExpr1 at 106 opens a twelve-tag set that holds 106, 108 to 117 and 120.
            // ElseClause at 107, CatchClause at 118 and FinallyClause at 119 are left out of it.
            compoundMap.Add("ForExpr1", 106);
            // ElseClause at 107 sits between two members of the twelve-tag set but is not one of
            // them.
            compoundMap.Add("ElseClause", 107);
            compoundMap.Add("IfExpr1", 108);
            // Expr1PostfixAscription takes 109 and Expr1PostfixExpr takes 110, matching their
            // positions in compoundNames. The twelve-tag set happens to list Expr1PostfixExpr
            // first.
            compoundMap.Add("Expr1PostfixAscription", 109);
            compoundMap.Add("Expr1PostfixExpr", 110);
            compoundMap.Add("Expr1PostfixMatch", 111);
            compoundMap.Add("ArgAssignExpr1", 112);
            compoundMap.Add("DoExpr1", 113);
            compoundMap.Add("IdAssignExpr1", 114);
            compoundMap.Add("ReturnExpr1", 115);
            compoundMap.Add("ThrowExpr1", 116);
            compoundMap.Add("WhileExpr1", 117);
            // CatchClause at 118 and FinallyClause at 119 appear in no smaller group. The next
            // value, TryExpr1 at 120, does belong to the twelve-tag set.
            compoundMap.Add("CatchClause", 118);
            compoundMap.Add("FinallyClause", 119);
            compoundMap.Add("TryExpr1", 120);
            // TryClauseBlock and TryClauseExpr, at 121 and 122, form a pair.
            compoundMap.Add("TryClauseBlock", 121);
            compoundMap.Add("TryClauseExpr", 122);
            // The three ExprLambda forms at 123 to 125 appear twice in compoundSets: once as a
            // three-tag set, and once as a four-tag set that also holds ExprExpr1 at 126.
            compoundMap.Add("ExprLambdaBindings", 123);
            compoundMap.Add("ExprLambdaId", 124);
            compoundMap.Add("ExprLambdaUnderscore", 125);
            // ExprExpr1 at 126 is a member only of the larger of the two lambda sets.
            compoundMap.Add("ExprExpr1", 126);
            // GeneratorGuard and GeneratorPattern1, at 127 and 128, are paired.
            compoundMap.Add("GeneratorGuard", 127);
            compoundMap.Add("GeneratorPattern1", 128);
            // BitNot, Negative, Not and Positive, at 129 to 132, appear in three nested sets: the
            // four alone, the four plus 133, and the four plus 133 and 93.
            compoundMap.Add("BitNot", 129);
            compoundMap.Add("Negative", 130);
            compoundMap.Add("Not", 131);
            compoundMap.Add("Positive", 132);
            // PrefixSimpleExpr at 133 joins the prefix operators in the five-tag and six-tag sets,
            // but not in the four-tag one.
            compoundMap.Add("PrefixSimpleExpr", 133);
            // Pattern1Id, Pattern1Pattern2 and Pattern1Underscore, at 134 to 136, form a three-tag
            // set.
            compoundMap.Add("Pattern1Id", 134);
            compoundMap.Add("Pattern1Pattern2", 135);
            compoundMap.Add("Pattern1Underscore", 136);
            // Pattern2Id and Pattern2Pattern3, at 137 and 138, are paired. IdSimplePattern at 139
            // and Pattern3 at 140 stay in no smaller group.
            compoundMap.Add("Pattern2Id", 137);
            compoundMap.Add("Pattern2Pattern3", 138);
            compoundMap.Add("IdSimplePattern", 139);
            compoundMap.Add("Pattern3", 140);
            // PatternsPattern and PatternsWildcard, at 141 and 142, make up a pair. CommaPatterns,
            // IdAt, Pattern and PatternsComma, at 143 to 146, sit in no smaller group.
            compoundMap.Add("PatternsPattern", 141);
            compoundMap.Add("PatternsWildcard", 142);
            compoundMap.Add("CommaPatterns", 143);
            compoundMap.Add("IdAt", 144);
            compoundMap.Add("Pattern", 145);
            compoundMap.Add("PatternsComma", 146);
            // The six SimplePattern forms at 147 to 152 share one six-tag set.
            compoundMap.Add("SimplePatternLiteral", 147);
            compoundMap.Add("SimplePatternPatterns", 148);
            compoundMap.Add("SimplePatternStableId", 149);
            compoundMap.Add("SimplePatternStableIdPatterns", 150);
            compoundMap.Add("SimplePatternStableIdPatternsWildcard", 151);
            compoundMap.Add("SimplePatternUnderscore", 152);
            // The ResultExpr forms at 153 to 156 appear in three nested sets: 153 to 156, 153 to
            // 155, and 154 to 155.
            compoundMap.Add("ResultExprBlockBindings", 153);
            compoundMap.Add("ResultExprBlockCompoundTypeId", 154);
            compoundMap.Add("ResultExprBlockCompoundTypeUnderscore", 155);
            // ResultExprExpr1 at 156 is in only the largest ResultExpr set. Block through
            // SimpleExprDot, at 157 to 165, then follow in no smaller group.
            compoundMap.Add("ResultExprExpr1", 156);
            compoundMap.Add("Block", 157);
            compoundMap.Add("CaseClause", 158);
            compoundMap.Add("CaseClauses", 159);
            compoundMap.Add("Enumerators", 160);
            compoundMap.Add("Exprs", 161);
            compoundMap.Add("Generator", 162);
            compoundMap.Add("Guard", 163);
            compoundMap.Add("PostfixExpr", 164);
            compoundMap.Add("SimpleExprDot", 165);
            // CallFunctionExpr and SimpleExpr, at 166 and 167, form a two-tag set.
            compoundMap.Add("CallFunctionExpr", 166);
            compoundMap.Add("SimpleExpr", 167);
            // The SingleExpr forms at 168 to 176 share a ten-tag set with Interpolation at 185. In
            // compoundSets, the empty set comes directly after that group.
            compoundMap.Add("SingleExprBlockExpr", 168);
            compoundMap.Add("SingleExprBraceExprLambda", 169);
            compoundMap.Add("SingleExprLiteral", 170);
            compoundMap.Add("SingleExprParExprs", 171);
            compoundMap.Add("SingleExprPath", 172);
            compoundMap.Add("SingleExprUnderscore", 173);
            compoundMap.Add("SingleExprNew", 174);
            compoundMap.Add("SingleExprNewClassTemplate", 175);
            compoundMap.Add("SingleExprNewTemplateBody", 176);
            // The five Tail forms at 177 to 181 form one set.
            compoundMap.Add("TailCallFunction", 177);
            compoundMap.Add("TailExprArgumentExprs", 178);
            compoundMap.Add("TailExprDotId", 179);
            compoundMap.Add("TailExprTypeArgs", 180);
            compoundMap.Add("TailExprUnderscore", 181);
            // InterpolatedBlock, InterpolatedId and InterpolatedString, at 182 to 184, form a
            // three-tag set. Interpolation at 185 is not part of it.
            compoundMap.Add("InterpolatedBlock", 182);
            compoundMap.Add("InterpolatedId", 183);
            compoundMap.Add("InterpolatedString", 184);
            // Interpolation at 185 is grouped with the SingleExpr set rather than with the
            // Interpolated set just before it.
            compoundMap.Add("Interpolation", 185);
            // Path1Id, Path1SuperId and Path1This, at 186 to 188, make up a three-tag set. Path
            // through ImplicitClassParams, at 189 to 198, sits in no smaller group.
            compoundMap.Add("Path1Id", 186);
            compoundMap.Add("Path1SuperId", 187);
            compoundMap.Add("Path1This", 188);
            compoundMap.Add("Path", 189);
            compoundMap.Add("ClassQualifier", 190);
            compoundMap.Add("Ids", 191);
            compoundMap.Add("QualId", 192);
            compoundMap.Add("StableId", 193);
            compoundMap.Add("ClassParam", 194);
            compoundMap.Add("ClassParamClause", 195);
            compoundMap.Add("ClassParamClauses", 196);
            compoundMap.Add("ClassParams", 197);
            compoundMap.Add("ImplicitClassParams", 198);
            // CompoundTypeAnnotType and CompoundTypeRefinement, at 199 and 200, are paired.
            compoundMap.Add("CompoundTypeAnnotType", 199);
            compoundMap.Add("CompoundTypeRefinement", 200);
            // ExistentialDclType and ExistentialDclVal, at 201 and 202, form a pair.
            compoundMap.Add("ExistentialDclType", 201);
            compoundMap.Add("ExistentialDclVal", 202);
            // The two FunctionArgTypes forms at 203 and 204 form a pair.
            compoundMap.Add("FunctionArgTypesInfixType", 203);
            compoundMap.Add("FunctionArgTypesParamTypes", 204);
            // RefineStatDcl and RefineStatType, at 205 and 206, are paired. AnnotType through
            // ViewType, at 207 to 219, then appear in no smaller group.
            compoundMap.Add("RefineStatDcl", 205);
            compoundMap.Add("RefineStatType", 206);
            compoundMap.Add("AnnotType", 207);
            compoundMap.Add("ColonType", 208);
            compoundMap.Add("ExistentialClause", 209);
            compoundMap.Add("IdCompoundType", 210);
            compoundMap.Add("InfixType", 211);
            compoundMap.Add("LowerType", 212);
            compoundMap.Add("Refinement", 213);
            compoundMap.Add("TypeArgs", 214);
            compoundMap.Add("TypeParamClause", 215);
            compoundMap.Add("Types", 216);
            compoundMap.Add("UpperType", 217);
            compoundMap.Add("VariantTypeParam", 218);
            compoundMap.Add("ViewType", 219);
            // SelfTypeId and SelfTypeThis, at 220 and 221, form a pair.
            compoundMap.Add("SelfTypeId", 220);
            compoundMap.Add("SelfTypeThis", 221);
            // The six SimpleType forms at 222 to 227 share a six-tag set.
            compoundMap.Add("SimpleTypeId", 222);
            compoundMap.Add("SimpleTypePathType", 223);
            compoundMap.Add("SimpleTypeStableId", 224);
            compoundMap.Add("SimpleTypeTypeArgs", 225);
            compoundMap.Add("SimpleTypeTypeBound", 226);
            compoundMap.Add("SimpleTypeTypes", 227);
            // TypeParamId and TypeParamUnderscore, at 228 and 229, are paired.
            compoundMap.Add("TypeParamId", 228);
            compoundMap.Add("TypeParamUnderscore", 229);
            // TypeFunctionArgTypes and TypeInfixType, at 230 and 231, form a pair.
            compoundMap.Add("TypeFunctionArgTypes", 230);
            compoundMap.Add("TypeInfixType", 231);
            // The three ParamType forms at 232 to 234 form the last set in compoundSets.
            // AssignExpr through Params, at 235 to 242, sit in no smaller group.
            compoundMap.Add("ParamTypeLambda", 232);
            compoundMap.Add("ParamTypeType", 233);
            compoundMap.Add("ParamTypeTypeAsterix", 234);
            compoundMap.Add("AssignExpr", 235);
            compoundMap.Add("ColonParamType", 236);
            compoundMap.Add("FunTypeParamClause", 237);
            compoundMap.Add("ImplicitParams", 238);
            compoundMap.Add("Param", 239);
            compoundMap.Add("ParamClause", 240);
            compoundMap.Add("ParamClauses", 241);
            // Params takes the last index, 242, so there are 243 compound names. A new compound
            // would take 243 here and in compoundNames, and would need its own one-tag set as
            // well.
            compoundMap.Add("Params", 242);
            // LastNodeType 256 equals 243 compounds plus the 14 non-compound kinds registered in
            // Init, minus one: 243 + 14 − 1 = 256. Adding a compound or a token tag therefore
            // moves this value as well. Parent is null and Extent is 0, and Prefix "Scl" matches
            // the Scl prefix used by this language's types.
            setup = new LanguageSetup
            {
                Parent = null,
                Extent = 0,
                LastNodeType = 256,
                CompoundSets = compoundSets,
                DescendantsInfo = descendantsInfo,
                CompoundNames = compoundNames,
                CompoundMap = compoundMap,
                Prefix = "Scl",
            };
            // The returned reference aliases the out parameter, which is the caller's own storage,
            // not a copy local to this method.
            return ref setup;
        }

        /// <summary>
        /// Init exists to be evaluated from the static constructor. It returns a default Nil only
        /// so that the call can initialise InitToken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static Nil Init()
        {
            // The count 14 equals the number of token tags, Keyword through ValOrVar, that have
            // one-tag sets in compoundSets but no entry in compoundNames. It is also one term of
            // the LastNodeType sum.
            RegisterNonCompoundCount(14);
            return default;
        }

        /// <summary>
        /// Each call builds a new SclTemplateReader, so no reader state carries over from one call
        /// to the next.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader()
        {
            return new SclTemplateReader();
        }

        /// <summary>
        /// On the first call, "SclTemplate.pp" is read through ReadTemplate&lt;SclPrettyPrinter&gt;
        /// and stored in template. Later calls return the stored value. If the read yields null,
        /// the field stays null and the next call reads again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate() =>
            template ?? (template = ReadTemplate<SclPrettyPrinter>("SclTemplate.pp"));

        /// <summary>
        /// The base calls this hook when the language set changes, and the override only passes
        /// that on as a reset of the Scala printer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated() {
            // Resetting here keeps SclPrettyPrinter in step with the updated language set rather
            // than with the one in force before.
            SclPrettyPrinter.Reset();
        }

        /// <summary>
        /// The property reads SclPrettyPrinter.Instance on every access, so after a Reset it
        /// returns whatever Instance then holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter => SclPrettyPrinter.Instance;

        /// <summary>
        /// The runtime runs a static constructor once, before the type is first used. Here it
        /// creates the instance and then performs the non-compound registration.
        /// </summary>
        static SclLanguageServices()
        {
            // Instance is assigned first, so the object already exists when Init registers the
            // count; the count is recorded only after construction.
            Instance = new SclLanguageServices();
            // Assigning InitToken is what runs Init, so the non-compound count is registered as
            // part of type initialisation rather than at some later call.
            InitToken = Init();
        }
    }
}
