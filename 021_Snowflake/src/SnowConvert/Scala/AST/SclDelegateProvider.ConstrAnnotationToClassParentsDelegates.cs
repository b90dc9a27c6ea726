/*
 * Routes tree-walk callbacks for one group of Scl AST node types to the enclosing abstract
 * SclDelegateProvider. Each nested class derives from the generic AstDelegate for a single node
 * type and keeps a reference to the provider that built it. Every hook it overrides becomes a call
 * on the provider method named by the hook plus the node type without its Scl prefix. No delegate
 * holds state beyond that reference: the node and the TContext object pass through unchanged, so
 * state shared between nodes lives in the context or in the provider. The base AstDelegate decides
 * when each hook fires.
 */
using System.Text.Json;
using Zenletia.Common.Tools;
using Zenletia;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Scala.AST
{
    public abstract partial class SclDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
    {
        
        private partial class ConstrAnnotationDelegate: Zenletia.Common.Tools.AstDelegate<SclConstrAnnotation, TContext>
        {
            /// <summary>
            /// For SclConstrAnnotation nodes this override hands the node and context to the
            /// provider's AfterChildrenConstrAnnotation and does no work of its own. Any change to
            /// how these nodes are treated at this hook belongs in that provider method, not here.
            /// </summary>
            protected override void AfterChildren(SclConstrAnnotation node, TContext ctx)
            {
                // The same node and context objects it received are passed on, so the provider
                // sees exactly what the walker supplied.
                owner.AfterChildrenConstrAnnotation(node, ctx);
            }
                    
            /// <summary>
            /// EnterNode is routed to EnterNodeConstrAnnotation. Nothing is returned, so the
            /// provider can affect the walk only through the node, the context or its own state.
            /// </summary>
            protected override void EnterNode(SclConstrAnnotation node, TContext ctx)
            {
                owner.EnterNodeConstrAnnotation(node, ctx);
            }
                    
            /// <summary>
            /// Like the two hooks above, this is a single forwarding statement, so an exception
            /// thrown by ExitNodeConstrAnnotation propagates straight out of the hook to whatever
            /// invoked it.
            /// </summary>
            protected override void ExitNode(SclConstrAnnotation node, TContext ctx)
            {
                owner.ExitNodeConstrAnnotation(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclImport nodes. It is private and nested, so only provider code can
        /// construct it, and because it is nested it may call the provider's private members
        /// through owner. Its five hooks map one to one onto VisitImport, BeforeChildrenImport,
        /// AfterChildrenImport, EnterNodeImport and ExitNodeImport.
        /// </summary>
        private class ImportDelegate: Zenletia.Common.Tools.AstDelegate<SclImport, TContext>
        {
            /// <summary>
            /// A nested C# class has no implicit link to an instance of its enclosing class, so the
            /// provider must be captured explicitly. Being readonly, the reference cannot be
            /// reassigned after construction, so one delegate serves a single provider for its
            /// whole life.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;
        
            /// <summary>
            /// The VisitorRequest goes to the base constructor unchanged and the provider is stored
            /// as given, so everything this delegate does is fixed once it is built.
            /// </summary>
            public ImportDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            /// <summary>
            /// The provider method name is formed as hook name plus node type minus its Scl prefix:
            /// Visit with SclImport gives VisitImport. The same rule names every forward in these
            /// classes.
            /// </summary>
            protected override void Visit(SclImport node, TContext ctx)
            {
                owner.VisitImport(node, ctx);
            }
        
            /// <summary>
            /// The base class, not this method, decides when this hook runs relative to the node's
            /// children. This override only chooses which provider method receives the call.
            /// </summary>
            protected override void BeforeChildren(SclImport node, TContext ctx)
            {
                owner.BeforeChildrenImport(node, ctx);
            }
                    
            protected override void AfterChildren(SclImport node, TContext ctx)
            {
                owner.AfterChildrenImport(node, ctx);
            }
                    
            protected override void EnterNode(SclImport node, TContext ctx)
            {
                owner.EnterNodeImport(node, ctx);
            }
                    
            protected override void ExitNode(SclImport node, TContext ctx)
            {
                owner.ExitNodeImport(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Binds SclTemplateBody nodes to the provider's five TemplateBody methods. Its shape
        /// matches ImportDelegate exactly; only the node type argument and the method suffix
        /// differ.
        /// </summary>
        private class TemplateBodyDelegate: Zenletia.Common.Tools.AstDelegate<SclTemplateBody, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public TemplateBodyDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            /// <summary>
            /// TContext is the enclosing class's type parameter, so a provider built for one
            /// context type yields delegates that accept only that same context type.
            /// </summary>
            protected override void Visit(SclTemplateBody node, TContext ctx)
            {
                owner.VisitTemplateBody(node, ctx);
            }
        
            protected override void BeforeChildren(SclTemplateBody node, TContext ctx)
            {
                owner.BeforeChildrenTemplateBody(node, ctx);
            }
                    
            protected override void AfterChildren(SclTemplateBody node, TContext ctx)
            {
                owner.AfterChildrenTemplateBody(node, ctx);
            }
                    
            /// <summary>
            /// EnterNodeTemplateBody and ExitNodeTemplateBody are reached through separate
            /// overrides, so changing one hook's handling leaves the other untouched.
            /// </summary>
            protected override void EnterNode(SclTemplateBody node, TContext ctx)
            {
                owner.EnterNodeTemplateBody(node, ctx);
            }
                    
            protected override void ExitNode(SclTemplateBody node, TContext ctx)
            {
                owner.ExitNodeTemplateBody(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Handles SclTemplateStatDcl. The Dcl suffix carries into the provider names, so this
        /// routes to VisitTemplateStatDcl and its siblings, not to the TemplateStatDef methods used
        /// by the next class.
        /// </summary>
        private class TemplateStatDclDelegate: Zenletia.Common.Tools.AstDelegate<SclTemplateStatDcl, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public TemplateStatDclDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            protected override void Visit(SclTemplateStatDcl node, TContext ctx)
            {
                owner.VisitTemplateStatDcl(node, ctx);
            }
        
            protected override void BeforeChildren(SclTemplateStatDcl node, TContext ctx)
            {
                owner.BeforeChildrenTemplateStatDcl(node, ctx);
            }
                    
            protected override void AfterChildren(SclTemplateStatDcl node, TContext ctx)
            {
                owner.AfterChildrenTemplateStatDcl(node, ctx);
            }
                    
            protected override void EnterNode(SclTemplateStatDcl node, TContext ctx)
            {
                owner.EnterNodeTemplateStatDcl(node, ctx);
            }
                    
            /// <summary>
            /// The five forwards are independent: changing the provider method behind one hook
            /// alters only that hook for SclTemplateStatDcl nodes and leaves the other four as they
            /// are.
            /// </summary>
            protected override void ExitNode(SclTemplateStatDcl node, TContext ctx)
            {
                owner.ExitNodeTemplateStatDcl(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Counterpart for SclTemplateStatDef. Its hooks call the TemplateStatDef provider methods;
        /// swapping this class with TemplateStatDclDelegate would send each node type to the
        /// other's handlers.
        /// </summary>
        private class TemplateStatDefDelegate: Zenletia.Common.Tools.AstDelegate<SclTemplateStatDef, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public TemplateStatDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            /// <summary>
            /// Visit with SclTemplateStatDef becomes VisitTemplateStatDef; the node object is
            /// passed through without casting or copying, since the base already types it as
            /// SclTemplateStatDef.
            /// </summary>
            protected override void Visit(SclTemplateStatDef node, TContext ctx)
            {
                owner.VisitTemplateStatDef(node, ctx);
            }
        
            protected override void BeforeChildren(SclTemplateStatDef node, TContext ctx)
            {
                owner.BeforeChildrenTemplateStatDef(node, ctx);
            }
                    
            protected override void AfterChildren(SclTemplateStatDef node, TContext ctx)
            {
                owner.AfterChildrenTemplateStatDef(node, ctx);
            }
                    
            protected override void EnterNode(SclTemplateStatDef node, TContext ctx)
            {
                owner.EnterNodeTemplateStatDef(node, ctx);
            }
                    
            protected override void ExitNode(SclTemplateStatDef node, TContext ctx)
            {
                owner.ExitNodeTemplateStatDef(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Forwards SclTemplateStatExpr hooks to the provider's TemplateStatExpr methods. It shares
        /// no state with the other template-stat delegates apart from the provider and the context
        /// passed in.
        /// </summary>
        private class TemplateStatExprDelegate: Zenletia.Common.Tools.AstDelegate<SclTemplateStatExpr, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public TemplateStatExprDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            protected override void Visit(SclTemplateStatExpr node, TContext ctx)
            {
                owner.VisitTemplateStatExpr(node, ctx);
            }
        
            protected override void BeforeChildren(SclTemplateStatExpr node, TContext ctx)
            {
                owner.BeforeChildrenTemplateStatExpr(node, ctx);
            }
                    
            protected override void AfterChildren(SclTemplateStatExpr node, TContext ctx)
            {
                owner.AfterChildrenTemplateStatExpr(node, ctx);
            }
                    
            /// <summary>
            /// The context argument is the same ctx object the base handed in, so anything
            /// EnterNodeTemplateStatExpr stores in it is visible to later hooks that receive that
            /// same object.
            /// </summary>
            protected override void EnterNode(SclTemplateStatExpr node, TContext ctx)
            {
                owner.EnterNodeTemplateStatExpr(node, ctx);
            }
                    
            protected override void ExitNode(SclTemplateStatExpr node, TContext ctx)
            {
                owner.ExitNodeTemplateStatExpr(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Targets SclTemplateStatImport, a type distinct from the SclImport handled by
        /// ImportDelegate. The two call different provider methods (VisitTemplateStatImport versus
        /// VisitImport), so handling one does not cover the other.
        /// </summary>
        private class TemplateStatImportDelegate: Zenletia.Common.Tools.AstDelegate<SclTemplateStatImport, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public TemplateStatImportDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            protected override void Visit(SclTemplateStatImport node, TContext ctx)
            {
                owner.VisitTemplateStatImport(node, ctx);
            }
        
            protected override void BeforeChildren(SclTemplateStatImport node, TContext ctx)
            {
                owner.BeforeChildrenTemplateStatImport(node, ctx);
            }
                    
            protected override void AfterChildren(SclTemplateStatImport node, TContext ctx)
            {
                owner.AfterChildrenTemplateStatImport(node, ctx);
            }
                    
            /// <summary>
            /// As in the other delegates, the forwarded call's result is not used and nothing is
            /// caught, so a failure in the provider method ends this hook immediately.
            /// </summary>
            protected override void EnterNode(SclTemplateStatImport node, TContext ctx)
            {
                owner.EnterNodeTemplateStatImport(node, ctx);
            }
                    
            protected override void ExitNode(SclTemplateStatImport node, TContext ctx)
            {
                owner.ExitNodeTemplateStatImport(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Serves SclClassTemplateOptClassTemplate nodes and calls the
        /// ClassTemplateOptClassTemplate provider methods. It is easy to confuse with the next
        /// class, which takes the ClassTemplateOptTemplateBody variant; each node type reaches only
        /// its own set of methods.
        /// </summary>
        private class ClassTemplateOptClassTemplateDelegate: Zenletia.Common.Tools.AstDelegate<SclClassTemplateOptClassTemplate, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public ClassTemplateOptClassTemplateDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            /// <summary>
            /// Visit plus the node type minus Scl gives VisitClassTemplateOptClassTemplate. A
            /// rename on either side must keep this call in step or the build fails, since the name
            /// is bound at compile time.
            /// </summary>
            protected override void Visit(SclClassTemplateOptClassTemplate node, TContext ctx)
            {
                owner.VisitClassTemplateOptClassTemplate(node, ctx);
            }
        
            protected override void BeforeChildren(SclClassTemplateOptClassTemplate node, TContext ctx)
            {
                owner.BeforeChildrenClassTemplateOptClassTemplate(node, ctx);
            }
                    
            protected override void AfterChildren(SclClassTemplateOptClassTemplate node, TContext ctx)
            {
                owner.AfterChildrenClassTemplateOptClassTemplate(node, ctx);
            }
                    
            protected override void EnterNode(SclClassTemplateOptClassTemplate node, TContext ctx)
            {
                owner.EnterNodeClassTemplateOptClassTemplate(node, ctx);
            }
                    
            protected override void ExitNode(SclClassTemplateOptClassTemplate node, TContext ctx)
            {
                owner.ExitNodeClassTemplateOptClassTemplate(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Serves SclClassTemplateOptTemplateBody nodes, routing to the
        /// ClassTemplateOptTemplateBody provider methods; apart from those names it is identical to
        /// the class above.
        /// </summary>
        private class ClassTemplateOptTemplateBodyDelegate: Zenletia.Common.Tools.AstDelegate<SclClassTemplateOptTemplateBody, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public ClassTemplateOptTemplateBodyDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            protected override void Visit(SclClassTemplateOptTemplateBody node, TContext ctx)
            {
                owner.VisitClassTemplateOptTemplateBody(node, ctx);
            }
        
            /// <summary>
            /// BeforeChildrenClassTemplateOptTemplateBody gets the node before the base walks its
            /// children, at whatever point the base chooses; this override adds no condition of its
            /// own.
            /// </summary>
            protected override void BeforeChildren(SclClassTemplateOptTemplateBody node, TContext ctx)
            {
                owner.BeforeChildrenClassTemplateOptTemplateBody(node, ctx);
            }
                    
            protected override void AfterChildren(SclClassTemplateOptTemplateBody node, TContext ctx)
            {
                owner.AfterChildrenClassTemplateOptTemplateBody(node, ctx);
            }
                    
            protected override void EnterNode(SclClassTemplateOptTemplateBody node, TContext ctx)
            {
                owner.EnterNodeClassTemplateOptTemplateBody(node, ctx);
            }
                    
            protected override void ExitNode(SclClassTemplateOptTemplateBody node, TContext ctx)
            {
                owner.ExitNodeClassTemplateOptTemplateBody(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclConstrExprConstrBlock. It and ConstrExprSelfInvocationDelegate below
        /// cover two different node types and reach two separate method sets on the provider.
        /// </summary>
        private class ConstrExprConstrBlockDelegate: Zenletia.Common.Tools.AstDelegate<SclConstrExprConstrBlock, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public ConstrExprConstrBlockDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            /// <summary>
            /// The provider method receives the node typed as SclConstrExprConstrBlock, so it can
            /// use members of that type without a cast.
            /// </summary>
            protected override void Visit(SclConstrExprConstrBlock node, TContext ctx)
            {
                owner.VisitConstrExprConstrBlock(node, ctx);
            }
        
            protected override void BeforeChildren(SclConstrExprConstrBlock node, TContext ctx)
            {
                owner.BeforeChildrenConstrExprConstrBlock(node, ctx);
            }
                    
            protected override void AfterChildren(SclConstrExprConstrBlock node, TContext ctx)
            {
                owner.AfterChildrenConstrExprConstrBlock(node, ctx);
            }
                    
            protected override void EnterNode(SclConstrExprConstrBlock node, TContext ctx)
            {
                owner.EnterNodeConstrExprConstrBlock(node, ctx);
            }
                    
            protected override void ExitNode(SclConstrExprConstrBlock node, TContext ctx)
            {
                owner.ExitNodeConstrExprConstrBlock(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclConstrExprSelfInvocation, forwarding all five hooks to the
        /// ConstrExprSelfInvocation provider methods.
        /// </summary>
        private class ConstrExprSelfInvocationDelegate: Zenletia.Common.Tools.AstDelegate<SclConstrExprSelfInvocation, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public ConstrExprSelfInvocationDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            protected override void Visit(SclConstrExprSelfInvocation node, TContext ctx)
            {
                owner.VisitConstrExprSelfInvocation(node, ctx);
            }
        
            protected override void BeforeChildren(SclConstrExprSelfInvocation node, TContext ctx)
            {
                owner.BeforeChildrenConstrExprSelfInvocation(node, ctx);
            }
                    
            protected override void AfterChildren(SclConstrExprSelfInvocation node, TContext ctx)
            {
                owner.AfterChildrenConstrExprSelfInvocation(node, ctx);
            }
                    
            protected override void EnterNode(SclConstrExprSelfInvocation node, TContext ctx)
            {
                owner.EnterNodeConstrExprSelfInvocation(node, ctx);
            }
                    
            /// <summary>
            /// ExitNodeConstrExprSelfInvocation is the last of the five forwards; its override has
            /// the same one-statement shape as the others.
            /// </summary>
            protected override void ExitNode(SclConstrExprSelfInvocation node, TContext ctx)
            {
                owner.ExitNodeConstrExprSelfInvocation(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Routes SclSemiBlockStat hooks to the provider's SemiBlockStat methods. The constructor
        /// takes the provider first and the request second, the same order every delegate here
        /// uses.
        /// </summary>
        private class SemiBlockStatDelegate: Zenletia.Common.Tools.AstDelegate<SclSemiBlockStat, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public SemiBlockStatDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            /// <summary>
            /// VisitSemiBlockStat is called with no checks on the node, so whatever the base passes
            /// in, including its exact instance, reaches the provider.
            /// </summary>
            protected override void Visit(SclSemiBlockStat node, TContext ctx)
            {
                owner.VisitSemiBlockStat(node, ctx);
            }
        
            protected override void BeforeChildren(SclSemiBlockStat node, TContext ctx)
            {
                owner.BeforeChildrenSemiBlockStat(node, ctx);
            }
                    
            protected override void AfterChildren(SclSemiBlockStat node, TContext ctx)
            {
                owner.AfterChildrenSemiBlockStat(node, ctx);
            }
                    
            protected override void EnterNode(SclSemiBlockStat node, TContext ctx)
            {
                owner.EnterNodeSemiBlockStat(node, ctx);
            }
                    
            protected override void ExitNode(SclSemiBlockStat node, TContext ctx)
            {
                owner.ExitNodeSemiBlockStat(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclDclFunDcl, the first of four Dcl-prefixed delegates (FunDcl, TypeDcl,
        /// ValDcl, VarDcl). Each of the four binds to its own provider methods.
        /// </summary>
        private class DclFunDclDelegate: Zenletia.Common.Tools.AstDelegate<SclDclFunDcl, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public DclFunDclDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            /// <summary>
            /// Example of the naming rule: Visit with SclDclFunDcl gives VisitDclFunDcl, keeping
            /// both the Dcl prefix and the FunDcl tail.
            /// </summary>
            protected override void Visit(SclDclFunDcl node, TContext ctx)
            {
                owner.VisitDclFunDcl(node, ctx);
            }
        
            protected override void BeforeChildren(SclDclFunDcl node, TContext ctx)
            {
                owner.BeforeChildrenDclFunDcl(node, ctx);
            }
                    
            protected override void AfterChildren(SclDclFunDcl node, TContext ctx)
            {
                owner.AfterChildrenDclFunDcl(node, ctx);
            }
                    
            protected override void EnterNode(SclDclFunDcl node, TContext ctx)
            {
                owner.EnterNodeDclFunDcl(node, ctx);
            }
                    
            protected override void ExitNode(SclDclFunDcl node, TContext ctx)
            {
                owner.ExitNodeDclFunDcl(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclDclTypeDcl, forwarding to the DclTypeDcl provider methods in the same
        /// five-hook pattern.
        /// </summary>
        private class DclTypeDclDelegate: Zenletia.Common.Tools.AstDelegate<SclDclTypeDcl, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public DclTypeDclDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            protected override void Visit(SclDclTypeDcl node, TContext ctx)
            {
                owner.VisitDclTypeDcl(node, ctx);
            }
        
            /// <summary>
            /// BeforeChildrenDclTypeDcl is reached only for nodes typed SclDclTypeDcl, because the
            /// base class's type argument fixes the node type these overrides receive.
            /// </summary>
            protected override void BeforeChildren(SclDclTypeDcl node, TContext ctx)
            {
                owner.BeforeChildrenDclTypeDcl(node, ctx);
            }
                    
            protected override void AfterChildren(SclDclTypeDcl node, TContext ctx)
            {
                owner.AfterChildrenDclTypeDcl(node, ctx);
            }
                    
            protected override void EnterNode(SclDclTypeDcl node, TContext ctx)
            {
                owner.EnterNodeDclTypeDcl(node, ctx);
            }
                    
            protected override void ExitNode(SclDclTypeDcl node, TContext ctx)
            {
                owner.ExitNodeDclTypeDcl(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclDclValDcl. Its name differs from the next class by one letter (Val versus
        /// Var), and each forwards to a different provider method set.
        /// </summary>
        private class DclValDclDelegate: Zenletia.Common.Tools.AstDelegate<SclDclValDcl, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public DclValDclDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            /// <summary>
            /// Calls VisitDclValDcl; the next class's matching hook calls VisitDclVarDcl instead.
            /// </summary>
            protected override void Visit(SclDclValDcl node, TContext ctx)
            {
                owner.VisitDclValDcl(node, ctx);
            }
        
            protected override void BeforeChildren(SclDclValDcl node, TContext ctx)
            {
                owner.BeforeChildrenDclValDcl(node, ctx);
            }
                    
            protected override void AfterChildren(SclDclValDcl node, TContext ctx)
            {
                owner.AfterChildrenDclValDcl(node, ctx);
            }
                    
            protected override void EnterNode(SclDclValDcl node, TContext ctx)
            {
                owner.EnterNodeDclValDcl(node, ctx);
            }
                    
            protected override void ExitNode(SclDclValDcl node, TContext ctx)
            {
                owner.ExitNodeDclValDcl(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclDclVarDcl, routing to the DclVarDcl provider methods.
        /// </summary>
        private class DclVarDclDelegate: Zenletia.Common.Tools.AstDelegate<SclDclVarDcl, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public DclVarDclDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            protected override void Visit(SclDclVarDcl node, TContext ctx)
            {
                owner.VisitDclVarDcl(node, ctx);
            }
        
            protected override void BeforeChildren(SclDclVarDcl node, TContext ctx)
            {
                owner.BeforeChildrenDclVarDcl(node, ctx);
            }
                    
            protected override void AfterChildren(SclDclVarDcl node, TContext ctx)
            {
                owner.AfterChildrenDclVarDcl(node, ctx);
            }
                    
            /// <summary>
            /// EnterNodeDclVarDcl gets the node and the shared context; any bookkeeping it starts
            /// would be ended by provider code, since this delegate keeps nothing between calls.
            /// </summary>
            protected override void EnterNode(SclDclVarDcl node, TContext ctx)
            {
                owner.EnterNodeDclVarDcl(node, ctx);
            }
                    
            protected override void ExitNode(SclDclVarDcl node, TContext ctx)
            {
                owner.ExitNodeDclVarDcl(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclDefFunDef, the first of four Def-prefixed delegates (FunDef, PatVarDef,
        /// TmplDef, TypeDef).
        /// </summary>
        private class DefFunDefDelegate: Zenletia.Common.Tools.AstDelegate<SclDefFunDef, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public DefFunDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            /// <summary>
            /// Visit with SclDefFunDef gives VisitDefFunDef. The FunDef-prefixed delegates further
            /// down cover other node types and call other methods.
            /// </summary>
            protected override void Visit(SclDefFunDef node, TContext ctx)
            {
                owner.VisitDefFunDef(node, ctx);
            }
        
            protected override void BeforeChildren(SclDefFunDef node, TContext ctx)
            {
                owner.BeforeChildrenDefFunDef(node, ctx);
            }
                    
            protected override void AfterChildren(SclDefFunDef node, TContext ctx)
            {
                owner.AfterChildrenDefFunDef(node, ctx);
            }
                    
            protected override void EnterNode(SclDefFunDef node, TContext ctx)
            {
                owner.EnterNodeDefFunDef(node, ctx);
            }
                    
            protected override void ExitNode(SclDefFunDef node, TContext ctx)
            {
                owner.ExitNodeDefFunDef(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclDefPatVarDef. It forwards to the DefPatVarDef provider methods, not to
        /// the PatVarDefVal or PatVarDefVar methods used by the delegates near the end.
        /// </summary>
        private class DefPatVarDefDelegate: Zenletia.Common.Tools.AstDelegate<SclDefPatVarDef, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public DefPatVarDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            protected override void Visit(SclDefPatVarDef node, TContext ctx)
            {
                owner.VisitDefPatVarDef(node, ctx);
            }
        
            /// <summary>
            /// BeforeChildrenDefPatVarDef receives the node unchanged; this override does not look
            /// at the node's children.
            /// </summary>
            protected override void BeforeChildren(SclDefPatVarDef node, TContext ctx)
            {
                owner.BeforeChildrenDefPatVarDef(node, ctx);
            }
                    
            protected override void AfterChildren(SclDefPatVarDef node, TContext ctx)
            {
                owner.AfterChildrenDefPatVarDef(node, ctx);
            }
                    
            protected override void EnterNode(SclDefPatVarDef node, TContext ctx)
            {
                owner.EnterNodeDefPatVarDef(node, ctx);
            }
                    
            protected override void ExitNode(SclDefPatVarDef node, TContext ctx)
            {
                owner.ExitNodeDefPatVarDef(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclDefTmplDef; Tmpl is kept as it stands in both the node type and the
        /// provider method names.
        /// </summary>
        private class DefTmplDefDelegate: Zenletia.Common.Tools.AstDelegate<SclDefTmplDef, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public DefTmplDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            /// <summary>
            /// Forwards to VisitDefTmplDef with the same node and context, adding no logic.
            /// </summary>
            protected override void Visit(SclDefTmplDef node, TContext ctx)
            {
                owner.VisitDefTmplDef(node, ctx);
            }
        
            protected override void BeforeChildren(SclDefTmplDef node, TContext ctx)
            {
                owner.BeforeChildrenDefTmplDef(node, ctx);
            }
                    
            protected override void AfterChildren(SclDefTmplDef node, TContext ctx)
            {
                owner.AfterChildrenDefTmplDef(node, ctx);
            }
                    
            protected override void EnterNode(SclDefTmplDef node, TContext ctx)
            {
                owner.EnterNodeDefTmplDef(node, ctx);
            }
                    
            protected override void ExitNode(SclDefTmplDef node, TContext ctx)
            {
                owner.ExitNodeDefTmplDef(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclDefTypeDef, separate from DclTypeDclDelegate above; the two node types
        /// reach DefTypeDef and DclTypeDcl methods respectively.
        /// </summary>
        private class DefTypeDefDelegate: Zenletia.Common.Tools.AstDelegate<SclDefTypeDef, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public DefTypeDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            /// <summary>
            /// Visit with SclDefTypeDef gives VisitDefTypeDef.
            /// </summary>
            protected override void Visit(SclDefTypeDef node, TContext ctx)
            {
                owner.VisitDefTypeDef(node, ctx);
            }
        
            protected override void BeforeChildren(SclDefTypeDef node, TContext ctx)
            {
                owner.BeforeChildrenDefTypeDef(node, ctx);
            }
                    
            protected override void AfterChildren(SclDefTypeDef node, TContext ctx)
            {
                owner.AfterChildrenDefTypeDef(node, ctx);
            }
                    
            protected override void EnterNode(SclDefTypeDef node, TContext ctx)
            {
                owner.EnterNodeDefTypeDef(node, ctx);
            }
                    
            protected override void ExitNode(SclDefTypeDef node, TContext ctx)
            {
                owner.ExitNodeDefTypeDef(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclFunDefConstrBlock, the first of five FunDef-prefixed delegates
        /// (ConstrBlock, ConstrExpr, Block, Constr, Expr). Their names overlap heavily, so check
        /// the node type argument when changing one: each forwards only to the provider methods
        /// whose suffix matches its own node type.
        /// </summary>
        private class FunDefConstrBlockDelegate: Zenletia.Common.Tools.AstDelegate<SclFunDefConstrBlock, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public FunDefConstrBlockDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            /// <summary>
            /// Visit with SclFunDefConstrBlock gives VisitFunDefConstrBlock; the shorter
            /// FunDefConstr and FunDefBlock methods belong to other delegates.
            /// </summary>
            protected override void Visit(SclFunDefConstrBlock node, TContext ctx)
            {
                owner.VisitFunDefConstrBlock(node, ctx);
            }
        
            protected override void BeforeChildren(SclFunDefConstrBlock node, TContext ctx)
            {
                owner.BeforeChildrenFunDefConstrBlock(node, ctx);
            }
                    
            protected override void AfterChildren(SclFunDefConstrBlock node, TContext ctx)
            {
                owner.AfterChildrenFunDefConstrBlock(node, ctx);
            }
                    
            protected override void EnterNode(SclFunDefConstrBlock node, TContext ctx)
            {
                owner.EnterNodeFunDefConstrBlock(node, ctx);
            }
                    
            protected override void ExitNode(SclFunDefConstrBlock node, TContext ctx)
            {
                owner.ExitNodeFunDefConstrBlock(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclFunDefConstrExpr, routing to the FunDefConstrExpr provider methods.
        /// </summary>
        private class FunDefConstrExprDelegate: Zenletia.Common.Tools.AstDelegate<SclFunDefConstrExpr, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public FunDefConstrExprDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            protected override void Visit(SclFunDefConstrExpr node, TContext ctx)
            {
                owner.VisitFunDefConstrExpr(node, ctx);
            }
        
            /// <summary>
            /// BeforeChildrenFunDefConstrExpr is called with the node as received; this delegate
            /// neither filters nor reorders calls.
            /// </summary>
            protected override void BeforeChildren(SclFunDefConstrExpr node, TContext ctx)
            {
                owner.BeforeChildrenFunDefConstrExpr(node, ctx);
            }
                    
            protected override void AfterChildren(SclFunDefConstrExpr node, TContext ctx)
            {
                owner.AfterChildrenFunDefConstrExpr(node, ctx);
            }
                    
            protected override void EnterNode(SclFunDefConstrExpr node, TContext ctx)
            {
                owner.EnterNodeFunDefConstrExpr(node, ctx);
            }
                    
            protected override void ExitNode(SclFunDefConstrExpr node, TContext ctx)
            {
                owner.ExitNodeFunDefConstrExpr(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclFunDefBlock, routing to the FunDefBlock provider methods; it is distinct
        /// from FunDefConstrBlockDelegate above.
        /// </summary>
        private class FunDefBlockDelegate: Zenletia.Common.Tools.AstDelegate<SclFunDefBlock, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public FunDefBlockDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            /// <summary>
            /// Visit with SclFunDefBlock gives VisitFunDefBlock.
            /// </summary>
            protected override void Visit(SclFunDefBlock node, TContext ctx)
            {
                owner.VisitFunDefBlock(node, ctx);
            }
        
            protected override void BeforeChildren(SclFunDefBlock node, TContext ctx)
            {
                owner.BeforeChildrenFunDefBlock(node, ctx);
            }
                    
            protected override void AfterChildren(SclFunDefBlock node, TContext ctx)
            {
                owner.AfterChildrenFunDefBlock(node, ctx);
            }
                    
            protected override void EnterNode(SclFunDefBlock node, TContext ctx)
            {
                owner.EnterNodeFunDefBlock(node, ctx);
            }
                    
            protected override void ExitNode(SclFunDefBlock node, TContext ctx)
            {
                owner.ExitNodeFunDefBlock(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclFunDefConstr, forwarding to the FunDefConstr provider methods.
        /// </summary>
        private class FunDefConstrDelegate: Zenletia.Common.Tools.AstDelegate<SclFunDefConstr, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public FunDefConstrDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            protected override void Visit(SclFunDefConstr node, TContext ctx)
            {
                owner.VisitFunDefConstr(node, ctx);
            }
        
            protected override void BeforeChildren(SclFunDefConstr node, TContext ctx)
            {
                owner.BeforeChildrenFunDefConstr(node, ctx);
            }
                    
            protected override void AfterChildren(SclFunDefConstr node, TContext ctx)
            {
                owner.AfterChildrenFunDefConstr(node, ctx);
            }
                    
            /// <summary>
            /// EnterNodeFunDefConstr runs with the context shared across the walk, so values it
            /// leaves there are seen by later hooks that receive that same object.
            /// </summary>
            protected override void EnterNode(SclFunDefConstr node, TContext ctx)
            {
                owner.EnterNodeFunDefConstr(node, ctx);
            }
                    
            protected override void ExitNode(SclFunDefConstr node, TContext ctx)
            {
                owner.ExitNodeFunDefConstr(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclFunDefExpr, last of the FunDef group, forwarding to the FunDefExpr
        /// provider methods.
        /// </summary>
        private class FunDefExprDelegate: Zenletia.Common.Tools.AstDelegate<SclFunDefExpr, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public FunDefExprDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            /// <summary>
            /// Visit with SclFunDefExpr gives VisitFunDefExpr; FunDefConstrExpr nodes go to their
            /// own delegate instead.
            /// </summary>
            protected override void Visit(SclFunDefExpr node, TContext ctx)
            {
                owner.VisitFunDefExpr(node, ctx);
            }
        
            protected override void BeforeChildren(SclFunDefExpr node, TContext ctx)
            {
                owner.BeforeChildrenFunDefExpr(node, ctx);
            }
                    
            protected override void AfterChildren(SclFunDefExpr node, TContext ctx)
            {
                owner.AfterChildrenFunDefExpr(node, ctx);
            }
                    
            protected override void EnterNode(SclFunDefExpr node, TContext ctx)
            {
                owner.EnterNodeFunDefExpr(node, ctx);
            }
                    
            protected override void ExitNode(SclFunDefExpr node, TContext ctx)
            {
                owner.ExitNodeFunDefExpr(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclPatVarDefVal. It and the next class differ only in the final letter (Val
        /// versus Var) and call separate provider method sets.
        /// </summary>
        private class PatVarDefValDelegate: Zenletia.Common.Tools.AstDelegate<SclPatVarDefVal, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public PatVarDefValDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            /// <summary>
            /// Calls VisitPatVarDefVal; the matching hook in PatVarDefVarDelegate calls
            /// VisitPatVarDefVar.
            /// </summary>
            protected override void Visit(SclPatVarDefVal node, TContext ctx)
            {
                owner.VisitPatVarDefVal(node, ctx);
            }
        
            protected override void BeforeChildren(SclPatVarDefVal node, TContext ctx)
            {
                owner.BeforeChildrenPatVarDefVal(node, ctx);
            }
                    
            protected override void AfterChildren(SclPatVarDefVal node, TContext ctx)
            {
                owner.AfterChildrenPatVarDefVal(node, ctx);
            }
                    
            protected override void EnterNode(SclPatVarDefVal node, TContext ctx)
            {
                owner.EnterNodePatVarDefVal(node, ctx);
            }
                    
            protected override void ExitNode(SclPatVarDefVal node, TContext ctx)
            {
                owner.ExitNodePatVarDefVal(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclPatVarDefVar, routing to the PatVarDefVar provider methods.
        /// </summary>
        private class PatVarDefVarDelegate: Zenletia.Common.Tools.AstDelegate<SclPatVarDefVar, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public PatVarDefVarDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            protected override void Visit(SclPatVarDefVar node, TContext ctx)
            {
                owner.VisitPatVarDefVar(node, ctx);
            }
        
            /// <summary>
            /// BeforeChildrenPatVarDefVar receives the node untouched, like every forward here.
            /// </summary>
            protected override void BeforeChildren(SclPatVarDefVar node, TContext ctx)
            {
                owner.BeforeChildrenPatVarDefVar(node, ctx);
            }
                    
            protected override void AfterChildren(SclPatVarDefVar node, TContext ctx)
            {
                owner.AfterChildrenPatVarDefVar(node, ctx);
            }
                    
            protected override void EnterNode(SclPatVarDefVar node, TContext ctx)
            {
                owner.EnterNodePatVarDefVar(node, ctx);
            }
                    
            protected override void ExitNode(SclPatVarDefVar node, TContext ctx)
            {
                owner.ExitNodePatVarDefVar(node, ctx);
            }
        
        }
        
        /// <summary>
        /// Adapter for SclClassDef, forwarding its five hooks to the ClassDef provider methods.
        /// </summary>
        private class ClassDefDelegate: Zenletia.Common.Tools.AstDelegate<SclClassDef, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;
        
            public ClassDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            /// <summary>
            /// Visit with SclClassDef gives VisitClassDef. The provider is abstract, so this call
            /// reaches whatever a concrete provider makes of that method.
            /// </summary>
            protected override void Visit(SclClassDef node, TContext ctx)
            {
                owner.VisitClassDef(node, ctx);
            }
        
            protected override void BeforeChildren(SclClassDef node, TContext ctx)
            {
                owner.BeforeChildrenClassDef(node, ctx);
            }
                    
            protected override void AfterChildren(SclClassDef node, TContext ctx)
            {
                owner.AfterChildrenClassDef(node, ctx);
            }
                    
            protected override void EnterNode(SclClassDef node, TContext ctx)
            {
                owner.EnterNodeClassDef(node, ctx);
            }
                    
            protected override void ExitNode(SclClassDef node, TContext ctx)
            {
                owner.ExitNodeClassDef(node, ctx);
            }
        
        }
        
        private partial class ClassParentsDelegate: Zenletia.Common.Tools.AstDelegate<SclClassParents, TContext>
        {
            /// <summary>
            /// The provider reference for SclClassParents nodes, set once by the constructor below
            /// and used by each forward in this class.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;
        
            /// <summary>
            /// As elsewhere, the request goes to the base unchanged and the provider is stored as
            /// given.
            /// </summary>
            public ClassParentsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
        
            /// <summary>
            /// This class forwards Visit, BeforeChildren, AfterChildren and EnterNode for
            /// SclClassParents to the matching ClassParents provider methods.
            /// </summary>
            protected override void Visit(SclClassParents node, TContext ctx)
            {
                owner.VisitClassParents(node, ctx);
            }
        
            protected override void BeforeChildren(SclClassParents node, TContext ctx)
            {
                owner.BeforeChildrenClassParents(node, ctx);
            }
                    
            protected override void AfterChildren(SclClassParents node, TContext ctx)
            {
                owner.AfterChildrenClassParents(node, ctx);
            }
                    
            /// <summary>
            /// EnterNodeClassParents is the last forward in this class; like the others it passes
            /// the node and context straight through.
            /// </summary>
            protected override void EnterNode(SclClassParents node, TContext ctx)
            {
                owner.EnterNodeClassParents(node, ctx);
            }
        
        }
        
    }
    
}
