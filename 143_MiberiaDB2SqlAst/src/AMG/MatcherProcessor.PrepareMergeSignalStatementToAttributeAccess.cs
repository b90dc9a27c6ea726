/*
 * Turns parsed Db2 syntax nodes into matchers, one method per node class. Each method casts the
 * incoming compound to its concrete node class, builds a child matcher for every field, and passes
 * those children, in field order, to the matching Factory create method. Required compound
 * children go through PrepareTypeMatcher, token-like values through PrepareAtomValueMatcher, and
 * lists through PrepareCompoundSequenceTypeMatcher. Optional fields are wrapped by
 * PrepareOptionTypeMatcher, with null as the inner matcher when the field is absent. The same ctxt
 * is passed to every nested call, so whatever state it carries is shared across the whole
 * preparation of one tree.
 */
using System.Collections.Immutable;
using Zenletia.Common.Tools.Matching;

namespace Miberia.DB2.Sql.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using System.Reflection.Metadata;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// The result holds a single child matcher built from the signal statement. Because the method
    /// is virtual, a subclass can replace how this one node kind is prepared without touching the
    /// others.
    /// </summary>
    public virtual IMatcher PrepareMergeSignalStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The cast is the precondition shared by every method here: if xP is a compound of another
        // class, the cast throws InvalidCastException before any child matcher is built.
        var x = (Db2MergeSignalStatement)xP;
        return Factory.CreateDb2MergeSignalStatementMatcher
        (
            PrepareTypeMatcher(x.SignalStat, ctxt)
        );
    }

    /// <summary>
    /// Builds eight child matchers in the order of the factory's parameters. Every optional field
    /// uses the same pattern: test HasValue, prepare the inner matcher only when it is present, and
    /// otherwise pass null into PrepareOptionTypeMatcher. The boolean is true wherever the inner
    /// matcher comes from PrepareTypeMatcher and false wherever it comes from
    /// PrepareAtomValueMatcher, and this pairing holds across the file. For example, a MERGE with
    /// neither INTO nor a correlation name yields PrepareOptionTypeMatcher(false, null) followed
    /// later by PrepareOptionTypeMatcher(true, null).
    /// </summary>
    public virtual IMatcher PrepareMergeStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2MergeStatement)xP;
        // The arguments are positional, so their order must match the factory method's parameter
        // list. Swapping two matchers of the same kind would still compile but would pair each
        // matcher with the wrong field.
        return Factory.CreateDb2MergeStatementMatcher
        (
            PrepareOptionTypeMatcher(false, x.Into.HasValue?PrepareAtomValueMatcher(x.Into.Value, ctxt):null), 
            PrepareTypeMatcher(x.Target, ctxt), 
            PrepareOptionTypeMatcher(true, x.AsCorrelationName.HasValue?PrepareTypeMatcher(x.AsCorrelationName.Value, ctxt):null), 
            PrepareTypeMatcher(x.MergeUsing, ctxt), 
            PrepareTypeMatcher(x.SearchCondition, ctxt), 
            PrepareCompoundSequenceTypeMatcher(x.MergeOperation, ctxt), 
            PrepareOptionTypeMatcher(true, x.ElseIgnore.HasValue?PrepareTypeMatcher(x.ElseIgnore.Value, ctxt):null), 
            PrepareOptionTypeMatcher(true, x.IsolationLevel.HasValue?PrepareTypeMatcher(x.IsolationLevel.Value, ctxt):null)
        );
    }

    /// <summary>
    /// The period clause is an optional compound, so it gets true and may be null. The set clauses
    /// are a list and always produce a sequence matcher, even when the list is empty.
    /// </summary>
    public virtual IMatcher PrepareMergeUpdateSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2MergeUpdateSpecification)xP;
        return Factory.CreateDb2MergeUpdateSpecificationMatcher
        (
            PrepareOptionTypeMatcher(true, x.PeriodClause.HasValue?PrepareTypeMatcher(x.PeriodClause.Value, ctxt):null), 
            PrepareCompoundSequenceTypeMatcher(x.SetClauseList, ctxt)
        );
    }

    public virtual IMatcher PrepareMeridianDelimOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2MeridianDelimOption)xP;
        return Factory.CreateDb2MeridianDelimOptionMatcher
        (
            PrepareTypeMatcher(x.Value, ctxt)
        );
    }

    /// <summary>
    /// The query is a single compound child, while Options is a list that becomes a sequence
    /// matcher.
    /// </summary>
    public virtual IMatcher PrepareNestedTableExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2NestedTableExpression)xP;
        return Factory.CreateDb2NestedTableExpressionMatcher
        (
            PrepareTypeMatcher(x.Query, ctxt), 
            PrepareCompoundSequenceTypeMatcher(x.Options, ctxt)
        );
    }

    /// <summary>
    /// Mode is a required atom, so the matcher compares a token value rather than a nested node.
    /// </summary>
    public virtual IMatcher PrepareNoLogOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2NoLogOption)xP;
        return Factory.CreateDb2NoLogOptionMatcher
        (
            PrepareAtomValueMatcher(x.Mode, ctxt)
        );
    }

    /// <summary>
    /// The factory receives no arguments, so nothing from the node's content goes into the matcher.
    /// Only the cast ties this method to Db2NoWait nodes.
    /// </summary>
    public virtual IMatcher PrepareNoWaitMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2NoWait)xP;
        return Factory.CreateDb2NoWaitMatcher
        (
        );
    }

    /// <summary>
    /// Init is prepared before End_, matching the factory's first and second parameters.
    /// </summary>
    public virtual IMatcher PrepareNToNArgumentMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2NToNArgument)xP;
        return Factory.CreateDb2NToNArgumentMatcher
        (
            PrepareTypeMatcher(x.Init, ctxt), 
            PrepareTypeMatcher(x.End_, ctxt)
        );
    }

    public virtual IMatcher PrepareNullValueOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2NullValueOption)xP;
        return Factory.CreateDb2NullValueOptionMatcher
        (
            PrepareAtomValueMatcher(x.Keyword, ctxt)
        );
    }

    public virtual IMatcher PrepareOrderOfTableDesignatorMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2OrderOfTableDesignator)xP;
        return Factory.CreateDb2OrderOfTableDesignatorMatcher
        (
            PrepareTypeMatcher(x.TableDesignator, ctxt)
        );
    }

    /// <summary>
    /// Three optional compound fields surround the required ColumnType. For example, a parameter
    /// that gives only a type produces (true, null) for the mode, (true, null) for the name, a type
    /// matcher for the column type, and (true, null) for the default clause.
    /// </summary>
    public virtual IMatcher PrepareParameterDeclarationValueMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2ParameterDeclarationValue)xP;
        return Factory.CreateDb2ParameterDeclarationValueMatcher
        (
            PrepareOptionTypeMatcher(true, x.ParameterMode.HasValue?PrepareTypeMatcher(x.ParameterMode.Value, ctxt):null), 
            PrepareOptionTypeMatcher(true, x.Name.HasValue?PrepareTypeMatcher(x.Name.Value, ctxt):null), 
            PrepareTypeMatcher(x.ColumnType, ctxt), 
            PrepareOptionTypeMatcher(true, x.DefaultClause.HasValue?PrepareTypeMatcher(x.DefaultClause.Value, ctxt):null)
        );
    }

    /// <summary>
    /// The only child is the item list, handled as a sequence matcher.
    /// </summary>
    public virtual IMatcher PreparePartitionListMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2PartitionList)xP;
        return Factory.CreateDb2PartitionListMatcher
        (
            PrepareCompoundSequenceTypeMatcher(x.Items, ctxt)
        );
    }

    public virtual IMatcher PreparePartitionOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2PartitionOption)xP;
        return Factory.CreateDb2PartitionOptionMatcher
        (
            PrepareTypeMatcher(x.Argument, ctxt)
        );
    }

    public virtual IMatcher PrepareProcedureBodyMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2ProcedureBody)xP;
        return Factory.CreateDb2ProcedureBodyMatcher
        (
            PrepareTypeMatcher(x.Stat, ctxt)
        );
    }

    /// <summary>
    /// All three children are required compounds: name, parameter list, then body.
    /// </summary>
    public virtual IMatcher PrepareProcedureDeclarationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2ProcedureDeclaration)xP;
        return Factory.CreateDb2ProcedureDeclarationMatcher
        (
            PrepareTypeMatcher(x.ProcedureName, ctxt), 
            PrepareTypeMatcher(x.ParameterList, ctxt), 
            PrepareTypeMatcher(x.ProcedureBody, ctxt)
        );
    }

    public virtual IMatcher PrepareQuotedNullOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2QuotedNullOption)xP;
        return Factory.CreateDb2QuotedNullOptionMatcher
        (
            PrepareAtomValueMatcher(x.Mode, ctxt)
        );
    }

    /// <summary>
    /// Keyword and Value are both required atoms and must both be present on the node.
    /// </summary>
    public virtual IMatcher PrepareQuotedValueStringDelimiterOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2QuotedValueStringDelimiterOption)xP;
        return Factory.CreateDb2QuotedValueStringDelimiterOptionMatcher
        (
            PrepareAtomValueMatcher(x.Keyword, ctxt), 
            PrepareAtomValueMatcher(x.Value, ctxt)
        );
    }

    /// <summary>
    /// Keyword is an atom but Value is a compound. Switching either one to the other helper would
    /// change which kind of matcher the factory receives for that position.
    /// </summary>
    public virtual IMatcher PrepareRecordDelimOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2RecordDelimOption)xP;
        return Factory.CreateDb2RecordDelimOptionMatcher
        (
            PrepareAtomValueMatcher(x.Keyword, ctxt), 
            PrepareTypeMatcher(x.Value, ctxt)
        );
    }

    public virtual IMatcher PrepareRemoteSourceOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2RemoteSourceOption)xP;
        return Factory.CreateDb2RemoteSourceOptionMatcher
        (
            PrepareAtomValueMatcher(x.Mode, ctxt)
        );
    }

    public virtual IMatcher PrepareRequiredQuotesOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2RequiredQuotesOption)xP;
        return Factory.CreateDb2RequiredQuotesOptionMatcher
        (
            PrepareAtomValueMatcher(x.Mode, ctxt)
        );
    }

    /// <summary>
    /// As with the other argument-less factories in this file, only the node's class is tied to the
    /// result, through the cast.
    /// </summary>
    public virtual IMatcher PrepareRequireMatchingIndexesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2RequireMatchingIndexes)xP;
        return Factory.CreateDb2RequireMatchingIndexesMatcher
        (
        );
    }

    public virtual IMatcher PrepareSecuredWithSecurityMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2SecuredWithSecurity)xP;
        return Factory.CreateDb2SecuredWithSecurityMatcher
        (
            PrepareTypeMatcher(x.SecurityLabelName, ctxt)
        );
    }

    /// <summary>
    /// Data is an optional atom, so a SKIP LOCKED node without it passes
    /// PrepareOptionTypeMatcher(false, null).
    /// </summary>
    public virtual IMatcher PrepareSkipLockedMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2SkipLocked)xP;
        return Factory.CreateDb2SkipLockedMatcher
        (
            PrepareOptionTypeMatcher(false, x.Data.HasValue?PrepareAtomValueMatcher(x.Data.Value, ctxt):null)
        );
    }

    public virtual IMatcher PrepareSkipRowsOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2SkipRowsOption)xP;
        return Factory.CreateDb2SkipRowsOptionMatcher
        (
            PrepareAtomValueMatcher(x.Keyword, ctxt)
        );
    }

    public virtual IMatcher PrepareSocketBufSizeOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2SocketBufSizeOption)xP;
        return Factory.CreateDb2SocketBufSizeOptionMatcher
        (
            PrepareTypeMatcher(x.Literal, ctxt)
        );
    }

    /// <summary>
    /// The four fields mix kinds: an optional atom, a required compound, another optional atom, and
    /// a list. For example, a node carrying StringConst and two integer constants but neither Value
    /// nor SqlCode yields (false, null), a type matcher, (false, null), and a sequence matcher over
    /// the two constants.
    /// </summary>
    public virtual IMatcher PrepareSpecificContinueValueMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2SpecificContinueValue)xP;
        return Factory.CreateDb2SpecificContinueValueMatcher
        (
            PrepareOptionTypeMatcher(false, x.Value.HasValue?PrepareAtomValueMatcher(x.Value.Value, ctxt):null), 
            PrepareTypeMatcher(x.StringConst, ctxt), 
            PrepareOptionTypeMatcher(false, x.SqlCode.HasValue?PrepareAtomValueMatcher(x.SqlCode.Value, ctxt):null), 
            PrepareCompoundSequenceTypeMatcher(x.IntegerConstant, ctxt)
        );
    }

    /// <summary>
    /// The trailing semicolon is an optional atom, so the same statement with and without a
    /// semicolon gives (false, matcher) and (false, null) in the second position.
    /// </summary>
    public virtual IMatcher PrepareStatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2Stat)xP;
        return Factory.CreateDb2StatMatcher
        (
            PrepareTypeMatcher(x.Stat, ctxt), 
            PrepareOptionTypeMatcher(false, x.Semicolon.HasValue?PrepareAtomValueMatcher(x.Semicolon.Value, ctxt):null)
        );
    }

    /// <summary>
    /// The variable name is a compound child and the keyword is an atom, in that order.
    /// </summary>
    public virtual IMatcher PrepareStatementInformationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2StatementInformation)xP;
        return Factory.CreateDb2StatementInformationMatcher
        (
            PrepareTypeMatcher(x.VariableName, ctxt), 
            PrepareAtomValueMatcher(x.Keyword, ctxt)
        );
    }

    public virtual IMatcher PrepareStrictNumericOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2StrictNumericOption)xP;
        return Factory.CreateDb2StrictNumericOptionMatcher
        (
            PrepareAtomValueMatcher(x.Mode, ctxt)
        );
    }

    /// <summary>
    /// Expr is a list, so the function's arguments become one sequence matcher, not one matcher per
    /// argument.
    /// </summary>
    public virtual IMatcher PrepareTableFunctionExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2TableFunctionExpr)xP;
        return Factory.CreateDb2TableFunctionExprMatcher
        (
            PrepareTypeMatcher(x.FunctionName, ctxt), 
            PrepareCompoundSequenceTypeMatcher(x.Expr, ctxt)
        );
    }

    /// <summary>
    /// The cardinality clause is optional and is wrapped like any other optional compound. Options
    /// is a list and becomes a sequence matcher.
    /// </summary>
    public virtual IMatcher PrepareTableFunctionReferenceMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2TableFunctionReference)xP;
        return Factory.CreateDb2TableFunctionReferenceMatcher
        (
            PrepareTypeMatcher(x.FunctionExpression, ctxt), 
            PrepareOptionTypeMatcher(true, x.CardinalityClause.HasValue?PrepareTypeMatcher(x.CardinalityClause.Value, ctxt):null), 
            PrepareCompoundSequenceTypeMatcher(x.Options, ctxt)
        );
    }

    public virtual IMatcher PrepareTimeDelimOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2TimeDelimOption)xP;
        return Factory.CreateDb2TimeDelimOptionMatcher
        (
            PrepareTypeMatcher(x.Value, ctxt)
        );
    }

    public virtual IMatcher PrepareTimeFormatOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2TimeFormatOption)xP;
        return Factory.CreateDb2TimeFormatOptionMatcher
        (
            PrepareTypeMatcher(x.Value, ctxt)
        );
    }

    /// <summary>
    /// Both fields are required atoms, with Keyword placed before Mode.
    /// </summary>
    public virtual IMatcher PrepareTimeRoundNanosOrTimeExtraZerosOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2TimeRoundNanosOrTimeExtraZerosOption)xP;
        return Factory.CreateDb2TimeRoundNanosOrTimeExtraZerosOptionMatcher
        (
            PrepareAtomValueMatcher(x.Keyword, ctxt), 
            PrepareAtomValueMatcher(x.Mode, ctxt)
        );
    }

    public virtual IMatcher PrepareTimestampFormatOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2TimestampFormatOption)xP;
        return Factory.CreateDb2TimestampFormatOptionMatcher
        (
            PrepareTypeMatcher(x.Value, ctxt)
        );
    }

    public virtual IMatcher PrepareTrimBlanksOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2TrimBlanksOption)xP;
        return Factory.CreateDb2TrimBlanksOptionMatcher
        (
            PrepareAtomValueMatcher(x.Mode, ctxt)
        );
    }

    /// <summary>
    /// Uses the same keyword-then-mode layout as the previous method, again with two required
    /// atoms.
    /// </summary>
    public virtual IMatcher PrepareTruncStringTrucateStringOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2TruncStringTrucateStringOption)xP;
        return Factory.CreateDb2TruncStringTrucateStringOptionMatcher
        (
            PrepareAtomValueMatcher(x.Keyword, ctxt), 
            PrepareAtomValueMatcher(x.Mode, ctxt)
        );
    }

    /// <summary>
    /// Both fields are optional compounds, so a node with neither field passes two (true, null)
    /// wrappers.
    /// </summary>
    public virtual IMatcher PrepareTypedTableOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2TypedTableOption)xP;
        return Factory.CreateDb2TypedTableOptionMatcher
        (
            PrepareOptionTypeMatcher(true, x.TableHierarchy.HasValue?PrepareTypeMatcher(x.TableHierarchy.Value, ctxt):null), 
            PrepareOptionTypeMatcher(true, x.TypedElement.HasValue?PrepareTypeMatcher(x.TypedElement.Value, ctxt):null)
        );
    }

    /// <summary>
    /// No child matchers are built here; only the cast ties the result to this node class.
    /// </summary>
    public virtual IMatcher PrepareWaitForOutcomeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2WaitForOutcome)xP;
        return Factory.CreateDb2WaitForOutcomeMatcher
        (
        );
    }

    /// <summary>
    /// TimeSec is prepared as a compound child, not as an atom.
    /// </summary>
    public virtual IMatcher PrepareWaitTimeSecMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2WaitTimeSec)xP;
        return Factory.CreateDb2WaitTimeSecMatcher
        (
            PrepareTypeMatcher(x.TimeSec, ctxt)
        );
    }

    /// <summary>
    /// The factory takes no children, so only the cast ties the result to this node class.
    /// </summary>
    public virtual IMatcher PrepareWithEmptyTableMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2WithEmptyTable)xP;
        return Factory.CreateDb2WithEmptyTableMatcher
        (
        );
    }

    /// <summary>
    /// Keyword is the only child and is a required atom.
    /// </summary>
    public virtual IMatcher PrepareWithIsolationLevelMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2WithIsolationLevel)xP;
        return Factory.CreateDb2WithIsolationLevelMatcher
        (
            PrepareAtomValueMatcher(x.Keyword, ctxt)
        );
    }

    /// <summary>
    /// Both fields are optional atoms and are tested independently, so one can be null while the
    /// other holds a matcher.
    /// </summary>
    public virtual IMatcher PrepareWithReturnMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2WithReturn)xP;
        return Factory.CreateDb2WithReturnMatcher
        (
            PrepareOptionTypeMatcher(false, x.To.HasValue?PrepareAtomValueMatcher(x.To.Value, ctxt):null), 
            PrepareOptionTypeMatcher(false, x.CallerClient.HasValue?PrepareAtomValueMatcher(x.CallerClient.Value, ctxt):null)
        );
    }

    /// <summary>
    /// The expression is required. ByRef is an optional compound and gets true.
    /// </summary>
    public virtual IMatcher PrepareXmlPassingClauseExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2XmlPassingClauseExpr)xP;
        return Factory.CreateDb2XmlPassingClauseExprMatcher
        (
            PrepareTypeMatcher(x.Expression, ctxt), 
            PrepareOptionTypeMatcher(true, x.ByRef.HasValue?PrepareTypeMatcher(x.ByRef.Value, ctxt):null)
        );
    }

    /// <summary>
    /// Combines a required column definition, an optional compound ByRef, and a list of elements
    /// that becomes a sequence matcher.
    /// </summary>
    public virtual IMatcher PrepareXmlRegularColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2XmlRegularColumnDefinition)xP;
        return Factory.CreateDb2XmlRegularColumnDefinitionMatcher
        (
            PrepareTypeMatcher(x.ColumnDefinition, ctxt), 
            PrepareOptionTypeMatcher(true, x.ByRef.HasValue?PrepareTypeMatcher(x.ByRef.Value, ctxt):null), 
            PrepareCompoundSequenceTypeMatcher(x.Element, ctxt)
        );
    }

    /// <summary>
    /// Each parenthesis is an optional atom and is checked for presence separately from the other.
    /// Elements is required and always yields a sequence matcher.
    /// </summary>
    public virtual IMatcher PrepareAccordingToClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2AccordingToClause)xP;
        return Factory.CreateDb2AccordingToClauseMatcher
        (
            PrepareOptionTypeMatcher(false, x.In.HasValue?PrepareAtomValueMatcher(x.In.Value, ctxt):null), 
            PrepareOptionTypeMatcher(false, x.Lpar.HasValue?PrepareAtomValueMatcher(x.Lpar.Value, ctxt):null), 
            PrepareCompoundSequenceTypeMatcher(x.Elements, ctxt), 
            PrepareOptionTypeMatcher(false, x.Rpar.HasValue?PrepareAtomValueMatcher(x.Rpar.Value, ctxt):null)
        );
    }

    /// <summary>
    /// The full select is the single compound child.
    /// </summary>
    public virtual IMatcher PrepareArrayFullSelectMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2ArrayFullSelect)xP;
        return Factory.CreateDb2ArrayFullSelectMatcher
        (
            PrepareTypeMatcher(x.FullSelect, ctxt)
        );
    }

    /// <summary>
    /// The attribute name is an atom, so the matcher works on its token value and not on a nested
    /// node.
    /// </summary>
    public virtual IMatcher PrepareAttributeAccessMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (Db2AttributeAccess)xP;
        return Factory.CreateDb2AttributeAccessMatcher
        (
            PrepareAtomValueMatcher(x.AttributeName, ctxt)
        );
    }

}
