/*
 * Routes visitor hooks for a set of Scala AST node types back to one provider object. For each
 * node type there is a small nested delegate class, derived from AstDelegate for that node type
 * and the provider's TContext, that overrides Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode. Each override hands the node and context straight to the provider method whose name is
 * the hook name followed by the node-type suffix. The delegates keep no state beyond a read-only
 * provider reference, so all behavior and any data shared across nodes live in the provider and in
 * the context object. When and in what order the hooks fire is decided by the AstDelegate base,
 * not here. Most delegates take the provider and a VisitorRequest in their constructor and pass
 * the request on to the base.
 */
#nullable enable

using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Scala.AST
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
  
	public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
	{
		#region  Delegates Definitions

		partial class Path1ThisDelegate : AstDelegate<SclPath1This,TContext>
		{
		 /// <summary>
		 /// SclPath1This nodes reach the provider's Path1This-suffixed methods through owner. Each
		 /// override is a single call, so the provider gets exactly the node and ctx the base
		 /// passed in, with nothing filtered, reordered or replaced here.
		 /// </summary>
		 protected override void Visit(SclPath1This node, TContext ctx) {
				owner.VisitPath1This(node,ctx);
			}
			protected override void BeforeChildren(SclPath1This node, TContext ctx) {
				owner.BeforeChildrenPath1This(node,ctx);
			}
			protected override void AfterChildren(SclPath1This node, TContext ctx) {
				owner.AfterChildrenPath1This(node,ctx);
			}
			protected override void EnterNode(SclPath1This node, TContext ctx) {
				owner.EnterNodePath1This(node,ctx);
			}
			protected override void ExitNode(SclPath1This node, TContext ctx) {
				owner.ExitNodePath1This(node,ctx);
			}

		}
		/// <summary>
		/// Has no access modifier, so as a nested type it is private to SclDelegateProvider and can
		/// only be built by code inside the provider. Being nested also lets its overrides call
		/// provider members that are not public.
		/// </summary>
		class PathDelegate : AstDelegate<SclPath,TContext>
		{
		 /// <summary>
		 /// Read-only and set once in the constructor. The hooks dereference it without a null
		 /// check, so a null provider does not fail at construction but with a
		 /// NullReferenceException on the first hook call. Under #nullable enable, passing null to
		 /// the non-nullable parameter draws a compiler warning.
		 /// </summary>
		 private readonly SclDelegateProvider<TContext> owner;

		 /// <summary>
		 /// The request goes to the AstDelegate base unchanged. This class neither reads nor keeps
		 /// it, so whatever the request controls is handled entirely by the base.
		 /// </summary>
		 public PathDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 /// <summary>
		 /// ctx is passed on as received. If TContext is a reference type, the provider works on
		 /// the shared instance, and its changes are visible to later hooks. If TContext is a value
		 /// type, each call gets a copy, so changes the provider makes to ctx do not flow back to
		 /// the caller.
		 /// </summary>
		 protected override void Visit(SclPath node, TContext ctx) {
				owner.VisitPath(node,ctx);
			}
			protected override void BeforeChildren(SclPath node, TContext ctx) {
				owner.BeforeChildrenPath(node,ctx);
			}
			protected override void AfterChildren(SclPath node, TContext ctx) {
				owner.AfterChildrenPath(node,ctx);
			}
			protected override void EnterNode(SclPath node, TContext ctx) {
				owner.EnterNodePath(node,ctx);
			}
			/// <summary>
			/// No try/catch wraps any forwarding call in this class. An exception thrown by a
			/// provider hook such as ExitNodePath passes through the override unchanged and reaches
			/// whatever invoked the delegate.
			/// </summary>
			protected override void ExitNode(SclPath node, TContext ctx) {
				owner.ExitNodePath(node,ctx);
			}

		}
		/// <summary>
		/// Same forwarding shape as PathDelegate, bound to SclClassQualifier. The generic argument
		/// and the five ClassQualifier-suffixed provider calls must be renamed together, because
		/// each call only compiles against a provider method that accepts this node type.
		/// </summary>
		class ClassQualifierDelegate : AstDelegate<SclClassQualifier,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public ClassQualifierDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclClassQualifier node, TContext ctx) {
				owner.VisitClassQualifier(node,ctx);
			}
			protected override void BeforeChildren(SclClassQualifier node, TContext ctx) {
				owner.BeforeChildrenClassQualifier(node,ctx);
			}
			protected override void AfterChildren(SclClassQualifier node, TContext ctx) {
				owner.AfterChildrenClassQualifier(node,ctx);
			}
			protected override void EnterNode(SclClassQualifier node, TContext ctx) {
				owner.EnterNodeClassQualifier(node,ctx);
			}
			protected override void ExitNode(SclClassQualifier node, TContext ctx) {
				owner.ExitNodeClassQualifier(node,ctx);
			}

		}
		/// <summary>
		/// Handles SclIds. To add hooks for another node type, copy this pattern: a private nested
		/// AstDelegate subclass, a read-only owner, a constructor that passes the request to base,
		/// and five one-line overrides naming the matching provider methods.
		/// </summary>
		class IdsDelegate : AstDelegate<SclIds,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public IdsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclIds node, TContext ctx) {
				owner.VisitIds(node,ctx);
			}
			protected override void BeforeChildren(SclIds node, TContext ctx) {
				owner.BeforeChildrenIds(node,ctx);
			}
			protected override void AfterChildren(SclIds node, TContext ctx) {
				owner.AfterChildrenIds(node,ctx);
			}
			protected override void EnterNode(SclIds node, TContext ctx) {
				owner.EnterNodeIds(node,ctx);
			}
			protected override void ExitNode(SclIds node, TContext ctx) {
				owner.ExitNodeIds(node,ctx);
			}

		}
		/// <summary>
		/// SclQualId gets a delegate separate from those for SclIds and SclStableId. The provider
		/// can therefore react to each of these node types through its own suffixed methods,
		/// without branching on the node's type inside one shared handler.
		/// </summary>
		class QualIdDelegate : AstDelegate<SclQualId,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public QualIdDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclQualId node, TContext ctx) {
				owner.VisitQualId(node,ctx);
			}
			protected override void BeforeChildren(SclQualId node, TContext ctx) {
				owner.BeforeChildrenQualId(node,ctx);
			}
			protected override void AfterChildren(SclQualId node, TContext ctx) {
				owner.AfterChildrenQualId(node,ctx);
			}
			protected override void EnterNode(SclQualId node, TContext ctx) {
				owner.EnterNodeQualId(node,ctx);
			}
			protected override void ExitNode(SclQualId node, TContext ctx) {
				owner.ExitNodeQualId(node,ctx);
			}

		}
		/// <summary>
		/// Forwards SclStableId hooks. Nothing runs between receiving a hook and calling the
		/// provider, so the order of calls the provider sees for this node type is exactly the
		/// order in which the AstDelegate base invokes these overrides.
		/// </summary>
		class StableIdDelegate : AstDelegate<SclStableId,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public StableIdDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclStableId node, TContext ctx) {
				owner.VisitStableId(node,ctx);
			}
			protected override void BeforeChildren(SclStableId node, TContext ctx) {
				owner.BeforeChildrenStableId(node,ctx);
			}
			protected override void AfterChildren(SclStableId node, TContext ctx) {
				owner.AfterChildrenStableId(node,ctx);
			}
			protected override void EnterNode(SclStableId node, TContext ctx) {
				owner.EnterNodeStableId(node,ctx);
			}
			protected override void ExitNode(SclStableId node, TContext ctx) {
				owner.ExitNodeStableId(node,ctx);
			}

		}
		/// <summary>
		/// Four delegates in a row cover SclClassParam, SclClassParamClause, SclClassParamClauses
		/// and SclClassParams. Each node type triggers only its own set of provider calls. A
		/// handler for one of them should not assume another has already run, unless the base's
		/// traversal order guarantees it.
		/// </summary>
		class ClassParamDelegate : AstDelegate<SclClassParam,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public ClassParamDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclClassParam node, TContext ctx) {
				owner.VisitClassParam(node,ctx);
			}
			protected override void BeforeChildren(SclClassParam node, TContext ctx) {
				owner.BeforeChildrenClassParam(node,ctx);
			}
			protected override void AfterChildren(SclClassParam node, TContext ctx) {
				owner.AfterChildrenClassParam(node,ctx);
			}
			protected override void EnterNode(SclClassParam node, TContext ctx) {
				owner.EnterNodeClassParam(node,ctx);
			}
			protected override void ExitNode(SclClassParam node, TContext ctx) {
				owner.ExitNodeClassParam(node,ctx);
			}

		}
		/// <summary>
		/// Forwards SclClassParamClause hooks to the provider given at construction. Two instances
		/// built with different providers would send the same node type to different handler sets,
		/// since owner is the only thing that picks the target.
		/// </summary>
		class ClassParamClauseDelegate : AstDelegate<SclClassParamClause,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public ClassParamClauseDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclClassParamClause node, TContext ctx) {
				owner.VisitClassParamClause(node,ctx);
			}
			protected override void BeforeChildren(SclClassParamClause node, TContext ctx) {
				owner.BeforeChildrenClassParamClause(node,ctx);
			}
			protected override void AfterChildren(SclClassParamClause node, TContext ctx) {
				owner.AfterChildrenClassParamClause(node,ctx);
			}
			protected override void EnterNode(SclClassParamClause node, TContext ctx) {
				owner.EnterNodeClassParamClause(node,ctx);
			}
			protected override void ExitNode(SclClassParamClause node, TContext ctx) {
				owner.ExitNodeClassParamClause(node,ctx);
			}

		}
		/// <summary>
		/// The plural SclClassParamClauses node has its own delegate. Its
		/// ClassParamClauses-suffixed provider methods are distinct from the singular
		/// ClassParamClause ones, so changing a handler for one node type leaves the other
		/// untouched.
		/// </summary>
		class ClassParamClausesDelegate : AstDelegate<SclClassParamClauses,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public ClassParamClausesDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclClassParamClauses node, TContext ctx) {
				owner.VisitClassParamClauses(node,ctx);
			}
			protected override void BeforeChildren(SclClassParamClauses node, TContext ctx) {
				owner.BeforeChildrenClassParamClauses(node,ctx);
			}
			protected override void AfterChildren(SclClassParamClauses node, TContext ctx) {
				owner.AfterChildrenClassParamClauses(node,ctx);
			}
			protected override void EnterNode(SclClassParamClauses node, TContext ctx) {
				owner.EnterNodeClassParamClauses(node,ctx);
			}
			protected override void ExitNode(SclClassParamClauses node, TContext ctx) {
				owner.ExitNodeClassParamClauses(node,ctx);
			}

		}
		/// <summary>
		/// Routes SclClassParams hooks. The delegate never passes itself to the provider, so
		/// provider methods cannot tell which delegate instance called them. Any data a handler
		/// needs must travel in the node or in ctx.
		/// </summary>
		class ClassParamsDelegate : AstDelegate<SclClassParams,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public ClassParamsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclClassParams node, TContext ctx) {
				owner.VisitClassParams(node,ctx);
			}
			protected override void BeforeChildren(SclClassParams node, TContext ctx) {
				owner.BeforeChildrenClassParams(node,ctx);
			}
			protected override void AfterChildren(SclClassParams node, TContext ctx) {
				owner.AfterChildrenClassParams(node,ctx);
			}
			protected override void EnterNode(SclClassParams node, TContext ctx) {
				owner.EnterNodeClassParams(node,ctx);
			}
			protected override void ExitNode(SclClassParams node, TContext ctx) {
				owner.ExitNodeClassParams(node,ctx);
			}

		}
		/// <summary>
		/// SclImplicitClassParams has its own delegate, apart from ClassParamsDelegate. Although
		/// the two names share a stem, the overrides here reach only the
		/// ImplicitClassParams-suffixed provider methods.
		/// </summary>
		class ImplicitClassParamsDelegate : AstDelegate<SclImplicitClassParams,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public ImplicitClassParamsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclImplicitClassParams node, TContext ctx) {
				owner.VisitImplicitClassParams(node,ctx);
			}
			protected override void BeforeChildren(SclImplicitClassParams node, TContext ctx) {
				owner.BeforeChildrenImplicitClassParams(node,ctx);
			}
			protected override void AfterChildren(SclImplicitClassParams node, TContext ctx) {
				owner.AfterChildrenImplicitClassParams(node,ctx);
			}
			protected override void EnterNode(SclImplicitClassParams node, TContext ctx) {
				owner.EnterNodeImplicitClassParams(node,ctx);
			}
			protected override void ExitNode(SclImplicitClassParams node, TContext ctx) {
				owner.ExitNodeImplicitClassParams(node,ctx);
			}

		}
		/// <summary>
		/// Forwards SclCompoundTypeAnnotType hooks. This node type and SclCompoundTypeRefinement,
		/// handled just below, are routed independently, each to its own suffixed provider methods.
		/// </summary>
		class CompoundTypeAnnotTypeDelegate : AstDelegate<SclCompoundTypeAnnotType,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public CompoundTypeAnnotTypeDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclCompoundTypeAnnotType node, TContext ctx) {
				owner.VisitCompoundTypeAnnotType(node,ctx);
			}
			protected override void BeforeChildren(SclCompoundTypeAnnotType node, TContext ctx) {
				owner.BeforeChildrenCompoundTypeAnnotType(node,ctx);
			}
			protected override void AfterChildren(SclCompoundTypeAnnotType node, TContext ctx) {
				owner.AfterChildrenCompoundTypeAnnotType(node,ctx);
			}
			protected override void EnterNode(SclCompoundTypeAnnotType node, TContext ctx) {
				owner.EnterNodeCompoundTypeAnnotType(node,ctx);
			}
			protected override void ExitNode(SclCompoundTypeAnnotType node, TContext ctx) {
				owner.ExitNodeCompoundTypeAnnotType(node,ctx);
			}

		}
		/// <summary>
		/// All five hooks shown are overridden, and none calls base. Whatever body AstDelegate
		/// gives these hooks is therefore replaced by the forwarding call rather than combined with
		/// it. For example, BeforeChildren here runs only BeforeChildrenCompoundTypeRefinement.
		/// </summary>
		class CompoundTypeRefinementDelegate : AstDelegate<SclCompoundTypeRefinement,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public CompoundTypeRefinementDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclCompoundTypeRefinement node, TContext ctx) {
				owner.VisitCompoundTypeRefinement(node,ctx);
			}
			protected override void BeforeChildren(SclCompoundTypeRefinement node, TContext ctx) {
				owner.BeforeChildrenCompoundTypeRefinement(node,ctx);
			}
			protected override void AfterChildren(SclCompoundTypeRefinement node, TContext ctx) {
				owner.AfterChildrenCompoundTypeRefinement(node,ctx);
			}
			protected override void EnterNode(SclCompoundTypeRefinement node, TContext ctx) {
				owner.EnterNodeCompoundTypeRefinement(node,ctx);
			}
			protected override void ExitNode(SclCompoundTypeRefinement node, TContext ctx) {
				owner.ExitNodeCompoundTypeRefinement(node,ctx);
			}

		}
		/// <summary>
		/// Forwards SclExistentialDclType hooks. Its sibling for SclExistentialDclVal calls a
		/// parallel set of provider methods, so the provider can treat the two node types
		/// differently without type checks.
		/// </summary>
		class ExistentialDclTypeDelegate : AstDelegate<SclExistentialDclType,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public ExistentialDclTypeDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclExistentialDclType node, TContext ctx) {
				owner.VisitExistentialDclType(node,ctx);
			}
			protected override void BeforeChildren(SclExistentialDclType node, TContext ctx) {
				owner.BeforeChildrenExistentialDclType(node,ctx);
			}
			protected override void AfterChildren(SclExistentialDclType node, TContext ctx) {
				owner.AfterChildrenExistentialDclType(node,ctx);
			}
			protected override void EnterNode(SclExistentialDclType node, TContext ctx) {
				owner.EnterNodeExistentialDclType(node,ctx);
			}
			protected override void ExitNode(SclExistentialDclType node, TContext ctx) {
				owner.ExitNodeExistentialDclType(node,ctx);
			}

		}
		/// <summary>
		/// None of these overrides returns a value or reads a result from the provider. Provider
		/// hooks for SclExistentialDclVal can report back only through side effects on the node, on
		/// ctx or on the provider's own state.
		/// </summary>
		class ExistentialDclValDelegate : AstDelegate<SclExistentialDclVal,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public ExistentialDclValDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclExistentialDclVal node, TContext ctx) {
				owner.VisitExistentialDclVal(node,ctx);
			}
			protected override void BeforeChildren(SclExistentialDclVal node, TContext ctx) {
				owner.BeforeChildrenExistentialDclVal(node,ctx);
			}
			protected override void AfterChildren(SclExistentialDclVal node, TContext ctx) {
				owner.AfterChildrenExistentialDclVal(node,ctx);
			}
			protected override void EnterNode(SclExistentialDclVal node, TContext ctx) {
				owner.EnterNodeExistentialDclVal(node,ctx);
			}
			protected override void ExitNode(SclExistentialDclVal node, TContext ctx) {
				owner.ExitNodeExistentialDclVal(node,ctx);
			}

		}
		/// <summary>
		/// Routes SclFunctionArgTypesInfixType hooks. This node type has a delegate separate from
		/// SclInfixType's, so these overrides call only the FunctionArgTypesInfixType-suffixed
		/// handlers, never the InfixType ones.
		/// </summary>
		class FunctionArgTypesInfixTypeDelegate : AstDelegate<SclFunctionArgTypesInfixType,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public FunctionArgTypesInfixTypeDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclFunctionArgTypesInfixType node, TContext ctx) {
				owner.VisitFunctionArgTypesInfixType(node,ctx);
			}
			protected override void BeforeChildren(SclFunctionArgTypesInfixType node, TContext ctx) {
				owner.BeforeChildrenFunctionArgTypesInfixType(node,ctx);
			}
			protected override void AfterChildren(SclFunctionArgTypesInfixType node, TContext ctx) {
				owner.AfterChildrenFunctionArgTypesInfixType(node,ctx);
			}
			protected override void EnterNode(SclFunctionArgTypesInfixType node, TContext ctx) {
				owner.EnterNodeFunctionArgTypesInfixType(node,ctx);
			}
			protected override void ExitNode(SclFunctionArgTypesInfixType node, TContext ctx) {
				owner.ExitNodeFunctionArgTypesInfixType(node,ctx);
			}

		}
		/// <summary>
		/// Forwards SclFunctionArgTypesParamTypes hooks. Together with the infix variant above, it
		/// gives the provider two separately named handler sets for the two FunctionArgTypes node
		/// types.
		/// </summary>
		class FunctionArgTypesParamTypesDelegate : AstDelegate<SclFunctionArgTypesParamTypes,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public FunctionArgTypesParamTypesDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclFunctionArgTypesParamTypes node, TContext ctx) {
				owner.VisitFunctionArgTypesParamTypes(node,ctx);
			}
			protected override void BeforeChildren(SclFunctionArgTypesParamTypes node, TContext ctx) {
				owner.BeforeChildrenFunctionArgTypesParamTypes(node,ctx);
			}
			protected override void AfterChildren(SclFunctionArgTypesParamTypes node, TContext ctx) {
				owner.AfterChildrenFunctionArgTypesParamTypes(node,ctx);
			}
			protected override void EnterNode(SclFunctionArgTypesParamTypes node, TContext ctx) {
				owner.EnterNodeFunctionArgTypesParamTypes(node,ctx);
			}
			protected override void ExitNode(SclFunctionArgTypesParamTypes node, TContext ctx) {
				owner.ExitNodeFunctionArgTypesParamTypes(node,ctx);
			}

		}
		/// <summary>
		/// SclRefineStatDcl hooks go to the RefineStatDcl-suffixed provider methods. The class has
		/// only a read-only field, so reentrant calls for nested nodes of the same type change
		/// nothing in the delegate itself.
		/// </summary>
		class RefineStatDclDelegate : AstDelegate<SclRefineStatDcl,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public RefineStatDclDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclRefineStatDcl node, TContext ctx) {
				owner.VisitRefineStatDcl(node,ctx);
			}
			protected override void BeforeChildren(SclRefineStatDcl node, TContext ctx) {
				owner.BeforeChildrenRefineStatDcl(node,ctx);
			}
			protected override void AfterChildren(SclRefineStatDcl node, TContext ctx) {
				owner.AfterChildrenRefineStatDcl(node,ctx);
			}
			protected override void EnterNode(SclRefineStatDcl node, TContext ctx) {
				owner.EnterNodeRefineStatDcl(node,ctx);
			}
			protected override void ExitNode(SclRefineStatDcl node, TContext ctx) {
				owner.ExitNodeRefineStatDcl(node,ctx);
			}

		}
		/// <summary>
		/// Forwards SclRefineStatType hooks, keeping them apart from SclRefineStatDcl. Each of the
		/// two node types has its own five provider entry points.
		/// </summary>
		class RefineStatTypeDelegate : AstDelegate<SclRefineStatType,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public RefineStatTypeDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclRefineStatType node, TContext ctx) {
				owner.VisitRefineStatType(node,ctx);
			}
			protected override void BeforeChildren(SclRefineStatType node, TContext ctx) {
				owner.BeforeChildrenRefineStatType(node,ctx);
			}
			protected override void AfterChildren(SclRefineStatType node, TContext ctx) {
				owner.AfterChildrenRefineStatType(node,ctx);
			}
			protected override void EnterNode(SclRefineStatType node, TContext ctx) {
				owner.EnterNodeRefineStatType(node,ctx);
			}
			protected override void ExitNode(SclRefineStatType node, TContext ctx) {
				owner.ExitNodeRefineStatType(node,ctx);
			}

		}
		/// <summary>
		/// Routes SclAnnotType hooks. As a nested class it uses the enclosing provider's TContext,
		/// so it can only be paired with a provider of the same context type, and ctx reaches
		/// AnnotType handlers with no conversion.
		/// </summary>
		class AnnotTypeDelegate : AstDelegate<SclAnnotType,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public AnnotTypeDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclAnnotType node, TContext ctx) {
				owner.VisitAnnotType(node,ctx);
			}
			protected override void BeforeChildren(SclAnnotType node, TContext ctx) {
				owner.BeforeChildrenAnnotType(node,ctx);
			}
			protected override void AfterChildren(SclAnnotType node, TContext ctx) {
				owner.AfterChildrenAnnotType(node,ctx);
			}
			protected override void EnterNode(SclAnnotType node, TContext ctx) {
				owner.EnterNodeAnnotType(node,ctx);
			}
			protected override void ExitNode(SclAnnotType node, TContext ctx) {
				owner.ExitNodeAnnotType(node,ctx);
			}

		}
		/// <summary>
		/// Forwards SclColonType hooks. The provider must declare all five ColonType-suffixed
		/// methods with a parameter accepting this node type and TContext, or this class does not
		/// compile.
		/// </summary>
		class ColonTypeDelegate : AstDelegate<SclColonType,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public ColonTypeDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclColonType node, TContext ctx) {
				owner.VisitColonType(node,ctx);
			}
			protected override void BeforeChildren(SclColonType node, TContext ctx) {
				owner.BeforeChildrenColonType(node,ctx);
			}
			protected override void AfterChildren(SclColonType node, TContext ctx) {
				owner.AfterChildrenColonType(node,ctx);
			}
			protected override void EnterNode(SclColonType node, TContext ctx) {
				owner.EnterNodeColonType(node,ctx);
			}
			protected override void ExitNode(SclColonType node, TContext ctx) {
				owner.ExitNodeColonType(node,ctx);
			}

		}
		/// <summary>
		/// SclExistentialClause is routed separately from the two ExistentialDcl delegates.
		/// Handlers for the clause node and for the declarations inside it are therefore separate
		/// provider methods.
		/// </summary>
		class ExistentialClauseDelegate : AstDelegate<SclExistentialClause,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public ExistentialClauseDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclExistentialClause node, TContext ctx) {
				owner.VisitExistentialClause(node,ctx);
			}
			protected override void BeforeChildren(SclExistentialClause node, TContext ctx) {
				owner.BeforeChildrenExistentialClause(node,ctx);
			}
			protected override void AfterChildren(SclExistentialClause node, TContext ctx) {
				owner.AfterChildrenExistentialClause(node,ctx);
			}
			protected override void EnterNode(SclExistentialClause node, TContext ctx) {
				owner.EnterNodeExistentialClause(node,ctx);
			}
			protected override void ExitNode(SclExistentialClause node, TContext ctx) {
				owner.ExitNodeExistentialClause(node,ctx);
			}

		}
		/// <summary>
		/// Forwards SclIdCompoundType hooks to their own suffixed provider methods, apart from the
		/// two CompoundType delegates above. Each of the three node types keeps an independent
		/// handler set.
		/// </summary>
		class IdCompoundTypeDelegate : AstDelegate<SclIdCompoundType,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public IdCompoundTypeDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclIdCompoundType node, TContext ctx) {
				owner.VisitIdCompoundType(node,ctx);
			}
			protected override void BeforeChildren(SclIdCompoundType node, TContext ctx) {
				owner.BeforeChildrenIdCompoundType(node,ctx);
			}
			protected override void AfterChildren(SclIdCompoundType node, TContext ctx) {
				owner.AfterChildrenIdCompoundType(node,ctx);
			}
			protected override void EnterNode(SclIdCompoundType node, TContext ctx) {
				owner.EnterNodeIdCompoundType(node,ctx);
			}
			protected override void ExitNode(SclIdCompoundType node, TContext ctx) {
				owner.ExitNodeIdCompoundType(node,ctx);
			}

		}
		/// <summary>
		/// Routes SclInfixType hooks. Every call passes the node it received, so a provider handler
		/// that keeps the node beyond the call holds the same object the traversal is working on.
		/// </summary>
		class InfixTypeDelegate : AstDelegate<SclInfixType,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public InfixTypeDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclInfixType node, TContext ctx) {
				owner.VisitInfixType(node,ctx);
			}
			protected override void BeforeChildren(SclInfixType node, TContext ctx) {
				owner.BeforeChildrenInfixType(node,ctx);
			}
			protected override void AfterChildren(SclInfixType node, TContext ctx) {
				owner.AfterChildrenInfixType(node,ctx);
			}
			protected override void EnterNode(SclInfixType node, TContext ctx) {
				owner.EnterNodeInfixType(node,ctx);
			}
			protected override void ExitNode(SclInfixType node, TContext ctx) {
				owner.ExitNodeInfixType(node,ctx);
			}

		}
		/// <summary>
		/// Forwards SclLowerType hooks. SclUpperType, handled at the end of this group, uses the
		/// same structure with its own UpperType-suffixed methods, so the two node types never
		/// share a handler.
		/// </summary>
		class LowerTypeDelegate : AstDelegate<SclLowerType,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public LowerTypeDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclLowerType node, TContext ctx) {
				owner.VisitLowerType(node,ctx);
			}
			protected override void BeforeChildren(SclLowerType node, TContext ctx) {
				owner.BeforeChildrenLowerType(node,ctx);
			}
			protected override void AfterChildren(SclLowerType node, TContext ctx) {
				owner.AfterChildrenLowerType(node,ctx);
			}
			protected override void EnterNode(SclLowerType node, TContext ctx) {
				owner.EnterNodeLowerType(node,ctx);
			}
			protected override void ExitNode(SclLowerType node, TContext ctx) {
				owner.ExitNodeLowerType(node,ctx);
			}

		}
		/// <summary>
		/// SclRefinement has a delegate apart from SclCompoundTypeRefinement's. The plain
		/// Refinement-suffixed provider methods run only for nodes that reach this delegate.
		/// </summary>
		class RefinementDelegate : AstDelegate<SclRefinement,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public RefinementDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclRefinement node, TContext ctx) {
				owner.VisitRefinement(node,ctx);
			}
			protected override void BeforeChildren(SclRefinement node, TContext ctx) {
				owner.BeforeChildrenRefinement(node,ctx);
			}
			protected override void AfterChildren(SclRefinement node, TContext ctx) {
				owner.AfterChildrenRefinement(node,ctx);
			}
			protected override void EnterNode(SclRefinement node, TContext ctx) {
				owner.EnterNodeRefinement(node,ctx);
			}
			protected override void ExitNode(SclRefinement node, TContext ctx) {
				owner.ExitNodeRefinement(node,ctx);
			}

		}
		/// <summary>
		/// Forwards SclTypeArgs hooks. Because the constructor only stores owner and calls base,
		/// creating one of these objects triggers no provider method.
		/// </summary>
		class TypeArgsDelegate : AstDelegate<SclTypeArgs,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public TypeArgsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclTypeArgs node, TContext ctx) {
				owner.VisitTypeArgs(node,ctx);
			}
			protected override void BeforeChildren(SclTypeArgs node, TContext ctx) {
				owner.BeforeChildrenTypeArgs(node,ctx);
			}
			protected override void AfterChildren(SclTypeArgs node, TContext ctx) {
				owner.AfterChildrenTypeArgs(node,ctx);
			}
			protected override void EnterNode(SclTypeArgs node, TContext ctx) {
				owner.EnterNodeTypeArgs(node,ctx);
			}
			protected override void ExitNode(SclTypeArgs node, TContext ctx) {
				owner.ExitNodeTypeArgs(node,ctx);
			}

		}
		/// <summary>
		/// Routes SclTypeParamClause hooks. Like the other overrides in this file, each hook is a
		/// direct call, so the provider receives the typed node and the context that AstDelegate
		/// supplied.
		/// </summary>
		class TypeParamClauseDelegate : AstDelegate<SclTypeParamClause,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public TypeParamClauseDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclTypeParamClause node, TContext ctx) {
				owner.VisitTypeParamClause(node,ctx);
			}
			protected override void BeforeChildren(SclTypeParamClause node, TContext ctx) {
				owner.BeforeChildrenTypeParamClause(node,ctx);
			}
			protected override void AfterChildren(SclTypeParamClause node, TContext ctx) {
				owner.AfterChildrenTypeParamClause(node,ctx);
			}
			protected override void EnterNode(SclTypeParamClause node, TContext ctx) {
				owner.EnterNodeTypeParamClause(node,ctx);
			}
			protected override void ExitNode(SclTypeParamClause node, TContext ctx) {
				owner.ExitNodeTypeParamClause(node,ctx);
			}

		}
		/// <summary>
		/// SclTypes gets its own delegate, separate from TypeArgsDelegate. The Types-suffixed and
		/// TypeArgs-suffixed handler sets can change independently.
		/// </summary>
		class TypesDelegate : AstDelegate<SclTypes,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public TypesDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclTypes node, TContext ctx) {
				owner.VisitTypes(node,ctx);
			}
			protected override void BeforeChildren(SclTypes node, TContext ctx) {
				owner.BeforeChildrenTypes(node,ctx);
			}
			protected override void AfterChildren(SclTypes node, TContext ctx) {
				owner.AfterChildrenTypes(node,ctx);
			}
			protected override void EnterNode(SclTypes node, TContext ctx) {
				owner.EnterNodeTypes(node,ctx);
			}
			protected override void ExitNode(SclTypes node, TContext ctx) {
				owner.ExitNodeTypes(node,ctx);
			}

		}
		/// <summary>
		/// Forwards SclUpperType hooks to the five UpperType-suffixed provider methods. Like every
		/// delegate in this group, it adds no logic of its own, so any change in how these nodes
		/// are handled belongs in the provider.
		/// </summary>
		class UpperTypeDelegate : AstDelegate<SclUpperType,TContext>
		{
		 private readonly SclDelegateProvider<TContext> owner;

		 public UpperTypeDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

		 protected override void Visit(SclUpperType node, TContext ctx) {
				owner.VisitUpperType(node,ctx);
			}
			protected override void BeforeChildren(SclUpperType node, TContext ctx) {
				owner.BeforeChildrenUpperType(node,ctx);
			}
			protected override void AfterChildren(SclUpperType node, TContext ctx) {
				owner.AfterChildrenUpperType(node,ctx);
			}
			protected override void EnterNode(SclUpperType node, TContext ctx) {
				owner.EnterNodeUpperType(node,ctx);
			}
			protected override void ExitNode(SclUpperType node, TContext ctx) {
				owner.ExitNodeUpperType(node,ctx);
			}

		}
		#endregion
	}
}
