/*
 * Connects each Snowflake AST node type listed here to the provider that owns it. Each nested
 * class derives from AstDelegate for one node type and overrides the traversal hooks Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode. Every override makes one call to the
 * owner method whose name is the hook name followed by the node name, passing the node and the
 * traversal context unchanged. The delegates keep no state apart from the owner reference, so all
 * behaviour lives in the owner's methods and in the TContext value the caller passes in. The
 * SfCall and SfCreateFunction delegates pass the node as SqlCall and SqlCreateFunction, so the
 * owner methods they reach take those types.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    private partial class DataRetentionTimeDelegate : AstDelegate<SfDataRetentionTime, TContext>
    {
        /// <summary>
        /// Hands the node and context to VisitDataRetentionTime. Every hook in this file returns
        /// void, so anything the owner's handler produces has to go into ctx or into the owner's
        /// own state.
        /// </summary>
        protected override void Visit(SfDataRetentionTime node, TContext ctx)
        {
            owner.VisitDataRetentionTime(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren form one named pair, and EnterNode and ExitNode form
        /// another. Each hook forwards to its own owner method, so any rule about how a pair is
        /// used belongs to the owner's handlers, not to this class.
        /// </summary>
        protected override void BeforeChildren(SfDataRetentionTime node, TContext ctx)
        {
            owner.BeforeChildrenDataRetentionTime(node, ctx);
        }

        protected override void AfterChildren(SfDataRetentionTime node, TContext ctx)
        {
            owner.AfterChildrenDataRetentionTime(node, ctx);
        }

        /// <summary>
        /// Nothing is checked or filtered before the call, so the owner's
        /// EnterNodeDataRetentionTime sees every node this delegate receives.
        /// </summary>
        protected override void EnterNode(SfDataRetentionTime node, TContext ctx)
        {
            owner.EnterNodeDataRetentionTime(node, ctx);
        }

        protected override void ExitNode(SfDataRetentionTime node, TContext ctx)
        {
            owner.ExitNodeDataRetentionTime(node, ctx);
        }
    }

    /// <summary>
    /// Sends SfDropSchema nodes to the owner's DropSchema handlers. The class is private, so only
    /// code inside SfDelegateProvider can create it and choose which owner it serves.
    /// </summary>
    private class DropSchemaDelegate : AstDelegate<SfDropSchema, TContext>
    {
        /// <summary>
        /// Set once by the constructor and never reassigned, so each delegate serves one provider
        /// for its whole life. A null owner is not checked here; it would throw a
        /// NullReferenceException on the first hook call, not at construction.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// The request goes only to the AstDelegate base constructor. This class keeps no copy of
        /// it, and the hooks below never read it.
        /// </summary>
        public DropSchemaDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node arrives already typed as SfDropSchema, so no cast or type test comes before the
        /// call.
        /// </summary>
        protected override void Visit(SfDropSchema node, TContext ctx)
        {
            owner.VisitDropSchema(node, ctx);
        }

        protected override void BeforeChildren(SfDropSchema node, TContext ctx)
        {
            owner.BeforeChildrenDropSchema(node, ctx);
        }

        protected override void AfterChildren(SfDropSchema node, TContext ctx)
        {
            owner.AfterChildrenDropSchema(node, ctx);
        }

        protected override void EnterNode(SfDropSchema node, TContext ctx)
        {
            owner.EnterNodeDropSchema(node, ctx);
        }

        protected override void ExitNode(SfDropSchema node, TContext ctx)
        {
            owner.ExitNodeDropSchema(node, ctx);
        }
    }

    /// <summary>
    /// Uses the same forwarding shape for SfTimestampTZ. Each of the five hooks maps one to one
    /// onto an owner method named after the hook with TimestampTZ appended.
    /// </summary>
    private class TimestampTZDelegate : AstDelegate<SfTimestampTZ, TContext>
    {
        /// <summary>
        /// The provider whose TimestampTZ handlers receive the calls. The field is readonly, so the
        /// routing cannot be pointed elsewhere after construction.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        public TimestampTZDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Each hook body is a single call, so overriding the owner's method is the only way to
        /// change what happens for this node.
        /// </summary>
        protected override void Visit(SfTimestampTZ node, TContext ctx)
        {
            owner.VisitTimestampTZ(node, ctx);
        }

        protected override void BeforeChildren(SfTimestampTZ node, TContext ctx)
        {
            owner.BeforeChildrenTimestampTZ(node, ctx);
        }

        protected override void AfterChildren(SfTimestampTZ node, TContext ctx)
        {
            owner.AfterChildrenTimestampTZ(node, ctx);
        }

        protected override void EnterNode(SfTimestampTZ node, TContext ctx)
        {
            owner.EnterNodeTimestampTZ(node, ctx);
        }

        protected override void ExitNode(SfTimestampTZ node, TContext ctx)
        {
            owner.ExitNodeTimestampTZ(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfDoubleType. Each class here repeats its own overrides instead of sharing a
    /// helper, so any change to the forwarding pattern has to be repeated in every class that
    /// carries that hook.
    /// </summary>
    private class DoubleTypeDelegate : AstDelegate<SfDoubleType, TContext>
    {
        /// <summary>
        /// Readonly reference to the provider. It is the only field, so instances differ only in
        /// which owner they call.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        public DoubleTypeDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitDoubleType. The node's static type is SfDoubleType, so the call binds
        /// to the owner overload for that type at compile time.
        /// </summary>
        protected override void Visit(SfDoubleType node, TContext ctx)
        {
            owner.VisitDoubleType(node, ctx);
        }

        protected override void BeforeChildren(SfDoubleType node, TContext ctx)
        {
            owner.BeforeChildrenDoubleType(node, ctx);
        }

        protected override void AfterChildren(SfDoubleType node, TContext ctx)
        {
            owner.AfterChildrenDoubleType(node, ctx);
        }

        protected override void EnterNode(SfDoubleType node, TContext ctx)
        {
            owner.EnterNodeDoubleType(node, ctx);
        }

        protected override void ExitNode(SfDoubleType node, TContext ctx)
        {
            owner.ExitNodeDoubleType(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfNumberType. It follows the same five-hook forwarding as its siblings, with no
    /// extra logic.
    /// </summary>
    private class NumberTypeDelegate : AstDelegate<SfNumberType, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Takes the provider that will handle SfNumberType nodes. The VisitorRequest goes to the
        /// base class unchanged.
        /// </summary>
        public NumberTypeDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfNumberType node, TContext ctx)
        {
            owner.VisitNumberType(node, ctx);
        }

        /// <summary>
        /// Forwards before-children handling to the owner. Because ctx is passed straight through,
        /// state the owner records in ctx here is what its AfterChildrenNumberType handler
        /// receives, provided nothing else changes ctx in between.
        /// </summary>
        protected override void BeforeChildren(SfNumberType node, TContext ctx)
        {
            owner.BeforeChildrenNumberType(node, ctx);
        }

        protected override void AfterChildren(SfNumberType node, TContext ctx)
        {
            owner.AfterChildrenNumberType(node, ctx);
        }

        protected override void EnterNode(SfNumberType node, TContext ctx)
        {
            owner.EnterNodeNumberType(node, ctx);
        }

        protected override void ExitNode(SfNumberType node, TContext ctx)
        {
            owner.ExitNodeNumberType(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfArrayType. The owner methods it calls are named with the ArrayType suffix.
    /// </summary>
    private class ArrayTypeDelegate : AstDelegate<SfArrayType, TContext>
    {
        /// <summary>
        /// Holds the provider whose ArrayType handlers these hooks call.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        public ArrayTypeDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// One call with no return value. Any outcome of visiting an array type has to be recorded
        /// by the owner or in ctx.
        /// </summary>
        protected override void Visit(SfArrayType node, TContext ctx)
        {
            owner.VisitArrayType(node, ctx);
        }

        protected override void BeforeChildren(SfArrayType node, TContext ctx)
        {
            owner.BeforeChildrenArrayType(node, ctx);
        }

        protected override void AfterChildren(SfArrayType node, TContext ctx)
        {
            owner.AfterChildrenArrayType(node, ctx);
        }

        protected override void EnterNode(SfArrayType node, TContext ctx)
        {
            owner.EnterNodeArrayType(node, ctx);
        }

        protected override void ExitNode(SfArrayType node, TContext ctx)
        {
            owner.ExitNodeArrayType(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfObjectType. It is built the same way as the other type-node delegates in this
    /// file.
    /// </summary>
    private class ObjectTypeDelegate : AstDelegate<SfObjectType, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores the provider and passes the request to AstDelegate. The owner is never
        /// null-checked, so callers must supply a real provider.
        /// </summary>
        public ObjectTypeDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfObjectType node, TContext ctx)
        {
            owner.VisitObjectType(node, ctx);
        }

        /// <summary>
        /// Passes the node to BeforeChildrenObjectType. No children are visited or skipped here;
        /// that decision is outside this method.
        /// </summary>
        protected override void BeforeChildren(SfObjectType node, TContext ctx)
        {
            owner.BeforeChildrenObjectType(node, ctx);
        }

        protected override void AfterChildren(SfObjectType node, TContext ctx)
        {
            owner.AfterChildrenObjectType(node, ctx);
        }

        protected override void EnterNode(SfObjectType node, TContext ctx)
        {
            owner.EnterNodeObjectType(node, ctx);
        }

        protected override void ExitNode(SfObjectType node, TContext ctx)
        {
            owner.ExitNodeObjectType(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfTableDataType, which sends its five hooks to the owner's TableDataType
    /// methods.
    /// </summary>
    private class TableDataTypeDelegate : AstDelegate<SfTableDataType, TContext>
    {
        /// <summary>
        /// Readonly owner, assigned only in the constructor below.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        public TableDataTypeDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Direct pass-through of node and context. The node type already matches the owner's
        /// parameter, so no cast is needed.
        /// </summary>
        protected override void Visit(SfTableDataType node, TContext ctx)
        {
            owner.VisitTableDataType(node, ctx);
        }

        protected override void BeforeChildren(SfTableDataType node, TContext ctx)
        {
            owner.BeforeChildrenTableDataType(node, ctx);
        }

        protected override void AfterChildren(SfTableDataType node, TContext ctx)
        {
            owner.AfterChildrenTableDataType(node, ctx);
        }

        protected override void EnterNode(SfTableDataType node, TContext ctx)
        {
            owner.EnterNodeTableDataType(node, ctx);
        }

        protected override void ExitNode(SfTableDataType node, TContext ctx)
        {
            owner.ExitNodeTableDataType(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfBinaryType. Its behaviour comes entirely from the owner's BinaryType
    /// handlers.
    /// </summary>
    private class BinaryTypeDelegate : AstDelegate<SfBinaryType, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Binds this delegate to one provider. Creating a second delegate for another provider
        /// gives an independent router with no shared state.
        /// </summary>
        public BinaryTypeDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfBinaryType node, TContext ctx)
        {
            owner.VisitBinaryType(node, ctx);
        }

        protected override void BeforeChildren(SfBinaryType node, TContext ctx)
        {
            owner.BeforeChildrenBinaryType(node, ctx);
        }

        protected override void AfterChildren(SfBinaryType node, TContext ctx)
        {
            owner.AfterChildrenBinaryType(node, ctx);
        }

        /// <summary>
        /// EnterNode forwards to EnterNodeBinaryType. Like every hook here, it does not catch
        /// exceptions, so a throwing owner handler propagates out to whatever called the hook.
        /// </summary>
        protected override void EnterNode(SfBinaryType node, TContext ctx)
        {
            owner.EnterNodeBinaryType(node, ctx);
        }

        protected override void ExitNode(SfBinaryType node, TContext ctx)
        {
            owner.ExitNodeBinaryType(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfStringType, with the same five-hook forwarding.
    /// </summary>
    private class StringTypeDelegate : AstDelegate<SfStringType, TContext>
    {
        /// <summary>
        /// The provider whose StringType methods are called. It is the only state the delegate
        /// holds.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        public StringTypeDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Calls VisitStringType with the node and context. No other work happens before or after
        /// the call.
        /// </summary>
        protected override void Visit(SfStringType node, TContext ctx)
        {
            owner.VisitStringType(node, ctx);
        }

        protected override void BeforeChildren(SfStringType node, TContext ctx)
        {
            owner.BeforeChildrenStringType(node, ctx);
        }

        protected override void AfterChildren(SfStringType node, TContext ctx)
        {
            owner.AfterChildrenStringType(node, ctx);
        }

        protected override void EnterNode(SfStringType node, TContext ctx)
        {
            owner.EnterNodeStringType(node, ctx);
        }

        protected override void ExitNode(SfStringType node, TContext ctx)
        {
            owner.ExitNodeStringType(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfTextType. SfStringType has its own delegate above, so each of these node
    /// types reaches a separately named set of owner methods.
    /// </summary>
    private class TextTypeDelegate : AstDelegate<SfTextType, TContext>
    {
        /// <summary>
        /// Readonly owner reference, fixed at construction.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        public TextTypeDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfTextType node, TContext ctx)
        {
            owner.VisitTextType(node, ctx);
        }

        /// <summary>
        /// Forwards to BeforeChildrenTextType. The node is the same object received by this hook
        /// and passed on unchanged.
        /// </summary>
        protected override void BeforeChildren(SfTextType node, TContext ctx)
        {
            owner.BeforeChildrenTextType(node, ctx);
        }

        protected override void AfterChildren(SfTextType node, TContext ctx)
        {
            owner.AfterChildrenTextType(node, ctx);
        }

        protected override void EnterNode(SfTextType node, TContext ctx)
        {
            owner.EnterNodeTextType(node, ctx);
        }

        protected override void ExitNode(SfTextType node, TContext ctx)
        {
            owner.ExitNodeTextType(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfDefineDatabase. It sends each of its five hooks to the owner's DefineDatabase
    /// methods.
    /// </summary>
    private class DefineDatabaseDelegate : AstDelegate<SfDefineDatabase, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Receives the owner and a VisitorRequest. Only the owner is kept on this class.
        /// </summary>
        public DefineDatabaseDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// A single forwarding call. Any work a handler does for a define-database node lives in
        /// the owner's VisitDefineDatabase.
        /// </summary>
        protected override void Visit(SfDefineDatabase node, TContext ctx)
        {
            owner.VisitDefineDatabase(node, ctx);
        }

        protected override void BeforeChildren(SfDefineDatabase node, TContext ctx)
        {
            owner.BeforeChildrenDefineDatabase(node, ctx);
        }

        protected override void AfterChildren(SfDefineDatabase node, TContext ctx)
        {
            owner.AfterChildrenDefineDatabase(node, ctx);
        }

        protected override void EnterNode(SfDefineDatabase node, TContext ctx)
        {
            owner.EnterNodeDefineDatabase(node, ctx);
        }

        protected override void ExitNode(SfDefineDatabase node, TContext ctx)
        {
            owner.ExitNodeDefineDatabase(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfDefineDynamicTable. It is separate from the SfCreateDynamicTable delegate
    /// further down, so the two node types reach different owner methods.
    /// </summary>
    private class DefineDynamicTableDelegate : AstDelegate<SfDefineDynamicTable, TContext>
    {
        /// <summary>
        /// Provider that receives the DefineDynamicTable hooks.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        public DefineDynamicTableDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the node typed as SfDefineDynamicTable. No conversion happens, unlike the call
        /// and create-function delegates.
        /// </summary>
        protected override void Visit(SfDefineDynamicTable node, TContext ctx)
        {
            owner.VisitDefineDynamicTable(node, ctx);
        }

        protected override void BeforeChildren(SfDefineDynamicTable node, TContext ctx)
        {
            owner.BeforeChildrenDefineDynamicTable(node, ctx);
        }

        protected override void AfterChildren(SfDefineDynamicTable node, TContext ctx)
        {
            owner.AfterChildrenDefineDynamicTable(node, ctx);
        }

        protected override void EnterNode(SfDefineDynamicTable node, TContext ctx)
        {
            owner.EnterNodeDefineDynamicTable(node, ctx);
        }

        protected override void ExitNode(SfDefineDynamicTable node, TContext ctx)
        {
            owner.ExitNodeDefineDynamicTable(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfDefineFunctionStart. It sends all five hooks to the owner's
    /// DefineFunctionStart methods.
    /// </summary>
    private class DefineFunctionStartDelegate : AstDelegate<SfDefineFunctionStart, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores the owner. The request goes to the base constructor, so any per-request setup
        /// there happens before the owner is assigned.
        /// </summary>
        public DefineFunctionStartDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfDefineFunctionStart node, TContext ctx)
        {
            owner.VisitDefineFunctionStart(node, ctx);
        }

        /// <summary>
        /// Forwards before-children handling to the owner, passing ctx unchanged.
        /// </summary>
        protected override void BeforeChildren(SfDefineFunctionStart node, TContext ctx)
        {
            owner.BeforeChildrenDefineFunctionStart(node, ctx);
        }

        protected override void AfterChildren(SfDefineFunctionStart node, TContext ctx)
        {
            owner.AfterChildrenDefineFunctionStart(node, ctx);
        }

        protected override void EnterNode(SfDefineFunctionStart node, TContext ctx)
        {
            owner.EnterNodeDefineFunctionStart(node, ctx);
        }

        protected override void ExitNode(SfDefineFunctionStart node, TContext ctx)
        {
            owner.ExitNodeDefineFunctionStart(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfDefineProcedureStart. It is built the same way as the function-start delegate
    /// above, with the DefineProcedureStart name.
    /// </summary>
    private class DefineProcedureStartDelegate : AstDelegate<SfDefineProcedureStart, TContext>
    {
        /// <summary>
        /// Readonly owner whose DefineProcedureStart methods these hooks call.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        public DefineProcedureStartDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Calls VisitDefineProcedureStart. Return values are not involved, because the owner
        /// method's result, if any, is not used.
        /// </summary>
        protected override void Visit(SfDefineProcedureStart node, TContext ctx)
        {
            owner.VisitDefineProcedureStart(node, ctx);
        }

        protected override void BeforeChildren(SfDefineProcedureStart node, TContext ctx)
        {
            owner.BeforeChildrenDefineProcedureStart(node, ctx);
        }

        protected override void AfterChildren(SfDefineProcedureStart node, TContext ctx)
        {
            owner.AfterChildrenDefineProcedureStart(node, ctx);
        }

        protected override void EnterNode(SfDefineProcedureStart node, TContext ctx)
        {
            owner.EnterNodeDefineProcedureStart(node, ctx);
        }

        protected override void ExitNode(SfDefineProcedureStart node, TContext ctx)
        {
            owner.ExitNodeDefineProcedureStart(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfDefineSchema, which is routed separately from SfDropSchema.
    /// </summary>
    private class DefineSchemaDelegate : AstDelegate<SfDefineSchema, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Binds the delegate to its provider. A null owner would only fail when a hook first runs.
        /// </summary>
        public DefineSchemaDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfDefineSchema node, TContext ctx)
        {
            owner.VisitDefineSchema(node, ctx);
        }

        protected override void BeforeChildren(SfDefineSchema node, TContext ctx)
        {
            owner.BeforeChildrenDefineSchema(node, ctx);
        }

        protected override void AfterChildren(SfDefineSchema node, TContext ctx)
        {
            owner.AfterChildrenDefineSchema(node, ctx);
        }

        /// <summary>
        /// EnterNode forwards to EnterNodeDefineSchema, and ExitNode below forwards to
        /// ExitNodeDefineSchema, so the owner gets both ends of that pair.
        /// </summary>
        protected override void EnterNode(SfDefineSchema node, TContext ctx)
        {
            owner.EnterNodeDefineSchema(node, ctx);
        }

        protected override void ExitNode(SfDefineSchema node, TContext ctx)
        {
            owner.ExitNodeDefineSchema(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfDefineSequence, with five hooks, each forwarding one call.
    /// </summary>
    private class DefineSequenceDelegate : AstDelegate<SfDefineSequence, TContext>
    {
        /// <summary>
        /// Provider holding the DefineSequence handlers.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        public DefineSequenceDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Sends the node and context to VisitDefineSequence with no checks before the call.
        /// </summary>
        protected override void Visit(SfDefineSequence node, TContext ctx)
        {
            owner.VisitDefineSequence(node, ctx);
        }

        protected override void BeforeChildren(SfDefineSequence node, TContext ctx)
        {
            owner.BeforeChildrenDefineSequence(node, ctx);
        }

        protected override void AfterChildren(SfDefineSequence node, TContext ctx)
        {
            owner.AfterChildrenDefineSequence(node, ctx);
        }

        protected override void EnterNode(SfDefineSequence node, TContext ctx)
        {
            owner.EnterNodeDefineSequence(node, ctx);
        }

        protected override void ExitNode(SfDefineSequence node, TContext ctx)
        {
            owner.ExitNodeDefineSequence(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfDefineStage. Its only job is routing to the owner's DefineStage methods.
    /// </summary>
    private class DefineStageDelegate : AstDelegate<SfDefineStage, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Takes the owner and passes the request to AstDelegate. The stored owner never changes
        /// after this.
        /// </summary>
        public DefineStageDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfDefineStage node, TContext ctx)
        {
            owner.VisitDefineStage(node, ctx);
        }

        protected override void BeforeChildren(SfDefineStage node, TContext ctx)
        {
            owner.BeforeChildrenDefineStage(node, ctx);
        }

        /// <summary>
        /// After-children handling goes straight to the owner. Any clean-up matching
        /// BeforeChildrenDefineStage is the owner's responsibility.
        /// </summary>
        protected override void AfterChildren(SfDefineStage node, TContext ctx)
        {
            owner.AfterChildrenDefineStage(node, ctx);
        }

        protected override void EnterNode(SfDefineStage node, TContext ctx)
        {
            owner.EnterNodeDefineStage(node, ctx);
        }

        protected override void ExitNode(SfDefineStage node, TContext ctx)
        {
            owner.ExitNodeDefineStage(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfDefineStream, which forwards each hook to the DefineStream method of the same
    /// hook name.
    /// </summary>
    private class DefineStreamDelegate : AstDelegate<SfDefineStream, TContext>
    {
        /// <summary>
        /// Readonly reference to the provider.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        public DefineStreamDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Calls VisitDefineStream. The node and context reach the owner exactly as received.
        /// </summary>
        protected override void Visit(SfDefineStream node, TContext ctx)
        {
            owner.VisitDefineStream(node, ctx);
        }

        protected override void BeforeChildren(SfDefineStream node, TContext ctx)
        {
            owner.BeforeChildrenDefineStream(node, ctx);
        }

        protected override void AfterChildren(SfDefineStream node, TContext ctx)
        {
            owner.AfterChildrenDefineStream(node, ctx);
        }

        protected override void EnterNode(SfDefineStream node, TContext ctx)
        {
            owner.EnterNodeDefineStream(node, ctx);
        }

        protected override void ExitNode(SfDefineStream node, TContext ctx)
        {
            owner.ExitNodeDefineStream(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfDefineTableStart, with the same five-hook shape as the other Define...Start
    /// delegates.
    /// </summary>
    private class DefineTableStartDelegate : AstDelegate<SfDefineTableStart, TContext>
    {
        /// <summary>
        /// Owner whose DefineTableStart handlers are called.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        public DefineTableStartDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfDefineTableStart node, TContext ctx)
        {
            owner.VisitDefineTableStart(node, ctx);
        }

        protected override void BeforeChildren(SfDefineTableStart node, TContext ctx)
        {
            owner.BeforeChildrenDefineTableStart(node, ctx);
        }

        protected override void AfterChildren(SfDefineTableStart node, TContext ctx)
        {
            owner.AfterChildrenDefineTableStart(node, ctx);
        }

        /// <summary>
        /// Forwards EnterNode to the owner's EnterNodeDefineTableStart.
        /// </summary>
        protected override void EnterNode(SfDefineTableStart node, TContext ctx)
        {
            owner.EnterNodeDefineTableStart(node, ctx);
        }

        protected override void ExitNode(SfDefineTableStart node, TContext ctx)
        {
            owner.ExitNodeDefineTableStart(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfDefineViewStart. It sends all five hooks to the owner's DefineViewStart
    /// methods.
    /// </summary>
    private class DefineViewStartDelegate : AstDelegate<SfDefineViewStart, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores the provider. The request is consumed only by the base constructor.
        /// </summary>
        public DefineViewStartDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// One forwarding call to VisitDefineViewStart.
        /// </summary>
        protected override void Visit(SfDefineViewStart node, TContext ctx)
        {
            owner.VisitDefineViewStart(node, ctx);
        }

        protected override void BeforeChildren(SfDefineViewStart node, TContext ctx)
        {
            owner.BeforeChildrenDefineViewStart(node, ctx);
        }

        protected override void AfterChildren(SfDefineViewStart node, TContext ctx)
        {
            owner.AfterChildrenDefineViewStart(node, ctx);
        }

        protected override void EnterNode(SfDefineViewStart node, TContext ctx)
        {
            owner.EnterNodeDefineViewStart(node, ctx);
        }

        protected override void ExitNode(SfDefineViewStart node, TContext ctx)
        {
            owner.ExitNodeDefineViewStart(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfCreateDynamicTable, whose owner methods use the CreateDynamicTable name
    /// rather than DefineDynamicTable.
    /// </summary>
    private class CreateDynamicTableDelegate : AstDelegate<SfCreateDynamicTable, TContext>
    {
        /// <summary>
        /// Provider receiving the CreateDynamicTable hooks.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        public CreateDynamicTableDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Passes the node typed as SfCreateDynamicTable, with no cast.
        /// </summary>
        protected override void Visit(SfCreateDynamicTable node, TContext ctx)
        {
            owner.VisitCreateDynamicTable(node, ctx);
        }

        protected override void BeforeChildren(SfCreateDynamicTable node, TContext ctx)
        {
            owner.BeforeChildrenCreateDynamicTable(node, ctx);
        }

        protected override void AfterChildren(SfCreateDynamicTable node, TContext ctx)
        {
            owner.AfterChildrenCreateDynamicTable(node, ctx);
        }

        protected override void EnterNode(SfCreateDynamicTable node, TContext ctx)
        {
            owner.EnterNodeCreateDynamicTable(node, ctx);
        }

        protected override void ExitNode(SfCreateDynamicTable node, TContext ctx)
        {
            owner.ExitNodeCreateDynamicTable(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfDownstreamConfigurationValue. It follows the same forwarding pattern for a
    /// value node.
    /// </summary>
    private class DownstreamConfigurationValueDelegate : AstDelegate<SfDownstreamConfigurationValue, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Binds the delegate to its owner and passes the request to the base class.
        /// </summary>
        public DownstreamConfigurationValueDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfDownstreamConfigurationValue node, TContext ctx)
        {
            owner.VisitDownstreamConfigurationValue(node, ctx);
        }

        /// <summary>
        /// Forwards to BeforeChildrenDownstreamConfigurationValue. ctx is passed through unchanged.
        /// </summary>
        protected override void BeforeChildren(SfDownstreamConfigurationValue node, TContext ctx)
        {
            owner.BeforeChildrenDownstreamConfigurationValue(node, ctx);
        }

        protected override void AfterChildren(SfDownstreamConfigurationValue node, TContext ctx)
        {
            owner.AfterChildrenDownstreamConfigurationValue(node, ctx);
        }

        protected override void EnterNode(SfDownstreamConfigurationValue node, TContext ctx)
        {
            owner.EnterNodeDownstreamConfigurationValue(node, ctx);
        }

        protected override void ExitNode(SfDownstreamConfigurationValue node, TContext ctx)
        {
            owner.ExitNodeDownstreamConfigurationValue(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfRefreshModeConfigurationValue, which sends its five hooks to the matching
    /// owner methods.
    /// </summary>
    private class RefreshModeConfigurationValueDelegate : AstDelegate<SfRefreshModeConfigurationValue, TContext>
    {
        /// <summary>
        /// Readonly owner, set once.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        public RefreshModeConfigurationValueDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Calls VisitRefreshModeConfigurationValue with the node and context. Nothing else happens
        /// here.
        /// </summary>
        protected override void Visit(SfRefreshModeConfigurationValue node, TContext ctx)
        {
            owner.VisitRefreshModeConfigurationValue(node, ctx);
        }

        protected override void BeforeChildren(SfRefreshModeConfigurationValue node, TContext ctx)
        {
            owner.BeforeChildrenRefreshModeConfigurationValue(node, ctx);
        }

        protected override void AfterChildren(SfRefreshModeConfigurationValue node, TContext ctx)
        {
            owner.AfterChildrenRefreshModeConfigurationValue(node, ctx);
        }

        protected override void EnterNode(SfRefreshModeConfigurationValue node, TContext ctx)
        {
            owner.EnterNodeRefreshModeConfigurationValue(node, ctx);
        }

        protected override void ExitNode(SfRefreshModeConfigurationValue node, TContext ctx)
        {
            owner.ExitNodeRefreshModeConfigurationValue(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfCreateFileFormat, using the same routing shape as the other statement
    /// delegates.
    /// </summary>
    private class CreateFileFormatDelegate : AstDelegate<SfCreateFileFormat, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores the provider whose CreateFileFormat handlers run.
        /// </summary>
        public CreateFileFormatDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfCreateFileFormat node, TContext ctx)
        {
            owner.VisitCreateFileFormat(node, ctx);
        }

        protected override void BeforeChildren(SfCreateFileFormat node, TContext ctx)
        {
            owner.BeforeChildrenCreateFileFormat(node, ctx);
        }

        /// <summary>
        /// After-children handling goes to the owner. The delegate adds nothing before or after
        /// that call.
        /// </summary>
        protected override void AfterChildren(SfCreateFileFormat node, TContext ctx)
        {
            owner.AfterChildrenCreateFileFormat(node, ctx);
        }

        protected override void EnterNode(SfCreateFileFormat node, TContext ctx)
        {
            owner.EnterNodeCreateFileFormat(node, ctx);
        }

        protected override void ExitNode(SfCreateFileFormat node, TContext ctx)
        {
            owner.ExitNodeCreateFileFormat(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfAggregateOption, whose five hooks forward to the owner's AggregateOption
    /// methods.
    /// </summary>
    private class AggregateOptionDelegate : AstDelegate<SfAggregateOption, TContext>
    {
        /// <summary>
        /// Readonly owner reference.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        public AggregateOptionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// One forwarding call. The node type matches the owner parameter, so no conversion is
        /// needed.
        /// </summary>
        protected override void Visit(SfAggregateOption node, TContext ctx)
        {
            owner.VisitAggregateOption(node, ctx);
        }

        protected override void BeforeChildren(SfAggregateOption node, TContext ctx)
        {
            owner.BeforeChildrenAggregateOption(node, ctx);
        }

        protected override void AfterChildren(SfAggregateOption node, TContext ctx)
        {
            owner.AfterChildrenAggregateOption(node, ctx);
        }

        protected override void EnterNode(SfAggregateOption node, TContext ctx)
        {
            owner.EnterNodeAggregateOption(node, ctx);
        }

        protected override void ExitNode(SfAggregateOption node, TContext ctx)
        {
            owner.ExitNodeAggregateOption(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfCall. Unlike most delegates here, every hook passes the node cast to SqlCall,
    /// so the owner's Call methods take SqlCall, not the Snowflake node type.
    /// </summary>
    private class CallDelegate : AstDelegate<SfCall, TContext>
    {
        /// <summary>
        /// Provider whose Call handlers receive the cast node.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        public CallDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The explicit cast fixes which owner overload the call binds to: the one taking SqlCall.
        /// The node is handed over as that type. Removing the cast would make the call look for an
        /// overload that accepts SfCall instead.
        /// </summary>
        protected override void Visit(SfCall node, TContext ctx)
        {
            owner.VisitCall((SqlCall)node, ctx);
        }

        protected override void BeforeChildren(SfCall node, TContext ctx)
        {
            owner.BeforeChildrenCall((SqlCall)node, ctx);
        }

        protected override void AfterChildren(SfCall node, TContext ctx)
        {
            owner.AfterChildrenCall((SqlCall)node, ctx);
        }

        /// <summary>
        /// EnterNode applies the same SqlCall cast as the other hooks, so all five owner calls see
        /// the node through one type.
        /// </summary>
        protected override void EnterNode(SfCall node, TContext ctx)
        {
            owner.EnterNodeCall((SqlCall)node, ctx);
        }

        protected override void ExitNode(SfCall node, TContext ctx)
        {
            owner.ExitNodeCall((SqlCall)node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SfCalledOnNullInput, which sends each hook to the owner's CalledOnNullInput
    /// method of the same hook name.
    /// </summary>
    private class CalledOnNullInputDelegate : AstDelegate<SfCalledOnNullInput, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Binds the delegate to its provider and passes the request to AstDelegate.
        /// </summary>
        public CalledOnNullInputDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitCalledOnNullInput with no cast.
        /// </summary>
        protected override void Visit(SfCalledOnNullInput node, TContext ctx)
        {
            owner.VisitCalledOnNullInput(node, ctx);
        }

        protected override void BeforeChildren(SfCalledOnNullInput node, TContext ctx)
        {
            owner.BeforeChildrenCalledOnNullInput(node, ctx);
        }

        protected override void AfterChildren(SfCalledOnNullInput node, TContext ctx)
        {
            owner.AfterChildrenCalledOnNullInput(node, ctx);
        }

        protected override void EnterNode(SfCalledOnNullInput node, TContext ctx)
        {
            owner.EnterNodeCalledOnNullInput(node, ctx);
        }

        protected override void ExitNode(SfCalledOnNullInput node, TContext ctx)
        {
            owner.ExitNodeCalledOnNullInput(node, ctx);
        }
    }

    private partial class CreateFunctionDelegate : AstDelegate<SfCreateFunction, TContext>
    {
        /// <summary>
        /// Owner for the create-function hooks. The overrides below are Visit, BeforeChildren and
        /// AfterChildren, and each passes the node as SqlCreateFunction.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores the owner and passes the request to the base constructor, as the other delegates
        /// here do.
        /// </summary>
        public CreateFunctionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Casts the node to SqlCreateFunction, so the call binds to the owner's
        /// VisitCreateFunction overload that takes that type.
        /// </summary>
        protected override void Visit(SfCreateFunction node, TContext ctx)
        {
            owner.VisitCreateFunction((SqlCreateFunction)node, ctx);
        }

        /// <summary>
        /// BeforeChildren uses the same cast, so the owner's before-children handler sees the node
        /// as an SqlCreateFunction.
        /// </summary>
        protected override void BeforeChildren(SfCreateFunction node, TContext ctx)
        {
            owner.BeforeChildrenCreateFunction((SqlCreateFunction)node, ctx);
        }

        /// <summary>
        /// AfterChildren uses the same cast, so both the BeforeChildren and AfterChildren owner
        /// handlers receive the node through one type.
        /// </summary>
        protected override void AfterChildren(SfCreateFunction node, TContext ctx)
        {
            owner.AfterChildrenCreateFunction((SqlCreateFunction)node, ctx);
        }
    }
}
