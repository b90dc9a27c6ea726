/*
 * Builds the lookup table that the base TemplateReader obtains through the Setup override. Each
 * string name maps to an array of integer kind ids from SclConstants. The section comments split
 * the names into atomic token categories, core placeholders and simplified placeholders. Two broad
 * entries, Compound and Atom, list large sets of ids directly. Ids are shared between entries, so
 * one id can satisfy several names; for example, BitNot sits under PrefixOperatorExpr, PrefixExpr,
 * InfixExpr and Compound. Every array is written out in full, so an id that belongs to several
 * names must be added to each of them by hand.
 */
using Zenletia.Common.Tools.PrettyPrinter;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST;

/// <summary>
/// Only Setup is overridden; everything else comes from TemplateReader unchanged.
/// </summary>
[ExcludeFromCodeCoverage]
public class SclTemplateReader : TemplateReader
{
    /// <summary>
    /// Takes no input and fills a new dictionary with a fixed sequence of Add calls, so the
    /// contents are set entirely by the code below. Entries hold only ids, never other key names. A
    /// relation such as Expr containing the ExprLambda variants is kept by repeating those ids, not
    /// by any link that a lookup could follow.
    /// </summary>
    protected override Dictionary<string, int[]> Setup()
    {
        // Dictionary.Add throws ArgumentException for a key already present. Each name below must
        // therefore appear once: a second "Expr" line would make Setup fail instead of merging or
        // replacing the first entry.
        Dictionary<string, int[]> keys = new Dictionary<string, int[]>();

        // Atomic tokens
        keys.Add("Keyword", new int[] { SclConstants.With, SclConstants.ImplicitOrLazy, SclConstants.LocalModifierKeyword,SclConstants.ValOrVar });
        // The four punctuation ids also appear one by one in the Atom entry, beside the Punctuator
        // id itself.
        keys.Add("Punctuator", new int[] {  SclConstants.Comma, SclConstants.Dot, SclConstants.Semi, SclConstants.Vertical });
        // A lookup of Operator gives a one-element array holding PlusOrMinusOperator. Atom lists
        // both Operator and PlusOrMinusOperator as separate ids.
        keys.Add("Operator", new int[] {  SclConstants.PlusOrMinusOperator });

        // Core placeholders
        keys.Add("AccessModifier", new int[] { SclConstants.AccessModifierPrivate, SclConstants.AccessModifierProtected });
        // Core placeholder entries share a shape: the key is a rule name and the ids are its
        // variants, usually the key plus a suffix, as AccessQualifierId and AccessQualifierThis
        // for AccessQualifier.
        keys.Add("AccessQualifier", new int[] { SclConstants.AccessQualifierId , SclConstants.AccessQualifierThis });
        keys.Add("Binding", new int[] { SclConstants.BindingId , SclConstants.BindingUnderscore });
        // The four selector variants are listed here, while the ImportSelectors id, with its
        // plural name, appears only in Compound.
        keys.Add("ImportSelector", new int[] { SclConstants.ImportSelectorId, SclConstants.ImportSelectorLambdaId, SclConstants.ImportSelectorLambdaUnderscore, SclConstants.ImportSelectorUnderscore });
        // ImportExprImportSelector is a single id of its own. The table does not pull the
        // ImportSelector entry into ImportExpr, so a lookup of ImportExpr gives exactly these
        // three ids.
        keys.Add("ImportExpr", new int[] { SclConstants.ImportExprId, SclConstants.ImportExprImportSelector, SclConstants.ImportExprUnderscore });
        // Three modifier variants, each also repeated in the Compound list.
        keys.Add("Modifier", new int[] { SclConstants.ModifierAccess, SclConstants.ModifierLocal, SclConstants.ModifierOverride });
        keys.Add("TemplateStat", new int[] { SclConstants.TemplateStatDcl, SclConstants.TemplateStatDef, SclConstants.TemplateStatExpr, SclConstants.TemplateStatImport });
        keys.Add("ClassTemplateOpt", new int[] {  SclConstants.ClassTemplateOptClassTemplate, SclConstants.ClassTemplateOptTemplateBody });
        keys.Add("ConstrExpr", new int[] {  SclConstants.ConstrExprConstrBlock, SclConstants.ConstrExprSelfInvocation });
        // These variant ids are distinct from the plain FunDcl, TypeDcl, ValDcl and VarDcl ids.
        // The plain ids have no key of their own and are listed only under Compound.
        keys.Add("Dcl", new int[] {  SclConstants.DclFunDcl, SclConstants.DclTypeDcl, SclConstants.DclValDcl, SclConstants.DclVarDcl });
        keys.Add("Def", new int[] { SclConstants.DefFunDef, SclConstants.DefPatVarDef, SclConstants.DefTmplDef, SclConstants.DefTypeDef });
        // The ids here, FunDefConstrBlock and FunDefConstrExpr, drop the Clause part of the key,
        // so key strings and id names need not match exactly.
        keys.Add("FunDefConstrClause", new int[] { SclConstants.FunDefConstrBlock, SclConstants.FunDefConstrExpr });
        // FunDefConstr is one variant id of FunDef. It is a different thing from the
        // FunDefConstrClause key above, whose two ids are not in this array.
        keys.Add("FunDef", new int[] { SclConstants.FunDefBlock, SclConstants.FunDefConstr, SclConstants.FunDefExpr });
        keys.Add("PatVarDef", new int[] { SclConstants.PatVarDefVal, SclConstants.PatVarDefVar });
        keys.Add("TmplDef", new int[] { SclConstants.TmplDefClassDef, SclConstants.TmplDefObjectDef, SclConstants.TmplDefTraitDef });
        // Six top-level statement variants, among them TopStatComment and TopStatScript, all
        // repeated in Compound.
        keys.Add("TopStat", new int[] { SclConstants.TopStatComment, SclConstants.TopStatImport, SclConstants.TopStatPackageObject, SclConstants.TopStatPackaging, SclConstants.TopStatScript, SclConstants.TopStatTmplDef });
        keys.Add("TraitTemplateOpt", new int[] { SclConstants.TraitTemplateOptTemplateBody, SclConstants.TraitTemplateOptTraitTemplate });
        keys.Add("VarDef", new int[] { SclConstants.VarDefIdsType, SclConstants.VarDefPatDef });
        // The array mixes ids carrying the key as prefix with two that do not, BraceArgumentExprs
        // and ParArgumentExprs. Membership comes only from the listed ids, not from their names.
        keys.Add("ArgumentExprs", new int[] { SclConstants.ArgumentExprsBlockExpr, SclConstants.ArgumentExprsPostfixExpr, SclConstants.BraceArgumentExprs, SclConstants.ParArgumentExprs });
        keys.Add("Ascription", new int[] { SclConstants.AscriptionAnnotation, SclConstants.AscriptionInfixType, SclConstants.AscriptionUnderscoreAsterisk });
        // Three block expression variants; BlockExprBlockForLambda is a separate id from
        // BlockExprBlock.
        keys.Add("BlockExpr", new int[] {  SclConstants.BlockExprBlock, SclConstants.BlockExprBlockForLambda, SclConstants.BlockExprCaseClause });
        // BlockStatExpr1 is its own id and does not bring in the Expr1 entry's ids.
        keys.Add("BlockStat", new int[] {  SclConstants.BlockStatDef, SclConstants.BlockStatExpr1, SclConstants.BlockStatImport, SclConstants.BlockStatTmplDef });
        keys.Add("DotIdTailExpr", new int[] {  SclConstants.DotIdTailExprArgumentExpr, SclConstants.DotIdTailExprDotId });
        keys.Add("EnumeratorClause", new int[] {  SclConstants.EnumeratorClauseBrace, SclConstants.EnumeratorClausePar });
        // The key Expr1PostfixExpr and the id SclConstants.Expr1PostfixExpr are different things.
        // This entry holds only the Ascription and Match ids, while the id of the same name is
        // listed under Expr1 below.
        keys.Add("Expr1PostfixExpr", new int[] {  SclConstants.Expr1PostfixAscription, SclConstants.Expr1PostfixMatch });
        // Twelve ids: both Expr1PostfixExpr variants and the Expr1PostfixExpr id itself, plus the
        // loop, branch, assignment, return, throw and try forms. A lookup of Expr1 therefore also
        // matches anything under Expr1PostfixExpr.
        keys.Add("Expr1", new int[] { SclConstants.ForExpr1, SclConstants.IfExpr1, SclConstants.Expr1PostfixExpr, SclConstants.Expr1PostfixAscription, SclConstants.Expr1PostfixMatch, SclConstants.ArgAssignExpr1, SclConstants.DoExpr1, SclConstants.IdAssignExpr1, SclConstants.ReturnExpr1, SclConstants.ThrowExpr1, SclConstants.WhileExpr1,SclConstants.TryExpr1 });
        keys.Add("TryClause", new int[] {  SclConstants.TryClauseBlock, SclConstants.TryClauseExpr });
        // Three lambda variants. They are repeated in the Expr entry, so adding a lambda variant
        // means editing both arrays.
        keys.Add("ExprLambda", new int[] {  SclConstants.ExprLambdaBindings, SclConstants.ExprLambdaId, SclConstants.ExprLambdaUnderscore });
        // Expr is ExprLambda's three ids followed by ExprExpr1, four in all, so any id accepted as
        // ExprLambda is also accepted as Expr.
        keys.Add("Expr", new int[] { SclConstants.ExprLambdaBindings, SclConstants.ExprLambdaId, SclConstants.ExprLambdaUnderscore, SclConstants.ExprExpr1 });
        keys.Add("GeneratorClause", new int[] {SclConstants.GeneratorGuard, SclConstants.GeneratorPattern1 });
        // Four prefix operator ids, and they form a nested chain across the next two lines.
        // PrefixExpr adds PrefixSimpleExpr, making five. InfixExpr adds BinaryIdentExpr, making
        // six.
        keys.Add("PrefixOperatorExpr", new int[] { SclConstants.BitNot, SclConstants.Negative, SclConstants.Not, SclConstants.Positive });
        // The ids are repeated here rather than taken from PrefixExpr. A new prefix operator must
        // be added to this array, to PrefixExpr and to PrefixOperatorExpr for the three to stay
        // nested.
        keys.Add("InfixExpr", new int[] { SclConstants.BinaryIdentExpr,SclConstants.BitNot, SclConstants.Negative, SclConstants.Not, SclConstants.Positive, SclConstants.PrefixSimpleExpr });
        keys.Add("PrefixExpr", new int[] { SclConstants.BitNot, SclConstants.Negative, SclConstants.Not, SclConstants.Positive, SclConstants.PrefixSimpleExpr });
        // Pattern1Pattern2 is one variant id of Pattern1, separate from the Pattern2 key on the
        // next line.
        keys.Add("Pattern1", new int[] { SclConstants.Pattern1Id, SclConstants.Pattern1Pattern2, SclConstants.Pattern1Underscore });
        keys.Add("Pattern2", new int[] { SclConstants.Pattern2Id, SclConstants.Pattern2Pattern3 });
        keys.Add("Patterns", new int[] { SclConstants.PatternsPattern, SclConstants.PatternsWildcard });
        // Six simple pattern variants, three of them built on a stable id with or without patterns
        // or a wildcard.
        keys.Add("SimplePattern", new int[] {  SclConstants.SimplePatternLiteral, SclConstants.SimplePatternPatterns, SclConstants.SimplePatternStableId, SclConstants.SimplePatternStableIdPatterns, SclConstants.SimplePatternStableIdPatternsWildcard, SclConstants.SimplePatternUnderscore });
        // Three nested entries share ids. ResultExpr has four, ResultExprBlock the same minus
        // ResultExprExpr1, making three, and ResultExprBlockCompoundType keeps only the Id and
        // Underscore forms, making two.
        keys.Add("ResultExpr", new int[] {  SclConstants.ResultExprBlockBindings, SclConstants.ResultExprBlockCompoundTypeId, SclConstants.ResultExprBlockCompoundTypeUnderscore, SclConstants.ResultExprExpr1 });
        keys.Add("ResultExprBlock", new int[] {  SclConstants.ResultExprBlockBindings, SclConstants.ResultExprBlockCompoundTypeId, SclConstants.ResultExprBlockCompoundTypeUnderscore });
        keys.Add("ResultExprBlockCompoundType", new int[] {  SclConstants.ResultExprBlockCompoundTypeId, SclConstants.ResultExprBlockCompoundTypeUnderscore });
        // SimpleExprBase pairs CallFunctionExpr with SimpleExpr. SimpleExprDot appears only under
        // Compound.
        keys.Add("SimpleExprBase", new int[] { SclConstants.CallFunctionExpr, SclConstants.SimpleExpr });
        // Eleven ids, including the SingleExprNew id together with its two variants and the
        // Interpolation id. A lookup of SingleExpr therefore covers every SingleExprNew case and
        // interpolated strings.
        keys.Add("SingleExpr", new int[] { SclConstants.SingleExprBlockExpr, SclConstants.SingleExprBraceExprLambda, SclConstants.SingleExprLiteral, SclConstants.SingleExprParExprs, SclConstants.SingleExprPath, SclConstants.SingleExprUnderscore, SclConstants.SingleSqlExpr, SclConstants.SingleExprNew, SclConstants.SingleExprNewClassTemplate, SclConstants.SingleExprNewTemplateBody, SclConstants.Interpolation });
        // Only the two variants; the SingleExprNew id itself is in SingleExpr but not in this
        // array.
        keys.Add("SingleExprNew", new int[] {  SclConstants.SingleExprNewClassTemplate, SclConstants.SingleExprNewTemplateBody });
        // Five tail forms, among them TailCallFunction, whose name does not start with the key.
        keys.Add("TailExpr", new int[] { SclConstants.TailCallFunction, SclConstants.TailExprArgumentExprs, SclConstants.TailExprDotId, SclConstants.TailExprTypeArgs, SclConstants.TailExprUnderscore });
        // These are the parts of an interpolation. The Interpolation id itself is listed under
        // SingleExpr and Compound, not here.
        keys.Add("InterpolationItem", new int[] { SclConstants.InterpolatedBlock, SclConstants.InterpolatedId, SclConstants.InterpolatedString });

        // Spans many rules in one array. Variant ids from the placeholder entries sit beside ids
        // that have no key of their own, such as ClassDef, Block, Guard, Exprs and Params. A new
        // compound kind needs a line here in addition to any placeholder entry it joins.
        keys.Add("Compound", new int[]
        {
            SclConstants.AccessModifierPrivate,
            SclConstants.AccessModifierProtected,
            SclConstants.AccessQualifierId,
            SclConstants.AccessQualifierThis,
            SclConstants.BindingId,
            SclConstants.BindingUnderscore,
            SclConstants.ImportSelectorId,
            SclConstants.ImportSelectorLambdaId,
            SclConstants.ImportSelectorLambdaUnderscore,
            SclConstants.ImportSelectorUnderscore,
            SclConstants.ImportExprId,
            SclConstants.ImportExprImportSelector,
            SclConstants.ImportExprUnderscore,
            SclConstants.ImportSelectors,

            SclConstants.ModifierAccess,
            SclConstants.ModifierLocal,
            SclConstants.ModifierOverride,

            SclConstants.Annotation,
            SclConstants.Bindings,
            SclConstants.ConstrAnnotation,
            SclConstants.Import,
            SclConstants.TemplateBody,
            SclConstants.TemplateStatDcl,
            SclConstants.TemplateStatDef,
            SclConstants.TemplateStatExpr,
            SclConstants.TemplateStatImport,

            SclConstants.ClassTemplateOptClassTemplate,
            SclConstants.ClassTemplateOptTemplateBody,

            SclConstants.ConstrExprConstrBlock,
            SclConstants.ConstrExprSelfInvocation,
            SclConstants.SemiBlockStat,
            SclConstants.DclFunDcl,
            SclConstants.DclTypeDcl,
            SclConstants.DclValDcl,
            SclConstants.DclVarDcl,
            SclConstants.DefFunDef,
            SclConstants.DefPatVarDef,
            SclConstants.DefTmplDef,
            SclConstants.DefTypeDef,
            SclConstants.FunDefConstrBlock,
            SclConstants.FunDefConstrExpr,
            SclConstants.FunDefBlock,
            SclConstants.FunDefConstr,
            SclConstants.FunDefExpr,
            SclConstants.PatVarDefVal,
            SclConstants.PatVarDefVar,

            SclConstants.ClassDef,
            SclConstants.ClassParents,
            SclConstants.ClassTemplate,
            SclConstants.Constr,
            SclConstants.ConstrBlock,
            SclConstants.EarlyDef,
            SclConstants.EarlyDefs,
            SclConstants.FunDcl,
            SclConstants.FunSig,
            SclConstants.Notebook,
            SclConstants.ObjectDef,
            SclConstants.Package,
            SclConstants.PackageObject,
            SclConstants.Packaging,
            SclConstants.PatDef,
            SclConstants.SelfInvocation,
            SclConstants.TopStatSeq,
            SclConstants.TraitDef,
            SclConstants.TraitParents,
            SclConstants.TraitTemplate,
            SclConstants.TypeDcl,
            SclConstants.TypeDef,
            SclConstants.Unit,
            SclConstants.ValDcl,
            SclConstants.VarDcl,
            SclConstants.WithAnnotType,

            SclConstants.TmplDefClassDef,
            SclConstants.TmplDefObjectDef,
            SclConstants.TmplDefTraitDef,

            SclConstants.TopStatComment,
            SclConstants.TopStatImport,
            SclConstants.TopStatPackageObject,
            SclConstants.TopStatPackaging,
            SclConstants.TopStatScript,
            SclConstants.TopStatTmplDef,

            SclConstants.TraitTemplateOptTemplateBody,
            SclConstants.TraitTemplateOptTraitTemplate,
            SclConstants.VarDefIdsType,
            SclConstants.VarDefPatDef,
            SclConstants.ArgumentExprsBlockExpr,
            SclConstants.ArgumentExprsPostfixExpr,
            SclConstants.BraceArgumentExprs,
            SclConstants.ExprsComma,
            SclConstants.ParArgumentExprs,
            SclConstants.AscriptionAnnotation,
            SclConstants.AscriptionInfixType,
            SclConstants.AscriptionUnderscoreAsterisk,
            SclConstants.BinaryIdentExpr,
            SclConstants.BlockExprBlock,
            SclConstants.BlockExprBlockForLambda,
            SclConstants.BlockExprCaseClause,
            SclConstants.BlockStatDef,
            SclConstants.BlockStatExpr1,
            SclConstants.BlockStatImport,
            SclConstants.BlockStatTmplDef,
            SclConstants.DotIdTail,
            SclConstants.DotIdTailExprArgumentExpr,
            SclConstants.DotIdTailExprDotId,
            SclConstants.EnumeratorClauseBrace,
            SclConstants.EnumeratorClausePar,
            SclConstants.ForExpr1,
            SclConstants.ElseClause,
            SclConstants.IfExpr1,
            SclConstants.Expr1PostfixExpr,
            SclConstants.Expr1PostfixAscription,
            SclConstants.Expr1PostfixMatch,
            SclConstants.ArgAssignExpr1,
            SclConstants.DoExpr1,
            SclConstants.IdAssignExpr1,
            SclConstants.ReturnExpr1,
            SclConstants.ThrowExpr1,
            SclConstants.WhileExpr1,
            SclConstants.CatchClause,
            SclConstants.FinallyClause,
            SclConstants.TryExpr1,
            SclConstants.TryClauseBlock,
            SclConstants.TryClauseExpr,
            SclConstants.ExprLambdaBindings,
            SclConstants.ExprLambdaId,
            SclConstants.ExprLambdaUnderscore,
            SclConstants.ExprExpr1,
            SclConstants.GeneratorGuard,
            SclConstants.GeneratorPattern1,
            SclConstants.BitNot,
            SclConstants.Negative,
            SclConstants.Not,
            SclConstants.Positive,
            SclConstants.PrefixSimpleExpr,
            SclConstants.Pattern1Id,
            SclConstants.Pattern1Pattern2,
            SclConstants.Pattern1Underscore,
            SclConstants.Pattern2Id,
            SclConstants.Pattern2Pattern3,
            SclConstants.IdSimplePattern,
            SclConstants.Pattern3,
            SclConstants.PatternsPattern,
            SclConstants.PatternsWildcard,
            SclConstants.CommaPatterns,
            SclConstants.IdAt,
            SclConstants.Pattern,
            SclConstants.PatternsComma,
            SclConstants.SimplePatternLiteral,
            SclConstants.SimplePatternPatterns,
            SclConstants.SimplePatternStableId,
            SclConstants.SimplePatternStableIdPatterns,
            SclConstants.SimplePatternStableIdPatternsWildcard,
            SclConstants.SimplePatternUnderscore,
            SclConstants.ResultExprBlockBindings,
            SclConstants.ResultExprBlockCompoundTypeId,
            SclConstants.ResultExprBlockCompoundTypeUnderscore,
            SclConstants.ResultExprExpr1,
            SclConstants.Block,
            SclConstants.CaseClause,
            SclConstants.CaseClauses,
            SclConstants.Enumerators,
            SclConstants.Exprs,
            SclConstants.Generator,
            SclConstants.Guard,
            SclConstants.PostfixExpr,
            SclConstants.SimpleExprDot,
            SclConstants.CallFunctionExpr,
            SclConstants.SimpleExpr,
            SclConstants.SingleExprBlockExpr,
            SclConstants.SingleExprBraceExprLambda,
            SclConstants.SingleExprLiteral,
            SclConstants.SingleExprParExprs,
            SclConstants.SingleExprPath,
            SclConstants.SingleExprUnderscore,
            SclConstants.SingleSqlExpr,
            SclConstants.SingleExprNew,
            SclConstants.SingleExprNewClassTemplate,
            SclConstants.SingleExprNewTemplateBody,
            SclConstants.TailCallFunction,
            SclConstants.TailExprArgumentExprs,
            SclConstants.TailExprDotId,
            SclConstants.TailExprTypeArgs,
            SclConstants.TailExprUnderscore,
            SclConstants.InterpolatedBlock,
            SclConstants.InterpolatedId,
            SclConstants.InterpolatedString,
            SclConstants.Interpolation,
            SclConstants.Path1Id,
            SclConstants.Path1SuperId,
            SclConstants.Path1This,
            SclConstants.StableId,
            SclConstants.Path,
            SclConstants.ClassQualifier,
            SclConstants.Ids,
            SclConstants.QualId,
            SclConstants.ClassParam,
            SclConstants.ClassParamClause,
            SclConstants.ClassParamClauses,
            SclConstants.ClassParams,
            SclConstants.ImplicitClassParams,
            SclConstants.CompoundTypeAnnotType,
            SclConstants.CompoundTypeRefinement,
            SclConstants.ExistentialDclType,
            SclConstants.ExistentialDclVal,
            SclConstants.FunctionArgTypesInfixType,
            SclConstants.FunctionArgTypesParamTypes,
            SclConstants.RefineStatDcl,
            SclConstants.RefineStatType,
            SclConstants.AnnotType,
            SclConstants.ColonType,
            SclConstants.ExistentialClause,
            SclConstants.IdCompoundType,
            SclConstants.InfixType,
            SclConstants.LowerType,
            SclConstants.Refinement,
            SclConstants.TypeArgs,
            SclConstants.TypeParamClause,
            SclConstants.Types,
            SclConstants.UpperType,
            SclConstants.VariantTypeParam,
            SclConstants.ViewType,
            SclConstants.SelfTypeId,
            SclConstants.SelfTypeThis,
            SclConstants.SimpleTypeId,
            SclConstants.SimpleTypePathType,
            SclConstants.SimpleTypeStableId,
            SclConstants.SimpleTypeTypeArgs,
            SclConstants.SimpleTypeTypeBound,
            SclConstants.SimpleTypeTypes,
            SclConstants.TypeParamId,
            SclConstants.TypeParamUnderscore,
            SclConstants.TypeFunctionArgTypes,
            SclConstants.TypeInfixType,
            SclConstants.ParamTypeLambda,
            SclConstants.ParamTypeType,
            SclConstants.ParamTypeTypeAsterix,
            SclConstants.AssignExpr,
            SclConstants.ColonParamType,
            SclConstants.FunTypeParamClause,
            SclConstants.ImplicitParams,
            SclConstants.Param,
            SclConstants.ParamClause,
            SclConstants.ParamClauses,
            SclConstants.Params
        });

        // Fourteen ids. It holds the group ids Keyword, Punctuator and Operator beside each of
        // their member ids, plus Ident and LiteralValue, which have no key of their own.
        keys.Add("Atom", new int[]
        {
            SclConstants.Keyword,
            SclConstants.With,
            SclConstants.Punctuator,
            SclConstants.Comma,
            SclConstants.Dot,
            SclConstants.Semi,
            SclConstants.Vertical,
            SclConstants.Ident,
            SclConstants.ImplicitOrLazy,
            SclConstants.LiteralValue,
            SclConstants.LocalModifierKeyword,
            SclConstants.Operator,
            SclConstants.PlusOrMinusOperator,
            SclConstants.ValOrVar
        });

        // Simplified placeholders
        keys.Add("Path1", new int[] {  SclConstants.Path1Id,  SclConstants.Path1SuperId,  SclConstants.Path1This });
        // A lookup of StableId yields only the Path id. The id named StableId is not in this
        // array; it appears in Compound.
        keys.Add("StableId", new int[] {  SclConstants.Path });
        // The two compound type variants, also listed one by one in Compound.
        keys.Add("CompoundType", new int[] {  SclConstants.CompoundTypeAnnotType,  SclConstants.CompoundTypeRefinement });
        // Two existential declaration variants. ExistentialClause is a separate id that appears
        // only in Compound.
        keys.Add("ExistentialDcl", new int[] {  SclConstants.ExistentialDclType,  SclConstants.ExistentialDclVal });
        // FunctionArgTypes has two variants. Its id is reused by TypeFunctionArgTypes under Type
        // only as part of a name, with no link between the entries.
        keys.Add("FunctionArgTypes", new int[] {  SclConstants.FunctionArgTypesInfixType,  SclConstants.FunctionArgTypesParamTypes });
        // Two refinement statement variants. The Refinement id itself appears only in Compound.
        keys.Add("RefineStat", new int[] {  SclConstants.RefineStatDcl,  SclConstants.RefineStatType });
        // Two self type variants, an identifier form and a this form.
        keys.Add("SelfType", new int[] {  SclConstants.SelfTypeId,  SclConstants.SelfTypeThis });
        // Six simple type variants, each also present in Compound.
        keys.Add("SimpleType", new int[] {  SclConstants.SimpleTypeId,  SclConstants.SimpleTypePathType,  SclConstants.SimpleTypeStableId,  SclConstants.SimpleTypeTypeArgs,  SclConstants.SimpleTypeTypeBound,  SclConstants.SimpleTypeTypes });
        // Two type parameter variants. VariantTypeParam and TypeParamClause are separate ids
        // listed under Compound.
        keys.Add("TypeParam", new int[] {  SclConstants.TypeParamId,  SclConstants.TypeParamUnderscore });
        // Two variants, function argument types and infix type. InfixType as a plain id appears
        // only in Compound.
        keys.Add("Type", new int[] {  SclConstants.TypeFunctionArgTypes,  SclConstants.TypeInfixType });
        // ParamTypeType is one of the three variants here. It is not the Type entry above, whose
        // ids are not included.
        keys.Add("ParamType", new int[] {  SclConstants.ParamTypeLambda,  SclConstants.ParamTypeType,  SclConstants.ParamTypeTypeAsterix });

        // The dictionary is created fresh inside this call and handed to the caller, so changes
        // made to one returned table do not affect another call's result.
        return keys;
    }
}
