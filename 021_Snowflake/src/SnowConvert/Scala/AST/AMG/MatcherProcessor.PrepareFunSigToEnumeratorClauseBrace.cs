using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Snowflake.SnowConvert.Scala.AST.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    //     #region composite:SclFunSig
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareFunSigMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The cast throws InvalidCastException when the node is not an SclFunSig. Callers must
        // route each node kind to its own Prepare method.
        var EL=(SclFunSig)xP;
        // Optional parts follow one pattern: when the part is present, its matcher is built first
        // and then wrapped; when it is absent, null is passed to PrepareOptionTypeMatcher instead.
        // The first argument is true here because the inner matcher comes from PrepareTypeMatcher
        // on a compound part. The atom-valued optionals below pass false. Keep that pairing if a
        // part changes between atom and compound.
        return Factory.CreateSclFunSigMatcher(
            this.PrepareAtomValueMatcher(EL.Id, ctxt), 
            this.PrepareOptionTypeMatcher(true,EL.FunTypeParamClause.HasValue?this.PrepareTypeMatcher(EL.FunTypeParamClause.Value, ctxt)  : null), 
            this.PrepareOptionTypeMatcher(true,EL.ParamClauses.HasValue?this.PrepareTypeMatcher(EL.ParamClauses.Value, ctxt)  : null)
);

    }
    //     #endregion composite:SclFunSig
    //     #region composite:SclNotebook
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareNotebookMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The cast throws InvalidCastException when the node is not an SclNotebook. The single
        // Unit part is required, so it goes straight to PrepareTypeMatcher.
        var EL=(SclNotebook)xP;
        return Factory.CreateSclNotebookMatcher(
            this.PrepareTypeMatcher(EL.Unit, ctxt)
);

    }
    //     #endregion composite:SclNotebook
    //     #region composite:SclObjectDef
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareObjectDefMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The cast throws InvalidCastException for a node of another kind. Id is an atom and
        // ClassTemplateOpt is an optional compound.
        var EL=(SclObjectDef)xP;
        return Factory.CreateSclObjectDefMatcher(
            this.PrepareAtomValueMatcher(EL.Id, ctxt), 
            this.PrepareOptionTypeMatcher(true,EL.ClassTemplateOpt.HasValue?this.PrepareTypeMatcher(EL.ClassTemplateOpt.Value, ctxt)  : null)
);

    }
    //     #endregion composite:SclObjectDef
    //     #region composite:SclPackage
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PreparePackageMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclPackage)xP;
        // Here Id goes through PrepareTypeMatcher, not PrepareAtomValueMatcher as in SclFunSig. So
        // in a package, Id is a compound part, and the two must not be swapped. NewLine is an
        // optional atom, so it takes the false flag.
        return Factory.CreateSclPackageMatcher(
            this.PrepareTypeMatcher(EL.Id, ctxt), 
            this.PrepareOptionTypeMatcher(false,EL.NewLine.HasValue?this.PrepareAtomValueMatcher(EL.NewLine.Value, ctxt)  : null)
);

    }
    //     #endregion composite:SclPackage
    //     #region composite:SclPackageObject
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PreparePackageObjectMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The cast requires an SclPackageObject. ObjectDef is a required compound.
        var EL=(SclPackageObject)xP;
        return Factory.CreateSclPackageObjectMatcher(
            this.PrepareTypeMatcher(EL.ObjectDef, ctxt)
);

    }
    //     #endregion composite:SclPackageObject
    //     #region composite:SclPackaging
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PreparePackagingMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclPackaging)xP;
        // QualId and TopStatSeq are both required compounds, passed in field order.
        return Factory.CreateSclPackagingMatcher(
            this.PrepareTypeMatcher(EL.QualId, ctxt), 
            this.PrepareTypeMatcher(EL.TopStatSeq, ctxt)
);

    }
    //     #endregion composite:SclPackaging
    //     #region composite:SclPatDef
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PreparePatDefMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The cast requires an SclPatDef. A node of another kind throws before any child matcher
        // is built.
        var EL=(SclPatDef)xP;
        // Pattern2 is a list, so it gets a sequence matcher rather than an option. An empty list
        // is still passed through to the sequence call. ColonType is optional and Expr is
        // required.
        return Factory.CreateSclPatDefMatcher(
            this.PrepareCompoundSequenceTypeMatcher(EL.Pattern2, ctxt), 
            this.PrepareOptionTypeMatcher(true,EL.ColonType.HasValue?this.PrepareTypeMatcher(EL.ColonType.Value, ctxt)  : null), 
            this.PrepareTypeMatcher(EL.Expr, ctxt)
);

    }
    //     #endregion composite:SclPatDef
    //     #region composite:SclSelfInvocation
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareSelfInvocationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclSelfInvocation)xP;
        // ArgumentExprs is a list of compounds, so it uses the compound sequence matcher.
        return Factory.CreateSclSelfInvocationMatcher(
            this.PrepareCompoundSequenceTypeMatcher(EL.ArgumentExprs, ctxt)
);

    }
    //     #endregion composite:SclSelfInvocation
    //     #region composite:SclTopStatSeq
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareTopStatSeqMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclTopStatSeq)xP;
        // TopStats is a list of compounds, so it uses the compound sequence matcher.
        return Factory.CreateSclTopStatSeqMatcher(
            this.PrepareCompoundSequenceTypeMatcher(EL.TopStats, ctxt)
);

    }
    //     #endregion composite:SclTopStatSeq
    //     #region composite:SclTraitDef
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareTraitDefMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclTraitDef)xP;
        // Id is an atom. TypeParamClause and TraitTemplateOpt are optional compounds, each using
        // the true flag.
        return Factory.CreateSclTraitDefMatcher(
            this.PrepareAtomValueMatcher(EL.Id, ctxt), 
            this.PrepareOptionTypeMatcher(true,EL.TypeParamClause.HasValue?this.PrepareTypeMatcher(EL.TypeParamClause.Value, ctxt)  : null), 
            this.PrepareOptionTypeMatcher(true,EL.TraitTemplateOpt.HasValue?this.PrepareTypeMatcher(EL.TraitTemplateOpt.Value, ctxt)  : null)
);

    }
    //     #endregion composite:SclTraitDef
    //     #region composite:SclTraitParents
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareTraitParentsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclTraitParents)xP;
        // AnnotTypes is a list of compounds, so it uses the compound sequence matcher.
        return Factory.CreateSclTraitParentsMatcher(
            this.PrepareCompoundSequenceTypeMatcher(EL.AnnotTypes, ctxt)
);

    }
    //     #endregion composite:SclTraitParents
    //     #region composite:SclTraitTemplate
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareTraitTemplateMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclTraitTemplate)xP;
        // EarlyDefs and TemplateBody are optional, and TraitParents between them is required. The
        // middle argument has no option wrapper.
        return Factory.CreateSclTraitTemplateMatcher(
            this.PrepareOptionTypeMatcher(true,EL.EarlyDefs.HasValue?this.PrepareTypeMatcher(EL.EarlyDefs.Value, ctxt)  : null), 
            this.PrepareTypeMatcher(EL.TraitParents, ctxt), 
            this.PrepareOptionTypeMatcher(true,EL.TemplateBody.HasValue?this.PrepareTypeMatcher(EL.TemplateBody.Value, ctxt)  : null)
);

    }
    //     #endregion composite:SclTraitTemplate
    //     #region composite:SclTypeDcl
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareTypeDclMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclTypeDcl)xP;
        // Id is an atom, followed by three optional compounds: TypeParamClause, LowerType and
        // UpperType. LowerType and UpperType have the same shape, so their order is checked only
        // by position.
        return Factory.CreateSclTypeDclMatcher(
            this.PrepareAtomValueMatcher(EL.Id, ctxt), 
            this.PrepareOptionTypeMatcher(true,EL.TypeParamClause.HasValue?this.PrepareTypeMatcher(EL.TypeParamClause.Value, ctxt)  : null), 
            this.PrepareOptionTypeMatcher(true,EL.LowerType.HasValue?this.PrepareTypeMatcher(EL.LowerType.Value, ctxt)  : null), 
            this.PrepareOptionTypeMatcher(true,EL.UpperType.HasValue?this.PrepareTypeMatcher(EL.UpperType.Value, ctxt)  : null)
);

    }
    //     #endregion composite:SclTypeDcl
    //     #region composite:SclTypeDef
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareTypeDefMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclTypeDef)xP;
        // TypeParamClause is optional, while Type is required.
        return Factory.CreateSclTypeDefMatcher(
            this.PrepareAtomValueMatcher(EL.Id, ctxt), 
            this.PrepareOptionTypeMatcher(true,EL.TypeParamClause.HasValue?this.PrepareTypeMatcher(EL.TypeParamClause.Value, ctxt)  : null), 
            this.PrepareTypeMatcher(EL.Type, ctxt)
);

    }
    //     #endregion composite:SclTypeDef
    //     #region composite:SclUnit
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareUnitMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclUnit)xP;
        // One node mixes three forms of child. Packages is a list of compounds, NewLine is a list
        // of atoms, and Definitions is optional. Each needs its own Prepare call, and using the
        // compound sequence call for NewLine would not match its element kind.
        return Factory.CreateSclUnitMatcher(
            this.PrepareCompoundSequenceTypeMatcher(EL.Packages, ctxt), 
            this.PrepareAtomSequenceTypeMatcher(EL.NewLine, ctxt), 
            this.PrepareOptionTypeMatcher(true,EL.Definitions.HasValue?this.PrepareTypeMatcher(EL.Definitions.Value, ctxt)  : null)
);

    }
    //     #endregion composite:SclUnit
    //     #region composite:SclValDcl
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareValDclMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclValDcl)xP;
        // Ids and Type are both required compounds, in the same shape as SclVarDcl and
        // SclVarDefIdsType.
        return Factory.CreateSclValDclMatcher(
            this.PrepareTypeMatcher(EL.Ids, ctxt), 
            this.PrepareTypeMatcher(EL.Type, ctxt)
);

    }
    //     #endregion composite:SclValDcl
    //     #region composite:SclVarDcl
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareVarDclMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclVarDcl)xP;
        // Ids and Type are both required compounds.
        return Factory.CreateSclVarDclMatcher(
            this.PrepareTypeMatcher(EL.Ids, ctxt), 
            this.PrepareTypeMatcher(EL.Type, ctxt)
);

    }
    //     #endregion composite:SclVarDcl
    //     #region composite:SclWithAnnotType
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareWithAnnotTypeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclWithAnnotType)xP;
        return Factory.CreateSclWithAnnotTypeMatcher(
            this.PrepareTypeMatcher(EL.AnnotType, ctxt)
);

    }
    //     #endregion composite:SclWithAnnotType
    //     #region composite:SclTmplDefClassDef
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareTmplDefClassDefMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclTmplDefClassDef)xP;
        // Case is an optional atom, so it takes the false flag and PrepareAtomValueMatcher.
        // ClassDef is required, so it is passed without an option wrapper. Arguments go in the
        // order the factory expects: Case first, then ClassDef.
        return Factory.CreateSclTmplDefClassDefMatcher(
            this.PrepareOptionTypeMatcher(false,EL.Case.HasValue?this.PrepareAtomValueMatcher(EL.Case.Value, ctxt)  : null), 
            this.PrepareTypeMatcher(EL.ClassDef, ctxt)
);

    }
    //     #endregion composite:SclTmplDefClassDef
    //     #region composite:SclTmplDefObjectDef
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareTmplDefObjectDefMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclTmplDefObjectDef)xP;
        // Case is an optional atom with the false flag, the same as in SclTmplDefClassDef.
        // ObjectDef is required.
        return Factory.CreateSclTmplDefObjectDefMatcher(
            this.PrepareOptionTypeMatcher(false,EL.Case.HasValue?this.PrepareAtomValueMatcher(EL.Case.Value, ctxt)  : null), 
            this.PrepareTypeMatcher(EL.ObjectDef, ctxt)
);

    }
    //     #endregion composite:SclTmplDefObjectDef
    //     #region composite:SclTmplDefTraitDef
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareTmplDefTraitDefMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclTmplDefTraitDef)xP;
        // TraitDef is the only part, and it is required.
        return Factory.CreateSclTmplDefTraitDefMatcher(
            this.PrepareTypeMatcher(EL.TraitDef, ctxt)
);

    }
    //     #endregion composite:SclTmplDefTraitDef
    //     #region composite:SclTopStatComment
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareTopStatCommentMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The factory gets no child matchers, so the result matches only on node kind. The cast
        // still runs so that a node of the wrong kind fails here with InvalidCastException.
        var EL=(SclTopStatComment)xP;
        return Factory.CreateSclTopStatCommentMatcher(
);

    }
    //     #endregion composite:SclTopStatComment
    //     #region composite:SclTopStatImport
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareTopStatImportMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclTopStatImport)xP;
        return Factory.CreateSclTopStatImportMatcher(
            this.PrepareTypeMatcher(EL.Import, ctxt)
);

    }
    //     #endregion composite:SclTopStatImport
    //     #region composite:SclTopStatPackageObject
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareTopStatPackageObjectMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclTopStatPackageObject)xP;
        return Factory.CreateSclTopStatPackageObjectMatcher(
            this.PrepareTypeMatcher(EL.PackageObject, ctxt)
);

    }
    //     #endregion composite:SclTopStatPackageObject
    //     #region composite:SclTopStatPackaging
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareTopStatPackagingMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclTopStatPackaging)xP;
        return Factory.CreateSclTopStatPackagingMatcher(
            this.PrepareTypeMatcher(EL.Packaging, ctxt)
);

    }
    //     #endregion composite:SclTopStatPackaging
    //     #region composite:SclTopStatScript
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareTopStatScriptMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclTopStatScript)xP;
        // TemplateStats is a list of compounds, so it uses the compound sequence matcher.
        return Factory.CreateSclTopStatScriptMatcher(
            this.PrepareCompoundSequenceTypeMatcher(EL.TemplateStats, ctxt)
);

    }
    //     #endregion composite:SclTopStatScript
    //     #region composite:SclTopStatTmplDef
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareTopStatTmplDefMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclTopStatTmplDef)xP;
        // Annotation and Modifiers are both compound lists. Because they have the same form, only
        // their position separates them.
        return Factory.CreateSclTopStatTmplDefMatcher(
            this.PrepareCompoundSequenceTypeMatcher(EL.Annotation, ctxt), 
            this.PrepareCompoundSequenceTypeMatcher(EL.Modifiers, ctxt), 
            this.PrepareTypeMatcher(EL.TmplDef, ctxt)
);

    }
    //     #endregion composite:SclTopStatTmplDef
    //     #region composite:SclTraitTemplateOptTemplateBody
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareTraitTemplateOptTemplateBodyMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclTraitTemplateOptTemplateBody)xP;
        // Extends is an optional atom, so it takes the false flag. TemplateBody is required here,
        // unlike the optional TemplateBody in SclTraitTemplate.
        return Factory.CreateSclTraitTemplateOptTemplateBodyMatcher(
            this.PrepareOptionTypeMatcher(false,EL.Extends.HasValue?this.PrepareAtomValueMatcher(EL.Extends.Value, ctxt)  : null), 
            this.PrepareTypeMatcher(EL.TemplateBody, ctxt)
);

    }
    //     #endregion composite:SclTraitTemplateOptTemplateBody
    //     #region composite:SclTraitTemplateOptTraitTemplate
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareTraitTemplateOptTraitTemplateMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclTraitTemplateOptTraitTemplate)xP;
        return Factory.CreateSclTraitTemplateOptTraitTemplateMatcher(
            this.PrepareTypeMatcher(EL.TraitTemplate, ctxt)
);

    }
    //     #endregion composite:SclTraitTemplateOptTraitTemplate
    //     #region composite:SclVarDefIdsType
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareVarDefIdsTypeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclVarDefIdsType)xP;
        return Factory.CreateSclVarDefIdsTypeMatcher(
            this.PrepareTypeMatcher(EL.Ids, ctxt), 
            this.PrepareTypeMatcher(EL.Type, ctxt)
);

    }
    //     #endregion composite:SclVarDefIdsType
    //     #region composite:SclVarDefPatDef
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareVarDefPatDefMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclVarDefPatDef)xP;
        return Factory.CreateSclVarDefPatDefMatcher(
            this.PrepareTypeMatcher(EL.PatDef, ctxt)
);

    }
    //     #endregion composite:SclVarDefPatDef
    //     #region composite:SclArgumentExprsBlockExpr
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareArgumentExprsBlockExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclArgumentExprsBlockExpr)xP;
        return Factory.CreateSclArgumentExprsBlockExprMatcher(
            this.PrepareTypeMatcher(EL.BlockExpr, ctxt)
);

    }
    //     #endregion composite:SclArgumentExprsBlockExpr
    //     #region composite:SclArgumentExprsPostfixExpr
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareArgumentExprsPostfixExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclArgumentExprsPostfixExpr)xP;
        // Exprs is optional, while PostfixExpr is required.
        return Factory.CreateSclArgumentExprsPostfixExprMatcher(
            this.PrepareOptionTypeMatcher(true,EL.Exprs.HasValue?this.PrepareTypeMatcher(EL.Exprs.Value, ctxt)  : null), 
            this.PrepareTypeMatcher(EL.PostfixExpr, ctxt)
);

    }
    //     #endregion composite:SclArgumentExprsPostfixExpr
    //     #region composite:SclBraceArgumentExprs
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareBraceArgumentExprsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclBraceArgumentExprs)xP;
        // Two optional atom parts (NewLine, NewLine2) sit around one optional compound (Exprs).
        // The flags go false, true, false to match. The arguments are positional, so swapping
        // NewLine and NewLine2 would still compile but would match the wrong positions.
        return Factory.CreateSclBraceArgumentExprsMatcher(
            this.PrepareOptionTypeMatcher(false,EL.NewLine.HasValue?this.PrepareAtomValueMatcher(EL.NewLine.Value, ctxt)  : null), 
            this.PrepareOptionTypeMatcher(true,EL.Exprs.HasValue?this.PrepareTypeMatcher(EL.Exprs.Value, ctxt)  : null), 
            this.PrepareOptionTypeMatcher(false,EL.NewLine2.HasValue?this.PrepareAtomValueMatcher(EL.NewLine2.Value, ctxt)  : null)
);

    }
    //     #endregion composite:SclBraceArgumentExprs
    //     #region composite:SclExprsComma
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareExprsCommaMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclExprsComma)xP;
        return Factory.CreateSclExprsCommaMatcher(
            this.PrepareTypeMatcher(EL.Exprs, ctxt)
);

    }
    //     #endregion composite:SclExprsComma
    //     #region composite:SclParArgumentExprs
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareParArgumentExprsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclParArgumentExprs)xP;
        return Factory.CreateSclParArgumentExprsMatcher(
            this.PrepareOptionTypeMatcher(true,EL.Exprs.HasValue?this.PrepareTypeMatcher(EL.Exprs.Value, ctxt)  : null)
);

    }
    //     #endregion composite:SclParArgumentExprs
    //     #region composite:SclAscriptionAnnotation
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareAscriptionAnnotationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclAscriptionAnnotation)xP;
        return Factory.CreateSclAscriptionAnnotationMatcher(
            this.PrepareCompoundSequenceTypeMatcher(EL.Annotations, ctxt)
);

    }
    //     #endregion composite:SclAscriptionAnnotation
    //     #region composite:SclAscriptionInfixType
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareAscriptionInfixTypeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclAscriptionInfixType)xP;
        return Factory.CreateSclAscriptionInfixTypeMatcher(
            this.PrepareTypeMatcher(EL.InfixType, ctxt)
);

    }
    //     #endregion composite:SclAscriptionInfixType
    //     #region composite:SclAscriptionUnderscoreAsterisk
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareAscriptionUnderscoreAsteriskMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // As with SclTopStatComment, no parts are passed to the factory. The cast is kept only to
        // reject a node of another kind.
        var EL=(SclAscriptionUnderscoreAsterisk)xP;
        return Factory.CreateSclAscriptionUnderscoreAsteriskMatcher(
);

    }
    //     #endregion composite:SclAscriptionUnderscoreAsterisk
    //     #region composite:SclBinaryIdentExpr
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareBinaryIdentExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclBinaryIdentExpr)xP;
        // There are four positional parts: Left, the Ident atom, the optional TypeArgs and Right.
        // Left and Right have the same kind of Prepare call, so reordering them would compile
        // without error but match mirrored expressions.
        return Factory.CreateSclBinaryIdentExprMatcher(
            this.PrepareTypeMatcher(EL.Left, ctxt), 
            this.PrepareAtomValueMatcher(EL.Ident, ctxt), 
            this.PrepareOptionTypeMatcher(true,EL.TypeArgs.HasValue?this.PrepareTypeMatcher(EL.TypeArgs.Value, ctxt)  : null), 
            this.PrepareTypeMatcher(EL.Right, ctxt)
);

    }
    //     #endregion composite:SclBinaryIdentExpr
    //     #region composite:SclBlockExprBlock
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareBlockExprBlockMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclBlockExprBlock)xP;
        // Block is optional in this node, so an absent block yields an option matcher built from
        // null. SclBlockExprBlockForLambda below requires its Block.
        return Factory.CreateSclBlockExprBlockMatcher(
            this.PrepareOptionTypeMatcher(true,EL.Block.HasValue?this.PrepareTypeMatcher(EL.Block.Value, ctxt)  : null)
);

    }
    //     #endregion composite:SclBlockExprBlock
    //     #region composite:SclBlockExprBlockForLambda
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareBlockExprBlockForLambdaMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclBlockExprBlockForLambda)xP;
        // Block is required here, unlike in SclBlockExprBlock, so no option wrapper is applied.
        return Factory.CreateSclBlockExprBlockForLambdaMatcher(
            this.PrepareTypeMatcher(EL.Block, ctxt)
);

    }
    //     #endregion composite:SclBlockExprBlockForLambda
    //     #region composite:SclBlockExprCaseClause
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareBlockExprCaseClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclBlockExprCaseClause)xP;
        return Factory.CreateSclBlockExprCaseClauseMatcher(
            this.PrepareTypeMatcher(EL.CaseClauses, ctxt)
);

    }
    //     #endregion composite:SclBlockExprCaseClause
    //     #region composite:SclBlockStatDef
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareBlockStatDefMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclBlockStatDef)xP;
        // Annotations is a list, ImplicitOrLazy is an optional atom with the false flag, and Def
        // is required. The three forms must stay aligned with the factory's parameters.
        return Factory.CreateSclBlockStatDefMatcher(
            this.PrepareCompoundSequenceTypeMatcher(EL.Annotations, ctxt), 
            this.PrepareOptionTypeMatcher(false,EL.ImplicitOrLazy.HasValue?this.PrepareAtomValueMatcher(EL.ImplicitOrLazy.Value, ctxt)  : null), 
            this.PrepareTypeMatcher(EL.Def, ctxt)
);

    }
    //     #endregion composite:SclBlockStatDef
    //     #region composite:SclBlockStatExpr1
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareBlockStatExpr1Matcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclBlockStatExpr1)xP;
        return Factory.CreateSclBlockStatExpr1Matcher(
            this.PrepareTypeMatcher(EL.Expr, ctxt)
);

    }
    //     #endregion composite:SclBlockStatExpr1
    //     #region composite:SclBlockStatImport
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareBlockStatImportMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclBlockStatImport)xP;
        return Factory.CreateSclBlockStatImportMatcher(
            this.PrepareTypeMatcher(EL.Import, ctxt)
);

    }
    //     #endregion composite:SclBlockStatImport
    //     #region composite:SclBlockStatTmplDef
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareBlockStatTmplDefMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclBlockStatTmplDef)xP;
        // Annotations and LocalModifiers are both compound lists. They must stay in this order,
        // because swapping them would still compile.
        return Factory.CreateSclBlockStatTmplDefMatcher(
            this.PrepareCompoundSequenceTypeMatcher(EL.Annotations, ctxt), 
            this.PrepareCompoundSequenceTypeMatcher(EL.LocalModifiers, ctxt), 
            this.PrepareTypeMatcher(EL.TmplDef, ctxt)
);

    }
    //     #endregion composite:SclBlockStatTmplDef
    //     #region composite:SclDotIdTail
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareDotIdTailMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclDotIdTail)xP;
        // Id is an atom and Tails is a list of compounds.
        return Factory.CreateSclDotIdTailMatcher(
            this.PrepareAtomValueMatcher(EL.Id, ctxt), 
            this.PrepareCompoundSequenceTypeMatcher(EL.Tails, ctxt)
);

    }
    //     #endregion composite:SclDotIdTail
    //     #region composite:SclDotIdTailExprArgumentExpr
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareDotIdTailExprArgumentExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclDotIdTailExprArgumentExpr)xP;
        return Factory.CreateSclDotIdTailExprArgumentExprMatcher(
            this.PrepareTypeMatcher(EL.Arguments, ctxt)
);

    }
    //     #endregion composite:SclDotIdTailExprArgumentExpr
    //     #region composite:SclDotIdTailExprDotId
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareDotIdTailExprDotIdMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclDotIdTailExprDotId)xP;
        // NewLine is a sequence of atoms, so it goes through PrepareAtomSequenceTypeMatcher. Id is
        // a single atom. The two arguments keep the field order the factory expects.
        return Factory.CreateSclDotIdTailExprDotIdMatcher(
            this.PrepareAtomSequenceTypeMatcher(EL.NewLine, ctxt), 
            this.PrepareAtomValueMatcher(EL.Id, ctxt)
);

    }
    //     #endregion composite:SclDotIdTailExprDotId
    //     #region composite:SclEnumeratorClauseBrace
    /// <summary>
    /// Creates the specific IMatcher for the xP element.
    /// </summary>
    /// <param name="xP">The original element.</param> 
    public virtual IMatcher PrepareEnumeratorClauseBraceMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var EL=(SclEnumeratorClauseBrace)xP;
        return Factory.CreateSclEnumeratorClauseBraceMatcher(
            this.PrepareTypeMatcher(EL.Enumerators, ctxt)
);

    }
    //     #endregion composite:SclEnumeratorClauseBrace
}
