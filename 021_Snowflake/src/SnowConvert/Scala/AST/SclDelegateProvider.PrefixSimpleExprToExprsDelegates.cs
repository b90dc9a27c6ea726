/*
 * Routes traversal callbacks for a group of Scala syntax-tree node types to the enclosing
 * SclDelegateProvider. Each nested delegate derives from AstDelegate for one node type and keeps a
 * reference to a provider. Its hook overrides call the provider method named after the hook and
 * the node type, passing the node and the context through unchanged. The delegates hold no state
 * besides that reference, so anything a traversal records must go into the context or the
 * provider. PrefixSimpleExprDelegate and ExprsDelegate are declared partial: this file gives the
 * first only hook overrides and the second only its owner field.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;


using Snowflake.SnowConvert.Scala.AST;
namespace Snowflake.SnowConvert.Scala.AST
{
public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    #region Private Delegate classes
    
    private partial class PrefixSimpleExprDelegate : AstDelegate<SclPrefixSimpleExpr, TContext>
    {
        /// <summary>
        /// Hands the SclPrefixSimpleExpr node and the context to BeforeChildrenPrefixSimpleExpr
        /// without inspecting either, so any rule for this hook on this node type lives in the
        /// provider.
        /// </summary>
        protected override void BeforeChildren(SclPrefixSimpleExpr node, TContext ctx)
        {
            owner.BeforeChildrenPrefixSimpleExpr(node, ctx);
        }
        
        /// <summary>
        /// Adds nothing of its own. AfterChildrenPrefixSimpleExpr receives exactly the arguments
        /// this override got, and its void result means nothing comes back through the delegate.
        /// </summary>
        protected override void AfterChildren(SclPrefixSimpleExpr node, TContext ctx)
        {
            owner.AfterChildrenPrefixSimpleExpr(node, ctx);
        }
        
        /// <summary>
        /// EnterNode and ExitNode are bound by direct calls to EnterNodePrefixSimpleExpr and
        /// ExitNodePrefixSimpleExpr, not by reflection. Renaming either provider method breaks the
        /// build here until these calls are updated.
        /// </summary>
        protected override void EnterNode(SclPrefixSimpleExpr node, TContext ctx)
        {
            owner.EnterNodePrefixSimpleExpr(node, ctx);
        }
        
        protected override void ExitNode(SclPrefixSimpleExpr node, TContext ctx)
        {
            owner.ExitNodePrefixSimpleExpr(node, ctx);
        }
    }

    /// <summary>
    /// Binds SclPattern1Id nodes to the provider. The AstDelegate type argument fixes the node
    /// type, so each override receives an SclPattern1Id already typed and needs no cast.
    /// </summary>
    private class Pattern1IdDelegate : AstDelegate<SclPattern1Id, TContext>
    {
        /// <summary>
        /// Readonly, so the delegate stays tied to the provider it was given at construction.
        /// Because this is a nested class, it may call even the provider's non-public members
        /// through this reference.
        /// </summary>
        private readonly SclDelegateProvider<TContext> owner;
        
        /// <summary>
        /// The VisitorRequest goes to the AstDelegate base constructor and is not kept here. owner
        /// is stored without a null check, so a null provider shows up only as a
        /// NullReferenceException on the first hook call.
        /// </summary>
        public Pattern1IdDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Example: a Visit call on an SclPattern1Id n with context c becomes
        /// owner.VisitPattern1Id(n, c). The call returns nothing, so any result must be stored in c
        /// or in the provider.
        /// </summary>
        protected override void Visit(SclPattern1Id node, TContext ctx)
        {
            owner.VisitPattern1Id(node, ctx);
        }
        
        protected override void BeforeChildren(SclPattern1Id node, TContext ctx)
        {
            owner.BeforeChildrenPattern1Id(node, ctx);
        }
        
        protected override void AfterChildren(SclPattern1Id node, TContext ctx)
        {
            owner.AfterChildrenPattern1Id(node, ctx);
        }
        
        protected override void EnterNode(SclPattern1Id node, TContext ctx)
        {
            owner.EnterNodePattern1Id(node, ctx);
        }
        
        protected override void ExitNode(SclPattern1Id node, TContext ctx)
        {
            owner.ExitNodePattern1Id(node, ctx);
        }
    }

    /// <summary>
    /// Same forwarding shape as Pattern1IdDelegate, bound to SclPattern1Pattern2. Each of its five
    /// overrides calls the provider method whose name is the hook name followed by
    /// Pattern1Pattern2.
    /// </summary>
    private class Pattern1Pattern2Delegate : AstDelegate<SclPattern1Pattern2, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        /// <summary>
        /// base(request) runs before owner is assigned, as C# always orders it. Anything the base
        /// constructor triggers cannot rely on owner being set yet.
        /// </summary>
        public Pattern1Pattern2Delegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node reaches VisitPattern1Pattern2 unchanged; the delegate does no filtering, so the
        /// provider sees every SclPattern1Pattern2 this hook is called for.
        /// </summary>
        protected override void Visit(SclPattern1Pattern2 node, TContext ctx)
        {
            owner.VisitPattern1Pattern2(node, ctx);
        }
        
        protected override void BeforeChildren(SclPattern1Pattern2 node, TContext ctx)
        {
            owner.BeforeChildrenPattern1Pattern2(node, ctx);
        }
        
        protected override void AfterChildren(SclPattern1Pattern2 node, TContext ctx)
        {
            owner.AfterChildrenPattern1Pattern2(node, ctx);
        }
        
        /// <summary>
        /// Enter and exit are forwarded separately and the delegate keeps no record between them.
        /// Work opened in EnterNodePattern1Pattern2 must be closed by the provider itself, for
        /// example in ExitNodePattern1Pattern2.
        /// </summary>
        protected override void EnterNode(SclPattern1Pattern2 node, TContext ctx)
        {
            owner.EnterNodePattern1Pattern2(node, ctx);
        }
        
        protected override void ExitNode(SclPattern1Pattern2 node, TContext ctx)
        {
            owner.ExitNodePattern1Pattern2(node, ctx);
        }
    }

    /// <summary>
    /// Routes SclPattern1Underscore nodes to the provider's Pattern1Underscore methods. Each
    /// underscore-named node type in this file has its own delegate and its own provider methods,
    /// so the provider can handle them apart.
    /// </summary>
    private class Pattern1UnderscoreDelegate : AstDelegate<SclPattern1Underscore, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public Pattern1UnderscoreDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Trace: Visit(n, c) on an SclPattern1Underscore calls owner.VisitPattern1Underscore(n,
        /// c). The same n and c reach the other four hooks whenever the traversal calls them.
        /// </summary>
        protected override void Visit(SclPattern1Underscore node, TContext ctx)
        {
            owner.VisitPattern1Underscore(node, ctx);
        }
        
        protected override void BeforeChildren(SclPattern1Underscore node, TContext ctx)
        {
            owner.BeforeChildrenPattern1Underscore(node, ctx);
        }
        
        protected override void AfterChildren(SclPattern1Underscore node, TContext ctx)
        {
            owner.AfterChildrenPattern1Underscore(node, ctx);
        }
        
        protected override void EnterNode(SclPattern1Underscore node, TContext ctx)
        {
            owner.EnterNodePattern1Underscore(node, ctx);
        }
        
        protected override void ExitNode(SclPattern1Underscore node, TContext ctx)
        {
            owner.ExitNodePattern1Underscore(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclPattern2Id to its own provider methods. It is a separate node type from
    /// SclPattern1Id, and the two never share a hook in these delegates.
    /// </summary>
    private class Pattern2IdDelegate : AstDelegate<SclPattern2Id, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        /// <summary>
        /// No validation happens here: the constructor only chains the request to the base and
        /// records the provider.
        /// </summary>
        public Pattern2IdDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// VisitPattern2Id receives the node as typed by AstDelegate&lt;SclPattern2Id,
        /// TContext&gt;, so the provider method gets the exact node type rather than a general
        /// node.
        /// </summary>
        protected override void Visit(SclPattern2Id node, TContext ctx)
        {
            owner.VisitPattern2Id(node, ctx);
        }
        
        protected override void BeforeChildren(SclPattern2Id node, TContext ctx)
        {
            owner.BeforeChildrenPattern2Id(node, ctx);
        }
        
        protected override void AfterChildren(SclPattern2Id node, TContext ctx)
        {
            owner.AfterChildrenPattern2Id(node, ctx);
        }
        
        protected override void EnterNode(SclPattern2Id node, TContext ctx)
        {
            owner.EnterNodePattern2Id(node, ctx);
        }
        
        protected override void ExitNode(SclPattern2Id node, TContext ctx)
        {
            owner.ExitNodePattern2Id(node, ctx);
        }
    }

    /// <summary>
    /// Forwards hooks for SclPattern2Pattern3 nodes. Like every other delegate in this file with a
    /// constructor, it overrides Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode.
    /// </summary>
    private class Pattern2Pattern3Delegate : AstDelegate<SclPattern2Pattern3, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public Pattern2Pattern3Delegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclPattern2Pattern3 node, TContext ctx)
        {
            owner.VisitPattern2Pattern3(node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren and AfterChildren go to separate provider methods, so the provider can
        /// act on either side of the pair without the delegate tracking which side it is on.
        /// </summary>
        protected override void BeforeChildren(SclPattern2Pattern3 node, TContext ctx)
        {
            owner.BeforeChildrenPattern2Pattern3(node, ctx);
        }
        
        protected override void AfterChildren(SclPattern2Pattern3 node, TContext ctx)
        {
            owner.AfterChildrenPattern2Pattern3(node, ctx);
        }
        
        protected override void EnterNode(SclPattern2Pattern3 node, TContext ctx)
        {
            owner.EnterNodePattern2Pattern3(node, ctx);
        }
        
        protected override void ExitNode(SclPattern2Pattern3 node, TContext ctx)
        {
            owner.ExitNodePattern2Pattern3(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SclIdSimplePattern nodes. Each override is a single call, so stepping into any
    /// hook leads straight to the provider method named in it.
    /// </summary>
    private class IdSimplePatternDelegate : AstDelegate<SclIdSimplePattern, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public IdSimplePatternDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node and the context are passed as received. A null node would be handed on as-is,
        /// since nothing here tests it.
        /// </summary>
        protected override void Visit(SclIdSimplePattern node, TContext ctx)
        {
            owner.VisitIdSimplePattern(node, ctx);
        }
        
        protected override void BeforeChildren(SclIdSimplePattern node, TContext ctx)
        {
            owner.BeforeChildrenIdSimplePattern(node, ctx);
        }
        
        protected override void AfterChildren(SclIdSimplePattern node, TContext ctx)
        {
            owner.AfterChildrenIdSimplePattern(node, ctx);
        }
        
        protected override void EnterNode(SclIdSimplePattern node, TContext ctx)
        {
            owner.EnterNodeIdSimplePattern(node, ctx);
        }
        
        protected override void ExitNode(SclIdSimplePattern node, TContext ctx)
        {
            owner.ExitNodeIdSimplePattern(node, ctx);
        }
    }

    /// <summary>
    /// Handles SclPattern3 nodes. Only the provider reference is stored and the node arrives as an
    /// argument to every hook, so one instance can serve any number of nodes.
    /// </summary>
    private class Pattern3Delegate : AstDelegate<SclPattern3, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public Pattern3Delegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// With two SclPattern3 nodes visited in turn, VisitPattern3 runs twice, once per node, and
        /// both calls go through the same owner.
        /// </summary>
        protected override void Visit(SclPattern3 node, TContext ctx)
        {
            owner.VisitPattern3(node, ctx);
        }
        
        protected override void BeforeChildren(SclPattern3 node, TContext ctx)
        {
            owner.BeforeChildrenPattern3(node, ctx);
        }
        
        protected override void AfterChildren(SclPattern3 node, TContext ctx)
        {
            owner.AfterChildrenPattern3(node, ctx);
        }
        
        protected override void EnterNode(SclPattern3 node, TContext ctx)
        {
            owner.EnterNodePattern3(node, ctx);
        }
        
        protected override void ExitNode(SclPattern3 node, TContext ctx)
        {
            owner.ExitNodePattern3(node, ctx);
        }
    }

    /// <summary>
    /// Binds SclPatternsPattern. PatternsWildcard, CommaPatterns and PatternsComma below each have
    /// their own node type and provider methods, so changing one group leaves the others untouched.
    /// </summary>
    private class PatternsPatternDelegate : AstDelegate<SclPatternsPattern, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public PatternsPatternDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitPatternsPattern with the untouched node and context; the delegate
        /// itself has no effect on the traversal.
        /// </summary>
        protected override void Visit(SclPatternsPattern node, TContext ctx)
        {
            owner.VisitPatternsPattern(node, ctx);
        }
        
        protected override void BeforeChildren(SclPatternsPattern node, TContext ctx)
        {
            owner.BeforeChildrenPatternsPattern(node, ctx);
        }
        
        protected override void AfterChildren(SclPatternsPattern node, TContext ctx)
        {
            owner.AfterChildrenPatternsPattern(node, ctx);
        }
        
        protected override void EnterNode(SclPatternsPattern node, TContext ctx)
        {
            owner.EnterNodePatternsPattern(node, ctx);
        }
        
        protected override void ExitNode(SclPatternsPattern node, TContext ctx)
        {
            owner.ExitNodePatternsPattern(node, ctx);
        }
    }

    /// <summary>
    /// Routes SclPatternsWildcard nodes to the PatternsWildcard group of provider methods, kept
    /// apart from the wildcard forms of the simple-pattern node types further down.
    /// </summary>
    private class PatternsWildcardDelegate : AstDelegate<SclPatternsWildcard, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public PatternsWildcardDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclPatternsWildcard node, TContext ctx)
        {
            owner.VisitPatternsWildcard(node, ctx);
        }
        
        protected override void BeforeChildren(SclPatternsWildcard node, TContext ctx)
        {
            owner.BeforeChildrenPatternsWildcard(node, ctx);
        }
        
        protected override void AfterChildren(SclPatternsWildcard node, TContext ctx)
        {
            owner.AfterChildrenPatternsWildcard(node, ctx);
        }
        
        /// <summary>
        /// EnterNodePatternsWildcard gets the same node and context as the other hooks; the order
        /// in which the hooks are called is set by the AstDelegate base, not here.
        /// </summary>
        protected override void EnterNode(SclPatternsWildcard node, TContext ctx)
        {
            owner.EnterNodePatternsWildcard(node, ctx);
        }
        
        protected override void ExitNode(SclPatternsWildcard node, TContext ctx)
        {
            owner.ExitNodePatternsWildcard(node, ctx);
        }
    }

    /// <summary>
    /// Forwards hooks for SclCommaPatterns, a different node type from SclPatternsComma handled
    /// below. The word order in the name decides which provider methods run, so the two are easy to
    /// confuse when wiring new behaviour.
    /// </summary>
    private class CommaPatternsDelegate : AstDelegate<SclCommaPatterns, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public CommaPatternsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Calls VisitCommaPatterns, not VisitPatternsComma; swapping the two names would send
        /// these nodes to the other type's provider method only if the parameter types allowed it.
        /// </summary>
        protected override void Visit(SclCommaPatterns node, TContext ctx)
        {
            owner.VisitCommaPatterns(node, ctx);
        }
        
        protected override void BeforeChildren(SclCommaPatterns node, TContext ctx)
        {
            owner.BeforeChildrenCommaPatterns(node, ctx);
        }
        
        protected override void AfterChildren(SclCommaPatterns node, TContext ctx)
        {
            owner.AfterChildrenCommaPatterns(node, ctx);
        }
        
        protected override void EnterNode(SclCommaPatterns node, TContext ctx)
        {
            owner.EnterNodeCommaPatterns(node, ctx);
        }
        
        protected override void ExitNode(SclCommaPatterns node, TContext ctx)
        {
            owner.ExitNodeCommaPatterns(node, ctx);
        }
    }

    /// <summary>
    /// Sends SclIdAt nodes to the provider's IdAt methods with the same five-hook forwarding as its
    /// neighbours.
    /// </summary>
    private class IdAtDelegate : AstDelegate<SclIdAt, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public IdAtDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Trace: Visit(n, c) with n an SclIdAt becomes owner.VisitIdAt(n, c); the delegate adds no
        /// step before or after the call.
        /// </summary>
        protected override void Visit(SclIdAt node, TContext ctx)
        {
            owner.VisitIdAt(node, ctx);
        }
        
        protected override void BeforeChildren(SclIdAt node, TContext ctx)
        {
            owner.BeforeChildrenIdAt(node, ctx);
        }
        
        protected override void AfterChildren(SclIdAt node, TContext ctx)
        {
            owner.AfterChildrenIdAt(node, ctx);
        }
        
        protected override void EnterNode(SclIdAt node, TContext ctx)
        {
            owner.EnterNodeIdAt(node, ctx);
        }
        
        protected override void ExitNode(SclIdAt node, TContext ctx)
        {
            owner.ExitNodeIdAt(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SclPattern itself. Its hooks map one-to-one onto VisitPattern,
    /// BeforeChildrenPattern, AfterChildrenPattern, EnterNodePattern and ExitNodePattern on the
    /// provider.
    /// </summary>
    private class PatternDelegate : AstDelegate<SclPattern, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public PatternDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Only SclPattern nodes arrive here, since the base class's type argument fixes the node
        /// type. Node types whose names merely contain Pattern are served by their own delegates.
        /// </summary>
        protected override void Visit(SclPattern node, TContext ctx)
        {
            owner.VisitPattern(node, ctx);
        }
        
        protected override void BeforeChildren(SclPattern node, TContext ctx)
        {
            owner.BeforeChildrenPattern(node, ctx);
        }
        
        protected override void AfterChildren(SclPattern node, TContext ctx)
        {
            owner.AfterChildrenPattern(node, ctx);
        }
        
        protected override void EnterNode(SclPattern node, TContext ctx)
        {
            owner.EnterNodePattern(node, ctx);
        }
        
        protected override void ExitNode(SclPattern node, TContext ctx)
        {
            owner.ExitNodePattern(node, ctx);
        }
    }

    /// <summary>
    /// Routes SclPatternsComma nodes to the PatternsComma provider methods, separate from the
    /// CommaPatterns group above.
    /// </summary>
    private class PatternsCommaDelegate : AstDelegate<SclPatternsComma, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public PatternsCommaDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclPatternsComma node, TContext ctx)
        {
            owner.VisitPatternsComma(node, ctx);
        }
        
        protected override void BeforeChildren(SclPatternsComma node, TContext ctx)
        {
            owner.BeforeChildrenPatternsComma(node, ctx);
        }
        
        protected override void AfterChildren(SclPatternsComma node, TContext ctx)
        {
            owner.AfterChildrenPatternsComma(node, ctx);
        }
        
        protected override void EnterNode(SclPatternsComma node, TContext ctx)
        {
            owner.EnterNodePatternsComma(node, ctx);
        }
        
        protected override void ExitNode(SclPatternsComma node, TContext ctx)
        {
            owner.ExitNodePatternsComma(node, ctx);
        }
    }

    /// <summary>
    /// Binds SclSimplePatternLiteral to its provider methods. As with every other delegate here,
    /// nothing beyond the node and the context is passed on.
    /// </summary>
    private class SimplePatternLiteralDelegate : AstDelegate<SclSimplePatternLiteral, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public SimplePatternLiteralDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// VisitSimplePatternLiteral receives the literal-pattern node unchanged; any reading of
        /// its value happens in the provider.
        /// </summary>
        protected override void Visit(SclSimplePatternLiteral node, TContext ctx)
        {
            owner.VisitSimplePatternLiteral(node, ctx);
        }
        
        protected override void BeforeChildren(SclSimplePatternLiteral node, TContext ctx)
        {
            owner.BeforeChildrenSimplePatternLiteral(node, ctx);
        }
        
        protected override void AfterChildren(SclSimplePatternLiteral node, TContext ctx)
        {
            owner.AfterChildrenSimplePatternLiteral(node, ctx);
        }
        
        protected override void EnterNode(SclSimplePatternLiteral node, TContext ctx)
        {
            owner.EnterNodeSimplePatternLiteral(node, ctx);
        }
        
        protected override void ExitNode(SclSimplePatternLiteral node, TContext ctx)
        {
            owner.ExitNodeSimplePatternLiteral(node, ctx);
        }
    }

    /// <summary>
    /// Forwards hooks for SclSimplePatternPatterns, named with Patterns after SimplePattern and
    /// distinct from SclPatternsPattern above.
    /// </summary>
    private class SimplePatternPatternsDelegate : AstDelegate<SclSimplePatternPatterns, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public SimplePatternPatternsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclSimplePatternPatterns node, TContext ctx)
        {
            owner.VisitSimplePatternPatterns(node, ctx);
        }
        
        protected override void BeforeChildren(SclSimplePatternPatterns node, TContext ctx)
        {
            owner.BeforeChildrenSimplePatternPatterns(node, ctx);
        }
        
        protected override void AfterChildren(SclSimplePatternPatterns node, TContext ctx)
        {
            owner.AfterChildrenSimplePatternPatterns(node, ctx);
        }
        
        protected override void EnterNode(SclSimplePatternPatterns node, TContext ctx)
        {
            owner.EnterNodeSimplePatternPatterns(node, ctx);
        }
        
        protected override void ExitNode(SclSimplePatternPatterns node, TContext ctx)
        {
            owner.ExitNodeSimplePatternPatterns(node, ctx);
        }
    }

    /// <summary>
    /// First of three StableId delegates. SimplePatternStableId, SimplePatternStableIdPatterns and
    /// SimplePatternStableIdPatternsWildcard each have their own method set, so a provider that
    /// wants to treat them alike must do so in all three sets.
    /// </summary>
    private class SimplePatternStableIdDelegate : AstDelegate<SclSimplePatternStableId, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public SimplePatternStableIdDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Calls VisitSimplePatternStableId; the Patterns and PatternsWildcard variants below never
        /// reach this method through these delegates.
        /// </summary>
        protected override void Visit(SclSimplePatternStableId node, TContext ctx)
        {
            owner.VisitSimplePatternStableId(node, ctx);
        }
        
        protected override void BeforeChildren(SclSimplePatternStableId node, TContext ctx)
        {
            owner.BeforeChildrenSimplePatternStableId(node, ctx);
        }
        
        protected override void AfterChildren(SclSimplePatternStableId node, TContext ctx)
        {
            owner.AfterChildrenSimplePatternStableId(node, ctx);
        }
        
        protected override void EnterNode(SclSimplePatternStableId node, TContext ctx)
        {
            owner.EnterNodeSimplePatternStableId(node, ctx);
        }
        
        protected override void ExitNode(SclSimplePatternStableId node, TContext ctx)
        {
            owner.ExitNodeSimplePatternStableId(node, ctx);
        }
    }

    /// <summary>
    /// Second StableId delegate, bound to SclSimplePatternStableIdPatterns, forwarding to methods
    /// ending in SimplePatternStableIdPatterns.
    /// </summary>
    private class SimplePatternStableIdPatternsDelegate : AstDelegate<SclSimplePatternStableIdPatterns, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public SimplePatternStableIdPatternsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclSimplePatternStableIdPatterns node, TContext ctx)
        {
            owner.VisitSimplePatternStableIdPatterns(node, ctx);
        }
        
        protected override void BeforeChildren(SclSimplePatternStableIdPatterns node, TContext ctx)
        {
            owner.BeforeChildrenSimplePatternStableIdPatterns(node, ctx);
        }
        
        protected override void AfterChildren(SclSimplePatternStableIdPatterns node, TContext ctx)
        {
            owner.AfterChildrenSimplePatternStableIdPatterns(node, ctx);
        }
        
        protected override void EnterNode(SclSimplePatternStableIdPatterns node, TContext ctx)
        {
            owner.EnterNodeSimplePatternStableIdPatterns(node, ctx);
        }
        
        protected override void ExitNode(SclSimplePatternStableIdPatterns node, TContext ctx)
        {
            owner.ExitNodeSimplePatternStableIdPatterns(node, ctx);
        }
    }

    /// <summary>
    /// Third StableId delegate, for SclSimplePatternStableIdPatternsWildcard. Its provider method
    /// names are the longest in this file and must match exactly for these calls to compile.
    /// </summary>
    private class SimplePatternStableIdPatternsWildcardDelegate : AstDelegate<SclSimplePatternStableIdPatternsWildcard, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public SimplePatternStableIdPatternsWildcardDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclSimplePatternStableIdPatternsWildcard node, TContext ctx)
        {
            owner.VisitSimplePatternStableIdPatternsWildcard(node, ctx);
        }
        
        protected override void BeforeChildren(SclSimplePatternStableIdPatternsWildcard node, TContext ctx)
        {
            owner.BeforeChildrenSimplePatternStableIdPatternsWildcard(node, ctx);
        }
        
        protected override void AfterChildren(SclSimplePatternStableIdPatternsWildcard node, TContext ctx)
        {
            owner.AfterChildrenSimplePatternStableIdPatternsWildcard(node, ctx);
        }
        
        protected override void EnterNode(SclSimplePatternStableIdPatternsWildcard node, TContext ctx)
        {
            owner.EnterNodeSimplePatternStableIdPatternsWildcard(node, ctx);
        }
        
        protected override void ExitNode(SclSimplePatternStableIdPatternsWildcard node, TContext ctx)
        {
            owner.ExitNodeSimplePatternStableIdPatternsWildcard(node, ctx);
        }
    }

    /// <summary>
    /// Routes SclSimplePatternUnderscore nodes, a different type from SclPattern1Underscore above,
    /// to their own SimplePatternUnderscore methods.
    /// </summary>
    private class SimplePatternUnderscoreDelegate : AstDelegate<SclSimplePatternUnderscore, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public SimplePatternUnderscoreDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Trace: Visit(n, c) on an SclSimplePatternUnderscore becomes
        /// owner.VisitSimplePatternUnderscore(n, c), never VisitPattern1Underscore.
        /// </summary>
        protected override void Visit(SclSimplePatternUnderscore node, TContext ctx)
        {
            owner.VisitSimplePatternUnderscore(node, ctx);
        }
        
        protected override void BeforeChildren(SclSimplePatternUnderscore node, TContext ctx)
        {
            owner.BeforeChildrenSimplePatternUnderscore(node, ctx);
        }
        
        protected override void AfterChildren(SclSimplePatternUnderscore node, TContext ctx)
        {
            owner.AfterChildrenSimplePatternUnderscore(node, ctx);
        }
        
        protected override void EnterNode(SclSimplePatternUnderscore node, TContext ctx)
        {
            owner.EnterNodeSimplePatternUnderscore(node, ctx);
        }
        
        protected override void ExitNode(SclSimplePatternUnderscore node, TContext ctx)
        {
            owner.ExitNodeSimplePatternUnderscore(node, ctx);
        }
    }

    /// <summary>
    /// First of four ResultExpr delegates; this one binds SclResultExprBlockBindings to the
    /// ResultExprBlockBindings provider methods.
    /// </summary>
    private class ResultExprBlockBindingsDelegate : AstDelegate<SclResultExprBlockBindings, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public ResultExprBlockBindingsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclResultExprBlockBindings node, TContext ctx)
        {
            owner.VisitResultExprBlockBindings(node, ctx);
        }
        
        protected override void BeforeChildren(SclResultExprBlockBindings node, TContext ctx)
        {
            owner.BeforeChildrenResultExprBlockBindings(node, ctx);
        }
        
        protected override void AfterChildren(SclResultExprBlockBindings node, TContext ctx)
        {
            owner.AfterChildrenResultExprBlockBindings(node, ctx);
        }
        
        protected override void EnterNode(SclResultExprBlockBindings node, TContext ctx)
        {
            owner.EnterNodeResultExprBlockBindings(node, ctx);
        }
        
        protected override void ExitNode(SclResultExprBlockBindings node, TContext ctx)
        {
            owner.ExitNodeResultExprBlockBindings(node, ctx);
        }
    }

    /// <summary>
    /// Binds SclResultExprBlockCompoundTypeId. Its underscore counterpart below is a separate node
    /// type with separate provider methods.
    /// </summary>
    private class ResultExprBlockCompoundTypeIdDelegate : AstDelegate<SclResultExprBlockCompoundTypeId, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public ResultExprBlockCompoundTypeIdDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclResultExprBlockCompoundTypeId node, TContext ctx)
        {
            owner.VisitResultExprBlockCompoundTypeId(node, ctx);
        }
        
        protected override void BeforeChildren(SclResultExprBlockCompoundTypeId node, TContext ctx)
        {
            owner.BeforeChildrenResultExprBlockCompoundTypeId(node, ctx);
        }
        
        protected override void AfterChildren(SclResultExprBlockCompoundTypeId node, TContext ctx)
        {
            owner.AfterChildrenResultExprBlockCompoundTypeId(node, ctx);
        }
        
        protected override void EnterNode(SclResultExprBlockCompoundTypeId node, TContext ctx)
        {
            owner.EnterNodeResultExprBlockCompoundTypeId(node, ctx);
        }
        
        protected override void ExitNode(SclResultExprBlockCompoundTypeId node, TContext ctx)
        {
            owner.ExitNodeResultExprBlockCompoundTypeId(node, ctx);
        }
    }

    /// <summary>
    /// Forwards hooks for SclResultExprBlockCompoundTypeUnderscore to the provider methods with
    /// that suffix.
    /// </summary>
    private class ResultExprBlockCompoundTypeUnderscoreDelegate : AstDelegate<SclResultExprBlockCompoundTypeUnderscore, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public ResultExprBlockCompoundTypeUnderscoreDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclResultExprBlockCompoundTypeUnderscore node, TContext ctx)
        {
            owner.VisitResultExprBlockCompoundTypeUnderscore(node, ctx);
        }
        
        protected override void BeforeChildren(SclResultExprBlockCompoundTypeUnderscore node, TContext ctx)
        {
            owner.BeforeChildrenResultExprBlockCompoundTypeUnderscore(node, ctx);
        }
        
        protected override void AfterChildren(SclResultExprBlockCompoundTypeUnderscore node, TContext ctx)
        {
            owner.AfterChildrenResultExprBlockCompoundTypeUnderscore(node, ctx);
        }
        
        protected override void EnterNode(SclResultExprBlockCompoundTypeUnderscore node, TContext ctx)
        {
            owner.EnterNodeResultExprBlockCompoundTypeUnderscore(node, ctx);
        }
        
        protected override void ExitNode(SclResultExprBlockCompoundTypeUnderscore node, TContext ctx)
        {
            owner.ExitNodeResultExprBlockCompoundTypeUnderscore(node, ctx);
        }
    }

    /// <summary>
    /// Last of the ResultExpr group, bound to SclResultExprExpr1; each hook forwards to the
    /// provider method ending in ResultExprExpr1.
    /// </summary>
    private class ResultExprExpr1Delegate : AstDelegate<SclResultExprExpr1, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public ResultExprExpr1Delegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclResultExprExpr1 node, TContext ctx)
        {
            owner.VisitResultExprExpr1(node, ctx);
        }
        
        protected override void BeforeChildren(SclResultExprExpr1 node, TContext ctx)
        {
            owner.BeforeChildrenResultExprExpr1(node, ctx);
        }
        
        protected override void AfterChildren(SclResultExprExpr1 node, TContext ctx)
        {
            owner.AfterChildrenResultExprExpr1(node, ctx);
        }
        
        protected override void EnterNode(SclResultExprExpr1 node, TContext ctx)
        {
            owner.EnterNodeResultExprExpr1(node, ctx);
        }
        
        protected override void ExitNode(SclResultExprExpr1 node, TContext ctx)
        {
            owner.ExitNodeResultExprExpr1(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SclBlock nodes. Like the others it is private, so only code inside
    /// SclDelegateProvider can create it.
    /// </summary>
    private class BlockDelegate : AstDelegate<SclBlock, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public BlockDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// VisitBlock receives the block node and the context unchanged; whatever the provider does
        /// with the block's contents happens in that method.
        /// </summary>
        protected override void Visit(SclBlock node, TContext ctx)
        {
            owner.VisitBlock(node, ctx);
        }
        
        protected override void BeforeChildren(SclBlock node, TContext ctx)
        {
            owner.BeforeChildrenBlock(node, ctx);
        }
        
        protected override void AfterChildren(SclBlock node, TContext ctx)
        {
            owner.AfterChildrenBlock(node, ctx);
        }
        
        protected override void EnterNode(SclBlock node, TContext ctx)
        {
            owner.EnterNodeBlock(node, ctx);
        }
        
        protected override void ExitNode(SclBlock node, TContext ctx)
        {
            owner.ExitNodeBlock(node, ctx);
        }
    }

    /// <summary>
    /// Binds SclCaseClause, the single-clause node type. SclCaseClauses gets its own delegate next,
    /// so single and plural forms reach different provider methods.
    /// </summary>
    private class CaseClauseDelegate : AstDelegate<SclCaseClause, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public CaseClauseDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Trace: Visit(n, c) on one SclCaseClause becomes owner.VisitCaseClause(n, c), never
        /// VisitCaseClauses.
        /// </summary>
        protected override void Visit(SclCaseClause node, TContext ctx)
        {
            owner.VisitCaseClause(node, ctx);
        }
        
        protected override void BeforeChildren(SclCaseClause node, TContext ctx)
        {
            owner.BeforeChildrenCaseClause(node, ctx);
        }
        
        protected override void AfterChildren(SclCaseClause node, TContext ctx)
        {
            owner.AfterChildrenCaseClause(node, ctx);
        }
        
        protected override void EnterNode(SclCaseClause node, TContext ctx)
        {
            owner.EnterNodeCaseClause(node, ctx);
        }
        
        protected override void ExitNode(SclCaseClause node, TContext ctx)
        {
            owner.ExitNodeCaseClause(node, ctx);
        }
    }

    /// <summary>
    /// Routes SclCaseClauses nodes to the CaseClauses provider methods, apart from the
    /// single-clause delegate above.
    /// </summary>
    private class CaseClausesDelegate : AstDelegate<SclCaseClauses, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public CaseClausesDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclCaseClauses node, TContext ctx)
        {
            owner.VisitCaseClauses(node, ctx);
        }
        
        protected override void BeforeChildren(SclCaseClauses node, TContext ctx)
        {
            owner.BeforeChildrenCaseClauses(node, ctx);
        }
        
        protected override void AfterChildren(SclCaseClauses node, TContext ctx)
        {
            owner.AfterChildrenCaseClauses(node, ctx);
        }
        
        protected override void EnterNode(SclCaseClauses node, TContext ctx)
        {
            owner.EnterNodeCaseClauses(node, ctx);
        }
        
        protected override void ExitNode(SclCaseClauses node, TContext ctx)
        {
            owner.ExitNodeCaseClauses(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for SclEnumerators nodes to the provider methods ending in
    /// Enumerators.
    /// </summary>
    private class EnumeratorsDelegate : AstDelegate<SclEnumerators, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;
        
        public EnumeratorsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// As in the other Visit overrides, the provider's VisitEnumerators result is void, so the
        /// delegate passes nothing back to the traversal.
        /// </summary>
        protected override void Visit(SclEnumerators node, TContext ctx)
        {
            owner.VisitEnumerators(node, ctx);
        }
        
        protected override void BeforeChildren(SclEnumerators node, TContext ctx)
        {
            owner.BeforeChildrenEnumerators(node, ctx);
        }
        
        protected override void AfterChildren(SclEnumerators node, TContext ctx)
        {
            owner.AfterChildrenEnumerators(node, ctx);
        }
        
        protected override void EnterNode(SclEnumerators node, TContext ctx)
        {
            owner.EnterNodeEnumerators(node, ctx);
        }
        
        protected override void ExitNode(SclEnumerators node, TContext ctx)
        {
            owner.ExitNodeEnumerators(node, ctx);
        }
    }

    private partial class ExprsDelegate : AstDelegate<SclExprs, TContext>
    {
        /// <summary>
        /// Holds the provider for ExprsDelegate. Being readonly, it can be assigned only in a
        /// constructor or field initializer of this partial class.
        /// </summary>
        private readonly SclDelegateProvider<TContext> owner;
    }
    #endregion
}
}
