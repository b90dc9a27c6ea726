/*
 * Routes visitor hook calls for a range of Python node types back into PyDelegateProvider. Each
 * nested adapter derives from AstDelegate for one node type. It forwards every hook it overrides
 * to the provider method whose name joins the hook name and the node type, passing the node and
 * context on unchanged. Where a constructor is shown, it stores the creating provider in a
 * readonly field and hands its VisitorRequest to the AstDelegate base. The adapters hold no other
 * state, so anything a hook needs travels in the node, in the TContext argument, or in the
 * provider itself.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Python.AST
{
    /// <summary>
    /// Delegate provider for the Python AST visitor pattern.
    /// Provides hook methods for various stages of the traversal (Visit, Before, After, Enter, Exit).
    /// </summary>
    /// <typeparam name="TContext">The type of the context object passed through the traversal.</typeparam>
    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
		#region delegates classes
		// Python.Dotted names
        private partial class DottedAsNameDelegate : AstDelegate<PyDottedAsName, TContext>
		{
			/// <summary>
			/// Passes the node and context on unchanged. The adapter adds no logic of its own, so
			/// whatever the provider's VisitDottedAsName does is the whole effect of this hook for
			/// a PyDottedAsName node.
			/// </summary>
			protected override void Visit(PyDottedAsName node, TContext ctx)
			{
                this.owner.VisitDottedAsName(node, ctx);
			}
			/// <summary>
			/// No argument is replaced or wrapped on the way through. The provider sees exactly the
			/// node instance and context value that AstDelegate handed to this override.
			/// </summary>
			protected override void BeforeChildren(PyDottedAsName node, TContext ctx)
			{
                this.owner.BeforeChildrenDottedAsName(node, ctx);
			}
			/// <summary>
			/// The Before and After hooks map to two distinct provider methods, so a provider can
			/// treat the two sides of a node's children separately for this node type.
			/// </summary>
			protected override void AfterChildren(PyDottedAsName node, TContext ctx)
			{
                this.owner.AfterChildrenDottedAsName(node, ctx);
			}
			/// <summary>
			/// Enter and Exit are routed to their own provider methods, apart from Before and
			/// After, giving the provider separate hook points for one PyDottedAsName node.
			/// </summary>
			protected override void EnterNode(PyDottedAsName node, TContext ctx)
			{
                this.owner.EnterNodeDottedAsName(node, ctx);
			}
			protected override void ExitNode(PyDottedAsName node, TContext ctx)
			{
                this.owner.ExitNodeDottedAsName(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyDottedName nodes. Like its siblings it is a private nested type, so only
        /// code inside PyDelegateProvider can construct one.
        /// </summary>
        private class DottedNameDelegate : AstDelegate<PyDottedName, TContext>
		{
			/// <summary>
			/// Readonly, so the link to the provider is fixed once the constructor finishes. One
			/// adapter instance therefore always forwards to the same single provider object.
			/// </summary>
			private readonly PyDelegateProvider<TContext> owner;
			/// <summary>
			/// The request goes to the AstDelegate base untouched, and what the base does with it
			/// is up to that class. The owner is stored without a null check, so a null owner is
			/// accepted here, and the first hook call would then throw NullReferenceException.
			/// </summary>
			public DottedNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// The call goes to owner, not to this. As a nested type the adapter can reach the
			/// provider's members even when they are private or protected, so those hook methods
			/// need not be public for this routing to work.
			/// </summary>
			protected override void Visit(PyDottedName node, TContext ctx)
			{
                this.owner.VisitDottedName(node, ctx);
			}
			protected override void BeforeChildren(PyDottedName node, TContext ctx)
			{
                this.owner.BeforeChildrenDottedName(node, ctx);
			}
			/// <summary>
			/// TContext is the enclosing class's type parameter. An adapter created by
			/// PyDelegateProvider&lt;Foo&gt; only takes Foo contexts, and no cast happens between
			/// the traversal and the provider.
			/// </summary>
			protected override void AfterChildren(PyDottedName node, TContext ctx)
			{
                this.owner.AfterChildrenDottedName(node, ctx);
			}
			protected override void EnterNode(PyDottedName node, TContext ctx)
			{
                this.owner.EnterNodeDottedName(node, ctx);
			}
			/// <summary>
			/// ExitNode forwards exactly like the other four hooks. Any ordering between the five
			/// calls comes from the AstDelegate machinery that invokes them, not from this adapter.
			/// </summary>
			protected override void ExitNode(PyDottedName node, TContext ctx)
			{
                this.owner.ExitNodeDottedName(node, ctx);
			}
		}
	    // Python.Imports.As names
        private class ImportFromAsNameDelegate : AstDelegate<PyImportFromAsName, TContext>
		{
			/// <summary>
			/// Holds the provider that receives every PyImportFromAsName hook. No other field
			/// exists, so all per-traversal data must live in ctx or in the provider.
			/// </summary>
			private readonly PyDelegateProvider<TContext> owner;
			/// <summary>
			/// Stores the provider and passes the request to AstDelegate. Creating two adapters
			/// with the same owner yields two independent forwarders that call into the same
			/// provider methods.
			/// </summary>
			public ImportFromAsNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// ctx is passed by value, not by ref. If TContext is a struct holding a count of 3,
			/// the provider gets a copy, and raising it to 4 there leaves the caller's value at 3.
			/// With a class type, changes made through the reference are visible to the traversal.
			/// </summary>
			protected override void Visit(PyImportFromAsName node, TContext ctx)
			{
                this.owner.VisitImportFromAsName(node, ctx);
			}
			protected override void BeforeChildren(PyImportFromAsName node, TContext ctx)
			{
                this.owner.BeforeChildrenImportFromAsName(node, ctx);
			}
			protected override void AfterChildren(PyImportFromAsName node, TContext ctx)
			{
                this.owner.AfterChildrenImportFromAsName(node, ctx);
			}
			protected override void EnterNode(PyImportFromAsName node, TContext ctx)
			{
                this.owner.EnterNodeImportFromAsName(node, ctx);
			}
			protected override void ExitNode(PyImportFromAsName node, TContext ctx)
			{
                this.owner.ExitNodeImportFromAsName(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyImportFromAsNames nodes. The shape is identical to the singular adapter
        /// above, but it is a separate generic closure, so each of the two node types reaches only
        /// its own provider methods.
        /// </summary>
        private class ImportFromAsNamesDelegate : AstDelegate<PyImportFromAsNames, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public ImportFromAsNamesDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                // Assignment is the constructor's only work, so building an adapter has no side
                // effect on the provider.
                this.owner = owner;
            }
			protected override void Visit(PyImportFromAsNames node, TContext ctx)
			{
                // A return value from the provider is impossible here, since the hook returns
                // void. Any result of visiting must be written into ctx or into the provider's own
                // state.
                this.owner.VisitImportFromAsNames(node, ctx);
			}
			protected override void BeforeChildren(PyImportFromAsNames node, TContext ctx)
			{
                this.owner.BeforeChildrenImportFromAsNames(node, ctx);
			}
			protected override void AfterChildren(PyImportFromAsNames node, TContext ctx)
			{
                this.owner.AfterChildrenImportFromAsNames(node, ctx);
			}
			protected override void EnterNode(PyImportFromAsNames node, TContext ctx)
			{
                this.owner.EnterNodeImportFromAsNames(node, ctx);
			}
			protected override void ExitNode(PyImportFromAsNames node, TContext ctx)
			{
                this.owner.ExitNodeImportFromAsNames(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyImportFromAsNameSeq nodes. Dispatch to it depends on the node's static
        /// type in AstDelegate&lt;PyImportFromAsNameSeq, TContext&gt;, not on any check inside this
        /// class.
        /// </summary>
        private class ImportFromAsNameSeqDelegate : AstDelegate<PyImportFromAsNameSeq, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public ImportFromAsNameSeqDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyImportFromAsNameSeq node, TContext ctx)
			{
                // An exception thrown by the provider's VisitImportFromAsNameSeq is not caught
                // here, so it propagates straight back into the caller of this hook.
                this.owner.VisitImportFromAsNameSeq(node, ctx);
			}
			protected override void BeforeChildren(PyImportFromAsNameSeq node, TContext ctx)
			{
                this.owner.BeforeChildrenImportFromAsNameSeq(node, ctx);
			}
			protected override void AfterChildren(PyImportFromAsNameSeq node, TContext ctx)
			{
                this.owner.AfterChildrenImportFromAsNameSeq(node, ctx);
			}
			protected override void EnterNode(PyImportFromAsNameSeq node, TContext ctx)
			{
                this.owner.EnterNodeImportFromAsNameSeq(node, ctx);
			}
			protected override void ExitNode(PyImportFromAsNameSeq node, TContext ctx)
			{
                this.owner.ExitNodeImportFromAsNameSeq(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyImportFromAsNamesPSeq nodes. It follows the same five-hook forwarding
        /// pattern as the adapters above it.
        /// </summary>
        private class ImportFromAsNamesPSeqDelegate : AstDelegate<PyImportFromAsNamesPSeq, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public ImportFromAsNamesPSeqDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyImportFromAsNamesPSeq node, TContext ctx)
			{
                // Forwards to VisitImportFromAsNamesPSeq. Renaming that provider method requires
                // changing this call too, because the binding is by name at compile time.
                this.owner.VisitImportFromAsNamesPSeq(node, ctx);
			}
			protected override void BeforeChildren(PyImportFromAsNamesPSeq node, TContext ctx)
			{
                this.owner.BeforeChildrenImportFromAsNamesPSeq(node, ctx);
			}
			protected override void AfterChildren(PyImportFromAsNamesPSeq node, TContext ctx)
			{
                this.owner.AfterChildrenImportFromAsNamesPSeq(node, ctx);
			}
			protected override void EnterNode(PyImportFromAsNamesPSeq node, TContext ctx)
			{
                this.owner.EnterNodeImportFromAsNamesPSeq(node, ctx);
			}
			protected override void ExitNode(PyImportFromAsNamesPSeq node, TContext ctx)
			{
                this.owner.ExitNodeImportFromAsNamesPSeq(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyImportFromAsStar nodes. All five hooks are overridden, so none of them
        /// falls back to AstDelegate's own behavior for this node type.
        /// </summary>
        private class ImportFromAsStarDelegate : AstDelegate<PyImportFromAsStar, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public ImportFromAsStarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyImportFromAsStar node, TContext ctx)
			{
                // Forwards the node as its exact type PyImportFromAsStar, so the provider method
                // can use that type's members without a cast.
                this.owner.VisitImportFromAsStar(node, ctx);
			}
			protected override void BeforeChildren(PyImportFromAsStar node, TContext ctx)
			{
                this.owner.BeforeChildrenImportFromAsStar(node, ctx);
			}
			protected override void AfterChildren(PyImportFromAsStar node, TContext ctx)
			{
                this.owner.AfterChildrenImportFromAsStar(node, ctx);
			}
			protected override void EnterNode(PyImportFromAsStar node, TContext ctx)
			{
                this.owner.EnterNodeImportFromAsStar(node, ctx);
			}
			protected override void ExitNode(PyImportFromAsStar node, TContext ctx)
			{
                this.owner.ExitNodeImportFromAsStar(node, ctx);
			}
		}
	    // Python.Imports.From dot
        private class ImportFromDotDelegate : AstDelegate<PyImportFromDot, TContext>
		{
			/// <summary>
			/// Provider reference for PyImportFromDot hooks, set once by the constructor below and
			/// read by each override.
			/// </summary>
			private readonly PyDelegateProvider<TContext> owner;
			/// <summary>
			/// Takes the owner first and the request second. The request is consumed by the base
			/// constructor before the owner is assigned, so the owner is not yet set while the base
			/// constructor runs.
			/// </summary>
			public ImportFromDotDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyImportFromDot node, TContext ctx)
			{
                this.owner.VisitImportFromDot(node, ctx);
			}
			protected override void BeforeChildren(PyImportFromDot node, TContext ctx)
			{
                this.owner.BeforeChildrenImportFromDot(node, ctx);
			}
			protected override void AfterChildren(PyImportFromDot node, TContext ctx)
			{
                this.owner.AfterChildrenImportFromDot(node, ctx);
			}
			protected override void EnterNode(PyImportFromDot node, TContext ctx)
			{
                this.owner.EnterNodeImportFromDot(node, ctx);
			}
			protected override void ExitNode(PyImportFromDot node, TContext ctx)
			{
                this.owner.ExitNodeImportFromDot(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyImportFromDotName nodes. It is distinct from the PyImportFromDot adapter,
        /// so a provider can handle the two node types through different methods.
        /// </summary>
        private class ImportFromDotNameDelegate : AstDelegate<PyImportFromDotName, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public ImportFromDotNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyImportFromDotName node, TContext ctx)
			{
                // Straight pass-through. The only behavior attached to this node type is what the
                // provider's VisitImportFromDotName implements.
                this.owner.VisitImportFromDotName(node, ctx);
			}
			protected override void BeforeChildren(PyImportFromDotName node, TContext ctx)
			{
                this.owner.BeforeChildrenImportFromDotName(node, ctx);
			}
			protected override void AfterChildren(PyImportFromDotName node, TContext ctx)
			{
                this.owner.AfterChildrenImportFromDotName(node, ctx);
			}
			protected override void EnterNode(PyImportFromDotName node, TContext ctx)
			{
                this.owner.EnterNodeImportFromDotName(node, ctx);
			}
			protected override void ExitNode(PyImportFromDotName node, TContext ctx)
			{
                this.owner.ExitNodeImportFromDotName(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyImportName nodes. Its owner field is private to this nested class, so
        /// sibling adapters cannot reach or swap it.
        /// </summary>
        private class ImportNameDelegate : AstDelegate<PyImportName, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public ImportNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyImportName node, TContext ctx)
			{
                // The same node reference arrives at each of the five provider methods for
                // PyImportName, because no hook here substitutes another object.
                this.owner.VisitImportName(node, ctx);
			}
			protected override void BeforeChildren(PyImportName node, TContext ctx)
			{
                this.owner.BeforeChildrenImportName(node, ctx);
			}
			protected override void AfterChildren(PyImportName node, TContext ctx)
			{
                this.owner.AfterChildrenImportName(node, ctx);
			}
			protected override void EnterNode(PyImportName node, TContext ctx)
			{
                this.owner.EnterNodeImportName(node, ctx);
			}
			protected override void ExitNode(PyImportName node, TContext ctx)
			{
                this.owner.ExitNodeImportName(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyAssertStat nodes. Each adapter is parameterized on a single node type, so
        /// adding a new node type means adding a new adapter class like this one, along with the
        /// provider methods it calls.
        /// </summary>
        private class AssertStatDelegate : AstDelegate<PyAssertStat, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public AssertStatDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyAssertStat node, TContext ctx)
			{
                // Forwards to VisitAssertStat on the provider captured at construction.
                this.owner.VisitAssertStat(node, ctx);
			}
			protected override void BeforeChildren(PyAssertStat node, TContext ctx)
			{
                this.owner.BeforeChildrenAssertStat(node, ctx);
			}
			protected override void AfterChildren(PyAssertStat node, TContext ctx)
			{
                this.owner.AfterChildrenAssertStat(node, ctx);
			}
			protected override void EnterNode(PyAssertStat node, TContext ctx)
			{
                this.owner.EnterNodeAssertStat(node, ctx);
			}
			protected override void ExitNode(PyAssertStat node, TContext ctx)
			{
                this.owner.ExitNodeAssertStat(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyBreak nodes. The adapter forwards all five hooks whether or not the node
        /// has children, so the child hooks still reach the provider for any PyBreak node they are
        /// called for.
        /// </summary>
        private class BreakDelegate : AstDelegate<PyBreak, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public BreakDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyBreak node, TContext ctx)
			{
                // Passes the node and context through. If the provider method does nothing, this
                // hook has no effect for a PyBreak node.
                this.owner.VisitBreak(node, ctx);
			}
			protected override void BeforeChildren(PyBreak node, TContext ctx)
			{
                this.owner.BeforeChildrenBreak(node, ctx);
			}
			protected override void AfterChildren(PyBreak node, TContext ctx)
			{
                this.owner.AfterChildrenBreak(node, ctx);
			}
			protected override void EnterNode(PyBreak node, TContext ctx)
			{
                this.owner.EnterNodeBreak(node, ctx);
			}
			protected override void ExitNode(PyBreak node, TContext ctx)
			{
                this.owner.ExitNodeBreak(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyContinue nodes, built with the same constructor contract of owner plus
        /// VisitorRequest.
        /// </summary>
        private class ContinueDelegate : AstDelegate<PyContinue, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public ContinueDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyContinue node, TContext ctx)
			{
                // Calls VisitContinue with the untouched arguments.
                this.owner.VisitContinue(node, ctx);
			}
			protected override void BeforeChildren(PyContinue node, TContext ctx)
			{
                this.owner.BeforeChildrenContinue(node, ctx);
			}
			protected override void AfterChildren(PyContinue node, TContext ctx)
			{
                this.owner.AfterChildrenContinue(node, ctx);
			}
			protected override void EnterNode(PyContinue node, TContext ctx)
			{
                this.owner.EnterNodeContinue(node, ctx);
			}
			protected override void ExitNode(PyContinue node, TContext ctx)
			{
                this.owner.ExitNodeContinue(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyDelStat nodes, forwarding each overridden hook to the DelStat-named
        /// provider methods.
        /// </summary>
        private class DelStatDelegate : AstDelegate<PyDelStat, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public DelStatDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyDelStat node, TContext ctx)
			{
                // The provider receives the PyDelStat node typed precisely, so no runtime type
                // test is needed on either side of this call.
                this.owner.VisitDelStat(node, ctx);
			}
			protected override void BeforeChildren(PyDelStat node, TContext ctx)
			{
                this.owner.BeforeChildrenDelStat(node, ctx);
			}
			protected override void AfterChildren(PyDelStat node, TContext ctx)
			{
                this.owner.AfterChildrenDelStat(node, ctx);
			}
			protected override void EnterNode(PyDelStat node, TContext ctx)
			{
                this.owner.EnterNodeDelStat(node, ctx);
			}
			protected override void ExitNode(PyDelStat node, TContext ctx)
			{
                this.owner.ExitNodeDelStat(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyEmptyStat nodes. It forwards like every other adapter, so a provider can
        /// still observe these nodes through the five hooks.
        /// </summary>
        private class EmptyStatDelegate : AstDelegate<PyEmptyStat, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public EmptyStatDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyEmptyStat node, TContext ctx)
			{
                // Forwards to VisitEmptyStat. The adapter itself stays stateless, so reusing one
                // instance across nodes carries nothing over between calls.
                this.owner.VisitEmptyStat(node, ctx);
			}
			protected override void BeforeChildren(PyEmptyStat node, TContext ctx)
			{
                this.owner.BeforeChildrenEmptyStat(node, ctx);
			}
			protected override void AfterChildren(PyEmptyStat node, TContext ctx)
			{
                this.owner.AfterChildrenEmptyStat(node, ctx);
			}
			protected override void EnterNode(PyEmptyStat node, TContext ctx)
			{
                this.owner.EnterNodeEmptyStat(node, ctx);
			}
			protected override void ExitNode(PyEmptyStat node, TContext ctx)
			{
                this.owner.ExitNodeEmptyStat(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyGlobalStat nodes.
        /// </summary>
        private class GlobalStatDelegate : AstDelegate<PyGlobalStat, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public GlobalStatDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyGlobalStat node, TContext ctx)
			{
                // Calls VisitGlobalStat with the same node and context it received.
                this.owner.VisitGlobalStat(node, ctx);
			}
			protected override void BeforeChildren(PyGlobalStat node, TContext ctx)
			{
                this.owner.BeforeChildrenGlobalStat(node, ctx);
			}
			protected override void AfterChildren(PyGlobalStat node, TContext ctx)
			{
                this.owner.AfterChildrenGlobalStat(node, ctx);
			}
			protected override void EnterNode(PyGlobalStat node, TContext ctx)
			{
                this.owner.EnterNodeGlobalStat(node, ctx);
			}
			protected override void ExitNode(PyGlobalStat node, TContext ctx)
			{
                this.owner.ExitNodeGlobalStat(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyMigrationNote nodes. It is wired exactly like the statement adapters, so
        /// the provider handles this node type through the same five-hook scheme.
        /// </summary>
        private class MigrationNoteDelegate : AstDelegate<PyMigrationNote, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public MigrationNoteDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyMigrationNote node, TContext ctx)
			{
                // Forwards to VisitMigrationNote without inspecting the node.
                this.owner.VisitMigrationNote(node, ctx);
			}
			protected override void BeforeChildren(PyMigrationNote node, TContext ctx)
			{
                this.owner.BeforeChildrenMigrationNote(node, ctx);
			}
			protected override void AfterChildren(PyMigrationNote node, TContext ctx)
			{
                this.owner.AfterChildrenMigrationNote(node, ctx);
			}
			protected override void EnterNode(PyMigrationNote node, TContext ctx)
			{
                this.owner.EnterNodeMigrationNote(node, ctx);
			}
			protected override void ExitNode(PyMigrationNote node, TContext ctx)
			{
                this.owner.ExitNodeMigrationNote(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyNonLocalStat nodes, separate from the PyGlobalStat adapter, so the
        /// provider's two method groups stay independent.
        /// </summary>
        private class NonLocalStatDelegate : AstDelegate<PyNonLocalStat, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public NonLocalStatDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyNonLocalStat node, TContext ctx)
			{
                // Calls VisitNonLocalStat on owner.
                this.owner.VisitNonLocalStat(node, ctx);
			}
			protected override void BeforeChildren(PyNonLocalStat node, TContext ctx)
			{
                this.owner.BeforeChildrenNonLocalStat(node, ctx);
			}
			protected override void AfterChildren(PyNonLocalStat node, TContext ctx)
			{
                this.owner.AfterChildrenNonLocalStat(node, ctx);
			}
			protected override void EnterNode(PyNonLocalStat node, TContext ctx)
			{
                this.owner.EnterNodeNonLocalStat(node, ctx);
			}
			protected override void ExitNode(PyNonLocalStat node, TContext ctx)
			{
                this.owner.ExitNodeNonLocalStat(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyPass nodes.
        /// </summary>
        private class PassDelegate : AstDelegate<PyPass, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public PassDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyPass node, TContext ctx)
			{
                // Pass-through to VisitPass. An unhandled exception from the provider propagates
                // out of this hook.
                this.owner.VisitPass(node, ctx);
			}
			protected override void BeforeChildren(PyPass node, TContext ctx)
			{
                this.owner.BeforeChildrenPass(node, ctx);
			}
			protected override void AfterChildren(PyPass node, TContext ctx)
			{
                this.owner.AfterChildrenPass(node, ctx);
			}
			protected override void EnterNode(PyPass node, TContext ctx)
			{
                this.owner.EnterNodePass(node, ctx);
			}
			protected override void ExitNode(PyPass node, TContext ctx)
			{
                this.owner.ExitNodePass(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyReturn nodes, forwarding all five hooks to the Return-named provider
        /// methods.
        /// </summary>
        private class ReturnDelegate : AstDelegate<PyReturn, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public ReturnDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyReturn node, TContext ctx)
			{
                // The provider gets the PyReturn node itself. Whatever child structure the node
                // exposes is read on the provider side, not here.
                this.owner.VisitReturn(node, ctx);
			}
			protected override void BeforeChildren(PyReturn node, TContext ctx)
			{
                this.owner.BeforeChildrenReturn(node, ctx);
			}
			protected override void AfterChildren(PyReturn node, TContext ctx)
			{
                this.owner.AfterChildrenReturn(node, ctx);
			}
			protected override void EnterNode(PyReturn node, TContext ctx)
			{
                this.owner.EnterNodeReturn(node, ctx);
			}
			protected override void ExitNode(PyReturn node, TContext ctx)
			{
                this.owner.ExitNodeReturn(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PySimpleStat nodes. A provider that handles both this and a more specific
        /// statement adapter sees separate calls, one per node object each adapter is invoked for.
        /// </summary>
        private class SimpleStatDelegate : AstDelegate<PySimpleStat, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public SimpleStatDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PySimpleStat node, TContext ctx)
			{
                // Forwards to VisitSimpleStat.
                this.owner.VisitSimpleStat(node, ctx);
			}
			protected override void BeforeChildren(PySimpleStat node, TContext ctx)
			{
                this.owner.BeforeChildrenSimpleStat(node, ctx);
			}
			protected override void AfterChildren(PySimpleStat node, TContext ctx)
			{
                this.owner.AfterChildrenSimpleStat(node, ctx);
			}
			protected override void EnterNode(PySimpleStat node, TContext ctx)
			{
                this.owner.EnterNodeSimpleStat(node, ctx);
			}
			protected override void ExitNode(PySimpleStat node, TContext ctx)
			{
                this.owner.ExitNodeSimpleStat(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyStarExprs nodes.
        /// </summary>
        private class StarExprsDelegate : AstDelegate<PyStarExprs, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public StarExprsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyStarExprs node, TContext ctx)
			{
                // Calls VisitStarExprs with unchanged arguments.
                this.owner.VisitStarExprs(node, ctx);
			}
			protected override void BeforeChildren(PyStarExprs node, TContext ctx)
			{
                this.owner.BeforeChildrenStarExprs(node, ctx);
			}
			protected override void AfterChildren(PyStarExprs node, TContext ctx)
			{
                this.owner.AfterChildrenStarExprs(node, ctx);
			}
			protected override void EnterNode(PyStarExprs node, TContext ctx)
			{
                this.owner.EnterNodeStarExprs(node, ctx);
			}
			protected override void ExitNode(PyStarExprs node, TContext ctx)
			{
                this.owner.ExitNodeStarExprs(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyUnsupportedStat nodes. The adapter forwards these like any other node, so
        /// any special handling must happen in the provider methods it calls.
        /// </summary>
        private class UnsupportedStatDelegate : AstDelegate<PyUnsupportedStat, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public UnsupportedStatDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyUnsupportedStat node, TContext ctx)
			{
                // Forwards to VisitUnsupportedStat without any check of its own.
                this.owner.VisitUnsupportedStat(node, ctx);
			}
			protected override void BeforeChildren(PyUnsupportedStat node, TContext ctx)
			{
                this.owner.BeforeChildrenUnsupportedStat(node, ctx);
			}
			protected override void AfterChildren(PyUnsupportedStat node, TContext ctx)
			{
                this.owner.AfterChildrenUnsupportedStat(node, ctx);
			}
			protected override void EnterNode(PyUnsupportedStat node, TContext ctx)
			{
                this.owner.EnterNodeUnsupportedStat(node, ctx);
			}
			protected override void ExitNode(PyUnsupportedStat node, TContext ctx)
			{
                this.owner.ExitNodeUnsupportedStat(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyYieldStat nodes.
        /// </summary>
        private class YieldStatDelegate : AstDelegate<PyYieldStat, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public YieldStatDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyYieldStat node, TContext ctx)
			{
                // Calls VisitYieldStat on the captured provider.
                this.owner.VisitYieldStat(node, ctx);
			}
			protected override void BeforeChildren(PyYieldStat node, TContext ctx)
			{
                this.owner.BeforeChildrenYieldStat(node, ctx);
			}
			protected override void AfterChildren(PyYieldStat node, TContext ctx)
			{
                this.owner.AfterChildrenYieldStat(node, ctx);
			}
			protected override void EnterNode(PyYieldStat node, TContext ctx)
			{
                this.owner.EnterNodeYieldStat(node, ctx);
			}
			protected override void ExitNode(PyYieldStat node, TContext ctx)
			{
                this.owner.ExitNodeYieldStat(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyFromExpr nodes. It lives among statement adapters but is routed the same
        /// way, with its own FromExpr-named provider methods.
        /// </summary>
        private class FromExprDelegate : AstDelegate<PyFromExpr, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public FromExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyFromExpr node, TContext ctx)
			{
                // Forwards to VisitFromExpr.
                this.owner.VisitFromExpr(node, ctx);
			}
			protected override void BeforeChildren(PyFromExpr node, TContext ctx)
			{
                this.owner.BeforeChildrenFromExpr(node, ctx);
			}
			protected override void AfterChildren(PyFromExpr node, TContext ctx)
			{
                this.owner.AfterChildrenFromExpr(node, ctx);
			}
			protected override void EnterNode(PyFromExpr node, TContext ctx)
			{
                this.owner.EnterNodeFromExpr(node, ctx);
			}
			protected override void ExitNode(PyFromExpr node, TContext ctx)
			{
                this.owner.ExitNodeFromExpr(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyRaise nodes. It is separate from the PyRaiseExpr adapter below, so the two
        /// node types never share a provider method.
        /// </summary>
        private class RaiseDelegate : AstDelegate<PyRaise, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public RaiseDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyRaise node, TContext ctx)
			{
                // Calls VisitRaise with the node and context.
                this.owner.VisitRaise(node, ctx);
			}
			protected override void BeforeChildren(PyRaise node, TContext ctx)
			{
                this.owner.BeforeChildrenRaise(node, ctx);
			}
			protected override void AfterChildren(PyRaise node, TContext ctx)
			{
                this.owner.AfterChildrenRaise(node, ctx);
			}
			protected override void EnterNode(PyRaise node, TContext ctx)
			{
                this.owner.EnterNodeRaise(node, ctx);
			}
			protected override void ExitNode(PyRaise node, TContext ctx)
			{
                this.owner.ExitNodeRaise(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyRaiseExpr nodes, using the same owner-plus-request construction as its
        /// neighbors.
        /// </summary>
        private class RaiseExprDelegate : AstDelegate<PyRaiseExpr, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public RaiseExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyRaiseExpr node, TContext ctx)
			{
                // Forwards to VisitRaiseExpr.
                this.owner.VisitRaiseExpr(node, ctx);
			}
			protected override void BeforeChildren(PyRaiseExpr node, TContext ctx)
			{
                this.owner.BeforeChildrenRaiseExpr(node, ctx);
			}
			protected override void AfterChildren(PyRaiseExpr node, TContext ctx)
			{
                this.owner.AfterChildrenRaiseExpr(node, ctx);
			}
			protected override void EnterNode(PyRaiseExpr node, TContext ctx)
			{
                this.owner.EnterNodeRaiseExpr(node, ctx);
			}
			protected override void ExitNode(PyRaiseExpr node, TContext ctx)
			{
                this.owner.ExitNodeRaiseExpr(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyFString nodes. The string adapters below follow one pattern, differing
        /// only in node type and target method names.
        /// </summary>
        private class FStringDelegate : AstDelegate<PyFString, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public FStringDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyFString node, TContext ctx)
			{
                // Calls VisitFString on owner with the original arguments.
                this.owner.VisitFString(node, ctx);
			}
			protected override void BeforeChildren(PyFString node, TContext ctx)
			{
                this.owner.BeforeChildrenFString(node, ctx);
			}
			protected override void AfterChildren(PyFString node, TContext ctx)
			{
                this.owner.AfterChildrenFString(node, ctx);
			}
			protected override void EnterNode(PyFString node, TContext ctx)
			{
                this.owner.EnterNodeFString(node, ctx);
			}
			protected override void ExitNode(PyFString node, TContext ctx)
			{
                this.owner.ExitNodeFString(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyRString nodes.
        /// </summary>
        private class RStringDelegate : AstDelegate<PyRString, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public RStringDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyRString node, TContext ctx)
			{
                // Forwards to VisitRString.
                this.owner.VisitRString(node, ctx);
			}
			protected override void BeforeChildren(PyRString node, TContext ctx)
			{
                this.owner.BeforeChildrenRString(node, ctx);
			}
			protected override void AfterChildren(PyRString node, TContext ctx)
			{
                this.owner.AfterChildrenRString(node, ctx);
			}
			protected override void EnterNode(PyRString node, TContext ctx)
			{
                this.owner.EnterNodeRString(node, ctx);
			}
			protected override void ExitNode(PyRString node, TContext ctx)
			{
                this.owner.ExitNodeRString(node, ctx);
			}
		}
        /// <summary>
        /// Adapter for PyUString nodes.
        /// </summary>
        private class UStringDelegate : AstDelegate<PyUString, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			public UStringDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(PyUString node, TContext ctx)
			{
                // Calls VisitUString on the provider held by this adapter.
                this.owner.VisitUString(node, ctx);
			}
			protected override void BeforeChildren(PyUString node, TContext ctx)
			{
                this.owner.BeforeChildrenUString(node, ctx);
			}
			protected override void AfterChildren(PyUString node, TContext ctx)
			{
                this.owner.AfterChildrenUString(node, ctx);
			}
			protected override void EnterNode(PyUString node, TContext ctx)
			{
                this.owner.EnterNodeUString(node, ctx);
			}
			protected override void ExitNode(PyUString node, TContext ctx)
			{
                this.owner.ExitNodeUString(node, ctx);
			}
		}

		#endregion
		#region argument node delegates
        private partial class TailArgumentsDelegate : AstDelegate<PyTailArguments, TContext>
		{
			/// <summary>
			/// Provider reference for PyTailArguments hooks. Like the other fields, it is readonly
			/// and assigned only in the constructor.
			/// </summary>
			private readonly PyDelegateProvider<TContext> owner;
			/// <summary>
			/// Same construction contract as the node adapters above: the request goes to
			/// AstDelegate and the owner is kept for forwarding.
			/// </summary>
			public TailArgumentsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards to VisitTailArguments. The node and ctx pass through unchanged, just as in
			/// the statement adapters.
			/// </summary>
			protected override void Visit(PyTailArguments node, TContext ctx)
			{
                this.owner.VisitTailArguments(node, ctx);
			}
			/// <summary>
			/// This class body overrides only Visit, BeforeChildren and AfterChildren. The matching
			/// provider methods are the three TailArguments hooks called here.
			/// </summary>
			protected override void BeforeChildren(PyTailArguments node, TContext ctx)
			{
                this.owner.BeforeChildrenTailArguments(node, ctx);
			}
			/// <summary>
			/// AfterChildren forwards last in this class, and no EnterNode or ExitNode override
			/// appears in this body.
			/// </summary>
			protected override void AfterChildren(PyTailArguments node, TContext ctx)
			{
                this.owner.AfterChildrenTailArguments(node, ctx);
			}
		}
		#endregion
    }
}
