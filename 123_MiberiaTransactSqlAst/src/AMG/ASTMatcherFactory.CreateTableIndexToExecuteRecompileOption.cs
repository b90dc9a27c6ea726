/*
 * Supplies one factory method per T-SQL syntax node, covering table options, constraints, user and
 * view creation, cursors, DBCC, DROP statements and EXECUTE bodies. Each method takes matchers for
 * that node's properties, passes them unchanged and in the same order to the constructor of the
 * MatcherProcessor class of the same name, and returns the result typed as IMatcher. No state is
 * shared between calls, and every call builds a new object. All methods are virtual, so a derived
 * factory can change how any one node's matcher is built while callers keep calling through this
 * type.
 */
namespace Miberia.Transact.Sql.Ast.AMG;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
public partial class ASTMatcherFactory
{
    /// <summary>
    /// The parameter types fix what the caller must build for each property: ColumnNamePropMatcher
    /// accepts any IMatcher, while AscDescKeywordPropMatcher must have the static type
    /// OptionMatcher or one derived from it.
    /// </summary>
    public virtual IMatcher CreateTSqlTableIndexColumnItemMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher AscDescKeywordPropMatcher)
    {
        // Nothing is checked here, so a null argument reaches the MatcherProcessor constructor
        // unchanged, and that constructor decides what happens next.
        return new MatcherProcessor.TSqlTableIndexColumnItemMatcher(ColumnNamePropMatcher, AscDescKeywordPropMatcher);
    }
    /// <summary>
    /// A node with a single property wraps exactly one child matcher, so the caller must have built
    /// OnOffPropMatcher before calling, and matcher trees are assembled from the leaves upward.
    /// </summary>
    public virtual IMatcher CreateTSqlDataConsistencyCheckMatcher(IMatcher OnOffPropMatcher)
    {
        return new MatcherProcessor.TSqlDataConsistencyCheckMatcher(OnOffPropMatcher);
    }
    public virtual IMatcher CreateTSqlHistoryTableMatcher(IMatcher SchemaNamePropMatcher)
    {
        return new MatcherProcessor.TSqlHistoryTableMatcher(SchemaNamePropMatcher);
    }
    /// <summary>
    /// Both parameters are IMatcher, so a call with MigrationStatePropMatcher first and
    /// OffPropMatcher second still compiles, and only the caller's argument order ties each matcher
    /// to its property.
    /// </summary>
    public virtual IMatcher CreateTSqlOffMigrationStateMatcher(IMatcher OffPropMatcher, IMatcher MigrationStatePropMatcher)
    {
        return new MatcherProcessor.TSqlOffMigrationStateMatcher(OffPropMatcher, MigrationStatePropMatcher);
    }
    /// <summary>
    /// Three OptionMatchers surround one ISeqMatcher&lt;TSqlTableStretchOptions&gt;. Because
    /// OnPropMatcher, LparPropMatcher and RparPropMatcher share a type, swapping any two of them
    /// compiles and binds a matcher to the wrong property.
    /// </summary>
    public virtual IMatcher CreateTSqlOnTableStretchOptionsMatcher(OptionMatcher OnPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<TSqlTableStretchOptions> TableStretchOptionsPropMatcher, OptionMatcher RparPropMatcher)
    {
        return new MatcherProcessor.TSqlOnTableStretchOptionsMatcher(OnPropMatcher, LparPropMatcher, TableStretchOptionsPropMatcher, RparPropMatcher);
    }
    /// <summary>
    /// Arguments are forwarded by position, so CreateTSqlRetentionValueMatcher(n, k) builds
    /// TSqlRetentionValueMatcher(n, k), with n for NumberPropMatcher and k for KeywordPropMatcher.
    /// </summary>
    public virtual IMatcher CreateTSqlRetentionValueMatcher(IMatcher NumberPropMatcher, IMatcher KeywordPropMatcher)
    {
        return new MatcherProcessor.TSqlRetentionValueMatcher(NumberPropMatcher, KeywordPropMatcher);
    }
    /// <summary>
    /// Four of the five arguments are OptionMatchers. The single sequence is typed
    /// ISeqMatcher&lt;SqlColumnNameElement&gt;, the same element type used by the two
    /// unique-constraint factories further down.
    /// </summary>
    public virtual IMatcher CreateTSqlTableOptionClusteredIndexMatcher(OptionMatcher ColumnstorePropMatcher, OptionMatcher OrderPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlColumnNameElement> TableIndexSequencePropMatcher, OptionMatcher RparPropMatcher)
    {
        return new MatcherProcessor.TSqlTableOptionClusteredIndexMatcher(ColumnstorePropMatcher, OrderPropMatcher, LparPropMatcher, TableIndexSequencePropMatcher, RparPropMatcher);
    }
    public virtual IMatcher CreateTSqlTableOptionDataCompressionMatcher(IMatcher DataCompressionPropMatcher)
    {
        return new MatcherProcessor.TSqlTableOptionDataCompressionMatcher(DataCompressionPropMatcher);
    }
    public virtual IMatcher CreateTSqlTableOptionDataDeletionMatcher(IMatcher OnOffPropMatcher, OptionMatcher DeletionBodyPropMatcher)
    {
        return new MatcherProcessor.TSqlTableOptionDataDeletionMatcher(OnOffPropMatcher, DeletionBodyPropMatcher);
    }
    /// <summary>
    /// The column sequence here is typed ISeqMatcher&lt;SqlName&gt;, not the SqlColumnNameElement
    /// sequence used by the clustered-index option above.
    /// </summary>
    public virtual IMatcher CreateTSqlTableOptionDistributionMatcher(IMatcher ValuePropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlName> DistributionColumnNamePropMatcher, OptionMatcher RparPropMatcher)
    {
        return new MatcherProcessor.TSqlTableOptionDistributionMatcher(ValuePropMatcher, LparPropMatcher, DistributionColumnNamePropMatcher, RparPropMatcher);
    }
    public virtual IMatcher CreateTSqlTableOptionFileTableMatcher(IMatcher FileTablePropMatcher)
    {
        return new MatcherProcessor.TSqlTableOptionFileTableMatcher(FileTablePropMatcher);
    }
    /// <summary>
    /// With no arguments, each call returns a new TSqlTableOptionHeapMatcher that has no child
    /// matchers; callers never share one instance through this method.
    /// </summary>
    public virtual IMatcher CreateTSqlTableOptionHeapMatcher()
    {
        return new MatcherProcessor.TSqlTableOptionHeapMatcher();
    }
    public virtual IMatcher CreateTSqlTableOptionMemoryOptimizedMatcher(IMatcher OnOffPropMatcher)
    {
        return new MatcherProcessor.TSqlTableOptionMemoryOptimizedMatcher(OnOffPropMatcher);
    }
    /// <summary>
    /// Three kinds of parameter are mixed here: an IMatcher, an OptionMatcher and an
    /// ISeqMatcher&lt;SqlExpr&gt;. Each goes to the constructor position holding the same name.
    /// </summary>
    public virtual IMatcher CreateTSqlTableOptionPartitionMatcher(IMatcher PartitionColumnNamePropMatcher, OptionMatcher LeftRightPropMatcher, ISeqMatcher<SqlExpr> BoundaryValuePropMatcher)
    {
        return new MatcherProcessor.TSqlTableOptionPartitionMatcher(PartitionColumnNamePropMatcher, LeftRightPropMatcher, BoundaryValuePropMatcher);
    }
    /// <summary>
    /// The argument's static type must be ChoiceMatcher or one derived from it, so a matcher held
    /// only as IMatcher needs a cast before it can be passed.
    /// </summary>
    public virtual IMatcher CreateTSqlTableOptionRemoteMatcher(ChoiceMatcher ValuePropMatcher)
    {
        return new MatcherProcessor.TSqlTableOptionRemoteMatcher(ValuePropMatcher);
    }
    /// <summary>
    /// Same shape as the data-deletion factory: a required IMatcher for ON/OFF followed by an
    /// OptionMatcher body, forwarded in that order.
    /// </summary>
    public virtual IMatcher CreateTSqlTableOptionSystemVersioningMatcher(IMatcher OnOffPropMatcher, OptionMatcher BodyPropMatcher)
    {
        return new MatcherProcessor.TSqlTableOptionSystemVersioningMatcher(OnOffPropMatcher, BodyPropMatcher);
    }
    /// <summary>
    /// CommaPropMatcher sits between the two other properties in both the signature and the
    /// constructor call, so the argument order must stay filter, comma, migration state.
    /// </summary>
    public virtual IMatcher CreateTSqlTableStretchOptionsMatcher(OptionMatcher FilterPredicatePropMatcher, OptionMatcher CommaPropMatcher, IMatcher MigrationStatePropMatcher)
    {
        return new MatcherProcessor.TSqlTableStretchOptionsMatcher(FilterPredicatePropMatcher, CommaPropMatcher, MigrationStatePropMatcher);
    }
    /// <summary>
    /// Takes no arguments, so every call yields a fresh matcher with no children.
    /// </summary>
    public virtual IMatcher CreateTSqlAsFileTableMatcher()
    {
        return new MatcherProcessor.TSqlAsFileTableMatcher();
    }
    public virtual IMatcher CreateTSqlPeriodSystemTimeMatcher(IMatcher SystemStartTimeColumnPropMatcher, IMatcher SystemEndTimeColumnPropMatcher)
    {
        return new MatcherProcessor.TSqlPeriodSystemTimeMatcher(SystemStartTimeColumnPropMatcher, SystemEndTimeColumnPropMatcher);
    }
    /// <summary>
    /// Both parameters have the identical type ISeqMatcher&lt;ISqlTableElement&gt;, so the compiler
    /// cannot tell TableElementsPropMatcher from TableConstraintsPropMatcher, and reversed
    /// arguments would still build.
    /// </summary>
    public virtual IMatcher CreateTSqlTableElementListMatcher(ISeqMatcher<ISqlTableElement> TableElementsPropMatcher, ISeqMatcher<ISqlTableElement> TableConstraintsPropMatcher)
    {
        return new MatcherProcessor.TSqlTableElementListMatcher(TableElementsPropMatcher, TableConstraintsPropMatcher);
    }
    /// <summary>
    /// Eight arguments are forwarded positionally, and six of them are OptionMatchers: two before
    /// ColumnListPropMatcher and four after it. Only the call order keeps each optional matcher on
    /// its own property.
    /// </summary>
    public virtual IMatcher CreateTSqlUniqueConstraintDefinitionMatcher(IMatcher UniquePropMatcher, OptionMatcher KeywordPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlColumnNameElement> ColumnListPropMatcher, OptionMatcher OverlapsSpecificationPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher UniqueColumnConstraintWithPropMatcher, OptionMatcher OnPartitionOrExprPropMatcher)
    {
        return new MatcherProcessor.TSqlUniqueConstraintDefinitionMatcher(UniquePropMatcher, KeywordPropMatcher, LparPropMatcher, ColumnListPropMatcher, OverlapsSpecificationPropMatcher, RparPropMatcher, UniqueColumnConstraintWithPropMatcher, OnPartitionOrExprPropMatcher);
    }
    /// <summary>
    /// The first five parameters follow the same sequence of kinds as the constraint factory above
    /// without KeywordPropMatcher. The list ends with a required IMatcher for
    /// BucketClausePropMatcher instead of two OptionMatchers.
    /// </summary>
    public virtual IMatcher CreateTSqlUniqueIndexConstraintDefinitionMatcher(IMatcher UniquePropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlColumnNameElement> ColumnListPropMatcher, OptionMatcher OverlapsSpecificationPropMatcher, OptionMatcher RparPropMatcher, IMatcher BucketClausePropMatcher)
    {
        return new MatcherProcessor.TSqlUniqueIndexConstraintDefinitionMatcher(UniquePropMatcher, LparPropMatcher, ColumnListPropMatcher, OverlapsSpecificationPropMatcher, RparPropMatcher, BucketClausePropMatcher);
    }
    public virtual IMatcher CreateTSqlCreateTypeFromBodyMatcher(IMatcher TypePropMatcher, OptionMatcher NotNullClausePropMatcher)
    {
        return new MatcherProcessor.TSqlCreateTypeFromBodyMatcher(TypePropMatcher, NotNullClausePropMatcher);
    }
    public virtual IMatcher CreateTSqlAllowEncryptedValueMatcher(IMatcher OnOrOffPropMatcher)
    {
        return new MatcherProcessor.TSqlAllowEncryptedValueMatcher(OnOrOffPropMatcher);
    }
    /// <summary>
    /// UserNamePropMatcher is the only required matcher. The four OptionMatchers after it share one
    /// type, so their order in the call decides which property each one matches.
    /// </summary>
    public virtual IMatcher CreateTSqlCreateUserMatcher(IMatcher UserNamePropMatcher, OptionMatcher ForOrFromLoginPropMatcher, OptionMatcher ExternalProviderPropMatcher, OptionMatcher WithoutLoginPropMatcher, OptionMatcher WithLimitedOptionsListPropMatcher)
    {
        return new MatcherProcessor.TSqlCreateUserMatcher(UserNamePropMatcher, ForOrFromLoginPropMatcher, ExternalProviderPropMatcher, WithoutLoginPropMatcher, WithLimitedOptionsListPropMatcher);
    }
    /// <summary>
    /// As with the remote table option, the single argument must be a ChoiceMatcher rather than a
    /// plain IMatcher.
    /// </summary>
    public virtual IMatcher CreateTSqlDefaultLanguageMatcher(ChoiceMatcher NoneOrLanguageNamePropMatcher)
    {
        return new MatcherProcessor.TSqlDefaultLanguageMatcher(NoneOrLanguageNamePropMatcher);
    }
    public virtual IMatcher CreateTSqlDefaultSchemaNameMatcher(IMatcher SchemaNamePropMatcher)
    {
        return new MatcherProcessor.TSqlDefaultSchemaNameMatcher(SchemaNamePropMatcher);
    }
    public virtual IMatcher CreateTSqlExternalProviderMatcher(IMatcher ForOrFromPropMatcher)
    {
        return new MatcherProcessor.TSqlExternalProviderMatcher(ForOrFromPropMatcher);
    }
    /// <summary>
    /// Both arguments are IMatcher, forwarded as ForOrFrom first and LoginName second.
    /// </summary>
    public virtual IMatcher CreateTSqlForOrFromLoginMatcher(IMatcher ForOrFromPropMatcher, IMatcher LoginNamePropMatcher)
    {
        return new MatcherProcessor.TSqlForOrFromLoginMatcher(ForOrFromPropMatcher, LoginNamePropMatcher);
    }
    public virtual IMatcher CreateTSqlWithLimitedOptionsMatcher(ISeqMatcher<TSqlLimitedOptionsList> LimitedOptionsListPropMatcher)
    {
        return new MatcherProcessor.TSqlWithLimitedOptionsMatcher(LimitedOptionsListPropMatcher);
    }
    /// <summary>
    /// The parameterless factories here and below build matchers that hold no child matchers and
    /// can only be configured by overriding the method.
    /// </summary>
    public virtual IMatcher CreateTSqlWithoutLoginMatcher()
    {
        return new MatcherProcessor.TSqlWithoutLoginMatcher();
    }
    public virtual IMatcher CreateTSqlOrAlterMatcher()
    {
        return new MatcherProcessor.TSqlOrAlterMatcher();
    }
    public virtual IMatcher CreateTSqlViewAttributeItemMatcher(IMatcher ItemKeywordPropMatcher)
    {
        return new MatcherProcessor.TSqlViewAttributeItemMatcher(ItemKeywordPropMatcher);
    }
    /// <summary>
    /// A sequence of ITSqlViewAttribute sits between LparPropMatcher and RparPropMatcher, which
    /// share the OptionMatcher type, so those two must not be swapped.
    /// </summary>
    public virtual IMatcher CreateTSqlViewWithClauseMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<ITSqlViewAttribute> WithItemPropMatcher, OptionMatcher RparPropMatcher)
    {
        return new MatcherProcessor.TSqlViewWithClauseMatcher(LparPropMatcher, WithItemPropMatcher, RparPropMatcher);
    }
    public virtual IMatcher CreateTSqlCreateXmlSchemaCollectionMatcher(IMatcher NamePropMatcher, IMatcher ContentPropMatcher)
    {
        return new MatcherProcessor.TSqlCreateXmlSchemaCollectionMatcher(NamePropMatcher, ContentPropMatcher);
    }
    /// <summary>
    /// Four OptionMatchers of the same type arrive in the order Static, Keyset, Dynamic,
    /// Fast_Forward, and the constructor receives them in that order, so callers must keep it.
    /// </summary>
    public virtual IMatcher CreateTSqlCursorDynamismMatcher(OptionMatcher StaticPropMatcher, OptionMatcher KeysetPropMatcher, OptionMatcher DynamicPropMatcher, OptionMatcher Fast_ForwardPropMatcher)
    {
        return new MatcherProcessor.TSqlCursorDynamismMatcher(StaticPropMatcher, KeysetPropMatcher, DynamicPropMatcher, Fast_ForwardPropMatcher);
    }
    public virtual IMatcher CreateTSqlCursorForwardScrollMatcher(OptionMatcher Forward_OnlyPropMatcher, OptionMatcher ScrollPropMatcher)
    {
        return new MatcherProcessor.TSqlCursorForwardScrollMatcher(Forward_OnlyPropMatcher, ScrollPropMatcher);
    }
    /// <summary>
    /// Each of the five cursor factories that take no arguments returns a new instance per call.
    /// </summary>
    public virtual IMatcher CreateTSqlCursorGlobalMatcher()
    {
        return new MatcherProcessor.TSqlCursorGlobalMatcher();
    }
    public virtual IMatcher CreateTSqlCursorLocalMatcher()
    {
        return new MatcherProcessor.TSqlCursorLocalMatcher();
    }
    public virtual IMatcher CreateTSqlCursorOptimisticMatcher()
    {
        return new MatcherProcessor.TSqlCursorOptimisticMatcher();
    }
    public virtual IMatcher CreateTSqlCursorReadOnlyMatcher()
    {
        return new MatcherProcessor.TSqlCursorReadOnlyMatcher();
    }
    public virtual IMatcher CreateTSqlCursorScrollMatcher()
    {
        return new MatcherProcessor.TSqlCursorScrollMatcher();
    }
    /// <summary>
    /// ExprPropMatcher must be a ChoiceMatcher, while CursorNamePropMatcher and
    /// CursorPropertiesPropMatcher accept any IMatcher, and only UpdatabilityClausePropMatcher is
    /// an OptionMatcher.
    /// </summary>
    public virtual IMatcher CreateTSqlSetCursorMatcher(IMatcher CursorNamePropMatcher, IMatcher CursorPropertiesPropMatcher, ChoiceMatcher ExprPropMatcher, OptionMatcher UpdatabilityClausePropMatcher)
    {
        return new MatcherProcessor.TSqlSetCursorMatcher(CursorNamePropMatcher, CursorPropertiesPropMatcher, ExprPropMatcher, UpdatabilityClausePropMatcher);
    }
    /// <summary>
    /// GlobalPropMatcher comes before the required value matcher here and in the deallocate, fetch
    /// and open factories that follow.
    /// </summary>
    public virtual IMatcher CreateTSqlCloseMatcher(OptionMatcher GlobalPropMatcher, IMatcher ValuePropMatcher)
    {
        return new MatcherProcessor.TSqlCloseMatcher(GlobalPropMatcher, ValuePropMatcher);
    }
    public virtual IMatcher CreateTSqlDeallocateMatcher(OptionMatcher GlobalPropMatcher, IMatcher CursorNamePropMatcher)
    {
        return new MatcherProcessor.TSqlDeallocateMatcher(GlobalPropMatcher, CursorNamePropMatcher);
    }
    /// <summary>
    /// FetchTargetPropMatcher is the only required matcher, placed between GlobalPropMatcher and
    /// ActionPropMatcher.
    /// </summary>
    public virtual IMatcher CreateTSqlFetchStatementMatcher(OptionMatcher OrientationFromPropMatcher, OptionMatcher GlobalPropMatcher, IMatcher FetchTargetPropMatcher, OptionMatcher ActionPropMatcher)
    {
        return new MatcherProcessor.TSqlFetchStatementMatcher(OrientationFromPropMatcher, GlobalPropMatcher, FetchTargetPropMatcher, ActionPropMatcher);
    }
    public virtual IMatcher CreateTSqlOpenMatcher(OptionMatcher GlobalPropMatcher, IMatcher CursorNamePropMatcher, OptionMatcher UsingPropMatcher)
    {
        return new MatcherProcessor.TSqlOpenMatcher(GlobalPropMatcher, CursorNamePropMatcher, UsingPropMatcher);
    }
    /// <summary>
    /// CommandNamePropMatcher is required, and both the argument list and the with clause are
    /// OptionMatchers, forwarded in that order.
    /// </summary>
    public virtual IMatcher CreateTSqlDbccStatementMatcher(IMatcher CommandNamePropMatcher, OptionMatcher CommandArgumentListPropMatcher, OptionMatcher WithClausePropMatcher)
    {
        return new MatcherProcessor.TSqlDbccStatementMatcher(CommandNamePropMatcher, CommandArgumentListPropMatcher, WithClausePropMatcher);
    }
    public virtual IMatcher CreateTSqlDbccWithClauseMatcher(ISeqMatcher<SqlName> WithElementsPropMatcher)
    {
        return new MatcherProcessor.TSqlDbccWithClauseMatcher(WithElementsPropMatcher);
    }
    /// <summary>
    /// Five of the DROP factories below take IfExistsPropMatcher as their first argument; the route
    /// and procedure-start factories do not.
    /// </summary>
    public virtual IMatcher CreateTSqlDropAssemblyMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> AssemblyNamesPropMatcher, OptionMatcher WithNoDependentsPropMatcher)
    {
        return new MatcherProcessor.TSqlDropAssemblyMatcher(IfExistsPropMatcher, AssemblyNamesPropMatcher, WithNoDependentsPropMatcher);
    }
    public virtual IMatcher CreateTSqlDropDatabaseMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> DatabaseNamesPropMatcher)
    {
        return new MatcherProcessor.TSqlDropDatabaseMatcher(IfExistsPropMatcher, DatabaseNamesPropMatcher);
    }
    /// <summary>
    /// The names are matched as a sequence of SqlIndexOnObject, unlike the SqlName sequences used
    /// for assemblies, databases and triggers.
    /// </summary>
    public virtual IMatcher CreateTSqlDropIndexMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlIndexOnObject> IndexNamesPropMatcher)
    {
        return new MatcherProcessor.TSqlDropIndexMatcher(IfExistsPropMatcher, IndexNamesPropMatcher);
    }
    public virtual IMatcher CreateTSqlDropProcedureStartMatcher(IMatcher ProcedureOrProcPropMatcher)
    {
        return new MatcherProcessor.TSqlDropProcedureStartMatcher(ProcedureOrProcPropMatcher);
    }
    public virtual IMatcher CreateTSqlDropRouteMatcher(IMatcher RouteNamePropMatcher)
    {
        return new MatcherProcessor.TSqlDropRouteMatcher(RouteNamePropMatcher);
    }
    public virtual IMatcher CreateTSqlDropSynonymMatcher(OptionMatcher IfExistsPropMatcher, IMatcher SynonymNamePropMatcher)
    {
        return new MatcherProcessor.TSqlDropSynonymMatcher(IfExistsPropMatcher, SynonymNamePropMatcher);
    }
    public virtual IMatcher CreateTSqlDropTriggerMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> TriggerNamesPropMatcher)
    {
        return new MatcherProcessor.TSqlDropTriggerMatcher(IfExistsPropMatcher, TriggerNamesPropMatcher);
    }
    public virtual IMatcher CreateTSqlDropTypeMatcher(OptionMatcher IfExistsPropMatcher, IMatcher TypeNamePropMatcher)
    {
        return new MatcherProcessor.TSqlDropTypeMatcher(IfExistsPropMatcher, TypeNamePropMatcher);
    }
    /// <summary>
    /// IndexNamePropMatcher is required, and the three OptionMatchers after it are passed on in the
    /// order On, ObjectName, WithIndexOption.
    /// </summary>
    public virtual IMatcher CreateTSqlIndexOnObjectMatcher(IMatcher IndexNamePropMatcher, OptionMatcher OnPropMatcher, OptionMatcher ObjectNamePropMatcher, OptionMatcher WithIndexOptionPropMatcher)
    {
        return new MatcherProcessor.TSqlIndexOnObjectMatcher(IndexNamePropMatcher, OnPropMatcher, ObjectNamePropMatcher, WithIndexOptionPropMatcher);
    }
    public virtual IMatcher CreateTSqlContextSpecificationMatcher(IMatcher EqualsExprPropMatcher, OptionMatcher ContextSpecificationWithClausePropMatcher)
    {
        return new MatcherProcessor.TSqlContextSpecificationMatcher(EqualsExprPropMatcher, ContextSpecificationWithClausePropMatcher);
    }
    public virtual IMatcher CreateTSqlCookieIntoMatcher(IMatcher VarbinaryVariablePropMatcher)
    {
        return new MatcherProcessor.TSqlCookieIntoMatcher(VarbinaryVariablePropMatcher);
    }
    /// <summary>
    /// ExecuteOptionsPropMatcher, typed ISeqMatcher&lt;SqlExecuteBodyOption&gt;, is the last
    /// argument here and in the three EXECUTE body factories that follow.
    /// </summary>
    public virtual IMatcher CreateTSqlExecuteAsBodyMatcher(ChoiceMatcher ContextSpecificationPropMatcher, ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher)
    {
        return new MatcherProcessor.TSqlExecuteAsBodyMatcher(ContextSpecificationPropMatcher, ExecuteOptionsPropMatcher);
    }
    /// <summary>
    /// The argument sequence uses TSqlExecuteArg, the same element type that the plain and
    /// data-source EXECUTE bodies use for their parameters.
    /// </summary>
    public virtual IMatcher CreateTSqlExecuteAtBodyMatcher(ISeqMatcher<TSqlExecuteArg> ArgumentPropMatcher, IMatcher ServerNamePropMatcher, ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher)
    {
        return new MatcherProcessor.TSqlExecuteAtBodyMatcher(ArgumentPropMatcher, ServerNamePropMatcher, ExecuteOptionsPropMatcher);
    }
    /// <summary>
    /// Six arguments are forwarded in order. ReturnStatusNamePropMatcher and AssignPropMatcher
    /// share the OptionMatcher type and lead the list, so swapping them still compiles.
    /// </summary>
    public virtual IMatcher CreateTSqlExecuteBodyMatcher(OptionMatcher ReturnStatusNamePropMatcher, OptionMatcher AssignPropMatcher, IMatcher ModuleNamePropMatcher, ISeqMatcher<TSqlExecuteArg> ParametersPropMatcher, OptionMatcher WithClausePropMatcher, ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher)
    {
        return new MatcherProcessor.TSqlExecuteBodyMatcher(ReturnStatusNamePropMatcher, AssignPropMatcher, ModuleNamePropMatcher, ParametersPropMatcher, WithClausePropMatcher, ExecuteOptionsPropMatcher);
    }
    /// <summary>
    /// Seven arguments: the same two leading OptionMatchers as the plain EXECUTE body, then three
    /// required IMatchers for provider, init string and procedure, then the two sequences.
    /// </summary>
    public virtual IMatcher CreateTSqlExecuteOpenDataSourceBodyMatcher(OptionMatcher ReturnStatusNamePropMatcher, OptionMatcher AssignPropMatcher, IMatcher ProviderNamePropMatcher, IMatcher InitStringPropMatcher, IMatcher ProcedureNamePropMatcher, ISeqMatcher<TSqlExecuteArg> ParametersPropMatcher, ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher)
    {
        return new MatcherProcessor.TSqlExecuteOpenDataSourceBodyMatcher(ReturnStatusNamePropMatcher, AssignPropMatcher, ProviderNamePropMatcher, InitStringPropMatcher, ProcedureNamePropMatcher, ParametersPropMatcher, ExecuteOptionsPropMatcher);
    }
    /// <summary>
    /// ValuePropMatcher is the only required matcher, and the four OptionMatchers around it must be
    /// passed in the order Name, Assign, then Output, Comma after the value.
    /// </summary>
    public virtual IMatcher CreateTSqlExecuteProcedureArgMatcher(OptionMatcher NamePropMatcher, OptionMatcher AssignPropMatcher, IMatcher ValuePropMatcher, OptionMatcher OutputPropMatcher, OptionMatcher CommaPropMatcher)
    {
        return new MatcherProcessor.TSqlExecuteProcedureArgMatcher(NamePropMatcher, AssignPropMatcher, ValuePropMatcher, OutputPropMatcher, CommaPropMatcher);
    }
    /// <summary>
    /// The last parameterless factory returns a new TSqlExecuteRecompileOptionMatcher on every
    /// call.
    /// </summary>
    public virtual IMatcher CreateTSqlExecuteRecompileOptionMatcher()
    {
        return new MatcherProcessor.TSqlExecuteRecompileOptionMatcher();
    }
}
