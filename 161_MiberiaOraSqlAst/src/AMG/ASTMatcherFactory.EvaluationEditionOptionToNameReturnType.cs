/*
 * Builds matcher objects for the Ora-prefixed node kinds, one virtual factory method per matcher
 * class, each body a single `new` expression. The caller supplies the sub-matchers, and each
 * method hands them to the constructor unchanged and in the order of its own parameters. A caller
 * therefore composes a matcher tree bottom-up: inner matchers are created first and then passed
 * into the outer ones. The methods read and write no fields, so they can be called in any order,
 * and every call allocates a fresh instance. Because each method is virtual, a derived factory can
 * replace the matcher for one node kind while callers keep calling the same method.
 */
using static Miberia.Ora.Sql.Ast.AMG.MatcherProcessor;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// Takes no sub-matchers, so the returned object is configured only by its own
        /// parameterless constructor. Each call allocates a distinct instance, so two results are
        /// never reference-equal.
        /// </summary>
        public virtual IMatcher CreateOraEvaluationEditionOptionMatcher()
        {
            return new OraEvaluationEditionOptionMatcher();
        }

        /// <summary>
        /// The single sub-matcher is forwarded as is. Nothing here checks for null, so how a null
        /// argument is handled is left to the OraBoundaryCurrentMemberMatcher constructor.
        /// </summary>
        public virtual IMatcher CreateOraBoundaryCurrentMemberMatcher(IMatcher CurrentMemberPropMatcher)
        {
            return new OraBoundaryCurrentMemberMatcher(CurrentMemberPropMatcher);
        }

        /// <summary>
        /// Has the same single-IMatcher shape as the preceding-boundary method below. Callers
        /// choose the direction by choosing the method, not by passing an argument.
        /// </summary>
        public virtual IMatcher CreateOraBoundaryExprFollowingMatcher(IMatcher ExprPrecedingPropMatcher)
        {
            return new OraBoundaryExprFollowingMatcher(ExprPrecedingPropMatcher);
        }

        /// <summary>
        /// Overriding this in a derived factory changes what every caller receives, because calls
        /// dispatch to the most derived override.
        /// </summary>
        public virtual IMatcher CreateOraBoundaryExprPrecedingMatcher(IMatcher ExprPrecedingPropMatcher)
        {
            return new OraBoundaryExprPrecedingMatcher(ExprPrecedingPropMatcher);
        }

        /// <summary>
        /// Unlike its neighbours, this asks for a ChoiceMatcher, so a value typed only as IMatcher
        /// will not compile here without a cast. The caller must build the choice matcher first.
        /// </summary>
        public virtual IMatcher CreateOraBoundaryPrecedingFollowingMatcher(ChoiceMatcher PrecedingValuePropMatcher)
        {
            return new OraBoundaryPrecedingFollowingMatcher(PrecedingValuePropMatcher);
        }

        /// <summary>
        /// The result is widened to IMatcher, so a caller that needs members of
        /// OraBoundaryUnboundedFollowingMatcher itself must cast the return value.
        /// </summary>
        public virtual IMatcher CreateOraBoundaryUnboundedFollowingMatcher(IMatcher UnboundedFollowingPropMatcher)
        {
            return new OraBoundaryUnboundedFollowingMatcher(UnboundedFollowingPropMatcher);
        }

        /// <summary>
        /// A parameterless virtual method like this is the place where a derived factory can return
        /// a preconfigured or different matcher without changing any caller.
        /// </summary>
        public virtual IMatcher CreateOraCurrentMemberMatcher()
        {
            return new OraCurrentMemberMatcher();
        }

        /// <summary>
        /// Argument order decides the binding. CreateOraFollowingBoundaryMatcher(a, b) builds new
        /// OraFollowingBoundaryMatcher(a, b), so a goes to the FollowingValue slot and b to the
        /// PrecedingEnd slot. Swapping two ChoiceMatcher values still compiles but wires them to
        /// the wrong slots.
        /// </summary>
        public virtual IMatcher CreateOraFollowingBoundaryMatcher(ChoiceMatcher FollowingValuePropMatcher, ChoiceMatcher PrecedingEndPropMatcher)
        {
            return new OraFollowingBoundaryMatcher(FollowingValuePropMatcher, PrecedingEndPropMatcher);
        }

        /// <summary>
        /// The parameter types are mixed: the first slot must be a ChoiceMatcher, while the second
        /// accepts any IMatcher. Only the first slot is narrowed by the signature.
        /// </summary>
        public virtual IMatcher CreateOraPrecedingBoundaryMatcher(ChoiceMatcher PrecedingValuePropMatcher, IMatcher BoundaryEndPropMatcher)
        {
            return new OraPrecedingBoundaryMatcher(PrecedingValuePropMatcher, BoundaryEndPropMatcher);
        }

        /// <summary>
        /// The level-reference matcher is passed on without being inspected or wrapped.
        /// </summary>
        public virtual IMatcher CreateOraAncestorAtLevelMatcher(IMatcher LevelRefPropMatcher)
        {
            return new OraAncestorAtLevelMatcher(LevelRefPropMatcher);
        }

        /// <summary>
        /// All three inputs share the type IMatcher and are forwarded in the order FunctionName,
        /// MemberExpression, HierarchyRef. The compiler therefore cannot catch a call with its
        /// arguments in the wrong order.
        /// </summary>
        public virtual IMatcher CreateOraAvHierExpressionMatcher(IMatcher FunctionNamePropMatcher, IMatcher MemberExpressionPropMatcher, IMatcher HierarchyRefPropMatcher)
        {
            return new OraAvHierExpressionMatcher(FunctionNamePropMatcher, MemberExpressionPropMatcher, HierarchyRefPropMatcher);
        }

        /// <summary>
        /// Three different parameter types (IMatcher, ChoiceMatcher, OptionMatcher) appear in a
        /// fixed order. Each slot accepts only its own kind, so passing the arguments in the wrong
        /// order usually fails at compile time.
        /// </summary>
        public virtual IMatcher CreateOraAvWindowClauseMatcher(IMatcher HierarchyRefPropMatcher, ChoiceMatcher BoundaryPropMatcher, OptionMatcher WithInNodePropMatcher)
        {
            return new OraAvWindowClauseMatcher(HierarchyRefPropMatcher, BoundaryPropMatcher, WithInNodePropMatcher);
        }

        /// <summary>
        /// Both inputs are IMatcher. WindowsClausePropMatcher always lands in the constructor's
        /// second position.
        /// </summary>
        public virtual IMatcher CreateOraAvWindowExpressionMatcher(IMatcher AggregateFunctionPropMatcher, IMatcher WindowsClausePropMatcher)
        {
            return new OraAvWindowExpressionMatcher(AggregateFunctionPropMatcher, WindowsClausePropMatcher);
        }

        /// <summary>
        /// The subquery matcher is the whole caller-supplied configuration of the new matcher; the
        /// factory adds nothing of its own.
        /// </summary>
        public virtual IMatcher CreateOraCursorExpressionMatcher(IMatcher SubQueryPropMatcher)
        {
            return new OraCursorExpressionMatcher(SubQueryPropMatcher);
        }

        /// <summary>
        /// Both parameters are IMatcher, so swapping x and y in CreateOraIsTypeMatcher(x, y)
        /// compiles either way. Only position decides which one becomes ExprName and which becomes
        /// Type.
        /// </summary>
        public virtual IMatcher CreateOraIsTypeMatcher(IMatcher ExprNamePropMatcher, IMatcher TypePropMatcher)
        {
            return new OraIsTypeMatcher(ExprNamePropMatcher, TypePropMatcher);
        }

        /// <summary>
        /// Of the three inputs, only the last is typed OptionMatcher; the first two take any
        /// IMatcher.
        /// </summary>
        public virtual IMatcher CreateOraLeadLagClauseMatcher(IMatcher HierarchyRefPropMatcher, IMatcher OffSetExprPropMatcher, OptionMatcher WithInAcrossPropMatcher)
        {
            return new OraLeadLagClauseMatcher(HierarchyRefPropMatcher, OffSetExprPropMatcher, WithInAcrossPropMatcher);
        }

        public virtual IMatcher CreateOraLeadLagClauseAcrossMatcher(IMatcher AcrossAncestorPropMatcher)
        {
            return new OraLeadLagClauseAcrossMatcher(AcrossAncestorPropMatcher);
        }

        /// <summary>
        /// A result of CreateOraPositionFromMatcher is typed IMatcher, so it cannot be handed
        /// straight to the OptionMatcher slot here. That position needs a value already typed as
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateOraAcrossAncestorMatcher(IMatcher LevelRefPropMatcher, OptionMatcher PositionFromPropMatcher)
        {
            return new OraAcrossAncestorMatcher(LevelRefPropMatcher, PositionFromPropMatcher);
        }

        public virtual IMatcher CreateOraLeadLagClauseWithMatcher(IMatcher KeywordPropMatcher)
        {
            return new OraLeadLagClauseWithMatcher(KeywordPropMatcher);
        }

        /// <summary>
        /// The three IMatcher inputs are forwarded positionally. The middle one carries the same
        /// CalcMeasExpr name as the first parameter of CreateOraQdrExpressionMatcher.
        /// </summary>
        public virtual IMatcher CreateOraLeadLagExpressionMatcher(IMatcher FunctionNamePropMatcher, IMatcher CalcMeasExprPropMatcher, IMatcher LeadLagClausePropMatcher)
        {
            return new OraLeadLagExpressionMatcher(FunctionNamePropMatcher, CalcMeasExprPropMatcher, LeadLagClausePropMatcher);
        }

        public virtual IMatcher CreateOraPlSqlBulkExceptionsMatcher(IMatcher FinalPartPropMatcher)
        {
            return new OraPlSqlBulkExceptionsMatcher(FinalPartPropMatcher);
        }

        /// <summary>
        /// Every call allocates a new OraPlSqlBulkExceptionsCountMatcher instead of reusing one, so
        /// a caller that wants a shared instance must cache it itself.
        /// </summary>
        public virtual IMatcher CreateOraPlSqlBulkExceptionsCountMatcher()
        {
            return new OraPlSqlBulkExceptionsCountMatcher();
        }

        /// <summary>
        /// The argument-list matcher goes first and the keyword matcher second, matching the
        /// constructor's parameter order exactly.
        /// </summary>
        public virtual IMatcher CreateOraPlSqlBulkExceptionsIndexMatcher(IMatcher ArgumentListPropMatcher, IMatcher KeywordPropMatcher)
        {
            return new OraPlSqlBulkExceptionsIndexMatcher(ArgumentListPropMatcher, KeywordPropMatcher);
        }

        public virtual IMatcher CreateOraPositionFromMatcher(IMatcher KeywordPropMatcher)
        {
            return new OraPositionFromMatcher(KeywordPropMatcher);
        }

        public virtual IMatcher CreateOraQdrExpressionMatcher(IMatcher CalcMeasExprPropMatcher, IMatcher QualifierPropMatcher)
        {
            return new OraQdrExpressionMatcher(CalcMeasExprPropMatcher, QualifierPropMatcher);
        }

        public virtual IMatcher CreateOraQualifierMatcher(IMatcher HierarchyRefPropMatcher, IMatcher MemberExprPropMatcher)
        {
            return new OraQualifierMatcher(HierarchyRefPropMatcher, MemberExprPropMatcher);
        }

        /// <summary>
        /// The middle input is a sequence matcher typed over SqlOrderDirection. This is the only
        /// method among the rank methods whose signature fixes an element type; the other slots
        /// take IMatcher and OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateOraRankClauseMatcher(IMatcher HierarchyRefPropMatcher, ISeqMatcher<SqlOrderDirection> OrderByClausesPropMatcher, OptionMatcher WithClausePropMatcher)
        {
            return new OraRankClauseMatcher(HierarchyRefPropMatcher, OrderByClausesPropMatcher, WithClausePropMatcher);
        }

        public virtual IMatcher CreateOraRankExpressionMatcher(IMatcher FunctionNamePropMatcher, IMatcher RankClausePropMatcher)
        {
            return new OraRankExpressionMatcher(FunctionNamePropMatcher, RankClausePropMatcher);
        }

        /// <summary>
        /// No inputs, so nothing from the caller reaches the new matcher.
        /// </summary>
        public virtual IMatcher CreateOraRowNumExprMatcher()
        {
            return new OraRowNumExprMatcher();
        }

        /// <summary>
        /// Sequence name first, keyword second. Both are IMatcher, so only their position keeps
        /// them apart.
        /// </summary>
        public virtual IMatcher CreateOraSeqCurrvalNextvalExprMatcher(IMatcher SequenceNamePropMatcher, IMatcher KeywordPropMatcher)
        {
            return new OraSeqCurrvalNextvalExprMatcher(SequenceNamePropMatcher, KeywordPropMatcher);
        }

        public virtual IMatcher CreateOraShareClauseMatcher(IMatcher HierarchyRefPropMatcher, IMatcher ShareClauseRefPropMatcher)
        {
            return new OraShareClauseMatcher(HierarchyRefPropMatcher, ShareClauseRefPropMatcher);
        }

        /// <summary>
        /// The three IMatcher inputs are forwarded in the order MemberExpression, Keyword, Expr.
        /// </summary>
        public virtual IMatcher CreateOraHierAncestorExpressionMatcher(IMatcher MemberExpressionPropMatcher, IMatcher KeywordPropMatcher, IMatcher ExprPropMatcher)
        {
            return new OraHierAncestorExpressionMatcher(MemberExpressionPropMatcher, KeywordPropMatcher, ExprPropMatcher);
        }

        /// <summary>
        /// Same shape as CreateOraLeadLagClauseMatcher, with two IMatcher slots and a trailing
        /// OptionMatcher. Here the first slot receives a member-expression matcher instead of a
        /// hierarchy reference.
        /// </summary>
        public virtual IMatcher CreateOraHierLeadLagClauseMatcher(IMatcher MemberExpressionPropMatcher, IMatcher OffSetExprPropMatcher, OptionMatcher WithPropMatcher)
        {
            return new OraHierLeadLagClauseMatcher(MemberExpressionPropMatcher, OffSetExprPropMatcher, WithPropMatcher);
        }

        public virtual IMatcher CreateOraHierLeadLagExpressionMatcher(IMatcher LeadOrLagPropMatcher, IMatcher ClausePropMatcher)
        {
            return new OraHierLeadLagExpressionMatcher(LeadOrLagPropMatcher, ClausePropMatcher);
        }

        public virtual IMatcher CreateOraHierParentExpressionMatcher(IMatcher MemberExpressionPropMatcher)
        {
            return new OraHierParentExpressionMatcher(MemberExpressionPropMatcher);
        }

        /// <summary>
        /// Parameterless, like the null variant below. Of the five OraMemberExpression methods,
        /// only these two take no sub-matcher.
        /// </summary>
        public virtual IMatcher CreateOraMemberExpressionAllMatcher()
        {
            return new OraMemberExpressionAllMatcher();
        }

        public virtual IMatcher CreateOraMemberExpressionExprMatcher(IMatcher LevelRefPropMatcher, IMatcher ExprPropMatcher)
        {
            return new OraMemberExpressionExprMatcher(LevelRefPropMatcher, ExprPropMatcher);
        }

        public virtual IMatcher CreateOraMemberExpressionHierMatcher(IMatcher HierNavigationPropMatcher)
        {
            return new OraMemberExpressionHierMatcher(HierNavigationPropMatcher);
        }

        public virtual IMatcher CreateOraMemberExpressionMemberMatcher(IMatcher CurrentMemberPropMatcher)
        {
            return new OraMemberExpressionMemberMatcher(CurrentMemberPropMatcher);
        }

        public virtual IMatcher CreateOraMemberExpressionNullMatcher()
        {
            return new OraMemberExpressionNullMatcher();
        }

        public virtual IMatcher CreateOraShareClauseRefLevelMatcher(IMatcher LevelRefPropMatcher)
        {
            return new OraShareClauseRefLevelMatcher(LevelRefPropMatcher);
        }

        public virtual IMatcher CreateOraShareClauseRefMemberMatcher(IMatcher MemberExprPropMatcher)
        {
            return new OraShareClauseRefMemberMatcher(MemberExprPropMatcher);
        }

        public virtual IMatcher CreateOraShareClauseRefParentMatcher()
        {
            return new OraShareClauseRefParentMatcher();
        }

        /// <summary>
        /// The clause slot is narrowed to ChoiceMatcher, as in the ancestor variant below.
        /// </summary>
        public virtual IMatcher CreateOraWithInLevelParentAcrossMatcher(ChoiceMatcher ClausePropMatcher)
        {
            return new OraWithInLevelParentAcrossMatcher(ClausePropMatcher);
        }

        public virtual IMatcher CreateOraShareOfExpressionMatcher(IMatcher CalMeasExprPropMatcher, IMatcher ShareClausePropMatcher)
        {
            return new OraShareOfExpressionMatcher(CalMeasExprPropMatcher, ShareClausePropMatcher);
        }

        public virtual IMatcher CreateOraWithInLevelParentAncestorMatcher(ChoiceMatcher WithValuePropMatcher)
        {
            return new OraWithInLevelParentAncestorMatcher(WithValuePropMatcher);
        }

        /// <summary>
        /// Accepts only a sequence matcher over SqlExpr; no single-node IMatcher is taken.
        /// </summary>
        public virtual IMatcher CreateOraExprListMatcher(ISeqMatcher<SqlExpr> ExprListPropMatcher)
        {
            return new OraExprListMatcher(ExprListPropMatcher);
        }

        public virtual IMatcher CreateOraForceStringMatcher(IMatcher StringPropMatcher)
        {
            return new OraForceStringMatcher(StringPropMatcher);
        }

        /// <summary>
        /// Five inputs: one IMatcher, then two OptionMatcher, an ISeqMatcher&lt;SqlName&gt; in
        /// fourth place, and a final OptionMatcher. They reach the constructor in this order, so
        /// the three OptionMatcher slots depend on position alone.
        /// </summary>
        public virtual IMatcher CreateOraForUpdateClauseMatcher(IMatcher LockStrengthPropMatcher, OptionMatcher OfPropMatcher, OptionMatcher ExprPropMatcher, ISeqMatcher<SqlName> NameSequencePropMatcher, OptionMatcher NowaitWaitSkipLockedPropMatcher)
        {
            return new OraForUpdateClauseMatcher(LockStrengthPropMatcher, OfPropMatcher, ExprPropMatcher, NameSequencePropMatcher, NowaitWaitSkipLockedPropMatcher);
        }

        public virtual IMatcher CreateOraIdentifiedByClauseMatcher(IMatcher UserNamePropMatcher, IMatcher IdentifiedByPasswordPropMatcher, OptionMatcher DbLinkAuthenticationPropMatcher)
        {
            return new OraIdentifiedByClauseMatcher(UserNamePropMatcher, IdentifiedByPasswordPropMatcher, DbLinkAuthenticationPropMatcher);
        }

        /// <summary>
        /// The password slot is narrowed to a ChoiceMatcher; any other IMatcher needs a cast.
        /// </summary>
        public virtual IMatcher CreateOraIdentifiedByPasswordClauseMatcher(ChoiceMatcher PasswordPropMatcher)
        {
            return new OraIdentifiedByPasswordClauseMatcher(PasswordPropMatcher);
        }

        public virtual IMatcher CreateOraIdentWithColumnConstraintSeqMatcher(IMatcher AttributePropMatcher, IMatcher InlineConstraintSequencePropMatcher)
        {
            return new OraIdentWithColumnConstraintSeqMatcher(AttributePropMatcher, InlineConstraintSequencePropMatcher);
        }

        public virtual IMatcher CreateOraIlmClauseMatcher(ChoiceMatcher IndexIlmClauseChoicePropMatcher)
        {
            return new OraIlmClauseMatcher(IndexIlmClauseChoicePropMatcher);
        }

        /// <summary>
        /// The sequence matcher over OraConditionalInsertItem sits second, followed by two
        /// OptionMatcher slots for the else part and the subquery.
        /// </summary>
        public virtual IMatcher CreateOraConditionalInsertClauseMatcher(OptionMatcher KeywordPropMatcher, ISeqMatcher<OraConditionalInsertItem> ConditionalItemPropMatcher, OptionMatcher ElsePropMatcher, OptionMatcher SubQueryPropMatcher)
        {
            return new OraConditionalInsertClauseMatcher(KeywordPropMatcher, ConditionalItemPropMatcher, ElsePropMatcher, SubQueryPropMatcher);
        }

        /// <summary>
        /// This is one of the three methods here that take ISeqMatcher&lt;SqlInsertIntoBody&gt;,
        /// together with the item method just below and CreateOraMultiTableInsertAllMatcher.
        /// </summary>
        public virtual IMatcher CreateOraConditionalInsertElseMatcher(ISeqMatcher<SqlInsertIntoBody> ElseMultiInsertPropMatcher)
        {
            return new OraConditionalInsertElseMatcher(ElseMultiInsertPropMatcher);
        }

        public virtual IMatcher CreateOraConditionalInsertItemMatcher(IMatcher ConditionPropMatcher, ISeqMatcher<SqlInsertIntoBody> MultiInsertPropMatcher)
        {
            return new OraConditionalInsertItemMatcher(ConditionPropMatcher, MultiInsertPropMatcher);
        }

        public virtual IMatcher CreateOraInsertColumnListMatcher(IMatcher InsertColumnListPropMatcher)
        {
            return new OraInsertColumnListMatcher(InsertColumnListPropMatcher);
        }

        /// <summary>
        /// Only InsertionTargetPropMatcher is a plain IMatcher; the other four slots are
        /// OptionMatcher, and their order must be kept.
        /// </summary>
        public virtual IMatcher CreateOraInsertIntoBodyMatcher(OptionMatcher IntoPropMatcher, IMatcher InsertionTargetPropMatcher, OptionMatcher AliasPropMatcher, OptionMatcher InsertBodyPropMatcher, OptionMatcher ErrorLoggingPropMatcher)
        {
            return new OraInsertIntoBodyMatcher(IntoPropMatcher, InsertionTargetPropMatcher, AliasPropMatcher, InsertBodyPropMatcher, ErrorLoggingPropMatcher);
        }

        public virtual IMatcher CreateOraInsertionTargetTableExpressionMatcher(IMatcher TableExpressionPropMatcher)
        {
            return new OraInsertionTargetTableExpressionMatcher(TableExpressionPropMatcher);
        }

        /// <summary>
        /// Seven inputs, six of them OptionMatcher, placed around one ISeqMatcher&lt;SqlExpr&gt; in
        /// fourth position. With six slots of the same type, position is the only thing that binds
        /// LparPropMatcher and RparPropMatcher to the right constructor parameters.
        /// </summary>
        public virtual IMatcher CreateOraInsertValuesConstructorMatcher(OptionMatcher ColumnListPropMatcher, OptionMatcher OverrideClausePropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlExpr> TableValueConstructorPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher ReturningClausePropMatcher, OptionMatcher UsingClausePropMatcher)
        {
            return new OraInsertValuesConstructorMatcher(ColumnListPropMatcher, OverrideClausePropMatcher, LparPropMatcher, TableValueConstructorPropMatcher, RparPropMatcher, ReturningClausePropMatcher, UsingClausePropMatcher);
        }

        public virtual IMatcher CreateOraMultiTableInsertAllMatcher(ISeqMatcher<SqlInsertIntoBody> MultiInsertPropMatcher, OptionMatcher SubQueryPropMatcher)
        {
            return new OraMultiTableInsertAllMatcher(MultiInsertPropMatcher, SubQueryPropMatcher);
        }

        public virtual IMatcher CreateOraIsEmptyPredicateMatcher(IMatcher PredicativePropMatcher, OptionMatcher NotPropMatcher)
        {
            return new OraIsEmptyPredicateMatcher(PredicativePropMatcher, NotPropMatcher);
        }

        /// <summary>
        /// Here the two OptionMatcher slots come first and the plain IMatcher for the data type
        /// comes last.
        /// </summary>
        public virtual IMatcher CreateOraIsOfTypeMatcher(OptionMatcher ElementPropMatcher, OptionMatcher TypePropMatcher, IMatcher DataTypePropMatcher)
        {
            return new OraIsOfTypeMatcher(ElementPropMatcher, TypePropMatcher, DataTypePropMatcher);
        }

        /// <summary>
        /// Both inputs are sequence matchers, one over SqlLabelTagged and one over ISqlStatement.
        /// It is the only method here that takes two sequence matchers and nothing else.
        /// </summary>
        public virtual IMatcher CreateOraLabeledStatMatcher(ISeqMatcher<SqlLabelTagged> LabelsPropMatcher, ISeqMatcher<ISqlStatement> StatementPropMatcher)
        {
            return new OraLabeledStatMatcher(LabelsPropMatcher, StatementPropMatcher);
        }

        public virtual IMatcher CreateOraLibraryClauseMatcher(IMatcher NamePropMatcher)
        {
            return new OraLibraryClauseMatcher(NamePropMatcher);
        }

        public virtual IMatcher CreateOraLockExclusiveClauseMatcher()
        {
            return new OraLockExclusiveClauseMatcher();
        }

        public virtual IMatcher CreateOraLockRowClauseMatcher(IMatcher LockModeKeywordPropMatcher)
        {
            return new OraLockRowClauseMatcher(LockModeKeywordPropMatcher);
        }

        /// <summary>
        /// Both slots are OptionMatcher, so swapping the mode keyword and the exclusive matcher
        /// still compiles.
        /// </summary>
        public virtual IMatcher CreateOraLockShareClauseMatcher(OptionMatcher LockModeKeywordPropMatcher, OptionMatcher ExclusivePropMatcher)
        {
            return new OraLockShareClauseMatcher(LockModeKeywordPropMatcher, ExclusivePropMatcher);
        }

        /// <summary>
        /// The sequence of lock-table names comes first and the in-mode matcher second.
        /// </summary>
        public virtual IMatcher CreateOraLockTableMatcher(ISeqMatcher<OraLockTableName> LockTableNamePropMatcher, IMatcher InModePropMatcher)
        {
            return new OraLockTableMatcher(LockTableNamePropMatcher, InModePropMatcher);
        }

        public virtual IMatcher CreateOraLockTableInModeMatcher(IMatcher LockModeClausePropMatcher, OptionMatcher NowaitOrWaitPropMatcher)
        {
            return new OraLockTableInModeMatcher(LockModeClausePropMatcher, NowaitOrWaitPropMatcher);
        }

        public virtual IMatcher CreateOraLockTableNameMatcher(IMatcher NamePropMatcher, OptionMatcher PartitionOrDblinkPropMatcher)
        {
            return new OraLockTableNameMatcher(NamePropMatcher, PartitionOrDblinkPropMatcher);
        }

        /// <summary>
        /// With eight inputs, this method has the most parameters in the class. Four of them are
        /// OptionMatcher, three are IMatcher and one is a sequence over ISqlMergeMatchOperation,
        /// all forwarded in order.
        /// </summary>
        public virtual IMatcher CreateOraMergeStatementMatcher(OptionMatcher IntoPropMatcher, IMatcher TargetPropMatcher, OptionMatcher PartitionClausePropMatcher, OptionMatcher AsCorrelationNamePropMatcher, IMatcher MergeUsingPropMatcher, IMatcher SearchConditionPropMatcher, ISeqMatcher<ISqlMergeMatchOperation> MergeOperationPropMatcher, OptionMatcher ErrorLoggingPropMatcher)
        {
            return new OraMergeStatementMatcher(IntoPropMatcher, TargetPropMatcher, PartitionClausePropMatcher, AsCorrelationNamePropMatcher, MergeUsingPropMatcher, SearchConditionPropMatcher, MergeOperationPropMatcher, ErrorLoggingPropMatcher);
        }

        /// <summary>
        /// The set-clause sequence comes first, followed by three OptionMatcher slots for the where
        /// clause, the delete part and the delete-where clause.
        /// </summary>
        public virtual IMatcher CreateOraMergeUpdateSpecificationMatcher(ISeqMatcher<SqlExpr> SetClauseListPropMatcher, OptionMatcher WhereClausePropMatcher, OptionMatcher DeletePropMatcher, OptionMatcher DeleteWhereClausePropMatcher)
        {
            return new OraMergeUpdateSpecificationMatcher(SetClauseListPropMatcher, WhereClausePropMatcher, DeletePropMatcher, DeleteWhereClausePropMatcher);
        }

        public virtual IMatcher CreateOraNameClauseMatcher(IMatcher NameValuePropMatcher)
        {
            return new OraNameClauseMatcher(NameValuePropMatcher);
        }
        /// <summary>
        /// Same single-NamePropMatcher shape as CreateOraLibraryClauseMatcher.
        /// </summary>
        public virtual IMatcher CreateOraNamedEditionMatcher(IMatcher NamePropMatcher)
        {
            return new OraNamedEditionMatcher(NamePropMatcher);
        }

        /// <summary>
        /// The last method follows the same pattern: one IMatcher in, and a new
        /// OraNameReturnTypeMatcher returned as IMatcher.
        /// </summary>
        public virtual IMatcher CreateOraNameReturnTypeMatcher(IMatcher NamePropMatcher)
        {
            return new OraNameReturnTypeMatcher(NamePropMatcher);
        }
    }
}
