/*
 * Routes tree-walk callbacks for a group of Td AST node kinds to handler methods on the enclosing
 * TdDelegateProvider. Most nested classes bind one node type to AstDelegate and keep a reference
 * to the provider that built them. They override the hooks Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode so that each hook hands the node and context to the provider method named
 * after that hook and node kind. The delegates keep no state beyond that reference, so all
 * behavior lives in the provider's handlers. When each hook fires is decided by AstDelegate and
 * the VisitorRequest given at construction.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
#nullable disable
namespace Miberia.T12Data.Sql.Ast
{
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class SubstrFunctionSeparatorDelegate : AstDelegate<TdSubstrFunctionSeparator, TContext>
        {
            /// <summary>
            /// Overrides ExitNode so that a separator node reaches the provider's
            /// ExitNodeSubstrFunctionSeparator handler when this hook fires.
            /// </summary>
            protected override void ExitNode(TdSubstrFunctionSeparator node, TContext ctx)
            {
                // The node and ctx are handed on as received, with no check, cast or conversion on
                // the way.
                this.owner.ExitNodeSubstrFunctionSeparator(node, ctx);
            }
        }
        /// <summary>
        /// Binds TdUserValueFunction to the provider's five UserValueFunction handlers. The same
        /// mapping recurs in the classes below: an override of hook H on node type TdX calls
        /// owner.HX. For example, Visit on a TdUserValueFunction ends in VisitUserValueFunction,
        /// and ExitNode ends in ExitNodeUserValueFunction. Because this is a private nested class,
        /// it may call provider members that are private or protected.
        /// </summary>
        private class UserValueFunctionDelegate : AstDelegate<TdUserValueFunction, TContext>
        {
            /// <summary>
            /// Assigned once in the constructor and read-only afterwards, so every hook of this
            /// delegate reaches the same provider instance for the delegate's whole life.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes straight to the AstDelegate base constructor and is not kept here.
            /// owner is stored without a null check, so a null owner first shows up when a hook
            /// runs, as a NullReferenceException on this.owner.
            /// </summary>
            public UserValueFunctionDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// ctx is passed along exactly as received. TContext has no constraint, so if it is a
            /// value type the handler gets a copy, and any change the handler makes to that copy
            /// does not flow back to whoever invoked this hook.
            /// </summary>
            protected override void Visit(TdUserValueFunction node, TContext ctx)
            {
                this.owner.VisitUserValueFunction(node, ctx);
            }
            /// <summary>
            /// The override returns nothing and sets no flag, so it cannot itself stop or redirect
            /// the walk; any such effect has to come from the handler or the context.
            /// </summary>
            protected override void BeforeChildren(TdUserValueFunction node, TContext ctx)
            {
                this.owner.BeforeChildrenUserValueFunction(node, ctx);
            }
            protected override void AfterChildren(TdUserValueFunction node, TContext ctx)
            {
                this.owner.AfterChildrenUserValueFunction(node, ctx);
            }
            /// <summary>
            /// EnterNode is declared after the children hooks, but declaration order in a class has
            /// no bearing on call order; the sequence of hook calls comes from AstDelegate.
            /// </summary>
            protected override void EnterNode(TdUserValueFunction node, TContext ctx)
            {
                this.owner.EnterNodeUserValueFunction(node, ctx);
            }
            protected override void ExitNode(TdUserValueFunction node, TContext ctx)
            {
                this.owner.ExitNodeUserValueFunction(node, ctx);
            }
        }
        /// <summary>
        /// Forwards hooks for TdByExpressionSequence. Because AstDelegate is closed over
        /// TdByExpressionSequence, each override already receives the node with that static type.
        /// No cast is needed before calling the ByExpressionSequence handlers;
        /// ColumnNameDataTypeDelegate further down is the case where one is.
        /// </summary>
        private class ByExpressionSequenceDelegate : AstDelegate<TdByExpressionSequence, TContext>
        {
            /// <summary>
            /// A class nested in TdDelegateProvider&lt;TContext&gt; shares its TContext, so the
            /// stored provider must use the same context type as the delegate; a provider built for
            /// another context type does not fit this field.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// The class is private, so only the enclosing provider, or code nested inside it, can
            /// call this constructor.
            /// </summary>
            public ByExpressionSequenceDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdByExpressionSequence node, TContext ctx)
            {
                this.owner.VisitByExpressionSequence(node, ctx);
            }
            protected override void BeforeChildren(TdByExpressionSequence node, TContext ctx)
            {
                this.owner.BeforeChildrenByExpressionSequence(node, ctx);
            }
            protected override void AfterChildren(TdByExpressionSequence node, TContext ctx)
            {
                this.owner.AfterChildrenByExpressionSequence(node, ctx);
            }
            protected override void EnterNode(TdByExpressionSequence node, TContext ctx)
            {
                this.owner.EnterNodeByExpressionSequence(node, ctx);
            }
            protected override void ExitNode(TdByExpressionSequence node, TContext ctx)
            {
                this.owner.ExitNodeByExpressionSequence(node, ctx);
            }
        }
        /// <summary>
        /// Connects TdExecuteMap nodes to the ExecuteMap handlers. A provider that cares about only
        /// one ExecuteMap event still has all five calls made; only the matching owner method, such
        /// as EnterNodeExecuteMap for EnterNode, needs real work.
        /// </summary>
        private class ExecuteMapDelegate : AstDelegate<TdExecuteMap, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public ExecuteMapDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The hook returns void, so any result of visiting an ExecuteMap node has to be
            /// recorded by VisitExecuteMap in ctx or in provider state.
            /// </summary>
            protected override void Visit(TdExecuteMap node, TContext ctx)
            {
                this.owner.VisitExecuteMap(node, ctx);
            }
            protected override void BeforeChildren(TdExecuteMap node, TContext ctx)
            {
                this.owner.BeforeChildrenExecuteMap(node, ctx);
            }
            protected override void AfterChildren(TdExecuteMap node, TContext ctx)
            {
                this.owner.AfterChildrenExecuteMap(node, ctx);
            }
            protected override void EnterNode(TdExecuteMap node, TContext ctx)
            {
                this.owner.EnterNodeExecuteMap(node, ctx);
            }
            /// <summary>
            /// ExitNodeExecuteMap gets the same node and context objects that the other ExecuteMap
            /// hooks received for this node, since the delegate substitutes nothing.
            /// </summary>
            protected override void ExitNode(TdExecuteMap node, TContext ctx)
            {
                this.owner.ExitNodeExecuteMap(node, ctx);
            }
        }
        /// <summary>
        /// Serves TdHashOrPartitionOrDimension. The handlers are bound by name at compile time.
        /// Renaming a provider method such as VisitHashOrPartitionOrDimension therefore means
        /// changing the matching call here, or the build breaks.
        /// </summary>
        private class HashOrPartitionOrDimensionDelegate : AstDelegate<TdHashOrPartitionOrDimension, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public HashOrPartitionOrDimensionDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdHashOrPartitionOrDimension node, TContext ctx)
            {
                this.owner.VisitHashOrPartitionOrDimension(node, ctx);
            }
            protected override void BeforeChildren(TdHashOrPartitionOrDimension node, TContext ctx)
            {
                this.owner.BeforeChildrenHashOrPartitionOrDimension(node, ctx);
            }
            protected override void AfterChildren(TdHashOrPartitionOrDimension node, TContext ctx)
            {
                this.owner.AfterChildrenHashOrPartitionOrDimension(node, ctx);
            }
            protected override void EnterNode(TdHashOrPartitionOrDimension node, TContext ctx)
            {
                this.owner.EnterNodeHashOrPartitionOrDimension(node, ctx);
            }
            protected override void ExitNode(TdHashOrPartitionOrDimension node, TContext ctx)
            {
                this.owner.ExitNodeHashOrPartitionOrDimension(node, ctx);
            }
        }
        /// <summary>
        /// Passes TdOutTable events to the OutTable handlers. The delegate holds no per-node data,
        /// so one instance can serve any number of TdOutTable nodes, provided the handlers keep
        /// their state in ctx or on the provider.
        /// </summary>
        private class OutTableDelegate : AstDelegate<TdOutTable, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public OutTableDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdOutTable node, TContext ctx)
            {
                this.owner.VisitOutTable(node, ctx);
            }
            protected override void BeforeChildren(TdOutTable node, TContext ctx)
            {
                this.owner.BeforeChildrenOutTable(node, ctx);
            }
            protected override void AfterChildren(TdOutTable node, TContext ctx)
            {
                this.owner.AfterChildrenOutTable(node, ctx);
            }
            /// <summary>
            /// EnterNodeOutTable receives exactly the two arguments the hook was given; nothing is
            /// filtered, wrapped or reordered.
            /// </summary>
            protected override void EnterNode(TdOutTable node, TContext ctx)
            {
                this.owner.EnterNodeOutTable(node, ctx);
            }
            protected override void ExitNode(TdOutTable node, TContext ctx)
            {
                this.owner.ExitNodeOutTable(node, ctx);
            }
        }
        /// <summary>
        /// Handles TdOutTableSequence with a delegate of its own, so hooks on a sequence node reach
        /// the OutTableSequence handlers and not the OutTable ones.
        /// </summary>
        private class OutTableSequenceDelegate : AstDelegate<TdOutTableSequence, TContext>
        {
            /// <summary>
            /// The field is typed as the abstract provider, so the object behind it is always an
            /// instance of some concrete subclass of TdDelegateProvider.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public OutTableSequenceDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdOutTableSequence node, TContext ctx)
            {
                this.owner.VisitOutTableSequence(node, ctx);
            }
            protected override void BeforeChildren(TdOutTableSequence node, TContext ctx)
            {
                this.owner.BeforeChildrenOutTableSequence(node, ctx);
            }
            protected override void AfterChildren(TdOutTableSequence node, TContext ctx)
            {
                this.owner.AfterChildrenOutTableSequence(node, ctx);
            }
            protected override void EnterNode(TdOutTableSequence node, TContext ctx)
            {
                this.owner.EnterNodeOutTableSequence(node, ctx);
            }
            protected override void ExitNode(TdOutTableSequence node, TContext ctx)
            {
                this.owner.ExitNodeOutTableSequence(node, ctx);
            }
        }
        /// <summary>
        /// Routes TdTableOperator hooks. Exceptions thrown by a TableOperator handler are not
        /// caught here, so they propagate directly out of the hook into AstDelegate.
        /// </summary>
        private class TableOperatorDelegate : AstDelegate<TdTableOperator, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public TableOperatorDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdTableOperator node, TContext ctx)
            {
                // Visit does nothing before or after the call, so the TdTableOperator handler
                // alone decides what a visit of this node means.
                this.owner.VisitTableOperator(node, ctx);
            }
            protected override void BeforeChildren(TdTableOperator node, TContext ctx)
            {
                this.owner.BeforeChildrenTableOperator(node, ctx);
            }
            protected override void AfterChildren(TdTableOperator node, TContext ctx)
            {
                this.owner.AfterChildrenTableOperator(node, ctx);
            }
            protected override void EnterNode(TdTableOperator node, TContext ctx)
            {
                this.owner.EnterNodeTableOperator(node, ctx);
            }
            protected override void ExitNode(TdTableOperator node, TContext ctx)
            {
                this.owner.ExitNodeTableOperator(node, ctx);
            }
        }
        /// <summary>
        /// Routes TdTableOperatorOnClause hooks to handlers separate from the TableOperator ones. A
        /// provider can therefore tell the clause apart from the operator node by which handler
        /// fires.
        /// </summary>
        private class TableOperatorOnClauseDelegate : AstDelegate<TdTableOperatorOnClause, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public TableOperatorOnClauseDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdTableOperatorOnClause node, TContext ctx)
            {
                this.owner.VisitTableOperatorOnClause(node, ctx);
            }
            protected override void BeforeChildren(TdTableOperatorOnClause node, TContext ctx)
            {
                this.owner.BeforeChildrenTableOperatorOnClause(node, ctx);
            }
            protected override void AfterChildren(TdTableOperatorOnClause node, TContext ctx)
            {
                this.owner.AfterChildrenTableOperatorOnClause(node, ctx);
            }
            protected override void EnterNode(TdTableOperatorOnClause node, TContext ctx)
            {
                this.owner.EnterNodeTableOperatorOnClause(node, ctx);
            }
            protected override void ExitNode(TdTableOperatorOnClause node, TContext ctx)
            {
                this.owner.ExitNodeTableOperatorOnClause(node, ctx);
            }
        }
        /// <summary>
        /// Forwards TdCalcMatrix events. Its shape matches UserValueFunctionDelegate: one stored
        /// provider and five one-line overrides, each naming the matching CalcMatrix handler.
        /// </summary>
        private class CalcMatrixDelegate : AstDelegate<TdCalcMatrix, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public CalcMatrixDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdCalcMatrix node, TContext ctx)
            {
                this.owner.VisitCalcMatrix(node, ctx);
            }
            protected override void BeforeChildren(TdCalcMatrix node, TContext ctx)
            {
                this.owner.BeforeChildrenCalcMatrix(node, ctx);
            }
            protected override void AfterChildren(TdCalcMatrix node, TContext ctx)
            {
                this.owner.AfterChildrenCalcMatrix(node, ctx);
            }
            protected override void EnterNode(TdCalcMatrix node, TContext ctx)
            {
                this.owner.EnterNodeCalcMatrix(node, ctx);
            }
            protected override void ExitNode(TdCalcMatrix node, TContext ctx)
            {
                this.owner.ExitNodeCalcMatrix(node, ctx);
            }
        }
        /// <summary>
        /// Dispatches TdCalcType. Each hook is a single call, so the cost and side effects of
        /// visiting a CalcType node are entirely those of the provider's CalcType handlers.
        /// </summary>
        private class CalcTypeDelegate : AstDelegate<TdCalcType, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public CalcTypeDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdCalcType node, TContext ctx)
            {
                this.owner.VisitCalcType(node, ctx);
            }
            protected override void BeforeChildren(TdCalcType node, TContext ctx)
            {
                this.owner.BeforeChildrenCalcType(node, ctx);
            }
            protected override void AfterChildren(TdCalcType node, TContext ctx)
            {
                this.owner.AfterChildrenCalcType(node, ctx);
            }
            protected override void EnterNode(TdCalcType node, TContext ctx)
            {
                this.owner.EnterNodeCalcType(node, ctx);
            }
            protected override void ExitNode(TdCalcType node, TContext ctx)
            {
                this.owner.ExitNodeCalcType(node, ctx);
            }
        }
        /// <summary>
        /// Hooks for TdCharacterFunction go to the CharacterFunction handlers, with node and ctx
        /// handed over untouched.
        /// </summary>
        private class CharacterFunctionDelegate : AstDelegate<TdCharacterFunction, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public CharacterFunctionDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdCharacterFunction node, TContext ctx)
            {
                this.owner.VisitCharacterFunction(node, ctx);
            }
            protected override void BeforeChildren(TdCharacterFunction node, TContext ctx)
            {
                this.owner.BeforeChildrenCharacterFunction(node, ctx);
            }
            protected override void AfterChildren(TdCharacterFunction node, TContext ctx)
            {
                this.owner.AfterChildrenCharacterFunction(node, ctx);
            }
            protected override void EnterNode(TdCharacterFunction node, TContext ctx)
            {
                this.owner.EnterNodeCharacterFunction(node, ctx);
            }
            protected override void ExitNode(TdCharacterFunction node, TContext ctx)
            {
                this.owner.ExitNodeCharacterFunction(node, ctx);
            }
        }
        /// <summary>
        /// Unlike the other delegates here, this one casts each TdColumnNameDataType to
        /// SqlColumnNameDataType before forwarding. The cast determines which owner method is
        /// chosen: the ColumnNameDataType handlers are called with an argument of static type
        /// SqlColumnNameDataType. Code written against that type therefore also receives these Td
        /// nodes.
        /// </summary>
        private class ColumnNameDataTypeDelegate : AstDelegate<TdColumnNameDataType, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public ColumnNameDataTypeDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdColumnNameDataType node, TContext ctx)
            {
                // The explicit cast is evaluated before the handler call on every hook. If the
                // cast fails, the ColumnNameDataType handler is not entered for that hook.
                this.owner.VisitColumnNameDataType((SqlColumnNameDataType)node, ctx);
            }
            protected override void BeforeChildren(TdColumnNameDataType node, TContext ctx)
            {
                this.owner.BeforeChildrenColumnNameDataType((SqlColumnNameDataType)node, ctx);
            }
            protected override void AfterChildren(TdColumnNameDataType node, TContext ctx)
            {
                this.owner.AfterChildrenColumnNameDataType((SqlColumnNameDataType)node, ctx);
            }
            protected override void EnterNode(TdColumnNameDataType node, TContext ctx)
            {
                this.owner.EnterNodeColumnNameDataType((SqlColumnNameDataType)node, ctx);
            }
            protected override void ExitNode(TdColumnNameDataType node, TContext ctx)
            {
                this.owner.ExitNodeColumnNameDataType((SqlColumnNameDataType)node, ctx);
            }
        }
        /// <summary>
        /// The list node TdColumnNameDataTypeList is passed uncast, so its handlers see the Td type
        /// directly, even though ColumnNameDataTypeDelegate converts its own node to the SQL type.
        /// </summary>
        private class ColumnNameDataTypeListDelegate : AstDelegate<TdColumnNameDataTypeList, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public ColumnNameDataTypeListDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdColumnNameDataTypeList node, TContext ctx)
            {
                this.owner.VisitColumnNameDataTypeList(node, ctx);
            }
            protected override void BeforeChildren(TdColumnNameDataTypeList node, TContext ctx)
            {
                this.owner.BeforeChildrenColumnNameDataTypeList(node, ctx);
            }
            protected override void AfterChildren(TdColumnNameDataTypeList node, TContext ctx)
            {
                this.owner.AfterChildrenColumnNameDataTypeList(node, ctx);
            }
            protected override void EnterNode(TdColumnNameDataTypeList node, TContext ctx)
            {
                this.owner.EnterNodeColumnNameDataTypeList(node, ctx);
            }
            protected override void ExitNode(TdColumnNameDataTypeList node, TContext ctx)
            {
                this.owner.ExitNodeColumnNameDataTypeList(node, ctx);
            }
        }
        /// <summary>
        /// Forwards TdComputationalOperationAlias hooks to the ComputationalOperationAlias
        /// handlers, making one call per hook.
        /// </summary>
        private class ComputationalOperationAliasDelegate : AstDelegate<TdComputationalOperationAlias, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public ComputationalOperationAliasDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdComputationalOperationAlias node, TContext ctx)
            {
                this.owner.VisitComputationalOperationAlias(node, ctx);
            }
            protected override void BeforeChildren(TdComputationalOperationAlias node, TContext ctx)
            {
                this.owner.BeforeChildrenComputationalOperationAlias(node, ctx);
            }
            protected override void AfterChildren(TdComputationalOperationAlias node, TContext ctx)
            {
                this.owner.AfterChildrenComputationalOperationAlias(node, ctx);
            }
            protected override void EnterNode(TdComputationalOperationAlias node, TContext ctx)
            {
                this.owner.EnterNodeComputationalOperationAlias(node, ctx);
            }
            protected override void ExitNode(TdComputationalOperationAlias node, TContext ctx)
            {
                this.owner.ExitNodeComputationalOperationAlias(node, ctx);
            }
        }
        /// <summary>
        /// Routes TdCSumFunction hooks. The handler names keep the node's spelling, so the owner
        /// methods are VisitCSumFunction, EnterNodeCSumFunction and so on.
        /// </summary>
        private class CSumFunctionDelegate : AstDelegate<TdCSumFunction, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public CSumFunctionDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdCSumFunction node, TContext ctx)
            {
                this.owner.VisitCSumFunction(node, ctx);
            }
            protected override void BeforeChildren(TdCSumFunction node, TContext ctx)
            {
                this.owner.BeforeChildrenCSumFunction(node, ctx);
            }
            protected override void AfterChildren(TdCSumFunction node, TContext ctx)
            {
                this.owner.AfterChildrenCSumFunction(node, ctx);
            }
            protected override void EnterNode(TdCSumFunction node, TContext ctx)
            {
                this.owner.EnterNodeCSumFunction(node, ctx);
            }
            protected override void ExitNode(TdCSumFunction node, TContext ctx)
            {
                this.owner.ExitNodeCSumFunction(node, ctx);
            }
        }
        /// <summary>
        /// One delegate class handles every TdFirstLastValueFunction node. Nothing here inspects
        /// the node, so any distinction between such nodes is left to the FirstLastValueFunction
        /// handlers.
        /// </summary>
        private class FirstLastValueFunctionDelegate : AstDelegate<TdFirstLastValueFunction, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public FirstLastValueFunctionDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdFirstLastValueFunction node, TContext ctx)
            {
                this.owner.VisitFirstLastValueFunction(node, ctx);
            }
            protected override void BeforeChildren(TdFirstLastValueFunction node, TContext ctx)
            {
                this.owner.BeforeChildrenFirstLastValueFunction(node, ctx);
            }
            protected override void AfterChildren(TdFirstLastValueFunction node, TContext ctx)
            {
                this.owner.AfterChildrenFirstLastValueFunction(node, ctx);
            }
            protected override void EnterNode(TdFirstLastValueFunction node, TContext ctx)
            {
                this.owner.EnterNodeFirstLastValueFunction(node, ctx);
            }
            protected override void ExitNode(TdFirstLastValueFunction node, TContext ctx)
            {
                this.owner.ExitNodeFirstLastValueFunction(node, ctx);
            }
        }
        /// <summary>
        /// Forwards TdGeneralSetFunction events. The overrides are protected, as in AstDelegate,
        /// and an enclosing class cannot reach protected members of its nested class. The provider
        /// therefore does not call these directly; they run through the base class's dispatch.
        /// </summary>
        private class GeneralSetFunctionDelegate : AstDelegate<TdGeneralSetFunction, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public GeneralSetFunctionDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdGeneralSetFunction node, TContext ctx)
            {
                this.owner.VisitGeneralSetFunction(node, ctx);
            }
            protected override void BeforeChildren(TdGeneralSetFunction node, TContext ctx)
            {
                this.owner.BeforeChildrenGeneralSetFunction(node, ctx);
            }
            protected override void AfterChildren(TdGeneralSetFunction node, TContext ctx)
            {
                this.owner.AfterChildrenGeneralSetFunction(node, ctx);
            }
            protected override void EnterNode(TdGeneralSetFunction node, TContext ctx)
            {
                this.owner.EnterNodeGeneralSetFunction(node, ctx);
            }
            protected override void ExitNode(TdGeneralSetFunction node, TContext ctx)
            {
                this.owner.ExitNodeGeneralSetFunction(node, ctx);
            }
        }
        /// <summary>
        /// Passes TdGeometryToRows hooks through without adding any ordering of its own. The
        /// sequence in which the GeometryToRows handlers fire follows the order in which
        /// AstDelegate invokes the hooks.
        /// </summary>
        private class GeometryToRowsDelegate : AstDelegate<TdGeometryToRows, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public GeometryToRowsDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdGeometryToRows node, TContext ctx)
            {
                this.owner.VisitGeometryToRows(node, ctx);
            }
            protected override void BeforeChildren(TdGeometryToRows node, TContext ctx)
            {
                this.owner.BeforeChildrenGeometryToRows(node, ctx);
            }
            protected override void AfterChildren(TdGeometryToRows node, TContext ctx)
            {
                this.owner.AfterChildrenGeometryToRows(node, ctx);
            }
            protected override void EnterNode(TdGeometryToRows node, TContext ctx)
            {
                this.owner.EnterNodeGeometryToRows(node, ctx);
            }
            protected override void ExitNode(TdGeometryToRows node, TContext ctx)
            {
                this.owner.ExitNodeGeometryToRows(node, ctx);
            }
        }
        /// <summary>
        /// Dispatches TdHashampFunction to the HashampFunction handlers, one forwarding call per
        /// hook.
        /// </summary>
        private class HashampFunctionDelegate : AstDelegate<TdHashampFunction, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public HashampFunctionDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdHashampFunction node, TContext ctx)
            {
                this.owner.VisitHashampFunction(node, ctx);
            }
            protected override void BeforeChildren(TdHashampFunction node, TContext ctx)
            {
                this.owner.BeforeChildrenHashampFunction(node, ctx);
            }
            protected override void AfterChildren(TdHashampFunction node, TContext ctx)
            {
                this.owner.AfterChildrenHashampFunction(node, ctx);
            }
            protected override void EnterNode(TdHashampFunction node, TContext ctx)
            {
                this.owner.EnterNodeHashampFunction(node, ctx);
            }
            protected override void ExitNode(TdHashampFunction node, TContext ctx)
            {
                this.owner.ExitNodeHashampFunction(node, ctx);
            }
        }
        /// <summary>
        /// A separate class from HashampFunctionDelegate, so TdHashbakampFunction hooks go only to
        /// the Hashbakamp handlers and never to the Hashamp ones.
        /// </summary>
        private class HashbakampFunctionDelegate : AstDelegate<TdHashbakampFunction, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public HashbakampFunctionDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdHashbakampFunction node, TContext ctx)
            {
                this.owner.VisitHashbakampFunction(node, ctx);
            }
            protected override void BeforeChildren(TdHashbakampFunction node, TContext ctx)
            {
                this.owner.BeforeChildrenHashbakampFunction(node, ctx);
            }
            protected override void AfterChildren(TdHashbakampFunction node, TContext ctx)
            {
                this.owner.AfterChildrenHashbakampFunction(node, ctx);
            }
            protected override void EnterNode(TdHashbakampFunction node, TContext ctx)
            {
                this.owner.EnterNodeHashbakampFunction(node, ctx);
            }
            protected override void ExitNode(TdHashbakampFunction node, TContext ctx)
            {
                this.owner.ExitNodeHashbakampFunction(node, ctx);
            }
        }
        /// <summary>
        /// Sends TdHashBy hooks to the HashBy handlers, passing the node with its TdHashBy static
        /// type.
        /// </summary>
        private class HashByDelegate : AstDelegate<TdHashBy, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public HashByDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdHashBy node, TContext ctx)
            {
                this.owner.VisitHashBy(node, ctx);
            }
            protected override void BeforeChildren(TdHashBy node, TContext ctx)
            {
                this.owner.BeforeChildrenHashBy(node, ctx);
            }
            protected override void AfterChildren(TdHashBy node, TContext ctx)
            {
                this.owner.AfterChildrenHashBy(node, ctx);
            }
            protected override void EnterNode(TdHashBy node, TContext ctx)
            {
                this.owner.EnterNodeHashBy(node, ctx);
            }
            protected override void ExitNode(TdHashBy node, TContext ctx)
            {
                this.owner.ExitNodeHashBy(node, ctx);
            }
        }
        /// <summary>
        /// Forwards TdJsonAggOrCompose hooks to the JsonAggOrCompose handlers; a node of this type
        /// reaches them for all five hooks.
        /// </summary>
        private class JsonAggOrComposeDelegate : AstDelegate<TdJsonAggOrCompose, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public JsonAggOrComposeDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdJsonAggOrCompose node, TContext ctx)
            {
                this.owner.VisitJsonAggOrCompose(node, ctx);
            }
            protected override void BeforeChildren(TdJsonAggOrCompose node, TContext ctx)
            {
                this.owner.BeforeChildrenJsonAggOrCompose(node, ctx);
            }
            protected override void AfterChildren(TdJsonAggOrCompose node, TContext ctx)
            {
                this.owner.AfterChildrenJsonAggOrCompose(node, ctx);
            }
            protected override void EnterNode(TdJsonAggOrCompose node, TContext ctx)
            {
                this.owner.EnterNodeJsonAggOrCompose(node, ctx);
            }
            protected override void ExitNode(TdJsonAggOrCompose node, TContext ctx)
            {
                this.owner.ExitNodeJsonAggOrCompose(node, ctx);
            }
        }
        /// <summary>
        /// The alias node has its own delegate, so TdJsonAggOrComposeAlias hooks reach the
        /// JsonAggOrComposeAlias handlers rather than the JsonAggOrCompose ones.
        /// </summary>
        private class JsonAggOrComposeAliasDelegate : AstDelegate<TdJsonAggOrComposeAlias, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public JsonAggOrComposeAliasDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdJsonAggOrComposeAlias node, TContext ctx)
            {
                this.owner.VisitJsonAggOrComposeAlias(node, ctx);
            }
            protected override void BeforeChildren(TdJsonAggOrComposeAlias node, TContext ctx)
            {
                this.owner.BeforeChildrenJsonAggOrComposeAlias(node, ctx);
            }
            protected override void AfterChildren(TdJsonAggOrComposeAlias node, TContext ctx)
            {
                this.owner.AfterChildrenJsonAggOrComposeAlias(node, ctx);
            }
            protected override void EnterNode(TdJsonAggOrComposeAlias node, TContext ctx)
            {
                this.owner.EnterNodeJsonAggOrComposeAlias(node, ctx);
            }
            protected override void ExitNode(TdJsonAggOrComposeAlias node, TContext ctx)
            {
                this.owner.ExitNodeJsonAggOrComposeAlias(node, ctx);
            }
        }
        /// <summary>
        /// Routes TdJsonGetValueFunction hooks, passing node and ctx on unchanged to the
        /// JsonGetValueFunction handlers.
        /// </summary>
        private class JsonGetValueFunctionDelegate : AstDelegate<TdJsonGetValueFunction, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public JsonGetValueFunctionDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdJsonGetValueFunction node, TContext ctx)
            {
                this.owner.VisitJsonGetValueFunction(node, ctx);
            }
            protected override void BeforeChildren(TdJsonGetValueFunction node, TContext ctx)
            {
                this.owner.BeforeChildrenJsonGetValueFunction(node, ctx);
            }
            protected override void AfterChildren(TdJsonGetValueFunction node, TContext ctx)
            {
                this.owner.AfterChildrenJsonGetValueFunction(node, ctx);
            }
            protected override void EnterNode(TdJsonGetValueFunction node, TContext ctx)
            {
                this.owner.EnterNodeJsonGetValueFunction(node, ctx);
            }
            protected override void ExitNode(TdJsonGetValueFunction node, TContext ctx)
            {
                this.owner.ExitNodeJsonGetValueFunction(node, ctx);
            }
        }
        /// <summary>
        /// Hands TdJsonPublish events to the JsonPublish handlers; the delegate itself reads
        /// nothing from the node.
        /// </summary>
        private class JsonPublishDelegate : AstDelegate<TdJsonPublish, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public JsonPublishDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdJsonPublish node, TContext ctx)
            {
                this.owner.VisitJsonPublish(node, ctx);
            }
            protected override void BeforeChildren(TdJsonPublish node, TContext ctx)
            {
                this.owner.BeforeChildrenJsonPublish(node, ctx);
            }
            protected override void AfterChildren(TdJsonPublish node, TContext ctx)
            {
                this.owner.AfterChildrenJsonPublish(node, ctx);
            }
            protected override void EnterNode(TdJsonPublish node, TContext ctx)
            {
                this.owner.EnterNodeJsonPublish(node, ctx);
            }
            protected override void ExitNode(TdJsonPublish node, TContext ctx)
            {
                this.owner.ExitNodeJsonPublish(node, ctx);
            }
        }
        /// <summary>
        /// TdJsonShredBatchAlias gets a delegate of its own, apart from the function node below, so
        /// the two kinds reach different handler sets.
        /// </summary>
        private class JsonShredBatchAliasDelegate : AstDelegate<TdJsonShredBatchAlias, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public JsonShredBatchAliasDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdJsonShredBatchAlias node, TContext ctx)
            {
                this.owner.VisitJsonShredBatchAlias(node, ctx);
            }
            protected override void BeforeChildren(TdJsonShredBatchAlias node, TContext ctx)
            {
                this.owner.BeforeChildrenJsonShredBatchAlias(node, ctx);
            }
            protected override void AfterChildren(TdJsonShredBatchAlias node, TContext ctx)
            {
                this.owner.AfterChildrenJsonShredBatchAlias(node, ctx);
            }
            protected override void EnterNode(TdJsonShredBatchAlias node, TContext ctx)
            {
                this.owner.EnterNodeJsonShredBatchAlias(node, ctx);
            }
            protected override void ExitNode(TdJsonShredBatchAlias node, TContext ctx)
            {
                this.owner.ExitNodeJsonShredBatchAlias(node, ctx);
            }
        }
        /// <summary>
        /// Forwards TdJsonShredBatchFunction hooks to the JsonShredBatchFunction handlers, one call
        /// per hook.
        /// </summary>
        private class JsonShredBatchFunctionDelegate : AstDelegate<TdJsonShredBatchFunction, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public JsonShredBatchFunctionDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TdJsonShredBatchFunction node, TContext ctx)
            {
                this.owner.VisitJsonShredBatchFunction(node, ctx);
            }
            protected override void BeforeChildren(TdJsonShredBatchFunction node, TContext ctx)
            {
                this.owner.BeforeChildrenJsonShredBatchFunction(node, ctx);
            }
            protected override void AfterChildren(TdJsonShredBatchFunction node, TContext ctx)
            {
                this.owner.AfterChildrenJsonShredBatchFunction(node, ctx);
            }
            protected override void EnterNode(TdJsonShredBatchFunction node, TContext ctx)
            {
                this.owner.EnterNodeJsonShredBatchFunction(node, ctx);
            }
            protected override void ExitNode(TdJsonShredBatchFunction node, TContext ctx)
            {
                this.owner.ExitNodeJsonShredBatchFunction(node, ctx);
            }
        }
        private partial class LocalOrderByDelegate : AstDelegate<TdLocalOrderBy, TContext>
        {
            /// <summary>
            /// The provider this delegate forwards to. Because the field is readonly, it can be
            /// assigned only in a constructor or field initializer of LocalOrderByDelegate.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
        }
    }
}
