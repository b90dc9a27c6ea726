/*
 * Routes visitor hooks for a set of GP SQL syntax-tree node types back to the enclosing
 * GPDelegateProvider. Each nested class ties one node type to AstDelegate<TNode, TContext> and
 * holds a provider reference. Most of them override five protected hooks: Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode. Each override calls the provider method named after the
 * hook plus the node type without its GP prefix, passing the node and context through unchanged.
 * Any state a traversal builds therefore lives in TContext or in the provider, not in these
 * delegates, and the VisitorRequest given to a constructor goes only to the AstDelegate base.
 */
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Miberia.Pg.Sql.Ast;
namespace Miberia.GP.Sql.Ast
{
    public abstract partial class GPDelegateProvider<TContext> : PgDelegateProvider<TContext>
    {
        /// <summary>
        /// Delegate provider for ExecuteLocationNumberSegments node. 
        /// </summary>
        private partial class ExecuteLocationNumberSegmentsDelegate : AstDelegate<GPExecuteLocationNumberSegments, TContext>
        {
            /// <summary>
            /// Visit hands the node and context to the provider unchanged and adds no logic, so
            /// what happens for a GPExecuteLocationNumberSegments node is decided entirely by
            /// owner.VisitExecuteLocationNumberSegments.
            /// </summary>
            protected override void Visit(GPExecuteLocationNumberSegments node, TContext ctx)
            {
                owner.VisitExecuteLocationNumberSegments(node, ctx);
            }

            /// <summary>
            /// Each hook maps one-to-one to a provider method with a matching name, so adding a
            /// hook here means adding the provider method with the same naming pattern.
            /// </summary>
            protected override void BeforeChildren(GPExecuteLocationNumberSegments node, TContext ctx)
            {
                owner.BeforeChildrenExecuteLocationNumberSegments(node, ctx);
            }

            protected override void AfterChildren(GPExecuteLocationNumberSegments node, TContext ctx)
            {
                owner.AfterChildrenExecuteLocationNumberSegments(node, ctx);
			}

			/// <summary>
			/// EnterNode and ExitNode forward to their own provider methods, not to Visit, so a
			/// provider that changes only VisitExecuteLocationNumberSegments does not alter what
			/// these two hooks do.
			/// </summary>
			protected override void EnterNode(GPExecuteLocationNumberSegments node, TContext ctx)
			{
				owner.EnterNodeExecuteLocationNumberSegments(node, ctx);
			}

			protected override void ExitNode(GPExecuteLocationNumberSegments node, TContext ctx)
			{
				owner.ExitNodeExecuteLocationNumberSegments(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for ExecuteLocationSegment node. 
		/// </summary>
		private class ExecuteLocationSegmentDelegate : AstDelegate<GPExecuteLocationSegment, TContext>
		{
			/// <summary>
			/// Assigned once in the constructor and readonly afterwards, so every hook call on this
			/// delegate reaches the same provider instance.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			/// <summary>
			/// Private nested type, so only code inside GPDelegateProvider can construct it; owner
			/// must be non-null, because the constructor stores it as given and a null would
			/// surface as a NullReferenceException only when a hook first calls through it.
			/// </summary>
			public ExecuteLocationSegmentDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				// This assignment runs after base(request) has returned, so owner is still unset
				// while the AstDelegate constructor itself executes.
				this.owner = owner;
			}

			protected override void Visit(GPExecuteLocationSegment node, TContext ctx)
			{
				// Example: visiting a GPExecuteLocationSegment node n with context c ends in
				// owner.VisitExecuteLocationSegment(n, c), with the same two references and no
				// copy.
				owner.VisitExecuteLocationSegment(node, ctx);
			}

			protected override void BeforeChildren(GPExecuteLocationSegment node, TContext ctx)
			{
				owner.BeforeChildrenExecuteLocationSegment(node, ctx);
			}

			protected override void AfterChildren(GPExecuteLocationSegment node, TContext ctx)
			{
				owner.AfterChildrenExecuteLocationSegment(node, ctx);
			}

			protected override void EnterNode(GPExecuteLocationSegment node, TContext ctx)
			{
				owner.EnterNodeExecuteLocationSegment(node, ctx);
			}

			protected override void ExitNode(GPExecuteLocationSegment node, TContext ctx)
			{
				owner.ExitNodeExecuteLocationSegment(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for ExternalTableOnOption node. 
		/// </summary>
		private class ExternalTableOnOptionDelegate : AstDelegate<GPExternalTableOnOption, TContext>
		{
			/// <summary>
			/// Typed as GPDelegateProvider&lt;TContext&gt;, so the context type this delegate
			/// receives is the one the provider methods accept and no cast is needed when
			/// forwarding.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			/// <summary>
			/// The request is not stored on this class; it goes only to the AstDelegate base
			/// constructor, and whatever it configures is handled there.
			/// </summary>
			public ExternalTableOnOptionDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPExternalTableOnOption node, TContext ctx)
			{
				owner.VisitExternalTableOnOption(node, ctx);
			}

			protected override void BeforeChildren(GPExternalTableOnOption node, TContext ctx)
			{
				owner.BeforeChildrenExternalTableOnOption(node, ctx);
			}

			protected override void AfterChildren(GPExternalTableOnOption node, TContext ctx)
			{
				owner.AfterChildrenExternalTableOnOption(node, ctx);
			}

			protected override void EnterNode(GPExternalTableOnOption node, TContext ctx)
			{
				owner.EnterNodeExternalTableOnOption(node, ctx);
			}

			protected override void ExitNode(GPExternalTableOnOption node, TContext ctx)
			{
				// ExitNode mirrors EnterNode: both pass the GPExternalTableOnOption node through
				// to provider methods whose names drop the GP prefix.
				owner.ExitNodeExternalTableOnOption(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for FormatAsterisk node. 
		/// </summary>
		private class FormatAsteriskDelegate : AstDelegate<GPFormatAsterisk, TContext>
		{
			/// <summary>
			/// The only field this delegate declares; everything a hook needs beyond its two
			/// arguments is reached through this reference.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public FormatAsteriskDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPFormatAsterisk node, TContext ctx)
			{
				// The hook returns void, so any result of owner.VisitFormatAsterisk is discarded
				// here; the provider has to record what it finds in ctx or in its own state.
				owner.VisitFormatAsterisk(node, ctx);
			}

			protected override void BeforeChildren(GPFormatAsterisk node, TContext ctx)
			{
				owner.BeforeChildrenFormatAsterisk(node, ctx);
			}

			protected override void AfterChildren(GPFormatAsterisk node, TContext ctx)
			{
				owner.AfterChildrenFormatAsterisk(node, ctx);
			}

			protected override void EnterNode(GPFormatAsterisk node, TContext ctx)
			{
				owner.EnterNodeFormatAsterisk(node, ctx);
			}

			protected override void ExitNode(GPFormatAsterisk node, TContext ctx)
			{
				owner.ExitNodeFormatAsterisk(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for FormatFill node. 
		/// </summary>
		private class FormatFillDelegate : AstDelegate<GPFormatFill, TContext>
		{
			/// <summary>
			/// Every hook below reads this field at call time, so the provider passed to the
			/// constructor is the one that handles all GPFormatFill callbacks from this delegate.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public FormatFillDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPFormatFill node, TContext ctx)
			{
				// A GPFormatFill node and context c flow to owner.VisitFormatFill(node, c);
				// renaming that provider method means renaming this call too, since the link is a
				// direct call and not a lookup.
				owner.VisitFormatFill(node, ctx);
			}

			protected override void BeforeChildren(GPFormatFill node, TContext ctx)
			{
				owner.BeforeChildrenFormatFill(node, ctx);
			}

			protected override void AfterChildren(GPFormatFill node, TContext ctx)
			{
				owner.AfterChildrenFormatFill(node, ctx);
			}

			protected override void EnterNode(GPFormatFill node, TContext ctx)
			{
				// EnterNode goes to EnterNodeFormatFill rather than to a handler shared with the
				// other format options, so each option node type can be treated on its own.
				owner.EnterNodeFormatFill(node, ctx);
			}

			protected override void ExitNode(GPFormatFill node, TContext ctx)
			{
				owner.ExitNodeFormatFill(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for FormatForceNotNull node. 
		/// </summary>
		private class FormatForceNotNullDelegate : AstDelegate<GPFormatForceNotNull, TContext>
		{
			/// <summary>
			/// Same shape as the other delegates: one readonly provider reference, no per-node
			/// state, so one instance can serve any number of GPFormatForceNotNull nodes.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			/// <summary>
			/// The arguments are used in order: request first to the base, then owner into the
			/// field.
			/// </summary>
			public FormatForceNotNullDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPFormatForceNotNull node, TContext ctx)
			{
				owner.VisitFormatForceNotNull(node, ctx);
			}

			protected override void BeforeChildren(GPFormatForceNotNull node, TContext ctx)
			{
				// BeforeChildren and AfterChildren go to separate provider methods, so work
				// started in BeforeChildrenFormatForceNotNull can be completed in
				// AfterChildrenFormatForceNotNull through shared state in ctx.
				owner.BeforeChildrenFormatForceNotNull(node, ctx);
			}

			protected override void AfterChildren(GPFormatForceNotNull node, TContext ctx)
			{
				owner.AfterChildrenFormatForceNotNull(node, ctx);
			}

			protected override void EnterNode(GPFormatForceNotNull node, TContext ctx)
			{
				owner.EnterNodeFormatForceNotNull(node, ctx);
			}

			protected override void ExitNode(GPFormatForceNotNull node, TContext ctx)
			{
				owner.ExitNodeFormatForceNotNull(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for FormatForceQuote node. 
		/// </summary>
		private class FormatForceQuoteDelegate : AstDelegate<GPFormatForceQuote, TContext>
		{
			/// <summary>
			/// Holds the provider that receives GPFormatForceQuote callbacks; this delegate keeps
			/// no other fields.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public FormatForceQuoteDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPFormatForceQuote node, TContext ctx)
			{
				owner.VisitFormatForceQuote(node, ctx);
			}

			protected override void BeforeChildren(GPFormatForceQuote node, TContext ctx)
			{
				// The node is passed as its concrete type GPFormatForceQuote, so the provider
				// method can read node-specific members without casting.
				owner.BeforeChildrenFormatForceQuote(node, ctx);
			}

			protected override void AfterChildren(GPFormatForceQuote node, TContext ctx)
			{
				owner.AfterChildrenFormatForceQuote(node, ctx);
			}

			protected override void EnterNode(GPFormatForceQuote node, TContext ctx)
			{
				owner.EnterNodeFormatForceQuote(node, ctx);
			}

			protected override void ExitNode(GPFormatForceQuote node, TContext ctx)
			{
				// ExitNodeFormatForceQuote receives the same node and ctx that
				// EnterNodeFormatForceQuote received for that node, since neither hook substitutes
				// its arguments.
				owner.ExitNodeFormatForceQuote(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for FormatFormatter node. 
		/// </summary>
		private class FormatFormatterDelegate : AstDelegate<GPFormatFormatter, TContext>
		{
			/// <summary>
			/// Readonly reference to the provider; setting it anywhere but the constructor would
			/// not compile.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public FormatFormatterDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPFormatFormatter node, TContext ctx)
			{
				// For a GPFormatFormatter node the call is owner.VisitFormatFormatter(node, ctx),
				// following the rule hook name plus node type without GP.
				owner.VisitFormatFormatter(node, ctx);
			}

			protected override void BeforeChildren(GPFormatFormatter node, TContext ctx)
			{
				owner.BeforeChildrenFormatFormatter(node, ctx);
			}

			protected override void AfterChildren(GPFormatFormatter node, TContext ctx)
			{
				owner.AfterChildrenFormatFormatter(node, ctx);
			}

			protected override void EnterNode(GPFormatFormatter node, TContext ctx)
			{
				owner.EnterNodeFormatFormatter(node, ctx);
			}

			protected override void ExitNode(GPFormatFormatter node, TContext ctx)
			{
				owner.ExitNodeFormatFormatter(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for FormatHeader node. 
		/// </summary>
		private class FormatHeaderDelegate : AstDelegate<GPFormatHeader, TContext>
		{
			/// <summary>
			/// Provider reference used by all five GPFormatHeader hooks.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public FormatHeaderDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPFormatHeader node, TContext ctx)
			{
				owner.VisitFormatHeader(node, ctx);
			}

			protected override void BeforeChildren(GPFormatHeader node, TContext ctx)
			{
				// BeforeChildrenFormatHeader sees the node with the same ctx object that later
				// hooks on that node receive, so changes it makes to ctx are visible to them.
				owner.BeforeChildrenFormatHeader(node, ctx);
			}

			protected override void AfterChildren(GPFormatHeader node, TContext ctx)
			{
				owner.AfterChildrenFormatHeader(node, ctx);
			}

			protected override void EnterNode(GPFormatHeader node, TContext ctx)
			{
				owner.EnterNodeFormatHeader(node, ctx);
			}

			protected override void ExitNode(GPFormatHeader node, TContext ctx)
			{
				owner.ExitNodeFormatHeader(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for FormatNames node. 
		/// </summary>
		private class FormatNamesDelegate : AstDelegate<GPFormatNames, TContext>
		{
			/// <summary>
			/// Stored so the hooks can forward GPFormatNames nodes; the delegate itself has no say
			/// in how they are handled.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public FormatNamesDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPFormatNames node, TContext ctx)
			{
				// Visit here is a plain pass-through: node and ctx reach owner.VisitFormatNames as
				// received.
				owner.VisitFormatNames(node, ctx);
			}

			protected override void BeforeChildren(GPFormatNames node, TContext ctx)
			{
				owner.BeforeChildrenFormatNames(node, ctx);
			}

			protected override void AfterChildren(GPFormatNames node, TContext ctx)
			{
				owner.AfterChildrenFormatNames(node, ctx);
			}

			protected override void EnterNode(GPFormatNames node, TContext ctx)
			{
				owner.EnterNodeFormatNames(node, ctx);
			}

			protected override void ExitNode(GPFormatNames node, TContext ctx)
			{
				owner.ExitNodeFormatNames(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for FormatOptionsList node. 
		/// </summary>
		private class FormatOptionsListDelegate : AstDelegate<GPFormatOptionsList, TContext>
		{
			/// <summary>
			/// Provider reference for GPFormatOptionsList callbacks, fixed for the life of the
			/// delegate.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public FormatOptionsListDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPFormatOptionsList node, TContext ctx)
			{
				owner.VisitFormatOptionsList(node, ctx);
			}

			protected override void BeforeChildren(GPFormatOptionsList node, TContext ctx)
			{
				// BeforeChildrenFormatOptionsList is a separate method from the
				// ExternalTableFormatOptionList hooks further down, so the two list node types
				// never share a handler through this code.
				owner.BeforeChildrenFormatOptionsList(node, ctx);
			}

			protected override void AfterChildren(GPFormatOptionsList node, TContext ctx)
			{
				owner.AfterChildrenFormatOptionsList(node, ctx);
			}

			protected override void EnterNode(GPFormatOptionsList node, TContext ctx)
			{
				owner.EnterNodeFormatOptionsList(node, ctx);
			}

			protected override void ExitNode(GPFormatOptionsList node, TContext ctx)
			{
				owner.ExitNodeFormatOptionsList(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for FormatOptionsWithLiteral node. 
		/// </summary>
		private class FormatOptionsWithLiteralDelegate : AstDelegate<GPFormatOptionsWithLiteral, TContext>
		{
			/// <summary>
			/// Holds the provider for GPFormatOptionsWithLiteral nodes.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public FormatOptionsWithLiteralDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPFormatOptionsWithLiteral node, TContext ctx)
			{
				// Example: a GPFormatOptionsWithLiteral node n visited with context c results in
				// exactly one call, owner.VisitFormatOptionsWithLiteral(n, c).
				owner.VisitFormatOptionsWithLiteral(node, ctx);
			}

			protected override void BeforeChildren(GPFormatOptionsWithLiteral node, TContext ctx)
			{
				owner.BeforeChildrenFormatOptionsWithLiteral(node, ctx);
			}

			protected override void AfterChildren(GPFormatOptionsWithLiteral node, TContext ctx)
			{
				owner.AfterChildrenFormatOptionsWithLiteral(node, ctx);
			}

			protected override void EnterNode(GPFormatOptionsWithLiteral node, TContext ctx)
			{
				owner.EnterNodeFormatOptionsWithLiteral(node, ctx);
			}

			protected override void ExitNode(GPFormatOptionsWithLiteral node, TContext ctx)
			{
				owner.ExitNodeFormatOptionsWithLiteral(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for CreateExternalTableStart node. 
		/// </summary>
		private class CreateExternalTableStartDelegate : AstDelegate<GPCreateExternalTableStart, TContext>
		{
			/// <summary>
			/// Provider reference for GPCreateExternalTableStart callbacks.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public CreateExternalTableStartDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPCreateExternalTableStart node, TContext ctx)
			{
				// The delegate performs no check on node or ctx before forwarding, so any
				// precondition on them has to be enforced in VisitCreateExternalTableStart.
				owner.VisitCreateExternalTableStart(node, ctx);
			}

			protected override void BeforeChildren(GPCreateExternalTableStart node, TContext ctx)
			{
				owner.BeforeChildrenCreateExternalTableStart(node, ctx);
			}

			protected override void AfterChildren(GPCreateExternalTableStart node, TContext ctx)
			{
				owner.AfterChildrenCreateExternalTableStart(node, ctx);
			}

			protected override void EnterNode(GPCreateExternalTableStart node, TContext ctx)
			{
				owner.EnterNodeCreateExternalTableStart(node, ctx);
			}

			protected override void ExitNode(GPCreateExternalTableStart node, TContext ctx)
			{
				owner.ExitNodeCreateExternalTableStart(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for ExternalTableEncoding node. 
		/// </summary>
		private class ExternalTableEncodingDelegate : AstDelegate<GPExternalTableEncoding, TContext>
		{
			/// <summary>
			/// Provider reference for GPExternalTableEncoding nodes.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public ExternalTableEncodingDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPExternalTableEncoding node, TContext ctx)
			{
				// GPExternalTableEncoding and GPEncoding have separate delegates and separate
				// provider methods, VisitExternalTableEncoding here and VisitEncoding below.
				owner.VisitExternalTableEncoding(node, ctx);
			}

			protected override void BeforeChildren(GPExternalTableEncoding node, TContext ctx)
			{
				owner.BeforeChildrenExternalTableEncoding(node, ctx);
			}

			protected override void AfterChildren(GPExternalTableEncoding node, TContext ctx)
			{
				owner.AfterChildrenExternalTableEncoding(node, ctx);
			}

			protected override void EnterNode(GPExternalTableEncoding node, TContext ctx)
			{
				owner.EnterNodeExternalTableEncoding(node, ctx);
			}

			protected override void ExitNode(GPExternalTableEncoding node, TContext ctx)
			{
				owner.ExitNodeExternalTableEncoding(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for ExternalTableExecute node. 
		/// </summary>
		private class ExternalTableExecuteDelegate : AstDelegate<GPExternalTableExecute, TContext>
		{
			/// <summary>
			/// Provider reference for GPExternalTableExecute nodes; set once, never changed.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public ExternalTableExecuteDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPExternalTableExecute node, TContext ctx)
			{
				// Forwards to VisitExternalTableExecute; the execute-location nodes at the top
				// have their own delegates and methods, so this hook does not handle them.
				owner.VisitExternalTableExecute(node, ctx);
			}

			protected override void BeforeChildren(GPExternalTableExecute node, TContext ctx)
			{
				owner.BeforeChildrenExternalTableExecute(node, ctx);
			}

			protected override void AfterChildren(GPExternalTableExecute node, TContext ctx)
			{
				owner.AfterChildrenExternalTableExecute(node, ctx);
			}

			protected override void EnterNode(GPExternalTableExecute node, TContext ctx)
			{
				owner.EnterNodeExternalTableExecute(node, ctx);
			}

			protected override void ExitNode(GPExternalTableExecute node, TContext ctx)
			{
				owner.ExitNodeExternalTableExecute(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for ExternalTableFormat node. 
		/// </summary>
		private class ExternalTableFormatDelegate : AstDelegate<GPExternalTableFormat, TContext>
		{
			/// <summary>
			/// Provider reference for GPExternalTableFormat nodes.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public ExternalTableFormatDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPExternalTableFormat node, TContext ctx)
			{
				// VisitExternalTableFormat is distinct from the VisitFormat... methods used for
				// the individual format option nodes above, so each of those node types is
				// dispatched on its own.
				owner.VisitExternalTableFormat(node, ctx);
			}

			protected override void BeforeChildren(GPExternalTableFormat node, TContext ctx)
			{
				owner.BeforeChildrenExternalTableFormat(node, ctx);
			}

			protected override void AfterChildren(GPExternalTableFormat node, TContext ctx)
			{
				owner.AfterChildrenExternalTableFormat(node, ctx);
			}

			protected override void EnterNode(GPExternalTableFormat node, TContext ctx)
			{
				owner.EnterNodeExternalTableFormat(node, ctx);
			}

			protected override void ExitNode(GPExternalTableFormat node, TContext ctx)
			{
				owner.ExitNodeExternalTableFormat(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for ExternalTableFormatOptionList node. 
		/// </summary>
		private class ExternalTableFormatOptionListDelegate : AstDelegate<GPExternalTableFormatOptionList, TContext>
		{
			/// <summary>
			/// Provider reference for GPExternalTableFormatOptionList nodes.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public ExternalTableFormatOptionListDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPExternalTableFormatOptionList node, TContext ctx)
			{
				// The call passes through ctx as the same object, so anything
				// VisitExternalTableFormatOptionList stores in it is visible to the hooks of later
				// nodes that share that context.
				owner.VisitExternalTableFormatOptionList(node, ctx);
			}

			protected override void BeforeChildren(GPExternalTableFormatOptionList node, TContext ctx)
			{
				owner.BeforeChildrenExternalTableFormatOptionList(node, ctx);
			}

			protected override void AfterChildren(GPExternalTableFormatOptionList node, TContext ctx)
			{
				owner.AfterChildrenExternalTableFormatOptionList(node, ctx);
			}

			protected override void EnterNode(GPExternalTableFormatOptionList node, TContext ctx)
			{
				owner.EnterNodeExternalTableFormatOptionList(node, ctx);
			}

			protected override void ExitNode(GPExternalTableFormatOptionList node, TContext ctx)
			{
				owner.ExitNodeExternalTableFormatOptionList(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for ExternalTableKeyValueOption node. 
		/// </summary>
		private class ExternalTableKeyValueOptionDelegate : AstDelegate<GPExternalTableKeyValueOption, TContext>
		{
			/// <summary>
			/// Provider reference for GPExternalTableKeyValueOption nodes.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public ExternalTableKeyValueOptionDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPExternalTableKeyValueOption node, TContext ctx)
			{
				// Key and value are not read here; the whole node goes to
				// VisitExternalTableKeyValueOption, which must extract them itself.
				owner.VisitExternalTableKeyValueOption(node, ctx);
			}

			protected override void BeforeChildren(GPExternalTableKeyValueOption node, TContext ctx)
			{
				owner.BeforeChildrenExternalTableKeyValueOption(node, ctx);
			}

			protected override void AfterChildren(GPExternalTableKeyValueOption node, TContext ctx)
			{
				owner.AfterChildrenExternalTableKeyValueOption(node, ctx);
			}

			protected override void EnterNode(GPExternalTableKeyValueOption node, TContext ctx)
			{
				owner.EnterNodeExternalTableKeyValueOption(node, ctx);
			}

			protected override void ExitNode(GPExternalTableKeyValueOption node, TContext ctx)
			{
				owner.ExitNodeExternalTableKeyValueOption(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for ExternalTableLocation node. 
		/// </summary>
		private class ExternalTableLocationDelegate : AstDelegate<GPExternalTableLocation, TContext>
		{
			/// <summary>
			/// Provider reference for GPExternalTableLocation nodes.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public ExternalTableLocationDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPExternalTableLocation node, TContext ctx)
			{
				// VisitExternalTableLocation receives the location node itself;
				// GPExecuteLocationSegment and GPExecuteLocationNumberSegments nodes are sent to
				// their own provider methods by their own delegates.
				owner.VisitExternalTableLocation(node, ctx);
			}

			protected override void BeforeChildren(GPExternalTableLocation node, TContext ctx)
			{
				owner.BeforeChildrenExternalTableLocation(node, ctx);
			}

			protected override void AfterChildren(GPExternalTableLocation node, TContext ctx)
			{
				owner.AfterChildrenExternalTableLocation(node, ctx);
			}

			protected override void EnterNode(GPExternalTableLocation node, TContext ctx)
			{
				owner.EnterNodeExternalTableLocation(node, ctx);
			}

			protected override void ExitNode(GPExternalTableLocation node, TContext ctx)
			{
				owner.ExitNodeExternalTableLocation(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for ExternalTableSegmentReject node. 
		/// </summary>
		private class ExternalTableSegmentRejectDelegate : AstDelegate<GPExternalTableSegmentReject, TContext>
		{
			/// <summary>
			/// Provider reference for GPExternalTableSegmentReject nodes.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public ExternalTableSegmentRejectDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPExternalTableSegmentReject node, TContext ctx)
			{
				// Forwards the node as is; none of its members are read here, so all handling of
				// it lives in VisitExternalTableSegmentReject.
				owner.VisitExternalTableSegmentReject(node, ctx);
			}

			protected override void BeforeChildren(GPExternalTableSegmentReject node, TContext ctx)
			{
				owner.BeforeChildrenExternalTableSegmentReject(node, ctx);
			}

			protected override void AfterChildren(GPExternalTableSegmentReject node, TContext ctx)
			{
				owner.AfterChildrenExternalTableSegmentReject(node, ctx);
			}

			protected override void EnterNode(GPExternalTableSegmentReject node, TContext ctx)
			{
				owner.EnterNodeExternalTableSegmentReject(node, ctx);
			}

			protected override void ExitNode(GPExternalTableSegmentReject node, TContext ctx)
			{
				owner.ExitNodeExternalTableSegmentReject(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for LiteralExprList node. 
		/// </summary>
		private class LiteralExprListDelegate : AstDelegate<GPLiteralExprList, TContext>
		{
			/// <summary>
			/// Provider reference for GPLiteralExprList nodes.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public LiteralExprListDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPLiteralExprList node, TContext ctx)
			{
				// The list node goes to VisitLiteralExprList as a single node; this delegate does
				// not iterate its elements.
				owner.VisitLiteralExprList(node, ctx);
			}

			protected override void BeforeChildren(GPLiteralExprList node, TContext ctx)
			{
				owner.BeforeChildrenLiteralExprList(node, ctx);
			}

			protected override void AfterChildren(GPLiteralExprList node, TContext ctx)
			{
				owner.AfterChildrenLiteralExprList(node, ctx);
			}

			protected override void EnterNode(GPLiteralExprList node, TContext ctx)
			{
				owner.EnterNodeLiteralExprList(node, ctx);
			}

			protected override void ExitNode(GPLiteralExprList node, TContext ctx)
			{
				owner.ExitNodeLiteralExprList(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for LogErrorsClause node. 
		/// </summary>
		private class LogErrorsClauseDelegate : AstDelegate<GPLogErrorsClause, TContext>
		{
			/// <summary>
			/// Provider reference for GPLogErrorsClause nodes.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public LogErrorsClauseDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPLogErrorsClause node, TContext ctx)
			{
				// Example: a GPLogErrorsClause node n with context c reaches
				// owner.VisitLogErrorsClause(n, c) and nothing else is called by this override.
				owner.VisitLogErrorsClause(node, ctx);
			}

			protected override void BeforeChildren(GPLogErrorsClause node, TContext ctx)
			{
				owner.BeforeChildrenLogErrorsClause(node, ctx);
			}

			protected override void AfterChildren(GPLogErrorsClause node, TContext ctx)
			{
				owner.AfterChildrenLogErrorsClause(node, ctx);
			}

			protected override void EnterNode(GPLogErrorsClause node, TContext ctx)
			{
				owner.EnterNodeLogErrorsClause(node, ctx);
			}

			protected override void ExitNode(GPLogErrorsClause node, TContext ctx)
			{
				owner.ExitNodeLogErrorsClause(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for AtValue node. 
		/// </summary>
		private class AtValueDelegate : AstDelegate<GPAtValue, TContext>
		{
			/// <summary>
			/// Provider reference for GPAtValue nodes.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public AtValueDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPAtValue node, TContext ctx)
			{
				// Same pass-through as the other Visit overrides: node type GPAtValue maps to
				// owner.VisitAtValue.
				owner.VisitAtValue(node, ctx);
			}

			protected override void BeforeChildren(GPAtValue node, TContext ctx)
			{
				owner.BeforeChildrenAtValue(node, ctx);
			}

			protected override void AfterChildren(GPAtValue node, TContext ctx)
			{
				owner.AfterChildrenAtValue(node, ctx);
			}

			protected override void EnterNode(GPAtValue node, TContext ctx)
			{
				owner.EnterNodeAtValue(node, ctx);
			}

			protected override void ExitNode(GPAtValue node, TContext ctx)
			{
				owner.ExitNodeAtValue(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for ColumnReferenceColumnName node. 
		/// </summary>
		private class ColumnReferenceColumnNameDelegate : AstDelegate<GPColumnReferenceColumnName, TContext>
		{
			/// <summary>
			/// Provider reference for GPColumnReferenceColumnName nodes.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public ColumnReferenceColumnNameDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPColumnReferenceColumnName node, TContext ctx)
			{
				// GPColumnReferenceColumnName and GPColumnReferenceDefault are separate node types
				// with separate provider methods, so a provider can tell the two column-reference
				// forms apart by which method runs.
				owner.VisitColumnReferenceColumnName(node, ctx);
			}

			protected override void BeforeChildren(GPColumnReferenceColumnName node, TContext ctx)
			{
				owner.BeforeChildrenColumnReferenceColumnName(node, ctx);
			}

			protected override void AfterChildren(GPColumnReferenceColumnName node, TContext ctx)
			{
				owner.AfterChildrenColumnReferenceColumnName(node, ctx);
			}

			protected override void EnterNode(GPColumnReferenceColumnName node, TContext ctx)
			{
				owner.EnterNodeColumnReferenceColumnName(node, ctx);
			}

			protected override void ExitNode(GPColumnReferenceColumnName node, TContext ctx)
			{
				owner.ExitNodeColumnReferenceColumnName(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for ColumnReferenceDefault node. 
		/// </summary>
		private class ColumnReferenceDefaultDelegate : AstDelegate<GPColumnReferenceDefault, TContext>
		{
			/// <summary>
			/// Provider reference for GPColumnReferenceDefault nodes.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public ColumnReferenceDefaultDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPColumnReferenceDefault node, TContext ctx)
			{
				// Forwards to VisitColumnReferenceDefault, the counterpart of
				// VisitColumnReferenceColumnName for this node type.
				owner.VisitColumnReferenceDefault(node, ctx);
			}

			protected override void BeforeChildren(GPColumnReferenceDefault node, TContext ctx)
			{
				owner.BeforeChildrenColumnReferenceDefault(node, ctx);
			}

			protected override void AfterChildren(GPColumnReferenceDefault node, TContext ctx)
			{
				owner.AfterChildrenColumnReferenceDefault(node, ctx);
			}

			protected override void EnterNode(GPColumnReferenceDefault node, TContext ctx)
			{
				owner.EnterNodeColumnReferenceDefault(node, ctx);
			}

			protected override void ExitNode(GPColumnReferenceDefault node, TContext ctx)
			{
				owner.ExitNodeColumnReferenceDefault(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for Encoding node. 
		/// </summary>
		private class EncodingDelegate : AstDelegate<GPEncoding, TContext>
		{
			/// <summary>
			/// Provider reference for GPEncoding nodes.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public EncodingDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPEncoding node, TContext ctx)
			{
				// Dispatches GPEncoding to VisitEncoding, not to VisitExternalTableEncoding, which
				// is reached only through ExternalTableEncodingDelegate.
				owner.VisitEncoding(node, ctx);
			}

			protected override void BeforeChildren(GPEncoding node, TContext ctx)
			{
				owner.BeforeChildrenEncoding(node, ctx);
			}

			protected override void AfterChildren(GPEncoding node, TContext ctx)
			{
				owner.AfterChildrenEncoding(node, ctx);
			}

			protected override void EnterNode(GPEncoding node, TContext ctx)
			{
				owner.EnterNodeEncoding(node, ctx);
			}

			protected override void ExitNode(GPEncoding node, TContext ctx)
			{
				owner.ExitNodeEncoding(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for IntoPartition node. 
		/// </summary>
		private class IntoPartitionDelegate : AstDelegate<GPIntoPartition, TContext>
		{
			/// <summary>
			/// Provider reference for GPIntoPartition nodes.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			public IntoPartitionDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(GPIntoPartition node, TContext ctx)
			{
				// Passes the GPIntoPartition node and ctx to owner.VisitIntoPartition without
				// reading either.
				owner.VisitIntoPartition(node, ctx);
			}

			protected override void BeforeChildren(GPIntoPartition node, TContext ctx)
			{
				owner.BeforeChildrenIntoPartition(node, ctx);
			}

			protected override void AfterChildren(GPIntoPartition node, TContext ctx)
			{
				owner.AfterChildrenIntoPartition(node, ctx);
			}

			protected override void EnterNode(GPIntoPartition node, TContext ctx)
			{
				owner.EnterNodeIntoPartition(node, ctx);
			}

			protected override void ExitNode(GPIntoPartition node, TContext ctx)
			{
				owner.ExitNodeIntoPartition(node, ctx);
			}
		}
		/// <summary>
		/// Delegate provider for AfterPartitionColumnBody node. 
		/// </summary>
		private partial class AfterPartitionColumnBodyDelegate : AstDelegate<GPAfterPartitionColumnBody, TContext>
		{
			/// <summary>
			/// Provider reference for GPAfterPartitionColumnBody nodes, readonly like the other
			/// delegates' owner fields.
			/// </summary>
			private readonly GPDelegateProvider<TContext> owner;

			/// <summary>
			/// Constructor follows the same pattern as the other delegates: request to the
			/// AstDelegate base first, then owner into the field once that base constructor has
			/// returned.
			/// </summary>
			public AfterPartitionColumnBodyDelegate(GPDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
		}
	}
}
