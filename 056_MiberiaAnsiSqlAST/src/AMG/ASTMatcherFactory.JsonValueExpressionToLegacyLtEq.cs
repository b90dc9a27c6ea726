/*
 * Builds AST matcher objects: each virtual Create method takes the matchers for a node's
 * properties, forwards them unchanged and in the same order to the matching constructor, and
 * returns the new instance typed as IMatcher. The factory keeps no fields and caches nothing, so
 * every call yields a separate object and the methods can be called in any order. Because each
 * method is virtual, a derived factory can override a single creation to substitute its own
 * matcher while callers keep the same signature. Parameters typed OptionMatcher, ChoiceMatcher or
 * ISeqMatcher<T> instead of IMatcher fix, at compile time, which kind of matcher each property
 * slot accepts.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using static Miberia.AnsiSql.AST.AMG.MatcherProcessor;

namespace Miberia.AnsiSql.AST.AMG;

[ExcludeFromCodeCoverage]
public partial class ASTMatcherFactory
{

    /// <summary>
    /// The value expression slot takes any IMatcher, while the input clause slot requires an
    /// OptionMatcher. No null check happens here, so whatever the caller passes reaches the
    /// constructor as is.
    /// </summary>
    public virtual IMatcher CreateSqlJsonValueExpressionMatcher(IMatcher ValueExpressionPropMatcher, OptionMatcher InputClausePropMatcher)
    {
        return new SqlJsonValueExpressionMatcher(ValueExpressionPropMatcher, InputClausePropMatcher);
    }

    /// <summary>
    /// Takes no arguments because the factory supplies no property matchers for this node. Every
    /// call still allocates a new instance, so callers comparing matchers by reference see distinct
    /// objects.
    /// </summary>
    public virtual IMatcher CreateSqlNullBehaviorMatcher()
    {
        return new SqlNullBehaviorMatcher();
    }

    /// <summary>
    /// The statement matcher comes first and the label name second. CreateSqlLabeledStatMatcher
    /// below uses the opposite order, label then statement, so callers must follow each signature
    /// rather than assume one convention.
    /// </summary>
    public virtual IMatcher CreateSqlEndLabeledStatMatcher(IMatcher StatementPropMatcher, IMatcher LabelNamePropMatcher)
    {
        return new SqlEndLabeledStatMatcher(StatementPropMatcher, LabelNamePropMatcher);
    }

    /// <summary>
    /// Label first, statement second. This is the reverse of the end-labeled form above, and the
    /// order is passed straight through to the constructor.
    /// </summary>
    public virtual IMatcher CreateSqlLabeledStatMatcher(IMatcher LabelPropMatcher, IMatcher StatementPropMatcher)
    {
        return new SqlLabeledStatMatcher(LabelPropMatcher, StatementPropMatcher);
    }

    /// <summary>
    /// This method and the next two each wrap a single LabelNamePropMatcher. They differ only in
    /// which matcher class they construct, so picking the wrong factory method yields a matcher for
    /// a different node type built from the same argument.
    /// </summary>
    public virtual IMatcher CreateSqlBaseLabelMatcher(IMatcher LabelNamePropMatcher)
    {
        return new SqlBaseLabelMatcher(LabelNamePropMatcher);
    }

    public virtual IMatcher CreateSqlLabelNameColonMatcher(IMatcher LabelNamePropMatcher)
    {
        return new SqlLabelNameColonMatcher(LabelNamePropMatcher);
    }

    public virtual IMatcher CreateSqlLabelTaggedMatcher(IMatcher LabelNamePropMatcher)
    {
        return new SqlLabelTaggedMatcher(LabelNamePropMatcher);
    }

    /// <summary>
    /// Of the six arguments only the character value expression is a plain IMatcher. The other five
    /// are OptionMatcher slots for parts that may be absent, and all six are forwarded in exactly
    /// this order.
    /// </summary>
    public virtual IMatcher CreateSqlListaggFunctionMatcher(OptionMatcher AllOrDistinctPropMatcher, IMatcher CharacterValueExpressionPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher ListaggSeparatorPropMatcher, OptionMatcher ListaggOverflowClausePropMatcher, OptionMatcher WithinGroupSpecificationPropMatcher)
    {
        return new SqlListaggFunctionMatcher(AllOrDistinctPropMatcher, CharacterValueExpressionPropMatcher, CommaPropMatcher, ListaggSeparatorPropMatcher, ListaggOverflowClausePropMatcher, WithinGroupSpecificationPropMatcher);
    }

    /// <summary>
    /// This is the only method in the class that takes a ChoiceMatcher. The overflow clause slot
    /// therefore accepts a matcher that selects among alternatives rather than an optional or
    /// sequence matcher.
    /// </summary>
    public virtual IMatcher CreateSqlListaggOverflowClauseMatcher(ChoiceMatcher OverflowClausePropMatcher)
    {
        return new SqlListaggOverflowClauseMatcher(OverflowClausePropMatcher);
    }

    /// <summary>
    /// Both slots are OptionMatcher, so a truncate clause matcher can be built with both parts
    /// optional; the filter comes before the with-or-without-count part.
    /// </summary>
    public virtual IMatcher CreateSqlListaggOverflowTruncateMatcher(OptionMatcher ListaggFunctionFilterPropMatcher, OptionMatcher WithOrWithoutCountPropMatcher)
    {
        return new SqlListaggOverflowTruncateMatcher(ListaggFunctionFilterPropMatcher, WithOrWithoutCountPropMatcher);
    }

    /// <summary>
    /// Wraps one IMatcher for the WITH or WITHOUT keyword. The matcher built here can feed the
    /// WithOrWithoutCount option slot of the truncate matcher above.
    /// </summary>
    public virtual IMatcher CreateSqlWithOrWithoutCountMatcher(IMatcher WithOrWithoutKeywordPropMatcher)
    {
        return new SqlWithOrWithoutCountMatcher(WithOrWithoutKeywordPropMatcher);
    }

    /// <summary>
    /// Date, time and timestamp literal matchers, and the literal expression matcher, each take a
    /// single LiteralPropMatcher and differ only in the class constructed.
    /// </summary>
    public virtual IMatcher CreateSqlDateLiteralMatcher(IMatcher LiteralPropMatcher)
    {
        return new SqlDateLiteralMatcher(LiteralPropMatcher);
    }

    /// <summary>
    /// An optional sign precedes the required literal, and an optional interval qualifier follows
    /// it, so two of the three slots may match nothing.
    /// </summary>
    public virtual IMatcher CreateSqlIntervalLiteralMatcher(OptionMatcher SignPropMatcher, IMatcher LiteralPropMatcher, OptionMatcher IntervalQualifierPropMatcher)
    {
        return new SqlIntervalLiteralMatcher(SignPropMatcher, LiteralPropMatcher, IntervalQualifierPropMatcher);
    }

    public virtual IMatcher CreateSqlLiteralExprMatcher(IMatcher LiteralPropMatcher)
    {
        return new SqlLiteralExprMatcher(LiteralPropMatcher);
    }

    /// <summary>
    /// This method and the next one take no arguments and produce the operator matchers. Such
    /// matchers could fill an optional sign slot, as in the interval and signed numeric methods.
    /// </summary>
    public virtual IMatcher CreateSqlPlusOperatorMatcher()
    {
        return new SqlPlusOperatorMatcher();
    }

    public virtual IMatcher CreateSqlMinusOperatorMatcher()
    {
        return new SqlMinusOperatorMatcher();
    }

    /// <summary>
    /// Same sign-then-literal shape as the interval literal, minus the qualifier slot.
    /// </summary>
    public virtual IMatcher CreateSqlSignedNumericLiteralMatcher(OptionMatcher SignPropMatcher, IMatcher LiteralPropMatcher)
    {
        return new SqlSignedNumericLiteralMatcher(SignPropMatcher, LiteralPropMatcher);
    }

    public virtual IMatcher CreateSqlTimeLiteralMatcher(IMatcher LiteralPropMatcher)
    {
        return new SqlTimeLiteralMatcher(LiteralPropMatcher);
    }

    public virtual IMatcher CreateSqlTimestampLiteralMatcher(IMatcher LiteralPropMatcher)
    {
        return new SqlTimestampLiteralMatcher(LiteralPropMatcher);
    }

    /// <summary>
    /// The literal is required; the escape specifier slot is an OptionMatcher and comes after it.
    /// </summary>
    public virtual IMatcher CreateSqlUnicodeCharacterStringLiteralMatcher(IMatcher LiteralPropMatcher, OptionMatcher EscapeSpecifierPropMatcher)
    {
        return new SqlUnicodeCharacterStringLiteralMatcher(LiteralPropMatcher, EscapeSpecifierPropMatcher);
    }

    /// <summary>
    /// The force, purge and cascade option matchers here need no sub-matchers, so their factories
    /// take no parameters.
    /// </summary>
    public virtual IMatcher CreateSqlForceDropTableOptionMatcher()
    {
        return new SqlForceDropTableOptionMatcher();
    }

    public virtual IMatcher CreateSqlPurgeDropTableOptionMatcher()
    {
        return new SqlPurgeDropTableOptionMatcher();
    }

    public virtual IMatcher CreateSqlCascadeDropBehaviorMatcher()
    {
        return new SqlCascadeDropBehaviorMatcher();
    }

    /// <summary>
    /// Function names use an ISeqMatcher&lt;SqlName&gt;, which matches a list of names rather than
    /// one. The if-exists part is optional and precedes the list.
    /// </summary>
    public virtual IMatcher CreateSqlDropFunctionMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> FunctionNamesPropMatcher)
    {
        return new SqlDropFunctionMatcher(IfExistsPropMatcher, FunctionNamesPropMatcher);
    }

    /// <summary>
    /// This is the only drop method here whose sequence is typed over SqlIndexOnObject rather than
    /// SqlName. Each element can itself be matched by the index-on-object matcher built further
    /// down.
    /// </summary>
    public virtual IMatcher CreateSqlDropIndexMatcher(ISeqMatcher<SqlIndexOnObject> IndexNamesPropMatcher)
    {
        return new SqlDropIndexMatcher(IndexNamesPropMatcher);
    }

    /// <summary>
    /// Two sequence matchers appear here: one over view names and one over
    /// ISqlDropMaterializedViewOption values, after the optional if-exists slot.
    /// </summary>
    public virtual IMatcher CreateSqlDropMaterializedViewMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> ViewNamesPropMatcher, ISeqMatcher<ISqlDropMaterializedViewOption> OptionsPropMatcher)
    {
        return new SqlDropMaterializedViewMatcher(IfExistsPropMatcher, ViewNamesPropMatcher, OptionsPropMatcher);
    }

    /// <summary>
    /// The procedure start slot is a plain IMatcher and comes first; the matcher from
    /// CreateSqlDropProcedureStartMatcher below can be passed into it.
    /// </summary>
    public virtual IMatcher CreateSqlDropProcedureMatcher(IMatcher ProcedureStartPropMatcher, OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> ProcedureNamesPropMatcher)
    {
        return new SqlDropProcedureMatcher(ProcedureStartPropMatcher, IfExistsPropMatcher, ProcedureNamesPropMatcher);
    }

    public virtual IMatcher CreateSqlDropProcedureStartMatcher()
    {
        return new SqlDropProcedureStartMatcher();
    }

    /// <summary>
    /// A sequence and a drop view statement share the same three-slot shape: optional if-exists, a
    /// name sequence and an optional drop behavior. The restrict and cascade matchers can fill that
    /// last slot.
    /// </summary>
    public virtual IMatcher CreateSqlDropSequenceStatementMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> SequenceNamesPropMatcher, OptionMatcher DropBehaviorPropMatcher)
    {
        return new SqlDropSequenceStatementMatcher(IfExistsPropMatcher, SequenceNamesPropMatcher, DropBehaviorPropMatcher);
    }

    /// <summary>
    /// Option matchers here are typed over ISqlDropTableOption, so the force and purge option
    /// matchers built above fit this sequence.
    /// </summary>
    public virtual IMatcher CreateSqlDropTableStatementMatcher(OptionMatcher IfNotExistsPropMatcher, ISeqMatcher<SqlName> TableNamesPropMatcher, ISeqMatcher<ISqlDropTableOption> OptionsPropMatcher)
    {
        return new SqlDropTableStatementMatcher(IfNotExistsPropMatcher, TableNamesPropMatcher, OptionsPropMatcher);
    }

    public virtual IMatcher CreateSqlDropTriggerMatcher(ISeqMatcher<SqlName> TriggerNamesPropMatcher)
    {
        return new SqlDropTriggerMatcher(TriggerNamesPropMatcher);
    }

    public virtual IMatcher CreateSqlDropViewStatementMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> ViewNamesPropMatcher, OptionMatcher DropBehaviorPropMatcher)
    {
        return new SqlDropViewStatementMatcher(IfExistsPropMatcher, ViewNamesPropMatcher, DropBehaviorPropMatcher);
    }

    /// <summary>
    /// Only the index name is required; both the ON keyword and the object name are OptionMatcher
    /// slots, so an index reference without an owning object is still representable.
    /// </summary>
    public virtual IMatcher CreateSqlIndexOnObjectMatcher(IMatcher IndexNamePropMatcher, OptionMatcher OnPropMatcher, OptionMatcher ObjectNamePropMatcher)
    {
        return new SqlIndexOnObjectMatcher(IndexNamePropMatcher, OnPropMatcher, ObjectNamePropMatcher);
    }

    public virtual IMatcher CreateSqlRestrictDropBehaviorMatcher()
    {
        return new SqlRestrictDropBehaviorMatcher();
    }

    /// <summary>
    /// Four parameterless isolation level factories follow. Any of them can be passed to
    /// CreateSqlTransactionModeIsolationLevelMatcher as its single argument.
    /// </summary>
    public virtual IMatcher CreateSqlIsolationLevelReadCommittedMatcher()
    {
        return new SqlIsolationLevelReadCommittedMatcher();
    }

    public virtual IMatcher CreateSqlIsolationLevelReadUncommittedMatcher()
    {
        return new SqlIsolationLevelReadUncommittedMatcher();
    }

    public virtual IMatcher CreateSqlIsolationLevelRepeatableReadMatcher()
    {
        return new SqlIsolationLevelRepeatableReadMatcher();
    }

    public virtual IMatcher CreateSqlIsolationLevelSerializableMatcher()
    {
        return new SqlIsolationLevelSerializableMatcher();
    }

    /// <summary>
    /// Takes a sequence over SqlTransactionMode, so several modes such as access mode, isolation
    /// level and diagnostics size can be matched in one list.
    /// </summary>
    public virtual IMatcher CreateSqlSessionTransactionCharacteristicsMatcher(ISeqMatcher<SqlTransactionMode> TransactionModesPropMatcher)
    {
        return new SqlSessionTransactionCharacteristicsMatcher(TransactionModesPropMatcher);
    }

    public virtual IMatcher CreateSqlSetSessionMatcher()
    {
        return new SqlSetSessionMatcher();
    }

    /// <summary>
    /// The set-session matcher comes first and the characteristics sequence second;
    /// CreateSqlSetSessionMatcher supplies a ready instance for the first slot.
    /// </summary>
    public virtual IMatcher CreateSqlSetSessionCharacteristicsMatcher(IMatcher SetSessionPropMatcher, ISeqMatcher<SqlSessionCharacteristic> SessionCharacteristicsPropMatcher)
    {
        return new SqlSetSessionCharacteristicsMatcher(SetSessionPropMatcher, SessionCharacteristicsPropMatcher);
    }

    public virtual IMatcher CreateSqlTransactionModeAccessReadOnlyMatcher()
    {
        return new SqlTransactionModeAccessReadOnlyMatcher();
    }

    public virtual IMatcher CreateSqlTransactionModeAccessReadWriteMatcher()
    {
        return new SqlTransactionModeAccessReadWriteMatcher();
    }

    /// <summary>
    /// The diagnostics size mode wraps one simple value specification matcher, while the two access
    /// modes above take none.
    /// </summary>
    public virtual IMatcher CreateSqlTransactionModeDiagnosticsSizeMatcher(IMatcher SimpleValueSpecificationPropMatcher)
    {
        return new SqlTransactionModeDiagnosticsSizeMatcher(SimpleValueSpecificationPropMatcher);
    }

    public virtual IMatcher CreateSqlTransactionModeIsolationLevelMatcher(IMatcher IsolationLevelPropMatcher)
    {
        return new SqlTransactionModeIsolationLevelMatcher(IsolationLevelPropMatcher);
    }

    public virtual IMatcher CreateSqlByTargetSourceMatcher(IMatcher TargetSourcePropMatcher)
    {
        return new SqlByTargetSourceMatcher(TargetSourcePropMatcher);
    }

    public virtual IMatcher CreateSqlMergeDeleteSpecificationMatcher()
    {
        return new SqlMergeDeleteSpecificationMatcher();
    }

    /// <summary>
    /// The insert body is built separately, either as default values here or as values with an
    /// argument sequence below, then passed as the required BodyPropMatcher of the insert
    /// specification.
    /// </summary>
    public virtual IMatcher CreateSqlMergeInsertDefaultValuesBodyMatcher(IMatcher DefaultValuesPropMatcher)
    {
        return new SqlMergeInsertDefaultValuesBodyMatcher(DefaultValuesPropMatcher);
    }

    public virtual IMatcher CreateSqlMergeInsertSpecificationMatcher(OptionMatcher ColumnsPropMatcher, OptionMatcher OverrideClausePropMatcher, IMatcher BodyPropMatcher, OptionMatcher WhereClausePropMatcher)
    {
        return new SqlMergeInsertSpecificationMatcher(ColumnsPropMatcher, OverrideClausePropMatcher, BodyPropMatcher, WhereClausePropMatcher);
    }

    public virtual IMatcher CreateSqlMergeInsertValuesBodyMatcher(OptionMatcher ValuesPropMatcher, ISeqMatcher<SqlExpr> ArgumentsPropMatcher)
    {
        return new SqlMergeInsertValuesBodyMatcher(ValuesPropMatcher, ArgumentsPropMatcher);
    }

    /// <summary>
    /// Target, merge-using and search condition are required; INTO and the correlation alias are
    /// optional. The last slot is a sequence over ISqlMergeMatchOperation, so several WHEN clauses
    /// can be matched in order.
    /// </summary>
    public virtual IMatcher CreateSqlMergeStatementMatcher(OptionMatcher IntoPropMatcher, IMatcher TargetPropMatcher, OptionMatcher AsCorrelationNamePropMatcher, IMatcher MergeUsingPropMatcher, IMatcher SearchConditionPropMatcher, ISeqMatcher<ISqlMergeMatchOperation> MergeOperationPropMatcher)
    {
        return new SqlMergeStatementMatcher(IntoPropMatcher, TargetPropMatcher, AsCorrelationNamePropMatcher, MergeUsingPropMatcher, SearchConditionPropMatcher, MergeOperationPropMatcher);
    }

    public virtual IMatcher CreateSqlMergeTargetNameMatcher(IMatcher NamePropMatcher)
    {
        return new SqlMergeTargetNameMatcher(NamePropMatcher);
    }

    public virtual IMatcher CreateSqlMergeTargetQueryMatcher(IMatcher TargetQueryPropMatcher)
    {
        return new SqlMergeTargetQueryMatcher(TargetQueryPropMatcher);
    }

    public virtual IMatcher CreateSqlMergeUpdateSpecificationMatcher(ISeqMatcher<SqlExpr> SetClauseListPropMatcher)
    {
        return new SqlMergeUpdateSpecificationMatcher(SetClauseListPropMatcher);
    }

    public virtual IMatcher CreateSqlMergeUsingTableReferenceMatcher(IMatcher TableReferencePropMatcher)
    {
        return new SqlMergeUsingTableReferenceMatcher(TableReferencePropMatcher);
    }

    /// <summary>
    /// Five slots, of which only the merge query specification is required. NOT, BY TARGET/SOURCE,
    /// AND and the search condition are all OptionMatcher, in that order.
    /// </summary>
    public virtual IMatcher CreateSqlMergeWhenMatchedClauseMatcher(OptionMatcher NotPropMatcher, OptionMatcher ByTargetSourcePropMatcher, OptionMatcher AndPropMatcher, OptionMatcher SearchConditionPropMatcher, IMatcher MergeQuerySpecificationPropMatcher)
    {
        return new SqlMergeWhenMatchedClauseMatcher(NotPropMatcher, ByTargetSourcePropMatcher, AndPropMatcher, SearchConditionPropMatcher, MergeQuerySpecificationPropMatcher);
    }

    /// <summary>
    /// The column list is a required sequence over SqlExpr, while INTO, the table variable and the
    /// column name list are all optional.
    /// </summary>
    public virtual IMatcher CreateSqlOutputClauseMatcher(ISeqMatcher<SqlExpr> ColumnListPropMatcher, OptionMatcher IntoPropMatcher, OptionMatcher TableVariablePropMatcher, OptionMatcher ColumnNameListPropMatcher)
    {
        return new SqlOutputClauseMatcher(ColumnListPropMatcher, IntoPropMatcher, TableVariablePropMatcher, ColumnNameListPropMatcher);
    }

    /// <summary>
    /// Dot names take left then right. The next three name matchers each wrap a single
    /// NamePropMatcher.
    /// </summary>
    public virtual IMatcher CreateSqlDotNameMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlDotNameMatcher(LeftPropMatcher, RightPropMatcher);
    }

    public virtual IMatcher CreateSqlNameReplacementMatcher(IMatcher NamePropMatcher)
    {
        return new SqlNameReplacementMatcher(NamePropMatcher);
    }

    public virtual IMatcher CreateSqlReferencedNameMatcher(IMatcher NamePropMatcher)
    {
        return new SqlReferencedNameMatcher(NamePropMatcher);
    }

    public virtual IMatcher CreateSqlSimpleNameMatcher(IMatcher NamePropMatcher)
    {
        return new SqlSimpleNameMatcher(NamePropMatcher);
    }

    /// <summary>
    /// Every binary operator factory from here to the logical OR takes exactly Left then Right,
    /// both plain IMatcher. Reversing them at a call site would match the operands in swapped
    /// positions.
    /// </summary>
    public virtual IMatcher CreateSqlConcatenationMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlConcatenationMatcher(LeftPropMatcher, RightPropMatcher);
    }

    public virtual IMatcher CreateSqlDeferenceMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlDeferenceMatcher(LeftPropMatcher, RightPropMatcher);
    }

    public virtual IMatcher CreateSqlDivMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlDivMatcher(LeftPropMatcher, RightPropMatcher);
    }

    public virtual IMatcher CreateSqlLogicalAndMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlLogicalAndMatcher(LeftPropMatcher, RightPropMatcher);
    }

    public virtual IMatcher CreateSqlLogicalOrMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlLogicalOrMatcher(LeftPropMatcher, RightPropMatcher);
    }

    public virtual IMatcher CreateSqlLShiftMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlLShiftMatcher(LeftPropMatcher, RightPropMatcher);
    }

    public virtual IMatcher CreateSqlMinusMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlMinusMatcher(LeftPropMatcher, RightPropMatcher);
    }

    public virtual IMatcher CreateSqlModMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlModMatcher(LeftPropMatcher, RightPropMatcher);
    }

    public virtual IMatcher CreateSqlMultMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlMultMatcher(LeftPropMatcher, RightPropMatcher);
    }

    public virtual IMatcher CreateSqlPlusMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlPlusMatcher(LeftPropMatcher, RightPropMatcher);
    }

    public virtual IMatcher CreateSqlRShiftMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlRShiftMatcher(LeftPropMatcher, RightPropMatcher);
    }

    public virtual IMatcher CreateSqlAndMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlAndMatcher(LeftPropMatcher, RightPropMatcher);
    }

    public virtual IMatcher CreateSqlOrMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlOrMatcher(LeftPropMatcher, RightPropMatcher);
    }

    /// <summary>
    /// Comparison factories take three arguments with the optional alias in the middle, between
    /// Left and Right, not at the end.
    /// </summary>
    public virtual IMatcher CreateSqlDifferentMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlDifferentMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher);
    }

    public virtual IMatcher CreateSqlEqlMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlEqlMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher);
    }

    public virtual IMatcher CreateSqlGtMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlGtMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher);
    }

    public virtual IMatcher CreateSqlGtEqMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlGtEqMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher);
    }

    /// <summary>
    /// The legacy comparison factories keep that same Left, optional Alias, Right shape. Only the
    /// constructed class differs from the non-legacy forms.
    /// </summary>
    public virtual IMatcher CreateSqlLegacyDifferentMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlLegacyDifferentMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher);
    }

    public virtual IMatcher CreateSqlLegacyGtEqMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlLegacyGtEqMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher);
    }

    /// <summary>
    /// Same three-slot signature as the other comparisons, forwarded in declaration order like
    /// every other method in this factory.
    /// </summary>
    public virtual IMatcher CreateSqlLegacyLtEqMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
    {
        return new SqlLegacyLtEqMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher);
    }
}
