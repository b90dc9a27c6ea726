/*
 * Routes visitor callbacks for a group of script AST node types to the enclosing
 * TdsDelegateProvider. Each nested private class derives from AstDelegate for one node type and is
 * built from the provider and a VisitorRequest. It overrides the Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode entry points so that each one calls the provider method
 * named after that entry point and that node type, passing the same node and context. The
 * delegates keep no state of their own besides the provider reference. Per-traversal data
 * therefore lives in the provider or in the TContext value passed through every call. None of
 * these classes calls the five entry points themselves, so their order is set by whatever drives
 * AstDelegate.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Reflection.Emit;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast;

public abstract partial class TdsDelegateProvider<TContext> : Miberia.T12Data.Sql.Ast.TdDelegateProvider<TContext>
{
	/// <summary>
	/// Adapts TdsTptProducerConsumerGenericOperator nodes. As a nested class it can call the
	/// provider's per-node methods whatever their access level. It adds no logic of its own, so
	/// changing how this node is handled means changing those provider methods, not this class.
	/// </summary>
	private class TptProducerConsumerGenericOperatorDelegate : AstDelegate<TdsTptProducerConsumerGenericOperator,TContext> 
	{
		/// <summary>
		/// The provider that every override calls back into. It is assigned once in the constructor
		/// and never reassigned, so a delegate always serves the provider that created it.
		/// </summary>
		private readonly TdsDelegateProvider<TContext> owner;
		/// <summary>
		/// There is no null check on owner. A null provider is accepted here and only fails, with a
		/// NullReferenceException, at the first forwarded call. The request is passed straight to
		/// the AstDelegate base and no copy is kept in this class.
		/// </summary>
		public TptProducerConsumerGenericOperatorDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		/// <summary>
		/// Forwards the node and ctx unchanged. Nothing is returned, so any outcome of visiting
		/// this node has to be recorded in ctx or in the provider's own state.
		/// </summary>
		protected override void Visit(TdsTptProducerConsumerGenericOperator node, TContext ctx)
		{
			owner.VisitTptProducerConsumerGenericOperator(node, ctx);
		}
		protected override void BeforeChildren(TdsTptProducerConsumerGenericOperator node, TContext ctx)
		{
			owner.BeforeChildrenTptProducerConsumerGenericOperator(node, ctx);
		}
		protected override void AfterChildren(TdsTptProducerConsumerGenericOperator node, TContext ctx)
		{
			owner.AfterChildrenTptProducerConsumerGenericOperator(node, ctx);
		}
		protected override void EnterNode(TdsTptProducerConsumerGenericOperator node, TContext ctx)
		{
			owner.EnterNodeTptProducerConsumerGenericOperator(node, ctx);
		}
		protected override void ExitNode(TdsTptProducerConsumerGenericOperator node, TContext ctx)
		{
			owner.ExitNodeTptProducerConsumerGenericOperator(node, ctx);
		}
	}
	/// <summary>
	/// Same forwarding shape, for TdsTptProducerOperatorName nodes. Each override maps one entry
	/// point to the provider method formed from that entry point's name plus the node suffix.
	/// Renaming a provider method therefore means renaming the matching call here.
	/// </summary>
	private class TptProducerOperatorNameDelegate : AstDelegate<TdsTptProducerOperatorName,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		/// <summary>
		/// Each delegate receives its own provider reference. Two delegates built from different
		/// providers forward to different providers, even for the same node type.
		/// </summary>
		public TptProducerOperatorNameDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		/// <summary>
		/// There is no try/catch. An exception thrown by the provider's method propagates unchanged
		/// to whatever called this override.
		/// </summary>
		protected override void Visit(TdsTptProducerOperatorName node, TContext ctx)
		{
			owner.VisitTptProducerOperatorName(node, ctx);
		}
		protected override void BeforeChildren(TdsTptProducerOperatorName node, TContext ctx)
		{
			owner.BeforeChildrenTptProducerOperatorName(node, ctx);
		}
		protected override void AfterChildren(TdsTptProducerOperatorName node, TContext ctx)
		{
			owner.AfterChildrenTptProducerOperatorName(node, ctx);
		}
		protected override void EnterNode(TdsTptProducerOperatorName node, TContext ctx)
		{
			owner.EnterNodeTptProducerOperatorName(node, ctx);
		}
		protected override void ExitNode(TdsTptProducerOperatorName node, TContext ctx)
		{
			owner.ExitNodeTptProducerOperatorName(node, ctx);
		}
	}
	/// <summary>
	/// Binds TdsTptProducerOperatorSpec nodes to the provider. The node parameter is already typed
	/// through the AstDelegate type argument, so no cast or type test happens before forwarding.
	/// </summary>
	private class TptProducerOperatorSpecDelegate : AstDelegate<TdsTptProducerOperatorSpec,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptProducerOperatorSpecDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptProducerOperatorSpec node, TContext ctx)
		{
			owner.VisitTptProducerOperatorSpec(node, ctx);
		}
		/// <summary>
		/// BeforeChildren and AfterChildren go to two separate provider methods. Any pairing
		/// between them, such as undoing in the second what the first set up, has to be kept by the
		/// provider.
		/// </summary>
		protected override void BeforeChildren(TdsTptProducerOperatorSpec node, TContext ctx)
		{
			owner.BeforeChildrenTptProducerOperatorSpec(node, ctx);
		}
		protected override void AfterChildren(TdsTptProducerOperatorSpec node, TContext ctx)
		{
			owner.AfterChildrenTptProducerOperatorSpec(node, ctx);
		}
		protected override void EnterNode(TdsTptProducerOperatorSpec node, TContext ctx)
		{
			owner.EnterNodeTptProducerOperatorSpec(node, ctx);
		}
		protected override void ExitNode(TdsTptProducerOperatorSpec node, TContext ctx)
		{
			owner.ExitNodeTptProducerOperatorSpec(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for TdsTptProducerTemplateSpec nodes. It reads no property of the node, so it
	/// behaves the same for every instance, including one with no children.
	/// </summary>
	private class TptProducerTemplateSpecDelegate : AstDelegate<TdsTptProducerTemplateSpec,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptProducerTemplateSpecDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptProducerTemplateSpec node, TContext ctx)
		{
			owner.VisitTptProducerTemplateSpec(node, ctx);
		}
		protected override void BeforeChildren(TdsTptProducerTemplateSpec node, TContext ctx)
		{
			owner.BeforeChildrenTptProducerTemplateSpec(node, ctx);
		}
		protected override void AfterChildren(TdsTptProducerTemplateSpec node, TContext ctx)
		{
			owner.AfterChildrenTptProducerTemplateSpec(node, ctx);
		}
		/// <summary>
		/// EnterNode and ExitNode also reach distinct provider methods. This class does not check
		/// that an enter is later matched by an exit.
		/// </summary>
		protected override void EnterNode(TdsTptProducerTemplateSpec node, TContext ctx)
		{
			owner.EnterNodeTptProducerTemplateSpec(node, ctx);
		}
		protected override void ExitNode(TdsTptProducerTemplateSpec node, TContext ctx)
		{
			owner.ExitNodeTptProducerTemplateSpec(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for TdsTptQuerySpecification nodes, constructed like the others from the owning
	/// provider and a VisitorRequest handed on to the base.
	/// </summary>
	private class TptQuerySpecificationDelegate : AstDelegate<TdsTptQuerySpecification,TContext> 
	{
		/// <summary>
		/// The field is readonly, so the reference cannot be swapped after construction. The
		/// provider it points to can still change its own state between calls.
		/// </summary>
		private readonly TdsDelegateProvider<TContext> owner;
		public TptQuerySpecificationDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptQuerySpecification node, TContext ctx)
		{
			owner.VisitTptQuerySpecification(node, ctx);
		}
		protected override void BeforeChildren(TdsTptQuerySpecification node, TContext ctx)
		{
			owner.BeforeChildrenTptQuerySpecification(node, ctx);
		}
		protected override void AfterChildren(TdsTptQuerySpecification node, TContext ctx)
		{
			owner.AfterChildrenTptQuerySpecification(node, ctx);
		}
		protected override void EnterNode(TdsTptQuerySpecification node, TContext ctx)
		{
			owner.EnterNodeTptQuerySpecification(node, ctx);
		}
		protected override void ExitNode(TdsTptQuerySpecification node, TContext ctx)
		{
			owner.ExitNodeTptQuerySpecification(node, ctx);
		}
	}
	/// <summary>
	/// Forwards the five entry points for TdsTptQuotedQuery nodes to the provider methods carrying
	/// the same suffix.
	/// </summary>
	private class TptQuotedQueryDelegate : AstDelegate<TdsTptQuotedQuery,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptQuotedQueryDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		/// <summary>
		/// If TContext is a value type, ctx is passed by value at each step. Changes the provider
		/// makes to its own parameter are then not seen by later calls. A reference-type context is
		/// shared across all of them.
		/// </summary>
		protected override void Visit(TdsTptQuotedQuery node, TContext ctx)
		{
			owner.VisitTptQuotedQuery(node, ctx);
		}
		protected override void BeforeChildren(TdsTptQuotedQuery node, TContext ctx)
		{
			owner.BeforeChildrenTptQuotedQuery(node, ctx);
		}
		protected override void AfterChildren(TdsTptQuotedQuery node, TContext ctx)
		{
			owner.AfterChildrenTptQuotedQuery(node, ctx);
		}
		protected override void EnterNode(TdsTptQuotedQuery node, TContext ctx)
		{
			owner.EnterNodeTptQuotedQuery(node, ctx);
		}
		protected override void ExitNode(TdsTptQuotedQuery node, TContext ctx)
		{
			owner.ExitNodeTptQuotedQuery(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for TdsTptSchemaColumnSpecification nodes. It follows the same
	/// one-call-per-entry-point pattern with no extra steps.
	/// </summary>
	private class TptSchemaColumnSpecificationDelegate : AstDelegate<TdsTptSchemaColumnSpecification,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptSchemaColumnSpecificationDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		/// <summary>
		/// The node is passed on even if it is null. This override does not test it, so any null
		/// handling belongs to the provider method.
		/// </summary>
		protected override void Visit(TdsTptSchemaColumnSpecification node, TContext ctx)
		{
			owner.VisitTptSchemaColumnSpecification(node, ctx);
		}
		protected override void BeforeChildren(TdsTptSchemaColumnSpecification node, TContext ctx)
		{
			owner.BeforeChildrenTptSchemaColumnSpecification(node, ctx);
		}
		protected override void AfterChildren(TdsTptSchemaColumnSpecification node, TContext ctx)
		{
			owner.AfterChildrenTptSchemaColumnSpecification(node, ctx);
		}
		protected override void EnterNode(TdsTptSchemaColumnSpecification node, TContext ctx)
		{
			owner.EnterNodeTptSchemaColumnSpecification(node, ctx);
		}
		protected override void ExitNode(TdsTptSchemaColumnSpecification node, TContext ctx)
		{
			owner.ExitNodeTptSchemaColumnSpecification(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for TdsTptSchemaElementList nodes. Forwarding happens once per entry point for the
	/// list node itself. This class does not walk the list's elements, so an empty list reaches the
	/// provider exactly as a full one would.
	/// </summary>
	private class TptSchemaElementListDelegate : AstDelegate<TdsTptSchemaElementList,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptSchemaElementListDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptSchemaElementList node, TContext ctx)
		{
			owner.VisitTptSchemaElementList(node, ctx);
		}
		protected override void BeforeChildren(TdsTptSchemaElementList node, TContext ctx)
		{
			owner.BeforeChildrenTptSchemaElementList(node, ctx);
		}
		protected override void AfterChildren(TdsTptSchemaElementList node, TContext ctx)
		{
			owner.AfterChildrenTptSchemaElementList(node, ctx);
		}
		protected override void EnterNode(TdsTptSchemaElementList node, TContext ctx)
		{
			owner.EnterNodeTptSchemaElementList(node, ctx);
		}
		protected override void ExitNode(TdsTptSchemaElementList node, TContext ctx)
		{
			owner.ExitNodeTptSchemaElementList(node, ctx);
		}
	}
	/// <summary>
	/// Handles TdsTptSchemaOrOperator nodes. It reads nothing from the node, so any branching on
	/// the node's contents takes place in the provider.
	/// </summary>
	private class TptSchemaOrOperatorDelegate : AstDelegate<TdsTptSchemaOrOperator,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptSchemaOrOperatorDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptSchemaOrOperator node, TContext ctx)
		{
			owner.VisitTptSchemaOrOperator(node, ctx);
		}
		protected override void BeforeChildren(TdsTptSchemaOrOperator node, TContext ctx)
		{
			owner.BeforeChildrenTptSchemaOrOperator(node, ctx);
		}
		protected override void AfterChildren(TdsTptSchemaOrOperator node, TContext ctx)
		{
			owner.AfterChildrenTptSchemaOrOperator(node, ctx);
		}
		protected override void EnterNode(TdsTptSchemaOrOperator node, TContext ctx)
		{
			owner.EnterNodeTptSchemaOrOperator(node, ctx);
		}
		protected override void ExitNode(TdsTptSchemaOrOperator node, TContext ctx)
		{
			owner.ExitNodeTptSchemaOrOperator(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for TdsTptSchemaSpecification nodes, mirroring the other classes in this group.
	/// </summary>
	private class TptSchemaSpecificationDelegate : AstDelegate<TdsTptSchemaSpecification,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptSchemaSpecificationDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		/// <summary>
		/// Visit is forwarded separately from EnterNode and ExitNode. Whether all three run for one
		/// node depends on what drives AstDelegate, not on this class.
		/// </summary>
		protected override void Visit(TdsTptSchemaSpecification node, TContext ctx)
		{
			owner.VisitTptSchemaSpecification(node, ctx);
		}
		protected override void BeforeChildren(TdsTptSchemaSpecification node, TContext ctx)
		{
			owner.BeforeChildrenTptSchemaSpecification(node, ctx);
		}
		protected override void AfterChildren(TdsTptSchemaSpecification node, TContext ctx)
		{
			owner.AfterChildrenTptSchemaSpecification(node, ctx);
		}
		protected override void EnterNode(TdsTptSchemaSpecification node, TContext ctx)
		{
			owner.EnterNodeTptSchemaSpecification(node, ctx);
		}
		protected override void ExitNode(TdsTptSchemaSpecification node, TContext ctx)
		{
			owner.ExitNodeTptSchemaSpecification(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for TdsTptSerializeOn nodes. Like the others, it keeps only the provider reference.
	/// </summary>
	private class TptSerializeOnDelegate : AstDelegate<TdsTptSerializeOn,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptSerializeOnDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptSerializeOn node, TContext ctx)
		{
			owner.VisitTptSerializeOn(node, ctx);
		}
		protected override void BeforeChildren(TdsTptSerializeOn node, TContext ctx)
		{
			owner.BeforeChildrenTptSerializeOn(node, ctx);
		}
		protected override void AfterChildren(TdsTptSerializeOn node, TContext ctx)
		{
			owner.AfterChildrenTptSerializeOn(node, ctx);
		}
		protected override void EnterNode(TdsTptSerializeOn node, TContext ctx)
		{
			owner.EnterNodeTptSerializeOn(node, ctx);
		}
		protected override void ExitNode(TdsTptSerializeOn node, TContext ctx)
		{
			owner.ExitNodeTptSerializeOn(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for a single TdsTptSetJobVariable node. It is distinct from the sequence delegate
	/// below.
	/// </summary>
	private class TptSetJobVariableDelegate : AstDelegate<TdsTptSetJobVariable,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptSetJobVariableDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptSetJobVariable node, TContext ctx)
		{
			owner.VisitTptSetJobVariable(node, ctx);
		}
		protected override void BeforeChildren(TdsTptSetJobVariable node, TContext ctx)
		{
			owner.BeforeChildrenTptSetJobVariable(node, ctx);
		}
		protected override void AfterChildren(TdsTptSetJobVariable node, TContext ctx)
		{
			owner.AfterChildrenTptSetJobVariable(node, ctx);
		}
		protected override void EnterNode(TdsTptSetJobVariable node, TContext ctx)
		{
			owner.EnterNodeTptSetJobVariable(node, ctx);
		}
		protected override void ExitNode(TdsTptSetJobVariable node, TContext ctx)
		{
			owner.ExitNodeTptSetJobVariable(node, ctx);
		}
	}
	/// <summary>
	/// The sequence node type has its own delegate, separate from the one for a single job
	/// variable. Provider code for the whole sequence and for one item therefore sits in separate
	/// methods.
	/// </summary>
	private class TptSetJobVariableSequenceDelegate : AstDelegate<TdsTptSetJobVariableSequence,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptSetJobVariableSequenceDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptSetJobVariableSequence node, TContext ctx)
		{
			owner.VisitTptSetJobVariableSequence(node, ctx);
		}
		protected override void BeforeChildren(TdsTptSetJobVariableSequence node, TContext ctx)
		{
			owner.BeforeChildrenTptSetJobVariableSequence(node, ctx);
		}
		protected override void AfterChildren(TdsTptSetJobVariableSequence node, TContext ctx)
		{
			owner.AfterChildrenTptSetJobVariableSequence(node, ctx);
		}
		protected override void EnterNode(TdsTptSetJobVariableSequence node, TContext ctx)
		{
			owner.EnterNodeTptSetJobVariableSequence(node, ctx);
		}
		protected override void ExitNode(TdsTptSetJobVariableSequence node, TContext ctx)
		{
			owner.ExitNodeTptSetJobVariableSequence(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for TdsTptStandalone nodes. It shares its forwarding code with
	/// TptUpdateStandaloneDelegate but targets different provider methods.
	/// </summary>
	private class TptStandaloneDelegate : AstDelegate<TdsTptStandalone,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptStandaloneDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptStandalone node, TContext ctx)
		{
			owner.VisitTptStandalone(node, ctx);
		}
		protected override void BeforeChildren(TdsTptStandalone node, TContext ctx)
		{
			owner.BeforeChildrenTptStandalone(node, ctx);
		}
		protected override void AfterChildren(TdsTptStandalone node, TContext ctx)
		{
			owner.AfterChildrenTptStandalone(node, ctx);
		}
		protected override void EnterNode(TdsTptStandalone node, TContext ctx)
		{
			owner.EnterNodeTptStandalone(node, ctx);
		}
		protected override void ExitNode(TdsTptStandalone node, TContext ctx)
		{
			owner.ExitNodeTptStandalone(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for TdsTptStandardOperatorSpecification nodes. It is separate from the delegate for
	/// TdsTptStandardOperatorTypes, so each node type reaches its own provider methods.
	/// </summary>
	private class TptStandardOperatorSpecificationDelegate : AstDelegate<TdsTptStandardOperatorSpecification,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptStandardOperatorSpecificationDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptStandardOperatorSpecification node, TContext ctx)
		{
			owner.VisitTptStandardOperatorSpecification(node, ctx);
		}
		protected override void BeforeChildren(TdsTptStandardOperatorSpecification node, TContext ctx)
		{
			owner.BeforeChildrenTptStandardOperatorSpecification(node, ctx);
		}
		protected override void AfterChildren(TdsTptStandardOperatorSpecification node, TContext ctx)
		{
			owner.AfterChildrenTptStandardOperatorSpecification(node, ctx);
		}
		protected override void EnterNode(TdsTptStandardOperatorSpecification node, TContext ctx)
		{
			owner.EnterNodeTptStandardOperatorSpecification(node, ctx);
		}
		protected override void ExitNode(TdsTptStandardOperatorSpecification node, TContext ctx)
		{
			owner.ExitNodeTptStandardOperatorSpecification(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for TdsTptStandardOperatorTypes nodes. It forwards the same five entry points with
	/// no extra checks.
	/// </summary>
	private class TptStandardOperatorTypesDelegate : AstDelegate<TdsTptStandardOperatorTypes,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptStandardOperatorTypesDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptStandardOperatorTypes node, TContext ctx)
		{
			owner.VisitTptStandardOperatorTypes(node, ctx);
		}
		protected override void BeforeChildren(TdsTptStandardOperatorTypes node, TContext ctx)
		{
			owner.BeforeChildrenTptStandardOperatorTypes(node, ctx);
		}
		protected override void AfterChildren(TdsTptStandardOperatorTypes node, TContext ctx)
		{
			owner.AfterChildrenTptStandardOperatorTypes(node, ctx);
		}
		protected override void EnterNode(TdsTptStandardOperatorTypes node, TContext ctx)
		{
			owner.EnterNodeTptStandardOperatorTypes(node, ctx);
		}
		protected override void ExitNode(TdsTptStandardOperatorTypes node, TContext ctx)
		{
			owner.ExitNodeTptStandardOperatorTypes(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for one TdsTptStep node. It is kept apart from the step-sequence delegate below, as
	/// the job-variable pair is.
	/// </summary>
	private class TptStepDelegate : AstDelegate<TdsTptStep,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptStepDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptStep node, TContext ctx)
		{
			owner.VisitTptStep(node, ctx);
		}
		protected override void BeforeChildren(TdsTptStep node, TContext ctx)
		{
			owner.BeforeChildrenTptStep(node, ctx);
		}
		protected override void AfterChildren(TdsTptStep node, TContext ctx)
		{
			owner.AfterChildrenTptStep(node, ctx);
		}
		protected override void EnterNode(TdsTptStep node, TContext ctx)
		{
			owner.EnterNodeTptStep(node, ctx);
		}
		protected override void ExitNode(TdsTptStep node, TContext ctx)
		{
			owner.ExitNodeTptStep(node, ctx);
		}
	}
	/// <summary>
	/// Handles TdsTptStepSequence nodes. Work meant for the sequence as a whole belongs in the
	/// provider's StepSequence methods, not in the per-step ones.
	/// </summary>
	private class TptStepSequenceDelegate : AstDelegate<TdsTptStepSequence,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptStepSequenceDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptStepSequence node, TContext ctx)
		{
			owner.VisitTptStepSequence(node, ctx);
		}
		protected override void BeforeChildren(TdsTptStepSequence node, TContext ctx)
		{
			owner.BeforeChildrenTptStepSequence(node, ctx);
		}
		protected override void AfterChildren(TdsTptStepSequence node, TContext ctx)
		{
			owner.AfterChildrenTptStepSequence(node, ctx);
		}
		protected override void EnterNode(TdsTptStepSequence node, TContext ctx)
		{
			owner.EnterNodeTptStepSequence(node, ctx);
		}
		protected override void ExitNode(TdsTptStepSequence node, TContext ctx)
		{
			owner.ExitNodeTptStepSequence(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for TdsTptStringConcatenation nodes, the first of several string-expression node
	/// types in this group. Each type gets its own delegate and its own set of provider methods.
	/// </summary>
	private class TptStringConcatenationDelegate : AstDelegate<TdsTptStringConcatenation,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptStringConcatenationDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptStringConcatenation node, TContext ctx)
		{
			owner.VisitTptStringConcatenation(node, ctx);
		}
		protected override void BeforeChildren(TdsTptStringConcatenation node, TContext ctx)
		{
			owner.BeforeChildrenTptStringConcatenation(node, ctx);
		}
		protected override void AfterChildren(TdsTptStringConcatenation node, TContext ctx)
		{
			owner.AfterChildrenTptStringConcatenation(node, ctx);
		}
		protected override void EnterNode(TdsTptStringConcatenation node, TContext ctx)
		{
			owner.EnterNodeTptStringConcatenation(node, ctx);
		}
		protected override void ExitNode(TdsTptStringConcatenation node, TContext ctx)
		{
			owner.ExitNodeTptStringConcatenation(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for TdsTptStringExpression nodes. It forwards each entry point exactly once per
	/// call, with the same node and ctx.
	/// </summary>
	private class TptStringExpressionDelegate : AstDelegate<TdsTptStringExpression,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptStringExpressionDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptStringExpression node, TContext ctx)
		{
			owner.VisitTptStringExpression(node, ctx);
		}
		protected override void BeforeChildren(TdsTptStringExpression node, TContext ctx)
		{
			owner.BeforeChildrenTptStringExpression(node, ctx);
		}
		protected override void AfterChildren(TdsTptStringExpression node, TContext ctx)
		{
			owner.AfterChildrenTptStringExpression(node, ctx);
		}
		protected override void EnterNode(TdsTptStringExpression node, TContext ctx)
		{
			owner.EnterNodeTptStringExpression(node, ctx);
		}
		protected override void ExitNode(TdsTptStringExpression node, TContext ctx)
		{
			owner.ExitNodeTptStringExpression(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for TdsTptStringValueExprConcatenation nodes. It is a separate type from
	/// TptStringConcatenationDelegate, and the two reach different provider methods.
	/// </summary>
	private class TptStringValueExprConcatenationDelegate : AstDelegate<TdsTptStringValueExprConcatenation,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptStringValueExprConcatenationDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptStringValueExprConcatenation node, TContext ctx)
		{
			owner.VisitTptStringValueExprConcatenation(node, ctx);
		}
		protected override void BeforeChildren(TdsTptStringValueExprConcatenation node, TContext ctx)
		{
			owner.BeforeChildrenTptStringValueExprConcatenation(node, ctx);
		}
		protected override void AfterChildren(TdsTptStringValueExprConcatenation node, TContext ctx)
		{
			owner.AfterChildrenTptStringValueExprConcatenation(node, ctx);
		}
		protected override void EnterNode(TdsTptStringValueExprConcatenation node, TContext ctx)
		{
			owner.EnterNodeTptStringValueExprConcatenation(node, ctx);
		}
		protected override void ExitNode(TdsTptStringValueExprConcatenation node, TContext ctx)
		{
			owner.ExitNodeTptStringValueExprConcatenation(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for TdsTptStringValueExpression nodes, following the shared forwarding pattern.
	/// </summary>
	private class TptStringValueExpressionDelegate : AstDelegate<TdsTptStringValueExpression,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptStringValueExpressionDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptStringValueExpression node, TContext ctx)
		{
			owner.VisitTptStringValueExpression(node, ctx);
		}
		protected override void BeforeChildren(TdsTptStringValueExpression node, TContext ctx)
		{
			owner.BeforeChildrenTptStringValueExpression(node, ctx);
		}
		protected override void AfterChildren(TdsTptStringValueExpression node, TContext ctx)
		{
			owner.AfterChildrenTptStringValueExpression(node, ctx);
		}
		protected override void EnterNode(TdsTptStringValueExpression node, TContext ctx)
		{
			owner.EnterNodeTptStringValueExpression(node, ctx);
		}
		protected override void ExitNode(TdsTptStringValueExpression node, TContext ctx)
		{
			owner.ExitNodeTptStringValueExpression(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for TdsTptStringValueExprWithSign nodes. It reads nothing from the node and leaves
	/// all evaluation to the provider.
	/// </summary>
	private class TptStringValueExprWithSignDelegate : AstDelegate<TdsTptStringValueExprWithSign,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptStringValueExprWithSignDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptStringValueExprWithSign node, TContext ctx)
		{
			owner.VisitTptStringValueExprWithSign(node, ctx);
		}
		protected override void BeforeChildren(TdsTptStringValueExprWithSign node, TContext ctx)
		{
			owner.BeforeChildrenTptStringValueExprWithSign(node, ctx);
		}
		protected override void AfterChildren(TdsTptStringValueExprWithSign node, TContext ctx)
		{
			owner.AfterChildrenTptStringValueExprWithSign(node, ctx);
		}
		protected override void EnterNode(TdsTptStringValueExprWithSign node, TContext ctx)
		{
			owner.EnterNodeTptStringValueExprWithSign(node, ctx);
		}
		protected override void ExitNode(TdsTptStringValueExprWithSign node, TContext ctx)
		{
			owner.ExitNodeTptStringValueExprWithSign(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for TdsTptUnionAll nodes. Combining the node's parts is left entirely to the
	/// provider methods it calls.
	/// </summary>
	private class TptUnionAllDelegate : AstDelegate<TdsTptUnionAll,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptUnionAllDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptUnionAll node, TContext ctx)
		{
			owner.VisitTptUnionAll(node, ctx);
		}
		protected override void BeforeChildren(TdsTptUnionAll node, TContext ctx)
		{
			owner.BeforeChildrenTptUnionAll(node, ctx);
		}
		protected override void AfterChildren(TdsTptUnionAll node, TContext ctx)
		{
			owner.AfterChildrenTptUnionAll(node, ctx);
		}
		protected override void EnterNode(TdsTptUnionAll node, TContext ctx)
		{
			owner.EnterNodeTptUnionAll(node, ctx);
		}
		protected override void ExitNode(TdsTptUnionAll node, TContext ctx)
		{
			owner.ExitNodeTptUnionAll(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for TdsTptUnit nodes, built and forwarding in the same way as the rest.
	/// </summary>
	private class TptUnitDelegate : AstDelegate<TdsTptUnit,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptUnitDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptUnit node, TContext ctx)
		{
			owner.VisitTptUnit(node, ctx);
		}
		protected override void BeforeChildren(TdsTptUnit node, TContext ctx)
		{
			owner.BeforeChildrenTptUnit(node, ctx);
		}
		protected override void AfterChildren(TdsTptUnit node, TContext ctx)
		{
			owner.AfterChildrenTptUnit(node, ctx);
		}
		protected override void EnterNode(TdsTptUnit node, TContext ctx)
		{
			owner.EnterNodeTptUnit(node, ctx);
		}
		protected override void ExitNode(TdsTptUnit node, TContext ctx)
		{
			owner.ExitNodeTptUnit(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for TdsTptUpdateStandalone nodes. It has the same body as TptStandaloneDelegate but
	/// points at the UpdateStandalone provider methods.
	/// </summary>
	private class TptUpdateStandaloneDelegate : AstDelegate<TdsTptUpdateStandalone,TContext> 
	{
		private readonly TdsDelegateProvider<TContext> owner;
		public TptUpdateStandaloneDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		protected override void Visit(TdsTptUpdateStandalone node, TContext ctx)
		{
			owner.VisitTptUpdateStandalone(node, ctx);
		}
		protected override void BeforeChildren(TdsTptUpdateStandalone node, TContext ctx)
		{
			owner.BeforeChildrenTptUpdateStandalone(node, ctx);
		}
		protected override void AfterChildren(TdsTptUpdateStandalone node, TContext ctx)
		{
			owner.AfterChildrenTptUpdateStandalone(node, ctx);
		}
		protected override void EnterNode(TdsTptUpdateStandalone node, TContext ctx)
		{
			owner.EnterNodeTptUpdateStandalone(node, ctx);
		}
		protected override void ExitNode(TdsTptUpdateStandalone node, TContext ctx)
		{
			owner.ExitNodeTptUpdateStandalone(node, ctx);
		}
	}
	private partial class TptUseColumnNamesDelegate : AstDelegate<TdsTptUseColumnNames,TContext> 
	{
		/// <summary>
		/// Provider reference for the TdsTptUseColumnNames delegate. This class is declared
		/// partial, and the overrides below cover only Visit and BeforeChildren.
		/// </summary>
		private readonly TdsDelegateProvider<TContext> owner;
		public TptUseColumnNamesDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
		{
			this.owner=owner;
		}
		/// <summary>
		/// Forwards Visit for this node type to the provider, with the node and ctx unchanged.
		/// </summary>
		protected override void Visit(TdsTptUseColumnNames node, TContext ctx)
		{
			owner.VisitTptUseColumnNames(node, ctx);
		}
		/// <summary>
		/// Forwards BeforeChildren to the provider. No AfterChildren, EnterNode or ExitNode
		/// override appears in this class body.
		/// </summary>
		protected override void BeforeChildren(TdsTptUseColumnNames node, TContext ctx)
		{
			owner.BeforeChildrenTptUseColumnNames(node, ctx);
		}
	}
}
