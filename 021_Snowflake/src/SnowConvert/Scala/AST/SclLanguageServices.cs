/*
 * Describes the Scala language to the LanguageServices base class through overrides. The overrides
 * supply the registered name, the line and block comment markers, a marker triple for
 * commented-out tree text, the set of line-terminator characters, and the pretty-printer template
 * and printer. The static constructor creates the single shared Instance and then calls Init,
 * which registers a count of 14 token-level kinds, so both steps happen once, when the type is
 * first used. A private static method packs the grammar's node-kind tables into a LanguageSetup
 * and returns it by reference: the singleton and grouped kind sets, the 244 compound kind names
 * and their name-to-index map. The class does no parsing or printing itself; it only provides
 * values and objects.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Common.Text;
using Snowflake.SnowConvert.Scala.Tools.PrettyPrinter;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Most overrides return a fixed literal or a freshly created object on each call. The one
    /// piece of state this class fills lazily is the pretty-printer template, which is loaded on
    /// first request and then kept.
    /// </summary>
    public class SclLanguageServices : LanguageServices
    {
        /// <summary>
        /// Returns the Scala constant declared further down, so the registered name and the public
        /// constant cannot differ. Because Scala is a const, assemblies that reference it hold a
        /// compile-time copy of "Scala". Changing the text therefore also means rebuilding those
        /// assemblies, or they keep the old name.
        /// </summary>
        protected override string InitName { get => Scala; }

        /// <summary>
        /// Scala has one line-comment opener, so the returned array has exactly one element.
        /// ImmutableArray means the caller cannot add to or change the markers in the array it
        /// receives.
        /// </summary>
        protected override ImmutableArray<string> InitLineCommentMarks()
        {
            // ImmutableArray.Create with one argument builds a one-element array without a
            // separate builder.
            return ImmutableArray.Create("//");
        }

        /// <summary>
        /// Each tuple is an opening and closing marker pair. Scala block comments use one pair, so
        /// the array holds a single entry; more pairs would be further tuples in the same array.
        /// </summary>
        protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
        {
            return ImmutableArray.Create(("/*", "*/"));
        }

        /// <summary>
        /// Returns a three-string tuple rather than an array, so the number of slots is fixed by
        /// the signature.
        /// </summary>
        protected override (string, string, string) InitCommentedAstMarks()
        {
            // Both of the first two slots get the same line-comment mark as InitLineCommentMarks,
            // and the third slot is null. Code that reads this tuple receives a null third item,
            // not a marker.
            return ("//", "//", null);
        }

        /// <summary>
        /// Builds a new EolFinder on every call; nothing is cached here. The two boolean flags are
        /// passed to the EolFinder constructor unchanged, and their meaning is defined by that
        /// type.
        /// </summary>
        protected override EolFinder CreateEolFinder()
        {
            // The terminator set holds carriage return, line feed, NEL (U+0085), LINE SEPARATOR
            // (U+2028) and PARAGRAPH SEPARATOR (U+2029), so Unicode line breaks besides CR and LF
            // also count as line ends. A CR LF pair reaches the finder as two members of this set,
            // and whether it treats them as one break is up to EolFinder. Target-typed new takes
            // EolFinder from the method's return type.
            return new(true, false, new[] { '\r', '\n', '\u0085', '\u2028', '\u2029' });
        }

        /// <summary>
        /// Builds this language's node-kind tables into the caller's own variable and returns a
        /// reference to that same variable. UnscopedRef on the out parameter is what lets C# return
        /// it by ref, and the returned reference is valid only while that caller variable is. The
        /// method takes no input, so every call produces identical tables. ExcludeFromCodeCoverage
        /// only keeps it out of coverage reports and does not change its behavior.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            // Stored as the setup's Prefix. It matches the Scl prefix on this language's own type
            // names, such as SclTaggedConstants and SclPrettyPrinter.
            var prefix = "Scl";
            // The rows fall into five parts. The first 244 rows each hold one compound kind in
            // compoundNames order, from row 0 AccessModifierPrivate to row 243 Params. The next 14
            // rows each hold one token kind, Keyword through ValOrVar. Grouped rows follow, each
            // listing the alternatives of one grammar choice, such as the two access modifiers or
            // the twelve Expr1 forms. Some groups nest: the ExprLambda trio appears alone and
            // again with ExprExpr1 added, and the ResultExpr rows shrink from four to three to two
            // members. Adding, removing or moving any row shifts the index of every row after it.
            var descendantsInfo = new int[][]
            {
                    [SclTaggedConstants.AccessModifierPrivate],
                    [SclTaggedConstants.AccessModifierProtected],
                    [SclTaggedConstants.AccessQualifierId],
                    [SclTaggedConstants.AccessQualifierThis],
                    [SclTaggedConstants.BindingId],
                    [SclTaggedConstants.BindingUnderscore],
                    [SclTaggedConstants.ImportSelectorId],
                    [SclTaggedConstants.ImportSelectorLambdaId],
                    [SclTaggedConstants.ImportSelectorLambdaUnderscore],
                    [SclTaggedConstants.ImportSelectorUnderscore],
                    [SclTaggedConstants.ImportExprId],
                    [SclTaggedConstants.ImportExprImportSelector],
                    [SclTaggedConstants.ImportExprUnderscore],
                    [SclTaggedConstants.ImportSelectors],
                    [SclTaggedConstants.ModifierAccess],
                    [SclTaggedConstants.ModifierLocal],
                    [SclTaggedConstants.ModifierOverride],
                    [SclTaggedConstants.Annotation],
                    [SclTaggedConstants.Bindings],
                    [SclTaggedConstants.ConstrAnnotation],
                    [SclTaggedConstants.Import],
                    [SclTaggedConstants.TemplateBody],
                    [SclTaggedConstants.TemplateStatDcl],
                    [SclTaggedConstants.TemplateStatDef],
                    [SclTaggedConstants.TemplateStatExpr],
                    [SclTaggedConstants.TemplateStatImport],
                    [SclTaggedConstants.ClassTemplateOptClassTemplate],
                    [SclTaggedConstants.ClassTemplateOptTemplateBody],
                    [SclTaggedConstants.ConstrExprConstrBlock],
                    [SclTaggedConstants.ConstrExprSelfInvocation],
                    [SclTaggedConstants.SemiBlockStat],
                    [SclTaggedConstants.DclFunDcl],
                    [SclTaggedConstants.DclTypeDcl],
                    [SclTaggedConstants.DclValDcl],
                    [SclTaggedConstants.DclVarDcl],
                    [SclTaggedConstants.DefFunDef],
                    [SclTaggedConstants.DefPatVarDef],
                    [SclTaggedConstants.DefTmplDef],
                    [SclTaggedConstants.DefTypeDef],
                    [SclTaggedConstants.FunDefConstrBlock],
                    [SclTaggedConstants.FunDefConstrExpr],
                    [SclTaggedConstants.FunDefBlock],
                    [SclTaggedConstants.FunDefConstr],
                    [SclTaggedConstants.FunDefExpr],
                    [SclTaggedConstants.PatVarDefVal],
                    [SclTaggedConstants.PatVarDefVar],
                    [SclTaggedConstants.ClassDef],
                    [SclTaggedConstants.ClassParents],
                    [SclTaggedConstants.ClassTemplate],
                    [SclTaggedConstants.Constr],
                    [SclTaggedConstants.ConstrBlock],
                    [SclTaggedConstants.EarlyDef],
                    [SclTaggedConstants.EarlyDefs],
                    [SclTaggedConstants.FunDcl],
                    [SclTaggedConstants.FunSig],
                    [SclTaggedConstants.Notebook],
                    [SclTaggedConstants.ObjectDef],
                    [SclTaggedConstants.Package],
                    [SclTaggedConstants.PackageObject],
                    [SclTaggedConstants.Packaging],
                    [SclTaggedConstants.PatDef],
                    [SclTaggedConstants.SelfInvocation],
                    [SclTaggedConstants.TopStatSeq],
                    [SclTaggedConstants.TraitDef],
                    [SclTaggedConstants.TraitParents],
                    [SclTaggedConstants.TraitTemplate],
                    [SclTaggedConstants.TypeDcl],
                    [SclTaggedConstants.TypeDef],
                    [SclTaggedConstants.Unit],
                    [SclTaggedConstants.ValDcl],
                    [SclTaggedConstants.VarDcl],
                    [SclTaggedConstants.WithAnnotType],
                    [SclTaggedConstants.TmplDefClassDef],
                    [SclTaggedConstants.TmplDefObjectDef],
                    [SclTaggedConstants.TmplDefTraitDef],
                    [SclTaggedConstants.TopStatComment],
                    [SclTaggedConstants.TopStatImport],
                    [SclTaggedConstants.TopStatPackageObject],
                    [SclTaggedConstants.TopStatPackaging],
                    [SclTaggedConstants.TopStatScript],
                    [SclTaggedConstants.TopStatTmplDef],
                    [SclTaggedConstants.TraitTemplateOptTemplateBody],
                    [SclTaggedConstants.TraitTemplateOptTraitTemplate],
                    [SclTaggedConstants.VarDefIdsType],
                    [SclTaggedConstants.VarDefPatDef],
                    [SclTaggedConstants.ArgumentExprsBlockExpr],
                    [SclTaggedConstants.ArgumentExprsPostfixExpr],
                    [SclTaggedConstants.BraceArgumentExprs],
                    [SclTaggedConstants.ExprsComma],
                    [SclTaggedConstants.ParArgumentExprs],
                    [SclTaggedConstants.AscriptionAnnotation],
                    [SclTaggedConstants.AscriptionInfixType],
                    [SclTaggedConstants.AscriptionUnderscoreAsterisk],
                    [SclTaggedConstants.BinaryIdentExpr],
                    [SclTaggedConstants.BlockExprBlock],
                    [SclTaggedConstants.BlockExprBlockForLambda],
                    [SclTaggedConstants.BlockExprCaseClause],
                    [SclTaggedConstants.BlockStatDef],
                    [SclTaggedConstants.BlockStatExpr1],
                    [SclTaggedConstants.BlockStatImport],
                    [SclTaggedConstants.BlockStatTmplDef],
                    [SclTaggedConstants.DotIdTail],
                    [SclTaggedConstants.DotIdTailExprArgumentExpr],
                    [SclTaggedConstants.DotIdTailExprDotId],
                    [SclTaggedConstants.EnumeratorClauseBrace],
                    [SclTaggedConstants.EnumeratorClausePar],
                    [SclTaggedConstants.ForExpr1],
                    [SclTaggedConstants.ElseClause],
                    [SclTaggedConstants.IfExpr1],
                    [SclTaggedConstants.Expr1PostfixAscription],
                    [SclTaggedConstants.Expr1PostfixExpr],
                    [SclTaggedConstants.Expr1PostfixMatch],
                    [SclTaggedConstants.ArgAssignExpr1],
                    [SclTaggedConstants.DoExpr1],
                    [SclTaggedConstants.IdAssignExpr1],
                    [SclTaggedConstants.ReturnExpr1],
                    [SclTaggedConstants.ThrowExpr1],
                    [SclTaggedConstants.WhileExpr1],
                    [SclTaggedConstants.CatchClause],
                    [SclTaggedConstants.FinallyClause],
                    [SclTaggedConstants.TryExpr1],
                    [SclTaggedConstants.TryClauseBlock],
                    [SclTaggedConstants.TryClauseExpr],
                    [SclTaggedConstants.ExprLambdaBindings],
                    [SclTaggedConstants.ExprLambdaId],
                    [SclTaggedConstants.ExprLambdaUnderscore],
                    [SclTaggedConstants.ExprExpr1],
                    [SclTaggedConstants.GeneratorGuard],
                    [SclTaggedConstants.GeneratorPattern1],
                    [SclTaggedConstants.BitNot],
                    [SclTaggedConstants.Negative],
                    [SclTaggedConstants.Not],
                    [SclTaggedConstants.Positive],
                    [SclTaggedConstants.PrefixSimpleExpr],
                    [SclTaggedConstants.Pattern1Id],
                    [SclTaggedConstants.Pattern1Pattern2],
                    [SclTaggedConstants.Pattern1Underscore],
                    [SclTaggedConstants.Pattern2Id],
                    [SclTaggedConstants.Pattern2Pattern3],
                    [SclTaggedConstants.IdSimplePattern],
                    [SclTaggedConstants.Pattern3],
                    [SclTaggedConstants.PatternsPattern],
                    [SclTaggedConstants.PatternsWildcard],
                    [SclTaggedConstants.CommaPatterns],
                    [SclTaggedConstants.IdAt],
                    [SclTaggedConstants.Pattern],
                    [SclTaggedConstants.PatternsComma],
                    [SclTaggedConstants.SimplePatternLiteral],
                    [SclTaggedConstants.SimplePatternPatterns],
                    [SclTaggedConstants.SimplePatternStableId],
                    [SclTaggedConstants.SimplePatternStableIdPatterns],
                    [SclTaggedConstants.SimplePatternStableIdPatternsWildcard],
                    [SclTaggedConstants.SimplePatternUnderscore],
                    [SclTaggedConstants.ResultExprBlockBindings],
                    [SclTaggedConstants.ResultExprBlockCompoundTypeId],
                    [SclTaggedConstants.ResultExprBlockCompoundTypeUnderscore],
                    [SclTaggedConstants.ResultExprExpr1],
                    [SclTaggedConstants.Block],
                    [SclTaggedConstants.CaseClause],
                    [SclTaggedConstants.CaseClauses],
                    [SclTaggedConstants.Enumerators],
                    [SclTaggedConstants.Exprs],
                    [SclTaggedConstants.Generator],
                    [SclTaggedConstants.Guard],
                    [SclTaggedConstants.PostfixExpr],
                    [SclTaggedConstants.SimpleExprDot],
                    [SclTaggedConstants.CallFunctionExpr],
                    [SclTaggedConstants.SimpleExpr],
                    [SclTaggedConstants.SingleExprBlockExpr],
                    [SclTaggedConstants.SingleExprBraceExprLambda],
                    [SclTaggedConstants.SingleExprLiteral],
                    [SclTaggedConstants.SingleExprParExprs],
                    [SclTaggedConstants.SingleExprPath],
                    [SclTaggedConstants.SingleExprUnderscore],
                    [SclTaggedConstants.SingleSqlExpr],
                    [SclTaggedConstants.SingleExprNew],
                    [SclTaggedConstants.SingleExprNewClassTemplate],
                    [SclTaggedConstants.SingleExprNewTemplateBody],
                    [SclTaggedConstants.TailCallFunction],
                    [SclTaggedConstants.TailExprArgumentExprs],
                    [SclTaggedConstants.TailExprDotId],
                    [SclTaggedConstants.TailExprTypeArgs],
                    [SclTaggedConstants.TailExprUnderscore],
                    [SclTaggedConstants.InterpolatedBlock],
                    [SclTaggedConstants.InterpolatedId],
                    [SclTaggedConstants.InterpolatedString],
                    [SclTaggedConstants.Interpolation],
                    [SclTaggedConstants.Path1Id],
                    [SclTaggedConstants.Path1SuperId],
                    [SclTaggedConstants.Path1This],
                    [SclTaggedConstants.Path],
                    [SclTaggedConstants.ClassQualifier],
                    [SclTaggedConstants.Ids],
                    [SclTaggedConstants.QualId],
                    [SclTaggedConstants.StableId],
                    [SclTaggedConstants.ClassParam],
                    [SclTaggedConstants.ClassParamClause],
                    [SclTaggedConstants.ClassParamClauses],
                    [SclTaggedConstants.ClassParams],
                    [SclTaggedConstants.ImplicitClassParams],
                    [SclTaggedConstants.CompoundTypeAnnotType],
                    [SclTaggedConstants.CompoundTypeRefinement],
                    [SclTaggedConstants.ExistentialDclType],
                    [SclTaggedConstants.ExistentialDclVal],
                    [SclTaggedConstants.FunctionArgTypesInfixType],
                    [SclTaggedConstants.FunctionArgTypesParamTypes],
                    [SclTaggedConstants.RefineStatDcl],
                    [SclTaggedConstants.RefineStatType],
                    [SclTaggedConstants.AnnotType],
                    [SclTaggedConstants.ColonType],
                    [SclTaggedConstants.ExistentialClause],
                    [SclTaggedConstants.IdCompoundType],
                    [SclTaggedConstants.InfixType],
                    [SclTaggedConstants.LowerType],
                    [SclTaggedConstants.Refinement],
                    [SclTaggedConstants.TypeArgs],
                    [SclTaggedConstants.TypeParamClause],
                    [SclTaggedConstants.Types],
                    [SclTaggedConstants.UpperType],
                    [SclTaggedConstants.VariantTypeParam],
                    [SclTaggedConstants.ViewType],
                    [SclTaggedConstants.SelfTypeId],
                    [SclTaggedConstants.SelfTypeThis],
                    [SclTaggedConstants.SimpleTypeId],
                    [SclTaggedConstants.SimpleTypePathType],
                    [SclTaggedConstants.SimpleTypeStableId],
                    [SclTaggedConstants.SimpleTypeTypeArgs],
                    [SclTaggedConstants.SimpleTypeTypeBound],
                    [SclTaggedConstants.SimpleTypeTypes],
                    [SclTaggedConstants.TypeParamId],
                    [SclTaggedConstants.TypeParamUnderscore],
                    [SclTaggedConstants.TypeFunctionArgTypes],
                    [SclTaggedConstants.TypeInfixType],
                    [SclTaggedConstants.ParamTypeLambda],
                    [SclTaggedConstants.ParamTypeType],
                    [SclTaggedConstants.ParamTypeTypeAsterix],
                    [SclTaggedConstants.AssignExpr],
                    [SclTaggedConstants.ColonParamType],
                    [SclTaggedConstants.FunTypeParamClause],
                    [SclTaggedConstants.ImplicitParams],
                    [SclTaggedConstants.Param],
                    [SclTaggedConstants.ParamClause],
                    [SclTaggedConstants.ParamClauses],
                    [SclTaggedConstants.Params],
                    [SclTaggedConstants.Keyword],
                    [SclTaggedConstants.With],
                    [SclTaggedConstants.Comma],
                    [SclTaggedConstants.Dot],
                    [SclTaggedConstants.Punctuator],
                    [SclTaggedConstants.Semi],
                    [SclTaggedConstants.Vertical],
                    [SclTaggedConstants.Ident],
                    [SclTaggedConstants.ImplicitOrLazy],
                    [SclTaggedConstants.LiteralValue],
                    [SclTaggedConstants.LocalModifierKeyword],
                    [SclTaggedConstants.Operator],
                    [SclTaggedConstants.PlusOrMinusOperator],
                    [SclTaggedConstants.ValOrVar],
                    [SclTaggedConstants.AccessModifierPrivate, SclTaggedConstants.AccessModifierProtected],
                    [SclTaggedConstants.AccessQualifierId, SclTaggedConstants.AccessQualifierThis],
                    [SclTaggedConstants.BindingId, SclTaggedConstants.BindingUnderscore],
                    [SclTaggedConstants.ImportSelectorId, SclTaggedConstants.ImportSelectorLambdaId, SclTaggedConstants.ImportSelectorLambdaUnderscore, SclTaggedConstants.ImportSelectorUnderscore],
                    [SclTaggedConstants.ImportExprId, SclTaggedConstants.ImportExprImportSelector, SclTaggedConstants.ImportExprUnderscore],
                    [SclTaggedConstants.ModifierAccess, SclTaggedConstants.ModifierLocal, SclTaggedConstants.ModifierOverride],
                    [SclTaggedConstants.TemplateStatDcl, SclTaggedConstants.TemplateStatDef, SclTaggedConstants.TemplateStatExpr, SclTaggedConstants.TemplateStatImport],
                    [SclTaggedConstants.ClassTemplateOptClassTemplate, SclTaggedConstants.ClassTemplateOptTemplateBody],
                    [SclTaggedConstants.ConstrExprConstrBlock, SclTaggedConstants.ConstrExprSelfInvocation],
                    [SclTaggedConstants.DclFunDcl, SclTaggedConstants.DclTypeDcl, SclTaggedConstants.DclValDcl, SclTaggedConstants.DclVarDcl],
                    [SclTaggedConstants.DefFunDef, SclTaggedConstants.DefPatVarDef, SclTaggedConstants.DefTmplDef, SclTaggedConstants.DefTypeDef],
                    [SclTaggedConstants.FunDefConstrBlock, SclTaggedConstants.FunDefConstrExpr],
                    [SclTaggedConstants.FunDefBlock, SclTaggedConstants.FunDefConstr, SclTaggedConstants.FunDefExpr],
                    [SclTaggedConstants.PatVarDefVal, SclTaggedConstants.PatVarDefVar],
                    [SclTaggedConstants.TmplDefClassDef, SclTaggedConstants.TmplDefObjectDef, SclTaggedConstants.TmplDefTraitDef],
                    [SclTaggedConstants.TopStatComment, SclTaggedConstants.TopStatImport, SclTaggedConstants.TopStatPackageObject, SclTaggedConstants.TopStatPackaging, SclTaggedConstants.TopStatScript, SclTaggedConstants.TopStatTmplDef],
                    [SclTaggedConstants.TraitTemplateOptTemplateBody, SclTaggedConstants.TraitTemplateOptTraitTemplate],
                    [SclTaggedConstants.VarDefIdsType, SclTaggedConstants.VarDefPatDef],
                    [SclTaggedConstants.ArgumentExprsBlockExpr, SclTaggedConstants.ArgumentExprsPostfixExpr, SclTaggedConstants.BraceArgumentExprs, SclTaggedConstants.ParArgumentExprs],
                    [SclTaggedConstants.AscriptionAnnotation, SclTaggedConstants.AscriptionInfixType, SclTaggedConstants.AscriptionUnderscoreAsterisk],
                    [SclTaggedConstants.BlockExprBlock, SclTaggedConstants.BlockExprBlockForLambda, SclTaggedConstants.BlockExprCaseClause],
                    [SclTaggedConstants.BlockStatDef, SclTaggedConstants.BlockStatExpr1, SclTaggedConstants.BlockStatImport, SclTaggedConstants.BlockStatTmplDef],
                    [SclTaggedConstants.DotIdTailExprArgumentExpr, SclTaggedConstants.DotIdTailExprDotId],
                    [SclTaggedConstants.EnumeratorClauseBrace, SclTaggedConstants.EnumeratorClausePar],
                    [SclTaggedConstants.ForExpr1, SclTaggedConstants.IfExpr1, SclTaggedConstants.Expr1PostfixExpr, SclTaggedConstants.Expr1PostfixAscription, SclTaggedConstants.Expr1PostfixMatch, SclTaggedConstants.ArgAssignExpr1, SclTaggedConstants.DoExpr1, SclTaggedConstants.IdAssignExpr1, SclTaggedConstants.ReturnExpr1, SclTaggedConstants.ThrowExpr1, SclTaggedConstants.WhileExpr1, SclTaggedConstants.TryExpr1],
                    [SclTaggedConstants.TryClauseBlock, SclTaggedConstants.TryClauseExpr],
                    [SclTaggedConstants.ExprLambdaBindings, SclTaggedConstants.ExprLambdaId, SclTaggedConstants.ExprLambdaUnderscore],
                    [SclTaggedConstants.ExprLambdaBindings, SclTaggedConstants.ExprLambdaId, SclTaggedConstants.ExprLambdaUnderscore, SclTaggedConstants.ExprExpr1],
                    [SclTaggedConstants.GeneratorGuard, SclTaggedConstants.GeneratorPattern1],
                    [SclTaggedConstants.BitNot, SclTaggedConstants.Negative, SclTaggedConstants.Not, SclTaggedConstants.Positive],
                    [SclTaggedConstants.BinaryIdentExpr, SclTaggedConstants.BitNot, SclTaggedConstants.Negative, SclTaggedConstants.Not, SclTaggedConstants.Positive, SclTaggedConstants.PrefixSimpleExpr],
                    [SclTaggedConstants.BitNot, SclTaggedConstants.Negative, SclTaggedConstants.Not, SclTaggedConstants.Positive, SclTaggedConstants.PrefixSimpleExpr],
                    [SclTaggedConstants.Pattern1Id, SclTaggedConstants.Pattern1Pattern2, SclTaggedConstants.Pattern1Underscore],
                    [SclTaggedConstants.Pattern2Id, SclTaggedConstants.Pattern2Pattern3],
                    [SclTaggedConstants.PatternsPattern, SclTaggedConstants.PatternsWildcard],
                    [SclTaggedConstants.SimplePatternLiteral, SclTaggedConstants.SimplePatternPatterns, SclTaggedConstants.SimplePatternStableId, SclTaggedConstants.SimplePatternStableIdPatterns, SclTaggedConstants.SimplePatternStableIdPatternsWildcard, SclTaggedConstants.SimplePatternUnderscore],
                    [SclTaggedConstants.ResultExprBlockBindings, SclTaggedConstants.ResultExprBlockCompoundTypeId, SclTaggedConstants.ResultExprBlockCompoundTypeUnderscore, SclTaggedConstants.ResultExprExpr1],
                    [SclTaggedConstants.ResultExprBlockBindings, SclTaggedConstants.ResultExprBlockCompoundTypeId, SclTaggedConstants.ResultExprBlockCompoundTypeUnderscore],
                    [SclTaggedConstants.ResultExprBlockCompoundTypeId, SclTaggedConstants.ResultExprBlockCompoundTypeUnderscore],
                    [SclTaggedConstants.CallFunctionExpr, SclTaggedConstants.SimpleExpr],
                    [SclTaggedConstants.SingleExprBlockExpr, SclTaggedConstants.SingleExprBraceExprLambda, SclTaggedConstants.SingleExprLiteral, SclTaggedConstants.SingleExprParExprs, SclTaggedConstants.SingleExprPath, SclTaggedConstants.SingleExprUnderscore, SclTaggedConstants.SingleSqlExpr, SclTaggedConstants.SingleExprNew, SclTaggedConstants.SingleExprNewClassTemplate, SclTaggedConstants.SingleExprNewTemplateBody, SclTaggedConstants.Interpolation],
                    [],
                    [SclTaggedConstants.TailCallFunction, SclTaggedConstants.TailExprArgumentExprs, SclTaggedConstants.TailExprDotId, SclTaggedConstants.TailExprTypeArgs, SclTaggedConstants.TailExprUnderscore],
                    [SclTaggedConstants.InterpolatedBlock, SclTaggedConstants.InterpolatedId, SclTaggedConstants.InterpolatedString],
                    [SclTaggedConstants.AccessModifierPrivate, SclTaggedConstants.AccessModifierProtected, SclTaggedConstants.AccessQualifierId, SclTaggedConstants.AccessQualifierThis, SclTaggedConstants.BindingId, SclTaggedConstants.BindingUnderscore, SclTaggedConstants.ImportSelectorId, SclTaggedConstants.ImportSelectorLambdaId, SclTaggedConstants.ImportSelectorLambdaUnderscore, SclTaggedConstants.ImportSelectorUnderscore, SclTaggedConstants.ImportExprId, SclTaggedConstants.ImportExprImportSelector, SclTaggedConstants.ImportExprUnderscore, SclTaggedConstants.ImportSelectors, SclTaggedConstants.ModifierAccess, SclTaggedConstants.ModifierLocal, SclTaggedConstants.ModifierOverride, SclTaggedConstants.Annotation, SclTaggedConstants.Bindings, SclTaggedConstants.ConstrAnnotation, SclTaggedConstants.Import, SclTaggedConstants.TemplateBody, SclTaggedConstants.TemplateStatDcl, SclTaggedConstants.TemplateStatDef, SclTaggedConstants.TemplateStatExpr, SclTaggedConstants.TemplateStatImport, SclTaggedConstants.ClassTemplateOptClassTemplate, SclTaggedConstants.ClassTemplateOptTemplateBody, SclTaggedConstants.ConstrExprConstrBlock, SclTaggedConstants.ConstrExprSelfInvocation, SclTaggedConstants.SemiBlockStat, SclTaggedConstants.DclFunDcl, SclTaggedConstants.DclTypeDcl, SclTaggedConstants.DclValDcl, SclTaggedConstants.DclVarDcl, SclTaggedConstants.DefFunDef, SclTaggedConstants.DefPatVarDef, SclTaggedConstants.DefTmplDef, SclTaggedConstants.DefTypeDef, SclTaggedConstants.FunDefConstrBlock, SclTaggedConstants.FunDefConstrExpr, SclTaggedConstants.FunDefBlock, SclTaggedConstants.FunDefConstr, SclTaggedConstants.FunDefExpr, SclTaggedConstants.PatVarDefVal, SclTaggedConstants.PatVarDefVar, SclTaggedConstants.ClassDef, SclTaggedConstants.ClassParents, SclTaggedConstants.ClassTemplate, SclTaggedConstants.Constr, SclTaggedConstants.ConstrBlock, SclTaggedConstants.EarlyDef, SclTaggedConstants.EarlyDefs, SclTaggedConstants.FunDcl, SclTaggedConstants.FunSig, SclTaggedConstants.Notebook, SclTaggedConstants.ObjectDef, SclTaggedConstants.Package, SclTaggedConstants.PackageObject, SclTaggedConstants.Packaging, SclTaggedConstants.PatDef, SclTaggedConstants.SelfInvocation, SclTaggedConstants.TopStatSeq, SclTaggedConstants.TraitDef, SclTaggedConstants.TraitParents, SclTaggedConstants.TraitTemplate, SclTaggedConstants.TypeDcl, SclTaggedConstants.TypeDef, SclTaggedConstants.Unit, SclTaggedConstants.ValDcl, SclTaggedConstants.VarDcl, SclTaggedConstants.WithAnnotType, SclTaggedConstants.TmplDefClassDef, SclTaggedConstants.TmplDefObjectDef, SclTaggedConstants.TmplDefTraitDef, SclTaggedConstants.TopStatComment, SclTaggedConstants.TopStatImport, SclTaggedConstants.TopStatPackageObject, SclTaggedConstants.TopStatPackaging, SclTaggedConstants.TopStatScript, SclTaggedConstants.TopStatTmplDef, SclTaggedConstants.TraitTemplateOptTemplateBody, SclTaggedConstants.TraitTemplateOptTraitTemplate, SclTaggedConstants.VarDefIdsType, SclTaggedConstants.VarDefPatDef, SclTaggedConstants.ArgumentExprsBlockExpr, SclTaggedConstants.ArgumentExprsPostfixExpr, SclTaggedConstants.BraceArgumentExprs, SclTaggedConstants.ExprsComma, SclTaggedConstants.ParArgumentExprs, SclTaggedConstants.AscriptionAnnotation, SclTaggedConstants.AscriptionInfixType, SclTaggedConstants.AscriptionUnderscoreAsterisk, SclTaggedConstants.BinaryIdentExpr, SclTaggedConstants.BlockExprBlock, SclTaggedConstants.BlockExprBlockForLambda, SclTaggedConstants.BlockExprCaseClause, SclTaggedConstants.BlockStatDef, SclTaggedConstants.BlockStatExpr1, SclTaggedConstants.BlockStatImport, SclTaggedConstants.BlockStatTmplDef, SclTaggedConstants.DotIdTail, SclTaggedConstants.DotIdTailExprArgumentExpr, SclTaggedConstants.DotIdTailExprDotId, SclTaggedConstants.EnumeratorClauseBrace, SclTaggedConstants.EnumeratorClausePar, SclTaggedConstants.ForExpr1, SclTaggedConstants.ElseClause, SclTaggedConstants.IfExpr1, SclTaggedConstants.Expr1PostfixExpr, SclTaggedConstants.Expr1PostfixAscription, SclTaggedConstants.Expr1PostfixMatch, SclTaggedConstants.ArgAssignExpr1, SclTaggedConstants.DoExpr1, SclTaggedConstants.IdAssignExpr1, SclTaggedConstants.ReturnExpr1, SclTaggedConstants.ThrowExpr1, SclTaggedConstants.WhileExpr1, SclTaggedConstants.CatchClause, SclTaggedConstants.FinallyClause, SclTaggedConstants.TryExpr1, SclTaggedConstants.TryClauseBlock, SclTaggedConstants.TryClauseExpr, SclTaggedConstants.ExprLambdaBindings, SclTaggedConstants.ExprLambdaId, SclTaggedConstants.ExprLambdaUnderscore, SclTaggedConstants.ExprExpr1, SclTaggedConstants.GeneratorGuard, SclTaggedConstants.GeneratorPattern1, SclTaggedConstants.BitNot, SclTaggedConstants.Negative, SclTaggedConstants.Not, SclTaggedConstants.Positive, SclTaggedConstants.PrefixSimpleExpr, SclTaggedConstants.Pattern1Id, SclTaggedConstants.Pattern1Pattern2, SclTaggedConstants.Pattern1Underscore, SclTaggedConstants.Pattern2Id, SclTaggedConstants.Pattern2Pattern3, SclTaggedConstants.IdSimplePattern, SclTaggedConstants.Pattern3, SclTaggedConstants.PatternsPattern, SclTaggedConstants.PatternsWildcard, SclTaggedConstants.CommaPatterns, SclTaggedConstants.IdAt, SclTaggedConstants.Pattern, SclTaggedConstants.PatternsComma, SclTaggedConstants.SimplePatternLiteral, SclTaggedConstants.SimplePatternPatterns, SclTaggedConstants.SimplePatternStableId, SclTaggedConstants.SimplePatternStableIdPatterns, SclTaggedConstants.SimplePatternStableIdPatternsWildcard, SclTaggedConstants.SimplePatternUnderscore, SclTaggedConstants.ResultExprBlockBindings, SclTaggedConstants.ResultExprBlockCompoundTypeId, SclTaggedConstants.ResultExprBlockCompoundTypeUnderscore, SclTaggedConstants.ResultExprExpr1, SclTaggedConstants.Block, SclTaggedConstants.CaseClause, SclTaggedConstants.CaseClauses, SclTaggedConstants.Enumerators, SclTaggedConstants.Exprs, SclTaggedConstants.Generator, SclTaggedConstants.Guard, SclTaggedConstants.PostfixExpr, SclTaggedConstants.SimpleExprDot, SclTaggedConstants.CallFunctionExpr, SclTaggedConstants.SimpleExpr, SclTaggedConstants.SingleExprBlockExpr, SclTaggedConstants.SingleExprBraceExprLambda, SclTaggedConstants.SingleExprLiteral, SclTaggedConstants.SingleExprParExprs, SclTaggedConstants.SingleExprPath, SclTaggedConstants.SingleExprUnderscore, SclTaggedConstants.SingleSqlExpr, SclTaggedConstants.SingleExprNew, SclTaggedConstants.SingleExprNewClassTemplate, SclTaggedConstants.SingleExprNewTemplateBody, SclTaggedConstants.TailCallFunction, SclTaggedConstants.TailExprArgumentExprs, SclTaggedConstants.TailExprDotId, SclTaggedConstants.TailExprTypeArgs, SclTaggedConstants.TailExprUnderscore, SclTaggedConstants.InterpolatedBlock, SclTaggedConstants.InterpolatedId, SclTaggedConstants.InterpolatedString, SclTaggedConstants.Interpolation, SclTaggedConstants.Path1Id, SclTaggedConstants.Path1SuperId, SclTaggedConstants.Path1This, SclTaggedConstants.StableId, SclTaggedConstants.Path, SclTaggedConstants.ClassQualifier, SclTaggedConstants.Ids, SclTaggedConstants.QualId, SclTaggedConstants.ClassParam, SclTaggedConstants.ClassParamClause, SclTaggedConstants.ClassParamClauses, SclTaggedConstants.ClassParams, SclTaggedConstants.ImplicitClassParams, SclTaggedConstants.CompoundTypeAnnotType, SclTaggedConstants.CompoundTypeRefinement, SclTaggedConstants.ExistentialDclType, SclTaggedConstants.ExistentialDclVal, SclTaggedConstants.FunctionArgTypesInfixType, SclTaggedConstants.FunctionArgTypesParamTypes, SclTaggedConstants.RefineStatDcl, SclTaggedConstants.RefineStatType, SclTaggedConstants.AnnotType, SclTaggedConstants.ColonType, SclTaggedConstants.ExistentialClause, SclTaggedConstants.IdCompoundType, SclTaggedConstants.InfixType, SclTaggedConstants.LowerType, SclTaggedConstants.Refinement, SclTaggedConstants.TypeArgs, SclTaggedConstants.TypeParamClause, SclTaggedConstants.Types, SclTaggedConstants.UpperType, SclTaggedConstants.VariantTypeParam, SclTaggedConstants.ViewType, SclTaggedConstants.SelfTypeId, SclTaggedConstants.SelfTypeThis, SclTaggedConstants.SimpleTypeId, SclTaggedConstants.SimpleTypePathType, SclTaggedConstants.SimpleTypeStableId, SclTaggedConstants.SimpleTypeTypeArgs, SclTaggedConstants.SimpleTypeTypeBound, SclTaggedConstants.SimpleTypeTypes, SclTaggedConstants.TypeParamId, SclTaggedConstants.TypeParamUnderscore, SclTaggedConstants.TypeFunctionArgTypes, SclTaggedConstants.TypeInfixType, SclTaggedConstants.ParamTypeLambda, SclTaggedConstants.ParamTypeType, SclTaggedConstants.ParamTypeTypeAsterix, SclTaggedConstants.AssignExpr, SclTaggedConstants.ColonParamType, SclTaggedConstants.FunTypeParamClause, SclTaggedConstants.ImplicitParams, SclTaggedConstants.Param, SclTaggedConstants.ParamClause, SclTaggedConstants.ParamClauses, SclTaggedConstants.Params],
                    [SclTaggedConstants.Keyword, SclTaggedConstants.With, SclTaggedConstants.Punctuator, SclTaggedConstants.Comma, SclTaggedConstants.Dot, SclTaggedConstants.Semi, SclTaggedConstants.Vertical, SclTaggedConstants.Ident, SclTaggedConstants.ImplicitOrLazy, SclTaggedConstants.LiteralValue, SclTaggedConstants.LocalModifierKeyword, SclTaggedConstants.Operator, SclTaggedConstants.PlusOrMinusOperator, SclTaggedConstants.ValOrVar],
                    [SclTaggedConstants.Path1Id, SclTaggedConstants.Path1SuperId, SclTaggedConstants.Path1This],
                    [SclTaggedConstants.CompoundTypeAnnotType, SclTaggedConstants.CompoundTypeRefinement],
                    [SclTaggedConstants.ExistentialDclType, SclTaggedConstants.ExistentialDclVal],
                    [SclTaggedConstants.FunctionArgTypesInfixType, SclTaggedConstants.FunctionArgTypesParamTypes],
                    [SclTaggedConstants.RefineStatDcl, SclTaggedConstants.RefineStatType],
                    [SclTaggedConstants.SelfTypeId, SclTaggedConstants.SelfTypeThis],
                    [SclTaggedConstants.SimpleTypeId, SclTaggedConstants.SimpleTypePathType, SclTaggedConstants.SimpleTypeStableId, SclTaggedConstants.SimpleTypeTypeArgs, SclTaggedConstants.SimpleTypeTypeBound, SclTaggedConstants.SimpleTypeTypes],
                    [SclTaggedConstants.TypeParamId, SclTaggedConstants.TypeParamUnderscore],
                    [SclTaggedConstants.TypeFunctionArgTypes, SclTaggedConstants.TypeInfixType],
                    [SclTaggedConstants.ParamTypeLambda, SclTaggedConstants.ParamTypeType, SclTaggedConstants.ParamTypeTypeAsterix]
            };

            // Stays null and is what the setup's DescendantsInfo property receives. The jagged
            // array named descendantsInfo above goes into CompoundSets instead. When tracing where
            // each table ends up, follow the property names in the initializer rather than the
            // local names.
            int[] descendantsEnum = null;
            // Equals the index of the last singleton row. The 244 compound rows (0–243) plus the
            // 14 token rows make 258 rows, numbered 0 through 257. The value is a literal, not
            // computed from the tables, so it does not change on its own when kinds are added or
            // removed.
            int LastNodeType = 257;

            // An entry's position is its compound index: compoundNames[0] is
            // "AccessModifierPrivate" and compoundNames[243] is "Params", 244 names in all. The
            // order matches the first 244 singleton rows exactly. The 14 token kinds have no entry
            // here; only compound kinds are named.
            var compoundNames = new[] { "AccessModifierPrivate", "AccessModifierProtected", "AccessQualifierId", "AccessQualifierThis", "BindingId", "BindingUnderscore", "ImportSelectorId", "ImportSelectorLambdaId", "ImportSelectorLambdaUnderscore", "ImportSelectorUnderscore", "ImportExprId", "ImportExprImportSelector", "ImportExprUnderscore", "ImportSelectors", "ModifierAccess", "ModifierLocal", "ModifierOverride", "Annotation", "Bindings", "ConstrAnnotation", "Import", "TemplateBody", "TemplateStatDcl", "TemplateStatDef", "TemplateStatExpr", "TemplateStatImport", "ClassTemplateOptClassTemplate", "ClassTemplateOptTemplateBody", "ConstrExprConstrBlock", "ConstrExprSelfInvocation", "SemiBlockStat", "DclFunDcl", "DclTypeDcl", "DclValDcl", "DclVarDcl", "DefFunDef", "DefPatVarDef", "DefTmplDef", "DefTypeDef", "FunDefConstrBlock", "FunDefConstrExpr", "FunDefBlock", "FunDefConstr", "FunDefExpr", "PatVarDefVal", "PatVarDefVar", "ClassDef", "ClassParents", "ClassTemplate", "Constr", "ConstrBlock", "EarlyDef", "EarlyDefs", "FunDcl", "FunSig", "Notebook", "ObjectDef", "Package", "PackageObject", "Packaging", "PatDef", "SelfInvocation", "TopStatSeq", "TraitDef", "TraitParents", "TraitTemplate", "TypeDcl", "TypeDef", "Unit", "ValDcl", "VarDcl", "WithAnnotType", "TmplDefClassDef", "TmplDefObjectDef", "TmplDefTraitDef", "TopStatComment", "TopStatImport", "TopStatPackageObject", "TopStatPackaging", "TopStatScript", "TopStatTmplDef", "TraitTemplateOptTemplateBody", "TraitTemplateOptTraitTemplate", "VarDefIdsType", "VarDefPatDef", "ArgumentExprsBlockExpr", "ArgumentExprsPostfixExpr", "BraceArgumentExprs", "ExprsComma", "ParArgumentExprs", "AscriptionAnnotation", "AscriptionInfixType", "AscriptionUnderscoreAsterisk", "BinaryIdentExpr", "BlockExprBlock", "BlockExprBlockForLambda", "BlockExprCaseClause", "BlockStatDef", "BlockStatExpr1", "BlockStatImport", "BlockStatTmplDef", "DotIdTail", "DotIdTailExprArgumentExpr", "DotIdTailExprDotId", "EnumeratorClauseBrace", "EnumeratorClausePar", "ForExpr1", "ElseClause", "IfExpr1", "Expr1PostfixAscription", "Expr1PostfixExpr", "Expr1PostfixMatch", "ArgAssignExpr1", "DoExpr1", "IdAssignExpr1", "ReturnExpr1", "ThrowExpr1", "WhileExpr1", "CatchClause", "FinallyClause", "TryExpr1", "TryClauseBlock", "TryClauseExpr", "ExprLambdaBindings", "ExprLambdaId", "ExprLambdaUnderscore", "ExprExpr1", "GeneratorGuard", "GeneratorPattern1", "BitNot", "Negative", "Not", "Positive", "PrefixSimpleExpr", "Pattern1Id", "Pattern1Pattern2", "Pattern1Underscore", "Pattern2Id", "Pattern2Pattern3", "IdSimplePattern", "Pattern3", "PatternsPattern", "PatternsWildcard", "CommaPatterns", "IdAt", "Pattern", "PatternsComma", "SimplePatternLiteral", "SimplePatternPatterns", "SimplePatternStableId", "SimplePatternStableIdPatterns", "SimplePatternStableIdPatternsWildcard", "SimplePatternUnderscore", "ResultExprBlockBindings", "ResultExprBlockCompoundTypeId", "ResultExprBlockCompoundTypeUnderscore", "ResultExprExpr1", "Block", "CaseClause", "CaseClauses", "Enumerators", "Exprs", "Generator", "Guard", "PostfixExpr", "SimpleExprDot", "CallFunctionExpr", "SimpleExpr", "SingleExprBlockExpr", "SingleExprBraceExprLambda", "SingleExprLiteral", "SingleExprParExprs", "SingleExprPath", "SingleExprUnderscore", "SingleSqlExpr", "SingleExprNew", "SingleExprNewClassTemplate", "SingleExprNewTemplateBody", "TailCallFunction", "TailExprArgumentExprs", "TailExprDotId", "TailExprTypeArgs", "TailExprUnderscore", "InterpolatedBlock", "InterpolatedId", "InterpolatedString", "Interpolation", "Path1Id", "Path1SuperId", "Path1This", "Path", "ClassQualifier", "Ids", "QualId", "StableId", "ClassParam", "ClassParamClause", "ClassParamClauses", "ClassParams", "ImplicitClassParams", "CompoundTypeAnnotType", "CompoundTypeRefinement", "ExistentialDclType", "ExistentialDclVal", "FunctionArgTypesInfixType", "FunctionArgTypesParamTypes", "RefineStatDcl", "RefineStatType", "AnnotType", "ColonType", "ExistentialClause", "IdCompoundType", "InfixType", "LowerType", "Refinement", "TypeArgs", "TypeParamClause", "Types", "UpperType", "VariantTypeParam", "ViewType", "SelfTypeId", "SelfTypeThis", "SimpleTypeId", "SimpleTypePathType", "SimpleTypeStableId", "SimpleTypeTypeArgs", "SimpleTypeTypeBound", "SimpleTypeTypes", "TypeParamId", "TypeParamUnderscore", "TypeFunctionArgTypes", "TypeInfixType", "ParamTypeLambda", "ParamTypeType", "ParamTypeTypeAsterix", "AssignExpr", "ColonParamType", "FunTypeParamClause", "ImplicitParams", "Param", "ParamClause", "ParamClauses", "Params" };
            // The inverse of compoundNames: each key maps to its own position in that array. For
            // example, "Path" maps to 190, and compoundNames[190] is "Path", after Path1Id 187,
            // Path1SuperId 188 and Path1This 189. Lookups use the default string comparer, which
            // is ordinal and case-sensitive, so "path" is not found. The collection initializer
            // calls Add, which throws on a duplicate key, so a repeated name fails when this
            // method runs instead of overwriting an earlier entry.
            var compoundMap = new Dictionary<string, int>() { { "AccessModifierPrivate", 0 }, { "AccessModifierProtected", 1 }, { "AccessQualifierId", 2 }, { "AccessQualifierThis", 3 }, { "BindingId", 4 }, { "BindingUnderscore", 5 }, { "ImportSelectorId", 6 }, { "ImportSelectorLambdaId", 7 }, { "ImportSelectorLambdaUnderscore", 8 }, { "ImportSelectorUnderscore", 9 }, { "ImportExprId", 10 }, { "ImportExprImportSelector", 11 }, { "ImportExprUnderscore", 12 }, { "ImportSelectors", 13 }, { "ModifierAccess", 14 }, { "ModifierLocal", 15 }, { "ModifierOverride", 16 }, { "Annotation", 17 }, { "Bindings", 18 }, { "ConstrAnnotation", 19 }, { "Import", 20 }, { "TemplateBody", 21 }, { "TemplateStatDcl", 22 }, { "TemplateStatDef", 23 }, { "TemplateStatExpr", 24 }, { "TemplateStatImport", 25 }, { "ClassTemplateOptClassTemplate", 26 }, { "ClassTemplateOptTemplateBody", 27 }, { "ConstrExprConstrBlock", 28 }, { "ConstrExprSelfInvocation", 29 }, { "SemiBlockStat", 30 }, { "DclFunDcl", 31 }, { "DclTypeDcl", 32 }, { "DclValDcl", 33 }, { "DclVarDcl", 34 }, { "DefFunDef", 35 }, { "DefPatVarDef", 36 }, { "DefTmplDef", 37 }, { "DefTypeDef", 38 }, { "FunDefConstrBlock", 39 }, { "FunDefConstrExpr", 40 }, { "FunDefBlock", 41 }, { "FunDefConstr", 42 }, { "FunDefExpr", 43 }, { "PatVarDefVal", 44 }, { "PatVarDefVar", 45 }, { "ClassDef", 46 }, { "ClassParents", 47 }, { "ClassTemplate", 48 }, { "Constr", 49 }, { "ConstrBlock", 50 }, { "EarlyDef", 51 }, { "EarlyDefs", 52 }, { "FunDcl", 53 }, { "FunSig", 54 }, { "Notebook", 55 }, { "ObjectDef", 56 }, { "Package", 57 }, { "PackageObject", 58 }, { "Packaging", 59 }, { "PatDef", 60 }, { "SelfInvocation", 61 }, { "TopStatSeq", 62 }, { "TraitDef", 63 }, { "TraitParents", 64 }, { "TraitTemplate", 65 }, { "TypeDcl", 66 }, { "TypeDef", 67 }, { "Unit", 68 }, { "ValDcl", 69 }, { "VarDcl", 70 }, { "WithAnnotType", 71 }, { "TmplDefClassDef", 72 }, { "TmplDefObjectDef", 73 }, { "TmplDefTraitDef", 74 }, { "TopStatComment", 75 }, { "TopStatImport", 76 }, { "TopStatPackageObject", 77 }, { "TopStatPackaging", 78 }, { "TopStatScript", 79 }, { "TopStatTmplDef", 80 }, { "TraitTemplateOptTemplateBody", 81 }, { "TraitTemplateOptTraitTemplate", 82 }, { "VarDefIdsType", 83 }, { "VarDefPatDef", 84 }, { "ArgumentExprsBlockExpr", 85 }, { "ArgumentExprsPostfixExpr", 86 }, { "BraceArgumentExprs", 87 }, { "ExprsComma", 88 }, { "ParArgumentExprs", 89 }, { "AscriptionAnnotation", 90 }, { "AscriptionInfixType", 91 }, { "AscriptionUnderscoreAsterisk", 92 }, { "BinaryIdentExpr", 93 }, { "BlockExprBlock", 94 }, { "BlockExprBlockForLambda", 95 }, { "BlockExprCaseClause", 96 }, { "BlockStatDef", 97 }, { "BlockStatExpr1", 98 }, { "BlockStatImport", 99 }, { "BlockStatTmplDef", 100 }, { "DotIdTail", 101 }, { "DotIdTailExprArgumentExpr", 102 }, { "DotIdTailExprDotId", 103 }, { "EnumeratorClauseBrace", 104 }, { "EnumeratorClausePar", 105 }, { "ForExpr1", 106 }, { "ElseClause", 107 }, { "IfExpr1", 108 }, { "Expr1PostfixAscription", 109 }, { "Expr1PostfixExpr", 110 }, { "Expr1PostfixMatch", 111 }, { "ArgAssignExpr1", 112 }, { "DoExpr1", 113 }, { "IdAssignExpr1", 114 }, { "ReturnExpr1", 115 }, { "ThrowExpr1", 116 }, { "WhileExpr1", 117 }, { "CatchClause", 118 }, { "FinallyClause", 119 }, { "TryExpr1", 120 }, { "TryClauseBlock", 121 }, { "TryClauseExpr", 122 }, { "ExprLambdaBindings", 123 }, { "ExprLambdaId", 124 }, { "ExprLambdaUnderscore", 125 }, { "ExprExpr1", 126 }, { "GeneratorGuard", 127 }, { "GeneratorPattern1", 128 }, { "BitNot", 129 }, { "Negative", 130 }, { "Not", 131 }, { "Positive", 132 }, { "PrefixSimpleExpr", 133 }, { "Pattern1Id", 134 }, { "Pattern1Pattern2", 135 }, { "Pattern1Underscore", 136 }, { "Pattern2Id", 137 }, { "Pattern2Pattern3", 138 }, { "IdSimplePattern", 139 }, { "Pattern3", 140 }, { "PatternsPattern", 141 }, { "PatternsWildcard", 142 }, { "CommaPatterns", 143 }, { "IdAt", 144 }, { "Pattern", 145 }, { "PatternsComma", 146 }, { "SimplePatternLiteral", 147 }, { "SimplePatternPatterns", 148 }, { "SimplePatternStableId", 149 }, { "SimplePatternStableIdPatterns", 150 }, { "SimplePatternStableIdPatternsWildcard", 151 }, { "SimplePatternUnderscore", 152 }, { "ResultExprBlockBindings", 153 }, { "ResultExprBlockCompoundTypeId", 154 }, { "ResultExprBlockCompoundTypeUnderscore", 155 }, { "ResultExprExpr1", 156 }, { "Block", 157 }, { "CaseClause", 158 }, { "CaseClauses", 159 }, { "Enumerators", 160 }, { "Exprs", 161 }, { "Generator", 162 }, { "Guard", 163 }, { "PostfixExpr", 164 }, { "SimpleExprDot", 165 }, { "CallFunctionExpr", 166 }, { "SimpleExpr", 167 }, { "SingleExprBlockExpr", 168 }, { "SingleExprBraceExprLambda", 169 }, { "SingleExprLiteral", 170 }, { "SingleExprParExprs", 171 }, { "SingleExprPath", 172 }, { "SingleExprUnderscore", 173 }, { "SingleSqlExpr", 174 }, { "SingleExprNew", 175 }, { "SingleExprNewClassTemplate", 176 }, { "SingleExprNewTemplateBody", 177 }, { "TailCallFunction", 178 }, { "TailExprArgumentExprs", 179 }, { "TailExprDotId", 180 }, { "TailExprTypeArgs", 181 }, { "TailExprUnderscore", 182 }, { "InterpolatedBlock", 183 }, { "InterpolatedId", 184 }, { "InterpolatedString", 185 }, { "Interpolation", 186 }, { "Path1Id", 187 }, { "Path1SuperId", 188 }, { "Path1This", 189 }, { "Path", 190 }, { "ClassQualifier", 191 }, { "Ids", 192 }, { "QualId", 193 }, { "StableId", 194 }, { "ClassParam", 195 }, { "ClassParamClause", 196 }, { "ClassParamClauses", 197 }, { "ClassParams", 198 }, { "ImplicitClassParams", 199 }, { "CompoundTypeAnnotType", 200 }, { "CompoundTypeRefinement", 201 }, { "ExistentialDclType", 202 }, { "ExistentialDclVal", 203 }, { "FunctionArgTypesInfixType", 204 }, { "FunctionArgTypesParamTypes", 205 }, { "RefineStatDcl", 206 }, { "RefineStatType", 207 }, { "AnnotType", 208 }, { "ColonType", 209 }, { "ExistentialClause", 210 }, { "IdCompoundType", 211 }, { "InfixType", 212 }, { "LowerType", 213 }, { "Refinement", 214 }, { "TypeArgs", 215 }, { "TypeParamClause", 216 }, { "Types", 217 }, { "UpperType", 218 }, { "VariantTypeParam", 219 }, { "ViewType", 220 }, { "SelfTypeId", 221 }, { "SelfTypeThis", 222 }, { "SimpleTypeId", 223 }, { "SimpleTypePathType", 224 }, { "SimpleTypeStableId", 225 }, { "SimpleTypeTypeArgs", 226 }, { "SimpleTypeTypeBound", 227 }, { "SimpleTypeTypes", 228 }, { "TypeParamId", 229 }, { "TypeParamUnderscore", 230 }, { "TypeFunctionArgTypes", 231 }, { "TypeInfixType", 232 }, { "ParamTypeLambda", 233 }, { "ParamTypeType", 234 }, { "ParamTypeTypeAsterix", 235 }, { "AssignExpr", 236 }, { "ColonParamType", 237 }, { "FunTypeParamClause", 238 }, { "ImplicitParams", 239 }, { "Param", 240 }, { "ParamClause", 241 }, { "ParamClauses", 242 }, { "Params", 243 } };

            // Assigns the out parameter before the ref return, as C# requires. Parent is null and
            // Extent is 0. CompoundSets takes the jagged array, CompoundNames and CompoundMap take
            // the two name tables, LastNodeType takes 257, and Prefix takes "Scl". The grouped
            // rows also include one empty row, a row listing every compound kind in a slightly
            // different order (StableId comes before Path there), and a row listing the 14 token
            // kinds.
            setup = new LanguageSetup()
            {
                Parent = null,
                Extent = 0,
                LastNodeType = LastNodeType,
                CompoundSets = descendantsInfo,
                DescendantsInfo = descendantsEnum,
                CompoundNames = compoundNames,
                CompoundMap = compoundMap,
                Prefix = prefix
            };
            // Returns a reference to the caller's out variable, not a copy, so writing through the
            // returned reference changes that same variable.
            return ref setup;
        }

        /// <summary>
        /// Registers the number of token-level kinds and returns default Nil. Nil's only use here
        /// is as a value stored in InitToken, which lets the registration run as a field assignment
        /// inside the static constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static Nil Init()
        {
            // 14 matches the token rows in the table: Keyword, With, Comma, Dot, Punctuator, Semi,
            // Vertical, Ident, ImplicitOrLazy, LiteralValue, LocalModifierKeyword, Operator,
            // PlusOrMinusOperator and ValOrVar. Together with the 244 compound names this gives
            // 258 kinds, the same total implied by LastNodeType 257. The literal does not follow
            // that list when token kinds change.
            RegisterNonCompoundCount(14);
            // The returned value carries no data; the call is made for its registration step
            // alone.
            return default;
        }

        /// <summary>
        /// Returns a new SclTemplateReader on every call; this class keeps no reader between calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader() => new SclTemplateReader();

        /// <summary>
        /// Returns the Scala pretty-printer template, loading it on the first call and reusing the
        /// loaded object after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate()
        {
            // The ??= operator calls ReadTemplate for "SclTemplate.pp" only while template is
            // null, so only the first call does the read. If ReadTemplate returned null, the field
            // would stay null and the next call would read the file again.
            return template ??= ReadTemplate<SclPrettyPrinter>("SclTemplate.pp");
        }

        /// <summary>
        /// Override of a base hook whose only work here is to call SclPrettyPrinter.Reset. Nothing
        /// in this class is changed by it; the cached template is left as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated()
        {
            // Calls Reset on the printer type itself, so the object that later reads of the
            // PrettyPrinter property return depends on what Reset leaves in
            // SclPrettyPrinter.Instance.
            SclPrettyPrinter.Reset();
        }

        /// <summary>
        /// Reads SclPrettyPrinter.Instance each time the property is evaluated rather than storing
        /// it in a field here, so after a Reset the property returns whatever Instance holds at
        /// that moment.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter => SclPrettyPrinter.Instance;

        /// <summary>The name the language is registered under.</summary>
        public const string Scala = "Scala";

        /// <summary>
        /// Assigned once, in the static constructor. Being readonly, it cannot be reassigned
        /// afterwards, so every access after type initialization sees the same object.
        /// </summary>
        public static readonly SclLanguageServices Instance;

        /// <summary>
        /// Holds the Nil returned by Init, which ties the registration to type initialization. It
        /// is internal and not readonly, so other code in this assembly can assign it, but doing so
        /// does not run the registration again.
        /// </summary>
        internal static Nil InitToken;

        /// <summary>
        /// The runtime runs this once, before the first access to a static member or the first
        /// instance is created. Instance is built first and Init runs second, so any work done
        /// while constructing Instance takes place before the count of 14 is registered.
        /// </summary>
        static SclLanguageServices()
        {
            // Creates the shared object through the implicit parameterless constructor. The
            // constructor of the LanguageServices base runs as part of this call.
            Instance = new SclLanguageServices();
            // Runs the registration after Instance exists. Swapping these two lines would register
            // the count before the instance is constructed.
            InitToken = Init();
        }
    }
}
