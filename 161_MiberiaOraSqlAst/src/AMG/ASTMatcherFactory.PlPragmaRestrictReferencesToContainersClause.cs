/*
 * Builds matcher objects for syntax-tree node kinds, one virtual factory method per kind, each
 * returning a newly allocated MatcherProcessor matcher typed only as IMatcher. Callers build a
 * pattern from the bottom up: they create the matchers for a node's child properties first, then
 * pass them to the parent's factory method. That method forwards them unchanged, in parameter
 * order, to the matcher's constructor. No state is kept between calls, so the methods can be
 * called in any order and each call yields a distinct instance. Because every method is virtual, a
 * derived factory can override one to supply a different matcher for that node kind.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Miberia.Assessment;

namespace Miberia.Ora.Sql.Ast.AMG
{
    

    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// The name-or-default slot must be a ChoiceMatcher and the modes slot a sequence matcher
        /// over OraRestrictReferencePragmaMode. The parameter types alone decide which of these the
        /// caller can pass.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraPlPragmaRestrictReferencesMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher NameOrDefaultPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<OraRestrictReferencePragmaMode> ModePropMatcher) {
			// Arguments reach the constructor in declared order. This method adds no null check or
			// validation, so whatever the caller passes is what the matcher holds.
			return new MatcherProcessor.OraPlPragmaRestrictReferencesMatcher(NameOrDefaultPropMatcher, ModePropMatcher);
        }
        /// <summary>
        /// Takes no property matchers, so the result is built only from its node kind. Each call
        /// still allocates a fresh instance rather than reusing one.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraPlPragmaSeriallyReusableMatcher() {
			return new MatcherProcessor.OraPlPragmaSeriallyReusableMatcher();
        }
        /// <summary>
        /// The single identifier matcher is forwarded as is. Callers that need a looser test must
        /// build it into this argument, because the factory adds no options of its own.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraPlPragmaSuppressesWarningMatcher(Zenletia.Common.Tools.Matching.IMatcher PlsIdentifierPropMatcher) {
			return new MatcherProcessor.OraPlPragmaSuppressesWarningMatcher(PlsIdentifierPropMatcher);
        }
        /// <summary>
        /// Parameterless like the serially-reusable factory above. Overriding it in a derived
        /// factory changes what every caller of this method receives for that node kind.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraPlPragmaUdfMatcher() {
			return new MatcherProcessor.OraPlPragmaUdfMatcher();
        }
        /// <summary>
        /// The keyword slot takes any IMatcher, while the comma slot demands an OptionMatcher. The
        /// constructor receives them keyword first, comma second.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraRestrictReferencePragmaModeMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher) {
			return new MatcherProcessor.OraRestrictReferencePragmaModeMatcher(KeywordPropMatcher, CommaPropMatcher);
        }
        /// <summary>
        /// Both parameters carry keyword names but differ in type: the first is a plain IMatcher
        /// and the second an OptionMatcher. Keep that order when calling.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraQueryOrCapacityHighOrLowStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher KeywordLHPropMatcher) {
			return new MatcherProcessor.OraQueryOrCapacityHighOrLowStatementMatcher(KeywordPropMatcher, KeywordLHPropMatcher);
        }
        /// <summary>
        /// The first and third slots are both plain IMatcher, so exchanging the keyword and
        /// into-clause matchers in a call would compile yet bind them to the wrong properties. The
        /// middle slot is a sequence matcher over SqlExpr.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraReturningClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExpr> ExprSequencePropMatcher, Zenletia.Common.Tools.Matching.IMatcher RetuningIntoClausePropMatcher) {
			return new MatcherProcessor.OraReturningClauseMatcher(KeywordPropMatcher, ExprSequencePropMatcher, RetuningIntoClausePropMatcher);
        }
        /// <summary>
        /// No property matchers are taken. Because the result is newly created per call, two
        /// callers never share one instance.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraRowIdRangeMatcher() {
			return new MatcherProcessor.OraRowIdRangeMatcher();
        }
        /// <summary>
        /// The block and seed slots are OptionMatcher around a required sample-percent IMatcher.
        /// Positions one and three share a type, so order at the call site must be kept by hand.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraSampleClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher BlockPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SamplePercentPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SeedPropMatcher) {
			return new MatcherProcessor.OraSampleClauseMatcher(BlockPropMatcher, SamplePercentPropMatcher, SeedPropMatcher);
        }
        /// <summary>
        /// The caller builds the alternatives into the ChoiceMatcher; this method only wraps that
        /// one object.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraSavepointClauseOrForceStringMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher SavepointClauseOrForceStringPropMatcher) {
			return new MatcherProcessor.OraSavepointClauseOrForceStringMatcher(SavepointClauseOrForceStringPropMatcher);
        }
        /// <summary>
        /// A plain IMatcher for the seed value; the result of this method is itself an IMatcher,
        /// not an OptionMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraSeedMatcher(Zenletia.Common.Tools.Matching.IMatcher SeedValuePropMatcher) {
			return new MatcherProcessor.OraSeedMatcher(SeedValuePropMatcher);
        }
        /// <summary>
        /// The measure column comes first as a plain IMatcher, followed by a sequence matcher whose
        /// element type is IOraCellAssignmentElement.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraCellAssignmentMatcher(Zenletia.Common.Tools.Matching.IMatcher MeasureColumnPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<IOraCellAssignmentElement> SequenceElementsPropMatcher) {
			return new MatcherProcessor.OraCellAssignmentMatcher(MeasureColumnPropMatcher, SequenceElementsPropMatcher);
        }
        /// <summary>
        /// Wraps one expression matcher. The node type in its name matches the element side of the
        /// sequence taken by CreateOraCellAssignmentMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraCellAssignmentElementExprMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher) {
			return new MatcherProcessor.OraCellAssignmentElementExprMatcher(ExprPropMatcher);
        }
        /// <summary>
        /// All three slots are OptionMatcher, so the compiler cannot catch a reordering. The
        /// constructor expects IgnoreKeep, then Nav, then CellUniqueOption.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraCellReferenceOptionsMatcher(Zenletia.Common.Tools.Matching.OptionMatcher IgnoreKeepPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NavPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CellUniqueOptionPropMatcher) {
			return new MatcherProcessor.OraCellReferenceOptionsMatcher(IgnoreKeepPropMatcher, NavPropMatcher, CellUniqueOptionPropMatcher);
        }
        /// <summary>
        /// Takes no arguments and returns a new instance per call, like
        /// CreateOraCellUniqueSingleMatcher below.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraCellUniqueDimensionMatcher() {
			return new MatcherProcessor.OraCellUniqueDimensionMatcher();
        }
        /// <summary>
        /// A single mode matcher forwarded to the constructor. Its result is an IMatcher, so it
        /// cannot go directly into the OptionMatcher CellUniqueOption slot of the cell-reference
        /// options factory.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraCellUniqueOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher ModePropMatcher) {
			return new MatcherProcessor.OraCellUniqueOptionMatcher(ModePropMatcher);
        }
        /// <summary>
        /// Parameterless; overriding it in a derived factory swaps the matcher type for this node
        /// kind only.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraCellUniqueSingleMatcher() {
			return new MatcherProcessor.OraCellUniqueSingleMatcher();
        }
        /// <summary>
        /// Five slots in two same-typed groups: Main and Name are both OptionMatcher, and
        /// ModelColumnClauses and ModelRulesClause are both IMatcher. A swap within either group
        /// compiles without warning.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraMainModelMatcher(Zenletia.Common.Tools.Matching.OptionMatcher MainPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ModelColumnClausesPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CellReferenceOptionsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ModelRulesClausePropMatcher) {
			return new MatcherProcessor.OraMainModelMatcher(MainPropMatcher, NamePropMatcher, ModelColumnClausesPropMatcher, CellReferenceOptionsPropMatcher, ModelRulesClausePropMatcher);
        }
        /// <summary>
        /// Three OptionMatcher slots come before one required IMatcher. The IMatcher returned by
        /// CreateOraMainModelMatcher fits the last slot directly.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraModelClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher CellReferenceOptionsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReturnRowClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReferenceModelPropMatcher, Zenletia.Common.Tools.Matching.IMatcher MainModelPropMatcher) {
			return new MatcherProcessor.OraModelClauseMatcher(CellReferenceOptionsPropMatcher, ReturnRowClausePropMatcher, ReferenceModelPropMatcher, MainModelPropMatcher);
        }
        /// <summary>
        /// The partition expression is optional, while the dimension and measure matchers are both
        /// required plain IMatcher values given in that order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraModelColumnClausesMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PartitionByExprPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ParenthesizedDimensionExprPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ParenthesizedMeasureExprPropMatcher) {
			return new MatcherProcessor.OraModelColumnClausesMatcher(PartitionByExprPropMatcher, ParenthesizedDimensionExprPropMatcher, ParenthesizedMeasureExprPropMatcher);
        }
        /// <summary>
        /// Number is required and UntilCondition is optional. The IMatcher returned by
        /// CreateOraUntilConditionMatcher does not fit this OptionMatcher slot without conversion.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraModelIterateClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher NumberPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UntilConditionPropMatcher) {
			return new MatcherProcessor.OraModelIterateClauseMatcher(NumberPropMatcher, UntilConditionPropMatcher);
        }
        /// <summary>
        /// An optional Rules matcher, then a sequence matcher over OraModelRulesElement for the
        /// elements; both are passed through in that order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraModelRulesClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher RulesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<OraModelRulesElement> ModelRulesElementPropMatcher) {
			return new MatcherProcessor.OraModelRulesClauseMatcher(RulesPropMatcher, ModelRulesElementPropMatcher);
        }
        /// <summary>
        /// All three slots are OptionMatcher. The constructor reads them as UpdateUpsert,
        /// AutomaticSequential and ModelIterateClause, so callers must keep that order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraModelRulesClauseRulesMatcher(Zenletia.Common.Tools.Matching.OptionMatcher UpdateUpsertPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AutomaticSequentialPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ModelIterateClausePropMatcher) {
			return new MatcherProcessor.OraModelRulesClauseRulesMatcher(UpdateUpsertPropMatcher, AutomaticSequentialPropMatcher, ModelIterateClausePropMatcher);
        }
        /// <summary>
        /// The types alternate OptionMatcher, IMatcher, OptionMatcher, IMatcher. Exchanging the
        /// CellAssignment and Expr matchers, or the UpdateUpsert and OrderByClause matchers, would
        /// still compile.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraModelRulesElementMatcher(Zenletia.Common.Tools.Matching.OptionMatcher UpdateUpsertPropMatcher, Zenletia.Common.Tools.Matching.IMatcher CellAssignmentPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OrderByClausePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher) {
			return new MatcherProcessor.OraModelRulesElementMatcher(UpdateUpsertPropMatcher, CellAssignmentPropMatcher, OrderByClausePropMatcher, ExprPropMatcher);
        }
        /// <summary>
        /// Two plain IMatcher slots, dimension columns first and then the multi-column expression.
        /// Nothing here checks which is which.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraMultiColumnForLoopMatcher(Zenletia.Common.Tools.Matching.IMatcher DimensionColumnsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher MultiColumnExprPropMatcher) {
			return new MatcherProcessor.OraMultiColumnForLoopMatcher(DimensionColumnsPropMatcher, MultiColumnExprPropMatcher);
        }
        /// <summary>
        /// Wraps one parenthesized-expression matcher. An IMatcher result from here does not
        /// satisfy the OptionMatcher PartitionByExpr slot of CreateOraModelColumnClausesMatcher
        /// without conversion.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraPartitionByExpressionMatcher(Zenletia.Common.Tools.Matching.IMatcher ParenthesizedExprPropMatcher) {
			return new MatcherProcessor.OraPartitionByExpressionMatcher(ParenthesizedExprPropMatcher);
        }
        /// <summary>
        /// Three required IMatcher slots in a row: name, subquery, column clauses. These are
        /// followed by optional cell reference options, the same kind of slot that
        /// CreateOraMainModelMatcher takes.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraReferenceModelMatcher(Zenletia.Common.Tools.Matching.IMatcher ReferenceModelNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher SubQueryPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ModelColumnClausesPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CellReferenceOptionsPropMatcher) {
			return new MatcherProcessor.OraReferenceModelMatcher(ReferenceModelNamePropMatcher, SubQueryPropMatcher, ModelColumnClausesPropMatcher, CellReferenceOptionsPropMatcher);
        }
        /// <summary>
        /// A single required matcher for the updated-or-all choice, forwarded unchanged.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraReturnRowClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher UpdatedAllPropMatcher) {
			return new MatcherProcessor.OraReturnRowClauseMatcher(UpdatedAllPropMatcher);
        }
        /// <summary>
        /// The dimension column matcher comes first and the value matcher second; both are plain
        /// IMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraSingleColumnForLoopMatcher(Zenletia.Common.Tools.Matching.IMatcher DimensionColumnPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher) {
			return new MatcherProcessor.OraSingleColumnForLoopMatcher(DimensionColumnPropMatcher, ValuePropMatcher);
        }
        /// <summary>
        /// Wraps a single expression-value matcher; no list handling happens in this method.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraSingleColumnInMatcher(Zenletia.Common.Tools.Matching.IMatcher ExpressionValuePropMatcher) {
			return new MatcherProcessor.OraSingleColumnInMatcher(ExpressionValuePropMatcher);
        }
        /// <summary>
        /// The first two slots are OptionMatcher and the remaining four are plain IMatcher.
        /// Literal1, Literal2, IncDecKeyword and Literal3 can be permuted at the call site without
        /// a compile error.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraSingleColumnLikeMatcher(Zenletia.Common.Tools.Matching.OptionMatcher LikePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PatternPropMatcher, Zenletia.Common.Tools.Matching.IMatcher Literal1PropMatcher, Zenletia.Common.Tools.Matching.IMatcher Literal2PropMatcher, Zenletia.Common.Tools.Matching.IMatcher IncDecKeywordPropMatcher, Zenletia.Common.Tools.Matching.IMatcher Literal3PropMatcher) {
			return new MatcherProcessor.OraSingleColumnLikeMatcher(LikePropMatcher, PatternPropMatcher, Literal1PropMatcher, Literal2PropMatcher, IncDecKeywordPropMatcher, Literal3PropMatcher);
        }
        /// <summary>
        /// Forwards one condition matcher. The result is the kind of node that the iterate clause
        /// takes as its optional UntilCondition.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraUntilConditionMatcher(Zenletia.Common.Tools.Matching.IMatcher ConditionPropMatcher) {
			return new MatcherProcessor.OraUntilConditionMatcher(ConditionPropMatcher);
        }
        /// <summary>
        /// The window clause is a sequence matcher whose element type is OraWindowNameOrPartition,
        /// the node kind that CreateOraWindowNameOrPartitionMatcher targets. An optional ordering
        /// and windowing matcher follows it.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraAnalyticClauseMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<OraWindowNameOrPartition> WindowClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OrderWindowingClauseStatementPropMatcher) {
			return new MatcherProcessor.OraAnalyticClauseMatcher(WindowClausePropMatcher, OrderWindowingClauseStatementPropMatcher);
        }
        /// <summary>
        /// An optional NOCYCLE matcher precedes the required condition matcher, so the types fix
        /// their order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraConnectByMatcher(Zenletia.Common.Tools.Matching.OptionMatcher NocyclePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ConditionPropMatcher) {
			return new MatcherProcessor.OraConnectByMatcher(NocyclePropMatcher, ConditionPropMatcher);
        }
        /// <summary>
        /// Select is the only required slot. The three OptionMatcher slots that follow share a
        /// type, so their order (OrderBy, ResultOffset, FetchFirstClause) must be kept by hand.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraNestedQueryMatcher(Zenletia.Common.Tools.Matching.IMatcher SelectPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OrderByPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ResultOffsetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FetchFirstClausePropMatcher) {
			return new MatcherProcessor.OraNestedQueryMatcher(SelectPropMatcher, OrderByPropMatcher, ResultOffsetPropMatcher, FetchFirstClausePropMatcher);
        }
        /// <summary>
        /// The ON-condition and USING alternatives are both carried by one ChoiceMatcher built by
        /// the caller.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraOnConditionOrUsingMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher ItemPropMatcher) {
			return new MatcherProcessor.OraOnConditionOrUsingMatcher(ItemPropMatcher);
        }
        /// <summary>
        /// The optional SIBLINGS matcher goes first, and the column list goes second as a sequence
        /// matcher over SqlOrderByValue.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraOrderByMatcher(Zenletia.Common.Tools.Matching.OptionMatcher SiblingsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlOrderByValue> ColumnsPropMatcher) {
			return new MatcherProcessor.OraOrderByMatcher(SiblingsPropMatcher, ColumnsPropMatcher);
        }
        /// <summary>
        /// The required order-by matcher is followed by an optional windowing clause, in that
        /// order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraOrderByClauseWithWindowingClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher OrderByClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WindowingClausePropMatcher) {
			return new MatcherProcessor.OraOrderByClauseWithWindowingClauseMatcher(OrderByClausePropMatcher, WindowingClausePropMatcher);
        }
        /// <summary>
        /// The analytic clause slot is optional, so the resulting matcher is built with no required
        /// child.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraOverAnalyticClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher AnalaytiClausePropMatcher) {
			return new MatcherProcessor.OraOverAnalyticClauseMatcher(AnalaytiClausePropMatcher);
        }
        /// <summary>
        /// The required slot is a plain IMatcher, so the result of
        /// CreateOraOverAnalyticClauseMatcher fits it directly.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraOverAnalyticClauseExprMatcher(Zenletia.Common.Tools.Matching.IMatcher OverAnalyticClausePropMatcher) {
			return new MatcherProcessor.OraOverAnalyticClauseExprMatcher(OverAnalyticClausePropMatcher);
        }
        /// <summary>
        /// Wraps one optional partition-clause matcher, following the same shape as the OVER
        /// analytic factory above.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraOverWindowPartitionClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher WindowPartitionClausePropMatcher) {
			return new MatcherProcessor.OraOverWindowPartitionClauseMatcher(WindowPartitionClausePropMatcher);
        }
        /// <summary>
        /// The left and right parenthesis slots are both OptionMatcher with the SqlExpr item
        /// sequence between them. Passing them the other way round would compile.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraQueryPartitionClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExpr> ItemsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher) {
			return new MatcherProcessor.OraQueryPartitionClauseMatcher(LparPropMatcher, ItemsPropMatcher, RparPropMatcher);
        }
        /// <summary>
        /// Both slots are OptionMatcher, given as result offset first and fetch-first second. The
        /// compiler does not enforce that order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraRowLimitingClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ResultOffsetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FetchFirstPropMatcher) {
			return new MatcherProcessor.OraRowLimitingClauseMatcher(ResultOffsetPropMatcher, FetchFirstPropMatcher);
        }
        /// <summary>
        /// The required body matcher comes first, followed by four OptionMatcher slots of the same
        /// type. Their order is OrderBy, ResultOffset, FetchFirstClause, ForUpdateClause.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraSelectMatcher(Zenletia.Common.Tools.Matching.IMatcher SelectBodyPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OrderByPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ResultOffsetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FetchFirstClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ForUpdateClausePropMatcher) {
			return new MatcherProcessor.OraSelectMatcher(SelectBodyPropMatcher, OrderByPropMatcher, ResultOffsetPropMatcher, FetchFirstClausePropMatcher, ForUpdateClausePropMatcher);
        }
        /// <summary>
        /// There are three sequence matchers, told apart by their element types: start options,
        /// column expressions and body clauses, in that order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraSelectBodyMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlSelectBodyStartOption> StartOptionsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExpr> ColumnsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlSelectBodyClause> SelectBodyClausesPropMatcher) {
			return new MatcherProcessor.OraSelectBodyMatcher(StartOptionsPropMatcher, ColumnsPropMatcher, SelectBodyClausesPropMatcher);
        }
        /// <summary>
        /// Takes no arguments; each call returns a new, independent instance.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraSetQuantifierUniqueMatcher() {
			return new MatcherProcessor.OraSetQuantifierUniqueMatcher();
        }
        /// <summary>
        /// One ChoiceMatcher holds both alternatives, the window partition and the window name.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraWindowNameOrPartitionMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher WindowPartitionOrNamePropMatcher) {
			return new MatcherProcessor.OraWindowNameOrPartitionMatcher(WindowPartitionOrNamePropMatcher);
        }
        /// <summary>
        /// The first integer is required, while the TO keyword and the second integer are optional.
        /// Because those last two share a type, their order matters.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraArrayIntegerMatcher(Zenletia.Common.Tools.Matching.IMatcher IntegerPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ToPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher Integer2PropMatcher) {
			return new MatcherProcessor.OraArrayIntegerMatcher(IntegerPropMatcher, ToPropMatcher, Integer2PropMatcher);
        }
        /// <summary>
        /// A sequence matcher whose element type is OraArrayInteger, the node kind matched by
        /// CreateOraArrayIntegerMatcher above.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraArrayIntegerSequenceMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<OraArrayInteger> IntegerListPropMatcher) {
			return new MatcherProcessor.OraArrayIntegerSequenceMatcher(IntegerListPropMatcher);
        }
        /// <summary>
        /// Forwards one step-element matcher with no option wrapping.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraArrayStepMatcher(Zenletia.Common.Tools.Matching.IMatcher StepElementPropMatcher) {
			return new MatcherProcessor.OraArrayStepMatcher(StepElementPropMatcher);
        }
        /// <summary>
        /// Parameterless. It returns a fresh matcher per call, like the true and false behavior
        /// factories.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraArrayStepPointerMatcher() {
			return new MatcherProcessor.OraArrayStepPointerMatcher();
        }
        /// <summary>
        /// Takes no arguments. Overriding it alters only the matcher produced for this behavior
        /// node kind.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraFalseBehaviorMatcher() {
			return new MatcherProcessor.OraFalseBehaviorMatcher();
        }
        /// <summary>
        /// Only the column name is required. The DataType, Path and ColumnPathSpecification slots
        /// are all OptionMatcher in that order, followed by a SqlJsonTableBehavior sequence.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonExistsColumnMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PathPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnPathSpecificationPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlJsonTableBehavior> OnEmptyErrorPropMatcher) {
			return new MatcherProcessor.OraJsonExistsColumnMatcher(ColumnNamePropMatcher, DataTypePropMatcher, PathPropMatcher, ColumnPathSpecificationPropMatcher, OnEmptyErrorPropMatcher);
        }
        /// <summary>
        /// The object key matcher comes first and the array step matcher second; both are plain
        /// IMatcher, so a swap compiles.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonObjectArrayMatcher(Zenletia.Common.Tools.Matching.IMatcher ObjectKeyPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ArrayStepPropMatcher) {
			return new MatcherProcessor.OraJsonObjectArrayMatcher(ObjectKeyPropMatcher, ArrayStepPropMatcher);
        }
        /// <summary>
        /// A sequence matcher whose element type is OraJsonObjectArray, the node kind matched by
        /// the factory directly above.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonObjectKeySequenceMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<OraJsonObjectArray> ObjectArrayPropMatcher) {
			return new MatcherProcessor.OraJsonObjectKeySequenceMatcher(ObjectArrayPropMatcher);
        }
        /// <summary>
        /// This factory takes eight slots. FormatJson is the only required matcher after the column
        /// name, and the five OptionMatcher slots share a type, so they must be passed as DataType,
        /// Truncate, WrapperClause, Path, ColumnPathSpecification.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonQueryColumnMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TruncatePropMatcher, Zenletia.Common.Tools.Matching.IMatcher FormatJsonPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WrapperClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PathPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnPathSpecificationPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlJsonTableBehavior> OnEmptyErrorPropMatcher) {
			return new MatcherProcessor.OraJsonQueryColumnMatcher(ColumnNamePropMatcher, DataTypePropMatcher, TruncatePropMatcher, FormatJsonPropMatcher, WrapperClausePropMatcher, PathPropMatcher, ColumnPathSpecificationPropMatcher, OnEmptyErrorPropMatcher);
        }
        /// <summary>
        /// The error-behaviour sequence over SqlJsonTableBehavior comes before the required
        /// columns-clause matcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonTableColumnsValueMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlJsonTableBehavior> ErrorBehaviourPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TableColumnsClausePropMatcher) {
			return new MatcherProcessor.OraJsonTableColumnsValueMatcher(ErrorBehaviourPropMatcher, TableColumnsClausePropMatcher);
        }
        /// <summary>
        /// PathSpecification and ColumnsClause are required. Path, ArrayStep and NestedPathName are
        /// interchangeable by type, so keep their order by hand.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonTableNestedColumnsMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PathPropMatcher, Zenletia.Common.Tools.Matching.IMatcher PathSpecificationPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ArrayStepPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NestedPathNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ColumnsClausePropMatcher) {
			return new MatcherProcessor.OraJsonTableNestedColumnsMatcher(PathPropMatcher, PathSpecificationPropMatcher, ArrayStepPropMatcher, NestedPathNamePropMatcher, ColumnsClausePropMatcher);
        }
        /// <summary>
        /// This has the same layout as the exists-column factory plus a Truncate option after
        /// DataType. Four OptionMatcher slots sit in a row here.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraJsonValueColumnMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TruncatePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PathPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnPathSpecificationPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlJsonTableBehavior> OnEmptyErrorPropMatcher) {
			return new MatcherProcessor.OraJsonValueColumnMatcher(ColumnNamePropMatcher, DataTypePropMatcher, TruncatePropMatcher, PathPropMatcher, ColumnPathSpecificationPropMatcher, OnEmptyErrorPropMatcher);
        }
        /// <summary>
        /// This factory takes seven slots. The required ones are the table reference, the
        /// identifier and the columns clause, all plain IMatcher, which are easy to misplace. The
        /// behavior sequence sits between the Ext and ColumnsClause arguments.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraNestedClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher TableRefencePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PathPropMatcher, Zenletia.Common.Tools.Matching.IMatcher IdentifierPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExtPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlJsonTableBehavior> EmptyErrorClausePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ColumnsClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CorrelationNamePropMatcher) {
			return new MatcherProcessor.OraNestedClauseMatcher(TableRefencePropMatcher, PathPropMatcher, IdentifierPropMatcher, ExtPropMatcher, EmptyErrorClausePropMatcher, ColumnsClausePropMatcher, CorrelationNamePropMatcher);
        }
        /// <summary>
        /// Wraps one path-expression matcher and adds nothing of its own.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraNestedIdentifierPathMatcher(Zenletia.Common.Tools.Matching.IMatcher PathExpressionPropMatcher) {
			return new MatcherProcessor.OraNestedIdentifierPathMatcher(PathExpressionPropMatcher);
        }
        /// <summary>
        /// Parameterless counterpart of CreateOraFalseBehaviorMatcher; each call allocates anew.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraTrueBehaviorMatcher() {
			return new MatcherProcessor.OraTrueBehaviorMatcher();
        }
        /// <summary>
        /// The function alternatives arrive as one ChoiceMatcher, followed by an optional matcher
        /// in the Aas slot.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraAggregateFunctionAsMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher FunctionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher) {
            return new MatcherProcessor.OraAggregateFunctionAsMatcher(FunctionPropMatcher, AasPropMatcher);
        }
        /// <summary>
        /// Takes no arguments. Its node kind is the element type of the sequence accepted by
        /// CreateOraAnyKeywordSequenceMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraAnyKeywordAstMatcher() {
            return new MatcherProcessor.OraAnyKeywordAstMatcher();
        }
        /// <summary>
        /// A sequence matcher whose element type is OraAnyKeywordAst, forwarded unchanged.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraAnyKeywordSequenceMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<OraAnyKeywordAst> AnySequencePropMatcher) {
            return new MatcherProcessor.OraAnyKeywordSequenceMatcher(AnySequencePropMatcher);
        }
        /// <summary>
        /// Two required plain IMatcher slots: the SCN-or-timestamp matcher, then the expression
        /// matcher. Reversing them would compile.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraAsOfFlashbackMatcher(Zenletia.Common.Tools.Matching.IMatcher ScnOrTimestampPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher) {
            return new MatcherProcessor.OraAsOfFlashbackMatcher(ScnOrTimestampPropMatcher, ExpressionPropMatcher);
        }
        /// <summary>
        /// The name matcher comes first, followed by a sequence matcher whose element type is
        /// ISqlTableFactorOption.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateOraContainersClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher) {
            return new MatcherProcessor.OraContainersClauseMatcher(NamePropMatcher, OptionsPropMatcher);
        }
    }

}
