/*
 * Adds to the abstract generic provider a set of private adapter classes, one for each AST node
 * type from the table journal and table options, through ordering, parameters, partitioning,
 * period, pivot, print, privilege and procedure nodes, to TdRdiffKeyword. Each adapter derives
 * from AstDelegate for its node type and overrides the traversal hooks Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode. The modifier-option adapter at the top overrides the last
 * four of these. Every override passes the node and context unchanged to the provider method whose
 * name joins the hook name to the node name, so the adapters hold no traversal logic of their own.
 * The adapters constructed here store a readonly reference to the provider given to them, so all
 * of them reach the same provider instance and share whatever state it keeps. When the hooks fire,
 * and in what order, is decided by the AstDelegate base; these classes only map each hook
 * one-to-one onto a provider method.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    [DelegateProviderBase.DelegateProviderRoot(1, 871)]
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Provider delegate to handle <see cref = "TdTableJournalLocalOrNotLocalModifierOption" /> in the specified context
        /// </summary>
        private partial class TableJournalLocalOrNotLocalModifierOptionDelegate : AstDelegate<TdTableJournalLocalOrNotLocalModifierOption, TContext>
        {
            /// <summary>
            /// Overrides the base hook without calling base, so for a
            /// TdTableJournalLocalOrNotLocalModifierOption node the owner's matching method is the
            /// only code that runs in this hook.
            /// </summary>
            protected override void BeforeChildren(TdTableJournalLocalOrNotLocalModifierOption node, TContext ctx)
            {
                // The node and context go through untouched, and the call returns nothing, so any
                // result has to be recorded in ctx or in the owner itself.
                owner.BeforeChildrenTableJournalLocalOrNotLocalModifierOption(node, ctx);
            }

            /// <summary>
            /// The hook has the same shape as BeforeChildren, and only the target method differs;
            /// renaming a provider method means editing the call inside the matching hook here.
            /// </summary>
            protected override void AfterChildren(TdTableJournalLocalOrNotLocalModifierOption node, TContext ctx)
            {
                owner.AfterChildrenTableJournalLocalOrNotLocalModifierOption(node, ctx);
            }

            /// <summary>
            /// Example trace: EnterNode on a modifier-option node becomes
            /// owner.EnterNodeTableJournalLocalOrNotLocalModifierOption(node, ctx), with the same
            /// two arguments.
            /// </summary>
            protected override void EnterNode(TdTableJournalLocalOrNotLocalModifierOption node, TContext ctx)
            {
                owner.EnterNodeTableJournalLocalOrNotLocalModifierOption(node, ctx);
            }

            /// <summary>
            /// An exception thrown by the owner's exit handler leaves this hook unchanged, because
            /// nothing here catches it.
            /// </summary>
            protected override void ExitNode(TdTableJournalLocalOrNotLocalModifierOption node, TContext ctx)
            {
                owner.ExitNodeTableJournalLocalOrNotLocalModifierOption(node, ctx);
            }
            
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdTableJournalOption" /> in the specified context
        /// </summary>
        private class TableJournalOptionDelegate : AstDelegate<TdTableJournalOption, TContext>
        {
            
            
            /// <summary>
            /// Readonly, so the link to the provider is fixed at construction; all five hooks of
            /// this adapter dispatch through this one reference.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// The visitor request goes straight to the AstDelegate base and is not kept here.
            /// Neither argument is checked for null, so a null owner shows up only when a hook
            /// first runs.
            /// </summary>
            public TableJournalOptionDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Worked mapping: Visit on a TdTableJournalOption node calls
            /// owner.VisitTableJournalOption with the same node and ctx and does nothing else,
            /// because the base body is not invoked.
            /// </summary>
            protected override void Visit( TdTableJournalOption node, TContext ctx)
            {
                owner.VisitTableJournalOption(node, ctx);
            }

            /// <summary>
            /// Behaviour for this node type is changed in the provider's
            /// BeforeChildrenTableJournalOption, not here, since this override holds only the
            /// forwarding call.
            /// </summary>
            protected override void BeforeChildren(TdTableJournalOption node, TContext ctx)
            {
                owner.BeforeChildrenTableJournalOption(node, ctx);
            }

            protected override void AfterChildren(TdTableJournalOption node, TContext ctx)
            {
                owner.AfterChildrenTableJournalOption(node, ctx);
            }

            /// <summary>
            /// Like every hook in this file, this one reads nothing from ctx and returns nothing.
            /// TContext has no constraint in this declaration, so a null context is passed along as
            /// is.
            /// </summary>
            protected override void EnterNode(TdTableJournalOption node, TContext ctx)
            {
                owner.EnterNodeTableJournalOption(node, ctx);
            }

            protected override void ExitNode(TdTableJournalOption node, TContext ctx)
            {
                owner.ExitNodeTableJournalOption(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdTableJournalTableOption" /> in the specified context
        /// </summary>
        private class TableJournalTableOptionDelegate : AstDelegate<TdTableJournalTableOption, TContext>
        {
            
            
            /// <summary>
            /// This is the same owner reference pattern as the other adapters. Because several
            /// adapters can hold the same provider, state the provider keeps is visible across node
            /// types.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Only the owner is stored. What the request means to traversal is handled entirely by
            /// the AstDelegate constructor it is passed to.
            /// </summary>
            public TableJournalTableOptionDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Example: a TdTableJournalTableOption node reaching Visit lands in
            /// owner.VisitTableJournalTableOption. No type test is needed, because the generic base
            /// already fixes the node type.
            /// </summary>
            protected override void Visit( TdTableJournalTableOption node, TContext ctx)
            {
                owner.VisitTableJournalTableOption(node, ctx);
            }

            protected override void BeforeChildren(TdTableJournalTableOption node, TContext ctx)
            {
                owner.BeforeChildrenTableJournalTableOption(node, ctx);
            }

            /// <summary>
            /// Because base.AfterChildren is not called, any default work the base does in this
            /// hook is skipped for TdTableJournalTableOption.
            /// </summary>
            protected override void AfterChildren(TdTableJournalTableOption node, TContext ctx)
            {
                owner.AfterChildrenTableJournalTableOption(node, ctx);
            }

            protected override void EnterNode(TdTableJournalTableOption node, TContext ctx)
            {
                owner.EnterNodeTableJournalTableOption(node, ctx);
            }

            protected override void ExitNode(TdTableJournalTableOption node, TContext ctx)
            {
                owner.ExitNodeTableJournalTableOption(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdTableLogOption" /> in the specified context
        /// </summary>
        private class TableLogOptionDelegate : AstDelegate<TdTableLogOption, TContext>
        {
            
            
            /// <summary>
            /// The reference is never reassigned after the constructor runs, so every later hook
            /// call for TdTableLogOption reaches the same provider.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Argument order is owner first, then request. This matches every other adapter
            /// constructor in this file.
            /// </summary>
            public TableLogOptionDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// The owner's method receives the strongly typed TdTableLogOption, so it can use that
            /// type's members without a cast.
            /// </summary>
            protected override void Visit( TdTableLogOption node, TContext ctx)
            {
                owner.VisitTableLogOption(node, ctx);
            }

            protected override void BeforeChildren(TdTableLogOption node, TContext ctx)
            {
                owner.BeforeChildrenTableLogOption(node, ctx);
            }

            protected override void AfterChildren(TdTableLogOption node, TContext ctx)
            {
                owner.AfterChildrenTableLogOption(node, ctx);
            }

            /// <summary>
            /// Paired with ExitNode below. The provider's EnterNodeTableLogOption and
            /// ExitNodeTableLogOption are the place to put any set-up and matching tear-down for
            /// this node type.
            /// </summary>
            protected override void EnterNode(TdTableLogOption node, TContext ctx)
            {
                owner.EnterNodeTableLogOption(node, ctx);
            }

            protected override void ExitNode(TdTableLogOption node, TContext ctx)
            {
                owner.ExitNodeTableLogOption(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdTableMergeBlockRatioOption" /> in the specified context
        /// </summary>
        private class TableMergeBlockRatioOptionDelegate : AstDelegate<TdTableMergeBlockRatioOption, TContext>
        {
            
            
            /// <summary>
            /// The provider reference for TdTableMergeBlockRatioOption nodes. This adapter has no
            /// other fields, so the adapter itself changes no state.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public TableMergeBlockRatioOptionDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to owner.VisitTableMergeBlockRatioOption. The adapter does not read
            /// the node's values, so any check on the ratio itself belongs in that provider method.
            /// </summary>
            protected override void Visit( TdTableMergeBlockRatioOption node, TContext ctx)
            {
                owner.VisitTableMergeBlockRatioOption(node, ctx);
            }

            protected override void BeforeChildren(TdTableMergeBlockRatioOption node, TContext ctx)
            {
                owner.BeforeChildrenTableMergeBlockRatioOption(node, ctx);
            }

            /// <summary>
            /// Control returns to the base as soon as the owner's
            /// AfterChildrenTableMergeBlockRatioOption returns, since this is the hook's only
            /// statement.
            /// </summary>
            protected override void AfterChildren(TdTableMergeBlockRatioOption node, TContext ctx)
            {
                owner.AfterChildrenTableMergeBlockRatioOption(node, ctx);
            }

            protected override void EnterNode(TdTableMergeBlockRatioOption node, TContext ctx)
            {
                owner.EnterNodeTableMergeBlockRatioOption(node, ctx);
            }

            protected override void ExitNode(TdTableMergeBlockRatioOption node, TContext ctx)
            {
                owner.ExitNodeTableMergeBlockRatioOption(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdTableOptionNoModifier" /> in the specified context
        /// </summary>
        private class TableOptionNoModifierDelegate : AstDelegate<TdTableOptionNoModifier, TContext>
        {
            
            
            /// <summary>
            /// Set once by the constructor below and read by each of the five hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public TableOptionNoModifierDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Trace: Visit(node, ctx) on a TdTableOptionNoModifier calls
            /// owner.VisitTableOptionNoModifier(node, ctx), and control then goes back to the base.
            /// </summary>
            protected override void Visit( TdTableOptionNoModifier node, TContext ctx)
            {
                owner.VisitTableOptionNoModifier(node, ctx);
            }

            protected override void BeforeChildren(TdTableOptionNoModifier node, TContext ctx)
            {
                owner.BeforeChildrenTableOptionNoModifier(node, ctx);
            }

            /// <summary>
            /// The owner method's name keeps the node type name without its Td prefix, which is the
            /// naming rule all the calls in this file follow.
            /// </summary>
            protected override void AfterChildren(TdTableOptionNoModifier node, TContext ctx)
            {
                owner.AfterChildrenTableOptionNoModifier(node, ctx);
            }

            protected override void EnterNode(TdTableOptionNoModifier node, TContext ctx)
            {
                owner.EnterNodeTableOptionNoModifier(node, ctx);
            }

            protected override void ExitNode(TdTableOptionNoModifier node, TContext ctx)
            {
                owner.ExitNodeTableOptionNoModifier(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdTableOptionDefaultModifier" /> in the specified context
        /// </summary>
        private class TableOptionDefaultModifierDelegate : AstDelegate<TdTableOptionDefaultModifier, TContext>
        {
            
            /// <summary>
            /// Unlike the neighbouring adapters, this constructor puts its body on separate lines,
            /// but it stores the owner in the same way.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is forwarded to the base unchanged, and the owner is stored for the
            /// hooks that follow.
            /// </summary>
            public TableOptionDefaultModifierDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the TdTableOptionDefaultModifier node to
            /// owner.VisitTableOptionDefaultModifier. No base call is made, so only the provider's
            /// logic runs for this hook.
            /// </summary>
            protected override void Visit( TdTableOptionDefaultModifier node, TContext ctx)
            {
                owner.VisitTableOptionDefaultModifier(node, ctx);
            }

            protected override void BeforeChildren(TdTableOptionDefaultModifier node, TContext ctx)
            {
                owner.BeforeChildrenTableOptionDefaultModifier(node, ctx);
            }

            protected override void AfterChildren(TdTableOptionDefaultModifier node, TContext ctx)
            {
                owner.AfterChildrenTableOptionDefaultModifier(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode for this node type go to two separate provider methods.
            /// Overriding only one of them in a derived provider leaves the other unchanged.
            /// </summary>
            protected override void EnterNode(TdTableOptionDefaultModifier node, TContext ctx)
            {
                owner.EnterNodeTableOptionDefaultModifier(node, ctx);
            }

            protected override void ExitNode(TdTableOptionDefaultModifier node, TContext ctx)
            {
                owner.ExitNodeTableOptionDefaultModifier(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdTableQueueOption" /> in the specified context
        /// </summary>
        private class TableQueueOptionDelegate : AstDelegate<TdTableQueueOption, TContext>
        {
            
            
            /// <summary>
            /// The provider reference that every TdTableQueueOption hook forwards through.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public TableQueueOptionDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Example: a TdTableQueueOption node sent to Visit ends in
            /// owner.VisitTableQueueOption(node, ctx), and the adapter adds nothing before or after
            /// the call.
            /// </summary>
            protected override void Visit( TdTableQueueOption node, TContext ctx)
            {
                owner.VisitTableQueueOption(node, ctx);
            }

            protected override void BeforeChildren(TdTableQueueOption node, TContext ctx)
            {
                owner.BeforeChildrenTableQueueOption(node, ctx);
            }

            /// <summary>
            /// The context object that reaches the owner here is the same instance that reached
            /// BeforeChildren, as long as the base passes the same ctx to both hooks.
            /// </summary>
            protected override void AfterChildren(TdTableQueueOption node, TContext ctx)
            {
                owner.AfterChildrenTableQueueOption(node, ctx);
            }

            protected override void EnterNode(TdTableQueueOption node, TContext ctx)
            {
                owner.EnterNodeTableQueueOption(node, ctx);
            }

            protected override void ExitNode(TdTableQueueOption node, TContext ctx)
            {
                owner.ExitNodeTableQueueOption(node, ctx);
            }
        }

        

        /// <summary>
        /// Provider delegate to handle <see cref = "TdOrderColumnName" /> in the specified context
        /// </summary>
        private class OrderColumnNameDelegate : AstDelegate<TdOrderColumnName, TContext>
        {
            
            
            /// <summary>
            /// Fixed provider link for TdOrderColumnName nodes.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public OrderColumnNameDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// The delegate keeps no record of which nodes it has seen. Repeat visits of the same
            /// node are forwarded each time, so handling duplicates is up to the provider.
            /// </summary>
            protected override void Visit( TdOrderColumnName node, TContext ctx)
            {
                owner.VisitOrderColumnName(node, ctx);
            }

            protected override void BeforeChildren(TdOrderColumnName node, TContext ctx)
            {
                owner.BeforeChildrenOrderColumnName(node, ctx);
            }

            protected override void AfterChildren(TdOrderColumnName node, TContext ctx)
            {
                owner.AfterChildrenOrderColumnName(node, ctx);
            }

            /// <summary>
            /// Mapped one-to-one onto owner.EnterNodeOrderColumnName. There is no filtering, so
            /// every node the base hands to this hook reaches the provider.
            /// </summary>
            protected override void EnterNode(TdOrderColumnName node, TContext ctx)
            {
                owner.EnterNodeOrderColumnName(node, ctx);
            }

            protected override void ExitNode(TdOrderColumnName node, TContext ctx)
            {
                owner.ExitNodeOrderColumnName(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdOrdering" /> in the specified context
        /// </summary>
        private class OrderingDelegate : AstDelegate<TdOrdering, TContext>
        {
            
            
            /// <summary>
            /// Same readonly owner field as the other adapters. It is set in the constructor just
            /// below.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public OrderingDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Visit for TdOrdering goes to owner.VisitOrdering with the node and ctx as given.
            /// </summary>
            protected override void Visit( TdOrdering node, TContext ctx)
            {
                owner.VisitOrdering(node, ctx);
            }

            protected override void BeforeChildren(TdOrdering node, TContext ctx)
            {
                owner.BeforeChildrenOrdering(node, ctx);
            }

            /// <summary>
            /// The ordering node's children are not touched here; any walk over them is done by the
            /// base, not by this adapter.
            /// </summary>
            protected override void AfterChildren(TdOrdering node, TContext ctx)
            {
                owner.AfterChildrenOrdering(node, ctx);
            }

            protected override void EnterNode(TdOrdering node, TContext ctx)
            {
                owner.EnterNodeOrdering(node, ctx);
            }

            protected override void ExitNode(TdOrdering node, TContext ctx)
            {
                owner.ExitNodeOrdering(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdOrUnknown" /> in the specified context
        /// </summary>
        private class OrUnknownDelegate : AstDelegate<TdOrUnknown, TContext>
        {
            
            
            /// <summary>
            /// The provider reference used by the TdOrUnknown hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public OrUnknownDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Forwards TdOrUnknown as is to owner.VisitOrUnknown. The adapter does not look inside
            /// the node to decide anything.
            /// </summary>
            protected override void Visit( TdOrUnknown node, TContext ctx)
            {
                owner.VisitOrUnknown(node, ctx);
            }

            protected override void BeforeChildren(TdOrUnknown node, TContext ctx)
            {
                owner.BeforeChildrenOrUnknown(node, ctx);
            }

            protected override void AfterChildren(TdOrUnknown node, TContext ctx)
            {
                owner.AfterChildrenOrUnknown(node, ctx);
            }

            /// <summary>
            /// Each EnterNode override in this file has this one line, so a maintainer looking for
            /// per-node enter logic will find it in the provider methods.
            /// </summary>
            protected override void EnterNode(TdOrUnknown node, TContext ctx)
            {
                owner.EnterNodeOrUnknown(node, ctx);
            }

            protected override void ExitNode(TdOrUnknown node, TContext ctx)
            {
                owner.ExitNodeOrUnknown(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdCommaUnknown" /> in the specified context
        /// </summary>
        private class CommaUnknownDelegate : AstDelegate<TdCommaUnknown, TContext>
        {
            
            
            /// <summary>
            /// The provider reference used by the TdCommaUnknown hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public CommaUnknownDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Worked mapping: Visit on a TdCommaUnknown node becomes owner.VisitCommaUnknown(node,
            /// ctx).
            /// </summary>
            protected override void Visit( TdCommaUnknown node, TContext ctx)
            {
                owner.VisitCommaUnknown(node, ctx);
            }

            protected override void BeforeChildren(TdCommaUnknown node, TContext ctx)
            {
                owner.BeforeChildrenCommaUnknown(node, ctx);
            }

            protected override void AfterChildren(TdCommaUnknown node, TContext ctx)
            {
                owner.AfterChildrenCommaUnknown(node, ctx);
            }

            protected override void EnterNode(TdCommaUnknown node, TContext ctx)
            {
                owner.EnterNodeCommaUnknown(node, ctx);
            }

            /// <summary>
            /// Exit handling for TdCommaUnknown lives entirely in owner.ExitNodeCommaUnknown.
            /// Exceptions from it propagate to whatever called the hook.
            /// </summary>
            protected override void ExitNode(TdCommaUnknown node, TContext ctx)
            {
                owner.ExitNodeCommaUnknown(node, ctx);
            }
        }

        

        /// <summary>
        /// Provider delegate to handle <see cref = "TdParameterDeclaration" /> in the specified context
        /// </summary>
        private class ParameterDeclarationDelegate : AstDelegate<TdParameterDeclaration, TContext>
        {
            
            
            /// <summary>
            /// This reference is the only link from parameter-declaration traversal back to the
            /// provider.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public ParameterDeclarationDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// The TdParameterDeclaration node goes to owner.VisitParameterDeclaration. Nothing is
            /// returned, so results flow through ctx or provider state.
            /// </summary>
            protected override void Visit( TdParameterDeclaration node, TContext ctx)
            {
                owner.VisitParameterDeclaration(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren for this node map to
            /// BeforeChildrenParameterDeclaration and AfterChildrenParameterDeclaration, which
            /// keeps the pair symmetric in the provider.
            /// </summary>
            protected override void BeforeChildren(TdParameterDeclaration node, TContext ctx)
            {
                owner.BeforeChildrenParameterDeclaration(node, ctx);
            }

            protected override void AfterChildren(TdParameterDeclaration node, TContext ctx)
            {
                owner.AfterChildrenParameterDeclaration(node, ctx);
            }

            protected override void EnterNode(TdParameterDeclaration node, TContext ctx)
            {
                owner.EnterNodeParameterDeclaration(node, ctx);
            }

            protected override void ExitNode(TdParameterDeclaration node, TContext ctx)
            {
                owner.ExitNodeParameterDeclaration(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdParamFormatAsName" /> in the specified context
        /// </summary>
        private class ParamFormatAsNameDelegate : AstDelegate<TdParamFormatAsName, TContext>
        {
            
            
            /// <summary>
            /// The provider reference used by the TdParamFormatAsName hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public ParamFormatAsNameDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Example: Visit(node, ctx) here calls owner.VisitParamFormatAsName(node, ctx) and
            /// nothing more.
            /// </summary>
            protected override void Visit( TdParamFormatAsName node, TContext ctx)
            {
                owner.VisitParamFormatAsName(node, ctx);
            }

            protected override void BeforeChildren(TdParamFormatAsName node, TContext ctx)
            {
                owner.BeforeChildrenParamFormatAsName(node, ctx);
            }

            protected override void AfterChildren(TdParamFormatAsName node, TContext ctx)
            {
                owner.AfterChildrenParamFormatAsName(node, ctx);
            }

            /// <summary>
            /// Does not call base.EnterNode, so the provider's EnterNodeParamFormatAsName fully
            /// decides what entering this node does.
            /// </summary>
            protected override void EnterNode(TdParamFormatAsName node, TContext ctx)
            {
                owner.EnterNodeParamFormatAsName(node, ctx);
            }

            protected override void ExitNode(TdParamFormatAsName node, TContext ctx)
            {
                owner.ExitNodeParamFormatAsName(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdParenthesizedLiteral" /> in the specified context
        /// </summary>
        private class ParenthesizedLiteralDelegate : AstDelegate<TdParenthesizedLiteral, TContext>
        {
            
            
            /// <summary>
            /// The provider reference used by the TdParenthesizedLiteral hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public ParenthesizedLiteralDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Forwards the literal node as is; its value is not read or checked here.
            /// </summary>
            protected override void Visit( TdParenthesizedLiteral node, TContext ctx)
            {
                owner.VisitParenthesizedLiteral(node, ctx);
            }

            protected override void BeforeChildren(TdParenthesizedLiteral node, TContext ctx)
            {
                owner.BeforeChildrenParenthesizedLiteral(node, ctx);
            }

            /// <summary>
            /// The provider's AfterChildrenParenthesizedLiteral is the place to act once the base
            /// has reported this node's children done.
            /// </summary>
            protected override void AfterChildren(TdParenthesizedLiteral node, TContext ctx)
            {
                owner.AfterChildrenParenthesizedLiteral(node, ctx);
            }

            protected override void EnterNode(TdParenthesizedLiteral node, TContext ctx)
            {
                owner.EnterNodeParenthesizedLiteral(node, ctx);
            }

            protected override void ExitNode(TdParenthesizedLiteral node, TContext ctx)
            {
                owner.ExitNodeParenthesizedLiteral(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdPartitionBy" /> in the specified context
        /// </summary>
        private class PartitionByDelegate : AstDelegate<TdPartitionBy, TContext>
        {
            
            
            /// <summary>
            /// The provider reference used by the TdPartitionBy hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public PartitionByDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Trace: Visit on a TdPartitionBy node calls owner.VisitPartitionBy(node, ctx), and
            /// ctx is the same reference the base supplied.
            /// </summary>
            protected override void Visit( TdPartitionBy node, TContext ctx)
            {
                owner.VisitPartitionBy(node, ctx);
            }

            protected override void BeforeChildren(TdPartitionBy node, TContext ctx)
            {
                owner.BeforeChildrenPartitionBy(node, ctx);
            }

            protected override void AfterChildren(TdPartitionBy node, TContext ctx)
            {
                owner.AfterChildrenPartitionBy(node, ctx);
            }

            /// <summary>
            /// Example: EnterNode(node, ctx) for a TdPartitionBy becomes
            /// owner.EnterNodePartitionBy(node, ctx).
            /// </summary>
            protected override void EnterNode(TdPartitionBy node, TContext ctx)
            {
                owner.EnterNodePartitionBy(node, ctx);
            }

            protected override void ExitNode(TdPartitionBy node, TContext ctx)
            {
                owner.ExitNodePartitionBy(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdPartitionByColumnExpr" /> in the specified context
        /// </summary>
        private class PartitionByColumnExprDelegate : AstDelegate<TdPartitionByColumnExpr, TContext>
        {
            
            
            /// <summary>
            /// The provider reference for TdPartitionByColumnExpr, one of several partition-by node
            /// types that each have their own adapter.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public PartitionByColumnExprDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// A column-expression node goes to owner.VisitPartitionByColumnExpr, which is separate
            /// from VisitPartitionBy, so each partition node type gets its own provider method.
            /// </summary>
            protected override void Visit( TdPartitionByColumnExpr node, TContext ctx)
            {
                owner.VisitPartitionByColumnExpr(node, ctx);
            }

            protected override void BeforeChildren(TdPartitionByColumnExpr node, TContext ctx)
            {
                owner.BeforeChildrenPartitionByColumnExpr(node, ctx);
            }

            protected override void AfterChildren(TdPartitionByColumnExpr node, TContext ctx)
            {
                owner.AfterChildrenPartitionByColumnExpr(node, ctx);
            }

            protected override void EnterNode(TdPartitionByColumnExpr node, TContext ctx)
            {
                owner.EnterNodePartitionByColumnExpr(node, ctx);
            }

            /// <summary>
            /// Exit handling for this node goes only to owner.ExitNodePartitionByColumnExpr.
            /// </summary>
            protected override void ExitNode(TdPartitionByColumnExpr node, TContext ctx)
            {
                owner.ExitNodePartitionByColumnExpr(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdPartitionByDerivedColumnLevel" /> in the specified context
        /// </summary>
        private class PartitionByDerivedColumnLevelDelegate : AstDelegate<TdPartitionByDerivedColumnLevel, TContext>
        {
            
            
            /// <summary>
            /// The provider reference used by the TdPartitionByDerivedColumnLevel hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public PartitionByDerivedColumnLevelDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Forwards to owner.VisitPartitionByDerivedColumnLevel. The level value on the node is
            /// not read by the adapter.
            /// </summary>
            protected override void Visit( TdPartitionByDerivedColumnLevel node, TContext ctx)
            {
                owner.VisitPartitionByDerivedColumnLevel(node, ctx);
            }

            protected override void BeforeChildren(TdPartitionByDerivedColumnLevel node, TContext ctx)
            {
                owner.BeforeChildrenPartitionByDerivedColumnLevel(node, ctx);
            }

            /// <summary>
            /// Runs the provider's after-children handler for this node type and nothing else.
            /// </summary>
            protected override void AfterChildren(TdPartitionByDerivedColumnLevel node, TContext ctx)
            {
                owner.AfterChildrenPartitionByDerivedColumnLevel(node, ctx);
            }

            protected override void EnterNode(TdPartitionByDerivedColumnLevel node, TContext ctx)
            {
                owner.EnterNodePartitionByDerivedColumnLevel(node, ctx);
            }

            protected override void ExitNode(TdPartitionByDerivedColumnLevel node, TContext ctx)
            {
                owner.ExitNodePartitionByDerivedColumnLevel(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdPartitionByExpr" /> in the specified context
        /// </summary>
        private class PartitionByExprDelegate : AstDelegate<TdPartitionByExpr, TContext>
        {
            
            
            /// <summary>
            /// The provider reference used by the TdPartitionByExpr hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public PartitionByExprDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// The TdPartitionByExpr node goes to owner.VisitPartitionByExpr, which is a different
            /// handler from the column-expression and derived-level variants above.
            /// </summary>
            protected override void Visit( TdPartitionByExpr node, TContext ctx)
            {
                owner.VisitPartitionByExpr(node, ctx);
            }

            protected override void BeforeChildren(TdPartitionByExpr node, TContext ctx)
            {
                owner.BeforeChildrenPartitionByExpr(node, ctx);
            }

            protected override void AfterChildren(TdPartitionByExpr node, TContext ctx)
            {
                owner.AfterChildrenPartitionByExpr(node, ctx);
            }

            protected override void EnterNode(TdPartitionByExpr node, TContext ctx)
            {
                owner.EnterNodePartitionByExpr(node, ctx);
            }

            protected override void ExitNode(TdPartitionByExpr node, TContext ctx)
            {
                owner.ExitNodePartitionByExpr(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdPeriodDiffFunctionExpr" /> in the specified context
        /// </summary>
        private class PeriodDiffFunctionExprDelegate : AstDelegate<TdPeriodDiffFunctionExpr, TContext>
        {
            
            
            /// <summary>
            /// The provider reference used by the TdPeriodDiffFunctionExpr hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public PeriodDiffFunctionExprDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Forwards the function-expression node to owner.VisitPeriodDiffFunctionExpr. Its
            /// arguments are not evaluated or checked here.
            /// </summary>
            protected override void Visit( TdPeriodDiffFunctionExpr node, TContext ctx)
            {
                owner.VisitPeriodDiffFunctionExpr(node, ctx);
            }

            protected override void BeforeChildren(TdPeriodDiffFunctionExpr node, TContext ctx)
            {
                owner.BeforeChildrenPeriodDiffFunctionExpr(node, ctx);
            }

            /// <summary>
            /// Because no base call is made, the base's own AfterChildren body does not run for
            /// TdPeriodDiffFunctionExpr.
            /// </summary>
            protected override void AfterChildren(TdPeriodDiffFunctionExpr node, TContext ctx)
            {
                owner.AfterChildrenPeriodDiffFunctionExpr(node, ctx);
            }

            protected override void EnterNode(TdPeriodDiffFunctionExpr node, TContext ctx)
            {
                owner.EnterNodePeriodDiffFunctionExpr(node, ctx);
            }

            protected override void ExitNode(TdPeriodDiffFunctionExpr node, TContext ctx)
            {
                owner.ExitNodePeriodDiffFunctionExpr(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdPeriodLiteral" /> in the specified context
        /// </summary>
        private class PeriodLiteralDelegate : AstDelegate<TdPeriodLiteral, TContext>
        {
            
            
            /// <summary>
            /// The provider reference used by the TdPeriodLiteral hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public PeriodLiteralDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Example: Visit on a TdPeriodLiteral node becomes owner.VisitPeriodLiteral(node,
            /// ctx). The literal's text is not read here.
            /// </summary>
            protected override void Visit( TdPeriodLiteral node, TContext ctx)
            {
                owner.VisitPeriodLiteral(node, ctx);
            }

            protected override void BeforeChildren(TdPeriodLiteral node, TContext ctx)
            {
                owner.BeforeChildrenPeriodLiteral(node, ctx);
            }

            protected override void AfterChildren(TdPeriodLiteral node, TContext ctx)
            {
                owner.AfterChildrenPeriodLiteral(node, ctx);
            }

            protected override void EnterNode(TdPeriodLiteral node, TContext ctx)
            {
                owner.EnterNodePeriodLiteral(node, ctx);
            }

            protected override void ExitNode(TdPeriodLiteral node, TContext ctx)
            {
                owner.ExitNodePeriodLiteral(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdPivotInItem" /> in the specified context
        /// </summary>
        private class PivotInItemDelegate : AstDelegate<TdPivotInItem, TContext>
        {
            
            
            /// <summary>
            /// The provider reference used by the TdPivotInItem hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public PivotInItemDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Each pivot IN item node is forwarded separately to owner.VisitPivotInItem. The
            /// adapter keeps no count of items and knows nothing of their order.
            /// </summary>
            protected override void Visit( TdPivotInItem node, TContext ctx)
            {
                owner.VisitPivotInItem(node, ctx);
            }

            protected override void BeforeChildren(TdPivotInItem node, TContext ctx)
            {
                owner.BeforeChildrenPivotInItem(node, ctx);
            }

            protected override void AfterChildren(TdPivotInItem node, TContext ctx)
            {
                owner.AfterChildrenPivotInItem(node, ctx);
            }

            protected override void EnterNode(TdPivotInItem node, TContext ctx)
            {
                owner.EnterNodePivotInItem(node, ctx);
            }

            protected override void ExitNode(TdPivotInItem node, TContext ctx)
            {
                owner.ExitNodePivotInItem(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdPrintStatement" /> in the specified context
        /// </summary>
        private class PrintStatementDelegate : AstDelegate<TdPrintStatement, TContext>
        {
            
            
            /// <summary>
            /// The provider reference used by the TdPrintStatement hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public PrintStatementDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// The statement node goes to owner.VisitPrintStatement. Nothing is written out here,
            /// so any output depends on the provider.
            /// </summary>
            protected override void Visit( TdPrintStatement node, TContext ctx)
            {
                owner.VisitPrintStatement(node, ctx);
            }

            protected override void BeforeChildren(TdPrintStatement node, TContext ctx)
            {
                owner.BeforeChildrenPrintStatement(node, ctx);
            }

            protected override void AfterChildren(TdPrintStatement node, TContext ctx)
            {
                owner.AfterChildrenPrintStatement(node, ctx);
            }

            /// <summary>
            /// Starts the provider's enter handling for TdPrintStatement; the matching exit goes
            /// through ExitNodePrintStatement below.
            /// </summary>
            protected override void EnterNode(TdPrintStatement node, TContext ctx)
            {
                owner.EnterNodePrintStatement(node, ctx);
            }

            protected override void ExitNode(TdPrintStatement node, TContext ctx)
            {
                owner.ExitNodePrintStatement(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdPrivilegeCreator" /> in the specified context
        /// </summary>
        private class PrivilegeCreatorDelegate : AstDelegate<TdPrivilegeCreator, TContext>
        {
            
            
            /// <summary>
            /// The provider reference used by the TdPrivilegeCreator hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public PrivilegeCreatorDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Forwards TdPrivilegeCreator to owner.VisitPrivilegeCreator without checking any
            /// property of the node.
            /// </summary>
            protected override void Visit( TdPrivilegeCreator node, TContext ctx)
            {
                owner.VisitPrivilegeCreator(node, ctx);
            }

            protected override void BeforeChildren(TdPrivilegeCreator node, TContext ctx)
            {
                owner.BeforeChildrenPrivilegeCreator(node, ctx);
            }

            protected override void AfterChildren(TdPrivilegeCreator node, TContext ctx)
            {
                owner.AfterChildrenPrivilegeCreator(node, ctx);
            }

            protected override void EnterNode(TdPrivilegeCreator node, TContext ctx)
            {
                owner.EnterNodePrivilegeCreator(node, ctx);
            }

            protected override void ExitNode(TdPrivilegeCreator node, TContext ctx)
            {
                owner.ExitNodePrivilegeCreator(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdPrivilegeOwner" /> in the specified context
        /// </summary>
        private class PrivilegeOwnerDelegate : AstDelegate<TdPrivilegeOwner, TContext>
        {
            
            
            /// <summary>
            /// The provider reference used by the TdPrivilegeOwner hooks. Despite the field's name,
            /// this reference is the provider, not the node's own data.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public PrivilegeOwnerDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Example: Visit on a TdPrivilegeOwner node calls owner.VisitPrivilegeOwner(node,
            /// ctx). Here owner is the provider field, not the privilege owner in the node.
            /// </summary>
            protected override void Visit( TdPrivilegeOwner node, TContext ctx)
            {
                owner.VisitPrivilegeOwner(node, ctx);
            }

            protected override void BeforeChildren(TdPrivilegeOwner node, TContext ctx)
            {
                owner.BeforeChildrenPrivilegeOwner(node, ctx);
            }

            protected override void AfterChildren(TdPrivilegeOwner node, TContext ctx)
            {
                owner.AfterChildrenPrivilegeOwner(node, ctx);
            }

            protected override void EnterNode(TdPrivilegeOwner node, TContext ctx)
            {
                owner.EnterNodePrivilegeOwner(node, ctx);
            }

            protected override void ExitNode(TdPrivilegeOwner node, TContext ctx)
            {
                owner.ExitNodePrivilegeOwner(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdProcedureBody" /> in the specified context
        /// </summary>
        private class ProcedureBodyDelegate : AstDelegate<TdProcedureBody, TContext>
        {
            
            
            /// <summary>
            /// The provider reference used by the TdProcedureBody hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public ProcedureBodyDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// The procedure body node goes to owner.VisitProcedureBody. The statements inside it
            /// are not walked by this adapter.
            /// </summary>
            protected override void Visit( TdProcedureBody node, TContext ctx)
            {
                owner.VisitProcedureBody(node, ctx);
            }

            protected override void BeforeChildren(TdProcedureBody node, TContext ctx)
            {
                owner.BeforeChildrenProcedureBody(node, ctx);
            }

            /// <summary>
            /// The provider's AfterChildrenProcedureBody runs in this hook, once the base calls it
            /// after the body's children.
            /// </summary>
            protected override void AfterChildren(TdProcedureBody node, TContext ctx)
            {
                owner.AfterChildrenProcedureBody(node, ctx);
            }

            protected override void EnterNode(TdProcedureBody node, TContext ctx)
            {
                owner.EnterNodeProcedureBody(node, ctx);
            }

            protected override void ExitNode(TdProcedureBody node, TContext ctx)
            {
                owner.ExitNodeProcedureBody(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdQualifiedAsteriskAll" /> in the specified context
        /// </summary>
        private class QualifiedAsteriskAllDelegate : AstDelegate<TdQualifiedAsteriskAll, TContext>
        {
            
            
            /// <summary>
            /// The provider reference used by the TdQualifiedAsteriskAll hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public QualifiedAsteriskAllDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Forwards the qualified-asterisk node to owner.VisitQualifiedAsteriskAll; no column
            /// list is expanded here.
            /// </summary>
            protected override void Visit( TdQualifiedAsteriskAll node, TContext ctx)
            {
                owner.VisitQualifiedAsteriskAll(node, ctx);
            }

            protected override void BeforeChildren(TdQualifiedAsteriskAll node, TContext ctx)
            {
                owner.BeforeChildrenQualifiedAsteriskAll(node, ctx);
            }

            protected override void AfterChildren(TdQualifiedAsteriskAll node, TContext ctx)
            {
                owner.AfterChildrenQualifiedAsteriskAll(node, ctx);
            }

            protected override void EnterNode(TdQualifiedAsteriskAll node, TContext ctx)
            {
                owner.EnterNodeQualifiedAsteriskAll(node, ctx);
            }

            protected override void ExitNode(TdQualifiedAsteriskAll node, TContext ctx)
            {
                owner.ExitNodeQualifiedAsteriskAll(node, ctx);
            }
        }

        /// <summary>
        /// Provider delegate to handle <see cref = "TdRdiffKeyword" /> in the specified context
        /// </summary>
        private class RdiffKeywordDelegate : AstDelegate<TdRdiffKeyword, TContext>
        {
            
            
            /// <summary>
            /// The provider reference used by the TdRdiffKeyword hooks, the last node type mapped
            /// in this file.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// The constructor follows the same contract as every adapter above: the request goes
            /// to the base, and the owner is kept for dispatch.
            /// </summary>
            public RdiffKeywordDelegate(TdDelegateProvider<TContext> owner,VisitorRequest request) : base(request){
            this.owner = owner;
            }

            /// <summary>
            /// Example: Visit on a TdRdiffKeyword node calls owner.VisitRdiffKeyword(node, ctx)
            /// with no other work.
            /// </summary>
            protected override void Visit( TdRdiffKeyword node, TContext ctx)
            {
                owner.VisitRdiffKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdRdiffKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRdiffKeyword(node, ctx);
            }

            protected override void AfterChildren(TdRdiffKeyword node, TContext ctx)
            {
                owner.AfterChildrenRdiffKeyword(node, ctx);
            }

            protected override void EnterNode(TdRdiffKeyword node, TContext ctx)
            {
                owner.EnterNodeRdiffKeyword(node, ctx);
            }

            /// <summary>
            /// Ends the forwarding chain for this node type: only owner.ExitNodeRdiffKeyword runs,
            /// and any exception it throws propagates to the caller.
            /// </summary>
            protected override void ExitNode(TdRdiffKeyword node, TContext ctx)
            {
                owner.ExitNodeRdiffKeyword(node, ctx);
            }
        }
    }
}
