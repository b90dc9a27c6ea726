/*
 * Builds matcher objects: each public method allocates one matcher of a fixed concrete type,
 * passes its arguments to that type's constructor in the order received, and returns the object as
 * IMatcher. Callers assemble a matcher tree bottom-up. They create the child matchers first (plain
 * IMatcher, OptionMatcher, ChoiceMatcher or ISeqMatcher<T> values), then pass them to the method
 * for the parent node. The factory has no fields, so its methods may be called in any order, and
 * every call yields a fresh object. Every method is virtual, so a subclass can replace the matcher
 * built for one node kind and leave the rest unchanged.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using static Miberia.DB2.Sql.Ast.AMG.MatcherProcessor;

namespace Miberia.DB2.Sql.Ast.AMG
{
    /// <summary>
    /// ExcludeFromCodeCoverage keeps all members of this class out of coverage measurement, so
    /// Create methods that tests never call don't count against coverage. The class declares no
    /// constructor, so it has the implicit public parameterless one. It is not sealed, so a derived
    /// factory can override any Create method and be used wherever an ASTMatcherFactory is
    /// expected. The concrete matcher types are named without qualification; they resolve either
    /// from this namespace or, through the using static directive, from types nested in
    /// MatcherProcessor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ASTMatcherFactory
    {
        /// <summary>
        /// The value child must be a ChoiceMatcher, not just any IMatcher, so the compiler rejects
        /// other matcher kinds here. The argument goes straight to the constructor, and the new
        /// object comes back widened to IMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2ColumnAlterationCompressMatcher(ChoiceMatcher ValuePropMatcher) { return new Db2ColumnAlterationCompressMatcher(ValuePropMatcher); }
        /// <summary>
        /// Takes no child matchers. Each call allocates a new instance, so two calls return
        /// distinct objects and nothing is cached or shared between them.
        /// </summary>
        public virtual IMatcher CreateDb2ColumnAlterationDropColumnSecurityMatcher() { return new Db2ColumnAlterationDropColumnSecurityMatcher(); }
        /// <summary>
        /// Has the same no-argument shape as the method above. The return type is IMatcher, so code
        /// that needs the concrete matcher type must cast the result back.
        /// </summary>
        public virtual IMatcher CreateDb2ColumnAlterationDropGeneratedMatcher() { return new Db2ColumnAlterationDropGeneratedMatcher(); }
        /// <summary>
        /// Unlike the ChoiceMatcher slot in the compress creator above, this value child may be any
        /// IMatcher. Nothing here checks for null: a null argument reaches the constructor
        /// unchanged, and what follows depends on that constructor.
        /// </summary>
        public virtual IMatcher CreateDb2ColumnAlterationSecuredMatcher(IMatcher ValuePropMatcher) { return new Db2ColumnAlterationSecuredMatcher(ValuePropMatcher); }
        /// <summary>
        /// Forwards one child matcher with no wrapping or copying of the reference, so the new
        /// matcher holds the very object the caller passed.
        /// </summary>
        public virtual IMatcher CreateDb2ColumnAlterationSetDataTypeMatcher(IMatcher DataTypePropMatcher) { return new Db2ColumnAlterationSetDataTypeMatcher(DataTypePropMatcher); }
        /// <summary>
        /// Constructor exceptions are not caught anywhere in this class, so a failure while
        /// building the matcher propagates straight to the caller of this method.
        /// </summary>
        public virtual IMatcher CreateDb2ColumnAlterationSetExpressionMatcher(IMatcher ClausePropMatcher) { return new Db2ColumnAlterationSetExpressionMatcher(ClausePropMatcher); }
        public virtual IMatcher CreateDb2ColumnAlterationSetGeneratedClauseMatcher(IMatcher GeneratedClausePropMatcher) { return new Db2ColumnAlterationSetGeneratedClauseMatcher(GeneratedClausePropMatcher); }
        /// <summary>
        /// Because the result is produced by a new expression, it is never null. Callers can use it
        /// without a null check, even though the argument itself is not checked.
        /// </summary>
        public virtual IMatcher CreateDb2ColumnAlterationSetHiddenMatcher(IMatcher HiddenPropMatcher) { return new Db2ColumnAlterationSetHiddenMatcher(HiddenPropMatcher); }
        public virtual IMatcher CreateDb2ColumnAlterationSetInlineMatcher(IMatcher InlineLengthPropMatcher) { return new Db2ColumnAlterationSetInlineMatcher(InlineLengthPropMatcher); }
        /// <summary>
        /// A parameterless creator. It returns a new instance on each call, so code that wants one
        /// shared instance must store the result itself.
        /// </summary>
        public virtual IMatcher CreateDb2CompressOffMatcher() { return new Db2CompressOffMatcher(); }
        /// <summary>
        /// Two IMatcher children are passed in declaration order, keyword first and row/column
        /// second. Both have the same static type, so swapping them still compiles but builds a
        /// different matcher; keep call sites in this order.
        /// </summary>
        public virtual IMatcher CreateDb2AlterTableAccessControlMatcher(IMatcher KeywordPropMatcher, IMatcher RowColumnPropMatcher) { return new Db2AlterTableAccessControlMatcher(KeywordPropMatcher, RowColumnPropMatcher); }
        /// <summary>
        /// Mixes parameter types. The first child may be any IMatcher, but the second must be an
        /// OptionMatcher, so the compiler rejects a plain IMatcher in the second position.
        /// </summary>
        public virtual IMatcher CreateDb2AlterTableActivateNotLoggedMatcher(IMatcher NotLoggedPropMatcher, OptionMatcher WithEmptyPropMatcher) { return new Db2AlterTableActivateNotLoggedMatcher(NotLoggedPropMatcher, WithEmptyPropMatcher); }
        public virtual IMatcher CreateDb2AlterTableAddDistributionClauseMatcher(IMatcher DistributionClausePropMatcher) { return new Db2AlterTableAddDistributionClauseMatcher(DistributionClausePropMatcher); }
        /// <summary>
        /// Forwards four children positionally: two OptionMatcher values, then the subquery and
        /// refreshable-table IMatcher values. Each pair shares one type, so the compiler cannot
        /// catch a swap within either pair.
        /// </summary>
        public virtual IMatcher CreateDb2AlterTableAddMaterializedMatcher(OptionMatcher MaterializedPropMatcher, OptionMatcher QueryPropMatcher, IMatcher SubQueryPropMatcher, IMatcher RefreshableTablePropMatcher) { return new Db2AlterTableAddMaterializedMatcher(MaterializedPropMatcher, QueryPropMatcher, SubQueryPropMatcher, RefreshableTablePropMatcher); }
        /// <summary>
        /// Only the boundary-spec child in the middle is a plain IMatcher. The partition name
        /// before it and the partition properties after it are both OptionMatcher and must stay in
        /// that order.
        /// </summary>
        public virtual IMatcher CreateDb2AlterTableAddPartitionMatcher(OptionMatcher PartitionNamePropMatcher, IMatcher BoundarySpecPropMatcher, OptionMatcher PartitionPropertiesPropMatcher) { return new Db2AlterTableAddPartitionMatcher(PartitionNamePropMatcher, BoundarySpecPropMatcher, PartitionPropertiesPropMatcher); }
        public virtual IMatcher CreateDb2AlterTableAddPeriodMatcher(IMatcher PeriodDefinitionPropMatcher) { return new Db2AlterTableAddPeriodMatcher(PeriodDefinitionPropMatcher); }
        /// <summary>
        /// Needs no sub-matchers, so overriding it in a subclass is the only way to change what
        /// this node kind is matched with.
        /// </summary>
        public virtual IMatcher CreateDb2AlterTableAddRestrictMatcher() { return new Db2AlterTableAddRestrictMatcher(); }
        public virtual IMatcher CreateDb2AlterTableAddSecurityPolicyMatcher(IMatcher SecurityPolicyPropMatcher) { return new Db2AlterTableAddSecurityPolicyMatcher(SecurityPolicyPropMatcher); }
        /// <summary>
        /// Takes one history-table-name child and forwards it unchanged to the constructor.
        /// </summary>
        public virtual IMatcher CreateDb2AlterTableAddVersioningMatcher(IMatcher HistoryTableNamePropMatcher) { return new Db2AlterTableAddVersioningMatcher(HistoryTableNamePropMatcher); }
        public virtual IMatcher CreateDb2AlterTableAlterCheckMatcher() { return new Db2AlterTableAlterCheckMatcher(); }
        /// <summary>
        /// Three IMatcher children share one static type, so only their position fixes what they
        /// mean: keyword, constraint name, alteration. A reordered call compiles and silently
        /// builds a different tree.
        /// </summary>
        public virtual IMatcher CreateDb2AlterTableAlterConstraintMatcher(IMatcher KeywordPropMatcher, IMatcher ConstraintNamePropMatcher, IMatcher ConstraintAlterationPropMatcher) { return new Db2AlterTableAlterConstraintMatcher(KeywordPropMatcher, ConstraintNamePropMatcher, ConstraintAlterationPropMatcher); }
        public virtual IMatcher CreateDb2AlterTableAlterForeignKeyMatcher() { return new Db2AlterTableAlterForeignKeyMatcher(); }
        /// <summary>
        /// Takes a single keyword child, the same one-IMatcher shape used by several creators below
        /// (locksize, log index, close, copy and others). The method chosen, not the argument,
        /// decides the concrete type built.
        /// </summary>
        public virtual IMatcher CreateDb2AlterTableAppendMatcher(IMatcher KeywordPropMatcher) { return new Db2AlterTableAppendMatcher(KeywordPropMatcher); }
        /// <summary>
        /// Begins like the add-partition creator above with a name OptionMatcher and a boundary
        /// IMatcher, then adds a table-name IMatcher and a trailing OptionMatcher. The name and the
        /// option value are both OptionMatcher, so only their position tells them apart.
        /// </summary>
        public virtual IMatcher CreateDb2AlterTableAttachPartitionMatcher(OptionMatcher PartitionNamePropMatcher, IMatcher BoundarySpecPropMatcher, IMatcher TableNamePropMatcher, OptionMatcher OptionValuePropMatcher) { return new Db2AlterTableAttachPartitionMatcher(PartitionNamePropMatcher, BoundarySpecPropMatcher, TableNamePropMatcher, OptionValuePropMatcher); }
        public virtual IMatcher CreateDb2AlterTableCompressMatcher(IMatcher ValuePropMatcher) { return new Db2AlterTableCompressMatcher(ValuePropMatcher); }
        /// <summary>
        /// The data child may be any IMatcher, while the include child must be an OptionMatcher;
        /// the arguments are forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateDb2AlterTableDataCaptureMatcher(IMatcher DataPropMatcher, OptionMatcher IncludePropMatcher) { return new Db2AlterTableDataCaptureMatcher(DataPropMatcher, IncludePropMatcher); }
        /// <summary>
        /// Partition name and table name are both plain IMatcher, so a swapped call compiles; the
        /// constructor receives them in this order.
        /// </summary>
        public virtual IMatcher CreateDb2AlterTableDetachPartitionMatcher(IMatcher PartitionNamePropMatcher, IMatcher TableNamePropMatcher) { return new Db2AlterTableDetachPartitionMatcher(PartitionNamePropMatcher, TableNamePropMatcher); }
        public virtual IMatcher CreateDb2AlterTableDropConstraintNameMatcher(IMatcher KeywordPropMatcher, IMatcher ConstraintNamePropMatcher) { return new Db2AlterTableDropConstraintNameMatcher(KeywordPropMatcher, ConstraintNamePropMatcher); }
        public virtual IMatcher CreateDb2AlterTableDropDistributionMatcher() { return new Db2AlterTableDropDistributionMatcher(); }
        /// <summary>
        /// Forwards one constraint-name child. Compare the drop-primary-key creator two lines
        /// below, which takes nothing at all.
        /// </summary>
        public virtual IMatcher CreateDb2AlterTableDropForeignKeyMatcher(IMatcher ConstraintNamePropMatcher) { return new Db2AlterTableDropForeignKeyMatcher(ConstraintNamePropMatcher); }
        public virtual IMatcher CreateDb2AlterTableDropPeriodMatcher(IMatcher PeriodNamePropMatcher) { return new Db2AlterTableDropPeriodMatcher(PeriodNamePropMatcher); }
        public virtual IMatcher CreateDb2AlterTableDropPrimaryKeyMatcher() { return new Db2AlterTableDropPrimaryKeyMatcher(); }
        /// <summary>
        /// The one child here is typed OptionMatcher, so an IMatcher that is not an OptionMatcher
        /// cannot be passed.
        /// </summary>
        public virtual IMatcher CreateDb2AlterTableDropQueryMatcher(OptionMatcher MaterializedPropMatcher) { return new Db2AlterTableDropQueryMatcher(MaterializedPropMatcher); }
        public virtual IMatcher CreateDb2AlterTableDropRestrictMatcher() { return new Db2AlterTableDropRestrictMatcher(); }
        public virtual IMatcher CreateDb2AlterTableDropSecurityPolicyMatcher() { return new Db2AlterTableDropSecurityPolicyMatcher(); }
        public virtual IMatcher CreateDb2AlterTableDropVersioningMatcher() { return new Db2AlterTableDropVersioningMatcher(); }
        /// <summary>
        /// Same single-keyword shape as the append creator above. Swapping one of these methods for
        /// another compiles but builds a different concrete matcher type.
        /// </summary>
        public virtual IMatcher CreateDb2AlterTableLocksizeMatcher(IMatcher KeywordPropMatcher) { return new Db2AlterTableLocksizeMatcher(KeywordPropMatcher); }
        public virtual IMatcher CreateDb2AlterTableLogIndexMatcher(IMatcher KeywordPropMatcher) { return new Db2AlterTableLogIndexMatcher(KeywordPropMatcher); }
        /// <summary>
        /// Forwards a single IMatcher. The same kind of child is accepted by the separate
        /// Db2PctfreeMatcher creator further down, so picking the right method is what selects the
        /// concrete type.
        /// </summary>
        public virtual IMatcher CreateDb2AlterTablePctfreeMatcher(IMatcher PctfreePropMatcher) { return new Db2AlterTablePctfreeMatcher(PctfreePropMatcher); }
        /// <summary>
        /// Keyword first, value second, both plain IMatcher; the order must match the
        /// constructor's, since the types cannot catch a swap.
        /// </summary>
        public virtual IMatcher CreateDb2AlterTableValueCompressionMatcher(IMatcher KeywordPropMatcher, IMatcher ValuePropMatcher) { return new Db2AlterTableValueCompressionMatcher(KeywordPropMatcher, ValuePropMatcher); }
        public virtual IMatcher CreateDb2AlterTableVolatileMatcher(IMatcher ValuePropMatcher) { return new Db2AlterTableVolatileMatcher(ValuePropMatcher); }
        /// <summary>
        /// Another ChoiceMatcher-typed value slot. As with the column-alteration compress creator,
        /// a general IMatcher is not accepted here.
        /// </summary>
        public virtual IMatcher CreateDb2AttachOptionMatcher(ChoiceMatcher ValuePropMatcher) { return new Db2AttachOptionMatcher(ValuePropMatcher); }
        /// <summary>
        /// Takes a single name child, passed unchanged to the constructor.
        /// </summary>
        public virtual IMatcher CreateDb2AlterNicknameLocalNameClauseMatcher(IMatcher AlterNicknameNamePropMatcher) { return new Db2AlterNicknameLocalNameClauseMatcher(AlterNicknameNamePropMatcher); }
        public virtual IMatcher CreateDb2AlterNicknameLocalTypeClauseMatcher(IMatcher DataTypePropMatcher) { return new Db2AlterNicknameLocalTypeClauseMatcher(DataTypePropMatcher); }
        public virtual IMatcher CreateDb2AlterNicknameAddConstraintMatcher(IMatcher ConstraintStatementsPropMatcher) { return new Db2AlterNicknameAddConstraintMatcher(ConstraintStatementsPropMatcher); }
        public virtual IMatcher CreateDb2AlterNicknameAllowDisallowCachingMatcher(IMatcher AllowDisallowPropMatcher) { return new Db2AlterNicknameAllowDisallowCachingMatcher(AllowDisallowPropMatcher); }
        /// <summary>
        /// The first creator here with a sequence child.
        /// ISeqMatcher&lt;Db2AlterNicknameColumnActions&gt; fixes the element type at compile time,
        /// so a sequence matcher declared for another element type won't bind. No method in this
        /// class returns an ISeqMatcher, so callers must obtain that argument elsewhere. Order:
        /// column option, column name, actions sequence, option actions.
        /// </summary>
        public virtual IMatcher CreateDb2AlterNicknameAlterColumnMatcher(OptionMatcher ColumnPropMatcher, IMatcher ColumnNamePropMatcher, ISeqMatcher<Db2AlterNicknameColumnActions> ColumnActionsPropMatcher, OptionMatcher OptionActionsPropMatcher) { return new Db2AlterNicknameAlterColumnMatcher(ColumnPropMatcher, ColumnNamePropMatcher, ColumnActionsPropMatcher, OptionActionsPropMatcher); }
        /// <summary>
        /// Keyword specification and constraint name come first as plain IMatcher. The alteration
        /// list arrives last as a sequence typed to the interface ISqlConstraintCharacteristics.
        /// </summary>
        public virtual IMatcher CreateDb2AlterNickNameAlterConstraintMatcher(IMatcher KeywordSpecificationPropMatcher, IMatcher ConstraintNamePropMatcher, ISeqMatcher<ISqlConstraintCharacteristics> ConstraintAlterationPropMatcher) { return new Db2AlterNickNameAlterConstraintMatcher(KeywordSpecificationPropMatcher, ConstraintNamePropMatcher, ConstraintAlterationPropMatcher); }
        /// <summary>
        /// The key specification is a plain IMatcher and the constraint name an OptionMatcher, so
        /// the compiler catches swapping these two.
        /// </summary>
        public virtual IMatcher CreateDb2AlterNicknameDropMatcher(IMatcher KeySpecificationPropMatcher, OptionMatcher ConstraintNamePropMatcher) { return new Db2AlterNicknameDropMatcher(KeySpecificationPropMatcher, ConstraintNamePropMatcher); }
        /// <summary>
        /// Takes name, option actions and required statements in that order. The option actions
        /// come as one OptionMatcher, while the required statements are a sequence typed to
        /// Db2AlterNicknameRequiredStatements.
        /// </summary>
        public virtual IMatcher CreateDb2AlterNicknameStatementMatcher(IMatcher NamePropMatcher, OptionMatcher OptionActionsPropMatcher, ISeqMatcher<Db2AlterNicknameRequiredStatements> RequiredStatementsPropMatcher) { return new Db2AlterNicknameStatementMatcher(NamePropMatcher, OptionActionsPropMatcher, RequiredStatementsPropMatcher); }
        public virtual IMatcher CreateDb2CheckOrConstraintClauseMatcher(IMatcher CheckOrConstraintPropMatcher) { return new Db2CheckOrConstraintClauseMatcher(CheckOrConstraintPropMatcher); }
        /// <summary>
        /// Parameterless. Every call allocates a new object, so reference comparison of two results
        /// is always false.
        /// </summary>
        public virtual IMatcher CreateDb2ForeignKeyClauseMatcher() { return new Db2ForeignKeyClauseMatcher(); }
        /// <summary>
        /// The add/set/drop keyword and the option name are both plain IMatcher and must stay in
        /// this order. The string constant is the only OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2AlterNicknameOptionMatcher(IMatcher KeywordAddSetDropPropMatcher, IMatcher NicknameOptionNamePropMatcher, OptionMatcher StringConstantPropMatcher) { return new Db2AlterNicknameOptionMatcher(KeywordAddSetDropPropMatcher, NicknameOptionNamePropMatcher, StringConstantPropMatcher); }
        /// <summary>
        /// Takes one sequence over Db2AlterNicknameOption. The statement-level creator above
        /// instead receives its option actions as an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2AlterNicknameOptionClauseMatcher(ISeqMatcher<Db2AlterNicknameOption> OptionActionsPropMatcher) { return new Db2AlterNicknameOptionClauseMatcher(OptionActionsPropMatcher); }
        public virtual IMatcher CreateDb2CloseYesNoMatcher(IMatcher KeywordPropMatcher) { return new Db2CloseYesNoMatcher(KeywordPropMatcher); }
        /// <summary>
        /// The single child is typed OptionMatcher, the same shape the padded, partitioned,
        /// null-call and secured creators use. Each still builds its own concrete type.
        /// </summary>
        public virtual IMatcher CreateDb2ClusterMatcher(OptionMatcher NotPropMatcher) { return new Db2ClusterMatcher(NotPropMatcher); }
        /// <summary>
        /// Forwards one OptionMatcher child. The detailed creator a few lines down has the same
        /// shape, with a different concrete type.
        /// </summary>
        public virtual IMatcher CreateDb2CollectStatisticsMatcher(OptionMatcher DetailedClausePropMatcher) { return new Db2CollectStatisticsMatcher(DetailedClausePropMatcher); }
        public virtual IMatcher CreateDb2CopyYesNoMatcher(IMatcher KeywordPropMatcher) { return new Db2CopyYesNoMatcher(KeywordPropMatcher); }
        public virtual IMatcher CreateDb2DeferYesNoMatcher(IMatcher KeywordPropMatcher) { return new Db2DeferYesNoMatcher(KeywordPropMatcher); }
        public virtual IMatcher CreateDb2DefineMatcher(IMatcher KeywordPropMatcher) { return new Db2DefineMatcher(KeywordPropMatcher); }
        public virtual IMatcher CreateDb2DetailedMatcher(OptionMatcher SampledUnsampledPropMatcher) { return new Db2DetailedMatcher(SampledUnsampledPropMatcher); }
        public virtual IMatcher CreateDb2EraseYesNoMatcher(IMatcher KeywordPropMatcher) { return new Db2EraseYesNoMatcher(KeywordPropMatcher); }
        /// <summary>
        /// The extension name comes first as an IMatcher. Then come the Lpar OptionMatcher, an
        /// ISeqMatcher&lt;SqlExpr&gt; list and the Rpar OptionMatcher, in that order. Both
        /// parenthesis children are OptionMatcher, so swapping them compiles.
        /// </summary>
        public virtual IMatcher CreateDb2ExtendUsingMatcher(IMatcher IndexExtensionNamePropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlExpr> ConstantExpressionListPropMatcher, OptionMatcher RparPropMatcher) { return new Db2ExtendUsingMatcher(IndexExtensionNamePropMatcher, LparPropMatcher, ConstantExpressionListPropMatcher, RparPropMatcher); }
        /// <summary>
        /// Forwards one integer-value child. The same argument shape recurs in the priqty and
        /// secqty creators below.
        /// </summary>
        public virtual IMatcher CreateDb2FreePageMatcher(IMatcher IntegerValuePropMatcher) { return new Db2FreePageMatcher(IntegerValuePropMatcher); }
        public virtual IMatcher CreateDb2GbpcacheMatcher(IMatcher KeywordPropMatcher) { return new Db2GbpcacheMatcher(KeywordPropMatcher); }
        /// <summary>
        /// The OptionMatcher child comes first and the IMatcher second. The data-capture creator
        /// above uses the reverse order, IMatcher then OptionMatcher, so copying a call between
        /// them is easy to get wrong.
        /// </summary>
        public virtual IMatcher CreateDb2IndexOptionPctfreeMatcher(OptionMatcher LEVELTWOPropMatcher, IMatcher PctfreePropMatcher) { return new Db2IndexOptionPctfreeMatcher(LEVELTWOPropMatcher, PctfreePropMatcher); }
        public virtual IMatcher CreateDb2InTablespaceMatcher(IMatcher TablespaceNamePropMatcher) { return new Db2InTablespaceMatcher(TablespaceNamePropMatcher); }
        public virtual IMatcher CreateDb2MinpctusedMatcher(IMatcher ValuePropMatcher) { return new Db2MinpctusedMatcher(ValuePropMatcher); }
        public virtual IMatcher CreateDb2NoneIndexOptionMatcher() { return new Db2NoneIndexOptionMatcher(); }
        /// <summary>
        /// Takes one include/exclude keyword child and passes it on unchanged; nothing in the
        /// factory checks which keyword it matches.
        /// </summary>
        public virtual IMatcher CreateDb2NullKeysMatcher(IMatcher IncludeExcludeKeywordPropMatcher) { return new Db2NullKeysMatcher(IncludeExcludeKeywordPropMatcher); }
        public virtual IMatcher CreateDb2PaddedMatcher(OptionMatcher NotPropMatcher) { return new Db2PaddedMatcher(NotPropMatcher); }
        public virtual IMatcher CreateDb2PageSplitMatcher(IMatcher SymmetricHighLowPropMatcher) { return new Db2PageSplitMatcher(SymmetricHighLowPropMatcher); }
        /// <summary>
        /// Takes three children: an integer IMatcher, an OptionMatcher value, and a sequence typed
        /// to the interface IDb2PartitionByIndexElementOption.
        /// </summary>
        public virtual IMatcher CreateDb2PartitionByIndexElementMatcher(IMatcher IntegerValuePropMatcher, OptionMatcher ValuePropMatcher, ISeqMatcher<IDb2PartitionByIndexElementOption> OptionsPropMatcher) { return new Db2PartitionByIndexElementMatcher(IntegerValuePropMatcher, ValuePropMatcher, OptionsPropMatcher); }
        /// <summary>
        /// The element sequence is typed Db2PartitionByIndexElement, while the creator just above
        /// returns a single IMatcher. The caller must supply the sequence as an ISeqMatcher; this
        /// factory does not build one.
        /// </summary>
        public virtual IMatcher CreateDb2PartitionByIndexOptionMatcher(OptionMatcher RangePropMatcher, ISeqMatcher<Db2PartitionByIndexElement> ElementsPropMatcher) { return new Db2PartitionByIndexOptionMatcher(RangePropMatcher, ElementsPropMatcher); }
        public virtual IMatcher CreateDb2PartitionedMatcher(OptionMatcher NotPropMatcher) { return new Db2PartitionedMatcher(NotPropMatcher); }
        /// <summary>
        /// Integer value first, size kind second, both IMatcher. The constructor takes them in this
        /// order, so a swapped call compiles but builds a different matcher.
        /// </summary>
        public virtual IMatcher CreateDb2PiecesizeIntegerMatcher(IMatcher IntegerValuePropMatcher, IMatcher SizeKindPropMatcher) { return new Db2PiecesizeIntegerMatcher(IntegerValuePropMatcher, SizeKindPropMatcher); }
        public virtual IMatcher CreateDb2PriqtyMatcher(IMatcher IntegerValuePropMatcher) { return new Db2PriqtyMatcher(IntegerValuePropMatcher); }
        /// <summary>
        /// Parameterless. Being virtual, it can be overridden to return any other IMatcher
        /// implementation for this node kind.
        /// </summary>
        public virtual IMatcher CreateDb2RandomOptionMatcher() { return new Db2RandomOptionMatcher(); }
        public virtual IMatcher CreateDb2ReverseScansMatcher(IMatcher AllowDisallowPropMatcher) { return new Db2ReverseScansMatcher(AllowDisallowPropMatcher); }
        public virtual IMatcher CreateDb2SecqtyMatcher(IMatcher IntegerValuePropMatcher) { return new Db2SecqtyMatcher(IntegerValuePropMatcher); }
        public virtual IMatcher CreateDb2SpecificationOnlyMatcher() { return new Db2SpecificationOnlyMatcher(); }
        public virtual IMatcher CreateDb2UsingSpecificationMatcher(IMatcher ValuePropMatcher) { return new Db2UsingSpecificationMatcher(ValuePropMatcher); }
        /// <summary>
        /// The storage group name is a plain IMatcher. The element list is a sequence typed
        /// Db2UsingStogroupElement and comes second.
        /// </summary>
        public virtual IMatcher CreateDb2UsingStogroupMatcher(IMatcher StogroupNamePropMatcher, ISeqMatcher<Db2UsingStogroupElement> ElementsPropMatcher) { return new Db2UsingStogroupMatcher(StogroupNamePropMatcher, ElementsPropMatcher); }
        public virtual IMatcher CreateDb2VcatCatalogNameMatcher(IMatcher CatalogNamePropMatcher) { return new Db2VcatCatalogNameMatcher(CatalogNamePropMatcher); }
        /// <summary>
        /// Takes one expression child and forwards it unchanged; the two parameterless creators
        /// that follow build sibling matcher types.
        /// </summary>
        public virtual IMatcher CreateDb2AsGeneratedExpressionClauseMatcher(IMatcher ExprPropMatcher) { return new Db2AsGeneratedExpressionClauseMatcher(ExprPropMatcher); }
        public virtual IMatcher CreateDb2AsRowChangeTimestampClauseMatcher() { return new Db2AsRowChangeTimestampClauseMatcher(); }
        public virtual IMatcher CreateDb2AsRowTransactionStartIdClauseMatcher() { return new Db2AsRowTransactionStartIdClauseMatcher(); }
        public virtual IMatcher CreateDb2ColumnOptionCompressSystemMatcher() { return new Db2ColumnOptionCompressSystemMatcher(); }
        /// <summary>
        /// Forwards one keyword child. The hidden-property creator near the top of the class also
        /// builds a matcher, but of a different concrete type.
        /// </summary>
        public virtual IMatcher CreateDb2ColumnOptionHiddenMatcher(IMatcher KeywordPropMatcher) { return new Db2ColumnOptionHiddenMatcher(KeywordPropMatcher); }
        public virtual IMatcher CreateDb2ColumnOptionInlineLengthMatcher(IMatcher IntegerPropMatcher) { return new Db2ColumnOptionInlineLengthMatcher(IntegerPropMatcher); }
        public virtual IMatcher CreateDb2ColumnOptionScopeMatcher(IMatcher NamePropMatcher) { return new Db2ColumnOptionScopeMatcher(NamePropMatcher); }
        /// <summary>
        /// Column is an OptionMatcher and the secured child an IMatcher, so the compiler catches an
        /// accidental swap here.
        /// </summary>
        public virtual IMatcher CreateDb2ColumnOptionSecuredWithMatcher(OptionMatcher ColumnPropMatcher, IMatcher SecuredPropMatcher) { return new Db2ColumnOptionSecuredWithMatcher(ColumnPropMatcher, SecuredPropMatcher); }
        /// <summary>
        /// Both children are OptionMatcher, passed in With-then-default-option order; their shared
        /// type means only position separates them.
        /// </summary>
        public virtual IMatcher CreateDb2DefaultOptionMatcher(OptionMatcher WithPropMatcher, OptionMatcher DefaultOptionPropMatcher) { return new Db2DefaultOptionMatcher(WithPropMatcher, DefaultOptionPropMatcher); }
        public virtual IMatcher CreateDb2EnableDisableQueryOptimizationMatcher(IMatcher KeywordPropMatcher) { return new Db2EnableDisableQueryOptimizationMatcher(KeywordPropMatcher); }
        /// <summary>
        /// Takes two OptionMatcher children, Not before Trusted. A swapped call compiles and builds
        /// a different matcher.
        /// </summary>
        public virtual IMatcher CreateDb2EnforcedTrustedMatcher(OptionMatcher NotPropMatcher, OptionMatcher TrustedPropMatcher) { return new Db2EnforcedTrustedMatcher(NotPropMatcher, TrustedPropMatcher); }
        /// <summary>
        /// The OptionMatcher comes first and the keyword IMatcher second, forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateDb2LobOptionMatcher(OptionMatcher NotPropMatcher, IMatcher KeywordPropMatcher) { return new Db2LobOptionMatcher(NotPropMatcher, KeywordPropMatcher); }
        public virtual IMatcher CreateDb2TrustedKeywordMatcher(OptionMatcher NotPropMatcher) { return new Db2TrustedKeywordMatcher(NotPropMatcher); }
        public virtual IMatcher CreateDb2ColumnAttributesMatcher() { return new Db2ColumnAttributesMatcher(); }
        /// <summary>
        /// Keyword IMatcher first, then column OptionMatcher. The identity-option creator on the
        /// next line has the same shape with a different concrete type.
        /// </summary>
        public virtual IMatcher CreateDb2LikeClauseColumnDefaultOptionMatcher(IMatcher KeywordPropMatcher, OptionMatcher ColumnPropMatcher) { return new Db2LikeClauseColumnDefaultOptionMatcher(KeywordPropMatcher, ColumnPropMatcher); }
        public virtual IMatcher CreateDb2LikeClauseIdentityOptionMatcher(IMatcher KeywordPropMatcher, OptionMatcher ColumnAttributePropMatcher) { return new Db2LikeClauseIdentityOptionMatcher(KeywordPropMatcher, ColumnAttributePropMatcher); }
        public virtual IMatcher CreateDb2AppendOptionMatcher(IMatcher KeywordPropMatcher) { return new Db2AppendOptionMatcher(KeywordPropMatcher); }
        /// <summary>
        /// Four children in starting-then-ending order. The starting clause and its options are
        /// OptionMatcher values, and the ending clause and its options are plain IMatcher, so only
        /// the ending side accepts any IMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2BoundarySpecMatcher(OptionMatcher StartingClausePropMatcher, OptionMatcher StartingOptionsPropMatcher, IMatcher EndingClausePropMatcher, IMatcher EndingOptionsPropMatcher) { return new Db2BoundarySpecMatcher(StartingClausePropMatcher, StartingOptionsPropMatcher, EndingClausePropMatcher, EndingOptionsPropMatcher); }
        public virtual IMatcher CreateDb2CcsidAsciiUnicodeMatcher(IMatcher KeywordPropMatcher) { return new Db2CcsidAsciiUnicodeMatcher(KeywordPropMatcher); }
        /// <summary>
        /// The yes/no child is a plain IMatcher and the static/adaptive child an OptionMatcher,
        /// forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateDb2CompressClauseMatcher(IMatcher YesNoPropMatcher, OptionMatcher StaticAdaptivePropMatcher) { return new Db2CompressClauseMatcher(YesNoPropMatcher, StaticAdaptivePropMatcher); }
        /// <summary>
        /// Takes one sequence whose elements are Db2CreateTableOptionsElement, the node kind whose
        /// matcher the next creator builds singly.
        /// </summary>
        public virtual IMatcher CreateDb2CreateTableOptionsClauseMatcher(ISeqMatcher<Db2CreateTableOptionsElement> ElementsPropMatcher) { return new Db2CreateTableOptionsClauseMatcher(ElementsPropMatcher); }
        /// <summary>
        /// Add is an OptionMatcher. Option name and string constant are two IMatcher in a fixed
        /// order, so swapping those two compiles.
        /// </summary>
        public virtual IMatcher CreateDb2CreateTableOptionsElementMatcher(OptionMatcher AddPropMatcher, IMatcher TableOptionNamePropMatcher, IMatcher StringConstantPropMatcher) { return new Db2CreateTableOptionsElementMatcher(AddPropMatcher, TableOptionNamePropMatcher, StringConstantPropMatcher); }
        public virtual IMatcher CreateDb2CurrentSpecialRegisterMatcher(IMatcher CurrentSpecialRegisterValuePropMatcher) { return new Db2CurrentSpecialRegisterMatcher(CurrentSpecialRegisterValuePropMatcher); }
        public virtual IMatcher CreateDb2DataCaptureMatcher(IMatcher KeywordPropMatcher) { return new Db2DataCaptureMatcher(KeywordPropMatcher); }
        public virtual IMatcher CreateDb2DateTimeSpecialRegisterMatcher(IMatcher DefaultDateTimeValuePropMatcher) { return new Db2DateTimeSpecialRegisterMatcher(DefaultDateTimeValuePropMatcher); }
        /// <summary>
        /// A DIMENSIONS OptionMatcher precedes the element sequence, which is typed
        /// Db2DimensionsClauseElement.
        /// </summary>
        public virtual IMatcher CreateDb2DimensionsClauseMatcher(OptionMatcher DIMENSIONSPropMatcher, ISeqMatcher<Db2DimensionsClauseElement> ElementPropMatcher) { return new Db2DimensionsClauseMatcher(DIMENSIONSPropMatcher, ElementPropMatcher); }
        /// <summary>
        /// The element value must be a ChoiceMatcher, so this slot rejects plain IMatcher values
        /// even though most single-child creators accept them.
        /// </summary>
        public virtual IMatcher CreateDb2DimensionsClauseElementMatcher(ChoiceMatcher ElementValuePropMatcher) { return new Db2DimensionsClauseElementMatcher(ElementValuePropMatcher); }
        public virtual IMatcher CreateDb2DistributeByOnMatcher(IMatcher ByOnPropMatcher) { return new Db2DistributeByOnMatcher(ByOnPropMatcher); }
        /// <summary>
        /// Distribute option first, value second, both plain IMatcher with no type distinction
        /// between them.
        /// </summary>
        public virtual IMatcher CreateDb2DistributionClauseMatcher(IMatcher DistributeOptionPropMatcher, IMatcher ValuePropMatcher) { return new Db2DistributionClauseMatcher(DistributeOptionPropMatcher, ValuePropMatcher); }
        /// <summary>
        /// The column-name list is the only plain IMatcher, second in order. The OptionMatcher
        /// children around it (Hash before it, Using and HASHING after it) all share one type, so
        /// reordering among them compiles.
        /// </summary>
        public virtual IMatcher CreateDb2DistributionClauseColumnNameMatcher(OptionMatcher HashPropMatcher, IMatcher ColumnNameListPropMatcher, OptionMatcher UsingPropMatcher, OptionMatcher HASHINGPropMatcher) { return new Db2DistributionClauseColumnNameMatcher(HashPropMatcher, ColumnNameListPropMatcher, UsingPropMatcher, HASHINGPropMatcher); }
        public virtual IMatcher CreateDb2DistributionClauseKeywordMatcher(IMatcher KeywordPropMatcher) { return new Db2DistributionClauseKeywordMatcher(KeywordPropMatcher); }
        public virtual IMatcher CreateDb2EndingAtMatcher(OptionMatcher AtPropMatcher) { return new Db2EndingAtMatcher(AtPropMatcher); }
        /// <summary>
        /// All three children are OptionMatcher: Not, Initially, OnRollback. Nothing in the types
        /// enforces their order.
        /// </summary>
        public virtual IMatcher CreateDb2NotLoggedInitiallyMatcher(OptionMatcher NotPropMatcher, OptionMatcher InitiallyPropMatcher, OptionMatcher OnRollbackPropMatcher) { return new Db2NotLoggedInitiallyMatcher(NotPropMatcher, InitiallyPropMatcher, OnRollbackPropMatcher); }
        public virtual IMatcher CreateDb2OnRollbackMatcher(IMatcher DeletePreservePropMatcher) { return new Db2OnRollbackMatcher(DeletePreservePropMatcher); }
        public virtual IMatcher CreateDb2OrganizeByMatcher(IMatcher ValuePropMatcher) { return new Db2OrganizeByMatcher(ValuePropMatcher); }
        /// <summary>
        /// Row and Using are OptionMatcher values shared with the insert-time and key-sequence
        /// creators below; only this one takes a dimensions-clause IMatcher as its third child.
        /// </summary>
        public virtual IMatcher CreateDb2OrganizeByDimensionsClauseMatcher(OptionMatcher RowPropMatcher, OptionMatcher UsingPropMatcher, IMatcher DimensionsClausePropMatcher) { return new Db2OrganizeByDimensionsClauseMatcher(RowPropMatcher, UsingPropMatcher, DimensionsClausePropMatcher); }
        public virtual IMatcher CreateDb2OrganizeByInsertTimeMatcher(OptionMatcher RowPropMatcher, OptionMatcher UsingPropMatcher) { return new Db2OrganizeByInsertTimeMatcher(RowPropMatcher, UsingPropMatcher); }
        /// <summary>
        /// Same leading Row and Using OptionMatcher pair as the creators above, followed by a
        /// sequence-key-spec IMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2OrganizeByKeySequenceMatcher(OptionMatcher RowPropMatcher, OptionMatcher UsingPropMatcher, IMatcher SequenceKeySpecPropMatcher) { return new Db2OrganizeByKeySequenceMatcher(RowPropMatcher, UsingPropMatcher, SequenceKeySpecPropMatcher); }
        public virtual IMatcher CreateDb2OrganizeByRowColumnMatcher(IMatcher KeywordPropMatcher) { return new Db2OrganizeByRowColumnMatcher(KeywordPropMatcher); }
        /// <summary>
        /// The partition child is a plain IMatcher. Every and the integer constant are
        /// OptionMatcher values that follow it.
        /// </summary>
        public virtual IMatcher CreateDb2PartitionBySizeMatcher(IMatcher PartitionPropMatcher, OptionMatcher EveryPropMatcher, OptionMatcher IntegerConstantPropMatcher) { return new Db2PartitionBySizeMatcher(PartitionPropMatcher, EveryPropMatcher, IntegerConstantPropMatcher); }
        /// <summary>
        /// Takes four children, with the boundary spec as the only plain IMatcher. It sits third,
        /// between the partition-name OptionMatcher and the partition-properties OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2PartitionElementMatcher(OptionMatcher PartitionPropMatcher, OptionMatcher PartitionNamePropMatcher, IMatcher BoundarySpecPropMatcher, OptionMatcher PartitionPropertiesPropMatcher) { return new Db2PartitionElementMatcher(PartitionPropMatcher, PartitionNamePropMatcher, BoundarySpecPropMatcher, PartitionPropertiesPropMatcher); }
        public virtual IMatcher CreateDb2PartitionHashSpaceMatcher(IMatcher IntegerPropMatcher) { return new Db2PartitionHashSpaceMatcher(IntegerPropMatcher); }
        /// <summary>
        /// Partition, range and range-partition-spec are forwarded in that order. Range is the only
        /// OptionMatcher, so the compiler catches moving it.
        /// </summary>
        public virtual IMatcher CreateDb2PartitioningClauseMatcher(IMatcher PartitionPropMatcher, OptionMatcher RangePropMatcher, IMatcher RangePartitionSpecPropMatcher) { return new Db2PartitioningClauseMatcher(PartitionPropMatcher, RangePropMatcher, RangePartitionSpecPropMatcher); }
        public virtual IMatcher CreateDb2PartitioningKeyMatcher() { return new Db2PartitioningKeyMatcher(); }
        /// <summary>
        /// Lpar and Rpar bracket a constant IMatcher and a duration-label OptionMatcher. Three of
        /// the four children are OptionMatcher, so most swaps compile.
        /// </summary>
        public virtual IMatcher CreateDb2PartitionRangeWidthMatcher(OptionMatcher LparPropMatcher, IMatcher ConstantPropMatcher, OptionMatcher DurationLabelPropMatcher, OptionMatcher RparPropMatcher) { return new Db2PartitionRangeWidthMatcher(LparPropMatcher, ConstantPropMatcher, DurationLabelPropMatcher, RparPropMatcher); }
        /// <summary>
        /// Takes one sequence typed Db2TablespaceClause, the node kind built by the
        /// tablespace-clause creator below.
        /// </summary>
        public virtual IMatcher CreateDb2PartitionTablespaceMatcher(ISeqMatcher<Db2TablespaceClause> TablespacePropMatcher) { return new Db2PartitionTablespaceMatcher(TablespacePropMatcher); }
        public virtual IMatcher CreateDb2PctfreeMatcher(IMatcher ValuePropMatcher) { return new Db2PctfreeMatcher(ValuePropMatcher); }
        /// <summary>
        /// Both children are sequence matchers with different element types, SqlOrderDirection then
        /// Db2PartitionElement, so the compiler catches a swap here, unlike calls whose arguments
        /// share a type.
        /// </summary>
        public virtual IMatcher CreateDb2RangePartitionSpecMatcher(ISeqMatcher<SqlOrderDirection> PartitionExpressionPropMatcher, ISeqMatcher<Db2PartitionElement> PartitionElementPropMatcher) { return new Db2RangePartitionSpecMatcher(PartitionExpressionPropMatcher, PartitionElementPropMatcher); }
        public virtual IMatcher CreateDb2ReplicatedMatcher() { return new Db2ReplicatedMatcher(); }
        public virtual IMatcher CreateDb2SecurityPolicyMatcher(IMatcher PolicyNamePropMatcher) { return new Db2SecurityPolicyMatcher(PolicyNamePropMatcher); }
        /// <summary>
        /// The sequence-generator option is an IMatcher and the comma an OptionMatcher, forwarded
        /// in that order.
        /// </summary>
        public virtual IMatcher CreateDb2SequenceGeneratorElementMatcher(IMatcher SequenceGeneratorOptionPropMatcher, OptionMatcher CommaPropMatcher) { return new Db2SequenceGeneratorElementMatcher(SequenceGeneratorOptionPropMatcher, CommaPropMatcher); }
        /// <summary>
        /// Takes an element sequence typed Db2SequenceKeySpecElement, then an allow/disallow
        /// IMatcher, then a Pctfree OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2SequenceKeySpecMatcher(ISeqMatcher<Db2SequenceKeySpecElement> ElementsPropMatcher, IMatcher AllowDisallowPropMatcher, OptionMatcher PctfreePropMatcher) { return new Db2SequenceKeySpecMatcher(ElementsPropMatcher, AllowDisallowPropMatcher, PctfreePropMatcher); }
        /// <summary>
        /// Takes five children: column name, starting bound, a constant OptionMatcher, ending
        /// bound, and a second constant typed as plain IMatcher. Four of the five are IMatcher, so
        /// only position keeps the starting and ending pairs apart.
        /// </summary>
        public virtual IMatcher CreateDb2SequenceKeySpecElementMatcher(IMatcher ColumnNamePropMatcher, IMatcher SequenceStartingPropMatcher, OptionMatcher ConstantPropMatcher, IMatcher SequenceEndingPropMatcher, IMatcher Constant2PropMatcher) { return new Db2SequenceKeySpecElementMatcher(ColumnNamePropMatcher, SequenceStartingPropMatcher, ConstantPropMatcher, SequenceEndingPropMatcher, Constant2PropMatcher); }
        public virtual IMatcher CreateDb2StartingClauseMatcher(OptionMatcher FromPropMatcher) { return new Db2StartingClauseMatcher(FromPropMatcher); }
        /// <summary>
        /// The value slot is typed ChoiceMatcher. The sequence in the next creator is typed to the
        /// node kind this matcher builds.
        /// </summary>
        public virtual IMatcher CreateDb2StartingEndingClauseElementMatcher(ChoiceMatcher ValuePropMatcher) { return new Db2StartingEndingClauseElementMatcher(ValuePropMatcher); }
        /// <summary>
        /// Takes five children. Lpar, Rpar, hash space and inclusive/exclusive keyword are all
        /// OptionMatcher, with the Db2StartingEndingClauseElement sequence second.
        /// </summary>
        public virtual IMatcher CreateDb2StartingEndingOptionsMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<Db2StartingEndingClauseElement> ElementsPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher HashSpacePropMatcher, OptionMatcher InclusiveExclusiveKeywordPropMatcher) { return new Db2StartingEndingOptionsMatcher(LparPropMatcher, ElementsPropMatcher, RparPropMatcher, HashSpacePropMatcher, InclusiveExclusiveKeywordPropMatcher); }
        /// <summary>
        /// The keyword is an OptionMatcher, followed by a sequence typed Db2TablespaceDefinition,
        /// then the No and Cycle OptionMatcher values.
        /// </summary>
        public virtual IMatcher CreateDb2TablespaceClauseMatcher(OptionMatcher KeywordPropMatcher, ISeqMatcher<Db2TablespaceDefinition> TablespaceDefinitionPropMatcher, OptionMatcher NoPropMatcher, OptionMatcher CyclePropMatcher) { return new Db2TablespaceClauseMatcher(KeywordPropMatcher, TablespaceDefinitionPropMatcher, NoPropMatcher, CyclePropMatcher); }
        public virtual IMatcher CreateDb2TablespaceDatabaseOptionMatcher(IMatcher DatabaseNamePropMatcher) { return new Db2TablespaceDatabaseOptionMatcher(DatabaseNamePropMatcher); }
        /// <summary>
        /// The database option comes first as an OptionMatcher. The tablespace name is the required
        /// IMatcher that follows it.
        /// </summary>
        public virtual IMatcher CreateDb2TablespaceDefinitionMatcher(OptionMatcher DatabaseOptionPropMatcher, IMatcher TablespaceNamePropMatcher) { return new Db2TablespaceDefinitionMatcher(DatabaseOptionPropMatcher, TablespaceNamePropMatcher); }
        public virtual IMatcher CreateDb2ValueCompressionMatcher() { return new Db2ValueCompressionMatcher(); }
        public virtual IMatcher CreateDb2ValuesMatcher() { return new Db2ValuesMatcher(); }
        /// <summary>
        /// Not and CARDINALITY are both OptionMatcher, so their order rests on the call site alone.
        /// </summary>
        public virtual IMatcher CreateDb2VolatileOptionMatcher(OptionMatcher NotPropMatcher, OptionMatcher CARDINALITYPropMatcher) { return new Db2VolatileOptionMatcher(NotPropMatcher, CARDINALITYPropMatcher); }
        public virtual IMatcher CreateDb2WithRestrictOnDropMatcher() { return new Db2WithRestrictOnDropMatcher(); }
        /// <summary>
        /// The as-subquery IMatcher is followed by a copy-options sequence typed
        /// SqlTableLikeClauseOption.
        /// </summary>
        public virtual IMatcher CreateDb2AsResultTableMatcher(IMatcher AsSubqueryClausePropMatcher, ISeqMatcher<SqlTableLikeClauseOption> CopyOptionsPropMatcher) { return new Db2AsResultTableMatcher(AsSubqueryClausePropMatcher, CopyOptionsPropMatcher); }
        public virtual IMatcher CreateDb2BusinessTimeWithoutOverlapsMatcher(OptionMatcher CommaPropMatcher) { return new Db2BusinessTimeWithoutOverlapsMatcher(CommaPropMatcher); }
        public virtual IMatcher CreateDb2CcsiClauseMatcher(ChoiceMatcher KeywordPropMatcher) { return new Db2CcsiClauseMatcher(KeywordPropMatcher); }
        /// <summary>
        /// Both children are OptionMatcher, search condition before functional dependency.
        /// </summary>
        public virtual IMatcher CreateDb2CheckConstraintDefinitionMatcher(OptionMatcher SearchConditionPropMatcher, OptionMatcher FunctionalDependencyPropMatcher) { return new Db2CheckConstraintDefinitionMatcher(SearchConditionPropMatcher, FunctionalDependencyPropMatcher); }
        public virtual IMatcher CreateDb2DataInitiallyDeferredMatcher() { return new Db2DataInitiallyDeferredMatcher(); }
        public virtual IMatcher CreateDb2DefinitionOnlyMatcher() { return new Db2DefinitionOnlyMatcher(); }
        public virtual IMatcher CreateDb2ForStringSubtypeDataMatcher(IMatcher StringSubtypePropMatcher) { return new Db2ForStringSubtypeDataMatcher(StringSubtypePropMatcher); }
        public virtual IMatcher CreateDb2HierarchyMatcher(IMatcher HierarchyNamePropMatcher) { return new Db2HierarchyMatcher(HierarchyNamePropMatcher); }
        public virtual IMatcher CreateDb2MaintainedByMatcher(IMatcher KeywordPropMatcher) { return new Db2MaintainedByMatcher(KeywordPropMatcher); }
        /// <summary>
        /// As-subquery and refreshable-table are both IMatcher, in that order. The add-materialized
        /// creator near the top takes the same two as its last pair.
        /// </summary>
        public virtual IMatcher CreateDb2MaterializedQueryDefinitionMatcher(IMatcher AsSubqueryPropMatcher, IMatcher RefreshableTablePropMatcher) { return new Db2MaterializedQueryDefinitionMatcher(AsSubqueryPropMatcher, RefreshableTablePropMatcher); }
        /// <summary>
        /// The type name is an IMatcher and the typed-table option an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2OfTypeNameMatcher(IMatcher UserDefinedTypeNamePropMatcher, OptionMatcher TypedTableOptionPropMatcher) { return new Db2OfTypeNameMatcher(UserDefinedTypeNamePropMatcher, TypedTableOptionPropMatcher); }
        /// <summary>
        /// Lpar and Rpar bracket the column-name IMatcher and the UNCHECKED OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2OIDColumnDefinitionMatcher(OptionMatcher LparPropMatcher, IMatcher ColumnNamePropMatcher, OptionMatcher UNCHECKEDPropMatcher, OptionMatcher RparPropMatcher) { return new Db2OIDColumnDefinitionMatcher(LparPropMatcher, ColumnNamePropMatcher, UNCHECKEDPropMatcher, RparPropMatcher); }
        /// <summary>
        /// The time definition and the begin/end column names are both IMatcher, passed in that
        /// order.
        /// </summary>
        public virtual IMatcher CreateDb2PeriodDefinitionMatcher(IMatcher TimeDefinitionPropMatcher, IMatcher BeginEndColumnNamesPropMatcher) { return new Db2PeriodDefinitionMatcher(TimeDefinitionPropMatcher, BeginEndColumnNamesPropMatcher); }
        /// <summary>
        /// Takes one options sequence typed Db2RefreshableTableOption. The two single-child
        /// creators after it build matchers of other concrete types.
        /// </summary>
        public virtual IMatcher CreateDb2RefreshableTableMatcher(ISeqMatcher<Db2RefreshableTableOption> OptionsPropMatcher) { return new Db2RefreshableTableMatcher(OptionsPropMatcher); }
        public virtual IMatcher CreateDb2RefreshableTableMaintainedByMatcher(IMatcher MaintainedByPropMatcher) { return new Db2RefreshableTableMaintainedByMatcher(MaintainedByPropMatcher); }
        public virtual IMatcher CreateDb2RefreshableTableOptimizationMatcher(IMatcher OptimizationPropMatcher) { return new Db2RefreshableTableOptimizationMatcher(OptimizationPropMatcher); }
        public virtual IMatcher CreateDb2RefreshDeferredImmediateMatcher(IMatcher KeywordPropMatcher) { return new Db2RefreshDeferredImmediateMatcher(KeywordPropMatcher); }
        /// <summary>
        /// The column-name list is an OptionMatcher and the second table name an IMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2StagingTableDefinitionMatcher(OptionMatcher ColumnNameListPropMatcher, IMatcher TableName2PropMatcher) { return new Db2StagingTableDefinitionMatcher(ColumnNameListPropMatcher, TableName2PropMatcher); }
        public virtual IMatcher CreateDb2SummaryMatcher() { return new Db2SummaryMatcher(); }
        /// <summary>
        /// Constraint is the only plain IMatcher, placed between the Lpar and Rpar OptionMatcher
        /// children.
        /// </summary>
        public virtual IMatcher CreateDb2TypedElementConstraintMatcher(OptionMatcher LparPropMatcher, IMatcher ConstraintPropMatcher, OptionMatcher RparPropMatcher) { return new Db2TypedElementConstraintMatcher(LparPropMatcher, ConstraintPropMatcher, RparPropMatcher); }
        public virtual IMatcher CreateDb2UnderClauseMatcher(IMatcher SupertableNamePropMatcher) { return new Db2UnderClauseMatcher(SupertableNamePropMatcher); }
        /// <summary>
        /// Takes four children. The column-options sequence is typed to the interface
        /// ISqlColumnDefinitionOption and comes third, after Lpar and the column name.
        /// </summary>
        public virtual IMatcher CreateDb2WithOptionsMatcher(OptionMatcher LparPropMatcher, IMatcher ColumnNamePropMatcher, ISeqMatcher<ISqlColumnDefinitionOption> ColumnOptionsPropMatcher, OptionMatcher RparPropMatcher) { return new Db2WithOptionsMatcher(LparPropMatcher, ColumnNamePropMatcher, ColumnOptionsPropMatcher, RparPropMatcher); }
        public virtual IMatcher CreateDb2WithReplaceMatcher() { return new Db2WithReplaceMatcher(); }
        /// <summary>
        /// The start-options sequence is typed SqlStartOption and precedes the type IMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2CreateDistinctTypeStartMatcher(ISeqMatcher<SqlStartOption> StartOptionsPropMatcher, IMatcher TypePropMatcher) { return new Db2CreateDistinctTypeStartMatcher(StartOptionsPropMatcher, TypePropMatcher); }
        public virtual IMatcher CreateDb2WithComparisonsOptionMatcher() { return new Db2WithComparisonsOptionMatcher(); }
        public virtual IMatcher CreateDb2ColumnOptionReadOnlyMatcher() { return new Db2ColumnOptionReadOnlyMatcher(); }
        /// <summary>
        /// Type name first, view definition second, both IMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2OfTypeViewDefinitionMatcher(IMatcher TypeNamePropMatcher, IMatcher ViewDefinitionPropMatcher) { return new Db2OfTypeViewDefinitionMatcher(TypeNamePropMatcher, ViewDefinitionPropMatcher); }
        /// <summary>
        /// Takes five children, with the OID column definition as the only plain IMatcher. The four
        /// OptionMatcher values (Lpar, comma, with-options, Rpar) must keep this order, since the
        /// compiler cannot tell them apart.
        /// </summary>
        public virtual IMatcher CreateDb2RootViewDefinitionMatcher(OptionMatcher LparPropMatcher, IMatcher OIDColumnDefinitionPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher Db2WithOptionsPropMatcher, OptionMatcher RparPropMatcher) { return new Db2RootViewDefinitionMatcher(LparPropMatcher, OIDColumnDefinitionPropMatcher, CommaPropMatcher, Db2WithOptionsPropMatcher, RparPropMatcher); }
        /// <summary>
        /// The under clause is the only plain IMatcher and comes first. The Lpar, with-options,
        /// Rpar and EXTEND OptionMatcher values follow in a fixed order.
        /// </summary>
        public virtual IMatcher CreateDb2SubViewDefinitionMatcher(IMatcher UnderClausePropMatcher, OptionMatcher LparPropMatcher, OptionMatcher Db2WithOptionsPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher EXTENDPropMatcher) { return new Db2SubViewDefinitionMatcher(UnderClausePropMatcher, LparPropMatcher, Db2WithOptionsPropMatcher, RparPropMatcher, EXTENDPropMatcher); }
        public virtual IMatcher CreateDb2WithRowMovementMatcher(OptionMatcher NoPropMatcher) { return new Db2WithRowMovementMatcher(NoPropMatcher); }
        /// <summary>
        /// Takes six children: five OptionMatcher values (data, type, to, row, of) and then the
        /// name IMatcher. This is the longest run of same-typed arguments in the class, so their
        /// order depends on the call site alone.
        /// </summary>
        public virtual IMatcher CreateDb2AnchoredDataTypeMatcher(OptionMatcher DataPropMatcher, OptionMatcher TypePropMatcher, OptionMatcher ToPropMatcher, OptionMatcher RowPropMatcher, OptionMatcher OfPropMatcher, IMatcher NamePropMatcher) { return new Db2AnchoredDataTypeMatcher(DataPropMatcher, TypePropMatcher, ToPropMatcher, RowPropMatcher, OfPropMatcher, NamePropMatcher); }
        /// <summary>
        /// The data type is a plain IMatcher. The expression and the second data type are
        /// OptionMatcher values after it.
        /// </summary>
        public virtual IMatcher CreateDb2ArrayDataTypeMatcher(IMatcher DataTypePropMatcher, OptionMatcher ExprPropMatcher, OptionMatcher DataType2PropMatcher) { return new Db2ArrayDataTypeMatcher(DataTypePropMatcher, ExprPropMatcher, DataType2PropMatcher); }
        /// <summary>
        /// The source data type is the only IMatcher. Not, Null, Check and check condition follow
        /// as four OptionMatcher values.
        /// </summary>
        public virtual IMatcher CreateDb2DistinctDataTypeMatcher(IMatcher SourceDataTypePropMatcher, OptionMatcher NotPropMatcher, OptionMatcher NullPropMatcher, OptionMatcher CheckPropMatcher, OptionMatcher CheckConditionPropMatcher) { return new Db2DistinctDataTypeMatcher(SourceDataTypePropMatcher, NotPropMatcher, NullPropMatcher, CheckPropMatcher, CheckConditionPropMatcher); }
        /// <summary>
        /// Size and CCSI clause are both OptionMatcher, so swapping them compiles.
        /// </summary>
        public virtual IMatcher CreateDb2GraphicTypeMatcher(OptionMatcher SizePropMatcher, OptionMatcher CcsiClausePropMatcher) { return new Db2GraphicTypeMatcher(SizePropMatcher, CcsiClausePropMatcher); }
        public virtual IMatcher CreateDb2LengthUnitMatcher(IMatcher KeywordPropMatcher) { return new Db2LengthUnitMatcher(KeywordPropMatcher); }
        public virtual IMatcher CreateDb2LongDataTypeMatcher(IMatcher DataTypePropMatcher) { return new Db2LongDataTypeMatcher(DataTypePropMatcher); }
        /// <summary>
        /// Takes a column sequence typed Db2Column. The column-list and include-columns creators
        /// further down take a sequence of the same element type.
        /// </summary>
        public virtual IMatcher CreateDb2ParenthesizedTypedColumnListMatcher(ISeqMatcher<Db2Column> ColumnsPropMatcher) { return new Db2ParenthesizedTypedColumnListMatcher(ColumnsPropMatcher); }
        public virtual IMatcher CreateDb2RefTypeMatcher(IMatcher TypeNamePropMatcher) { return new Db2RefTypeMatcher(TypeNamePropMatcher); }
        /// <summary>
        /// The row type must be a ChoiceMatcher, the same restriction as the other ChoiceMatcher
        /// slots in this class.
        /// </summary>
        public virtual IMatcher CreateDb2RowDataTypeMatcher(ChoiceMatcher RowTypePropMatcher) { return new Db2RowDataTypeMatcher(RowTypePropMatcher); }
        /// <summary>
        /// SYSPROC and Dot are both OptionMatcher, passed in that order.
        /// </summary>
        public virtual IMatcher CreateDb2SecurityLabelTypeMatcher(OptionMatcher SYSPROCPropMatcher, OptionMatcher DotPropMatcher) { return new Db2SecurityLabelTypeMatcher(SYSPROCPropMatcher, DotPropMatcher); }
        public virtual IMatcher CreateDb2TableTypeAnchoredMatcher(IMatcher AnchoredTypePropMatcher) { return new Db2TableTypeAnchoredMatcher(AnchoredTypePropMatcher); }
        public virtual IMatcher CreateDb2TableTypeElementOfMatcher(IMatcher ElementOfPropMatcher) { return new Db2TableTypeElementOfMatcher(ElementOfPropMatcher); }
        public virtual IMatcher CreateDb2TableTypeNameMatcher(IMatcher NamePropMatcher) { return new Db2TableTypeNameMatcher(NamePropMatcher); }
        /// <summary>
        /// Type name before data type, both IMatcher; the order can't be checked by type.
        /// </summary>
        public virtual IMatcher CreateDb2TypeDeclarationMatcher(IMatcher TypeNamePropMatcher, IMatcher DataTypePropMatcher) { return new Db2TypeDeclarationMatcher(TypeNamePropMatcher, DataTypePropMatcher); }
        public virtual IMatcher CreateDb2AllArgumentMatcher() { return new Db2AllArgumentMatcher(); }
        /// <summary>
        /// Name and string value are IMatcher values, followed by an options sequence typed to
        /// ISqlTableFactorOption. The lateral, nested-table, table-function and external-table
        /// creators below take a sequence of the same type.
        /// </summary>
        public virtual IMatcher CreateDb2AnalyzeTableFactorMatcher(IMatcher NamePropMatcher, IMatcher StringValuePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher) { return new Db2AnalyzeTableFactorMatcher(NamePropMatcher, StringValuePropMatcher, OptionsPropMatcher); }
        /// <summary>
        /// All three children are OptionMatcher: the Aas child, correlation name, column-name list.
        /// </summary>
        public virtual IMatcher CreateDb2AsCorrelationNameMatcher(OptionMatcher AasPropMatcher, OptionMatcher CorrelationNamePropMatcher, OptionMatcher ColumnNameListPropMatcher) { return new Db2AsCorrelationNameMatcher(AasPropMatcher, CorrelationNamePropMatcher, ColumnNameListPropMatcher); }
        public virtual IMatcher CreateDb2AtomicOptionMatcher(OptionMatcher NotPropMatcher) { return new Db2AtomicOptionMatcher(NotPropMatcher); }
        /// <summary>
        /// Keyword first, name second, both plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2BoolStyleOptionMatcher(IMatcher KeywordPropMatcher, IMatcher NamePropMatcher) { return new Db2BoolStyleOptionMatcher(KeywordPropMatcher, NamePropMatcher); }
        public virtual IMatcher CreateDb2BuildMissingIndexesMatcher() { return new Db2BuildMissingIndexesMatcher(); }
        public virtual IMatcher CreateDb2ByRefMatcher() { return new Db2ByRefMatcher(); }
        /// <summary>
        /// The MULTIPLIER OptionMatcher precedes the numeric-constant IMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2CardinalityClauseMatcher(OptionMatcher MULTIPLIERPropMatcher, IMatcher NumericConstantPropMatcher) { return new Db2CardinalityClauseMatcher(MULTIPLIERPropMatcher, NumericConstantPropMatcher); }
        public virtual IMatcher CreateDb2CardinalityOptionMatcher(IMatcher LiteralPropMatcher) { return new Db2CardinalityOptionMatcher(LiteralPropMatcher); }
        /// <summary>
        /// The column name is required as IMatcher. The column data type is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2ColumnMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher ColumnDataTypePropMatcher) { return new Db2ColumnMatcher(ColumnNamePropMatcher, ColumnDataTypePropMatcher); }
        public virtual IMatcher CreateDb2ColumnDelimiterOptionMatcher(IMatcher NamePropMatcher) { return new Db2ColumnDelimiterOptionMatcher(NamePropMatcher); }
        public virtual IMatcher CreateDb2ColumnListMatcher(ISeqMatcher<Db2Column> ColumnNamesPropMatcher) { return new Db2ColumnListMatcher(ColumnNamesPropMatcher); }
        /// <summary>
        /// Takes an atomic-option OptionMatcher, a statement sequence typed ISqlStatement, then
        /// exception and end-label OptionMatcher values.
        /// </summary>
        public virtual IMatcher CreateDb2CompoundStatMatcher(OptionMatcher AtomicOptionPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher, OptionMatcher ExceptionPropMatcher, OptionMatcher EndLabelNamePropMatcher) { return new Db2CompoundStatMatcher(AtomicOptionPropMatcher, StatementsPropMatcher, ExceptionPropMatcher, EndLabelNamePropMatcher); }
        public virtual IMatcher CreateDb2CompressOptionMatcher(IMatcher OptionValuePropMatcher) { return new Db2CompressOptionMatcher(OptionValuePropMatcher); }
        /// <summary>
        /// The literal IMatcher is followed by a sequence typed Db2ConditionInformationItem, the
        /// node kind the next creator builds.
        /// </summary>
        public virtual IMatcher CreateDb2ConditionInformationMatcher(IMatcher LiteralPropMatcher, ISeqMatcher<Db2ConditionInformationItem> SeqValuePropMatcher) { return new Db2ConditionInformationMatcher(LiteralPropMatcher, SeqValuePropMatcher); }
        /// <summary>
        /// Variable name first, keyword second. The statement-information creator further down has
        /// the same two-IMatcher shape.
        /// </summary>
        public virtual IMatcher CreateDb2ConditionInformationItemMatcher(IMatcher VariableNamePropMatcher, IMatcher KeywordPropMatcher) { return new Db2ConditionInformationItemMatcher(VariableNamePropMatcher, KeywordPropMatcher); }
        public virtual IMatcher CreateDb2ContainerOptionMatcher(IMatcher ContainerPropMatcher) { return new Db2ContainerOptionMatcher(ContainerPropMatcher); }
        /// <summary>
        /// The condition values are a sequence typed Db2SpecificContinueValue, followed by a within
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2ContinueHandlerMatcher(ISeqMatcher<Db2SpecificContinueValue> ConditionValuePropMatcher, OptionMatcher WithinPropMatcher) { return new Db2ContinueHandlerMatcher(ConditionValuePropMatcher, WithinPropMatcher); }
        public virtual IMatcher CreateDb2CrInStringOptionMatcher(IMatcher ValuePropMatcher) { return new Db2CrInStringOptionMatcher(ValuePropMatcher); }
        public virtual IMatcher CreateDb2CtrlCharsOptionMatcher(IMatcher ValuePropMatcher) { return new Db2CtrlCharsOptionMatcher(ValuePropMatcher); }
        /// <summary>
        /// The insert child is an IMatcher and the isolation clause an OptionMatcher. The
        /// insert-statement creator further down puts its isolation clause last as well.
        /// </summary>
        public virtual IMatcher CreateDb2DataInsertStatementMatcher(IMatcher InsertPropMatcher, OptionMatcher IsolationClausePropMatcher) { return new Db2DataInsertStatementMatcher(InsertPropMatcher, IsolationClausePropMatcher); }
        public virtual IMatcher CreateDb2DataObjectOptionMatcher(IMatcher NamePropMatcher) { return new Db2DataObjectOptionMatcher(NamePropMatcher); }
        /// <summary>
        /// One of a run of single-name creators (date delim, date format, date style, datetime
        /// delim and more). All share the same IMatcher parameter shape, so the method name alone
        /// chooses the concrete type.
        /// </summary>
        public virtual IMatcher CreateDb2DateDelimOptionMatcher(IMatcher NamePropMatcher) { return new Db2DateDelimOptionMatcher(NamePropMatcher); }
        public virtual IMatcher CreateDb2DateFormatOptionMatcher(IMatcher NamePropMatcher) { return new Db2DateFormatOptionMatcher(NamePropMatcher); }
        public virtual IMatcher CreateDb2DateStyleOptionMatcher(IMatcher NamePropMatcher) { return new Db2DateStyleOptionMatcher(NamePropMatcher); }
        public virtual IMatcher CreateDb2DateTimeDelimOptionMatcher(IMatcher NamePropMatcher) { return new Db2DateTimeDelimOptionMatcher(NamePropMatcher); }
        public virtual IMatcher CreateDb2DateTimeExpressionMatcher(IMatcher DateTimePropMatcher) { return new Db2DateTimeExpressionMatcher(DateTimePropMatcher); }
        public virtual IMatcher CreateDb2DecimalCharacterOptionMatcher(IMatcher NamePropMatcher) { return new Db2DecimalCharacterOptionMatcher(NamePropMatcher); }
        public virtual IMatcher CreateDb2DecimalDelimOptionMatcher(IMatcher NamePropMatcher) { return new Db2DecimalDelimOptionMatcher(NamePropMatcher); }
        public virtual IMatcher CreateDb2DecPlusBlankOptionMatcher(IMatcher ValuePropMatcher) { return new Db2DecPlusBlankOptionMatcher(ValuePropMatcher); }
        /// <summary>
        /// Takes seven children. Six are OptionMatcher (from clause, correlation clause, include
        /// columns, assignment clause, where, using), and the update-options sequence typed
        /// SqlUpdateOption sits sixth. Only position tells the OptionMatcher children apart.
        /// </summary>
        public virtual IMatcher CreateDb2DeleteStatementMatcher(OptionMatcher FromClausePropMatcher, OptionMatcher CorrelationClausePropMatcher, OptionMatcher IncludeColumnsPropMatcher, OptionMatcher AssignmentClausePropMatcher, OptionMatcher WherePropMatcher, ISeqMatcher<SqlUpdateOption> UpdateOptionsPropMatcher, OptionMatcher UsingPropMatcher) { return new Db2DeleteStatementMatcher(FromClausePropMatcher, CorrelationClausePropMatcher, IncludeColumnsPropMatcher, AssignmentClausePropMatcher, WherePropMatcher, UpdateOptionsPropMatcher, UsingPropMatcher); }
        public virtual IMatcher CreateDb2DelimiterOptionMatcher(IMatcher NamePropMatcher) { return new Db2DelimiterOptionMatcher(NamePropMatcher); }
        public virtual IMatcher CreateDb2ElementOfMatcher(IMatcher ArrayTypeNamePropMatcher) { return new Db2ElementOfMatcher(ArrayTypeNamePropMatcher); }
        public virtual IMatcher CreateDb2ElseIgnoreMatcher() { return new Db2ElseIgnoreMatcher(); }
        public virtual IMatcher CreateDb2EncodingOptionMatcher(IMatcher ValuePropMatcher) { return new Db2EncodingOptionMatcher(ValuePropMatcher); }
        public virtual IMatcher CreateDb2ExecuteBodyForClauseMatcher(IMatcher ValuePropMatcher) { return new Db2ExecuteBodyForClauseMatcher(ValuePropMatcher); }
        /// <summary>
        /// Takes five children: file name, a correlation-name OptionMatcher, column definition or
        /// like clause, an importing-options sequence typed Db2ImportingOption, and a table-factor
        /// options sequence. The two sequences have different element types, so swapping them fails
        /// to compile.
        /// </summary>
        public virtual IMatcher CreateDb2ExternalTableReferenceMatcher(IMatcher FileNamePropMatcher, OptionMatcher CorrelationNamePropMatcher, IMatcher ColumndDefinitionOrLikeClausePropMatcher, ISeqMatcher<Db2ImportingOption> ImportingOptionsPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher) { return new Db2ExternalTableReferenceMatcher(FileNamePropMatcher, CorrelationNamePropMatcher, ColumndDefinitionOrLikeClausePropMatcher, ImportingOptionsPropMatcher, OptionsPropMatcher); }
        public virtual IMatcher CreateDb2FileNameOptionMatcher(IMatcher NamePropMatcher) { return new Db2FileNameOptionMatcher(NamePropMatcher); }
        public virtual IMatcher CreateDb2FillRecordOptionMatcher(IMatcher ModePropMatcher) { return new Db2FillRecordOptionMatcher(ModePropMatcher); }
        /// <summary>
        /// Keyword first, mode second, both IMatcher. Several later option creators (ignore-zero,
        /// include-header, truncate-string) use the same keyword-then-mode pair.
        /// </summary>
        public virtual IMatcher CreateDb2FormatFileFormatOptionMatcher(IMatcher KeywordPropMatcher, IMatcher ModePropMatcher) { return new Db2FormatFileFormatOptionMatcher(KeywordPropMatcher, ModePropMatcher); }
        /// <summary>
        /// The system-time, first-value and second-value children are all IMatcher, forwarded in
        /// that fixed order.
        /// </summary>
        public virtual IMatcher CreateDb2ForPeriodClauseMatcher(IMatcher SystemTimePropMatcher, IMatcher Value1PropMatcher, IMatcher Value2PropMatcher) { return new Db2ForPeriodClauseMatcher(SystemTimePropMatcher, Value1PropMatcher, Value2PropMatcher); }
        /// <summary>
        /// Both values must be ChoiceMatcher, first then second, so a swap compiles but changes the
        /// result.
        /// </summary>
        public virtual IMatcher CreateDb2FunctionalDependencyMatcher(ChoiceMatcher FirstValuePropMatcher, ChoiceMatcher SecondValuePropMatcher) { return new Db2FunctionalDependencyMatcher(FirstValuePropMatcher, SecondValuePropMatcher); }
        public virtual IMatcher CreateDb2IgnoreZeroTrimNullsOptionMatcher(IMatcher KeywordPropMatcher, IMatcher ModePropMatcher) { return new Db2IgnoreZeroTrimNullsOptionMatcher(KeywordPropMatcher, ModePropMatcher); }
        public virtual IMatcher CreateDb2ImportingOptionWithSeparatorMatcher(IMatcher ValuePropMatcher) { return new Db2ImportingOptionWithSeparatorMatcher(ValuePropMatcher); }
        /// <summary>
        /// Takes one item sequence typed Db2Column, the same element type as the column-list
        /// creators.
        /// </summary>
        public virtual IMatcher CreateDb2IncludeColumnsMatcher(ISeqMatcher<Db2Column> ItemsPropMatcher) { return new Db2IncludeColumnsMatcher(ItemsPropMatcher); }
        public virtual IMatcher CreateDb2IncludeHeaderColumnNamesOptionMatcher(IMatcher KeywordPropMatcher, IMatcher ModePropMatcher) { return new Db2IncludeHeaderColumnNamesOptionMatcher(KeywordPropMatcher, ModePropMatcher); }
        public virtual IMatcher CreateDb2IncludeHiddenOptionMatcher(IMatcher ModePropMatcher) { return new Db2IncludeHiddenOptionMatcher(ModePropMatcher); }
        public virtual IMatcher CreateDb2IncludeLongVarColumnsMatcher() { return new Db2IncludeLongVarColumnsMatcher(); }
        public virtual IMatcher CreateDb2InputSequenceMatcher() { return new Db2InputSequenceMatcher(); }
        /// <summary>
        /// Lateral and continue-handler are OptionMatcher values. The derived table is an IMatcher,
        /// and the options sequence is typed ISqlTableFactorOption.
        /// </summary>
        public virtual IMatcher CreateDb2LateralTableFactorMatcher(OptionMatcher LateralPropMatcher, OptionMatcher ContinueHandlerPropMatcher, IMatcher DerivedTablePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher) { return new Db2LateralTableFactorMatcher(LateralPropMatcher, ContinueHandlerPropMatcher, DerivedTablePropMatcher, OptionsPropMatcher); }
        public virtual IMatcher CreateDb2LfInStringOptionMatcher(IMatcher ModePropMatcher) { return new Db2LfInStringOptionMatcher(ModePropMatcher); }
        public virtual IMatcher CreateDb2LockRequestClauseMatcher(IMatcher KeywordPropMatcher) { return new Db2LockRequestClauseMatcher(KeywordPropMatcher); }
        public virtual IMatcher CreateDb2MaxErrorsOptionMatcher(IMatcher KeywordPropMatcher) { return new Db2MaxErrorsOptionMatcher(KeywordPropMatcher); }
        public virtual IMatcher CreateDb2MaxRowsOptionMatcher(IMatcher KeywordPropMatcher) { return new Db2MaxRowsOptionMatcher(KeywordPropMatcher); }
        /// <summary>
        /// The period clause is the only child and is an OptionMatcher. The update-specification
        /// creator below takes the same child first, followed by a set-clause list.
        /// </summary>
        public virtual IMatcher CreateDb2MergeDeleteSpecificationMatcher(OptionMatcher PeriodClausePropMatcher) { return new Db2MergeDeleteSpecificationMatcher(PeriodClausePropMatcher); }
        public virtual IMatcher CreateDb2MergeSignalStatementMatcher(IMatcher SignalStatPropMatcher) { return new Db2MergeSignalStatementMatcher(SignalStatPropMatcher); }
        /// <summary>
        /// Takes eight children, the most of any creator here: into, target, correlation name,
        /// using, search condition, merge operations, else-ignore, isolation level. Four are
        /// OptionMatcher, three are IMatcher, and merge operations is a sequence typed
        /// ISqlMergeMatchOperation; all are forwarded positionally without checks.
        /// </summary>
        public virtual IMatcher CreateDb2MergeStatementMatcher(OptionMatcher IntoPropMatcher, IMatcher TargetPropMatcher, OptionMatcher AsCorrelationNamePropMatcher, IMatcher MergeUsingPropMatcher, IMatcher SearchConditionPropMatcher, ISeqMatcher<ISqlMergeMatchOperation> MergeOperationPropMatcher, OptionMatcher ElseIgnorePropMatcher, OptionMatcher IsolationLevelPropMatcher) { return new Db2MergeStatementMatcher(IntoPropMatcher, TargetPropMatcher, AsCorrelationNamePropMatcher, MergeUsingPropMatcher, SearchConditionPropMatcher, MergeOperationPropMatcher, ElseIgnorePropMatcher, IsolationLevelPropMatcher); }
        /// <summary>
        /// The period-clause OptionMatcher is followed by a set-clause sequence typed SqlExpr.
        /// </summary>
        public virtual IMatcher CreateDb2MergeUpdateSpecificationMatcher(OptionMatcher PeriodClausePropMatcher, ISeqMatcher<SqlExpr> SetClauseListPropMatcher) { return new Db2MergeUpdateSpecificationMatcher(PeriodClausePropMatcher, SetClauseListPropMatcher); }
        public virtual IMatcher CreateDb2MeridianDelimOptionMatcher(IMatcher ValuePropMatcher) { return new Db2MeridianDelimOptionMatcher(ValuePropMatcher); }
        /// <summary>
        /// The query IMatcher is followed by an options sequence typed ISqlTableFactorOption.
        /// </summary>
        public virtual IMatcher CreateDb2NestedTableExpressionMatcher(IMatcher QueryPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher) { return new Db2NestedTableExpressionMatcher(QueryPropMatcher, OptionsPropMatcher); }
        public virtual IMatcher CreateDb2NoLogOptionMatcher(IMatcher ModePropMatcher) { return new Db2NoLogOptionMatcher(ModePropMatcher); }
        public virtual IMatcher CreateDb2NoWaitMatcher() { return new Db2NoWaitMatcher(); }
        /// <summary>
        /// Both children are IMatcher and are forwarded in their declared order.
        /// </summary>
        public virtual IMatcher CreateDb2NToNArgumentMatcher(IMatcher InitPropMatcher, IMatcher End_PropMatcher) { return new Db2NToNArgumentMatcher(InitPropMatcher, End_PropMatcher); }
        public virtual IMatcher CreateDb2NullValueOptionMatcher(IMatcher KeywordPropMatcher) { return new Db2NullValueOptionMatcher(KeywordPropMatcher); }
        public virtual IMatcher CreateDb2OrderOfTableDesignatorMatcher(IMatcher TableDesignatorPropMatcher) { return new Db2OrderOfTableDesignatorMatcher(TableDesignatorPropMatcher); }
        /// <summary>
        /// The parameter mode and name are OptionMatcher values before the required column-type
        /// IMatcher. The default clause is a trailing OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2ParameterDeclarationValueMatcher(OptionMatcher ParameterModePropMatcher, OptionMatcher NamePropMatcher, IMatcher ColumnTypePropMatcher, OptionMatcher DefaultClausePropMatcher) { return new Db2ParameterDeclarationValueMatcher(ParameterModePropMatcher, NamePropMatcher, ColumnTypePropMatcher, DefaultClausePropMatcher); }
        /// <summary>
        /// Takes a single item sequence typed SqlExpr, with no other children.
        /// </summary>
        public virtual IMatcher CreateDb2PartitionListMatcher(ISeqMatcher<SqlExpr> ItemsPropMatcher) { return new Db2PartitionListMatcher(ItemsPropMatcher); }
        public virtual IMatcher CreateDb2PartitionOptionMatcher(IMatcher ArgumentPropMatcher) { return new Db2PartitionOptionMatcher(ArgumentPropMatcher); }
        public virtual IMatcher CreateDb2ProcedureBodyMatcher(IMatcher StatPropMatcher) { return new Db2ProcedureBodyMatcher(StatPropMatcher); }
        /// <summary>
        /// Procedure name, parameter list and body are three IMatcher children in that order; the
        /// procedure-body creator just above builds a matcher of the body's node kind.
        /// </summary>
        public virtual IMatcher CreateDb2ProcedureDeclarationMatcher(IMatcher ProcedureNamePropMatcher, IMatcher ParameterListPropMatcher, IMatcher ProcedureBodyPropMatcher) { return new Db2ProcedureDeclarationMatcher(ProcedureNamePropMatcher, ParameterListPropMatcher, ProcedureBodyPropMatcher); }
        public virtual IMatcher CreateDb2QuotedNullOptionMatcher(IMatcher ModePropMatcher) { return new Db2QuotedNullOptionMatcher(ModePropMatcher); }
        /// <summary>
        /// Keyword first, value second, both IMatcher. The record-delimiter creator on the next
        /// line has the identical shape.
        /// </summary>
        public virtual IMatcher CreateDb2QuotedValueStringDelimiterOptionMatcher(IMatcher KeywordPropMatcher, IMatcher ValuePropMatcher) { return new Db2QuotedValueStringDelimiterOptionMatcher(KeywordPropMatcher, ValuePropMatcher); }
        public virtual IMatcher CreateDb2RecordDelimOptionMatcher(IMatcher KeywordPropMatcher, IMatcher ValuePropMatcher) { return new Db2RecordDelimOptionMatcher(KeywordPropMatcher, ValuePropMatcher); }
        public virtual IMatcher CreateDb2RemoteSourceOptionMatcher(IMatcher ModePropMatcher) { return new Db2RemoteSourceOptionMatcher(ModePropMatcher); }
        public virtual IMatcher CreateDb2RequiredQuotesOptionMatcher(IMatcher ModePropMatcher) { return new Db2RequiredQuotesOptionMatcher(ModePropMatcher); }
        public virtual IMatcher CreateDb2RequireMatchingIndexesMatcher() { return new Db2RequireMatchingIndexesMatcher(); }
        public virtual IMatcher CreateDb2SecuredWithSecurityMatcher(IMatcher SecurityLabelNamePropMatcher) { return new Db2SecuredWithSecurityMatcher(SecurityLabelNamePropMatcher); }
        /// <summary>
        /// The single data child is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2SkipLockedMatcher(OptionMatcher DataPropMatcher) { return new Db2SkipLockedMatcher(DataPropMatcher); }
        public virtual IMatcher CreateDb2SkipRowsOptionMatcher(IMatcher KeywordPropMatcher) { return new Db2SkipRowsOptionMatcher(KeywordPropMatcher); }
        public virtual IMatcher CreateDb2SocketBufSizeOptionMatcher(IMatcher LiteralPropMatcher) { return new Db2SocketBufSizeOptionMatcher(LiteralPropMatcher); }
        /// <summary>
        /// The value is an OptionMatcher, the string constant an IMatcher, the SQL code an
        /// OptionMatcher, and the integer constants a sequence typed SqlExpr.
        /// </summary>
        public virtual IMatcher CreateDb2SpecificContinueValueMatcher(OptionMatcher ValuePropMatcher, IMatcher StringConstPropMatcher, OptionMatcher SqlCodePropMatcher, ISeqMatcher<SqlExpr> IntegerConstantPropMatcher) { return new Db2SpecificContinueValueMatcher(ValuePropMatcher, StringConstPropMatcher, SqlCodePropMatcher, IntegerConstantPropMatcher); }
        /// <summary>
        /// The statement is a plain IMatcher and the semicolon an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2StatMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher) { return new Db2StatMatcher(StatPropMatcher, SemicolonPropMatcher); }
        public virtual IMatcher CreateDb2StatementInformationMatcher(IMatcher VariableNamePropMatcher, IMatcher KeywordPropMatcher) { return new Db2StatementInformationMatcher(VariableNamePropMatcher, KeywordPropMatcher); }
        public virtual IMatcher CreateDb2StrictNumericOptionMatcher(IMatcher ModePropMatcher) { return new Db2StrictNumericOptionMatcher(ModePropMatcher); }
        /// <summary>
        /// The function name is an IMatcher and the expression list a sequence typed SqlExpr.
        /// </summary>
        public virtual IMatcher CreateDb2TableFunctionExprMatcher(IMatcher FunctionNamePropMatcher, ISeqMatcher<SqlExpr> ExprPropMatcher) { return new Db2TableFunctionExprMatcher(FunctionNamePropMatcher, ExprPropMatcher); }
        /// <summary>
        /// The function expression IMatcher comes first, then a cardinality-clause OptionMatcher,
        /// then an options sequence typed ISqlTableFactorOption.
        /// </summary>
        public virtual IMatcher CreateDb2TableFunctionReferenceMatcher(IMatcher FunctionExpressionPropMatcher, OptionMatcher CardinalityClausePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher) { return new Db2TableFunctionReferenceMatcher(FunctionExpressionPropMatcher, CardinalityClausePropMatcher, OptionsPropMatcher); }
        public virtual IMatcher CreateDb2TimeDelimOptionMatcher(IMatcher ValuePropMatcher) { return new Db2TimeDelimOptionMatcher(ValuePropMatcher); }
        public virtual IMatcher CreateDb2TimeFormatOptionMatcher(IMatcher ValuePropMatcher) { return new Db2TimeFormatOptionMatcher(ValuePropMatcher); }
        /// <summary>
        /// Keyword then mode, both IMatcher, matching the other keyword-and-mode option creators.
        /// </summary>
        public virtual IMatcher CreateDb2TimeRoundNanosOrTimeExtraZerosOptionMatcher(IMatcher KeywordPropMatcher, IMatcher ModePropMatcher) { return new Db2TimeRoundNanosOrTimeExtraZerosOptionMatcher(KeywordPropMatcher, ModePropMatcher); }
        public virtual IMatcher CreateDb2TimestampFormatOptionMatcher(IMatcher ValuePropMatcher) { return new Db2TimestampFormatOptionMatcher(ValuePropMatcher); }
        public virtual IMatcher CreateDb2TrimBlanksOptionMatcher(IMatcher ModePropMatcher) { return new Db2TrimBlanksOptionMatcher(ModePropMatcher); }
        public virtual IMatcher CreateDb2TruncStringTrucateStringOptionMatcher(IMatcher KeywordPropMatcher, IMatcher ModePropMatcher) { return new Db2TruncStringTrucateStringOptionMatcher(KeywordPropMatcher, ModePropMatcher); }
        /// <summary>
        /// Table hierarchy and typed element are both OptionMatcher, in that order.
        /// </summary>
        public virtual IMatcher CreateDb2TypedTableOptionMatcher(OptionMatcher TableHierarchyPropMatcher, OptionMatcher TypedElementPropMatcher) { return new Db2TypedTableOptionMatcher(TableHierarchyPropMatcher, TypedElementPropMatcher); }
        public virtual IMatcher CreateDb2WaitForOutcomeMatcher() { return new Db2WaitForOutcomeMatcher(); }
        public virtual IMatcher CreateDb2WaitTimeSecMatcher(IMatcher TimeSecPropMatcher) { return new Db2WaitTimeSecMatcher(TimeSecPropMatcher); }
        public virtual IMatcher CreateDb2WithEmptyTableMatcher() { return new Db2WithEmptyTableMatcher(); }
        public virtual IMatcher CreateDb2WithIsolationLevelMatcher(IMatcher KeywordPropMatcher) { return new Db2WithIsolationLevelMatcher(KeywordPropMatcher); }
        /// <summary>
        /// The To and caller/client children are both OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2WithReturnMatcher(OptionMatcher ToPropMatcher, OptionMatcher CallerClientPropMatcher) { return new Db2WithReturnMatcher(ToPropMatcher, CallerClientPropMatcher); }
        /// <summary>
        /// The expression IMatcher is followed by a by-ref OptionMatcher. The
        /// regular-column-definition creator next takes the by-ref child in the same second
        /// position.
        /// </summary>
        public virtual IMatcher CreateDb2XmlPassingClauseExprMatcher(IMatcher ExpressionPropMatcher, OptionMatcher ByRefPropMatcher) { return new Db2XmlPassingClauseExprMatcher(ExpressionPropMatcher, ByRefPropMatcher); }
        /// <summary>
        /// Column definition, then by-ref OptionMatcher, then an element sequence typed
        /// SqlXmlRegularColumnDefinitionOption.
        /// </summary>
        public virtual IMatcher CreateDb2XmlRegularColumnDefinitionMatcher(IMatcher ColumnDefinitionPropMatcher, OptionMatcher ByRefPropMatcher, ISeqMatcher<SqlXmlRegularColumnDefinitionOption> ElementPropMatcher) { return new Db2XmlRegularColumnDefinitionMatcher(ColumnDefinitionPropMatcher, ByRefPropMatcher, ElementPropMatcher); }
        /// <summary>
        /// The In and Lpar OptionMatcher values precede a sequence typed Db2XmlSchemaElement, and
        /// Rpar closes the list.
        /// </summary>
        public virtual IMatcher CreateDb2AccordingToClauseMatcher(OptionMatcher InPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<Db2XmlSchemaElement> ElementsPropMatcher, OptionMatcher RparPropMatcher) { return new Db2AccordingToClauseMatcher(InPropMatcher, LparPropMatcher, ElementsPropMatcher, RparPropMatcher); }
        public virtual IMatcher CreateDb2ArrayFullSelectMatcher(IMatcher FullSelectPropMatcher) { return new Db2ArrayFullSelectMatcher(FullSelectPropMatcher); }
        public virtual IMatcher CreateDb2AttributeAccessMatcher(IMatcher AttributeNamePropMatcher) { return new Db2AttributeAccessMatcher(AttributeNamePropMatcher); }
        /// <summary>
        /// Expression IMatcher, Not OptionMatcher, keyword IMatcher. The cursor-predicate creator
        /// further down has the same three-part shape, so only the method chosen decides the
        /// concrete type.
        /// </summary>
        public virtual IMatcher CreateDb2BooleanPredicateMatcher(IMatcher ExprPropMatcher, OptionMatcher NotPropMatcher, IMatcher KeywordPropMatcher) { return new Db2BooleanPredicateMatcher(ExprPropMatcher, NotPropMatcher, KeywordPropMatcher); }
        public virtual IMatcher CreateDb2ConcatExprMatcher(IMatcher ExprPropMatcher, IMatcher Expr2PropMatcher) { return new Db2ConcatExprMatcher(ExprPropMatcher, Expr2PropMatcher); }
        public virtual IMatcher CreateDb2CurrentServerExprMatcher() { return new Db2CurrentServerExprMatcher(); }
        public virtual IMatcher CreateDb2CursorPredicateMatcher(IMatcher ExprPropMatcher, OptionMatcher NotPropMatcher, IMatcher KeywordPropMatcher) { return new Db2CursorPredicateMatcher(ExprPropMatcher, NotPropMatcher, KeywordPropMatcher); }
        public virtual IMatcher CreateDb2FormatJsonBsonMatcher(IMatcher KeywordPropMatcher) { return new Db2FormatJsonBsonMatcher(KeywordPropMatcher); }
        public virtual IMatcher CreateDb2FunctionCastExprMatcher(IMatcher FunctionNamePropMatcher, IMatcher ExprPropMatcher, IMatcher DatatypePropMatcher) { return new Db2FunctionCastExprMatcher(FunctionNamePropMatcher, ExprPropMatcher, DatatypePropMatcher); }
        /// <summary>
        /// The identifier is an IMatcher and the indicator parameter an OptionMatcher. The
        /// indicator creator next has these roles in reverse order.
        /// </summary>
        public virtual IMatcher CreateDb2HostParameterNameMatcher(IMatcher IdentifierPropMatcher, OptionMatcher IndicatorParameterPropMatcher) { return new Db2HostParameterNameMatcher(IdentifierPropMatcher, IndicatorParameterPropMatcher); }
        public virtual IMatcher CreateDb2IndicatorParameterMatcher(OptionMatcher IndicatorPropMatcher, IMatcher HostParameterNamePropMatcher) { return new Db2IndicatorParameterMatcher(IndicatorPropMatcher, HostParameterNamePropMatcher); }
        /// <summary>
        /// The expression IMatcher is followed by the Not and according-clause OptionMatcher
        /// values.
        /// </summary>
        public virtual IMatcher CreateDb2IsValidatedPredicateMatcher(IMatcher ExprPropMatcher, OptionMatcher NotPropMatcher, OptionMatcher AccordingClausePropMatcher) { return new Db2IsValidatedPredicateMatcher(ExprPropMatcher, NotPropMatcher, AccordingClausePropMatcher); }
        /// <summary>
        /// Takes five children. The JSON expression and the path expression are the two IMatcher
        /// values, first and third. Format, as-path-name and on-error are OptionMatcher values.
        /// </summary>
        public virtual IMatcher CreateDb2JsonExistsFunctionMatcher(IMatcher JsonExprPropMatcher, OptionMatcher FormatNodePropMatcher, IMatcher PathExpressionPropMatcher, OptionMatcher AsPathNamePropMatcher, OptionMatcher OnErrorNodePropMatcher) { return new Db2JsonExistsFunctionMatcher(JsonExprPropMatcher, FormatNodePropMatcher, PathExpressionPropMatcher, AsPathNamePropMatcher, OnErrorNodePropMatcher); }
        /// <summary>
        /// Expression first, then Is and Not OptionMatcher values, then the type-list IMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2OfDynamicTypeMatcher(IMatcher ExprPropMatcher, OptionMatcher IsPropMatcher, OptionMatcher NotPropMatcher, IMatcher TypeListPropMatcher) { return new Db2OfDynamicTypeMatcher(ExprPropMatcher, IsPropMatcher, NotPropMatcher, TypeListPropMatcher); }
        public virtual IMatcher CreateDb2OnErrorClauseMatcher(IMatcher KeywordPropMatcher) { return new Db2OnErrorClauseMatcher(KeywordPropMatcher); }
        public virtual IMatcher CreateDb2PreviousValueExprMatcher(IMatcher QualifedNamePropMatcher) { return new Db2PreviousValueExprMatcher(QualifedNamePropMatcher); }
        public virtual IMatcher CreateDb2RowChangeExpressionMatcher(IMatcher KeywordPropMatcher, IMatcher TableDesignatorPropMatcher) { return new Db2RowChangeExpressionMatcher(KeywordPropMatcher, TableDesignatorPropMatcher); }
        public virtual IMatcher CreateDb2SelectivityMatcher(IMatcher ExprPropMatcher, IMatcher LiteralExprPropMatcher) { return new Db2SelectivityMatcher(ExprPropMatcher, LiteralExprPropMatcher); }
        public virtual IMatcher CreateDb2TypeStringConstantExprMatcher(IMatcher ValuePropMatcher) { return new Db2TypeStringConstantExprMatcher(ValuePropMatcher); }
        /// <summary>
        /// The variable-name IMatcher precedes an attribute sequence typed Db2AttributeAccess, the
        /// node kind built by the attribute-access creator above.
        /// </summary>
        public virtual IMatcher CreateDb2VariableAttributeMatcher(IMatcher VariableNamePropMatcher, ISeqMatcher<Db2AttributeAccess> AttributesPropMatcher) { return new Db2VariableAttributeMatcher(VariableNamePropMatcher, AttributesPropMatcher); }
        public virtual IMatcher CreateDb2XmlExistsFunctionMatcher(IMatcher JsonExprPropMatcher, OptionMatcher PassingNodePropMatcher) { return new Db2XmlExistsFunctionMatcher(JsonExprPropMatcher, PassingNodePropMatcher); }
        /// <summary>
        /// By and Ref are OptionMatcher values. They come first here, ahead of an argument sequence
        /// typed Db2XQueryArgument.
        /// </summary>
        public virtual IMatcher CreateDb2XmlExistsPassingMatcher(OptionMatcher ByPropMatcher, OptionMatcher RefPropMatcher, ISeqMatcher<Db2XQueryArgument> ArgumentsPropMatcher) { return new Db2XmlExistsPassingMatcher(ByPropMatcher, RefPropMatcher, ArgumentsPropMatcher); }
        public virtual IMatcher CreateDb2XmlSchemaIdNameMatcher(IMatcher ValuePropMatcher) { return new Db2XmlSchemaIdNameMatcher(ValuePropMatcher); }
        public virtual IMatcher CreateDb2XmlSchemaNoNamespaceMatcher() { return new Db2XmlSchemaNoNamespaceMatcher(); }
        public virtual IMatcher CreateDb2XmlSchemaUriLocationValueMatcher(IMatcher KeywordPropMatcher, IMatcher ValuePropMatcher) { return new Db2XmlSchemaUriLocationValueMatcher(KeywordPropMatcher, ValuePropMatcher); }
        /// <summary>
        /// The value IMatcher is followed by a location-value OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2XmlSchemaUriNoNamespaceLocationMatcher(IMatcher ValuePropMatcher, OptionMatcher LocationValuePropMatcher) { return new Db2XmlSchemaUriNoNamespaceLocationMatcher(ValuePropMatcher, LocationValuePropMatcher); }
        /// <summary>
        /// The value expression and identifier IMatcher values come before the By and Ref
        /// OptionMatcher values, the reverse of the passing creator above.
        /// </summary>
        public virtual IMatcher CreateDb2XQueryArgumentMatcher(IMatcher ValueExpressionPropMatcher, IMatcher IdentifierPropMatcher, OptionMatcher ByPropMatcher, OptionMatcher RefPropMatcher) { return new Db2XQueryArgumentMatcher(ValueExpressionPropMatcher, IdentifierPropMatcher, ByPropMatcher, RefPropMatcher); }
        public virtual IMatcher CreateDb2ClientKeywordMatcher(IMatcher KeywordPropMatcher) { return new Db2ClientKeywordMatcher(KeywordPropMatcher); }
        public virtual IMatcher CreateDb2CurrentClientKeywordMatcher(IMatcher KeywordPropMatcher) { return new Db2CurrentClientKeywordMatcher(KeywordPropMatcher); }
        /// <summary>
        /// From here through the timezone creators, every creator takes no arguments except the
        /// locale one, which takes one child. Each call returns a new instance of its own concrete
        /// type.
        /// </summary>
        public virtual IMatcher CreateDb2CurrentDbpartitionnumMatcher() { return new Db2CurrentDbpartitionnumMatcher(); }
        public virtual IMatcher CreateDb2CurrentDecfloatRoundingModeMatcher() { return new Db2CurrentDecfloatRoundingModeMatcher(); }
        public virtual IMatcher CreateDb2CurrentDefaultTransformGroupMatcher() { return new Db2CurrentDefaultTransformGroupMatcher(); }
        public virtual IMatcher CreateDb2CurrentDegreeMatcher() { return new Db2CurrentDegreeMatcher(); }
        public virtual IMatcher CreateDb2CurrentExplainModeMatcher() { return new Db2CurrentExplainModeMatcher(); }
        public virtual IMatcher CreateDb2CurrentExplainSnapshotMatcher() { return new Db2CurrentExplainSnapshotMatcher(); }
        public virtual IMatcher CreateDb2CurrentFederatedAsynchronyMatcher() { return new Db2CurrentFederatedAsynchronyMatcher(); }
        public virtual IMatcher CreateDb2CurrentImplicitXmlparseOptionMatcher() { return new Db2CurrentImplicitXmlparseOptionMatcher(); }
        public virtual IMatcher CreateDb2CurrentIsolationMatcher() { return new Db2CurrentIsolationMatcher(); }
        /// <summary>
        /// The only creator in this run that takes a child: a single LcKeyword IMatcher passed
        /// straight through.
        /// </summary>
        public virtual IMatcher CreateDb2CurrentLocaleLcKeywordMatcher(IMatcher LcKeywordPropMatcher) { return new Db2CurrentLocaleLcKeywordMatcher(LcKeywordPropMatcher); }
        public virtual IMatcher CreateDb2CurrentLockTimeoutMatcher() { return new Db2CurrentLockTimeoutMatcher(); }
        public virtual IMatcher CreateDb2CurrentMaintainedTableMatcher() { return new Db2CurrentMaintainedTableMatcher(); }
        public virtual IMatcher CreateDb2CurrentMdcRolloutModeMatcher() { return new Db2CurrentMdcRolloutModeMatcher(); }
        public virtual IMatcher CreateDb2CurrentOptimizationProfileMatcher() { return new Db2CurrentOptimizationProfileMatcher(); }
        public virtual IMatcher CreateDb2CurrentPackagePathMatcher() { return new Db2CurrentPackagePathMatcher(); }
        public virtual IMatcher CreateDb2CurrentPathMatcher() { return new Db2CurrentPathMatcher(); }
        public virtual IMatcher CreateDb2CurrentQueryOptimizationMatcher() { return new Db2CurrentQueryOptimizationMatcher(); }
        public virtual IMatcher CreateDb2CurrentRefreshAgeMatcher() { return new Db2CurrentRefreshAgeMatcher(); }
        public virtual IMatcher CreateDb2CurrentSqlCcflagsMatcher() { return new Db2CurrentSqlCcflagsMatcher(); }
        public virtual IMatcher CreateDb2CurrentTemporalBusinessTimeMatcher() { return new Db2CurrentTemporalBusinessTimeMatcher(); }
        public virtual IMatcher CreateDb2CurrentTemporalSystemTimeMatcher() { return new Db2CurrentTemporalSystemTimeMatcher(); }
        public virtual IMatcher CreateDb2CurrentTimezoneMatcher() { return new Db2CurrentTimezoneMatcher(); }
        public virtual IMatcher CreateDb2CurrentUnderscoreServerMatcher() { return new Db2CurrentUnderscoreServerMatcher(); }
        public virtual IMatcher CreateDb2CurrentUnderscoreTimezoneMatcher() { return new Db2CurrentUnderscoreTimezoneMatcher(); }
        /// <summary>
        /// Parameterless; each call yields a new instance.
        /// </summary>
        public virtual IMatcher CreateDb2ControlActionMatcher() { return new Db2ControlActionMatcher(); }
        /// <summary>
        /// The object IMatcher comes first and the role-name IMatcher second.
        /// </summary>
        public virtual IMatcher CreateDb2RoleNameMatcher(IMatcher ObjectPropMatcher, IMatcher RoleNamePropMatcher) { return new Db2RoleNameMatcher(ObjectPropMatcher, RoleNamePropMatcher); }
        /// <summary>
        /// Takes five children, with the state code as the only IMatcher. The SQL state, value,
        /// escape and escape-character children around it are OptionMatcher values.
        /// </summary>
        public virtual IMatcher CreateDb2ErrorStateWithEscapeConditionMatcher(OptionMatcher SqlStatePropMatcher, OptionMatcher ValuePropMatcher, IMatcher StateCodePropMatcher, OptionMatcher EscapePropMatcher, OptionMatcher EscapeCharacterPropMatcher) { return new Db2ErrorStateWithEscapeConditionMatcher(SqlStatePropMatcher, ValuePropMatcher, StateCodePropMatcher, EscapePropMatcher, EscapeCharacterPropMatcher); }
        /// <summary>
        /// Shares the leading SQL-state, value and state-code children with the creator above, but
        /// ends with an expression IMatcher instead of escape options.
        /// </summary>
        public virtual IMatcher CreateDb2ErrorStateWithParenthesizedConditionMatcher(OptionMatcher SqlStatePropMatcher, OptionMatcher ValuePropMatcher, IMatcher StateCodePropMatcher, IMatcher ExprPropMatcher) { return new Db2ErrorStateWithParenthesizedConditionMatcher(SqlStatePropMatcher, ValuePropMatcher, StateCodePropMatcher, ExprPropMatcher); }
        public virtual IMatcher CreateDb2SpecificConditionNameMatcher(IMatcher ConditionNamePropMatcher) { return new Db2SpecificConditionNameMatcher(ConditionNamePropMatcher); }
        /// <summary>
        /// Takes one sequence typed SqlErrorStateCondition.
        /// </summary>
        public virtual IMatcher CreateDb2SpecificConditionSqlStateMatcher(ISeqMatcher<SqlErrorStateCondition> SqlStateBodyPropMatcher) { return new Db2SpecificConditionSqlStateMatcher(SqlStateBodyPropMatcher); }
        /// <summary>
        /// Column list and include columns are OptionMatcher values. The values child is the
        /// required IMatcher at the end.
        /// </summary>
        public virtual IMatcher CreateDb2InsertIntoValuesMatcher(OptionMatcher ColumnListPropMatcher, OptionMatcher IncludeColumnsPropMatcher, IMatcher ValuesPropMatcher) { return new Db2InsertIntoValuesMatcher(ColumnListPropMatcher, IncludeColumnsPropMatcher, ValuesPropMatcher); }
        public virtual IMatcher CreateDb2InsertionQueryTargetMatcher(IMatcher QueryPropMatcher) { return new Db2InsertionQueryTargetMatcher(QueryPropMatcher); }
        /// <summary>
        /// The insert start and body are IMatcher values, and the isolation clause is a trailing
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2InsertStatementMatcher(IMatcher InsertStartPropMatcher, IMatcher BodyPropMatcher, OptionMatcher IsolationClausePropMatcher) { return new Db2InsertStatementMatcher(InsertStartPropMatcher, BodyPropMatcher, IsolationClausePropMatcher); }
        /// <summary>
        /// This creator and the four that follow take an identical argument list: left IMatcher,
        /// alias OptionMatcher, right IMatcher. Picking the method is the only thing that selects
        /// which concrete type gets built.
        /// </summary>
        public virtual IMatcher CreateDb2DiffBMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher) { return new Db2DiffBMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher); }
        public virtual IMatcher CreateDb2GtEqBMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher) { return new Db2GtEqBMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher); }
        public virtual IMatcher CreateDb2GtEqCMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher) { return new Db2GtEqCMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher); }
        public virtual IMatcher CreateDb2LtEqBMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher) { return new Db2LtEqBMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher); }
        public virtual IMatcher CreateDb2LtEqCMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher) { return new Db2LtEqCMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher); }
        public virtual IMatcher CreateDb2PrepareInputClauseMatcher(IMatcher IntoPropMatcher) { return new Db2PrepareInputClauseMatcher(IntoPropMatcher); }
        /// <summary>
        /// The output child is an OptionMatcher and the into child an IMatcher. The input-clause
        /// creator above takes only the into child.
        /// </summary>
        public virtual IMatcher CreateDb2PrepareOutputClauseMatcher(OptionMatcher OutputPropMatcher, IMatcher IntoPropMatcher) { return new Db2PrepareOutputClauseMatcher(OutputPropMatcher, IntoPropMatcher); }
        /// <summary>
        /// The statement name is the only plain IMatcher. The output, input, from and
        /// statement-variable children follow as four OptionMatcher values.
        /// </summary>
        public virtual IMatcher CreateDb2PrepareStatementMatcher(IMatcher StatementNamePropMatcher, OptionMatcher OutputPropMatcher, OptionMatcher InputPropMatcher, OptionMatcher FromPropMatcher, OptionMatcher StatementVariablePropMatcher) { return new Db2PrepareStatementMatcher(StatementNamePropMatcher, OutputPropMatcher, InputPropMatcher, FromPropMatcher, StatementVariablePropMatcher); }
        public virtual IMatcher CreateDb2AutonomusMatcher() { return new Db2AutonomusMatcher(); }
        public virtual IMatcher CreateDb2CommitOnReturnMatcher(IMatcher YesOrNoPropMatcher) { return new Db2CommitOnReturnMatcher(YesOrNoPropMatcher); }
        public virtual IMatcher CreateDb2DataFilterMatcher(IMatcher ExprPropMatcher) { return new Db2DataFilterMatcher(ExprPropMatcher); }
        public virtual IMatcher CreateDb2DispatchClauseMatcher(IMatcher DispatchClausePropMatcher) { return new Db2DispatchClauseMatcher(DispatchClausePropMatcher); }
        /// <summary>
        /// Parameter name, search method name and parameter names are three IMatcher children,
        /// passed in this order.
        /// </summary>
        public virtual IMatcher CreateDb2ExploitationRuleMatcher(IMatcher ParameterNamePropMatcher, IMatcher SearchMethodNamePropMatcher, IMatcher ParameterNamesPropMatcher) { return new Db2ExploitationRuleMatcher(ParameterNamePropMatcher, SearchMethodNamePropMatcher, ParameterNamesPropMatcher); }
        public virtual IMatcher CreateDb2ExpressionAsMatcher(IMatcher ExpressionNamePropMatcher) { return new Db2ExpressionAsMatcher(ExpressionNamePropMatcher); }
        public virtual IMatcher CreateDb2ExternalActionMatcher(OptionMatcher NoPropMatcher) { return new Db2ExternalActionMatcher(NoPropMatcher); }
        /// <summary>
        /// The EXACT OptionMatcher comes first, then the extension-name IMatcher, then a rule
        /// sequence typed Db2ExploitationRule.
        /// </summary>
        public virtual IMatcher CreateDb2IndexExploitationMatcher(OptionMatcher EXACTPropMatcher, IMatcher ExtensionNamePropMatcher, ISeqMatcher<Db2ExploitationRule> ExploitationRulePropMatcher) { return new Db2IndexExploitationMatcher(EXACTPropMatcher, ExtensionNamePropMatcher, ExploitationRulePropMatcher); }
        public virtual IMatcher CreateDb2InheritIsolationMatcher(IMatcher WithWithoutPropMatcher) { return new Db2InheritIsolationMatcher(WithWithoutPropMatcher); }
        public virtual IMatcher CreateDb2InheritSpecialMatcher() { return new Db2InheritSpecialMatcher(); }
        public virtual IMatcher CreateDb2NullCallMatcher(OptionMatcher NotPropMatcher) { return new Db2NullCallMatcher(NotPropMatcher); }
        public virtual IMatcher CreateDb2ParallelClauseMatcher(IMatcher AllowDisallowPropMatcher) { return new Db2ParallelClauseMatcher(AllowDisallowPropMatcher); }
        public virtual IMatcher CreateDb2ParameterCcsidMatcher(IMatcher CcsidPropMatcher) { return new Db2ParameterCcsidMatcher(CcsidPropMatcher); }
        /// <summary>
        /// The comparison operator is an IMatcher and the comparison expressions a ChoiceMatcher.
        /// The data-filter options arrive as a sequence typed Db2DataFilterOptions.
        /// </summary>
        public virtual IMatcher CreateDb2PredicateSpecificationMatcher(IMatcher ComparisonOperatorPropMatcher, ChoiceMatcher ComparisonExpressionsPropMatcher, ISeqMatcher<Db2DataFilterOptions> DataFilterOptionsPropMatcher) { return new Db2PredicateSpecificationMatcher(ComparisonOperatorPropMatcher, ComparisonExpressionsPropMatcher, DataFilterOptionsPropMatcher); }
        public virtual IMatcher CreateDb2SecuredClauseMatcher(OptionMatcher NotPropMatcher) { return new Db2SecuredClauseMatcher(NotPropMatcher); }
        /// <summary>
        /// The isolation-level IMatcher is followed by a request-clause OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2IsolationClauseMatcher(IMatcher WithIsolationLevelPropMatcher, OptionMatcher RequestClausePropMatcher) { return new Db2IsolationClauseMatcher(WithIsolationLevelPropMatcher, RequestClausePropMatcher); }
        /// <summary>
        /// Row count and row/rows are both IMatcher, in that order.
        /// </summary>
        public virtual IMatcher CreateDb2OptimizeClauseMatcher(IMatcher RowCountPropMatcher, IMatcher RowRowsPropMatcher) { return new Db2OptimizeClauseMatcher(RowCountPropMatcher, RowRowsPropMatcher); }
        public virtual IMatcher CreateDb2ReadOnlyClauseMatcher(IMatcher ReadFecthPropMatcher) { return new Db2ReadOnlyClauseMatcher(ReadFecthPropMatcher); }
        /// <summary>
        /// Takes six children: Lpar, the select-body IMatcher, order-by, result-offset, fetch-first
        /// and Rpar. Only the select body is a plain IMatcher; the other five are OptionMatcher
        /// values whose order depends on the call site alone.
        /// </summary>
        public virtual IMatcher CreateDb2SelectMatcher(OptionMatcher LparPropMatcher, IMatcher SelectBodyPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher ResultOffsetPropMatcher, OptionMatcher FetchFirstClausePropMatcher, OptionMatcher RparPropMatcher) { return new Db2SelectMatcher(LparPropMatcher, SelectBodyPropMatcher, OrderByPropMatcher, ResultOffsetPropMatcher, FetchFirstClausePropMatcher, RparPropMatcher); }
        /// <summary>
        /// The Of OptionMatcher is followed by a column sequence typed SqlExpr.
        /// </summary>
        public virtual IMatcher CreateDb2UpdateClauseMatcher(OptionMatcher OfPropMatcher, ISeqMatcher<SqlExpr> ColumnsPropMatcher) { return new Db2UpdateClauseMatcher(OfPropMatcher, ColumnsPropMatcher); }
        /// <summary>
        /// The row sequence is typed Db2ValuesRow, the node kind built by the next creator, and the
        /// into clause is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2ValuesClauseMatcher(ISeqMatcher<Db2ValuesRow> ValuesRowPropMatcher, OptionMatcher IntoClausePropMatcher) { return new Db2ValuesClauseMatcher(ValuesRowPropMatcher, IntoClausePropMatcher); }
        /// <summary>
        /// Lpar and Rpar OptionMatcher values bracket an expression sequence typed SqlExpr.
        /// </summary>
        public virtual IMatcher CreateDb2ValuesRowMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<SqlExpr> ExprsPropMatcher, OptionMatcher RparPropMatcher) { return new Db2ValuesRowMatcher(LparPropMatcher, ExprsPropMatcher, RparPropMatcher); }
        /// <summary>
        /// Takes one element sequence typed to the interface ISqlSetBody.
        /// </summary>
        public virtual IMatcher CreateDb2SetVariableMatcher(ISeqMatcher<ISqlSetBody> ElementsPropMatcher) { return new Db2SetVariableMatcher(ElementsPropMatcher); }
        /// <summary>
        /// Left value first, right value second, both IMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2SetVariableElementMatcher(IMatcher LeftValuePropMatcher, IMatcher RightValuePropMatcher) { return new Db2SetVariableElementMatcher(LeftValuePropMatcher, RightValuePropMatcher); }
        public virtual IMatcher CreateDb2AutoresizeMatcher(IMatcher KeywordPropMatcher) { return new Db2AutoresizeMatcher(KeywordPropMatcher); }
        public virtual IMatcher CreateDb2BufferPoolMatcher(IMatcher BufferPoolNamePropMatcher) { return new Db2BufferPoolMatcher(BufferPoolNamePropMatcher); }
        /// <summary>
        /// Takes a container sequence typed Db2ContainerItem, the node kind built by the next
        /// creator.
        /// </summary>
        public virtual IMatcher CreateDb2ContainerClauseMatcher(ISeqMatcher<Db2ContainerItem> ContainersPropMatcher) { return new Db2ContainerClauseMatcher(ContainersPropMatcher); }
        /// <summary>
        /// Keyword, container string and number of pages are three IMatcher children in a fixed
        /// order.
        /// </summary>
        public virtual IMatcher CreateDb2ContainerItemMatcher(IMatcher KeywordPropMatcher, IMatcher ContainerStringPropMatcher, IMatcher NumberOfPagesPropMatcher) { return new Db2ContainerItemMatcher(KeywordPropMatcher, ContainerStringPropMatcher, NumberOfPagesPropMatcher); }
        /// <summary>
        /// The mode OptionMatcher comes first, then the tablespace-name IMatcher, then an option
        /// sequence typed Db2TablespaceBodyOption.
        /// </summary>
        public virtual IMatcher CreateDb2CreateTablespaceMatcher(OptionMatcher ModePropMatcher, IMatcher TablespaceNamePropMatcher, ISeqMatcher<Db2TablespaceBodyOption> TablespaceOptionPropMatcher) { return new Db2CreateTablespaceMatcher(ModePropMatcher, TablespaceNamePropMatcher, TablespaceOptionPropMatcher); }
        /// <summary>
        /// The container IMatcher is followed by an on-partitions OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2DatabaseContainerMatcher(IMatcher ContainerPropMatcher, OptionMatcher OnDBPartitionsPropMatcher) { return new Db2DatabaseContainerMatcher(ContainerPropMatcher, OnDBPartitionsPropMatcher); }
        public virtual IMatcher CreateDb2DataTagMatcher(ChoiceMatcher ValuePropMatcher) { return new Db2DataTagMatcher(ValuePropMatcher); }
        public virtual IMatcher CreateDb2DroppedTableRecoveryMatcher(IMatcher KeywordPropMatcher) { return new Db2DroppedTableRecoveryMatcher(KeywordPropMatcher); }
        /// <summary>
        /// The number of pages is an IMatcher and the size kind an OptionMatcher. Several size
        /// creators below (initial size, page size) share this pairing.
        /// </summary>
        public virtual IMatcher CreateDb2ExtentSizeMatcher(IMatcher NumberOfPagesPropMatcher, OptionMatcher SizeKindPropMatcher) { return new Db2ExtentSizeMatcher(NumberOfPagesPropMatcher, SizeKindPropMatcher); }
        public virtual IMatcher CreateDb2FileSystemCachingMatcher(OptionMatcher NoPropMatcher) { return new Db2FileSystemCachingMatcher(NoPropMatcher); }
        /// <summary>
        /// The first partition number is required as IMatcher. The To and second partition number
        /// children are OptionMatcher values.
        /// </summary>
        public virtual IMatcher CreateDb2FromNToMMatcher(IMatcher PartitionNumber1PropMatcher, OptionMatcher ToPropMatcher, OptionMatcher PartitionNumber2PropMatcher) { return new Db2FromNToMMatcher(PartitionNumber1PropMatcher, ToPropMatcher, PartitionNumber2PropMatcher); }
        /// <summary>
        /// The size is an IMatcher, but the size kind or percent must be a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2IncreaseSizeMatcher(IMatcher SizePropMatcher, ChoiceMatcher SizeKindOrPercentPropMatcher) { return new Db2IncreaseSizeMatcher(SizePropMatcher, SizeKindOrPercentPropMatcher); }
        /// <summary>
        /// The database, partition and group children are three OptionMatcher values ahead of the
        /// required group-name IMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2InDatabasePartitionGroupMatcher(OptionMatcher DatabasePropMatcher, OptionMatcher PartitionPropMatcher, OptionMatcher GroupPropMatcher, IMatcher GroupNamePropMatcher) { return new Db2InDatabasePartitionGroupMatcher(DatabasePropMatcher, PartitionPropMatcher, GroupPropMatcher, GroupNamePropMatcher); }
        public virtual IMatcher CreateDb2InitialSizeMatcher(IMatcher SizePropMatcher, OptionMatcher SizeKindPropMatcher) { return new Db2InitialSizeMatcher(SizePropMatcher, SizeKindPropMatcher); }
        public virtual IMatcher CreateDb2LargeOrRegularModeMatcher(IMatcher KeywordPropMatcher) { return new Db2LargeOrRegularModeMatcher(KeywordPropMatcher); }
        /// <summary>
        /// Storage group and size attributes are both OptionMatcher values.
        /// </summary>
        public virtual IMatcher CreateDb2ManagedByAutomaticStorageMatcher(OptionMatcher StorageGroupPropMatcher, OptionMatcher SizeAttributesPropMatcher) { return new Db2ManagedByAutomaticStorageMatcher(StorageGroupPropMatcher, SizeAttributesPropMatcher); }
        /// <summary>
        /// Takes a container sequence typed Db2DatabaseContainer and a size-attributes
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2ManagedByDatabaseMatcher(ISeqMatcher<Db2DatabaseContainer> UsingContainersPropMatcher, OptionMatcher SizeAttributesPropMatcher) { return new Db2ManagedByDatabaseMatcher(UsingContainersPropMatcher, SizeAttributesPropMatcher); }
        public virtual IMatcher CreateDb2ManagedBySystemMatcher(ISeqMatcher<Db2SystemContainer> ContainersPropMatcher) { return new Db2ManagedBySystemMatcher(ContainersPropMatcher); }
        /// <summary>
        /// Here the size itself is the ChoiceMatcher and the size kind an OptionMatcher, the
        /// opposite of the increase-size creator above.
        /// </summary>
        public virtual IMatcher CreateDb2MaxsizeMatcher(ChoiceMatcher SizePropMatcher, OptionMatcher SizeKindPropMatcher) { return new Db2MaxsizeMatcher(SizePropMatcher, SizeKindPropMatcher); }
        /// <summary>
        /// The keyword IMatcher precedes a partition sequence typed Db2FromNToM.
        /// </summary>
        public virtual IMatcher CreateDb2OnDBPartitionsClauseMatcher(IMatcher KeywordPropMatcher, ISeqMatcher<Db2FromNToM> PartitionsPropMatcher) { return new Db2OnDBPartitionsClauseMatcher(KeywordPropMatcher, PartitionsPropMatcher); }
        /// <summary>
        /// The one child must be a ChoiceMatcher. The transfer-rate creator below uses the same
        /// parameter type and name.
        /// </summary>
        public virtual IMatcher CreateDb2OverheadMatcher(ChoiceMatcher MillsecondsOrInheritPropMatcher) { return new Db2OverheadMatcher(MillsecondsOrInheritPropMatcher); }
        public virtual IMatcher CreateDb2PageSizeClauseMatcher(IMatcher SizePropMatcher, OptionMatcher SizeKindPropMatcher) { return new Db2PageSizeClauseMatcher(SizePropMatcher, SizeKindPropMatcher); }
        /// <summary>
        /// The pages-or-automatic child is a ChoiceMatcher and the size kind an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2PrefetchSizeMatcher(ChoiceMatcher NumberOfPagesOrAutomaticPropMatcher, OptionMatcher SizeKindPropMatcher) { return new Db2PrefetchSizeMatcher(NumberOfPagesOrAutomaticPropMatcher, SizeKindPropMatcher); }
        /// <summary>
        /// All four children are OptionMatcher: autoresize, initial size, increase size, max size.
        /// Their order can't be checked by type.
        /// </summary>
        public virtual IMatcher CreateDb2SizeAttributesMatcher(OptionMatcher AutoresizePropMatcher, OptionMatcher InitialSizePropMatcher, OptionMatcher IncreaseSizePropMatcher, OptionMatcher MaxSizePropMatcher) { return new Db2SizeAttributesMatcher(AutoresizePropMatcher, InitialSizePropMatcher, IncreaseSizePropMatcher, MaxSizePropMatcher); }
        public virtual IMatcher CreateDb2StorageGroupMatcher(IMatcher StorageGroupNamePropMatcher) { return new Db2StorageGroupMatcher(StorageGroupNamePropMatcher); }
        /// <summary>
        /// A container sequence typed SqlExpr is followed by an on-partitions OptionMatcher. The
        /// database-container creator above instead takes a single container IMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2SystemContainerMatcher(ISeqMatcher<SqlExpr> ContainersPropMatcher, OptionMatcher OnDBPartitionsPropMatcher) { return new Db2SystemContainerMatcher(ContainersPropMatcher, OnDBPartitionsPropMatcher); }
        public virtual IMatcher CreateDb2SystemUserTemporaryMatcher(OptionMatcher SystemOrUserPropMatcher) { return new Db2SystemUserTemporaryMatcher(SystemOrUserPropMatcher); }
        public virtual IMatcher CreateDb2TransferrateMatcher(ChoiceMatcher MillsecondsOrInheritPropMatcher) { return new Db2TransferrateMatcher(MillsecondsOrInheritPropMatcher); }
        /// <summary>
        /// The query-target name is an IMatcher and the correlation name an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDb2UpdateQueryTargetNameMatcher(IMatcher QueryTargetNamePropMatcher, OptionMatcher AsCorrelationNamePropMatcher) { return new Db2UpdateQueryTargetNameMatcher(QueryTargetNamePropMatcher, AsCorrelationNamePropMatcher); }
        /// <summary>
        /// Takes five children: update-start IMatcher, a target sequence typed ISqlUpdateTarget, an
        /// include-columns OptionMatcher, a set-clause IMatcher, and an update-options sequence
        /// typed SqlUpdateOption.
        /// </summary>
        public virtual IMatcher CreateDb2UpdateStatementMatcher(IMatcher UpdateStartPropMatcher, ISeqMatcher<ISqlUpdateTarget> TargetTablePropMatcher, OptionMatcher IncludeColumnsPropMatcher, IMatcher SetClausePropMatcher, ISeqMatcher<SqlUpdateOption> UpdateOptionsPropMatcher) { return new Db2UpdateStatementMatcher(UpdateStartPropMatcher, TargetTablePropMatcher, IncludeColumnsPropMatcher, SetClausePropMatcher, UpdateOptionsPropMatcher); }
        /// <summary>
        /// The name target is an IMatcher. The period clause and correlation name are OptionMatcher
        /// values in that order.
        /// </summary>
        public virtual IMatcher CreateDb2UpdateTargetNameMatcher(IMatcher NameTargetPropMatcher, OptionMatcher PeriodClausePropMatcher, OptionMatcher AsCorrelationNamePropMatcher) { return new Db2UpdateTargetNameMatcher(NameTargetPropMatcher, PeriodClausePropMatcher, AsCorrelationNamePropMatcher); }
        /// <summary>
        /// The name IMatcher is followed by a correlation-name OptionMatcher, the same pairing as
        /// the query-target creator above.
        /// </summary>
        public virtual IMatcher CreateDb2UpdateTargetOnlyMatcher(IMatcher NamePropMatcher, OptionMatcher AsCorrelationNamePropMatcher) { return new Db2UpdateTargetOnlyMatcher(NamePropMatcher, AsCorrelationNamePropMatcher); }
        /// <summary>
        /// This creator and the ones after it through the with-option creator each take exactly one
        /// IMatcher. Only the chosen method fixes which update-option matcher type is built.
        /// </summary>
        public virtual IMatcher CreateDb2UpdateFetchOptionMatcher(IMatcher FetchClausePropMatcher) { return new Db2UpdateFetchOptionMatcher(FetchClausePropMatcher); }
        public virtual IMatcher CreateDb2UpdateNoWaitOptionMatcher(IMatcher NoWaitPropMatcher) { return new Db2UpdateNoWaitOptionMatcher(NoWaitPropMatcher); }
        public virtual IMatcher CreateDb2UpdateOffsetOptionMatcher(IMatcher OffsetClausePropMatcher) { return new Db2UpdateOffsetOptionMatcher(OffsetClausePropMatcher); }
        public virtual IMatcher CreateDb2UpdateOrderByOptionMatcher(IMatcher OrderByClausePropMatcher) { return new Db2UpdateOrderByOptionMatcher(OrderByClausePropMatcher); }
        public virtual IMatcher CreateDb2UpdateSkipLockedOptionMatcher(IMatcher SkipLockedPropMatcher) { return new Db2UpdateSkipLockedOptionMatcher(SkipLockedPropMatcher); }
        public virtual IMatcher CreateDb2UpdateWaitForOptionMatcher(IMatcher WaitForOutcomePropMatcher) { return new Db2UpdateWaitForOptionMatcher(WaitForOutcomePropMatcher); }
        public virtual IMatcher CreateDb2UpdateWaitTimeSecOptionMatcher(IMatcher WaitTimeSecPropMatcher) { return new Db2UpdateWaitTimeSecOptionMatcher(WaitTimeSecPropMatcher); }
        public virtual IMatcher CreateDb2UpdateWithOptionMatcher(IMatcher WithValuePropMatcher) { return new Db2UpdateWithOptionMatcher(WithValuePropMatcher); }
        /// <summary>
        /// Takes a single keyword child, forwarded unchanged.
        /// </summary>
        public virtual IMatcher CreateDb2AssignConstantMatcher(IMatcher KeywordPropMatcher) { return new Db2AssignConstantMatcher(KeywordPropMatcher); }
        /// <summary>
        /// The condition name is an IMatcher, followed by the For and state-body OptionMatcher
        /// values.
        /// </summary>
        public virtual IMatcher CreateDb2ConditionDeclarationMatcher(IMatcher ConditionNamePropMatcher, OptionMatcher ForPropMatcher, OptionMatcher StateBodyPropMatcher) { return new Db2ConditionDeclarationMatcher(ConditionNamePropMatcher, ForPropMatcher, StateBodyPropMatcher); }
        /// <summary>
        /// Takes one parameter sequence typed Db2CursorParameterDeclaration, the node kind built by
        /// the next creator.
        /// </summary>
        public virtual IMatcher CreateDb2CursorParameterContainerMatcher(ISeqMatcher<Db2CursorParameterDeclaration> ParametersPropMatcher) { return new Db2CursorParameterContainerMatcher(ParametersPropMatcher); }
        public virtual IMatcher CreateDb2CursorParameterDeclarationMatcher(IMatcher ParameterNamePropMatcher, IMatcher TypePropMatcher) { return new Db2CursorParameterDeclarationMatcher(ParameterNamePropMatcher, TypePropMatcher); }
        /// <summary>
        /// Takes six children: Lpar, sensitivity, parameter container and holdability OptionMatcher
        /// values, then the required for-value IMatcher, then Rpar. Five share the OptionMatcher
        /// type, so only position keeps them apart.
        /// </summary>
        public virtual IMatcher CreateDb2CursorValueConstructorMatcher(OptionMatcher LparPropMatcher, OptionMatcher SensitivityPropMatcher, OptionMatcher ParameterContainerPropMatcher, OptionMatcher HoldabilityPropMatcher, IMatcher ForValuePropMatcher, OptionMatcher RparPropMatcher) { return new Db2CursorValueConstructorMatcher(LparPropMatcher, SensitivityPropMatcher, ParameterContainerPropMatcher, HoldabilityPropMatcher, ForValuePropMatcher, RparPropMatcher); }
        /// <summary>
        /// The code keyword and data-type keyword are IMatcher values. Size, default and constant
        /// are trailing OptionMatcher values.
        /// </summary>
        public virtual IMatcher CreateDb2ReturnCodesDeclarationMatcher(IMatcher CodeKeywordPropMatcher, IMatcher DataTypeKeywordPropMatcher, OptionMatcher SizePropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher ConstantPropMatcher) { return new Db2ReturnCodesDeclarationMatcher(CodeKeywordPropMatcher, DataTypeKeywordPropMatcher, SizePropMatcher, DefaultPropMatcher, ConstantPropMatcher); }
        /// <summary>
        /// Parameterless, like the other no-argument creators: every call yields a new instance
        /// that is never null.
        /// </summary>
        public virtual IMatcher CreateDb2VariableDeclarationResultSetMatcher() { return new Db2VariableDeclarationResultSetMatcher(); }
    }
}
