/*
 * Binds Oracle ALTER-related AST node types to per-node hook methods on the enclosing provider.
 * Each private nested class derives from AstDelegate for exactly one node type. From each hook it
 * overrides, it calls the owner method named by the hook followed by the node type name without
 * its Ora prefix, passing the node and context through untouched. The classes declare no fields
 * besides a readonly owner reference, so what a traversal produces rests on the owner's methods
 * and on the order in which AstDelegate invokes the hooks. Nullable reference warnings are
 * switched off for the whole file.
 */
#nullable disable
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext>: SqlDelegateProvider<TContext>
    {

    /// <summary>
    /// Forwards Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode for
    /// OraAlterCompileOption to the owner and does no work of its own. Changing what happens for
    /// this node type therefore means changing the owner's AlterCompileOption methods, not this
    /// class. TContext is the enclosing provider's type parameter, so every delegate here shares
    /// the provider's context type.
    /// </summary>
    private class AlterCompileOptionDelegate : AstDelegate<OraAlterCompileOption, TContext>
    {
        /// <summary>
        /// Provider instance that receives every hook call. It is readonly and assigned only in the
        /// constructor, so one delegate stays bound to one provider for its whole lifetime. It is
        /// never checked for null, so a null owner surfaces as a NullReferenceException at the
        /// first hook call rather than at construction.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        /// <summary>
        /// Hands the request to the AstDelegate base unchanged and keeps no copy of it; the only
        /// thing this class adds is the owner binding.
        /// </summary>
        public AlterCompileOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// The node and ctx go to the owner exactly as received. There is no null check and no try
        /// block, so any exception thrown by the owner method propagates out of this override
        /// unchanged. If TContext is a value type, ctx is passed by value, and changes the owner
        /// makes to its copy are not seen by the caller.
        /// </summary>
        protected override void Visit(OraAlterCompileOption node, TContext ctx)
        {
            owner.VisitAlterCompileOption(node, ctx);
        }

        /// <summary>
        /// Each hook maps to the owner method with the same hook name, so swapping two calls here
        /// would silently route work meant for BeforeChildren into AfterChildren. Whether and when
        /// these hooks run relative to the node's children is decided by AstDelegate, not by this
        /// class.
        /// </summary>
        protected override void BeforeChildren(OraAlterCompileOption node, TContext ctx)
        {
            owner.BeforeChildrenAlterCompileOption(node, ctx);
        }

        protected override void AfterChildren(OraAlterCompileOption node, TContext ctx)
        {
            owner.AfterChildrenAlterCompileOption(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode are forwarded just like the other three hooks. One EnterNode call
        /// on this delegate yields exactly one EnterNodeAlterCompileOption call with the same node
        /// object.
        /// </summary>
        protected override void EnterNode(OraAlterCompileOption node, TContext ctx)
        {
            owner.EnterNodeAlterCompileOption(node, ctx);
        }

        protected override void ExitNode(OraAlterCompileOption node, TContext ctx)
        {
            owner.ExitNodeAlterCompileOption(node, ctx);
        }
    }

    /// <summary>
    /// Applies the same five-hook forwarding to OraRenameTable. Because the delegate is typed to
    /// OraRenameTable, the owner methods receive a node that is statically of that type and need no
    /// cast.
    /// </summary>
    private class RenameTableDelegate : AstDelegate<OraRenameTable, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public RenameTableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// For example, an OraRenameTable reaching this override produces one call to
        /// owner.VisitRenameTable with the same node object and the same ctx, and nothing else
        /// happens here.
        /// </summary>
        protected override void Visit(OraRenameTable node, TContext ctx)
        {
            owner.VisitRenameTable(node, ctx);
        }

        protected override void BeforeChildren(OraRenameTable node, TContext ctx)
        {
            owner.BeforeChildrenRenameTable(node, ctx);
        }

        protected override void AfterChildren(OraRenameTable node, TContext ctx)
        {
            owner.AfterChildrenRenameTable(node, ctx);
        }

        protected override void EnterNode(OraRenameTable node, TContext ctx)
        {
            owner.EnterNodeRenameTable(node, ctx);
        }

        protected override void ExitNode(OraRenameTable node, TContext ctx)
        {
            owner.ExitNodeRenameTable(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraOutofLineConstraintSequence. The owner methods use the same
    /// lowercase f in Outof as the node type, which differs from the OutOf spelling used by the
    /// part-storage delegates further down. Renaming either family must not be mixed up with the
    /// other.
    /// </summary>
    private class OutofLineConstraintSequenceDelegate : AstDelegate<OraOutofLineConstraintSequence, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        /// <summary>
        /// Same constructor shape as every delegate here: the owner is captured and the request
        /// goes to the base, so a delegate built with a different provider reports to that provider
        /// instead.
        /// </summary>
        public OutofLineConstraintSequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraOutofLineConstraintSequence node, TContext ctx)
        {
            owner.VisitOutofLineConstraintSequence(node, ctx);
        }

        protected override void BeforeChildren(OraOutofLineConstraintSequence node, TContext ctx)
        {
            owner.BeforeChildrenOutofLineConstraintSequence(node, ctx);
        }

        protected override void AfterChildren(OraOutofLineConstraintSequence node, TContext ctx)
        {
            owner.AfterChildrenOutofLineConstraintSequence(node, ctx);
        }

        protected override void EnterNode(OraOutofLineConstraintSequence node, TContext ctx)
        {
            owner.EnterNodeOutofLineConstraintSequence(node, ctx);
        }

        protected override void ExitNode(OraOutofLineConstraintSequence node, TContext ctx)
        {
            owner.ExitNodeOutofLineConstraintSequence(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraModifyStorageClauseItem to the owner's
    /// ModifyStorageClauseItem methods. The delegate checks nothing about the node, so any handling
    /// of its content belongs in those owner methods.
    /// </summary>
    private class ModifyStorageClauseItemDelegate : AstDelegate<OraModifyStorageClauseItem, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public ModifyStorageClauseItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraModifyStorageClauseItem node, TContext ctx)
        {
            owner.VisitModifyStorageClauseItem(node, ctx);
        }

        protected override void BeforeChildren(OraModifyStorageClauseItem node, TContext ctx)
        {
            owner.BeforeChildrenModifyStorageClauseItem(node, ctx);
        }

        protected override void AfterChildren(OraModifyStorageClauseItem node, TContext ctx)
        {
            owner.AfterChildrenModifyStorageClauseItem(node, ctx);
        }

        protected override void EnterNode(OraModifyStorageClauseItem node, TContext ctx)
        {
            owner.EnterNodeModifyStorageClauseItem(node, ctx);
        }

        protected override void ExitNode(OraModifyStorageClauseItem node, TContext ctx)
        {
            owner.ExitNodeModifyStorageClauseItem(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraModifyLobParametersItem. This type and its owner methods use
    /// the spelling Lob, while the next delegate uses LOB. Each call must match its node type's
    /// casing exactly, since C# names are case-sensitive.
    /// </summary>
    private class ModifyLobParametersItemDelegate : AstDelegate<OraModifyLobParametersItem, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public ModifyLobParametersItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraModifyLobParametersItem node, TContext ctx)
        {
            owner.VisitModifyLobParametersItem(node, ctx);
        }

        protected override void BeforeChildren(OraModifyLobParametersItem node, TContext ctx)
        {
            owner.BeforeChildrenModifyLobParametersItem(node, ctx);
        }

        protected override void AfterChildren(OraModifyLobParametersItem node, TContext ctx)
        {
            owner.AfterChildrenModifyLobParametersItem(node, ctx);
        }

        protected override void EnterNode(OraModifyLobParametersItem node, TContext ctx)
        {
            owner.EnterNodeModifyLobParametersItem(node, ctx);
        }

        protected override void ExitNode(OraModifyLobParametersItem node, TContext ctx)
        {
            owner.ExitNodeModifyLobParametersItem(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraModifyLOBParameters, calling the owner methods spelled with
    /// LOB in capitals to match the node type. It is a separate binding from the Lob item delegate
    /// above, so each node type reaches only its own owner methods.
    /// </summary>
    private class ModifyLOBParametersDelegate : AstDelegate<OraModifyLOBParameters, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public ModifyLOBParametersDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraModifyLOBParameters node, TContext ctx)
        {
            owner.VisitModifyLOBParameters(node, ctx);
        }

        protected override void BeforeChildren(OraModifyLOBParameters node, TContext ctx)
        {
            owner.BeforeChildrenModifyLOBParameters(node, ctx);
        }

        protected override void AfterChildren(OraModifyLOBParameters node, TContext ctx)
        {
            owner.AfterChildrenModifyLOBParameters(node, ctx);
        }

        protected override void EnterNode(OraModifyLOBParameters node, TContext ctx)
        {
            owner.EnterNodeModifyLOBParameters(node, ctx);
        }

        protected override void ExitNode(OraModifyLOBParameters node, TContext ctx)
        {
            owner.ExitNodeModifyLOBParameters(node, ctx);
        }
    }

    /// <summary>
    /// Forwards OraModifyLOBStorageClause hooks to the owner's ModifyLOBStorageClause methods,
    /// again using the capitalised LOB spelling.
    /// </summary>
    private class ModifyLOBStorageClauseDelegate : AstDelegate<OraModifyLOBStorageClause, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public ModifyLOBStorageClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraModifyLOBStorageClause node, TContext ctx)
        {
            owner.VisitModifyLOBStorageClause(node, ctx);
        }

        protected override void BeforeChildren(OraModifyLOBStorageClause node, TContext ctx)
        {
            owner.BeforeChildrenModifyLOBStorageClause(node, ctx);
        }

        protected override void AfterChildren(OraModifyLOBStorageClause node, TContext ctx)
        {
            owner.AfterChildrenModifyLOBStorageClause(node, ctx);
        }

        protected override void EnterNode(OraModifyLOBStorageClause node, TContext ctx)
        {
            owner.EnterNodeModifyLOBStorageClause(node, ctx);
        }

        protected override void ExitNode(OraModifyLOBStorageClause node, TContext ctx)
        {
            owner.ExitNodeModifyLOBStorageClause(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraMoveTableClause. MoveTablePartitionClauseDelegate further
    /// down is a separate class, and each delegate calls only its own owner methods, so work added
    /// to MoveTableClause methods is not invoked through the partition delegate.
    /// </summary>
    private class MoveTableClauseDelegate : AstDelegate<OraMoveTableClause, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public MoveTableClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraMoveTableClause node, TContext ctx)
        {
            owner.VisitMoveTableClause(node, ctx);
        }

        protected override void BeforeChildren(OraMoveTableClause node, TContext ctx)
        {
            owner.BeforeChildrenMoveTableClause(node, ctx);
        }

        protected override void AfterChildren(OraMoveTableClause node, TContext ctx)
        {
            owner.AfterChildrenMoveTableClause(node, ctx);
        }

        protected override void EnterNode(OraMoveTableClause node, TContext ctx)
        {
            owner.EnterNodeMoveTableClause(node, ctx);
        }

        protected override void ExitNode(OraMoveTableClause node, TContext ctx)
        {
            owner.ExitNodeMoveTableClause(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraUpdateIndexClause to the owner's UpdateIndexClause methods,
    /// with the same node and context.
    /// </summary>
    private class UpdateIndexClauseDelegate : AstDelegate<OraUpdateIndexClause, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public UpdateIndexClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// The return type is void, so a result for this node can only reach the caller through ctx
        /// or through state held by the owner.
        /// </summary>
        protected override void Visit(OraUpdateIndexClause node, TContext ctx)
        {
            owner.VisitUpdateIndexClause(node, ctx);
        }

        protected override void BeforeChildren(OraUpdateIndexClause node, TContext ctx)
        {
            owner.BeforeChildrenUpdateIndexClause(node, ctx);
        }

        protected override void AfterChildren(OraUpdateIndexClause node, TContext ctx)
        {
            owner.AfterChildrenUpdateIndexClause(node, ctx);
        }

        protected override void EnterNode(OraUpdateIndexClause node, TContext ctx)
        {
            owner.EnterNodeUpdateIndexClause(node, ctx);
        }

        protected override void ExitNode(OraUpdateIndexClause node, TContext ctx)
        {
            owner.ExitNodeUpdateIndexClause(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraRenameColumnClause. It is independent of RenameTableDelegate
    /// and RenameConstraintDelegate even though all three node types share the Rename prefix.
    /// </summary>
    private class RenameColumnClauseDelegate : AstDelegate<OraRenameColumnClause, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public RenameColumnClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraRenameColumnClause node, TContext ctx)
        {
            owner.VisitRenameColumnClause(node, ctx);
        }

        protected override void BeforeChildren(OraRenameColumnClause node, TContext ctx)
        {
            owner.BeforeChildrenRenameColumnClause(node, ctx);
        }

        protected override void AfterChildren(OraRenameColumnClause node, TContext ctx)
        {
            owner.AfterChildrenRenameColumnClause(node, ctx);
        }

        protected override void EnterNode(OraRenameColumnClause node, TContext ctx)
        {
            owner.EnterNodeRenameColumnClause(node, ctx);
        }

        protected override void ExitNode(OraRenameColumnClause node, TContext ctx)
        {
            owner.ExitNodeRenameColumnClause(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraRenameConstraint to the owner's RenameConstraint methods.
    /// </summary>
    private class RenameConstraintDelegate : AstDelegate<OraRenameConstraint, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public RenameConstraintDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraRenameConstraint node, TContext ctx)
        {
            owner.VisitRenameConstraint(node, ctx);
        }

        protected override void BeforeChildren(OraRenameConstraint node, TContext ctx)
        {
            owner.BeforeChildrenRenameConstraint(node, ctx);
        }

        protected override void AfterChildren(OraRenameConstraint node, TContext ctx)
        {
            owner.AfterChildrenRenameConstraint(node, ctx);
        }

        protected override void EnterNode(OraRenameConstraint node, TContext ctx)
        {
            owner.EnterNodeRenameConstraint(node, ctx);
        }

        protected override void ExitNode(OraRenameConstraint node, TContext ctx)
        {
            owner.ExitNodeRenameConstraint(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraParentheziseColVisiblitySeq. The owner methods carry exactly
    /// the node type's spelling, so renaming the type must be mirrored in this class and in the
    /// owner's five matching methods.
    /// </summary>
    private class ParentheziseColVisiblitySeqDelegate : AstDelegate<OraParentheziseColVisiblitySeq, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public ParentheziseColVisiblitySeqDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraParentheziseColVisiblitySeq node, TContext ctx)
        {
            owner.VisitParentheziseColVisiblitySeq(node, ctx);
        }

        protected override void BeforeChildren(OraParentheziseColVisiblitySeq node, TContext ctx)
        {
            owner.BeforeChildrenParentheziseColVisiblitySeq(node, ctx);
        }

        protected override void AfterChildren(OraParentheziseColVisiblitySeq node, TContext ctx)
        {
            owner.AfterChildrenParentheziseColVisiblitySeq(node, ctx);
        }

        protected override void EnterNode(OraParentheziseColVisiblitySeq node, TContext ctx)
        {
            owner.EnterNodeParentheziseColVisiblitySeq(node, ctx);
        }

        protected override void ExitNode(OraParentheziseColVisiblitySeq node, TContext ctx)
        {
            owner.ExitNodeParentheziseColVisiblitySeq(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraShrinkClause to the owner's ShrinkClause methods, with no
    /// filtering of nodes.
    /// </summary>
    private class ShrinkClauseDelegate : AstDelegate<OraShrinkClause, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public ShrinkClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraShrinkClause node, TContext ctx)
        {
            owner.VisitShrinkClause(node, ctx);
        }

        protected override void BeforeChildren(OraShrinkClause node, TContext ctx)
        {
            owner.BeforeChildrenShrinkClause(node, ctx);
        }

        protected override void AfterChildren(OraShrinkClause node, TContext ctx)
        {
            owner.AfterChildrenShrinkClause(node, ctx);
        }

        protected override void EnterNode(OraShrinkClause node, TContext ctx)
        {
            owner.EnterNodeShrinkClause(node, ctx);
        }

        protected override void ExitNode(OraShrinkClause node, TContext ctx)
        {
            owner.ExitNodeShrinkClause(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraReadOnlyAlterTableProperty to the owner's
    /// ReadOnlyAlterTableProperty methods.
    /// </summary>
    private class ReadOnlyAlterTablePropertyDelegate : AstDelegate<OraReadOnlyAlterTableProperty, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public ReadOnlyAlterTablePropertyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Like every Visit override here, this does nothing but call the owner. Any decision about
        /// the node's properties is made inside VisitReadOnlyAlterTableProperty.
        /// </summary>
        protected override void Visit(OraReadOnlyAlterTableProperty node, TContext ctx)
        {
            owner.VisitReadOnlyAlterTableProperty(node, ctx);
        }

        protected override void BeforeChildren(OraReadOnlyAlterTableProperty node, TContext ctx)
        {
            owner.BeforeChildrenReadOnlyAlterTableProperty(node, ctx);
        }

        protected override void AfterChildren(OraReadOnlyAlterTableProperty node, TContext ctx)
        {
            owner.AfterChildrenReadOnlyAlterTableProperty(node, ctx);
        }

        protected override void EnterNode(OraReadOnlyAlterTableProperty node, TContext ctx)
        {
            owner.EnterNodeReadOnlyAlterTableProperty(node, ctx);
        }

        protected override void ExitNode(OraReadOnlyAlterTableProperty node, TContext ctx)
        {
            owner.ExitNodeReadOnlyAlterTableProperty(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraRekeyAlterTable to the owner's RekeyAlterTable methods.
    /// </summary>
    private class RekeyAlterTableDelegate : AstDelegate<OraRekeyAlterTable, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public RekeyAlterTableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraRekeyAlterTable node, TContext ctx)
        {
            owner.VisitRekeyAlterTable(node, ctx);
        }

        protected override void BeforeChildren(OraRekeyAlterTable node, TContext ctx)
        {
            owner.BeforeChildrenRekeyAlterTable(node, ctx);
        }

        protected override void AfterChildren(OraRekeyAlterTable node, TContext ctx)
        {
            owner.AfterChildrenRekeyAlterTable(node, ctx);
        }

        protected override void EnterNode(OraRekeyAlterTable node, TContext ctx)
        {
            owner.EnterNodeRekeyAlterTable(node, ctx);
        }

        protected override void ExitNode(OraRekeyAlterTable node, TContext ctx)
        {
            owner.ExitNodeRekeyAlterTable(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraRowArchivalAlterTable to the owner's RowArchivalAlterTable
    /// methods.
    /// </summary>
    private class RowArchivalAlterTableDelegate : AstDelegate<OraRowArchivalAlterTable, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public RowArchivalAlterTableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraRowArchivalAlterTable node, TContext ctx)
        {
            owner.VisitRowArchivalAlterTable(node, ctx);
        }

        protected override void BeforeChildren(OraRowArchivalAlterTable node, TContext ctx)
        {
            owner.BeforeChildrenRowArchivalAlterTable(node, ctx);
        }

        protected override void AfterChildren(OraRowArchivalAlterTable node, TContext ctx)
        {
            owner.AfterChildrenRowArchivalAlterTable(node, ctx);
        }

        protected override void EnterNode(OraRowArchivalAlterTable node, TContext ctx)
        {
            owner.EnterNodeRowArchivalAlterTable(node, ctx);
        }

        protected override void ExitNode(OraRowArchivalAlterTable node, TContext ctx)
        {
            // ExitNode is the last override in each delegate's source order. That order has no
            // effect at run time; only AstDelegate decides when each hook is called.
            owner.ExitNodeRowArchivalAlterTable(node, ctx);
        }
    }

    private partial class ModifyConstraintClauseDelegate : AstDelegate<OraModifyConstraintClause, TContext>
    {
        /// <summary>
        /// ModifyConstraintClauseDelegate is partial. The three hooks in this block forward to the
        /// owner's AfterChildren, EnterNode and ExitNode ModifyConstraintClause methods, with the
        /// node and ctx unchanged.
        /// </summary>
        protected override void AfterChildren(OraModifyConstraintClause node, TContext ctx)
        {
            owner.AfterChildrenModifyConstraintClause(node, ctx);
        }

        protected override void EnterNode(OraModifyConstraintClause node, TContext ctx)
        {
            owner.EnterNodeModifyConstraintClause(node, ctx);
        }

        protected override void ExitNode(OraModifyConstraintClause node, TContext ctx)
        {
            owner.ExitNodeModifyConstraintClause(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraNestedTableOrLobStorageOrVarrayColProp. A single node type is
    /// bound here, so the owner methods receive that one type whatever its content is.
    /// </summary>
    private class NestedTableOrLobStorageOrVarrayColPropDelegate : AstDelegate<OraNestedTableOrLobStorageOrVarrayColProp, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public NestedTableOrLobStorageOrVarrayColPropDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraNestedTableOrLobStorageOrVarrayColProp node, TContext ctx)
        {
            owner.VisitNestedTableOrLobStorageOrVarrayColProp(node, ctx);
        }

        protected override void BeforeChildren(OraNestedTableOrLobStorageOrVarrayColProp node, TContext ctx)
        {
            owner.BeforeChildrenNestedTableOrLobStorageOrVarrayColProp(node, ctx);
        }

        protected override void AfterChildren(OraNestedTableOrLobStorageOrVarrayColProp node, TContext ctx)
        {
            owner.AfterChildrenNestedTableOrLobStorageOrVarrayColProp(node, ctx);
        }

        protected override void EnterNode(OraNestedTableOrLobStorageOrVarrayColProp node, TContext ctx)
        {
            owner.EnterNodeNestedTableOrLobStorageOrVarrayColProp(node, ctx);
        }

        protected override void ExitNode(OraNestedTableOrLobStorageOrVarrayColProp node, TContext ctx)
        {
            owner.ExitNodeNestedTableOrLobStorageOrVarrayColProp(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraOutOfLinePartStorage. Subpartition nodes have their own
    /// delegate below, so they reach the owner's OutOfLinePartStorageSubpartition methods rather
    /// than these, despite the shared name prefix.
    /// </summary>
    private class OutOfLinePartStorageDelegate : AstDelegate<OraOutOfLinePartStorage, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public OutOfLinePartStorageDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraOutOfLinePartStorage node, TContext ctx)
        {
            owner.VisitOutOfLinePartStorage(node, ctx);
        }

        protected override void BeforeChildren(OraOutOfLinePartStorage node, TContext ctx)
        {
            owner.BeforeChildrenOutOfLinePartStorage(node, ctx);
        }

        protected override void AfterChildren(OraOutOfLinePartStorage node, TContext ctx)
        {
            owner.AfterChildrenOutOfLinePartStorage(node, ctx);
        }

        protected override void EnterNode(OraOutOfLinePartStorage node, TContext ctx)
        {
            owner.EnterNodeOutOfLinePartStorage(node, ctx);
        }

        protected override void ExitNode(OraOutOfLinePartStorage node, TContext ctx)
        {
            owner.ExitNodeOutOfLinePartStorage(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraOutOfLinePartStorageSubpartition to the owner's matching
    /// methods.
    /// </summary>
    private class OutOfLinePartStorageSubpartitionDelegate : AstDelegate<OraOutOfLinePartStorageSubpartition, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public OutOfLinePartStorageSubpartitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraOutOfLinePartStorageSubpartition node, TContext ctx)
        {
            owner.VisitOutOfLinePartStorageSubpartition(node, ctx);
        }

        protected override void BeforeChildren(OraOutOfLinePartStorageSubpartition node, TContext ctx)
        {
            owner.BeforeChildrenOutOfLinePartStorageSubpartition(node, ctx);
        }

        protected override void AfterChildren(OraOutOfLinePartStorageSubpartition node, TContext ctx)
        {
            owner.AfterChildrenOutOfLinePartStorageSubpartition(node, ctx);
        }

        protected override void EnterNode(OraOutOfLinePartStorageSubpartition node, TContext ctx)
        {
            owner.EnterNodeOutOfLinePartStorageSubpartition(node, ctx);
        }

        protected override void ExitNode(OraOutOfLinePartStorageSubpartition node, TContext ctx)
        {
            owner.ExitNodeOutOfLinePartStorageSubpartition(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraParenthesizeOutOfLinePartStorageSeq. It is bound separately
    /// from the plain OutOfLinePartStorage delegate, so each owner method family sees only its own
    /// node type.
    /// </summary>
    private class ParenthesizeOutOfLinePartStorageSeqDelegate : AstDelegate<OraParenthesizeOutOfLinePartStorageSeq, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public ParenthesizeOutOfLinePartStorageSeqDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraParenthesizeOutOfLinePartStorageSeq node, TContext ctx)
        {
            owner.VisitParenthesizeOutOfLinePartStorageSeq(node, ctx);
        }

        protected override void BeforeChildren(OraParenthesizeOutOfLinePartStorageSeq node, TContext ctx)
        {
            owner.BeforeChildrenParenthesizeOutOfLinePartStorageSeq(node, ctx);
        }

        protected override void AfterChildren(OraParenthesizeOutOfLinePartStorageSeq node, TContext ctx)
        {
            owner.AfterChildrenParenthesizeOutOfLinePartStorageSeq(node, ctx);
        }

        protected override void EnterNode(OraParenthesizeOutOfLinePartStorageSeq node, TContext ctx)
        {
            owner.EnterNodeParenthesizeOutOfLinePartStorageSeq(node, ctx);
        }

        protected override void ExitNode(OraParenthesizeOutOfLinePartStorageSeq node, TContext ctx)
        {
            owner.ExitNodeParenthesizeOutOfLinePartStorageSeq(node, ctx);
        }
    }

    private partial class AlterInstantiableOptionDelegate : AstDelegate<OraAlterInstantiableOption, TContext>
    {
        /// <summary>
        /// AlterInstantiableOptionDelegate is partial. In this block it binds the owner and
        /// forwards Visit, BeforeChildren and AfterChildren for OraAlterInstantiableOption.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        /// <summary>
        /// The owner is set only here, and the hooks below depend on it.
        /// </summary>
        public AlterInstantiableOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraAlterInstantiableOption node, TContext ctx)
        {
            owner.VisitAlterInstantiableOption(node, ctx);
        }

        protected override void BeforeChildren(OraAlterInstantiableOption node, TContext ctx)
        {
            owner.BeforeChildrenAlterInstantiableOption(node, ctx);
        }

        protected override void AfterChildren(OraAlterInstantiableOption node, TContext ctx)
        {
            // The node and ctx pass through unchanged to AfterChildrenAlterInstantiableOption.
            owner.AfterChildrenAlterInstantiableOption(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraAlterEnableDisableOption to the owner's
    /// AlterEnableDisableOption methods.
    /// </summary>
    private class AlterEnableDisableOptionDelegate : AstDelegate<OraAlterEnableDisableOption, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public AlterEnableDisableOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraAlterEnableDisableOption node, TContext ctx)
        {
            owner.VisitAlterEnableDisableOption(node, ctx);
        }

        protected override void BeforeChildren(OraAlterEnableDisableOption node, TContext ctx)
        {
            owner.BeforeChildrenAlterEnableDisableOption(node, ctx);
        }

        protected override void AfterChildren(OraAlterEnableDisableOption node, TContext ctx)
        {
            owner.AfterChildrenAlterEnableDisableOption(node, ctx);
        }

        protected override void EnterNode(OraAlterEnableDisableOption node, TContext ctx)
        {
            owner.EnterNodeAlterEnableDisableOption(node, ctx);
        }

        protected override void ExitNode(OraAlterEnableDisableOption node, TContext ctx)
        {
            owner.ExitNodeAlterEnableDisableOption(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraAlterEditionableOption to the owner's AlterEditionableOption
    /// methods.
    /// </summary>
    private class AlterEditionableOptionDelegate : AstDelegate<OraAlterEditionableOption, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public AlterEditionableOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraAlterEditionableOption node, TContext ctx)
        {
            owner.VisitAlterEditionableOption(node, ctx);
        }

        protected override void BeforeChildren(OraAlterEditionableOption node, TContext ctx)
        {
            owner.BeforeChildrenAlterEditionableOption(node, ctx);
        }

        protected override void AfterChildren(OraAlterEditionableOption node, TContext ctx)
        {
            owner.AfterChildrenAlterEditionableOption(node, ctx);
        }

        protected override void EnterNode(OraAlterEditionableOption node, TContext ctx)
        {
            owner.EnterNodeAlterEditionableOption(node, ctx);
        }

        protected override void ExitNode(OraAlterEditionableOption node, TContext ctx)
        {
            owner.ExitNodeAlterEditionableOption(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraMoveTablePartitionClause, kept apart from the MoveTableClause
    /// binding above.
    /// </summary>
    private class MoveTablePartitionClauseDelegate : AstDelegate<OraMoveTablePartitionClause, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public MoveTablePartitionClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraMoveTablePartitionClause node, TContext ctx)
        {
            owner.VisitMoveTablePartitionClause(node, ctx);
        }

        protected override void BeforeChildren(OraMoveTablePartitionClause node, TContext ctx)
        {
            owner.BeforeChildrenMoveTablePartitionClause(node, ctx);
        }

        protected override void AfterChildren(OraMoveTablePartitionClause node, TContext ctx)
        {
            owner.AfterChildrenMoveTablePartitionClause(node, ctx);
        }

        protected override void EnterNode(OraMoveTablePartitionClause node, TContext ctx)
        {
            owner.EnterNodeMoveTablePartitionClause(node, ctx);
        }

        protected override void ExitNode(OraMoveTablePartitionClause node, TContext ctx)
        {
            owner.ExitNodeMoveTablePartitionClause(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraUniqueWithNameList to the owner's UniqueWithNameList methods.
    /// </summary>
    private class UniqueWithNameListDelegate : AstDelegate<OraUniqueWithNameList, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public UniqueWithNameListDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(OraUniqueWithNameList node, TContext ctx)
        {
            owner.VisitUniqueWithNameList(node, ctx);
        }

        protected override void BeforeChildren(OraUniqueWithNameList node, TContext ctx)
        {
            owner.BeforeChildrenUniqueWithNameList(node, ctx);
        }

        protected override void AfterChildren(OraUniqueWithNameList node, TContext ctx)
        {
            owner.AfterChildrenUniqueWithNameList(node, ctx);
        }

        protected override void EnterNode(OraUniqueWithNameList node, TContext ctx)
        {
            owner.EnterNodeUniqueWithNameList(node, ctx);
        }

        protected override void ExitNode(OraUniqueWithNameList node, TContext ctx)
        {
            owner.ExitNodeUniqueWithNameList(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for OraPartitionFilterCondition. It follows the same pattern as
    /// every delegate here: one readonly owner, no other state, and one owner call per hook.
    /// </summary>
    private class PartitionFilterConditionDelegate : AstDelegate<OraPartitionFilterCondition, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;

        public PartitionFilterConditionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// For example, a single OraPartitionFilterCondition reaching this override results in one
        /// owner.VisitPartitionFilterCondition call with the same node and ctx.
        /// </summary>
        protected override void Visit(OraPartitionFilterCondition node, TContext ctx)
        {
            owner.VisitPartitionFilterCondition(node, ctx);
        }

        protected override void BeforeChildren(OraPartitionFilterCondition node, TContext ctx)
        {
            owner.BeforeChildrenPartitionFilterCondition(node, ctx);
        }

        protected override void AfterChildren(OraPartitionFilterCondition node, TContext ctx)
        {
            owner.AfterChildrenPartitionFilterCondition(node, ctx);
        }

        protected override void EnterNode(OraPartitionFilterCondition node, TContext ctx)
        {
            owner.EnterNodePartitionFilterCondition(node, ctx);
        }

        /// <summary>
        /// If ExitNodePartitionFilterCondition throws, the exception leaves this override
        /// unchanged, because no handler is present.
        /// </summary>
        protected override void ExitNode(OraPartitionFilterCondition node, TContext ctx)
        {
            owner.ExitNodePartitionFilterCondition(node, ctx);
        }
    }

    }

}
