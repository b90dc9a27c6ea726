/*
 * Routes tree-walk callbacks for Scala syntax nodes to a single provider object. Each nested class
 * subclasses AstDelegate for one node type, keeps the provider that built it, and turns each hook
 * it overrides into a call on the provider method named after that hook and node type. The node
 * and context are passed through unchanged. The forwarders hold no state besides that provider
 * reference, so what happens at a node, and any data shared between hooks, lives in the provider
 * or in the TContext value. The order in which hooks fire comes from the base class: these
 * forwarders neither reorder nor skip them.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Concurrent;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST
{
    public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        private partial class ClassParentsDelegate : AstDelegate<SclClassParents, TContext>
        {
            /// <summary>
            /// Forwards only the exit hook for class-parent nodes, to ExitNodeClassParents. The
            /// node and context go through untouched, so the provider sees exactly what the walker
            /// handed in.
            /// </summary>
            protected override void ExitNode(SclClassParents node, TContext ctx) { owner.ExitNodeClassParents(node, ctx); }
        }
        /// <summary>
        /// Maps the five hooks of SclClassTemplate nodes onto the provider's ClassTemplate methods.
        /// Like every forwarder here it is private to the provider, so only provider code can
        /// construct one, and it adds no logic of its own.
        /// </summary>
        private class ClassTemplateDelegate : AstDelegate<SclClassTemplate, TContext>
        {
            /// <summary>
            /// Every hook below calls into this provider. The field is readonly and assigned once
            /// in the constructor, so a delegate stays tied to the provider that made it for its
            /// whole life. Being nested in SclDelegateProvider&lt;TContext&gt;, it shares that
            /// TContext, so contexts need no conversion.
            /// </summary>
            readonly SclDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is handed unchanged to the AstDelegate base and never read here. The
            /// owner is stored without a null check and each hook dereferences it, so a null owner
            /// would only appear as a NullReferenceException when the first hook fires.
            /// </summary>
            public ClassTemplateDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// No try/catch surrounds the call, so an exception thrown by VisitClassTemplate
            /// propagates out of the hook to whatever drives the walk.
            /// </summary>
            protected override void Visit(SclClassTemplate node, TContext ctx) { owner.VisitClassTemplate(node, ctx); }
            /// <summary>
            /// Nothing is kept on the delegate between BeforeChildren and AfterChildren. Any value
            /// the provider must carry from one to the other has to live in ctx or in the provider
            /// itself.
            /// </summary>
            protected override void BeforeChildren(SclClassTemplate node, TContext ctx) { owner.BeforeChildrenClassTemplate(node, ctx); }
            protected override void AfterChildren(SclClassTemplate node, TContext ctx) { owner.AfterChildrenClassTemplate(node, ctx); }
            /// <summary>
            /// Enter and exit hooks forward the same way as the others. The delegate imposes no
            /// ordering, so these five calls arrive in whatever sequence the base class produces.
            /// </summary>
            protected override void EnterNode(SclClassTemplate node, TContext ctx) { owner.EnterNodeClassTemplate(node, ctx); }
            protected override void ExitNode(SclClassTemplate node, TContext ctx) { owner.ExitNodeClassTemplate(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclConstr nodes. Each provider method name is the hook name followed by
        /// the node type without its Scl prefix, so EnterNode on an SclConstr lands in
        /// EnterNodeConstr and ExitNode lands in ExitNodeConstr.
        /// </summary>
        private class ConstrDelegate : AstDelegate<SclConstr, TContext>
        {
            /// <summary>
            /// This field is the only state the delegate holds, the same single-provider binding
            /// every forwarder here uses.
            /// </summary>
            readonly SclDelegateProvider<TContext> owner;
            public ConstrDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// The base is parameterised on SclConstr, so the node arrives already typed and
            /// VisitConstr receives it without any cast.
            /// </summary>
            protected override void Visit(SclConstr node, TContext ctx) { owner.VisitConstr(node, ctx); }
            protected override void BeforeChildren(SclConstr node, TContext ctx) { owner.BeforeChildrenConstr(node, ctx); }
            protected override void AfterChildren(SclConstr node, TContext ctx) { owner.AfterChildrenConstr(node, ctx); }
            protected override void EnterNode(SclConstr node, TContext ctx) { owner.EnterNodeConstr(node, ctx); }
            protected override void ExitNode(SclConstr node, TContext ctx) { owner.ExitNodeConstr(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclConstrBlock nodes. It is separate from the SclConstr forwarder, so the
        /// two node kinds reach distinct provider methods, VisitConstrBlock versus VisitConstr, and
        /// can be handled independently.
        /// </summary>
        private class ConstrBlockDelegate : AstDelegate<SclConstrBlock, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public ConstrBlockDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// Hooks return void, so the provider cannot hand a result back through the delegate.
            /// Any effect of VisitConstrBlock has to be recorded in ctx or on the provider.
            /// </summary>
            protected override void Visit(SclConstrBlock node, TContext ctx) { owner.VisitConstrBlock(node, ctx); }
            protected override void BeforeChildren(SclConstrBlock node, TContext ctx) { owner.BeforeChildrenConstrBlock(node, ctx); }
            protected override void AfterChildren(SclConstrBlock node, TContext ctx) { owner.AfterChildrenConstrBlock(node, ctx); }
            protected override void EnterNode(SclConstrBlock node, TContext ctx) { owner.EnterNodeConstrBlock(node, ctx); }
            protected override void ExitNode(SclConstrBlock node, TContext ctx) { owner.ExitNodeConstrBlock(node, ctx); }
        }
        /// <summary>
        /// Forwarder for single SclEarlyDef nodes. The collection type SclEarlyDefs has its own
        /// forwarder, and the one-letter difference in method names (VisitEarlyDef versus
        /// VisitEarlyDefs) keeps their handlers apart.
        /// </summary>
        private class EarlyDefDelegate : AstDelegate<SclEarlyDef, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public EarlyDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclEarlyDef node, TContext ctx) { owner.VisitEarlyDef(node, ctx); }
            protected override void BeforeChildren(SclEarlyDef node, TContext ctx) { owner.BeforeChildrenEarlyDef(node, ctx); }
            protected override void AfterChildren(SclEarlyDef node, TContext ctx) { owner.AfterChildrenEarlyDef(node, ctx); }
            protected override void EnterNode(SclEarlyDef node, TContext ctx) { owner.EnterNodeEarlyDef(node, ctx); }
            protected override void ExitNode(SclEarlyDef node, TContext ctx) { owner.ExitNodeEarlyDef(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclEarlyDefs nodes, whose hooks reach the plural-named provider methods.
        /// For example, AfterChildren calls AfterChildrenEarlyDefs, never the singular
        /// AfterChildrenEarlyDef.
        /// </summary>
        private class EarlyDefsDelegate : AstDelegate<SclEarlyDefs, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public EarlyDefsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// If TContext is a value type, ctx is copied into each provider call. Changes a
            /// handler makes to it in one hook are then not visible in the next hook unless the
            /// provider keeps them elsewhere.
            /// </summary>
            protected override void Visit(SclEarlyDefs node, TContext ctx) { owner.VisitEarlyDefs(node, ctx); }
            protected override void BeforeChildren(SclEarlyDefs node, TContext ctx) { owner.BeforeChildrenEarlyDefs(node, ctx); }
            protected override void AfterChildren(SclEarlyDefs node, TContext ctx) { owner.AfterChildrenEarlyDefs(node, ctx); }
            protected override void EnterNode(SclEarlyDefs node, TContext ctx) { owner.EnterNodeEarlyDefs(node, ctx); }
            protected override void ExitNode(SclEarlyDefs node, TContext ctx) { owner.ExitNodeEarlyDefs(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclFunDcl nodes, routing to the FunDcl family of provider methods. The
        /// related SclFunSig node has a separate forwarder and separate handlers.
        /// </summary>
        private class FunDclDelegate : AstDelegate<SclFunDcl, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public FunDclDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclFunDcl node, TContext ctx) { owner.VisitFunDcl(node, ctx); }
            protected override void BeforeChildren(SclFunDcl node, TContext ctx) { owner.BeforeChildrenFunDcl(node, ctx); }
            protected override void AfterChildren(SclFunDcl node, TContext ctx) { owner.AfterChildrenFunDcl(node, ctx); }
            protected override void EnterNode(SclFunDcl node, TContext ctx) { owner.EnterNodeFunDcl(node, ctx); }
            protected override void ExitNode(SclFunDcl node, TContext ctx) { owner.ExitNodeFunDcl(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclFunSig nodes. For example, BeforeChildren on an SclFunSig calls
        /// BeforeChildrenFunSig with that node and the same ctx.
        /// </summary>
        private class FunSigDelegate : AstDelegate<SclFunSig, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public FunSigDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclFunSig node, TContext ctx) { owner.VisitFunSig(node, ctx); }
            protected override void BeforeChildren(SclFunSig node, TContext ctx) { owner.BeforeChildrenFunSig(node, ctx); }
            protected override void AfterChildren(SclFunSig node, TContext ctx) { owner.AfterChildrenFunSig(node, ctx); }
            protected override void EnterNode(SclFunSig node, TContext ctx) { owner.EnterNodeFunSig(node, ctx); }
            protected override void ExitNode(SclFunSig node, TContext ctx) { owner.ExitNodeFunSig(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclNotebook nodes, sending the five hooks to the Notebook provider methods
        /// with node and context unchanged.
        /// </summary>
        private class NotebookDelegate : AstDelegate<SclNotebook, TContext>
        {
            /// <summary>
            /// Because the field is readonly, not even code inside this class can point it at a
            /// different provider after construction.
            /// </summary>
            readonly SclDelegateProvider<TContext> owner;
            public NotebookDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// The overrides are protected members of a nested class, so the enclosing provider
            /// cannot call them directly. They are reached only through AstDelegate and its
            /// subclasses.
            /// </summary>
            protected override void Visit(SclNotebook node, TContext ctx) { owner.VisitNotebook(node, ctx); }
            protected override void BeforeChildren(SclNotebook node, TContext ctx) { owner.BeforeChildrenNotebook(node, ctx); }
            protected override void AfterChildren(SclNotebook node, TContext ctx) { owner.AfterChildrenNotebook(node, ctx); }
            protected override void EnterNode(SclNotebook node, TContext ctx) { owner.EnterNodeNotebook(node, ctx); }
            protected override void ExitNode(SclNotebook node, TContext ctx) { owner.ExitNodeNotebook(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclObjectDef nodes. SclTmplDefObjectDef is a different node type with its
        /// own forwarder, so an object definition reaches either the ObjectDef or the
        /// TmplDefObjectDef handlers, depending on which node type the tree contains.
        /// </summary>
        private class ObjectDefDelegate : AstDelegate<SclObjectDef, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public ObjectDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclObjectDef node, TContext ctx) { owner.VisitObjectDef(node, ctx); }
            protected override void BeforeChildren(SclObjectDef node, TContext ctx) { owner.BeforeChildrenObjectDef(node, ctx); }
            protected override void AfterChildren(SclObjectDef node, TContext ctx) { owner.AfterChildrenObjectDef(node, ctx); }
            protected override void EnterNode(SclObjectDef node, TContext ctx) { owner.EnterNodeObjectDef(node, ctx); }
            protected override void ExitNode(SclObjectDef node, TContext ctx) { owner.ExitNodeObjectDef(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclPackage nodes. Package, PackageObject, Packaging and
        /// TopStatPackageObject are four distinct node types here. Each is routed to its own set of
        /// provider methods, so changing one handler leaves the others untouched.
        /// </summary>
        private class PackageDelegate : AstDelegate<SclPackage, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public PackageDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclPackage node, TContext ctx) { owner.VisitPackage(node, ctx); }
            protected override void BeforeChildren(SclPackage node, TContext ctx) { owner.BeforeChildrenPackage(node, ctx); }
            protected override void AfterChildren(SclPackage node, TContext ctx) { owner.AfterChildrenPackage(node, ctx); }
            protected override void EnterNode(SclPackage node, TContext ctx) { owner.EnterNodePackage(node, ctx); }
            protected override void ExitNode(SclPackage node, TContext ctx) { owner.ExitNodePackage(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclPackageObject nodes, reaching methods such as EnterNodePackageObject.
        /// TopStatPackageObjectDelegate at the end reaches EnterNodeTopStatPackageObject instead.
        /// </summary>
        private class PackageObjectDelegate : AstDelegate<SclPackageObject, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public PackageObjectDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclPackageObject node, TContext ctx) { owner.VisitPackageObject(node, ctx); }
            protected override void BeforeChildren(SclPackageObject node, TContext ctx) { owner.BeforeChildrenPackageObject(node, ctx); }
            protected override void AfterChildren(SclPackageObject node, TContext ctx) { owner.AfterChildrenPackageObject(node, ctx); }
            protected override void EnterNode(SclPackageObject node, TContext ctx) { owner.EnterNodePackageObject(node, ctx); }
            protected override void ExitNode(SclPackageObject node, TContext ctx) { owner.ExitNodePackageObject(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclPackaging nodes, mapped onto the Packaging provider methods and kept
        /// apart from the Package ones.
        /// </summary>
        private class PackagingDelegate : AstDelegate<SclPackaging, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public PackagingDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclPackaging node, TContext ctx) { owner.VisitPackaging(node, ctx); }
            protected override void BeforeChildren(SclPackaging node, TContext ctx) { owner.BeforeChildrenPackaging(node, ctx); }
            protected override void AfterChildren(SclPackaging node, TContext ctx) { owner.AfterChildrenPackaging(node, ctx); }
            protected override void EnterNode(SclPackaging node, TContext ctx) { owner.EnterNodePackaging(node, ctx); }
            protected override void ExitNode(SclPackaging node, TContext ctx) { owner.ExitNodePackaging(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclPatDef nodes. For example, AfterChildren on an SclPatDef calls
        /// AfterChildrenPatDef(node, ctx).
        /// </summary>
        private class PatDefDelegate : AstDelegate<SclPatDef, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public PatDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclPatDef node, TContext ctx) { owner.VisitPatDef(node, ctx); }
            protected override void BeforeChildren(SclPatDef node, TContext ctx) { owner.BeforeChildrenPatDef(node, ctx); }
            protected override void AfterChildren(SclPatDef node, TContext ctx) { owner.AfterChildrenPatDef(node, ctx); }
            protected override void EnterNode(SclPatDef node, TContext ctx) { owner.EnterNodePatDef(node, ctx); }
            protected override void ExitNode(SclPatDef node, TContext ctx) { owner.ExitNodePatDef(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclSelfInvocation nodes, following the same hook-to-method naming as the
        /// rest. ExitNode, for instance, calls ExitNodeSelfInvocation.
        /// </summary>
        private class SelfInvocationDelegate : AstDelegate<SclSelfInvocation, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public SelfInvocationDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclSelfInvocation node, TContext ctx) { owner.VisitSelfInvocation(node, ctx); }
            protected override void BeforeChildren(SclSelfInvocation node, TContext ctx) { owner.BeforeChildrenSelfInvocation(node, ctx); }
            protected override void AfterChildren(SclSelfInvocation node, TContext ctx) { owner.AfterChildrenSelfInvocation(node, ctx); }
            protected override void EnterNode(SclSelfInvocation node, TContext ctx) { owner.EnterNodeSelfInvocation(node, ctx); }
            protected override void ExitNode(SclSelfInvocation node, TContext ctx) { owner.ExitNodeSelfInvocation(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclTopStatSeq nodes. The individual top-level statement kinds (comment,
        /// import, package object) each have their own forwarder further down, so the sequence and
        /// its members reach different handlers.
        /// </summary>
        private class TopStatSeqDelegate : AstDelegate<SclTopStatSeq, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public TopStatSeqDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclTopStatSeq node, TContext ctx) { owner.VisitTopStatSeq(node, ctx); }
            protected override void BeforeChildren(SclTopStatSeq node, TContext ctx) { owner.BeforeChildrenTopStatSeq(node, ctx); }
            protected override void AfterChildren(SclTopStatSeq node, TContext ctx) { owner.AfterChildrenTopStatSeq(node, ctx); }
            protected override void EnterNode(SclTopStatSeq node, TContext ctx) { owner.EnterNodeTopStatSeq(node, ctx); }
            protected override void ExitNode(SclTopStatSeq node, TContext ctx) { owner.ExitNodeTopStatSeq(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclTraitDef nodes. TraitDef, TraitParents, TraitTemplate and
        /// TmplDefTraitDef each map to their own methods, so Visit on an SclTraitParents calls
        /// VisitTraitParents, not VisitTraitDef.
        /// </summary>
        private class TraitDefDelegate : AstDelegate<SclTraitDef, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public TraitDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclTraitDef node, TContext ctx) { owner.VisitTraitDef(node, ctx); }
            protected override void BeforeChildren(SclTraitDef node, TContext ctx) { owner.BeforeChildrenTraitDef(node, ctx); }
            protected override void AfterChildren(SclTraitDef node, TContext ctx) { owner.AfterChildrenTraitDef(node, ctx); }
            protected override void EnterNode(SclTraitDef node, TContext ctx) { owner.EnterNodeTraitDef(node, ctx); }
            protected override void ExitNode(SclTraitDef node, TContext ctx) { owner.ExitNodeTraitDef(node, ctx); }
        }
        /// <summary>
        /// The class-parents forwarder at the top overrides only ExitNode. This one forwards all
        /// five hooks for SclTraitParents nodes.
        /// </summary>
        private class TraitParentsDelegate : AstDelegate<SclTraitParents, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public TraitParentsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclTraitParents node, TContext ctx) { owner.VisitTraitParents(node, ctx); }
            protected override void BeforeChildren(SclTraitParents node, TContext ctx) { owner.BeforeChildrenTraitParents(node, ctx); }
            protected override void AfterChildren(SclTraitParents node, TContext ctx) { owner.AfterChildrenTraitParents(node, ctx); }
            protected override void EnterNode(SclTraitParents node, TContext ctx) { owner.EnterNodeTraitParents(node, ctx); }
            protected override void ExitNode(SclTraitParents node, TContext ctx) { owner.ExitNodeTraitParents(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclTraitTemplate nodes, the trait counterpart of ClassTemplateDelegate.
        /// The two node types go to separate provider methods.
        /// </summary>
        private class TraitTemplateDelegate : AstDelegate<SclTraitTemplate, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public TraitTemplateDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclTraitTemplate node, TContext ctx) { owner.VisitTraitTemplate(node, ctx); }
            protected override void BeforeChildren(SclTraitTemplate node, TContext ctx) { owner.BeforeChildrenTraitTemplate(node, ctx); }
            protected override void AfterChildren(SclTraitTemplate node, TContext ctx) { owner.AfterChildrenTraitTemplate(node, ctx); }
            protected override void EnterNode(SclTraitTemplate node, TContext ctx) { owner.EnterNodeTraitTemplate(node, ctx); }
            protected override void ExitNode(SclTraitTemplate node, TContext ctx) { owner.ExitNodeTraitTemplate(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclTypeDcl nodes. SclTypeDef is a separate type with its own forwarder, so
        /// TypeDcl and TypeDef handlers are separate too.
        /// </summary>
        private class TypeDclDelegate : AstDelegate<SclTypeDcl, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public TypeDclDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclTypeDcl node, TContext ctx) { owner.VisitTypeDcl(node, ctx); }
            protected override void BeforeChildren(SclTypeDcl node, TContext ctx) { owner.BeforeChildrenTypeDcl(node, ctx); }
            protected override void AfterChildren(SclTypeDcl node, TContext ctx) { owner.AfterChildrenTypeDcl(node, ctx); }
            protected override void EnterNode(SclTypeDcl node, TContext ctx) { owner.EnterNodeTypeDcl(node, ctx); }
            protected override void ExitNode(SclTypeDcl node, TContext ctx) { owner.ExitNodeTypeDcl(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclTypeDef nodes, mapped onto the TypeDef methods.
        /// </summary>
        private class TypeDefDelegate : AstDelegate<SclTypeDef, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public TypeDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclTypeDef node, TContext ctx) { owner.VisitTypeDef(node, ctx); }
            protected override void BeforeChildren(SclTypeDef node, TContext ctx) { owner.BeforeChildrenTypeDef(node, ctx); }
            protected override void AfterChildren(SclTypeDef node, TContext ctx) { owner.AfterChildrenTypeDef(node, ctx); }
            protected override void EnterNode(SclTypeDef node, TContext ctx) { owner.EnterNodeTypeDef(node, ctx); }
            protected override void ExitNode(SclTypeDef node, TContext ctx) { owner.ExitNodeTypeDef(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclUnit nodes. It forwards unconditionally with no filtering, so every
        /// hook the base raises for a unit reaches the provider.
        /// </summary>
        private class UnitDelegate : AstDelegate<SclUnit, TContext>
        {
            /// <summary>
            /// The unit forwarder binds to its provider exactly as the others do. Two providers in
            /// use at once each get their own forwarders, and calls never cross between them.
            /// </summary>
            readonly SclDelegateProvider<TContext> owner;
            public UnitDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclUnit node, TContext ctx) { owner.VisitUnit(node, ctx); }
            protected override void BeforeChildren(SclUnit node, TContext ctx) { owner.BeforeChildrenUnit(node, ctx); }
            protected override void AfterChildren(SclUnit node, TContext ctx) { owner.AfterChildrenUnit(node, ctx); }
            protected override void EnterNode(SclUnit node, TContext ctx) { owner.EnterNodeUnit(node, ctx); }
            protected override void ExitNode(SclUnit node, TContext ctx) { owner.ExitNodeUnit(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclValDcl nodes. SclVarDcl has its own forwarder, so ValDcl and VarDcl
        /// handlers stay separate.
        /// </summary>
        private class ValDclDelegate : AstDelegate<SclValDcl, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public ValDclDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclValDcl node, TContext ctx) { owner.VisitValDcl(node, ctx); }
            protected override void BeforeChildren(SclValDcl node, TContext ctx) { owner.BeforeChildrenValDcl(node, ctx); }
            protected override void AfterChildren(SclValDcl node, TContext ctx) { owner.AfterChildrenValDcl(node, ctx); }
            protected override void EnterNode(SclValDcl node, TContext ctx) { owner.EnterNodeValDcl(node, ctx); }
            protected override void ExitNode(SclValDcl node, TContext ctx) { owner.ExitNodeValDcl(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclVarDcl nodes. For example, EnterNode on an SclVarDcl calls
        /// EnterNodeVarDcl.
        /// </summary>
        private class VarDclDelegate : AstDelegate<SclVarDcl, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public VarDclDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclVarDcl node, TContext ctx) { owner.VisitVarDcl(node, ctx); }
            protected override void BeforeChildren(SclVarDcl node, TContext ctx) { owner.BeforeChildrenVarDcl(node, ctx); }
            protected override void AfterChildren(SclVarDcl node, TContext ctx) { owner.AfterChildrenVarDcl(node, ctx); }
            protected override void EnterNode(SclVarDcl node, TContext ctx) { owner.EnterNodeVarDcl(node, ctx); }
            protected override void ExitNode(SclVarDcl node, TContext ctx) { owner.ExitNodeVarDcl(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclWithAnnotType nodes, routing each hook to the WithAnnotType provider
        /// methods.
        /// </summary>
        private class WithAnnotTypeDelegate : AstDelegate<SclWithAnnotType, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public WithAnnotTypeDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclWithAnnotType node, TContext ctx) { owner.VisitWithAnnotType(node, ctx); }
            protected override void BeforeChildren(SclWithAnnotType node, TContext ctx) { owner.BeforeChildrenWithAnnotType(node, ctx); }
            protected override void AfterChildren(SclWithAnnotType node, TContext ctx) { owner.AfterChildrenWithAnnotType(node, ctx); }
            protected override void EnterNode(SclWithAnnotType node, TContext ctx) { owner.EnterNodeWithAnnotType(node, ctx); }
            protected override void ExitNode(SclWithAnnotType node, TContext ctx) { owner.ExitNodeWithAnnotType(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclTmplDefClassDef nodes. Method names keep the full suffix, so Visit goes
        /// to VisitTmplDefClassDef, distinct from the ClassTemplate and ClassParents handlers.
        /// </summary>
        private class TmplDefClassDefDelegate : AstDelegate<SclTmplDefClassDef, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public TmplDefClassDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclTmplDefClassDef node, TContext ctx) { owner.VisitTmplDefClassDef(node, ctx); }
            protected override void BeforeChildren(SclTmplDefClassDef node, TContext ctx) { owner.BeforeChildrenTmplDefClassDef(node, ctx); }
            protected override void AfterChildren(SclTmplDefClassDef node, TContext ctx) { owner.AfterChildrenTmplDefClassDef(node, ctx); }
            protected override void EnterNode(SclTmplDefClassDef node, TContext ctx) { owner.EnterNodeTmplDefClassDef(node, ctx); }
            protected override void ExitNode(SclTmplDefClassDef node, TContext ctx) { owner.ExitNodeTmplDefClassDef(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclTmplDefObjectDef nodes. For example, BeforeChildren calls
        /// BeforeChildrenTmplDefObjectDef rather than BeforeChildrenObjectDef.
        /// </summary>
        private class TmplDefObjectDefDelegate : AstDelegate<SclTmplDefObjectDef, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public TmplDefObjectDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclTmplDefObjectDef node, TContext ctx) { owner.VisitTmplDefObjectDef(node, ctx); }
            protected override void BeforeChildren(SclTmplDefObjectDef node, TContext ctx) { owner.BeforeChildrenTmplDefObjectDef(node, ctx); }
            protected override void AfterChildren(SclTmplDefObjectDef node, TContext ctx) { owner.AfterChildrenTmplDefObjectDef(node, ctx); }
            protected override void EnterNode(SclTmplDefObjectDef node, TContext ctx) { owner.EnterNodeTmplDefObjectDef(node, ctx); }
            protected override void ExitNode(SclTmplDefObjectDef node, TContext ctx) { owner.ExitNodeTmplDefObjectDef(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclTmplDefTraitDef nodes, kept apart from the plain TraitDef forwarder,
        /// with handlers of its own.
        /// </summary>
        private class TmplDefTraitDefDelegate : AstDelegate<SclTmplDefTraitDef, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is passed to the base unchanged, as in every constructor here. The
            /// delegate keeps only the owner.
            /// </summary>
            public TmplDefTraitDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclTmplDefTraitDef node, TContext ctx) { owner.VisitTmplDefTraitDef(node, ctx); }
            protected override void BeforeChildren(SclTmplDefTraitDef node, TContext ctx) { owner.BeforeChildrenTmplDefTraitDef(node, ctx); }
            protected override void AfterChildren(SclTmplDefTraitDef node, TContext ctx) { owner.AfterChildrenTmplDefTraitDef(node, ctx); }
            protected override void EnterNode(SclTmplDefTraitDef node, TContext ctx) { owner.EnterNodeTmplDefTraitDef(node, ctx); }
            protected override void ExitNode(SclTmplDefTraitDef node, TContext ctx) { owner.ExitNodeTmplDefTraitDef(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclTopStatComment nodes. Top-level comments get their own Visit,
        /// BeforeChildren, AfterChildren, EnterNode and ExitNode handlers on the provider.
        /// </summary>
        private class TopStatCommentDelegate : AstDelegate<SclTopStatComment, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public TopStatCommentDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclTopStatComment node, TContext ctx) { owner.VisitTopStatComment(node, ctx); }
            protected override void BeforeChildren(SclTopStatComment node, TContext ctx) { owner.BeforeChildrenTopStatComment(node, ctx); }
            protected override void AfterChildren(SclTopStatComment node, TContext ctx) { owner.AfterChildrenTopStatComment(node, ctx); }
            protected override void EnterNode(SclTopStatComment node, TContext ctx) { owner.EnterNodeTopStatComment(node, ctx); }
            protected override void ExitNode(SclTopStatComment node, TContext ctx) { owner.ExitNodeTopStatComment(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclTopStatImport nodes. For example, Visit on an import calls
        /// VisitTopStatImport(node, ctx).
        /// </summary>
        private class TopStatImportDelegate : AstDelegate<SclTopStatImport, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public TopStatImportDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclTopStatImport node, TContext ctx) { owner.VisitTopStatImport(node, ctx); }
            protected override void BeforeChildren(SclTopStatImport node, TContext ctx) { owner.BeforeChildrenTopStatImport(node, ctx); }
            protected override void AfterChildren(SclTopStatImport node, TContext ctx) { owner.AfterChildrenTopStatImport(node, ctx); }
            protected override void EnterNode(SclTopStatImport node, TContext ctx) { owner.EnterNodeTopStatImport(node, ctx); }
            protected override void ExitNode(SclTopStatImport node, TContext ctx) { owner.ExitNodeTopStatImport(node, ctx); }
        }
        /// <summary>
        /// Forwarder for SclTopStatPackageObject nodes, with the same shape as the rest: a readonly
        /// owner, a constructor that passes the request to the base, and five overrides named after
        /// the hooks.
        /// </summary>
        private class TopStatPackageObjectDelegate : AstDelegate<SclTopStatPackageObject, TContext>
        {
            readonly SclDelegateProvider<TContext> owner;
            public TopStatPackageObjectDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(SclTopStatPackageObject node, TContext ctx) { owner.VisitTopStatPackageObject(node, ctx); }
            protected override void BeforeChildren(SclTopStatPackageObject node, TContext ctx) { owner.BeforeChildrenTopStatPackageObject(node, ctx); }
            protected override void AfterChildren(SclTopStatPackageObject node, TContext ctx) { owner.AfterChildrenTopStatPackageObject(node, ctx); }
            protected override void EnterNode(SclTopStatPackageObject node, TContext ctx) { owner.EnterNodeTopStatPackageObject(node, ctx); }
            /// <summary>
            /// ExitNode on a top-level package object goes to ExitNodeTopStatPackageObject with the
            /// node and context as received.
            /// </summary>
            protected override void ExitNode(SclTopStatPackageObject node, TContext ctx) { owner.ExitNodeTopStatPackageObject(node, ctx); }
        }
    }
}
