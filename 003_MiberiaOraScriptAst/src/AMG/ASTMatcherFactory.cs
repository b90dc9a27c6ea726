/*
 * Builds AST matchers: each public method forwards its property matchers, in parameter order, to
 * the constructor of the Oras…Matcher class of the same name and returns the new object as
 * IMatcher. The factory has no fields, so calls share no state, need no set order and may be mixed
 * freely, and every call allocates a separate instance instead of reusing one. Because results are
 * typed IMatcher, a result can be passed back in wherever a parameter is typed IMatcher, so a
 * matcher tree is assembled bottom-up. Parameters typed OptionMatcher, ChoiceMatcher or
 * ISeqMatcher<T> accept only those types.
 */
namespace Miberia.Ora.Script.Ast.AMG;

using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast;
using static MatcherProcessor;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// The attribute removes this class from code-coverage results, so none of its creator methods
/// count toward coverage figures whether or not tests call them.
/// </summary>
[ExcludeFromCodeCoverage]
public class ASTMatcherFactory
{
    /// <summary>
    /// Every creator is public virtual, so a subclass can override any single one to return a
    /// different IMatcher while inheriting the rest. Code that builds matchers through an
    /// ASTMatcherFactory reference then picks up the override without other changes.
    /// </summary>
    public virtual IMatcher CreateOrasDeclarationItemStatMatcher(IMatcher ItemDeclarationPropMatcher)
    {
        // The argument goes to the constructor unchanged; the factory does no null or type check
        // of its own, so any check belongs to the constructed matcher.
        return new OrasDeclarationItemStatMatcher(ItemDeclarationPropMatcher);
    }
    public virtual IMatcher CreateOrasCreateWrappedElementMatcher(IMatcher DeclarationPropMatcher, IMatcher WrappedBodyPropMatcher)
    {
        return new OrasCreateWrappedElementMatcher(DeclarationPropMatcher, WrappedBodyPropMatcher);
    }
    public virtual IMatcher CreateOrasEmptyStatMatcher(IMatcher TerminationPropMatcher)
    {
        return new OrasEmptyStatMatcher(TerminationPropMatcher);
    }
    /// <summary>
    /// StatTerminationPropMatcher is declared as the concrete OptionMatcher, not IMatcher, so only
    /// an OptionMatcher or a subclass of it compiles here, while StatPropMatcher takes any
    /// IMatcher.
    /// </summary>
    public virtual IMatcher CreateOrasStatWithTerminationMatcher(IMatcher StatPropMatcher, OptionMatcher StatTerminationPropMatcher)
    {
        return new OrasStatWithTerminationMatcher(StatPropMatcher, StatTerminationPropMatcher);
    }
    /// <summary>
    /// The statements property is matched by a sequence matcher whose element type is the
    /// IScriptStat interface from the shared script AST, not one concrete Oras node type.
    /// </summary>
    public virtual IMatcher CreateOrasUnitMatcher(ISeqMatcher<IScriptStat> StatsPropMatcher)
    {
        return new OrasUnitMatcher(StatsPropMatcher);
    }
    /// <summary>
    /// The wrapped lines are matched as a sequence whose element type is OrasWrappedLineCompound; a
    /// matcher for single lines of that kind can be built with CreateOrasWrappedLineCompoundMatcher
    /// below.
    /// </summary>
    public virtual IMatcher CreateOrasWrappedBodyMatcher(ISeqMatcher<OrasWrappedLineCompound> WrappedLinesPropMatcher)
    {
        return new OrasWrappedBodyMatcher(WrappedLinesPropMatcher);
    }
    public virtual IMatcher CreateOrasWrappedLineCompoundMatcher(IMatcher WrappedPropMatcher)
    {
        return new OrasWrappedLineCompoundMatcher(WrappedPropMatcher);
    }
    public virtual IMatcher CreateOrasAcceptFormatOptionMatcher(IMatcher FormatPropMatcher)
    {
        return new OrasAcceptFormatOptionMatcher(FormatPropMatcher);
    }
    public virtual IMatcher CreateOrasAcceptPromptClauseMatcher(IMatcher TextPropMatcher)
    {
        return new OrasAcceptPromptClauseMatcher(TextPropMatcher);
    }
    public virtual IMatcher CreateOrasDataTypeOptionMatcher(IMatcher DataTypePropMatcher)
    {
        return new OrasDataTypeOptionMatcher(DataTypePropMatcher);
    }
    public virtual IMatcher CreateOrasDefaultClauseMatcher(IMatcher TextPropMatcher)
    {
        return new OrasDefaultClauseMatcher(TextPropMatcher);
    }
    /// <summary>
    /// Creators without parameters have no property matchers to forward; each call still returns a
    /// newly allocated matcher rather than a shared one.
    /// </summary>
    public virtual IMatcher CreateOrasHideClauseMatcher()
    {
        return new OrasHideClauseMatcher();
    }
    /// <summary>
    /// The single property must be given as a ChoiceMatcher; a plain IMatcher does not compile
    /// here.
    /// </summary>
    public virtual IMatcher CreateOrasPromptOptionMatcher(ChoiceMatcher NopromptPropMatcher)
    {
        return new OrasPromptOptionMatcher(NopromptPropMatcher);
    }
    public virtual IMatcher CreateOrasAttributeAliasOptionMatcher(IMatcher AliasPropMatcher)
    {
        return new OrasAttributeAliasOptionMatcher(AliasPropMatcher);
    }
    public virtual IMatcher CreateOrasAttributeClearOptionMatcher(IMatcher ClearPropMatcher)
    {
        return new OrasAttributeClearOptionMatcher(ClearPropMatcher);
    }
    public virtual IMatcher CreateOrasAttributeFormatOptionMatcher(IMatcher FormatPropMatcher)
    {
        return new OrasAttributeFormatOptionMatcher(FormatPropMatcher);
    }
    public virtual IMatcher CreateOrasAttributeLikeOptionMatcher(IMatcher LikePropMatcher)
    {
        return new OrasAttributeLikeOptionMatcher(LikePropMatcher);
    }
    public virtual IMatcher CreateOrasAttributeOnOffOptionMatcher(IMatcher OnOffPropMatcher)
    {
        return new OrasAttributeOnOffOptionMatcher(OnOffPropMatcher);
    }
    public virtual IMatcher CreateOrasDuplicatesActionMatcher(IMatcher ValuePropMatcher)
    {
        return new OrasDuplicatesActionMatcher(ValuePropMatcher);
    }
    /// <summary>
    /// SkipPropMatcher is an OptionMatcher and SkipValuePropMatcher a ChoiceMatcher; both reach the
    /// constructor in this order.
    /// </summary>
    public virtual IMatcher CreateOrasSkipActionMatcher(OptionMatcher SkipPropMatcher, ChoiceMatcher SkipValuePropMatcher)
    {
        return new OrasSkipActionMatcher(SkipPropMatcher, SkipValuePropMatcher);
    }
    public virtual IMatcher CreateOrasColumnAliasOptionMatcher(IMatcher AliasPropMatcher)
    {
        return new OrasColumnAliasOptionMatcher(AliasPropMatcher);
    }
    public virtual IMatcher CreateOrasColumnClearOptionMatcher(IMatcher ClearPropMatcher)
    {
        return new OrasColumnClearOptionMatcher(ClearPropMatcher);
    }
    public virtual IMatcher CreateOrasColumnFormatOptionMatcher(IMatcher FormatPropMatcher)
    {
        return new OrasColumnFormatOptionMatcher(FormatPropMatcher);
    }
    public virtual IMatcher CreateOrasColumnLikeOptionMatcher(IMatcher LikePropMatcher)
    {
        return new OrasColumnLikeOptionMatcher(LikePropMatcher);
    }
    public virtual IMatcher CreateOrasColumnOnOffOptionMatcher(IMatcher OnOffPropMatcher)
    {
        return new OrasColumnOnOffOptionMatcher(OnOffPropMatcher);
    }
    public virtual IMatcher CreateOrasEntmapClauseMatcher(IMatcher OnOffPropMatcher)
    {
        return new OrasEntmapClauseMatcher(OnOffPropMatcher);
    }
    public virtual IMatcher CreateOrasFoldAfterClauseMatcher()
    {
        return new OrasFoldAfterClauseMatcher();
    }
    public virtual IMatcher CreateOrasFoldBeforeClauseMatcher()
    {
        return new OrasFoldBeforeClauseMatcher();
    }
    public virtual IMatcher CreateOrasHeadingClauseMatcher(IMatcher TextPropMatcher)
    {
        return new OrasHeadingClauseMatcher(TextPropMatcher);
    }
    public virtual IMatcher CreateOrasJustifyClauseMatcher(IMatcher PositionPropMatcher)
    {
        return new OrasJustifyClauseMatcher(PositionPropMatcher);
    }
    public virtual IMatcher CreateOrasNewLineClauseMatcher()
    {
        return new OrasNewLineClauseMatcher();
    }
    public virtual IMatcher CreateOrasNewValueClauseMatcher(IMatcher VariablePropMatcher)
    {
        return new OrasNewValueClauseMatcher(VariablePropMatcher);
    }
    public virtual IMatcher CreateOrasNullClauseMatcher(IMatcher TextPropMatcher)
    {
        return new OrasNullClauseMatcher(TextPropMatcher);
    }
    public virtual IMatcher CreateOrasOldValueClauseMatcher(IMatcher VariablePropMatcher)
    {
        return new OrasOldValueClauseMatcher(VariablePropMatcher);
    }
    public virtual IMatcher CreateOrasPrintOptionClauseMatcher(IMatcher PrintOrNoPrintPropMatcher)
    {
        return new OrasPrintOptionClauseMatcher(PrintOrNoPrintPropMatcher);
    }
    public virtual IMatcher CreateOrasWrappedTruncatedClauseMatcher(IMatcher WrappedOrTruncatedPropMatcher)
    {
        return new OrasWrappedTruncatedClauseMatcher(WrappedOrTruncatedPropMatcher);
    }
    public virtual IMatcher CreateOrasComputeFunctionOptionMatcher(IMatcher FunctionPropMatcher, OptionMatcher LabelPropMatcher)
    {
        return new OrasComputeFunctionOptionMatcher(FunctionPropMatcher, LabelPropMatcher);
    }
    public virtual IMatcher CreateOrasComputeLabelClauseMatcher(IMatcher TextPropMatcher)
    {
        return new OrasComputeLabelClauseMatcher(TextPropMatcher);
    }
    public virtual IMatcher CreateOrasComputeOfOptionMatcher(ISeqMatcher<OrasLiteralExpr> ExprPropMatcher)
    {
        return new OrasComputeOfOptionMatcher(ExprPropMatcher);
    }
    public virtual IMatcher CreateOrasComputeOnOptionMatcher(ISeqMatcher<OrasComputeReportClause> ReportPropMatcher)
    {
        return new OrasComputeOnOptionMatcher(ReportPropMatcher);
    }
    /// <summary>
    /// The three property matchers reach the constructor in declared order: a sequence over
    /// OrasComputeFunctionOption, then the OF and ON matchers. OfPropMatcher and OnPropMatcher
    /// share the IMatcher type, so passing them the wrong way round still compiles and is not
    /// caught here.
    /// </summary>
    public virtual IMatcher CreateOrasComputeOptionMatcher(ISeqMatcher<OrasComputeFunctionOption> FunctionPropMatcher, IMatcher OfPropMatcher, IMatcher OnPropMatcher)
    {
        return new OrasComputeOptionMatcher(FunctionPropMatcher, OfPropMatcher, OnPropMatcher);
    }
    public virtual IMatcher CreateOrasComputeReportClauseMatcher(ChoiceMatcher ReportPropMatcher)
    {
        return new OrasComputeReportClauseMatcher(ReportPropMatcher);
    }
    public virtual IMatcher CreateOrasAcceptMatcher(IMatcher VariablePropMatcher, ISeqMatcher<OrasAcceptOption> OptionsPropMatcher)
    {
        return new OrasAcceptMatcher(VariablePropMatcher, OptionsPropMatcher);
    }
    public virtual IMatcher CreateOrasAliasClauseMatcher(IMatcher TextPropMatcher)
    {
        return new OrasAliasClauseMatcher(TextPropMatcher);
    }
    public virtual IMatcher CreateOrasAppendMatcher(IMatcher ArgumentsPropMatcher)
    {
        return new OrasAppendMatcher(ArgumentsPropMatcher);
    }
    public virtual IMatcher CreateOrasArchiveLogMatcher()
    {
        return new OrasArchiveLogMatcher();
    }
    /// <summary>
    /// Arguments run target, assign, expression; only the target takes any IMatcher, the assign
    /// part must be an OptionMatcher and the expression is a sequence of OrasLiteralExpr.
    /// </summary>
    public virtual IMatcher CreateOrasAssignmentStatementMatcher(IMatcher AssigmentTargetPropMatcher, OptionMatcher AssignPropMatcher, ISeqMatcher<OrasLiteralExpr> ExpressionPropMatcher)
    {
        return new OrasAssignmentStatementMatcher(AssigmentTargetPropMatcher, AssignPropMatcher, ExpressionPropMatcher);
    }
    public virtual IMatcher CreateOrasAttributeMatcher(OptionMatcher AttributeNamePropMatcher, ISeqMatcher<OrasAttributeOption> OptionsPropMatcher)
    {
        return new OrasAttributeMatcher(AttributeNamePropMatcher, OptionsPropMatcher);
    }
    public virtual IMatcher CreateOrasBreakMatcher(ISeqMatcher<OrasBreakAction> ActionsPropMatcher)
    {
        return new OrasBreakMatcher(ActionsPropMatcher);
    }
    public virtual IMatcher CreateOrasBreakActionMatcher(IMatcher OnPropMatcher, ChoiceMatcher ReportElementPropMatcher, ISeqMatcher<OrasBreakReportElementAction> ReportElementActionPropMatcher)
    {
        return new OrasBreakActionMatcher(OnPropMatcher, ReportElementPropMatcher, ReportElementActionPropMatcher);
    }
    public virtual IMatcher CreateOrasBtitleMatcher(ISeqMatcher<OrasLiteralExpr> TextPropMatcher, ISeqMatcher<OrasTitleOption> BtitleOptionPropMatcher)
    {
        return new OrasBtitleMatcher(TextPropMatcher, BtitleOptionPropMatcher);
    }
    public virtual IMatcher CreateOrasChangeMatcher(IMatcher ExprPropMatcher)
    {
        return new OrasChangeMatcher(ExprPropMatcher);
    }
    public virtual IMatcher CreateOrasClearMatcher(ISeqMatcher<OrasClearOption> OptionsPropMatcher)
    {
        return new OrasClearMatcher(OptionsPropMatcher);
    }
    public virtual IMatcher CreateOrasClearClauseMatcher()
    {
        return new OrasClearClauseMatcher();
    }
    public virtual IMatcher CreateOrasColumnMatcher(IMatcher ColumnNamePropMatcher, ISeqMatcher<OrasColumnOption> OptionsPropMatcher)
    {
        return new OrasColumnMatcher(ColumnNamePropMatcher, OptionsPropMatcher);
    }
    public virtual IMatcher CreateOrasComputeMatcher(OptionMatcher ComputeOptionPropMatcher)
    {
        return new OrasComputeMatcher(ComputeOptionPropMatcher);
    }
    public virtual IMatcher CreateOrasContinueClauseMatcher(OptionMatcher ContinueArgumentPropMatcher)
    {
        return new OrasContinueClauseMatcher(ContinueArgumentPropMatcher);
    }
    public virtual IMatcher CreateOrasDefineMatcher(IMatcher SatementPropMatcher)
    {
        return new OrasDefineMatcher(SatementPropMatcher);
    }
    public virtual IMatcher CreateOrasExitClauseMatcher(IMatcher ExitQuitPropMatcher, OptionMatcher ExitArgumentPropMatcher, OptionMatcher CommitOrRollbackPropMatcher)
    {
        return new OrasExitClauseMatcher(ExitQuitPropMatcher, ExitArgumentPropMatcher, CommitOrRollbackPropMatcher);
    }
    public virtual IMatcher CreateOrasExitClauseArgumentMatcher(ChoiceMatcher ArgumentOptionPropMatcher)
    {
        return new OrasExitClauseArgumentMatcher(ArgumentOptionPropMatcher);
    }
    public virtual IMatcher CreateOrasFormatClauseMatcher(IMatcher TextPropMatcher)
    {
        return new OrasFormatClauseMatcher(TextPropMatcher);
    }
    public virtual IMatcher CreateOrasHostMatcher(ISeqMatcher<OrasTextArgument> ArgumentsPropMatcher)
    {
        return new OrasHostMatcher(ArgumentsPropMatcher);
    }
    public virtual IMatcher CreateOrasLikeClauseMatcher(IMatcher TextPropMatcher)
    {
        return new OrasLikeClauseMatcher(TextPropMatcher);
    }
    public virtual IMatcher CreateOrasLiteralExprMatcher(IMatcher NamePropMatcher)
    {
        return new OrasLiteralExprMatcher(NamePropMatcher);
    }
    public virtual IMatcher CreateOrasOnOffClauseMatcher(IMatcher OnOffPropMatcher)
    {
        return new OrasOnOffClauseMatcher(OnOffPropMatcher);
    }
    public virtual IMatcher CreateOrasPrintSpecFormatOptionMatcher(IMatcher PrintSpecPropMatcher, OptionMatcher PrecisionPropMatcher, ISeqMatcher<OrasLiteralExpr> TextPropMatcher)
    {
        return new OrasPrintSpecFormatOptionMatcher(PrintSpecPropMatcher, PrecisionPropMatcher, TextPropMatcher);
    }
    public virtual IMatcher CreateOrasPromptMatcher(IMatcher ArgumentsPropMatcher)
    {
        return new OrasPromptMatcher(ArgumentsPropMatcher);
    }
    public virtual IMatcher CreateOrasRemarkMatcher(ISeqMatcher<OrasTextArgument> ArgumentsPropMatcher)
    {
        return new OrasRemarkMatcher(ArgumentsPropMatcher);
    }
    public virtual IMatcher CreateOrasSetMatcher(ISeqMatcher<OrasSetArgument> VariablesPropMatcher)
    {
        return new OrasSetMatcher(VariablesPropMatcher);
    }
    public virtual IMatcher CreateOrasSetArgumentMatcher(IMatcher VariableNamePropMatcher, OptionMatcher VariableValuePropMatcher)
    {
        return new OrasSetArgumentMatcher(VariableNamePropMatcher, VariableValuePropMatcher);
    }
    public virtual IMatcher CreateOrasShowMatcher(ISeqMatcher<OrasShowOption> OptionsPropMatcher)
    {
        return new OrasShowMatcher(OptionsPropMatcher);
    }
    public virtual IMatcher CreateOrasSpoolMatcher(OptionMatcher FileNamePropMatcher, OptionMatcher SpoolOptionPropMatcher)
    {
        return new OrasSpoolMatcher(FileNamePropMatcher, SpoolOptionPropMatcher);
    }
    public virtual IMatcher CreateOrasStartMatcher(ChoiceMatcher StartPropMatcher, ISeqMatcher<OrasTextArgument> ArgumentsPropMatcher)
    {
        return new OrasStartMatcher(StartPropMatcher, ArgumentsPropMatcher);
    }
    public virtual IMatcher CreateOrasTitleOptionMatcher(ChoiceMatcher ArgumentOptionPropMatcher)
    {
        return new OrasTitleOptionMatcher(ArgumentOptionPropMatcher);
    }
    public virtual IMatcher CreateOrasWheneverErrorMatcher(IMatcher ErrorKindPropMatcher, ChoiceMatcher WheneverErrorOptionPropMatcher)
    {
        return new OrasWheneverErrorMatcher(ErrorKindPropMatcher, WheneverErrorOptionPropMatcher);
    }
    public virtual IMatcher CreateOrasAnalyticViewOptionMatcher()
    {
        return new OrasAnalyticViewOptionMatcher();
    }
    public virtual IMatcher CreateOrasAttributeDimensionOptionMatcher()
    {
        return new OrasAttributeDimensionOptionMatcher();
    }
    public virtual IMatcher CreateOrasJavaClassOptionMatcher()
    {
        return new OrasJavaClassOptionMatcher();
    }
    public virtual IMatcher CreateOrasPackageBodyOptionMatcher(OptionMatcher BodyPropMatcher)
    {
        return new OrasPackageBodyOptionMatcher(BodyPropMatcher);
    }
    public virtual IMatcher CreateOrasShowErrorOptionMatcher(OptionMatcher ErrorArgumentPropMatcher, OptionMatcher ArgumentNamePropMatcher)
    {
        return new OrasShowErrorOptionMatcher(ErrorArgumentPropMatcher, ArgumentNamePropMatcher);
    }
    public virtual IMatcher CreateOrasShowParameterOptionMatcher(IMatcher ParameterKindPropMatcher, OptionMatcher ParameterNamePropMatcher)
    {
        return new OrasShowParameterOptionMatcher(ParameterKindPropMatcher, ParameterNamePropMatcher);
    }
    public virtual IMatcher CreateOrasShowRecyclebinOptionMatcher(OptionMatcher OriginalNamePropMatcher)
    {
        return new OrasShowRecyclebinOptionMatcher(OriginalNamePropMatcher);
    }
    public virtual IMatcher CreateOrasShowSingleOptionMatcher(ChoiceMatcher ShowOptionPropMatcher)
    {
        return new OrasShowSingleOptionMatcher(ShowOptionPropMatcher);
    }
    public virtual IMatcher CreateOrasSingleNameErrorArgumentMatcher(IMatcher ObjectPropMatcher)
    {
        return new OrasSingleNameErrorArgumentMatcher(ObjectPropMatcher);
    }
    public virtual IMatcher CreateOrasTypeBodyOptionMatcher(OptionMatcher BodyPropMatcher)
    {
        return new OrasTypeBodyOptionMatcher(BodyPropMatcher);
    }

}
