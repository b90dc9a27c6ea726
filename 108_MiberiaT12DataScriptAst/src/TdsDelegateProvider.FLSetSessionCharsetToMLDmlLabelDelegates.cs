/*
 * Routes visitor callbacks for a set of script AST node types to hook methods on the enclosing
 * generic provider. Each nested delegate closes AstDelegate over one node type and is built with
 * the provider instance and a VisitorRequest. It overrides Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode, handing node and ctx unchanged to the provider method named by the hook
 * plus the node type's name without its Tds prefix. The delegates keep no per-node data, so all
 * behaviour and any state carried between callbacks lives in the provider or in the TContext value
 * threaded through. When each hook fires, and in what order, is decided by AstDelegate and the
 * VisitorRequest, not by this code.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast;

public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext>
{
    private partial class FLSetSessionCharsetDelegate : AstDelegate<TdsFLSetSessionCharset, TContext>
    {
        /// <summary>
        /// Hands the after-children callback for a TdsFLSetSessionCharset node to the provider. The
        /// method returns void, so a provider hook can report results only by writing into ctx or
        /// into the provider's own state.
        /// </summary>
        protected override void AfterChildren(TdsFLSetSessionCharset node, TContext ctx)
        {
            owner.AfterChildrenFLSetSessionCharset(node, ctx);
        }

        /// <summary>
        /// EnterNode is forwarded the same way. A concrete visitor reacts to this node by
        /// overriding EnterNodeFLSetSessionCharset in a provider subclass, not by editing this
        /// delegate.
        /// </summary>
        protected override void EnterNode(TdsFLSetSessionCharset node, TContext ctx)
        {
            owner.EnterNodeFLSetSessionCharset(node, ctx);
        }

        /// <summary>
        /// ExitNode goes to ExitNodeFLSetSessionCharset. Nothing here catches exceptions, so
        /// anything thrown by the provider hook propagates out through this override into the
        /// caller of the base class.
        /// </summary>
        protected override void ExitNode(TdsFLSetSessionCharset node, TContext ctx)
        {
            owner.ExitNodeFLSetSessionCharset(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdsFLShowStatement nodes. The generic base is closed over that node type, so
    /// each override below receives an already typed node and calls the provider without a cast.
    /// </summary>
    private class FLShowStatementDelegate : AstDelegate<TdsFLShowStatement, TContext>
    {
        /// <summary>
        /// The provider that receives every forwarded call. It is readonly, so a delegate stays
        /// tied to the one provider passed to its constructor for its whole lifetime.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        /// <summary>
        /// The VisitorRequest is passed unchanged to the AstDelegate base constructor and is not
        /// stored here. The owner is stored without a null check, so a null owner is accepted and
        /// fails with NullReferenceException only when the first hook runs.
        /// </summary>
        public FLShowStatementDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Trace: when the base raises Visit for a TdsFLShowStatement, this becomes
        /// owner.VisitFLShowStatement(node, ctx) with the same two arguments, nothing added or
        /// dropped.
        /// </summary>
        protected override void Visit(TdsFLShowStatement node, TContext ctx)
        {
            owner.VisitFLShowStatement(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren are separate provider entry points, so a subclass can
        /// override either one without the other.
        /// </summary>
        protected override void BeforeChildren(TdsFLShowStatement node, TContext ctx)
        {
            owner.BeforeChildrenFLShowStatement(node, ctx);
        }

        protected override void AfterChildren(TdsFLShowStatement node, TContext ctx)
        {
            owner.AfterChildrenFLShowStatement(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode also map one to one. None of these overrides calls base, so
        /// whatever AstDelegate's own versions would do is replaced entirely by the provider call.
        /// </summary>
        protected override void EnterNode(TdsFLShowStatement node, TContext ctx)
        {
            owner.EnterNodeFLShowStatement(node, ctx);
        }

        protected override void ExitNode(TdsFLShowStatement node, TContext ctx)
        {
            owner.ExitNodeFLShowStatement(node, ctx);
        }
    }
    /// <summary>
    /// Same forwarding shape for TdsFLShowVersionKeywords. A Visit on such a node reaches
    /// owner.VisitFLShowVersionKeywords, and the other four hooks reach the BeforeChildren,
    /// AfterChildren, EnterNode and ExitNode methods with that same suffix.
    /// </summary>
    private class FLShowVersionKeywordsDelegate : AstDelegate<TdsFLShowVersionKeywords, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public FLShowVersionKeywordsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The override signature fixes the node parameter to TdsFLShowVersionKeywords, so the
        /// provider hook can rely on that type without checking it.
        /// </summary>
        protected override void Visit(TdsFLShowVersionKeywords node, TContext ctx)
        {
            owner.VisitFLShowVersionKeywords(node, ctx);
        }

        protected override void BeforeChildren(TdsFLShowVersionKeywords node, TContext ctx)
        {
            owner.BeforeChildrenFLShowVersionKeywords(node, ctx);
        }

        protected override void AfterChildren(TdsFLShowVersionKeywords node, TContext ctx)
        {
            owner.AfterChildrenFLShowVersionKeywords(node, ctx);
        }

        protected override void EnterNode(TdsFLShowVersionKeywords node, TContext ctx)
        {
            owner.EnterNodeFLShowVersionKeywords(node, ctx);
        }

        protected override void ExitNode(TdsFLShowVersionKeywords node, TContext ctx)
        {
            owner.ExitNodeFLShowVersionKeywords(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for TdsFLShowVersionStatement, kept apart from the keywords delegate above because
    /// AstDelegate is typed per node class. Its overrides call only the FLShowVersionStatement
    /// provider methods.
    /// </summary>
    private class FLShowVersionStatementDelegate : AstDelegate<TdsFLShowVersionStatement, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        /// <summary>
        /// Like every constructor in this class, this does exactly two things: it passes request to
        /// the base and stores owner. Building a delegate therefore has no side effect on the
        /// provider.
        /// </summary>
        public FLShowVersionStatementDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsFLShowVersionStatement node, TContext ctx)
        {
            owner.VisitFLShowVersionStatement(node, ctx);
        }

        protected override void BeforeChildren(TdsFLShowVersionStatement node, TContext ctx)
        {
            owner.BeforeChildrenFLShowVersionStatement(node, ctx);
        }

        protected override void AfterChildren(TdsFLShowVersionStatement node, TContext ctx)
        {
            owner.AfterChildrenFLShowVersionStatement(node, ctx);
        }

        protected override void EnterNode(TdsFLShowVersionStatement node, TContext ctx)
        {
            owner.EnterNodeFLShowVersionStatement(node, ctx);
        }

        protected override void ExitNode(TdsFLShowVersionStatement node, TContext ctx)
        {
            owner.ExitNodeFLShowVersionStatement(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for TdsFLSleep. As a nested class of the generic provider it shares the provider's
    /// TContext, so ctx flows from the traversal to owner.VisitFLSleep and the other FLSleep hooks
    /// with no conversion.
    /// </summary>
    private class FLSleepDelegate : AstDelegate<TdsFLSleep, TContext>
    {
        /// <summary>
        /// Read by each of the five overrides below and written only by the constructor.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;

        public FLSleepDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsFLSleep node, TContext ctx)
        {
            owner.VisitFLSleep(node, ctx);
        }

        protected override void BeforeChildren(TdsFLSleep node, TContext ctx)
        {
            owner.BeforeChildrenFLSleep(node, ctx);
        }

        protected override void AfterChildren(TdsFLSleep node, TContext ctx)
        {
            owner.AfterChildrenFLSleep(node, ctx);
        }

        protected override void EnterNode(TdsFLSleep node, TContext ctx)
        {
            owner.EnterNodeFLSleep(node, ctx);
        }

        protected override void ExitNode(TdsFLSleep node, TContext ctx)
        {
            owner.ExitNodeFLSleep(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsFLTenacity callbacks. As a nested type it may call private and protected members
    /// of TdsDelegateProvider, so the FLTenacity hook methods need not be public for these calls to
    /// compile.
    /// </summary>
    private class FLTenacityDelegate : AstDelegate<TdsFLTenacity, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public FLTenacityDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsFLTenacity node, TContext ctx)
        {
            owner.VisitFLTenacity(node, ctx);
        }

        protected override void BeforeChildren(TdsFLTenacity node, TContext ctx)
        {
            owner.BeforeChildrenFLTenacity(node, ctx);
        }

        protected override void AfterChildren(TdsFLTenacity node, TContext ctx)
        {
            owner.AfterChildrenFLTenacity(node, ctx);
        }

        protected override void EnterNode(TdsFLTenacity node, TContext ctx)
        {
            owner.EnterNodeFLTenacity(node, ctx);
        }

        protected override void ExitNode(TdsFLTenacity node, TContext ctx)
        {
            owner.ExitNodeFLTenacity(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for TdsFLText nodes. It stores nothing per call, so if a hook is raised twice for
    /// the same node, the provider method simply runs twice; there is no caching or deduplication
    /// here.
    /// </summary>
    private class FLTextDelegate : AstDelegate<TdsFLText, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public FLTextDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsFLText node, TContext ctx)
        {
            owner.VisitFLText(node, ctx);
        }

        protected override void BeforeChildren(TdsFLText node, TContext ctx)
        {
            owner.BeforeChildrenFLText(node, ctx);
        }

        protected override void AfterChildren(TdsFLText node, TContext ctx)
        {
            owner.AfterChildrenFLText(node, ctx);
        }

        /// <summary>
        /// Enter and exit are forwarded independently. Anything the provider needs to carry from
        /// EnterNodeFLText to ExitNodeFLText for one node must be kept in ctx or in the provider,
        /// because this delegate keeps nothing.
        /// </summary>
        protected override void EnterNode(TdsFLText node, TContext ctx)
        {
            owner.EnterNodeFLText(node, ctx);
        }

        protected override void ExitNode(TdsFLText node, TContext ctx)
        {
            owner.ExitNodeFLText(node, ctx);
        }
    }
    /// <summary>
    /// Maps TdsHeadingOrHeadKeywords callbacks onto the provider. The method names drop only the
    /// Tds prefix; for example, ExitNode on this node type calls ExitNodeHeadingOrHeadKeywords.
    /// </summary>
    private class HeadingOrHeadKeywordsDelegate : AstDelegate<TdsHeadingOrHeadKeywords, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public HeadingOrHeadKeywordsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsHeadingOrHeadKeywords node, TContext ctx)
        {
            owner.VisitHeadingOrHeadKeywords(node, ctx);
        }

        protected override void BeforeChildren(TdsHeadingOrHeadKeywords node, TContext ctx)
        {
            owner.BeforeChildrenHeadingOrHeadKeywords(node, ctx);
        }

        protected override void AfterChildren(TdsHeadingOrHeadKeywords node, TContext ctx)
        {
            owner.AfterChildrenHeadingOrHeadKeywords(node, ctx);
        }

        protected override void EnterNode(TdsHeadingOrHeadKeywords node, TContext ctx)
        {
            owner.EnterNodeHeadingOrHeadKeywords(node, ctx);
        }

        protected override void ExitNode(TdsHeadingOrHeadKeywords node, TContext ctx)
        {
            owner.ExitNodeHeadingOrHeadKeywords(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsOutDirOrSSystemKeywords callbacks. This class is private, so it cannot be
    /// replaced from outside the provider; to change what happens for this node, override the
    /// OutDirOrSSystemKeywords methods in a provider subclass.
    /// </summary>
    private class OutDirOrSSystemKeywordsDelegate : AstDelegate<TdsOutDirOrSSystemKeywords, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public OutDirOrSSystemKeywordsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsOutDirOrSSystemKeywords node, TContext ctx)
        {
            owner.VisitOutDirOrSSystemKeywords(node, ctx);
        }

        protected override void BeforeChildren(TdsOutDirOrSSystemKeywords node, TContext ctx)
        {
            owner.BeforeChildrenOutDirOrSSystemKeywords(node, ctx);
        }

        protected override void AfterChildren(TdsOutDirOrSSystemKeywords node, TContext ctx)
        {
            owner.AfterChildrenOutDirOrSSystemKeywords(node, ctx);
        }

        protected override void EnterNode(TdsOutDirOrSSystemKeywords node, TContext ctx)
        {
            owner.EnterNodeOutDirOrSSystemKeywords(node, ctx);
        }

        protected override void ExitNode(TdsOutDirOrSSystemKeywords node, TContext ctx)
        {
            owner.ExitNodeOutDirOrSSystemKeywords(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for TdsMLElse, a different node type from TdsMLElseCommand below. Each type has its
    /// own delegate and its own set of provider hooks, and nothing here calls one set from the
    /// other.
    /// </summary>
    private class MLElseDelegate : AstDelegate<TdsMLElse, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLElseDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLElse node, TContext ctx)
        {
            owner.VisitMLElse(node, ctx);
        }

        protected override void BeforeChildren(TdsMLElse node, TContext ctx)
        {
            owner.BeforeChildrenMLElse(node, ctx);
        }

        protected override void AfterChildren(TdsMLElse node, TContext ctx)
        {
            owner.AfterChildrenMLElse(node, ctx);
        }

        protected override void EnterNode(TdsMLElse node, TContext ctx)
        {
            owner.EnterNodeMLElse(node, ctx);
        }

        protected override void ExitNode(TdsMLElse node, TContext ctx)
        {
            owner.ExitNodeMLElse(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsMLElseCommand callbacks to the MLElseCommand hooks. A provider that must react
    /// to both this and TdsMLElse has to override both sets, because this code does not link them.
    /// </summary>
    private class MLElseCommandDelegate : AstDelegate<TdsMLElseCommand, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLElseCommandDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLElseCommand node, TContext ctx)
        {
            owner.VisitMLElseCommand(node, ctx);
        }

        protected override void BeforeChildren(TdsMLElseCommand node, TContext ctx)
        {
            owner.BeforeChildrenMLElseCommand(node, ctx);
        }

        protected override void AfterChildren(TdsMLElseCommand node, TContext ctx)
        {
            owner.AfterChildrenMLElseCommand(node, ctx);
        }

        protected override void EnterNode(TdsMLElseCommand node, TContext ctx)
        {
            owner.EnterNodeMLElseCommand(node, ctx);
        }

        protected override void ExitNode(TdsMLElseCommand node, TContext ctx)
        {
            owner.ExitNodeMLElseCommand(node, ctx);
        }
    }
    /// <summary>
    /// Routes TdsMLEndIfCommand nodes. For example, Visit lands in owner.VisitMLEndIfCommand(node,
    /// ctx) and ExitNode lands in owner.ExitNodeMLEndIfCommand(node, ctx).
    /// </summary>
    private class MLEndIfCommandDelegate : AstDelegate<TdsMLEndIfCommand, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLEndIfCommandDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLEndIfCommand node, TContext ctx)
        {
            owner.VisitMLEndIfCommand(node, ctx);
        }

        protected override void BeforeChildren(TdsMLEndIfCommand node, TContext ctx)
        {
            owner.BeforeChildrenMLEndIfCommand(node, ctx);
        }

        protected override void AfterChildren(TdsMLEndIfCommand node, TContext ctx)
        {
            owner.AfterChildrenMLEndIfCommand(node, ctx);
        }

        protected override void EnterNode(TdsMLEndIfCommand node, TContext ctx)
        {
            owner.EnterNodeMLEndIfCommand(node, ctx);
        }

        protected override void ExitNode(TdsMLEndIfCommand node, TContext ctx)
        {
            owner.ExitNodeMLEndIfCommand(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for TdsMLIf. It is separate from the MLIfCommand delegate below, and its five
    /// overrides call only the MLIf-suffixed provider methods.
    /// </summary>
    private class MLIfDelegate : AstDelegate<TdsMLIf, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLIfDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLIf node, TContext ctx)
        {
            owner.VisitMLIf(node, ctx);
        }

        /// <summary>
        /// The node is not inspected here, so every TdsMLIf node is forwarded the same way whatever
        /// its contents are; any branching on its parts belongs in the provider hooks.
        /// </summary>
        protected override void BeforeChildren(TdsMLIf node, TContext ctx)
        {
            owner.BeforeChildrenMLIf(node, ctx);
        }

        protected override void AfterChildren(TdsMLIf node, TContext ctx)
        {
            owner.AfterChildrenMLIf(node, ctx);
        }

        protected override void EnterNode(TdsMLIf node, TContext ctx)
        {
            owner.EnterNodeMLIf(node, ctx);
        }

        protected override void ExitNode(TdsMLIf node, TContext ctx)
        {
            owner.ExitNodeMLIf(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsMLIfCommand callbacks. Its constructor, like the others, takes the owner first
    /// and the request second; swapping these would not compile, because the two parameter types
    /// differ.
    /// </summary>
    private class MLIfCommandDelegate : AstDelegate<TdsMLIfCommand, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLIfCommandDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLIfCommand node, TContext ctx)
        {
            owner.VisitMLIfCommand(node, ctx);
        }

        protected override void BeforeChildren(TdsMLIfCommand node, TContext ctx)
        {
            owner.BeforeChildrenMLIfCommand(node, ctx);
        }

        protected override void AfterChildren(TdsMLIfCommand node, TContext ctx)
        {
            owner.AfterChildrenMLIfCommand(node, ctx);
        }

        protected override void EnterNode(TdsMLIfCommand node, TContext ctx)
        {
            owner.EnterNodeMLIfCommand(node, ctx);
        }

        protected override void ExitNode(TdsMLIfCommand node, TContext ctx)
        {
            owner.ExitNodeMLIfCommand(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for TdsMLStatementSequence. Forwarding is the same whether the sequence has many
    /// statements or none, because no override here looks at the node's contents.
    /// </summary>
    private class MLStatementSequenceDelegate : AstDelegate<TdsMLStatementSequence, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLStatementSequenceDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLStatementSequence node, TContext ctx)
        {
            owner.VisitMLStatementSequence(node, ctx);
        }

        protected override void BeforeChildren(TdsMLStatementSequence node, TContext ctx)
        {
            owner.BeforeChildrenMLStatementSequence(node, ctx);
        }

        protected override void AfterChildren(TdsMLStatementSequence node, TContext ctx)
        {
            // AfterChildrenMLStatementSequence is called through this single override. Any
            // per-child work is up to the child nodes' own delegates and to what the base class
            // does between the children hooks, not up to this method.
            owner.AfterChildrenMLStatementSequence(node, ctx);
        }

        protected override void EnterNode(TdsMLStatementSequence node, TContext ctx)
        {
            owner.EnterNodeMLStatementSequence(node, ctx);
        }

        protected override void ExitNode(TdsMLStatementSequence node, TContext ctx)
        {
            owner.ExitNodeMLStatementSequence(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsMLAccept callbacks. The MLAcceptEnvironment and MLAcceptFile node types below
    /// each have their own delegate, so a TdsMLAccept hook does not also run theirs through this
    /// code.
    /// </summary>
    private class MLAcceptDelegate : AstDelegate<TdsMLAccept, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLAcceptDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLAccept node, TContext ctx)
        {
            owner.VisitMLAccept(node, ctx);
        }

        protected override void BeforeChildren(TdsMLAccept node, TContext ctx)
        {
            owner.BeforeChildrenMLAccept(node, ctx);
        }

        protected override void AfterChildren(TdsMLAccept node, TContext ctx)
        {
            owner.AfterChildrenMLAccept(node, ctx);
        }

        protected override void EnterNode(TdsMLAccept node, TContext ctx)
        {
            owner.EnterNodeMLAccept(node, ctx);
        }

        protected override void ExitNode(TdsMLAccept node, TContext ctx)
        {
            owner.ExitNodeMLAccept(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for TdsMLAcceptEnvironment. Visit becomes owner.VisitMLAcceptEnvironment(node,
    /// ctx), and the children, enter and exit hooks follow the same naming.
    /// </summary>
    private class MLAcceptEnvironmentDelegate : AstDelegate<TdsMLAcceptEnvironment, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLAcceptEnvironmentDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLAcceptEnvironment node, TContext ctx)
        {
            owner.VisitMLAcceptEnvironment(node, ctx);
        }

        protected override void BeforeChildren(TdsMLAcceptEnvironment node, TContext ctx)
        {
            owner.BeforeChildrenMLAcceptEnvironment(node, ctx);
        }

        protected override void AfterChildren(TdsMLAcceptEnvironment node, TContext ctx)
        {
            owner.AfterChildrenMLAcceptEnvironment(node, ctx);
        }

        protected override void EnterNode(TdsMLAcceptEnvironment node, TContext ctx)
        {
            owner.EnterNodeMLAcceptEnvironment(node, ctx);
        }

        protected override void ExitNode(TdsMLAcceptEnvironment node, TContext ctx)
        {
            owner.ExitNodeMLAcceptEnvironment(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsMLAcceptFile callbacks to the MLAcceptFile provider hooks, with node and ctx
    /// passed through unchanged and no return value.
    /// </summary>
    private class MLAcceptFileDelegate : AstDelegate<TdsMLAcceptFile, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLAcceptFileDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLAcceptFile node, TContext ctx)
        {
            owner.VisitMLAcceptFile(node, ctx);
        }

        protected override void BeforeChildren(TdsMLAcceptFile node, TContext ctx)
        {
            owner.BeforeChildrenMLAcceptFile(node, ctx);
        }

        protected override void AfterChildren(TdsMLAcceptFile node, TContext ctx)
        {
            owner.AfterChildrenMLAcceptFile(node, ctx);
        }

        protected override void EnterNode(TdsMLAcceptFile node, TContext ctx)
        {
            owner.EnterNodeMLAcceptFile(node, ctx);
        }

        protected override void ExitNode(TdsMLAcceptFile node, TContext ctx)
        {
            owner.ExitNodeMLAcceptFile(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for TdsMLAmpCheck. It is separate from TdsMLAmpCheckKeyword below, so each type's
    /// provider hooks can be overridden independently.
    /// </summary>
    private class MLAmpCheckDelegate : AstDelegate<TdsMLAmpCheck, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLAmpCheckDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLAmpCheck node, TContext ctx)
        {
            owner.VisitMLAmpCheck(node, ctx);
        }

        protected override void BeforeChildren(TdsMLAmpCheck node, TContext ctx)
        {
            owner.BeforeChildrenMLAmpCheck(node, ctx);
        }

        protected override void AfterChildren(TdsMLAmpCheck node, TContext ctx)
        {
            owner.AfterChildrenMLAmpCheck(node, ctx);
        }

        protected override void EnterNode(TdsMLAmpCheck node, TContext ctx)
        {
            owner.EnterNodeMLAmpCheck(node, ctx);
        }

        protected override void ExitNode(TdsMLAmpCheck node, TContext ctx)
        {
            owner.ExitNodeMLAmpCheck(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsMLAmpCheckKeyword callbacks; for example, BeforeChildren calls
    /// owner.BeforeChildrenMLAmpCheckKeyword(node, ctx).
    /// </summary>
    private class MLAmpCheckKeywordDelegate : AstDelegate<TdsMLAmpCheckKeyword, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLAmpCheckKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLAmpCheckKeyword node, TContext ctx)
        {
            owner.VisitMLAmpCheckKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdsMLAmpCheckKeyword node, TContext ctx)
        {
            owner.BeforeChildrenMLAmpCheckKeyword(node, ctx);
        }

        protected override void AfterChildren(TdsMLAmpCheckKeyword node, TContext ctx)
        {
            owner.AfterChildrenMLAmpCheckKeyword(node, ctx);
        }

        protected override void EnterNode(TdsMLAmpCheckKeyword node, TContext ctx)
        {
            owner.EnterNodeMLAmpCheckKeyword(node, ctx);
        }

        protected override void ExitNode(TdsMLAmpCheckKeyword node, TContext ctx)
        {
            owner.ExitNodeMLAmpCheckKeyword(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for TdsMLAxsmod. The name is used as it stands in both the node type and the
    /// provider hooks, such as VisitMLAxsmod.
    /// </summary>
    private class MLAxsmodDelegate : AstDelegate<TdsMLAxsmod, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLAxsmodDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLAxsmod node, TContext ctx)
        {
            owner.VisitMLAxsmod(node, ctx);
        }

        protected override void BeforeChildren(TdsMLAxsmod node, TContext ctx)
        {
            owner.BeforeChildrenMLAxsmod(node, ctx);
        }

        protected override void AfterChildren(TdsMLAxsmod node, TContext ctx)
        {
            owner.AfterChildrenMLAxsmod(node, ctx);
        }

        protected override void EnterNode(TdsMLAxsmod node, TContext ctx)
        {
            owner.EnterNodeMLAxsmod(node, ctx);
        }

        protected override void ExitNode(TdsMLAxsmod node, TContext ctx)
        {
            owner.ExitNodeMLAxsmod(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsMLBeginDeleteMLoad callbacks. This is a distinct node type from TdsMLBeginMLoad
    /// below, each with its own hook set on the provider.
    /// </summary>
    private class MLBeginDeleteMLoadDelegate : AstDelegate<TdsMLBeginDeleteMLoad, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLBeginDeleteMLoadDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLBeginDeleteMLoad node, TContext ctx)
        {
            owner.VisitMLBeginDeleteMLoad(node, ctx);
        }

        protected override void BeforeChildren(TdsMLBeginDeleteMLoad node, TContext ctx)
        {
            owner.BeforeChildrenMLBeginDeleteMLoad(node, ctx);
        }

        protected override void AfterChildren(TdsMLBeginDeleteMLoad node, TContext ctx)
        {
            owner.AfterChildrenMLBeginDeleteMLoad(node, ctx);
        }

        protected override void EnterNode(TdsMLBeginDeleteMLoad node, TContext ctx)
        {
            owner.EnterNodeMLBeginDeleteMLoad(node, ctx);
        }

        protected override void ExitNode(TdsMLBeginDeleteMLoad node, TContext ctx)
        {
            owner.ExitNodeMLBeginDeleteMLoad(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for TdsMLBeginMLoad. Its overrides call only the BeginMLoad-suffixed provider
    /// methods and never the BeginDeleteMLoad ones.
    /// </summary>
    private class MLBeginMLoadDelegate : AstDelegate<TdsMLBeginMLoad, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLBeginMLoadDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLBeginMLoad node, TContext ctx)
        {
            owner.VisitMLBeginMLoad(node, ctx);
        }

        protected override void BeforeChildren(TdsMLBeginMLoad node, TContext ctx)
        {
            owner.BeforeChildrenMLBeginMLoad(node, ctx);
        }

        protected override void AfterChildren(TdsMLBeginMLoad node, TContext ctx)
        {
            owner.AfterChildrenMLBeginMLoad(node, ctx);
        }

        protected override void EnterNode(TdsMLBeginMLoad node, TContext ctx)
        {
            owner.EnterNodeMLBeginMLoad(node, ctx);
        }

        protected override void ExitNode(TdsMLBeginMLoad node, TContext ctx)
        {
            owner.ExitNodeMLBeginMLoad(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsMLCheckpoint callbacks. Because the overrides return void and hold no state, the
    /// effect of visiting a checkpoint node depends entirely on the provider hooks and ctx.
    /// </summary>
    private class MLCheckpointDelegate : AstDelegate<TdsMLCheckpoint, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLCheckpointDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLCheckpoint node, TContext ctx)
        {
            owner.VisitMLCheckpoint(node, ctx);
        }

        protected override void BeforeChildren(TdsMLCheckpoint node, TContext ctx)
        {
            owner.BeforeChildrenMLCheckpoint(node, ctx);
        }

        protected override void AfterChildren(TdsMLCheckpoint node, TContext ctx)
        {
            owner.AfterChildrenMLCheckpoint(node, ctx);
        }

        protected override void EnterNode(TdsMLCheckpoint node, TContext ctx)
        {
            owner.EnterNodeMLCheckpoint(node, ctx);
        }

        protected override void ExitNode(TdsMLCheckpoint node, TContext ctx)
        {
            owner.ExitNodeMLCheckpoint(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for TdsMLDataEncryption. Each of the five hooks reaches the provider method of the
    /// same name with the MLDataEncryption suffix.
    /// </summary>
    private class MLDataEncryptionDelegate : AstDelegate<TdsMLDataEncryption, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLDataEncryptionDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLDataEncryption node, TContext ctx)
        {
            owner.VisitMLDataEncryption(node, ctx);
        }

        protected override void BeforeChildren(TdsMLDataEncryption node, TContext ctx)
        {
            owner.BeforeChildrenMLDataEncryption(node, ctx);
        }

        protected override void AfterChildren(TdsMLDataEncryption node, TContext ctx)
        {
            owner.AfterChildrenMLDataEncryption(node, ctx);
        }

        protected override void EnterNode(TdsMLDataEncryption node, TContext ctx)
        {
            owner.EnterNodeMLDataEncryption(node, ctx);
        }

        protected override void ExitNode(TdsMLDataEncryption node, TContext ctx)
        {
            owner.ExitNodeMLDataEncryption(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsMLDateForm callbacks. This type is separate from TdsMLDateFormKeyword below, so
    /// each has its own provider hooks.
    /// </summary>
    private class MLDateFormDelegate : AstDelegate<TdsMLDateForm, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLDateFormDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLDateForm node, TContext ctx)
        {
            owner.VisitMLDateForm(node, ctx);
        }

        protected override void BeforeChildren(TdsMLDateForm node, TContext ctx)
        {
            owner.BeforeChildrenMLDateForm(node, ctx);
        }

        protected override void AfterChildren(TdsMLDateForm node, TContext ctx)
        {
            owner.AfterChildrenMLDateForm(node, ctx);
        }

        protected override void EnterNode(TdsMLDateForm node, TContext ctx)
        {
            owner.EnterNodeMLDateForm(node, ctx);
        }

        protected override void ExitNode(TdsMLDateForm node, TContext ctx)
        {
            owner.ExitNodeMLDateForm(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for TdsMLDateFormKeyword. For example, EnterNode calls
    /// owner.EnterNodeMLDateFormKeyword(node, ctx), with both arguments passed through untouched.
    /// </summary>
    private class MLDateFormKeywordDelegate : AstDelegate<TdsMLDateFormKeyword, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLDateFormKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLDateFormKeyword node, TContext ctx)
        {
            owner.VisitMLDateFormKeyword(node, ctx);
        }

        protected override void BeforeChildren(TdsMLDateFormKeyword node, TContext ctx)
        {
            owner.BeforeChildrenMLDateFormKeyword(node, ctx);
        }

        protected override void AfterChildren(TdsMLDateFormKeyword node, TContext ctx)
        {
            owner.AfterChildrenMLDateFormKeyword(node, ctx);
        }

        protected override void EnterNode(TdsMLDateFormKeyword node, TContext ctx)
        {
            owner.EnterNodeMLDateFormKeyword(node, ctx);
        }

        protected override void ExitNode(TdsMLDateFormKeyword node, TContext ctx)
        {
            owner.ExitNodeMLDateFormKeyword(node, ctx);
        }
    }
    /// <summary>
    /// Forwards TdsMLDisplay callbacks, following the same pattern as the other delegates: the
    /// request goes to the base, owner is stored, and each of the five hooks calls the matching
    /// MLDisplay provider method.
    /// </summary>
    private class MLDisplayDelegate : AstDelegate<TdsMLDisplay, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;

        public MLDisplayDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdsMLDisplay node, TContext ctx)
        {
            owner.VisitMLDisplay(node, ctx);
        }

        protected override void BeforeChildren(TdsMLDisplay node, TContext ctx)
        {
            owner.BeforeChildrenMLDisplay(node, ctx);
        }

        protected override void AfterChildren(TdsMLDisplay node, TContext ctx)
        {
            owner.AfterChildrenMLDisplay(node, ctx);
        }

        protected override void EnterNode(TdsMLDisplay node, TContext ctx)
        {
            owner.EnterNodeMLDisplay(node, ctx);
        }

        /// <summary>
        /// Exceptions from ExitNodeMLDisplay are not caught here and propagate out to whatever
        /// invoked the hook.
        /// </summary>
        protected override void ExitNode(TdsMLDisplay node, TContext ctx)
        {
            owner.ExitNodeMLDisplay(node, ctx);
        }
    }
    private partial class MLDmlLabelDelegate : AstDelegate<TdsMLDmlLabel, TContext>
    {
    }
}
