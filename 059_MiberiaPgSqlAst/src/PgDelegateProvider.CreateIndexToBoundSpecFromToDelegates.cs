/*
 * Routes visitor callbacks for Pg-prefixed AST nodes to hook methods on the enclosing
 * PgDelegateProvider<TContext>. Each private nested class binds one node type through
 * AstDelegate<TNode, TContext>, keeps the provider that built it as its owner, and passes the
 * VisitorRequest straight to the base constructor. When the base class invokes Visit,
 * BeforeChildren, AfterChildren, EnterNode or ExitNode, the override calls the owner method whose
 * name joins the hook name and the node type, passing the node and context on. Five delegates
 * first cast the node to an ANSI Sql type, so the owner's hook for that Sql type handles the Pg
 * node.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class CreateIndexDelegate : AstDelegate<PgCreateIndex, TContext>
        {
            /// <summary>
            /// Keeps the provider whose CreateIndex hooks receive the calls; the request goes only
            /// to the AstDelegate base. Nothing checks owner for null, so a null provider shows up
            /// as a NullReferenceException on the first hook call rather than here.
            /// </summary>
            public CreateIndexDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The cast binds the call to the owner's VisitCreateIndex that takes SqlCreateIndex,
            /// so a Pg index creation is handled by the hook written for the ANSI node. If the node
            /// cannot be converted to SqlCreateIndex at run time, the cast fails and the owner is
            /// never reached.
            /// </summary>
            protected override void Visit(PgCreateIndex node, TContext ctx) => owner.VisitCreateIndex((SqlCreateIndex)node, ctx);

            /// <summary>
            /// Casts the same way as Visit, so the owner sees a SqlCreateIndex in all five hooks.
            /// Changing the cast in only one hook would send that hook to a different overload, if
            /// such an overload exists.
            /// </summary>
            protected override void BeforeChildren(PgCreateIndex node, TContext ctx) => owner.BeforeChildrenCreateIndex((SqlCreateIndex)node, ctx);

            protected override void AfterChildren(PgCreateIndex node, TContext ctx) => owner.AfterChildrenCreateIndex((SqlCreateIndex)node, ctx);

            /// <summary>
            /// ctx is passed by value, so if TContext is a value type the owner gets a copy and any
            /// change it makes is not seen by the code that invoked EnterNode.
            /// </summary>
            protected override void EnterNode(PgCreateIndex node, TContext ctx) => owner.EnterNodeCreateIndex((SqlCreateIndex)node, ctx);

            protected override void ExitNode(PgCreateIndex node, TContext ctx) => owner.ExitNodeCreateIndex((SqlCreateIndex)node, ctx);
        }

        /// <summary>
        /// Forwards the five hooks for PgNullsDistinctOption with no cast, so the owner methods for
        /// this node take the Pg type itself rather than an ANSI Sql base.
        /// </summary>
        private class NullsDistinctOptionDelegate : AstDelegate<PgNullsDistinctOption, TContext>
        {
            /// <summary>
            /// Assigned once in the constructor and readonly afterwards, so a delegate stays bound
            /// for its whole lifetime to the provider that created it.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            public NullsDistinctOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Because this class is nested in PgDelegateProvider&lt;TContext&gt;, it may call the
            /// owner's hooks even when they are private or protected members of the provider.
            /// </summary>
            protected override void Visit(PgNullsDistinctOption node, TContext ctx) => owner.VisitNullsDistinctOption(node, ctx);

            protected override void BeforeChildren(PgNullsDistinctOption node, TContext ctx) => owner.BeforeChildrenNullsDistinctOption(node, ctx);

            protected override void AfterChildren(PgNullsDistinctOption node, TContext ctx) => owner.AfterChildrenNullsDistinctOption(node, ctx);

            protected override void EnterNode(PgNullsDistinctOption node, TContext ctx) => owner.EnterNodeNullsDistinctOption(node, ctx);

            protected override void ExitNode(PgNullsDistinctOption node, TContext ctx) => owner.ExitNodeNullsDistinctOption(node, ctx);
        }

        /// <summary>
        /// Binds PgOpClass. Like the other uncast delegates, it passes the node on with its own
        /// static type, which selects the owner overload declared for PgOpClass.
        /// </summary>
        private class OpClassDelegate : AstDelegate<PgOpClass, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is handed to AstDelegate unchanged. This class neither reads it nor
            /// keeps its own copy.
            /// </summary>
            public OpClassDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Nothing here catches exceptions, so a failure inside the owner's VisitOpClass
            /// propagates straight out of this hook to whatever invoked it.
            /// </summary>
            protected override void Visit(PgOpClass node, TContext ctx) => owner.VisitOpClass(node, ctx);

            protected override void BeforeChildren(PgOpClass node, TContext ctx) => owner.BeforeChildrenOpClass(node, ctx);

            protected override void AfterChildren(PgOpClass node, TContext ctx) => owner.AfterChildrenOpClass(node, ctx);

            protected override void EnterNode(PgOpClass node, TContext ctx) => owner.EnterNodeOpClass(node, ctx);

            protected override void ExitNode(PgOpClass node, TContext ctx) => owner.ExitNodeOpClass(node, ctx);
        }

        /// <summary>
        /// Second of the casting delegates. Each hook converts PgTableIndexDefinition to
        /// SqlTableIndexDefinition before calling the owner, so the provider's logic written for
        /// the ANSI table index node also serves this node.
        /// </summary>
        private class TableIndexDefinitionDelegate : AstDelegate<PgTableIndexDefinition, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public TableIndexDefinitionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// For example, a PgTableIndexDefinition reaching Visit arrives at the owner typed as
            /// SqlTableIndexDefinition. The owner's code can then see only that type's members
            /// unless it casts back.
            /// </summary>
            protected override void Visit(PgTableIndexDefinition node, TContext ctx) => owner.VisitTableIndexDefinition((SqlTableIndexDefinition)node, ctx);

            protected override void BeforeChildren(PgTableIndexDefinition node, TContext ctx) => owner.BeforeChildrenTableIndexDefinition((SqlTableIndexDefinition)node, ctx);

            protected override void AfterChildren(PgTableIndexDefinition node, TContext ctx) => owner.AfterChildrenTableIndexDefinition((SqlTableIndexDefinition)node, ctx);

            protected override void EnterNode(PgTableIndexDefinition node, TContext ctx) => owner.EnterNodeTableIndexDefinition((SqlTableIndexDefinition)node, ctx);

            /// <summary>
            /// Uses the same cast as the other four hooks, which keeps the enter, visit and exit
            /// callbacks for this node on one Sql-typed set of owner methods.
            /// </summary>
            protected override void ExitNode(PgTableIndexDefinition node, TContext ctx) => owner.ExitNodeTableIndexDefinition((SqlTableIndexDefinition)node, ctx);
        }

        /// <summary>
        /// Forwards PgUnloggedStartOption without conversion. Each hook maps to exactly one owner
        /// method; for example, ExitNode maps to ExitNodeUnloggedStartOption.
        /// </summary>
        private class UnloggedStartOptionDelegate : AstDelegate<PgUnloggedStartOption, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// The delegate holds no state besides owner, so any data gathered while walking this
            /// node has to live in the owner or in ctx.
            /// </summary>
            public UnloggedStartOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgUnloggedStartOption node, TContext ctx) => owner.VisitUnloggedStartOption(node, ctx);

            protected override void BeforeChildren(PgUnloggedStartOption node, TContext ctx) => owner.BeforeChildrenUnloggedStartOption(node, ctx);

            /// <summary>
            /// Each hook has its own owner method, so the owner knows which callback fired from
            /// which of its methods runs, without needing to inspect ctx.
            /// </summary>
            protected override void AfterChildren(PgUnloggedStartOption node, TContext ctx) => owner.AfterChildrenUnloggedStartOption(node, ctx);

            protected override void EnterNode(PgUnloggedStartOption node, TContext ctx) => owner.EnterNodeUnloggedStartOption(node, ctx);

            protected override void ExitNode(PgUnloggedStartOption node, TContext ctx) => owner.ExitNodeUnloggedStartOption(node, ctx);
        }

        /// <summary>
        /// Third casting delegate. The hooks convert PgCheckColumnConstraint to
        /// SqlCheckColumnConstraint and route it to the owner methods that take that Sql type.
        /// </summary>
        private class CheckColumnConstraintDelegate : AstDelegate<PgCheckColumnConstraint, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public CheckColumnConstraintDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// If the node cannot be converted to SqlCheckColumnConstraint, the cast fails here and
            /// the owner's VisitCheckColumnConstraint is never called.
            /// </summary>
            protected override void Visit(PgCheckColumnConstraint node, TContext ctx) => owner.VisitCheckColumnConstraint((SqlCheckColumnConstraint)node, ctx);

            protected override void BeforeChildren(PgCheckColumnConstraint node, TContext ctx) => owner.BeforeChildrenCheckColumnConstraint((SqlCheckColumnConstraint)node, ctx);

            protected override void AfterChildren(PgCheckColumnConstraint node, TContext ctx) => owner.AfterChildrenCheckColumnConstraint((SqlCheckColumnConstraint)node, ctx);

            protected override void EnterNode(PgCheckColumnConstraint node, TContext ctx) => owner.EnterNodeCheckColumnConstraint((SqlCheckColumnConstraint)node, ctx);

            protected override void ExitNode(PgCheckColumnConstraint node, TContext ctx) => owner.ExitNodeCheckColumnConstraint((SqlCheckColumnConstraint)node, ctx);
        }

        /// <summary>
        /// Uncast forwarding for PgColumnConstraintDeferrable. The owner's
        /// DeferrableColumnConstraint-named hooks receive the Pg node type directly.
        /// </summary>
        private class ColumnConstraintDeferrableDelegate : AstDelegate<PgColumnConstraintDeferrable, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds owner before any hook can run. The base constructor gets the request first,
            /// because the base call runs before this body.
            /// </summary>
            public ColumnConstraintDeferrableDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the node as PgColumnConstraintDeferrable, so the owner's method is selected
            /// by that static type at compile time, not by the node's runtime type.
            /// </summary>
            protected override void Visit(PgColumnConstraintDeferrable node, TContext ctx) => owner.VisitColumnConstraintDeferrable(node, ctx);

            protected override void BeforeChildren(PgColumnConstraintDeferrable node, TContext ctx) => owner.BeforeChildrenColumnConstraintDeferrable(node, ctx);

            protected override void AfterChildren(PgColumnConstraintDeferrable node, TContext ctx) => owner.AfterChildrenColumnConstraintDeferrable(node, ctx);

            protected override void EnterNode(PgColumnConstraintDeferrable node, TContext ctx) => owner.EnterNodeColumnConstraintDeferrable(node, ctx);

            protected override void ExitNode(PgColumnConstraintDeferrable node, TContext ctx) => owner.ExitNodeColumnConstraintDeferrable(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for PgColumnConstraintGenerated to owner methods of matching name.
        /// PgGeneratedAsStored has its own delegate further down and its own owner hooks.
        /// </summary>
        private class ColumnConstraintGeneratedDelegate : AstDelegate<PgColumnConstraintGenerated, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public ColumnConstraintGeneratedDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Direct call with no conversion. The owner's VisitColumnConstraintGenerated must
            /// accept PgColumnConstraintGenerated or a type it converts to implicitly.
            /// </summary>
            protected override void Visit(PgColumnConstraintGenerated node, TContext ctx) => owner.VisitColumnConstraintGenerated(node, ctx);

            protected override void BeforeChildren(PgColumnConstraintGenerated node, TContext ctx) => owner.BeforeChildrenColumnConstraintGenerated(node, ctx);

            protected override void AfterChildren(PgColumnConstraintGenerated node, TContext ctx) => owner.AfterChildrenColumnConstraintGenerated(node, ctx);

            protected override void EnterNode(PgColumnConstraintGenerated node, TContext ctx) => owner.EnterNodeColumnConstraintGenerated(node, ctx);

            protected override void ExitNode(PgColumnConstraintGenerated node, TContext ctx) => owner.ExitNodeColumnConstraintGenerated(node, ctx);
        }

        /// <summary>
        /// Forwards PgColumnConstraintInitially unchanged. Its hooks are separate from the
        /// deferrable delegate's hooks, so the owner can treat the two nodes independently.
        /// </summary>
        private class ColumnConstraintInitiallyDelegate : AstDelegate<PgColumnConstraintInitially, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public ColumnConstraintInitiallyDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node and ctx are passed through untouched; this delegate adds no checks, so a
            /// null node reaches the owner as null.
            /// </summary>
            protected override void Visit(PgColumnConstraintInitially node, TContext ctx) => owner.VisitColumnConstraintInitially(node, ctx);

            protected override void BeforeChildren(PgColumnConstraintInitially node, TContext ctx) => owner.BeforeChildrenColumnConstraintInitially(node, ctx);

            protected override void AfterChildren(PgColumnConstraintInitially node, TContext ctx) => owner.AfterChildrenColumnConstraintInitially(node, ctx);

            protected override void EnterNode(PgColumnConstraintInitially node, TContext ctx) => owner.EnterNodeColumnConstraintInitially(node, ctx);

            protected override void ExitNode(PgColumnConstraintInitially node, TContext ctx) => owner.ExitNodeColumnConstraintInitially(node, ctx);
        }

        /// <summary>
        /// Delegate for PgGeneratedAsStored, kept separate from ColumnConstraintGeneratedDelegate
        /// so that each node type gets its own owner hook set.
        /// </summary>
        private class GeneratedAsStoredDelegate : AstDelegate<PgGeneratedAsStored, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public GeneratedAsStoredDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitGeneratedAsStored on the owner with the node exactly as received from the
            /// base class.
            /// </summary>
            protected override void Visit(PgGeneratedAsStored node, TContext ctx) => owner.VisitGeneratedAsStored(node, ctx);

            protected override void BeforeChildren(PgGeneratedAsStored node, TContext ctx) => owner.BeforeChildrenGeneratedAsStored(node, ctx);

            protected override void AfterChildren(PgGeneratedAsStored node, TContext ctx) => owner.AfterChildrenGeneratedAsStored(node, ctx);

            protected override void EnterNode(PgGeneratedAsStored node, TContext ctx) => owner.EnterNodeGeneratedAsStored(node, ctx);

            protected override void ExitNode(PgGeneratedAsStored node, TContext ctx) => owner.ExitNodeGeneratedAsStored(node, ctx);
        }

        /// <summary>
        /// Forwards PgNoInheritOption without a cast. The owner methods named with NoInheritOption
        /// handle it.
        /// </summary>
        private class NoInheritOptionDelegate : AstDelegate<PgNoInheritOption, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public NoInheritOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The visit result depends only on what the owner's VisitNoInheritOption does; this
            /// override returns nothing and stores nothing.
            /// </summary>
            protected override void Visit(PgNoInheritOption node, TContext ctx) => owner.VisitNoInheritOption(node, ctx);

            protected override void BeforeChildren(PgNoInheritOption node, TContext ctx) => owner.BeforeChildrenNoInheritOption(node, ctx);

            protected override void AfterChildren(PgNoInheritOption node, TContext ctx) => owner.AfterChildrenNoInheritOption(node, ctx);

            protected override void EnterNode(PgNoInheritOption node, TContext ctx) => owner.EnterNodeNoInheritOption(node, ctx);

            protected override void ExitNode(PgNoInheritOption node, TContext ctx) => owner.ExitNodeNoInheritOption(node, ctx);
        }

        /// <summary>
        /// Fourth casting delegate. Each hook converts PgUniqueColumnConstraint to
        /// SqlUniqueColumnConstraint, so the owner's ANSI-level unique-constraint hooks also run
        /// for this Pg node.
        /// </summary>
        private class UniqueColumnConstraintDelegate : AstDelegate<PgUniqueColumnConstraint, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public UniqueColumnConstraintDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// For example, Visit on a PgUniqueColumnConstraint ends in the owner's
            /// VisitUniqueColumnConstraint receiving a SqlUniqueColumnConstraint; the same holds
            /// for the four other hooks below.
            /// </summary>
            protected override void Visit(PgUniqueColumnConstraint node, TContext ctx) => owner.VisitUniqueColumnConstraint((SqlUniqueColumnConstraint)node, ctx);

            protected override void BeforeChildren(PgUniqueColumnConstraint node, TContext ctx) => owner.BeforeChildrenUniqueColumnConstraint((SqlUniqueColumnConstraint)node, ctx);

            protected override void AfterChildren(PgUniqueColumnConstraint node, TContext ctx) => owner.AfterChildrenUniqueColumnConstraint((SqlUniqueColumnConstraint)node, ctx);

            protected override void EnterNode(PgUniqueColumnConstraint node, TContext ctx) => owner.EnterNodeUniqueColumnConstraint((SqlUniqueColumnConstraint)node, ctx);

            protected override void ExitNode(PgUniqueColumnConstraint node, TContext ctx) => owner.ExitNodeUniqueColumnConstraint((SqlUniqueColumnConstraint)node, ctx);
        }

        /// <summary>
        /// Uncast delegate for PgDropCommitAction, with one owner method per hook.
        /// </summary>
        private class DropCommitActionDelegate : AstDelegate<PgDropCommitAction, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public DropCommitActionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitDropCommitAction; any exception thrown there passes out of this
            /// hook unchanged.
            /// </summary>
            protected override void Visit(PgDropCommitAction node, TContext ctx) => owner.VisitDropCommitAction(node, ctx);

            protected override void BeforeChildren(PgDropCommitAction node, TContext ctx) => owner.BeforeChildrenDropCommitAction(node, ctx);

            protected override void AfterChildren(PgDropCommitAction node, TContext ctx) => owner.AfterChildrenDropCommitAction(node, ctx);

            protected override void EnterNode(PgDropCommitAction node, TContext ctx) => owner.EnterNodeDropCommitAction(node, ctx);

            protected override void ExitNode(PgDropCommitAction node, TContext ctx) => owner.ExitNodeDropCommitAction(node, ctx);
        }

        /// <summary>
        /// Routes PgInherits through the five hooks without conversion. The owner's Inherits-named
        /// methods take the Pg type.
        /// </summary>
        private class InheritsDelegate : AstDelegate<PgInherits, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public InheritsDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The owner reference captured at construction is the only target; a different
            /// provider instance is never consulted.
            /// </summary>
            protected override void Visit(PgInherits node, TContext ctx) => owner.VisitInherits(node, ctx);

            protected override void BeforeChildren(PgInherits node, TContext ctx) => owner.BeforeChildrenInherits(node, ctx);

            protected override void AfterChildren(PgInherits node, TContext ctx) => owner.AfterChildrenInherits(node, ctx);

            protected override void EnterNode(PgInherits node, TContext ctx) => owner.EnterNodeInherits(node, ctx);

            protected override void ExitNode(PgInherits node, TContext ctx) => owner.ExitNodeInherits(node, ctx);
        }

        /// <summary>
        /// Fifth and last casting delegate. PgPartitionBy is converted to SqlPartitionBy in every
        /// hook, so partitioning reaches the owner's Sql-typed PartitionBy methods.
        /// </summary>
        private class PartitionByDelegate : AstDelegate<PgPartitionBy, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public PartitionByDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// If the conversion to SqlPartitionBy fails, VisitPartitionBy is not called for that
            /// node.
            /// </summary>
            protected override void Visit(PgPartitionBy node, TContext ctx) => owner.VisitPartitionBy((SqlPartitionBy)node, ctx);

            protected override void BeforeChildren(PgPartitionBy node, TContext ctx) => owner.BeforeChildrenPartitionBy((SqlPartitionBy)node, ctx);

            protected override void AfterChildren(PgPartitionBy node, TContext ctx) => owner.AfterChildrenPartitionBy((SqlPartitionBy)node, ctx);

            protected override void EnterNode(PgPartitionBy node, TContext ctx) => owner.EnterNodePartitionBy((SqlPartitionBy)node, ctx);

            protected override void ExitNode(PgPartitionBy node, TContext ctx) => owner.ExitNodePartitionBy((SqlPartitionBy)node, ctx);
        }

        /// <summary>
        /// Unlike PartitionByDelegate, this class does not cast. PgPartitionByElement reaches owner
        /// methods typed for the Pg node, while its sibling PgPartitionBy reaches Sql-typed ones.
        /// </summary>
        private class PartitionByElementDelegate : AstDelegate<PgPartitionByElement, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public PartitionByElementDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node keeps its Pg static type, so the owner's VisitPartitionByElement overload
            /// for PgPartitionByElement is the one that runs.
            /// </summary>
            protected override void Visit(PgPartitionByElement node, TContext ctx) => owner.VisitPartitionByElement(node, ctx);

            protected override void BeforeChildren(PgPartitionByElement node, TContext ctx) => owner.BeforeChildrenPartitionByElement(node, ctx);

            protected override void AfterChildren(PgPartitionByElement node, TContext ctx) => owner.AfterChildrenPartitionByElement(node, ctx);

            protected override void EnterNode(PgPartitionByElement node, TContext ctx) => owner.EnterNodePartitionByElement(node, ctx);

            protected override void ExitNode(PgPartitionByElement node, TContext ctx) => owner.ExitNodePartitionByElement(node, ctx);
        }

        /// <summary>
        /// Uncast delegate for PgTableSpace, forwarding each hook to the owner method with
        /// TableSpace in its name.
        /// </summary>
        private class TableSpaceDelegate : AstDelegate<PgTableSpace, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public TableSpaceDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node and context go straight to the owner; the delegate adds no logic of its
            /// own.
            /// </summary>
            protected override void Visit(PgTableSpace node, TContext ctx) => owner.VisitTableSpace(node, ctx);

            protected override void BeforeChildren(PgTableSpace node, TContext ctx) => owner.BeforeChildrenTableSpace(node, ctx);

            protected override void AfterChildren(PgTableSpace node, TContext ctx) => owner.AfterChildrenTableSpace(node, ctx);

            protected override void EnterNode(PgTableSpace node, TContext ctx) => owner.EnterNodeTableSpace(node, ctx);

            protected override void ExitNode(PgTableSpace node, TContext ctx) => owner.ExitNodeTableSpace(node, ctx);
        }

        /// <summary>
        /// Delegate for PgUsing. It is distinct from UsingParameterDelegate, so VisitUsing and
        /// VisitUsingParameter are separate owner hooks.
        /// </summary>
        private class UsingDelegate : AstDelegate<PgUsing, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public UsingDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitUsing, not VisitUsingParameter; the choice is fixed by this node type.
            /// </summary>
            protected override void Visit(PgUsing node, TContext ctx) => owner.VisitUsing(node, ctx);

            protected override void BeforeChildren(PgUsing node, TContext ctx) => owner.BeforeChildrenUsing(node, ctx);

            protected override void AfterChildren(PgUsing node, TContext ctx) => owner.AfterChildrenUsing(node, ctx);

            protected override void EnterNode(PgUsing node, TContext ctx) => owner.EnterNodeUsing(node, ctx);

            protected override void ExitNode(PgUsing node, TContext ctx) => owner.ExitNodeUsing(node, ctx);
        }

        /// <summary>
        /// Forwards PgWithClause to the owner's WithClause hooks. PgWithOutClause and
        /// PgWithParameter each have their own delegate and hooks.
        /// </summary>
        private class WithClauseDelegate : AstDelegate<PgWithClause, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public WithClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the node unchanged to VisitWithClause on the owner that was fixed at
            /// construction.
            /// </summary>
            protected override void Visit(PgWithClause node, TContext ctx) => owner.VisitWithClause(node, ctx);

            protected override void BeforeChildren(PgWithClause node, TContext ctx) => owner.BeforeChildrenWithClause(node, ctx);

            protected override void AfterChildren(PgWithClause node, TContext ctx) => owner.AfterChildrenWithClause(node, ctx);

            protected override void EnterNode(PgWithClause node, TContext ctx) => owner.EnterNodeWithClause(node, ctx);

            protected override void ExitNode(PgWithClause node, TContext ctx) => owner.ExitNodeWithClause(node, ctx);
        }

        /// <summary>
        /// Uncast delegate for PgWithOutClause. Its owner methods are named WithOutClause, matching
        /// the node type as written.
        /// </summary>
        private class WithOutClauseDelegate : AstDelegate<PgWithOutClause, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public WithOutClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards straight to VisitWithOutClause. A null owner would throw here, as in every
            /// other hook.
            /// </summary>
            protected override void Visit(PgWithOutClause node, TContext ctx) => owner.VisitWithOutClause(node, ctx);

            protected override void BeforeChildren(PgWithOutClause node, TContext ctx) => owner.BeforeChildrenWithOutClause(node, ctx);

            protected override void AfterChildren(PgWithOutClause node, TContext ctx) => owner.AfterChildrenWithOutClause(node, ctx);

            protected override void EnterNode(PgWithOutClause node, TContext ctx) => owner.EnterNodeWithOutClause(node, ctx);

            protected override void ExitNode(PgWithOutClause node, TContext ctx) => owner.ExitNodeWithOutClause(node, ctx);
        }

        /// <summary>
        /// Routes PgIncludeParameter through its five owner hooks without conversion.
        /// </summary>
        private class IncludeParameterDelegate : AstDelegate<PgIncludeParameter, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public IncludeParameterDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The owner decides what visiting this node does; this override only chooses
            /// VisitIncludeParameter as the target.
            /// </summary>
            protected override void Visit(PgIncludeParameter node, TContext ctx) => owner.VisitIncludeParameter(node, ctx);

            protected override void BeforeChildren(PgIncludeParameter node, TContext ctx) => owner.BeforeChildrenIncludeParameter(node, ctx);

            protected override void AfterChildren(PgIncludeParameter node, TContext ctx) => owner.AfterChildrenIncludeParameter(node, ctx);

            protected override void EnterNode(PgIncludeParameter node, TContext ctx) => owner.EnterNodeIncludeParameter(node, ctx);

            protected override void ExitNode(PgIncludeParameter node, TContext ctx) => owner.ExitNodeIncludeParameter(node, ctx);
        }

        /// <summary>
        /// Delegate for PgUsingParameter. Its hooks are kept apart from those of PgUsing.
        /// </summary>
        private class UsingParameterDelegate : AstDelegate<PgUsingParameter, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public UsingParameterDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitUsingParameter with the node as PgUsingParameter, so the overload for
            /// that type is selected.
            /// </summary>
            protected override void Visit(PgUsingParameter node, TContext ctx) => owner.VisitUsingParameter(node, ctx);

            protected override void BeforeChildren(PgUsingParameter node, TContext ctx) => owner.BeforeChildrenUsingParameter(node, ctx);

            protected override void AfterChildren(PgUsingParameter node, TContext ctx) => owner.AfterChildrenUsingParameter(node, ctx);

            protected override void EnterNode(PgUsingParameter node, TContext ctx) => owner.EnterNodeUsingParameter(node, ctx);

            protected override void ExitNode(PgUsingParameter node, TContext ctx) => owner.ExitNodeUsingParameter(node, ctx);
        }

        /// <summary>
        /// Forwards PgWithParameter hooks to the owner's WithParameter methods, kept apart from the
        /// WithClause hooks.
        /// </summary>
        private class WithParameterDelegate : AstDelegate<PgWithParameter, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public WithParameterDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Direct pass-through. ctx reaches VisitWithParameter exactly as the base class
            /// supplied it.
            /// </summary>
            protected override void Visit(PgWithParameter node, TContext ctx) => owner.VisitWithParameter(node, ctx);

            protected override void BeforeChildren(PgWithParameter node, TContext ctx) => owner.BeforeChildrenWithParameter(node, ctx);

            protected override void AfterChildren(PgWithParameter node, TContext ctx) => owner.AfterChildrenWithParameter(node, ctx);

            protected override void EnterNode(PgWithParameter node, TContext ctx) => owner.EnterNodeWithParameter(node, ctx);

            protected override void ExitNode(PgWithParameter node, TContext ctx) => owner.ExitNodeWithParameter(node, ctx);
        }

        /// <summary>
        /// Uncast delegate for PgAsSubqueryTableContent. Each of its five hooks has a matching
        /// owner method.
        /// </summary>
        private class AsSubqueryTableContentDelegate : AstDelegate<PgAsSubqueryTableContent, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public AsSubqueryTableContentDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls the owner's VisitAsSubqueryTableContent with the node's own static type; no
            /// Sql conversion is applied here.
            /// </summary>
            protected override void Visit(PgAsSubqueryTableContent node, TContext ctx) => owner.VisitAsSubqueryTableContent(node, ctx);

            protected override void BeforeChildren(PgAsSubqueryTableContent node, TContext ctx) => owner.BeforeChildrenAsSubqueryTableContent(node, ctx);

            protected override void AfterChildren(PgAsSubqueryTableContent node, TContext ctx) => owner.AfterChildrenAsSubqueryTableContent(node, ctx);

            protected override void EnterNode(PgAsSubqueryTableContent node, TContext ctx) => owner.EnterNodeAsSubqueryTableContent(node, ctx);

            protected override void ExitNode(PgAsSubqueryTableContent node, TContext ctx) => owner.ExitNodeAsSubqueryTableContent(node, ctx);
        }

        /// <summary>
        /// Routes PgBoundExpr hooks to the owner without a cast.
        /// </summary>
        private class BoundExprDelegate : AstDelegate<PgBoundExpr, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public BoundExprDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitBoundExpr; like every hook in this file it returns void, so any
            /// result must be recorded by the owner or in ctx.
            /// </summary>
            protected override void Visit(PgBoundExpr node, TContext ctx) => owner.VisitBoundExpr(node, ctx);

            protected override void BeforeChildren(PgBoundExpr node, TContext ctx) => owner.BeforeChildrenBoundExpr(node, ctx);

            protected override void AfterChildren(PgBoundExpr node, TContext ctx) => owner.AfterChildrenBoundExpr(node, ctx);

            protected override void EnterNode(PgBoundExpr node, TContext ctx) => owner.EnterNodeBoundExpr(node, ctx);

            protected override void ExitNode(PgBoundExpr node, TContext ctx) => owner.ExitNodeBoundExpr(node, ctx);
        }

        private partial class BoundSpecFromToDelegate : AstDelegate<PgBoundSpecFromTo, TContext>
        {
            /// <summary>
            /// Readonly link to the provider, set in the constructor and used by Visit to reach
            /// VisitBoundSpecFromTo.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes the request to AstDelegate and stores owner. No null check is made, so a null
            /// owner fails only when Visit runs.
            /// </summary>
            public BoundSpecFromToDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit to the owner's VisitBoundSpecFromTo with the node typed as
            /// PgBoundSpecFromTo; no cast is applied.
            /// </summary>
            protected override void Visit(PgBoundSpecFromTo node, TContext ctx) => owner.VisitBoundSpecFromTo(node, ctx);
        }
    }
}
