/*
 * Builds a matcher tree from a pattern syntax tree, with one virtual Prepare method per node kind
 * of this SQL dialect. Each method casts the incoming ICompound to its concrete Td node type and
 * turns each child field into a child matcher. It passes those to the node's Create method on
 * Factory, in field order, and returns the factory's result. A required compound child goes
 * through PrepareTypeMatcher, a token or literal through PrepareAtomValueMatcher, a list through
 * PrepareCompoundSequenceTypeMatcher, an alternative through PrepareChoiceTypeMatcher, and an
 * optional child through PrepareOptionTypeMatcher wrapping one of the first two. The same ctxt is
 * passed to every nested call, and each child matcher is built before its parent's factory call.
 * Factory must be set before any method runs, because the ! only silences the compiler's null
 * warning.
 */
namespace Miberia.T12Data.Sql.Ast.AMG;

using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

using System.Diagnostics.CodeAnalysis;

public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
    /// <summary>
    /// Casting xP to TdWithTimeZoneAttribute throws InvalidCastException for any other node type,
    /// as every cast in this class does. The single child matcher comes from WithTimeZone and is
    /// the only argument the factory receives.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareWithTimeZoneAttributeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdWithTimeZoneAttribute)xP;
        var f1 = PrepareTypeMatcher(t.WithTimeZone, ctxt);
        var m = /**/Factory!/**/.CreateTdWithTimeZoneAttributeMatcher(/**/f1/**/);
        return m;
    }

    /// <summary>
    /// Builds four child matchers in order: optional NameDefinition, optional Not, then the
    /// required Expr1 and Expr2. For example, a constraint with no name but with Not gives f1 as an
    /// option over null and f2 as an option over Not's matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareBetweenColumnConstraintMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdBetweenColumnConstraint)xP;
        // HasValue decides whether the inner matcher is built at all. When it is false,
        // PrepareTypeMatcher is never called for that field, and the option matcher receives null
        // instead. Throughout this class the flag is true wherever the inner matcher comes from
        // PrepareTypeMatcher and false wherever it comes from PrepareAtomValueMatcher.
        var f1 = PrepareOptionTypeMatcher(true,
          t.NameDefinition.HasValue ? PrepareTypeMatcher(t.NameDefinition.Value, ctxt) : null);
        var f2 = PrepareOptionTypeMatcher(true,
          t.Not.HasValue ? PrepareTypeMatcher(t.Not.Value, ctxt) : null);
        var f3 = PrepareTypeMatcher(t.Expr1, ctxt);
        var f4 = PrepareTypeMatcher(t.Expr2, ctxt);
        var m = /**/Factory!/**/.CreateTdBetweenColumnConstraintMatcher(
          /**/f1/**/, /**/f2/**/, /**/f3/**/, /**/f4/**/);
        return m;
    }

    /// <summary>
    /// Takes the same optional-name-then-body shape as the other column constraints, with
    /// CaseSpecificPhrase as the required second child.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCaseSpecificColumnConstraintMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdCaseSpecificColumnConstraint)xP;
        var f1 = PrepareOptionTypeMatcher(true,
          t.NameDefinition.HasValue ? PrepareTypeMatcher(t.NameDefinition.Value, ctxt) : null);
        var f2 = PrepareTypeMatcher(t.CaseSpecificPhrase, ctxt);
        var m = /**/Factory!/**/.CreateTdCaseSpecificColumnConstraintMatcher(
          /**/f1/**/, /**/f2/**/);
        return m;
    }

    /// <summary>
    /// Prepares the optional NameDefinition first and then the required CompressPhrase, and hands
    /// both to the factory in that order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCompressColumnConstraintMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdCompressColumnConstraint)xP;
        var f1 = PrepareOptionTypeMatcher(true,
          t.NameDefinition.HasValue ? PrepareTypeMatcher(t.NameDefinition.Value, ctxt) : null);
        var f2 = PrepareTypeMatcher(t.CompressPhrase, ctxt);
        var m = /**/Factory!/**/.CreateTdCompressColumnConstraintMatcher(
          /**/f1/**/, /**/f2/**/);
        return m;
    }

    /// <summary>
    /// Prepares the optional name, then CompressUsing before DecompressUsing, so the factory
    /// receives the compress matcher second and the decompress matcher third.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCompressUsingColumnConstraintMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdCompressUsingColumnConstraint)xP;
        var f1 = PrepareOptionTypeMatcher(true,
          t.NameDefinition.HasValue ? PrepareTypeMatcher(t.NameDefinition.Value, ctxt) : null);
        var f2 = PrepareTypeMatcher(t.CompressUsing, ctxt);
        var f3 = PrepareTypeMatcher(t.DecompressUsing, ctxt);
        var m = /**/Factory!/**/.CreateTdCompressUsingColumnConstraintMatcher(
          /**/f1/**/, /**/f2/**/, /**/f3/**/);
        return m;
    }

    /// <summary>
    /// Prepares the two child phrases in the reverse order from
    /// PrepareCompressUsingColumnConstraintMatcher: DecompressUsing becomes f2 and CompressUsing
    /// becomes f3. A change to either method's order changes which argument the factory sees in
    /// each position.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDecompressUsingColumnConstraintMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdDecompressUsingColumnConstraint)xP;
        var f1 = PrepareOptionTypeMatcher(true,
          t.NameDefinition.HasValue ? PrepareTypeMatcher(t.NameDefinition.Value, ctxt) : null);
        var f2 = PrepareTypeMatcher(t.DecompressUsing, ctxt);
        var f3 = PrepareTypeMatcher(t.CompressUsing, ctxt);
        var m = /**/Factory!/**/.CreateTdDecompressUsingColumnConstraintMatcher(
          /**/f1/**/, /**/f2/**/, /**/f3/**/);
        return m;
    }

    /// <summary>
    /// Prepares the optional NameDefinition and then the required NotCaseSpecificPhrase, in the
    /// same pattern as the case-specific constraint.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNotCaseSpecificColumnConstraintMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdNotCaseSpecificColumnConstraint)xP;
        var f1 = PrepareOptionTypeMatcher(true,
          t.NameDefinition.HasValue ? PrepareTypeMatcher(t.NameDefinition.Value, ctxt) : null);
        var f2 = PrepareTypeMatcher(t.NotCaseSpecificPhrase, ctxt);
        var m = /**/Factory!/**/.CreateTdNotCaseSpecificColumnConstraintMatcher(
          /**/f1/**/, /**/f2/**/);
        return m;
    }

    /// <summary>
    /// Pairs the optional NameDefinition with the required TemporalConstraint child.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTemporalColumnConstraintMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdTemporalColumnConstraint)xP;
        var f1 = PrepareOptionTypeMatcher(true,
          t.NameDefinition.HasValue ? PrepareTypeMatcher(t.NameDefinition.Value, ctxt) : null);
        var f2 = PrepareTypeMatcher(t.TemporalConstraint, ctxt);
        var m = /**/Factory!/**/.CreateTdTemporalColumnConstraintMatcher(
          /**/f1/**/, /**/f2/**/);
        return m;
    }

    /// <summary>
    /// Two lists surround the optional type. PosColumnOptions is prepared as a sequence before
    /// ColumnType, and ColumnOptions after it, so options on either side of the type keep their
    /// separate positions in the factory call.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareColumnDefinitionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdColumnDefinition)xP;
        var f1 = PrepareTypeMatcher(t.ColumnName, ctxt);
        var f2 = PrepareCompoundSequenceTypeMatcher(t.PosColumnOptions, ctxt);
        var f3 = PrepareOptionTypeMatcher(true,
          t.ColumnType.HasValue ? PrepareTypeMatcher(t.ColumnType.Value, ctxt) : null);
        var f4 = PrepareCompoundSequenceTypeMatcher(t.ColumnOptions, ctxt);
        var m = /**/Factory!/**/.CreateTdColumnDefinitionMatcher(
          /**/f1/**/, /**/f2/**/, /**/f3/**/, /**/f4/**/);
        return m;
    }

    /// <summary>
    /// Wraps the single required ObjectName child.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCommentOnObjectNameOnlyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdCommentOnObjectNameOnly)xP;
        var f1 = PrepareTypeMatcher(t.ObjectName, ctxt);
        var m = /**/Factory!/**/.CreateTdCommentOnObjectNameOnlyMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Combines an atom matcher for Keyword with a compound matcher for the nested ObjectName
    /// field.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareObjectNameMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdObjectName)xP;
        var f1 = PrepareAtomValueMatcher(t.Keyword, ctxt);
        var f2 = PrepareTypeMatcher(t.ObjectName, ctxt);
        var m = /**/Factory!/**/.CreateTdObjectNameMatcher(
          /**/f1/**/, /**/f2/**/);
        return m;
    }

    /// <summary>
    /// Builds a single choice child from Constant, whose Kind selects which member is read.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCompressConstantMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdCompressConstant)xP;
        // Only the branch that Kind selects is prepared. If Kind is ChoiceKind.Value1, Value1 goes
        // through PrepareTypeMatcher. Any other Kind reads Value2 as an atom, and Value1 is never
        // touched. Kind is also passed as an int so the choice matcher records which branch it
        // holds.
        var f1 = PrepareChoiceTypeMatcher(
          (int)t.Constant.Kind,
          t.Constant.Kind == ChoiceKind.Value1 ? PrepareTypeMatcher(t.Constant.Value1, ctxt)!/**/ : PrepareAtomValueMatcher(t.Constant.Value2, ctxt)!/**/);
        var m = /**/Factory!/**/.CreateTdCompressConstantMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Turns the whole Values list into one sequence matcher; the elements are not prepared one by
    /// one here.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCompressConstantSequenceMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdCompressConstantSequence)xP;
        var f1 = PrepareCompoundSequenceTypeMatcher(t.Values, ctxt);
        var m = /**/Factory!/**/.CreateTdCompressConstantSequenceMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Body is the only child and it is optional. A phrase without a body still yields a matcher,
    /// whose single argument is an option over null.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCompressPhraseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdCompressPhrase)xP;
        var f1 = PrepareOptionTypeMatcher(true,
          t.Body.HasValue ? PrepareTypeMatcher(t.Body.Value, ctxt) : null);
        var m = /**/Factory!/**/.CreateTdCompressPhraseMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Wraps the required CompressUdf child.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCompressUsingMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdCompressUsing)xP;
        var f1 = PrepareTypeMatcher(t.CompressUdf, ctxt);
        var m = /**/Factory!/**/.CreateTdCompressUsingMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Wraps the required DecompressUdf child, mirroring PrepareCompressUsingMatcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDecompressUsingMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdDecompressUsing)xP;
        var f1 = PrepareTypeMatcher(t.DecompressUdf, ctxt);
        var m = /**/Factory!/**/.CreateTdDecompressUsingMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Wraps the required ConditionName child.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareConditionHandlerMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdConditionHandler)xP;
        var f1 = PrepareTypeMatcher(t.ConditionName, ctxt);
        var m = /**/Factory!/**/.CreateTdConditionHandlerMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Begin and End_ are optional atoms, so they use the false flag, and HandlerStatements is a
    /// list. The factory receives three arguments, f1, f2 and f4, in that order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareHandlerMultipleStatementsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdHandlerMultipleStatements)xP;
        var f1 = PrepareOptionTypeMatcher(false,
          t.Begin.HasValue ? PrepareAtomValueMatcher(t.Begin.Value, ctxt) : null);
        var f2 = PrepareCompoundSequenceTypeMatcher(t.HandlerStatements, ctxt);
        var f4 = PrepareOptionTypeMatcher(false,
          t.End_.HasValue ? PrepareAtomValueMatcher(t.End_.Value, ctxt) : null);
        var m = /**/Factory!/**/.CreateTdHandlerMultipleStatementsMatcher(
          /**/f1/**/, /**/f2/**/, /**/f4/**/);
        return m;
    }

    /// <summary>
    /// Wraps the single required HandlerStatement.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareHandlerSingleStatementMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdHandlerSingleStatement)xP;
        var f1 = PrepareTypeMatcher(t.HandlerStatement, ctxt);
        var m = /**/Factory!/**/.CreateTdHandlerSingleStatementMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// The one child, One, is an atom rather than a compound, so it goes through
    /// PrepareAtomValueMatcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCollationInvokerMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdCollationInvoker)xP;
        var f1 = PrepareAtomValueMatcher(t.One, ctxt);
        var m = /**/Factory!/**/.CreateTdCollationInvokerMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Matches the node only through its Keyword atom.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExternalDataAccessMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdExternalDataAccess)xP;
        var f1 = PrepareAtomValueMatcher(t.Keyword, ctxt);
        var m = /**/Factory!/**/.CreateTdExternalDataAccessMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Matches the node only through its Path atom.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExternalNameMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdExternalName)xP;
        var f1 = PrepareAtomValueMatcher(t.Path, ctxt);
        var m = /**/Factory!/**/.CreateTdExternalNameMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Matches the node only through its Keyword atom.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareParameterStyleKeywordsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdParameterStyleKeywords)xP;
        var f1 = PrepareAtomValueMatcher(t.Keyword, ctxt);
        var m = /**/Factory!/**/.CreateTdParameterStyleKeywordsMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Wraps the required ReferenceName child.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareReferencesClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdReferencesClause)xP;
        var f1 = PrepareTypeMatcher(t.ReferenceName, ctxt);
        var m = /**/Factory!/**/.CreateTdReferencesClauseMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Prepares the Options list as a single sequence matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareReplaceFunctionStartMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdReplaceFunctionStart)xP;
        var f1 = PrepareCompoundSequenceTypeMatcher(t.Options, ctxt);
        var m = /**/Factory!/**/.CreateTdReplaceFunctionStartMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Wraps the required Expr child.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareReturnExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdReturnExpr)xP;
        var f1 = PrepareTypeMatcher(t.Expr, ctxt);
        var m = /**/Factory!/**/.CreateTdReturnExprMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Languague is prepared as an atom and is the factory's only argument.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSpecificLanguageMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdSpecificLanguage)xP;
        var f1 = PrepareAtomValueMatcher(t.Languague, ctxt);
        var m = /**/Factory!/**/.CreateTdSpecificLanguageMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Wraps the required VaryingOption child.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareVaryingClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdVaryingClause)xP;
        var f1 = PrepareTypeMatcher(t.VaryingOption, ctxt);
        var m = /**/Factory!/**/.CreateTdVaryingClauseMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Wraps the required NumericParameter child.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareVaryingColumnsOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdVaryingColumnsOption)xP;
        var f1 = PrepareTypeMatcher(t.NumericParameter, ctxt);
        var m = /**/Factory!/**/.CreateTdVaryingColumnsOptionMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Wraps the required FunctionName child.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareVaryingUsingFunctionOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdVaryingUsingFunctionOption)xP;
        var f1 = PrepareTypeMatcher(t.FunctionName, ctxt);
        var m = /**/Factory!/**/.CreateTdVaryingUsingFunctionOptionMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Multiset is the only child and is an optional atom, so the matcher is built with the false
    /// flag even when the keyword is absent.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCreateForeignTableStartMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdCreateForeignTableStart)xP;
        var f1 = PrepareOptionTypeMatcher(false,
          t.Multiset.HasValue ? PrepareAtomValueMatcher(t.Multiset.Value, ctxt) : null);
        var m = /**/Factory!/**/.CreateTdCreateForeignTableStartMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Prepares the Options list as one sequence matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareUsingExternalTableMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdUsingExternalTable)xP;
        var f1 = PrepareCompoundSequenceTypeMatcher(t.Options, ctxt);
        var m = /**/Factory!/**/.CreateTdUsingExternalTableMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Key and Value are required, while the Equal atom between them is optional. A node without
    /// Equal therefore gives f2 as an option over null and still passes three matchers.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareUsingExternalTableOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdUsingExternalTableOption)xP;
        var f1 = PrepareTypeMatcher(t.Key, ctxt);
        var f2 = PrepareOptionTypeMatcher(false,
          t.Equal.HasValue ? PrepareAtomValueMatcher(t.Equal.Value, ctxt) : null);
        var f3 = PrepareTypeMatcher(t.Value, ctxt);
        var m = /**/Factory!/**/.CreateTdUsingExternalTableOptionMatcher(
          /**/f1/**/, /**/f2/**/, /**/f3/**/);
        return m;
    }

    /// <summary>
    /// Prepares the optional No atom before the required Stat child.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAndStatisticsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdAndStatistics)xP;
        var f1 = PrepareOptionTypeMatcher(false,
          t.No.HasValue ? PrepareAtomValueMatcher(t.No.Value, ctxt) : null);
        var f2 = PrepareTypeMatcher(t.Stat, ctxt);
        var m = /**/Factory!/**/.CreateTdAndStatisticsMatcher(
          /**/f1/**/, /**/f2/**/);
        return m;
    }

    /// <summary>
    /// Wraps the required Value child.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIndexDefinitionOrPartitionOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdIndexDefinitionOrPartitionOption)xP;
        var f1 = PrepareTypeMatcher(t.Value, ctxt);
        var m = /**/Factory!/**/.CreateTdIndexDefinitionOrPartitionOptionMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Wraps the required Value child, with the same shape as the index-or-partition option.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTableContentsSourceOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdTableContentsSourceOption)xP;
        var f1 = PrepareTypeMatcher(t.Value, ctxt);
        var m = /**/Factory!/**/.CreateTdTableContentsSourceOptionMatcher(
          /**/f1/**/);
        return m;
    }

    /// <summary>
    /// Reference and WithOrWithoutData are required, and AndStatistics is optional. The factory
    /// receives three arguments, f1, f2 and f4, in that order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAsTableOrViewReferenceMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdAsTableOrViewReference)xP;
        var f1 = PrepareTypeMatcher(t.Reference, ctxt);
        var f2 = PrepareTypeMatcher(t.WithOrWithoutData, ctxt);
        var f4 = PrepareOptionTypeMatcher(true,
          t.AndStatistics.HasValue ? PrepareTypeMatcher(t.AndStatistics.Value, ctxt) : null);
        var m = /**/Factory!/**/.CreateTdAsTableOrViewReferenceMatcher(
          /**/f1/**/, /**/f2/**/, /**/f4/**/);
        return m;
    }

    /// <summary>
    /// Prepares MultisetOrSet before TableScope, both optional.
    /// PrepareCreateTableScopeOptionMatcher uses the opposite order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCreateTableOptionScopeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdCreateTableOptionScope)xP;
        var f1 = PrepareOptionTypeMatcher(true,
          t.MultisetOrSet.HasValue ? PrepareTypeMatcher(t.MultisetOrSet.Value, ctxt) : null);
        var f2 = PrepareOptionTypeMatcher(true,
          t.TableScope.HasValue ? PrepareTypeMatcher(t.TableScope.Value, ctxt) : null);
        var m = /**/Factory!/**/.CreateTdCreateTableOptionScopeMatcher(
          /**/f1/**/, /**/f2/**/);
        return m;
    }

    /// <summary>
    /// The optional Comma atom comes first, then the required TableOption.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCreateTablePropertyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdCreateTableProperty)xP;
        var f1 = PrepareOptionTypeMatcher(false,
          t.Comma.HasValue ? PrepareAtomValueMatcher(t.Comma.Value, ctxt) : null);
        var f2 = PrepareTypeMatcher(t.TableOption, ctxt);
        var m = /**/Factory!/**/.CreateTdCreateTablePropertyMatcher(
          /**/f1/**/, /**/f2/**/);
        return m;
    }

    /// <summary>
    /// Prepares TableScope first and MultisetOrSet second, the reverse of
    /// PrepareCreateTableOptionScopeMatcher, and passes them on in that order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCreateTableScopeOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdCreateTableScopeOption)xP;
        var f1 = PrepareOptionTypeMatcher(true,
          t.TableScope.HasValue ? PrepareTypeMatcher(t.TableScope.Value, ctxt) : null);
        var f2 = PrepareOptionTypeMatcher(true,
          t.MultisetOrSet.HasValue ? PrepareTypeMatcher(t.MultisetOrSet.Value, ctxt) : null);
        var m = /**/Factory!/**/.CreateTdCreateTableScopeOptionMatcher(
          /**/f1/**/, /**/f2/**/);
        return m;
    }

    /// <summary>
    /// All five children are optional: Attributes, the Trace atom, OrReplace, TableScope and
    /// IfNotExists. For example, if only IfNotExists is set, f1 to f4 are options over null and f5
    /// wraps the IfNotExists matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCreateTableStartMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var t = (TdCreateTableStart)xP;
        var f1 = PrepareOptionTypeMatcher(true,
          t.Attributes.HasValue ? PrepareTypeMatcher(t.Attributes.Value, ctxt) : null);
        var f2 = PrepareOptionTypeMatcher(false,
          t.Trace.HasValue ? PrepareAtomValueMatcher(t.Trace.Value, ctxt) : null);
        var f3 = PrepareOptionTypeMatcher(true,
          t.OrReplace.HasValue ? PrepareTypeMatcher(t.OrReplace.Value, ctxt) : null);
        var f4 = PrepareOptionTypeMatcher(true,
          t.TableScope.HasValue ? PrepareTypeMatcher(t.TableScope.Value, ctxt) : null);
        var f5 = PrepareOptionTypeMatcher(true,
          t.IfNotExists.HasValue ? PrepareTypeMatcher(t.IfNotExists.Value, ctxt) : null);
        var m = /**/Factory!/**/.CreateTdCreateTableStartMatcher(
          /**/f1/**/, /**/f2/**/, /**/f3/**/, /**/f4/**/, /**/f5/**/);
        return m;
    }

}
