/*
 * Maps a pair of numeric codes, a language extent and a node type, to a small adapter object that
 * routes visitor hooks for one node class back to this provider. CreateDelegate handles only
 * extent 1, where it switches over node-type codes 0 through 114 and builds a fresh adapter from
 * the provider itself and the visitor request. Every other pair is passed to the
 * SqlDelegateProvider base. Each nested adapter below derives from AstDelegate for one concrete
 * node class and keeps the provider as its owner. Its five overridden hooks call owner methods
 * whose names end in that node's name. The adapters add no state beyond that owner reference, so
 * all per-node behavior lives in the provider's methods.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
namespace Miberia.Hv.Sql.Ast;
#pragma warning restore IDE1006
#pragma warning restore CS1591
/// <summary>
/// Dispatches visitization of ast to language specific methods.
/// </summary>
public abstract partial class HvDelegateProvider<TContext>
    : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Returns the adapter for one node type under one extent for the given request. A new instance
    /// is built on every call and nothing is cached, so two calls with the same arguments produce
    /// two distinct objects. For example, (1, 3, request) yields an AnalyzeTableDelegate bound to
    /// this provider. Both (1, 115, request) and (2, 3, request) end at the base implementation.
    /// </summary>
    protected override Zenletia.Common.Tools.IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, Zenletia.Common.Visitor.VisitorRequest request)
    {
        // Only extent 1 is handled by this override. For any other extent the switch is skipped
        // and control drops to the base call, so the same astType number can lead to a different
        // adapter under another extent.
        if (languageExtent == 1)
        {
            // The astType codes in this switch run without gaps from 0 to 114, and each maps to
            // exactly one adapter type. The token and keyword codes 99 to 114 sit between case 5
            // and case 6 in the text. C# cases are matched by value and cannot fall through, so
            // this placement has no effect on which adapter is chosen.
            switch (astType)
            {
                // Code 0 selects the drop-partition adapter. Every case passes this provider as
                // the owner, so the adapter's hooks call back into this same instance, and it
                // passes the request on unchanged.
                case 0:
                    return new DropPartitionDelegate(this, request);
                case 1:
                    return new IgnoreProtectionDelegate(this, request);
                case 2:
                    return new SetTablePropertiesDelegate(this, request);
                case 3:
                    return new AnalyzeTableDelegate(this, request);
                case 4:
                    return new ComputeStatisticsDelegate(this, request);
                case 5:
                    return new ForClauseDelegate(this, request);
                // Codes 99 through 114 form the keyword, operator and punctuator group. A new code
                // must be unique across the whole switch: a duplicate case label does not compile,
                // and a code left out here reaches the base provider instead of an adapter from
                // this class.
                case 99:
                    return new AsByKeywordDelegate(this, request);
                case 100:
                    return new CursorAttributeKeywordDelegate(this, request);
                case 101:
                    return new DbSchemaConnectorKeywordDelegate(this, request);
                case 102:
                    return new DefinedTerminatedKeywordDelegate(this, request);
                case 103:
                    return new ExtendedFormattedKeywordDelegate(this, request);
                case 104:
                    return new KeywordDelegate(this, request);
                case 105:
                    return new OperatorDelegate(this, request);
                case 106:
                    return new OverwriteIntoKeywordDelegate(this, request);
                case 107:
                    return new ProcedureProcKeywordDelegate(this, request);
                case 108:
                    return new PunctuatorDelegate(this, request);
                case 109:
                    return new RecordReaderOrWriterKeywordDelegate(this, request);
                case 110:
                    return new RowTypeTypeKeywordDelegate(this, request);
                case 111:
                    return new SemiAntiKeywordDelegate(this, request);
                case 112:
                    return new SetUnsetKeywordDelegate(this, request);
                case 113:
                    return new StoredAsKeywordDelegate(this, request);
                case 114:
                    return new TypeAliasKeywordDelegate(this, request);
                // Code 6 resumes the ascending run that continues to 98, directly after the 0 to 5
                // block above.
                case 6:
                    return new AsSelectTableContentDelegate(this, request);
                case 7:
                    return new DisableOptionDelegate(this, request);
                case 8:
                    return new EnableOptionDelegate(this, request);
                case 9:
                    return new WithSerdePropertiesDelegate(this, request);
                case 10:
                    return new CheckConstraintDefinitionDelegate(this, request);
                case 11:
                    return new ReferentialConstraintDefinitionDelegate(this, request);
                case 12:
                    return new UniqueConstraintDefinitionDelegate(this, request);
                case 13:
                    return new ClusteredDelegate(this, request);
                case 14:
                    return new ClusteredByDelegate(this, request);
                case 15:
                    return new InputFormatDelegate(this, request);
                case 16:
                    return new LocationDelegate(this, request);
                case 17:
                    return new PartitionedByDelegate(this, request);
                case 18:
                    return new SkewedByDelegate(this, request);
                case 19:
                    return new SortedByDelegate(this, request);
                case 20:
                    return new StoredDelegate(this, request);
                case 21:
                    return new StoredAsFileTypeDelegate(this, request);
                case 22:
                    return new StoredByBodyDelegate(this, request);
                case 23:
                    return new TableCommentDelegate(this, request);
                case 24:
                    return new DelimitedCollectionDelegate(this, request);
                case 25:
                    return new DelimitedFieldsDelegate(this, request);
                case 26:
                    return new DelimitedLinesDelegate(this, request);
                case 27:
                    return new DelimitedMapKeysDelegate(this, request);
                case 28:
                    return new DelimitedNullDelegate(this, request);
                case 29:
                    return new DelimitedOptionBodyDelegate(this, request);
                case 30:
                    return new EscapedDelegate(this, request);
                case 31:
                    return new RowFormatDelegate(this, request);
                case 32:
                    return new RowFormatDelimitedDelegate(this, request);
                case 33:
                    return new RowFormatSerdeDelegate(this, request);
                case 34:
                    return new AllocateCursorDelegate(this, request);
                case 35:
                    return new AllocateCursorProcedureDelegate(this, request);
                case 36:
                    return new AllocateCursorResultDelegate(this, request);
                case 37:
                    return new CursorDeclareDelegate(this, request);
                case 38:
                    return new ExpressionDelegate(this, request);
                case 39:
                    return new OpenStatementDelegate(this, request);
                case 40:
                    return new QueryDelegate(this, request);
                case 41:
                    return new DescribeDatabaseDelegate(this, request);
                case 42:
                    return new DescribeTableDelegate(this, request);
                case 43:
                    return new BitwiseExprDelegate(this, request);
                case 44:
                    return new CursorNameAttributeDelegate(this, request);
                case 45:
                    return new DivExprDelegate(this, request);
                case 46:
                    return new DoubleEqlExprDelegate(this, request);
                case 47:
                    return new EqualExprDelegate(this, request);
                case 48:
                    return new RegexpDelegate(this, request);
                case 49:
                    return new TypeAttributeAccessDelegate(this, request);
                case 50:
                    return new NotSymbolOperatorDelegate(this, request);
                case 51:
                    return new AlterFunctionStartDelegate(this, request);
                case 52:
                    return new ReplaceFunctionStartDelegate(this, request);
                case 53:
                    return new ComputeStatsDelegate(this, request);
                case 54:
                    return new InvalidateMetadataDelegate(this, request);
                case 55:
                    return new LoadDataDelegate(this, request);
                case 56:
                    return new RefreshDelegate(this, request);
                case 57:
                    return new AssignmentStatDelegate(this, request);
                case 58:
                    return new ColumnDefinitionDelegate(this, request);
                case 59:
                    return new CommentDelegate(this, request);
                case 60:
                    return new DistributeByDelegate(this, request);
                case 61:
                    return new ExecuteBodyArgumentListDelegate(this, request);
                case 62:
                    return new InAndOutParameterModeDelegate(this, request);
                case 63:
                    return new LateralViewDelegate(this, request);
                case 64:
                    return new LeftSemiOrAntiJoinDelegate(this, request);
                case 65:
                    return new LocalVariableDeclareDelegate(this, request);
                case 66:
                    return new LocalVariableDeclareSingleLineDelegate(this, request);
                case 67:
                    return new LocalVariableSetDelegate(this, request);
                case 68:
                    return new LocalVariableSetParenDelegate(this, request);
                case 69:
                    return new PartitionClauseDelegate(this, request);
                case 70:
                    return new RecordReaderWriterClassDelegate(this, request);
                case 71:
                    return new RoutineBodyExprDelegate(this, request);
                case 72:
                    return new RoutineBodyStartIsDelegate(this, request);
                case 73:
                    return new RoutineBodyStatDelegate(this, request);
                case 74:
                    return new SelectClusterByDelegate(this, request);
                case 75:
                    return new SetUnsetSerdePropertiesDelegate(this, request);
                case 76:
                    return new SetUnsetLocationDelegate(this, request);
                case 77:
                    return new SetStatementDelegate(this, request);
                case 78:
                    return new ShowPartitionsDelegate(this, request);
                case 79:
                    return new SortByDelegate(this, request);
                case 80:
                    return new StatDelegate(this, request);
                case 81:
                    return new TablePropertiesDelegate(this, request);
                case 82:
                    return new UseDatabaseDelegate(this, request);
                case 83:
                    return new InsertFromClauseDelegate(this, request);
                case 84:
                    return new InsertIntoBodyDelegate(this, request);
                case 85:
                    return new JvmBooleanFlagDelegate(this, request);
                case 86:
                    return new JvmCustomFlagDelegate(this, request);
                case 87:
                    return new JvmFlagListExprDelegate(this, request);
                case 88:
                    return new AlterProcedureStartDelegate(this, request);
                case 89:
                    return new CreateProcedureStartDelegate(this, request);
                case 90:
                    return new ReplaceProcedureStartDelegate(this, request);
                case 91:
                    return new ArrayTypeDelegate(this, request);
                case 92:
                    return new DataTypeArrayDelegate(this, request);
                case 93:
                    return new MapTypeDelegate(this, request);
                case 94:
                    return new UniontypeTypeDelegate(this, request);
                case 95:
                    return new ColumnNameDelegate(this, request);
                case 96:
                    return new GlobalStartOptionDelegate(this, request);
                case 97:
                    return new ViewCommentDelegate(this, request);
                // Code 98 ends the 6 to 98 run. Together with 0 to 5 and 99 to 114, it completes
                // the contiguous range 0 to 114 handled here.
                case 98:
                    return new ViewTablePropertiesDelegate(this, request);
            }
        }
        // Reached when the extent is not 1, or when extent 1 carries a code outside 0 to 114,
        // because those are the only cases that do not return earlier. The base
        // SqlDelegateProvider then decides what to build for that pair, and this override returns
        // its result unchanged.
        return base.CreateDelegate(languageExtent, astType, request);
    }

    /// <summary>
    /// Adapter for HvDropPartition nodes, created for code 0 under extent 1. It is private and
    /// nested, so it can only be constructed inside the provider. Its AstDelegate base is typed on
    /// HvDropPartition, so each hook receives the node already as that class together with the
    /// caller's context.
    /// </summary>
    private class DropPartitionDelegate
        : Zenletia.Common.Tools.AstDelegate<HvDropPartition, TContext>
    {
        /// <summary>
        /// The provider that created this adapter. Every hook forwards to it, so the adapter has no
        /// behavior of its own. The field is readonly and assigned once, in the constructor.
        /// </summary>
        private readonly HvDelegateProvider<TContext> owner;
        /// <summary>
        /// Passes the request to the AstDelegate base and records the owner. CreateDelegate
        /// supplies its own instance here, so the hooks reach the provider that built the adapter.
        /// </summary>
        public DropPartitionDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            // The owner is stored as given, without a null check. A null owner would only show up
            // when the first hook runs and the forwarding call dereferences it.
            this.owner = owner;
        }
        /// <summary>
        /// Forwards the main Visit hook to VisitDropPartition with the same node and context. When
        /// and how often this runs is decided by the AstDelegate base, not here.
        /// </summary>
        protected override void Visit(HvDropPartition node, TContext ctx)
            => owner.VisitDropPartition(node, ctx);
        /// <summary>
        /// The BeforeChildren hook goes to BeforeChildrenDropPartition, giving the provider a place
        /// to act ahead of any child handling the base performs.
        /// </summary>
        protected override void BeforeChildren(HvDropPartition node, TContext ctx)
            => owner.BeforeChildrenDropPartition(node, ctx);
        /// <summary>
        /// The matching AfterChildren hook goes to AfterChildrenDropPartition. Any state that
        /// BeforeChildrenDropPartition put into the context is still available to it, because the
        /// same context object is passed through.
        /// </summary>
        protected override void AfterChildren(HvDropPartition node, TContext ctx)
            => owner.AfterChildrenDropPartition(node, ctx);
        /// <summary>
        /// EnterNode and ExitNode form a second pair, forwarded to EnterNodeDropPartition and
        /// ExitNodeDropPartition. The adapter does not reorder or skip any hook.
        /// </summary>
        protected override void EnterNode(HvDropPartition node, TContext ctx)
            => owner.EnterNodeDropPartition(node, ctx);
        protected override void ExitNode(HvDropPartition node, TContext ctx)
            => owner.ExitNodeDropPartition(node, ctx);
    }
    /// <summary>
    /// Adapter for HvIgnoreProtection nodes, built for code 1 under extent 1. It has the same shape
    /// as the drop-partition adapter: one owner field and five hooks that forward without adding
    /// logic.
    /// </summary>
    private class IgnoreProtectionDelegate
        : Zenletia.Common.Tools.AstDelegate<HvIgnoreProtection, TContext>
    {
        private readonly HvDelegateProvider<TContext> owner;
        public IgnoreProtectionDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Each hook passes the node and context straight through. A provider method such as
        /// VisitIgnoreProtection therefore sees exactly the object the visitor handed to the
        /// adapter.
        /// </summary>
        protected override void Visit(HvIgnoreProtection node, TContext ctx)
            => owner.VisitIgnoreProtection(node, ctx);
        protected override void BeforeChildren(HvIgnoreProtection node, TContext ctx)
            => owner.BeforeChildrenIgnoreProtection(node, ctx);
        protected override void AfterChildren(HvIgnoreProtection node, TContext ctx)
            => owner.AfterChildrenIgnoreProtection(node, ctx);
        protected override void EnterNode(HvIgnoreProtection node, TContext ctx)
            => owner.EnterNodeIgnoreProtection(node, ctx);
        protected override void ExitNode(HvIgnoreProtection node, TContext ctx)
            => owner.ExitNodeIgnoreProtection(node, ctx);
    }
    /// <summary>
    /// Adapter for HvSetTableProperties nodes, returned for code 2. It only routes the five
    /// lifecycle hooks to the provider's SetTableProperties-suffixed methods.
    /// </summary>
    private class SetTablePropertiesDelegate
        : Zenletia.Common.Tools.AstDelegate<HvSetTableProperties, TContext>
    {
        /// <summary>
        /// The reference back to the creating provider, which is the single target of every
        /// forwarded call below.
        /// </summary>
        private readonly HvDelegateProvider<TContext> owner;
        public SetTablePropertiesDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode each map one-to-one onto a
        /// provider method. Renaming any of those provider methods requires changing the matching
        /// line here.
        /// </summary>
        protected override void Visit(HvSetTableProperties node, TContext ctx)
            => owner.VisitSetTableProperties(node, ctx);
        protected override void BeforeChildren(HvSetTableProperties node, TContext ctx)
            => owner.BeforeChildrenSetTableProperties(node, ctx);
        protected override void AfterChildren(HvSetTableProperties node, TContext ctx)
            => owner.AfterChildrenSetTableProperties(node, ctx);
        protected override void EnterNode(HvSetTableProperties node, TContext ctx)
            => owner.EnterNodeSetTableProperties(node, ctx);
        protected override void ExitNode(HvSetTableProperties node, TContext ctx)
            => owner.ExitNodeSetTableProperties(node, ctx);
    }
    /// <summary>
    /// Adapter for HvAnalyzeTable nodes, returned for code 3. This is the adapter in the (1, 3,
    /// request) example traced at CreateDelegate.
    /// </summary>
    private class AnalyzeTableDelegate
        : Zenletia.Common.Tools.AstDelegate<HvAnalyzeTable, TContext>
    {
        private readonly HvDelegateProvider<TContext> owner;
        public AnalyzeTableDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Routes the visit of an analyze-table node to VisitAnalyzeTable. The context type
        /// TContext is the provider's own type parameter, so no conversion happens between adapter
        /// and provider.
        /// </summary>
        protected override void Visit(HvAnalyzeTable node, TContext ctx)
            => owner.VisitAnalyzeTable(node, ctx);
        protected override void BeforeChildren(HvAnalyzeTable node, TContext ctx)
            => owner.BeforeChildrenAnalyzeTable(node, ctx);
        protected override void AfterChildren(HvAnalyzeTable node, TContext ctx)
            => owner.AfterChildrenAnalyzeTable(node, ctx);
        protected override void EnterNode(HvAnalyzeTable node, TContext ctx)
            => owner.EnterNodeAnalyzeTable(node, ctx);
        protected override void ExitNode(HvAnalyzeTable node, TContext ctx)
            => owner.ExitNodeAnalyzeTable(node, ctx);
    }
    /// <summary>
    /// Adapter for HvComputeStatistics nodes, returned for code 4. It is distinct from the adapter
    /// for code 53, which is also built in the switch above but maps to a different class.
    /// </summary>
    private class ComputeStatisticsDelegate
        : Zenletia.Common.Tools.AstDelegate<HvComputeStatistics, TContext>
    {
        private readonly HvDelegateProvider<TContext> owner;
        public ComputeStatisticsDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// All five ComputeStatistics hooks follow the same pattern: the node and context go in
        /// unchanged, and nothing is returned because the hooks are void.
        /// </summary>
        protected override void Visit(HvComputeStatistics node, TContext ctx)
            => owner.VisitComputeStatistics(node, ctx);
        protected override void BeforeChildren(HvComputeStatistics node, TContext ctx)
            => owner.BeforeChildrenComputeStatistics(node, ctx);
        protected override void AfterChildren(HvComputeStatistics node, TContext ctx)
            => owner.AfterChildrenComputeStatistics(node, ctx);
        protected override void EnterNode(HvComputeStatistics node, TContext ctx)
            => owner.EnterNodeComputeStatistics(node, ctx);
        protected override void ExitNode(HvComputeStatistics node, TContext ctx)
            => owner.ExitNodeComputeStatistics(node, ctx);
    }
    /// <summary>
    /// Adapter for HvForClause nodes, returned for code 5, which is the last code before the
    /// keyword group in the switch text.
    /// </summary>
    private class ForClauseDelegate
        : Zenletia.Common.Tools.AstDelegate<HvForClause, TContext>
    {
        private readonly HvDelegateProvider<TContext> owner;
        /// <summary>
        /// Like the other adapter constructors, this one takes the provider first and the request
        /// second, in the same order CreateDelegate passes them.
        /// </summary>
        public ForClauseDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(HvForClause node, TContext ctx)
            => owner.VisitForClause(node, ctx);
        protected override void BeforeChildren(HvForClause node, TContext ctx)
            => owner.BeforeChildrenForClause(node, ctx);
        protected override void AfterChildren(HvForClause node, TContext ctx)
            => owner.AfterChildrenForClause(node, ctx);
        protected override void EnterNode(HvForClause node, TContext ctx)
            => owner.EnterNodeForClause(node, ctx);
        protected override void ExitNode(HvForClause node, TContext ctx)
            => owner.ExitNodeForClause(node, ctx);
    }
    /// <summary>
    /// Adapter for HvAsByKeyword nodes, returned for code 99, the first code of the keyword group.
    /// </summary>
    private class AsByKeywordDelegate
        : Zenletia.Common.Tools.AstDelegate<HvAsByKeyword, TContext>
    {
        private readonly HvDelegateProvider<TContext> owner;
        public AsByKeywordDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards to VisitAsByKeyword and its four sibling methods. The adapter's own type
        /// parameter fixes the node class, so an HvAsByKeyword is all these hooks can receive.
        /// </summary>
        protected override void Visit(HvAsByKeyword node, TContext ctx)
            => owner.VisitAsByKeyword(node, ctx);
        protected override void BeforeChildren(HvAsByKeyword node, TContext ctx)
            => owner.BeforeChildrenAsByKeyword(node, ctx);
        protected override void AfterChildren(HvAsByKeyword node, TContext ctx)
            => owner.AfterChildrenAsByKeyword(node, ctx);
        protected override void EnterNode(HvAsByKeyword node, TContext ctx)
            => owner.EnterNodeAsByKeyword(node, ctx);
        protected override void ExitNode(HvAsByKeyword node, TContext ctx)
            => owner.ExitNodeAsByKeyword(node, ctx);
    }
    /// <summary>
    /// Adapter for HvCursorAttributeKeyword nodes, returned for code 100.
    /// </summary>
    private class CursorAttributeKeywordDelegate
        : Zenletia.Common.Tools.AstDelegate<HvCursorAttributeKeyword, TContext>
    {
        /// <summary>
        /// Holds the owning provider. Because the adapter is a nested class, it can call the
        /// provider's members through this reference.
        /// </summary>
        private readonly HvDelegateProvider<TContext> owner;
        public CursorAttributeKeywordDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(HvCursorAttributeKeyword node, TContext ctx)
            => owner.VisitCursorAttributeKeyword(node, ctx);
        protected override void BeforeChildren(HvCursorAttributeKeyword node, TContext ctx)
            => owner.BeforeChildrenCursorAttributeKeyword(node, ctx);
        protected override void AfterChildren(HvCursorAttributeKeyword node, TContext ctx)
            => owner.AfterChildrenCursorAttributeKeyword(node, ctx);
        protected override void EnterNode(HvCursorAttributeKeyword node, TContext ctx)
            => owner.EnterNodeCursorAttributeKeyword(node, ctx);
        protected override void ExitNode(HvCursorAttributeKeyword node, TContext ctx)
            => owner.ExitNodeCursorAttributeKeyword(node, ctx);
    }
    /// <summary>
    /// Adapter for HvDbSchemaConnectorKeyword nodes, returned for code 101. It routes each of its
    /// five hooks to the provider method with the DbSchemaConnectorKeyword suffix.
    /// </summary>
    private class DbSchemaConnectorKeywordDelegate
        : Zenletia.Common.Tools.AstDelegate<HvDbSchemaConnectorKeyword, TContext>
    {
        private readonly HvDelegateProvider<TContext> owner;
        public DbSchemaConnectorKeywordDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// The visit, the before- and after-children calls, and the enter and exit calls all reach
        /// the provider with the same two arguments and in whatever order the base invokes them.
        /// </summary>
        protected override void Visit(HvDbSchemaConnectorKeyword node, TContext ctx)
            => owner.VisitDbSchemaConnectorKeyword(node, ctx);
        protected override void BeforeChildren(HvDbSchemaConnectorKeyword node, TContext ctx)
            => owner.BeforeChildrenDbSchemaConnectorKeyword(node, ctx);
        protected override void AfterChildren(HvDbSchemaConnectorKeyword node, TContext ctx)
            => owner.AfterChildrenDbSchemaConnectorKeyword(node, ctx);
        protected override void EnterNode(HvDbSchemaConnectorKeyword node, TContext ctx)
            => owner.EnterNodeDbSchemaConnectorKeyword(node, ctx);
        protected override void ExitNode(HvDbSchemaConnectorKeyword node, TContext ctx)
            => owner.ExitNodeDbSchemaConnectorKeyword(node, ctx);
    }
    /// <summary>
    /// Adapter for HvDefinedTerminatedKeyword nodes, returned for code 102.
    /// </summary>
    private class DefinedTerminatedKeywordDelegate
        : Zenletia.Common.Tools.AstDelegate<HvDefinedTerminatedKeyword, TContext>
    {
        private readonly HvDelegateProvider<TContext> owner;
        /// <summary>
        /// The request goes to the AstDelegate base constructor before the owner is stored, so the
        /// base has been set up from the request by the time the owner field is assigned.
        /// </summary>
        public DefinedTerminatedKeywordDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(HvDefinedTerminatedKeyword node, TContext ctx)
            => owner.VisitDefinedTerminatedKeyword(node, ctx);
        protected override void BeforeChildren(HvDefinedTerminatedKeyword node, TContext ctx)
            => owner.BeforeChildrenDefinedTerminatedKeyword(node, ctx);
        protected override void AfterChildren(HvDefinedTerminatedKeyword node, TContext ctx)
            => owner.AfterChildrenDefinedTerminatedKeyword(node, ctx);
        protected override void EnterNode(HvDefinedTerminatedKeyword node, TContext ctx)
            => owner.EnterNodeDefinedTerminatedKeyword(node, ctx);
        protected override void ExitNode(HvDefinedTerminatedKeyword node, TContext ctx)
            => owner.ExitNodeDefinedTerminatedKeyword(node, ctx);
    }
    /// <summary>
    /// Adapter for HvExtendedFormattedKeyword nodes, returned for code 103.
    /// </summary>
    private class ExtendedFormattedKeywordDelegate
        : Zenletia.Common.Tools.AstDelegate<HvExtendedFormattedKeyword, TContext>
    {
        private readonly HvDelegateProvider<TContext> owner;
        public ExtendedFormattedKeywordDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Pure forwarding to the ExtendedFormattedKeyword methods of the provider. Adding behavior
        /// here would affect only this node class and bypass the provider's methods.
        /// </summary>
        protected override void Visit(HvExtendedFormattedKeyword node, TContext ctx)
            => owner.VisitExtendedFormattedKeyword(node, ctx);
        protected override void BeforeChildren(HvExtendedFormattedKeyword node, TContext ctx)
            => owner.BeforeChildrenExtendedFormattedKeyword(node, ctx);
        protected override void AfterChildren(HvExtendedFormattedKeyword node, TContext ctx)
            => owner.AfterChildrenExtendedFormattedKeyword(node, ctx);
        protected override void EnterNode(HvExtendedFormattedKeyword node, TContext ctx)
            => owner.EnterNodeExtendedFormattedKeyword(node, ctx);
        protected override void ExitNode(HvExtendedFormattedKeyword node, TContext ctx)
            => owner.ExitNodeExtendedFormattedKeyword(node, ctx);
    }
    /// <summary>
    /// Adapter for the plain HvKeyword node class, returned for code 104. It is separate from the
    /// more specific keyword adapters for codes 99 to 114, each of which has its own node class.
    /// </summary>
    private class KeywordDelegate
        : Zenletia.Common.Tools.AstDelegate<HvKeyword, TContext>
    {
        private readonly HvDelegateProvider<TContext> owner;
        public KeywordDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Sends generic keyword nodes to VisitKeyword and the related Keyword-suffixed hooks. A
        /// node of one of the specific keyword classes reaches its own adapter instead, because
        /// each code builds a different adapter.
        /// </summary>
        protected override void Visit(HvKeyword node, TContext ctx)
            => owner.VisitKeyword(node, ctx);
        protected override void BeforeChildren(HvKeyword node, TContext ctx)
            => owner.BeforeChildrenKeyword(node, ctx);
        protected override void AfterChildren(HvKeyword node, TContext ctx)
            => owner.AfterChildrenKeyword(node, ctx);
        protected override void EnterNode(HvKeyword node, TContext ctx)
            => owner.EnterNodeKeyword(node, ctx);
        protected override void ExitNode(HvKeyword node, TContext ctx)
            => owner.ExitNodeKeyword(node, ctx);
    }
    /// <summary>
    /// Adapter for HvOperator nodes, returned for code 105.
    /// </summary>
    private class OperatorDelegate
        : Zenletia.Common.Tools.AstDelegate<HvOperator, TContext>
    {
        private readonly HvDelegateProvider<TContext> owner;
        public OperatorDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Operator nodes are forwarded hook by hook to the Operator-suffixed provider methods. The
        /// adapter does not inspect which operator the node holds.
        /// </summary>
        protected override void Visit(HvOperator node, TContext ctx)
            => owner.VisitOperator(node, ctx);
        protected override void BeforeChildren(HvOperator node, TContext ctx)
            => owner.BeforeChildrenOperator(node, ctx);
        protected override void AfterChildren(HvOperator node, TContext ctx)
            => owner.AfterChildrenOperator(node, ctx);
        protected override void EnterNode(HvOperator node, TContext ctx)
            => owner.EnterNodeOperator(node, ctx);
        protected override void ExitNode(HvOperator node, TContext ctx)
            => owner.ExitNodeOperator(node, ctx);
    }
    /// <summary>
    /// Adapter for HvOverwriteIntoKeyword nodes, returned for code 106.
    /// </summary>
    private class OverwriteIntoKeywordDelegate
        : Zenletia.Common.Tools.AstDelegate<HvOverwriteIntoKeyword, TContext>
    {
        private readonly HvDelegateProvider<TContext> owner;
        /// <summary>
        /// Stores the provider so the OverwriteIntoKeyword hooks below can call it. The request is
        /// consumed only by the base class.
        /// </summary>
        public OverwriteIntoKeywordDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(HvOverwriteIntoKeyword node, TContext ctx)
            => owner.VisitOverwriteIntoKeyword(node, ctx);
        protected override void BeforeChildren(HvOverwriteIntoKeyword node, TContext ctx)
            => owner.BeforeChildrenOverwriteIntoKeyword(node, ctx);
        protected override void AfterChildren(HvOverwriteIntoKeyword node, TContext ctx)
            => owner.AfterChildrenOverwriteIntoKeyword(node, ctx);
        protected override void EnterNode(HvOverwriteIntoKeyword node, TContext ctx)
            => owner.EnterNodeOverwriteIntoKeyword(node, ctx);
        protected override void ExitNode(HvOverwriteIntoKeyword node, TContext ctx)
            => owner.ExitNodeOverwriteIntoKeyword(node, ctx);
    }
    /// <summary>
    /// Adapter for HvProcedureProcKeyword nodes, returned for code 107.
    /// </summary>
    private class ProcedureProcKeywordDelegate
        : Zenletia.Common.Tools.AstDelegate<HvProcedureProcKeyword, TContext>
    {
        private readonly HvDelegateProvider<TContext> owner;
        public ProcedureProcKeywordDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Each of the five hooks calls the provider method with the ProcedureProcKeyword suffix,
        /// with the node and context unchanged.
        /// </summary>
        protected override void Visit(HvProcedureProcKeyword node, TContext ctx)
            => owner.VisitProcedureProcKeyword(node, ctx);
        protected override void BeforeChildren(HvProcedureProcKeyword node, TContext ctx)
            => owner.BeforeChildrenProcedureProcKeyword(node, ctx);
        protected override void AfterChildren(HvProcedureProcKeyword node, TContext ctx)
            => owner.AfterChildrenProcedureProcKeyword(node, ctx);
        protected override void EnterNode(HvProcedureProcKeyword node, TContext ctx)
            => owner.EnterNodeProcedureProcKeyword(node, ctx);
        protected override void ExitNode(HvProcedureProcKeyword node, TContext ctx)
            => owner.ExitNodeProcedureProcKeyword(node, ctx);
    }
    /// <summary>
    /// Adapter for HvPunctuator nodes, returned for code 108.
    /// </summary>
    private class PunctuatorDelegate
        : Zenletia.Common.Tools.AstDelegate<HvPunctuator, TContext>
    {
        private readonly HvDelegateProvider<TContext> owner;
        public PunctuatorDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Punctuator nodes reach VisitPunctuator and its sibling hooks. As with every adapter
        /// here, a failure thrown by the provider method propagates out of the hook unchanged,
        /// since nothing here catches it.
        /// </summary>
        protected override void Visit(HvPunctuator node, TContext ctx)
            => owner.VisitPunctuator(node, ctx);
        protected override void BeforeChildren(HvPunctuator node, TContext ctx)
            => owner.BeforeChildrenPunctuator(node, ctx);
        protected override void AfterChildren(HvPunctuator node, TContext ctx)
            => owner.AfterChildrenPunctuator(node, ctx);
        protected override void EnterNode(HvPunctuator node, TContext ctx)
            => owner.EnterNodePunctuator(node, ctx);
        protected override void ExitNode(HvPunctuator node, TContext ctx)
            => owner.ExitNodePunctuator(node, ctx);
    }
    /// <summary>
    /// Adapter for HvRecordReaderOrWriterKeyword nodes, returned for code 109. It is the last
    /// adapter declared in this class, and it follows the same owner-plus-five-hooks layout as the
    /// others.
    /// </summary>
    private class RecordReaderOrWriterKeywordDelegate
        : Zenletia.Common.Tools.AstDelegate<HvRecordReaderOrWriterKeyword, TContext>
    {
        /// <summary>
        /// The owner reference for the record reader or writer keyword hooks, set once and never
        /// reassigned.
        /// </summary>
        private readonly HvDelegateProvider<TContext> owner;
        public RecordReaderOrWriterKeywordDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitRecordReaderOrWriterKeyword with the node and context as
        /// received.
        /// </summary>
        protected override void Visit(HvRecordReaderOrWriterKeyword node, TContext ctx)
            => owner.VisitRecordReaderOrWriterKeyword(node, ctx);
        /// <summary>
        /// The BeforeChildren and AfterChildren hooks go to the provider methods with the matching
        /// RecordReaderOrWriterKeyword names.
        /// </summary>
        protected override void BeforeChildren(HvRecordReaderOrWriterKeyword node, TContext ctx)
            => owner.BeforeChildrenRecordReaderOrWriterKeyword(node, ctx);
        protected override void AfterChildren(HvRecordReaderOrWriterKeyword node, TContext ctx)
            => owner.AfterChildrenRecordReaderOrWriterKeyword(node, ctx);
        /// <summary>
        /// EnterNode and ExitNode close the set of five forwarded hooks. Each one is a single call
        /// with no branching, so the adapter's behavior is entirely the provider's.
        /// </summary>
        protected override void EnterNode(HvRecordReaderOrWriterKeyword node, TContext ctx)
            => owner.EnterNodeRecordReaderOrWriterKeyword(node, ctx);
        protected override void ExitNode(HvRecordReaderOrWriterKeyword node, TContext ctx)
            => owner.ExitNodeRecordReaderOrWriterKeyword(node, ctx);
    }
}
