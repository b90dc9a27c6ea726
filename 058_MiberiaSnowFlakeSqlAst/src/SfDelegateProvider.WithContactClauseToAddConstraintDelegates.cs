using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>Delegate class for SfWithContactClause nodes.</summary>
        private partial class WithContactClauseDelegate : AstDelegate<SfWithContactClause, TContext>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="WithContactClauseDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public WithContactClauseDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfWithContactClause.</summary>
            protected override void Visit(SfWithContactClause node, TContext ctx)
            { owner.VisitWithContactClause(node, ctx); }
            
            /// <summary>Before children visit on a SfWithContactClause.</summary>
            protected override void BeforeChildren(SfWithContactClause node, TContext ctx)
            { owner.BeforeChildrenWithContactClause(node, ctx); }
            
            /// <summary>After children visit on a SfWithContactClause.</summary>
            protected override void AfterChildren(SfWithContactClause node, TContext ctx)
            { owner.AfterChildrenWithContactClause(node, ctx); }
            
            /// <summary>Enters a SfWithContactClause.</summary>
            protected override void EnterNode(SfWithContactClause node, TContext ctx)
            { owner.EnterNodeWithContactClause(node, ctx); }
            
            /// <summary>Exits a SfWithContactClause.</summary>
            protected override void ExitNode(SfWithContactClause node, TContext ctx)
            { owner.ExitNodeWithContactClause(node, ctx); }
        }
       
        /// <summary>Delegate class for SfWithJoinPolicy nodes.</summary>
        private class WithJoinPolicyDelegate : AstDelegate<SfWithJoinPolicy, TContext>
        {
            /// <summary>
            /// Provider whose handlers receive every hook of this delegate. It is set once in the
            /// constructor and is readonly, so a delegate always reports to the provider that built
            /// it. The delegate keeps no other state and makes no decisions of its own. To change
            /// how join policy clauses are handled, override the provider's handlers rather than
            /// editing this class.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="WithJoinPolicyDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public WithJoinPolicyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfWithJoinPolicy.</summary>
            protected override void Visit(SfWithJoinPolicy node, TContext ctx)
            { owner.VisitWithJoinPolicy(node, ctx); }
            
            /// <summary>Before children visit on a SfWithJoinPolicy.</summary>
            protected override void BeforeChildren(SfWithJoinPolicy node, TContext ctx)
            { owner.BeforeChildrenWithJoinPolicy(node, ctx); }
            
            /// <summary>After children visit on a SfWithJoinPolicy.</summary>
            protected override void AfterChildren(SfWithJoinPolicy node, TContext ctx)
            { owner.AfterChildrenWithJoinPolicy(node, ctx); }
            
            /// <summary>Enters a SfWithJoinPolicy.</summary>
            protected override void EnterNode(SfWithJoinPolicy node, TContext ctx)
            { owner.EnterNodeWithJoinPolicy(node, ctx); }
            
            /// <summary>Exits a SfWithJoinPolicy.</summary>
            protected override void ExitNode(SfWithJoinPolicy node, TContext ctx)
            { owner.ExitNodeWithJoinPolicy(node, ctx); }
        }
       
        /// <summary>Delegate class for SfWithPrivacyDomain nodes.</summary>
        private class WithPrivacyDomainDelegate : AstDelegate<SfWithPrivacyDomain, TContext>
        {
            /// <summary>
            /// Back-reference to the building provider. Each of the five overrides forwards the
            /// node and context unchanged to the matching WithPrivacyDomain handler. Nothing is
            /// filtered or reordered on the way, so any skipping or ordering logic belongs in the
            /// provider's handler.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="WithPrivacyDomainDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public WithPrivacyDomainDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfWithPrivacyDomain.</summary>
            protected override void Visit(SfWithPrivacyDomain node, TContext ctx)
            { owner.VisitWithPrivacyDomain(node, ctx); }
            
            /// <summary>Before children visit on a SfWithPrivacyDomain.</summary>
            protected override void BeforeChildren(SfWithPrivacyDomain node, TContext ctx)
            { owner.BeforeChildrenWithPrivacyDomain(node, ctx); }
            
            /// <summary>After children visit on a SfWithPrivacyDomain.</summary>
            protected override void AfterChildren(SfWithPrivacyDomain node, TContext ctx)
            { owner.AfterChildrenWithPrivacyDomain(node, ctx); }
            
            /// <summary>Enters a SfWithPrivacyDomain.</summary>
            protected override void EnterNode(SfWithPrivacyDomain node, TContext ctx)
            { owner.EnterNodeWithPrivacyDomain(node, ctx); }
            
            /// <summary>Exits a SfWithPrivacyDomain.</summary>
            protected override void ExitNode(SfWithPrivacyDomain node, TContext ctx)
            { owner.ExitNodeWithPrivacyDomain(node, ctx); }
        }
       
        /// <summary>Delegate class for SfWithPrivacyPolicy nodes.</summary>
        private class WithPrivacyPolicyDelegate : AstDelegate<SfWithPrivacyPolicy, TContext>
        {
            /// <summary>
            /// Provider that owns this delegate and receives its calls. Keeping the handlers on the
            /// provider lets one derived provider override privacy policy handling next to every
            /// other node kind. It does not need a separate subclass for each delegate.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="WithPrivacyPolicyDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public WithPrivacyPolicyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfWithPrivacyPolicy.</summary>
            protected override void Visit(SfWithPrivacyPolicy node, TContext ctx)
            { owner.VisitWithPrivacyPolicy(node, ctx); }
            
            /// <summary>Before children visit on a SfWithPrivacyPolicy.</summary>
            protected override void BeforeChildren(SfWithPrivacyPolicy node, TContext ctx)
            { owner.BeforeChildrenWithPrivacyPolicy(node, ctx); }
            
            /// <summary>After children visit on a SfWithPrivacyPolicy.</summary>
            protected override void AfterChildren(SfWithPrivacyPolicy node, TContext ctx)
            { owner.AfterChildrenWithPrivacyPolicy(node, ctx); }
            
            /// <summary>Enters a SfWithPrivacyPolicy.</summary>
            protected override void EnterNode(SfWithPrivacyPolicy node, TContext ctx)
            { owner.EnterNodeWithPrivacyPolicy(node, ctx); }
            
            /// <summary>Exits a SfWithPrivacyPolicy.</summary>
            protected override void ExitNode(SfWithPrivacyPolicy node, TContext ctx)
            { owner.ExitNodeWithPrivacyPolicy(node, ctx); }
        }
       
        /// <summary>Delegate class for SfWithStorageLifecyclePolicy nodes.</summary>
        private class WithStorageLifecyclePolicyDelegate : AstDelegate<SfWithStorageLifecyclePolicy, TContext>
        {
            /// <summary>
            /// Readonly link to the provider. The handler names it calls are built from the node
            /// name without the Sf prefix, for example BeforeChildrenWithStorageLifecyclePolicy.
            /// Renaming a provider handler means renaming the call here too, or this file will not
            /// compile.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="WithStorageLifecyclePolicyDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public WithStorageLifecyclePolicyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfWithStorageLifecyclePolicy.</summary>
            protected override void Visit(SfWithStorageLifecyclePolicy node, TContext ctx)
            { owner.VisitWithStorageLifecyclePolicy(node, ctx); }
            
            /// <summary>Before children visit on a SfWithStorageLifecyclePolicy.</summary>
            protected override void BeforeChildren(SfWithStorageLifecyclePolicy node, TContext ctx)
            { owner.BeforeChildrenWithStorageLifecyclePolicy(node, ctx); }
            
            /// <summary>After children visit on a SfWithStorageLifecyclePolicy.</summary>
            protected override void AfterChildren(SfWithStorageLifecyclePolicy node, TContext ctx)
            { owner.AfterChildrenWithStorageLifecyclePolicy(node, ctx); }
            
            /// <summary>Enters a SfWithStorageLifecyclePolicy.</summary>
            protected override void EnterNode(SfWithStorageLifecyclePolicy node, TContext ctx)
            { owner.EnterNodeWithStorageLifecyclePolicy(node, ctx); }
            
            /// <summary>Exits a SfWithStorageLifecyclePolicy.</summary>
            protected override void ExitNode(SfWithStorageLifecyclePolicy node, TContext ctx)
            { owner.ExitNodeWithStorageLifecyclePolicy(node, ctx); }
        }

        /// <summary>Delegate class for SfAlterSession nodes.</summary>
        private class AlterSessionDelegate : AstDelegate<SfAlterSession, TContext>
        {
            /// <summary>
            /// Provider that receives all AlterSession hooks. The session statement and its SET and
            /// UNSET parts each have their own delegate. A handler here sees only the outer
            /// statement node, and each part reaches its own handler when the traversal reaches
            /// that part.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Initializes a new instance of the <see cref="AlterSessionDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public AlterSessionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}

            /// <summary>Visits a SfAlterSession.</summary>
            protected override void Visit(SfAlterSession node, TContext ctx)
            { owner.VisitAlterSession(node, ctx); }

            /// <summary>Before children visit on a SfAlterSession.</summary>
            protected override void BeforeChildren(SfAlterSession node, TContext ctx)
            { owner.BeforeChildrenAlterSession(node, ctx); }

            /// <summary>After children visit on a SfAlterSession.</summary>
            protected override void AfterChildren(SfAlterSession node, TContext ctx)
            { owner.AfterChildrenAlterSession(node, ctx); }

            /// <summary>Enters a SfAlterSession.</summary>
            protected override void EnterNode(SfAlterSession node, TContext ctx)
            { owner.EnterNodeAlterSession(node, ctx); }

            /// <summary>Exits a SfAlterSession.</summary>
            protected override void ExitNode(SfAlterSession node, TContext ctx)
            { owner.ExitNodeAlterSession(node, ctx); }
        }

        /// <summary>Delegate class for SfAlterSessionSet nodes.</summary>
        private class AlterSessionSetDelegate : AstDelegate<SfAlterSessionSet, TContext>
        {
            /// <summary>
            /// Owning provider for SET forms of a session change. This is kept apart from the
            /// AlterSession delegate, so an override of the outer statement handler does not
            /// intercept nodes of this type.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Initializes a new instance of the <see cref="AlterSessionSetDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public AlterSessionSetDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}

            /// <summary>Visits a SfAlterSessionSet.</summary>
            protected override void Visit(SfAlterSessionSet node, TContext ctx)
            { owner.VisitAlterSessionSet(node, ctx); }

            /// <summary>Before children visit on a SfAlterSessionSet.</summary>
            protected override void BeforeChildren(SfAlterSessionSet node, TContext ctx)
            { owner.BeforeChildrenAlterSessionSet(node, ctx); }

            /// <summary>After children visit on a SfAlterSessionSet.</summary>
            protected override void AfterChildren(SfAlterSessionSet node, TContext ctx)
            { owner.AfterChildrenAlterSessionSet(node, ctx); }

            /// <summary>Enters a SfAlterSessionSet.</summary>
            protected override void EnterNode(SfAlterSessionSet node, TContext ctx)
            { owner.EnterNodeAlterSessionSet(node, ctx); }

            /// <summary>Exits a SfAlterSessionSet.</summary>
            protected override void ExitNode(SfAlterSessionSet node, TContext ctx)
            { owner.ExitNodeAlterSessionSet(node, ctx); }
        }

        /// <summary>Delegate class for SfAlterSessionSetParameter nodes.</summary>
        private class AlterSessionSetParameterDelegate : AstDelegate<SfAlterSessionSetParameter, TContext>
        {
            /// <summary>
            /// Provider whose handlers see each individual session parameter assignment. Each
            /// parameter node arrives here with the same context object the caller passed in. Any
            /// state a handler builds up across parameters lives in that context, not in this
            /// delegate.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Initializes a new instance of the <see cref="AlterSessionSetParameterDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public AlterSessionSetParameterDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}

            /// <summary>Visits a SfAlterSessionSetParameter.</summary>
            protected override void Visit(SfAlterSessionSetParameter node, TContext ctx)
            { owner.VisitAlterSessionSetParameter(node, ctx); }

            /// <summary>Before children visit on a SfAlterSessionSetParameter.</summary>
            protected override void BeforeChildren(SfAlterSessionSetParameter node, TContext ctx)
            { owner.BeforeChildrenAlterSessionSetParameter(node, ctx); }

            /// <summary>After children visit on a SfAlterSessionSetParameter.</summary>
            protected override void AfterChildren(SfAlterSessionSetParameter node, TContext ctx)
            { owner.AfterChildrenAlterSessionSetParameter(node, ctx); }

            /// <summary>Enters a SfAlterSessionSetParameter.</summary>
            protected override void EnterNode(SfAlterSessionSetParameter node, TContext ctx)
            { owner.EnterNodeAlterSessionSetParameter(node, ctx); }

            /// <summary>Exits a SfAlterSessionSetParameter.</summary>
            protected override void ExitNode(SfAlterSessionSetParameter node, TContext ctx)
            { owner.ExitNodeAlterSessionSetParameter(node, ctx); }
        }

        /// <summary>Delegate class for SfAlterSessionUnset nodes.</summary>
        private class AlterSessionUnsetDelegate : AstDelegate<SfAlterSessionUnset, TContext>
        {
            /// <summary>
            /// Owning provider for UNSET forms of a session change. The forwarding mirrors the SET
            /// delegate hook for hook. This keeps the two forms symmetric for a provider that
            /// overrides both.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Initializes a new instance of the <see cref="AlterSessionUnsetDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public AlterSessionUnsetDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}

            /// <summary>Visits a SfAlterSessionUnset.</summary>
            protected override void Visit(SfAlterSessionUnset node, TContext ctx)
            { owner.VisitAlterSessionUnset(node, ctx); }

            /// <summary>Before children visit on a SfAlterSessionUnset.</summary>
            protected override void BeforeChildren(SfAlterSessionUnset node, TContext ctx)
            { owner.BeforeChildrenAlterSessionUnset(node, ctx); }

            /// <summary>After children visit on a SfAlterSessionUnset.</summary>
            protected override void AfterChildren(SfAlterSessionUnset node, TContext ctx)
            { owner.AfterChildrenAlterSessionUnset(node, ctx); }

            /// <summary>Enters a SfAlterSessionUnset.</summary>
            protected override void EnterNode(SfAlterSessionUnset node, TContext ctx)
            { owner.EnterNodeAlterSessionUnset(node, ctx); }

            /// <summary>Exits a SfAlterSessionUnset.</summary>
            protected override void ExitNode(SfAlterSessionUnset node, TContext ctx)
            { owner.ExitNodeAlterSessionUnset(node, ctx); }
        }

        /// <summary>Delegate class for SfCreateTag nodes.</summary>
        private class CreateTagDelegate : AstDelegate<SfCreateTag, TContext>
        {
            /// <summary>
            /// Provider that receives CreateTag hooks. The delegate passes the typed node, so the
            /// handler gets an SfCreateTag without a cast.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Initializes a new instance of the <see cref="CreateTagDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public CreateTagDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}

            /// <summary>Visits a SfCreateTag.</summary>
            protected override void Visit(SfCreateTag node, TContext ctx)
            { owner.VisitCreateTag(node, ctx); }

            /// <summary>Before children visit on a SfCreateTag.</summary>
            protected override void BeforeChildren(SfCreateTag node, TContext ctx)
            { owner.BeforeChildrenCreateTag(node, ctx); }

            /// <summary>After children visit on a SfCreateTag.</summary>
            protected override void AfterChildren(SfCreateTag node, TContext ctx)
            { owner.AfterChildrenCreateTag(node, ctx); }

            /// <summary>Enters a SfCreateTag.</summary>
            protected override void EnterNode(SfCreateTag node, TContext ctx)
            { owner.EnterNodeCreateTag(node, ctx); }

            /// <summary>Exits a SfCreateTag.</summary>
            protected override void ExitNode(SfCreateTag node, TContext ctx)
            { owner.ExitNodeCreateTag(node, ctx); }
        }
        
        // <summary>Delegate class for SfDefaultNotNull nodes.</summary>
        private class DefaultNotNullDelegate : AstDelegate<SfDefaultNotNull, TContext>
        {
            /// <summary>
            /// Back-reference for DefaultNotNull nodes. As with every delegate in this file, the
            /// typed node and the context are passed through as is.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="DefaultNotNullDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public DefaultNotNullDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfDefaultNotNull.</summary>
            protected override void Visit(SfDefaultNotNull node, TContext ctx)
            { owner.VisitDefaultNotNull(node, ctx); }
            
            /// <summary>Before children visit on a SfDefaultNotNull.</summary>
            protected override void BeforeChildren(SfDefaultNotNull node, TContext ctx)
            { owner.BeforeChildrenDefaultNotNull(node, ctx); }
            
            /// <summary>After children visit on a SfDefaultNotNull.</summary>
            protected override void AfterChildren(SfDefaultNotNull node, TContext ctx)
            { owner.AfterChildrenDefaultNotNull(node, ctx); }
            
            /// <summary>Enters a SfDefaultNotNull.</summary>
            protected override void EnterNode(SfDefaultNotNull node, TContext ctx)
            { owner.EnterNodeDefaultNotNull(node, ctx); }
            
            /// <summary>Exits a SfDefaultNotNull.</summary>
            protected override void ExitNode(SfDefaultNotNull node, TContext ctx)
            { owner.ExitNodeDefaultNotNull(node, ctx); }
        }

        /// <summary>Delegate class for SfCreateStage nodes.</summary>
        private class CreateStageDelegate : AstDelegate<SfCreateStage, TContext>
        {
            /// <summary>
            /// Provider whose handlers see CreateStage statements. Stage options are separate node
            /// types with their own delegate. A CreateStage handler is therefore not called again
            /// for each option below it.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Initializes a new instance of the <see cref="CreateStageDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public CreateStageDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}

            /// <summary>Visits a SfCreateStage.</summary>
            protected override void Visit(SfCreateStage node, TContext ctx)
            { owner.VisitCreateStage(node, ctx); }

            /// <summary>Before children visit on a SfCreateStage.</summary>
            protected override void BeforeChildren(SfCreateStage node, TContext ctx)
            { owner.BeforeChildrenCreateStage(node, ctx); }

            /// <summary>After children visit on a SfCreateStage.</summary>
            protected override void AfterChildren(SfCreateStage node, TContext ctx)
            { owner.AfterChildrenCreateStage(node, ctx); }

            /// <summary>Enters a SfCreateStage.</summary>
            protected override void EnterNode(SfCreateStage node, TContext ctx)
            { owner.EnterNodeCreateStage(node, ctx); }

            /// <summary>Exits a SfCreateStage.</summary>
            protected override void ExitNode(SfCreateStage node, TContext ctx)
            { owner.ExitNodeCreateStage(node, ctx); }
        }

        // <summary>Delegate class for SfNameExprStageOption nodes.</summary>
        private class NameExprStageOptionDelegate : AstDelegate<SfNameExprStageOption, TContext>
        {
            /// <summary>
            /// Owning provider for name and expression stage options. Each option node is routed to
            /// its own handler set, apart from the stage statement that contains it.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            
            /// <summary>
            /// Initializes a new instance of the <see cref="NameExprStageOptionDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public NameExprStageOptionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfNameExprStageOption.</summary>
            protected override void Visit(SfNameExprStageOption node, TContext ctx)
            { owner.VisitNameExprStageOption(node, ctx); }
            
            /// <summary>Before children visit on a SfNameExprStageOption.</summary>
            protected override void BeforeChildren(SfNameExprStageOption node, TContext ctx)
            { owner.BeforeChildrenNameExprStageOption(node, ctx); }
            
            /// <summary>After children visit on a SfNameExprStageOption.</summary>
            protected override void AfterChildren(SfNameExprStageOption node, TContext ctx)
            { owner.AfterChildrenNameExprStageOption(node, ctx); }
            
            /// <summary>Enters a SfNameExprStageOption.</summary>
            protected override void EnterNode(SfNameExprStageOption node, TContext ctx)
            { owner.EnterNodeNameExprStageOption(node, ctx); }
            
            /// <summary>Exits a SfNameExprStageOption.</summary>
            protected override void ExitNode(SfNameExprStageOption node, TContext ctx)
            { owner.ExitNodeNameExprStageOption(node, ctx); }
        }

        // <summary>Delegate class for SfForce nodes.</summary>
        private class ForceDelegate : AstDelegate<SfForce, TContext>
        {
            /// <summary>
            /// Provider that receives hooks for Force modifier nodes. The AfterChildren override
            /// forwards the same way as the others despite its differently spaced brace.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="ForceDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public ForceDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfForce.</summary>
            protected override void Visit(SfForce node, TContext ctx)
            { owner.VisitForce(node, ctx); }
            
            /// <summary>Before children visit on a SfForce.</summary>
            protected override void BeforeChildren(SfForce node, TContext ctx)
            { owner.BeforeChildrenForce(node, ctx); }
            
            /// <summary>After children visit on a SfForce.</summary>
            protected override void AfterChildren(SfForce node, TContext ctx)
            { owner.AfterChildrenForce(node, ctx);}
            
            /// <summary>Enters a SfForce.</summary>
            protected override void EnterNode(SfForce node, TContext ctx)
            { owner.EnterNodeForce(node, ctx); }
            
            /// <summary>Exits a SfForce.</summary>
            protected override void ExitNode(SfForce node, TContext ctx)
            { owner.ExitNodeForce(node, ctx); }
        }

        // <summary>Delegate class for SfOrAlter nodes.</summary>
        private class OrAlterDelegate : AstDelegate<SfOrAlter, TContext>
        {
            /// <summary>
            /// Back-reference for OrAlter modifier nodes. Because the modifier has its own
            /// delegate, a provider can react to the modifier alone without overriding every
            /// statement that may carry it.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="OrAlterDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public OrAlterDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfOrAlter.</summary>
            protected override void Visit(SfOrAlter node, TContext ctx)
            { owner.VisitOrAlter(node, ctx); }
            
            /// <summary>Before children visit on a SfOrAlter.</summary>
            protected override void BeforeChildren(SfOrAlter node, TContext ctx)
            { owner.BeforeChildrenOrAlter(node, ctx); }
            
            /// <summary>After children visit on a SfOrAlter.</summary>
            protected override void AfterChildren(SfOrAlter node, TContext ctx)
            { owner.AfterChildrenOrAlter(node, ctx); }
            
            /// <summary>Enters a SfOrAlter.</summary>
            protected override void EnterNode(SfOrAlter node, TContext ctx)
            { owner.EnterNodeOrAlter(node, ctx); }
            
            /// <summary>Exits a SfOrAlter.</summary>
            protected override void ExitNode(SfOrAlter node, TContext ctx)
            { owner.ExitNodeOrAlter(node, ctx); }
        }

        // <summary>Delegate class for SfSecure nodes.</summary>
        private class SecureDelegate : AstDelegate<SfSecure, TContext>
        {
            /// <summary>
            /// Provider that receives Secure modifier hooks. The forwarding is identical to the
            /// other modifier delegates, so overriding one handler changes only this node type.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="SecureDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public SecureDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfSecure.</summary>
            protected override void Visit(SfSecure node, TContext ctx)
            { owner.VisitSecure(node, ctx); }
            
            /// <summary>Before children visit on a SfSecure.</summary>
            protected override void BeforeChildren(SfSecure node, TContext ctx)
            { owner.BeforeChildrenSecure(node, ctx); }
            
            /// <summary>After children visit on a SfSecure.</summary>
            protected override void AfterChildren(SfSecure node, TContext ctx)
            { owner.AfterChildrenSecure(node, ctx); }
            
            /// <summary>Enters a SfSecure.</summary>
            protected override void EnterNode(SfSecure node, TContext ctx)
            { owner.EnterNodeSecure(node, ctx); }
            
            /// <summary>Exits a SfSecure.</summary>
            protected override void ExitNode(SfSecure node, TContext ctx)
            { owner.ExitNodeSecure(node, ctx); }
        }

        // <summary>Delegate class for SfTemporaryType nodes.</summary>
        private class TemporaryTypeDelegate : AstDelegate<SfTemporaryType, TContext>
        {
            /// <summary>
            /// Owning provider for TemporaryType nodes. The node and context are passed through
            /// unchanged to the TemporaryType handler of the same hook.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="TemporaryTypeDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public TemporaryTypeDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfTemporaryType.</summary>
            protected override void Visit(SfTemporaryType node, TContext ctx)
            { owner.VisitTemporaryType(node, ctx); }
            
            /// <summary>Before children visit on a SfTemporaryType.</summary>
            protected override void BeforeChildren(SfTemporaryType node, TContext ctx)
            { owner.BeforeChildrenTemporaryType(node, ctx); }
            
            /// <summary>After children visit on a SfTemporaryType.</summary>
            protected override void AfterChildren(SfTemporaryType node, TContext ctx)
            { owner.AfterChildrenTemporaryType(node, ctx); }
            
            /// <summary>Enters a SfTemporaryType.</summary>
            protected override void EnterNode(SfTemporaryType node, TContext ctx)
            { owner.EnterNodeTemporaryType(node, ctx); }
            
            /// <summary>Exits a SfTemporaryType.</summary>
            protected override void ExitNode(SfTemporaryType node, TContext ctx)
            { owner.ExitNodeTemporaryType(node, ctx); }
        }

        /// <summary>Delegate class for SfCreateStream nodes.</summary>
        private class CreateStreamDelegate : AstDelegate<SfCreateStream, TContext>
        {
            /// <summary>
            /// Provider that receives CreateStream statement hooks. The stage source and table
            /// source of a stream have delegates of their own, so handlers for those sources are
            /// separate from this one.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="CreateStreamDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public CreateStreamDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfCreateStream.</summary>
            protected override void Visit(SfCreateStream node, TContext ctx)
            { owner.VisitCreateStream(node, ctx); }
            
            /// <summary>Before children visit on a SfCreateStream.</summary>
            protected override void BeforeChildren(SfCreateStream node, TContext ctx)
            { owner.BeforeChildrenCreateStream(node, ctx); }
            
            /// <summary>After children visit on a SfCreateStream.</summary>
            protected override void AfterChildren(SfCreateStream node, TContext ctx)
            { owner.AfterChildrenCreateStream(node, ctx); }
            
            /// <summary>Enters a SfCreateStream.</summary>
            protected override void EnterNode(SfCreateStream node, TContext ctx)
            { owner.EnterNodeCreateStream(node, ctx); }
            
            /// <summary>Exits a SfCreateStream.</summary>
            protected override void ExitNode(SfCreateStream node, TContext ctx)
            { owner.ExitNodeCreateStream(node, ctx); }
        }

        /// <summary>Delegate class for SfCreateStreamSourceStage nodes.</summary>
        private class CreateStreamSourceStageDelegate : AstDelegate<SfCreateStreamSourceStage, TContext>
        {
            /// <summary>
            /// Back-reference for streams whose source is a stage. This is kept apart from the
            /// table source delegate, so a provider can treat the two source kinds differently.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Initializes a new instance of the <see cref="CreateStreamSourceStageDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public CreateStreamSourceStageDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}

            /// <summary>Visits a SfCreateStreamSourceStage.</summary>
            protected override void Visit(SfCreateStreamSourceStage node, TContext ctx)
            { owner.VisitCreateStreamSourceStage(node, ctx); }

            /// <summary>Before children visit on a SfCreateStreamSourceStage.</summary>
            protected override void BeforeChildren(SfCreateStreamSourceStage node, TContext ctx)
            { owner.BeforeChildrenCreateStreamSourceStage(node, ctx); }

            /// <summary>After children visit on a SfCreateStreamSourceStage.</summary>
            protected override void AfterChildren(SfCreateStreamSourceStage node, TContext ctx)
            { owner.AfterChildrenCreateStreamSourceStage(node, ctx); }

            /// <summary>Enters a SfCreateStreamSourceStage.</summary>
            protected override void EnterNode(SfCreateStreamSourceStage node, TContext ctx)
            { owner.EnterNodeCreateStreamSourceStage(node, ctx); }

            /// <summary>Exits a SfCreateStreamSourceStage.</summary>
            protected override void ExitNode(SfCreateStreamSourceStage node, TContext ctx)
            { owner.ExitNodeCreateStreamSourceStage(node, ctx); }
        }

        /// <summary>Delegate class for SfCreateStreamSourceTable nodes.</summary>
        private class CreateStreamSourceTableDelegate : AstDelegate<SfCreateStreamSourceTable, TContext>
        {
            /// <summary>
            /// Owning provider for streams whose source is a table. Its hooks mirror the stage
            /// source delegate exactly.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Initializes a new instance of the <see cref="CreateStreamSourceTableDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public CreateStreamSourceTableDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}

            /// <summary>Visits a SfCreateStreamSourceTable.</summary>
            protected override void Visit(SfCreateStreamSourceTable node, TContext ctx)
            { owner.VisitCreateStreamSourceTable(node, ctx); }

            /// <summary>Before children visit on a SfCreateStreamSourceTable.</summary>
            protected override void BeforeChildren(SfCreateStreamSourceTable node, TContext ctx)
            { owner.BeforeChildrenCreateStreamSourceTable(node, ctx); }

            /// <summary>After children visit on a SfCreateStreamSourceTable.</summary>
            protected override void AfterChildren(SfCreateStreamSourceTable node, TContext ctx)
            { owner.AfterChildrenCreateStreamSourceTable(node, ctx); }

            /// <summary>Enters a SfCreateStreamSourceTable.</summary>
            protected override void EnterNode(SfCreateStreamSourceTable node, TContext ctx)
            { owner.EnterNodeCreateStreamSourceTable(node, ctx); }

            /// <summary>Exits a SfCreateStreamSourceTable.</summary>
            protected override void ExitNode(SfCreateStreamSourceTable node, TContext ctx)
            { owner.ExitNodeCreateStreamSourceTable(node, ctx); }
        }

        /// <summary>
        /// Delegate for SfCreateSequence nodes. Each traversal hook is forwarded to the matching
        /// CreateSequence handler on the owning provider. The generator options inside a sequence
        /// are routed to their own delegates, not to these handlers.
        /// </summary>
        private class CreateSequenceDelegate : AstDelegate<SfCreateSequence, TContext>
        {
            /// <summary>
            /// Provider that receives CreateSequence hooks. It is set once in the constructor and
            /// never replaced.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="CreateSequenceDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public CreateSequenceDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfCreateSequence.</summary>
            protected override void Visit(SfCreateSequence node, TContext ctx)
            { owner.VisitCreateSequence(node, ctx); }
            
            /// <summary>Before children visit on a SfCreateSequence.</summary>
            protected override void BeforeChildren(SfCreateSequence node, TContext ctx)
            { owner.BeforeChildrenCreateSequence(node, ctx); }
            
            /// <summary>After children visit on a SfCreateSequence.</summary>
            protected override void AfterChildren(SfCreateSequence node, TContext ctx)
            { owner.AfterChildrenCreateSequence(node, ctx); }
            
            /// <summary>Enters a SfCreateSequence.</summary>
            protected override void EnterNode(SfCreateSequence node, TContext ctx)
            { owner.EnterNodeCreateSequence(node, ctx); }
            
            /// <summary>Exits a SfCreateSequence.</summary>
            protected override void ExitNode(SfCreateSequence node, TContext ctx)
            { owner.ExitNodeCreateSequence(node, ctx); }
        }
        /// <summary>
        /// Delegate for SfSequenceGeneratorIncrementByOption nodes. It forwards every hook
        /// unchanged to the provider handlers of the same name. A provider can therefore rewrite
        /// the increment option without handling the whole sequence statement.
        /// </summary>
        private class SequenceGeneratorIncrementByOptionDelegate : AstDelegate<SfSequenceGeneratorIncrementByOption, TContext>
        {
            /// <summary>
            /// Owning provider for increment-by option nodes. This field is readonly and set only
            /// in the constructor.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="SequenceGeneratorIncrementByOptionDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public SequenceGeneratorIncrementByOptionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfSequenceGeneratorIncrementByOption.</summary>
            protected override void Visit(SfSequenceGeneratorIncrementByOption node, TContext ctx)
            { owner.VisitSequenceGeneratorIncrementByOption(node, ctx); }
            
            /// <summary>Before children visit on a SfSequenceGeneratorIncrementByOption.</summary>
            protected override void BeforeChildren(SfSequenceGeneratorIncrementByOption node, TContext ctx)
            { owner.BeforeChildrenSequenceGeneratorIncrementByOption(node, ctx); }
            
            /// <summary>After children visit on a SfSequenceGeneratorIncrementByOption.</summary>
            protected override void AfterChildren(SfSequenceGeneratorIncrementByOption node, TContext ctx)
            { owner.AfterChildrenSequenceGeneratorIncrementByOption(node, ctx); }
            
            /// <summary>Enters a SfSequenceGeneratorIncrementByOption.</summary>
            protected override void EnterNode(SfSequenceGeneratorIncrementByOption node, TContext ctx)
            { owner.EnterNodeSequenceGeneratorIncrementByOption(node, ctx); }
            
            /// <summary>Exits a SfSequenceGeneratorIncrementByOption.</summary>
            protected override void ExitNode(SfSequenceGeneratorIncrementByOption node, TContext ctx)
            { owner.ExitNodeSequenceGeneratorIncrementByOption(node, ctx); }
        }
        /// <summary>
        /// Delegate for SfSequenceGeneratorStartWithOption nodes. It forwards each hook to the
        /// StartWith handlers on the provider. It is separate from the increment delegate, so the
        /// two options can be handled independently.
        /// </summary>
        private class SequenceGeneratorStartWithOptionDelegate : AstDelegate<SfSequenceGeneratorStartWithOption, TContext>
        {
            /// <summary>
            /// Provider that receives start-with option hooks. It is set once in the constructor
            /// and never replaced.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="SequenceGeneratorStartWithOptionDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public SequenceGeneratorStartWithOptionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfSequenceGeneratorStartWithOption.</summary>
            protected override void Visit(SfSequenceGeneratorStartWithOption node, TContext ctx)
            { owner.VisitSequenceGeneratorStartWithOption(node, ctx); }
            
            /// <summary>Before children visit on a SfSequenceGeneratorStartWithOption.</summary>
            protected override void BeforeChildren(SfSequenceGeneratorStartWithOption node, TContext ctx)
            { owner.BeforeChildrenSequenceGeneratorStartWithOption(node, ctx); }
            
            /// <summary>After children visit on a SfSequenceGeneratorStartWithOption.</summary>
            protected override void AfterChildren(SfSequenceGeneratorStartWithOption node, TContext ctx)
            { owner.AfterChildrenSequenceGeneratorStartWithOption(node, ctx); }
            
            /// <summary>Enters a SfSequenceGeneratorStartWithOption.</summary>
            protected override void EnterNode(SfSequenceGeneratorStartWithOption node, TContext ctx)
            { owner.EnterNodeSequenceGeneratorStartWithOption(node, ctx); }
            
            /// <summary>Exits a SfSequenceGeneratorStartWithOption.</summary>
            protected override void ExitNode(SfSequenceGeneratorStartWithOption node, TContext ctx)
            { owner.ExitNodeSequenceGeneratorStartWithOption(node, ctx); }
        }
        /// <summary>
        /// Delegate for SfClusterBy nodes. The five traversal hooks are passed on to the provider's
        /// ClusterBy handlers with the node and context unchanged.
        /// </summary>
        private class ClusterByDelegate : AstDelegate<SfClusterBy, TContext>
        {
            /// <summary>
            /// Owning provider for clustering clause hooks. This field is readonly and set only in
            /// the constructor.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="ClusterByDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public ClusterByDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfClusterBy.</summary>
            protected override void Visit(SfClusterBy node, TContext ctx)
            { owner.VisitClusterBy(node, ctx); }
            
            /// <summary>Before children visit on a SfClusterBy.</summary>
            protected override void BeforeChildren(SfClusterBy node, TContext ctx)
            { owner.BeforeChildrenClusterBy(node, ctx); }
            
            /// <summary>After children visit on a SfClusterBy.</summary>
            protected override void AfterChildren(SfClusterBy node, TContext ctx)
            { owner.AfterChildrenClusterBy(node, ctx); }
            
            /// <summary>Enters a SfClusterBy.</summary>
            protected override void EnterNode(SfClusterBy node, TContext ctx)
            { owner.EnterNodeClusterBy(node, ctx); }
            
            /// <summary>Exits a SfClusterBy.</summary>
            protected override void ExitNode(SfClusterBy node, TContext ctx)
            { owner.ExitNodeClusterBy(node, ctx); }
        }

        // <summary>Delegate class for SfAddColumnDefinition nodes.</summary>
        private class AddColumnDefinitionDelegate : AstDelegate<SfAddColumnDefinition, TContext>
        {
            /// <summary>
            /// Provider that receives hooks for column definitions added by an ALTER. It is
            /// separate from the out-of-line constraint delegate, so adding a column and adding a
            /// constraint reach different handlers.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="AddColumnDefinitionDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public AddColumnDefinitionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfAddColumnDefinition.</summary>
            protected override void Visit(SfAddColumnDefinition node, TContext ctx)
            { owner.VisitAddColumnDefinition(node, ctx); }
            
            /// <summary>Before children visit on a SfAddColumnDefinition.</summary>
            protected override void BeforeChildren(SfAddColumnDefinition node, TContext ctx)
            { owner.BeforeChildrenAddColumnDefinition(node, ctx); }
            
            /// <summary>After children visit on a SfAddColumnDefinition.</summary>
            protected override void AfterChildren(SfAddColumnDefinition node, TContext ctx)
            { owner.AfterChildrenAddColumnDefinition(node, ctx); }
            
            /// <summary>Enters a SfAddColumnDefinition.</summary>
            protected override void EnterNode(SfAddColumnDefinition node, TContext ctx)
            { owner.EnterNodeAddColumnDefinition(node, ctx); }
            
            /// <summary>Exits a SfAddColumnDefinition.</summary>
            protected override void ExitNode(SfAddColumnDefinition node, TContext ctx)
            { owner.ExitNodeAddColumnDefinition(node, ctx); }
        }

        // <summary>Delegate class for SfAddOutOfLineConstraint nodes.</summary>
        private class AddOutOfLineConstraintDelegate : AstDelegate<SfAddOutOfLineConstraint, TContext>
        {
            /// <summary>
            /// Back-reference for added out-of-line constraints. The forwarding matches the column
            /// definition delegate hook for hook.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="AddOutOfLineConstraintDelegate"/> class with the given request.
            /// </summary>
            /// <param name="request">Visitor request.</param>
            public AddOutOfLineConstraintDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {this.owner = owner;}
            
            /// <summary>Visits a SfAddOutOfLineConstraint.</summary>
            protected override void Visit(SfAddOutOfLineConstraint node, TContext ctx)
            { owner.VisitAddOutOfLineConstraint(node, ctx); }
            
            /// <summary>Before children visit on a SfAddOutOfLineConstraint.</summary>
            protected override void BeforeChildren(SfAddOutOfLineConstraint node, TContext ctx)
            { owner.BeforeChildrenAddOutOfLineConstraint(node, ctx); }
            
            /// <summary>After children visit on a SfAddOutOfLineConstraint.</summary>
            protected override void AfterChildren(SfAddOutOfLineConstraint node, TContext ctx)
            { owner.AfterChildrenAddOutOfLineConstraint(node, ctx); }
            
            /// <summary>Enters a SfAddOutOfLineConstraint.</summary>
            protected override void EnterNode(SfAddOutOfLineConstraint node, TContext ctx)
            { owner.EnterNodeAddOutOfLineConstraint(node, ctx); }
            
            /// <summary>Exits a SfAddOutOfLineConstraint.</summary>
            protected override void ExitNode(SfAddOutOfLineConstraint node, TContext ctx)
            { owner.ExitNodeAddOutOfLineConstraint(node, ctx); }
        }
    }
}
