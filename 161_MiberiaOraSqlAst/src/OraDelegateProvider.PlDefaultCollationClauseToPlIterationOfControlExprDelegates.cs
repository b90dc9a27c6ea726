/*
 * Adapts the provider's per-node hook methods to the visitor framework. Each private nested class
 * derives from AstDelegate for one AST node type and the provider's TContext, and forwards the
 * callbacks it overrides to the same-named methods of the OraDelegateProvider that built it. The
 * delegates keep no state of their own beyond that provider reference, so anything a walk gathers
 * lives in the provider or in the context passed along. The node and context reach the provider
 * unchanged. When each callback fires is settled by AstDelegate, not here, and the last delegate
 * forwards only Visit.
 */
namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.Tools;
	using static Zenletia.Common.Tools.DelegateProviderBase;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	using System.Diagnostics.CodeAnalysis;

	#region Delegate Provider

	/// <summary>
	/// Provider of all the delegates to be used in the AST traversals
	/// </summary>
	/// <remarks>
	/// This class was auto-generated and should NOT be modified
	/// </remarks>
	public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
		{		
		/// <summary>
		/// Routes the callbacks for OraPlDefaultCollationClause nodes to the provider. Each
		/// callback reaches the provider method named by the callback followed by the node type
		/// name without its Ora prefix, so EnterNode here becomes
		/// EnterNodePlDefaultCollationClause. Every later delegate follows the same naming rule.
		/// </summary>
		private class PlDefaultCollationClauseDelegate : AstDelegate<OraPlDefaultCollationClause, TContext>
		{
			/// <summary>
			/// The provider that receives every forwarded call. It is readonly and set once, so a
			/// delegate stays bound to the instance that built it and never forwards to a second
			/// provider.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner; 

			/// <summary>
			/// Hands the request to the AstDelegate constructor unchanged, then stores the owner.
			/// No null check is made, so a null owner goes unnoticed here and shows up as a
			/// NullReferenceException at the first forwarded callback.
			/// </summary>
			public PlDefaultCollationClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			/// <summary>
			/// Passes node and ctx through with no test or change, so the provider's
			/// VisitPlDefaultCollationClause decides everything that happens for this callback.
			/// </summary>
			protected override void Visit(OraPlDefaultCollationClause node, TContext ctx)
			{
				owner.VisitPlDefaultCollationClause(node, ctx);
			}

			protected override void BeforeChildren(OraPlDefaultCollationClause node, TContext ctx)
			{
				owner.BeforeChildrenPlDefaultCollationClause(node, ctx);
			}

			protected override void AfterChildren(OraPlDefaultCollationClause node, TContext ctx)
			{
				owner.AfterChildrenPlDefaultCollationClause(node, ctx);
			}

			/// <summary>
			/// EnterNode and ExitNode have provider methods of their own, separate from
			/// BeforeChildren and AfterChildren. A provider can therefore act at any one of the
			/// four points without touching the others.
			/// </summary>
			protected override void EnterNode(OraPlDefaultCollationClause node, TContext ctx)
			{
				owner.EnterNodePlDefaultCollationClause(node, ctx);
			}
			
			protected override void ExitNode(OraPlDefaultCollationClause node, TContext ctx)
			{
				owner.ExitNodePlDefaultCollationClause(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlInvokerRightsClause nodes. The overrides take the node as
		/// OraPlInvokerRightsClause, so the provider's hooks receive it already typed and this
		/// class needs no cast.
		/// </summary>
		private class PlInvokerRightsClauseDelegate : AstDelegate<OraPlInvokerRightsClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			/// <summary>
			/// C# runs the base(request) constructor before this body. As a result, owner is still
			/// null while the AstDelegate constructor executes and only gets its value after that
			/// call returns.
			/// </summary>
			public PlInvokerRightsClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlInvokerRightsClause node, TContext ctx)
			{
				// The call binds at compile time. Renaming or retyping VisitPlInvokerRightsClause
				// on the provider breaks the build at this line instead of failing during a walk.
				owner.VisitPlInvokerRightsClause(node, ctx);
			}

			protected override void BeforeChildren(OraPlInvokerRightsClause node, TContext ctx)
			{
				owner.BeforeChildrenPlInvokerRightsClause(node, ctx);
			}

			protected override void AfterChildren(OraPlInvokerRightsClause node, TContext ctx)
			{
				owner.AfterChildrenPlInvokerRightsClause(node, ctx);
			}

			protected override void EnterNode(OraPlInvokerRightsClause node, TContext ctx)
			{
				owner.EnterNodePlInvokerRightsClause(node, ctx);
			}
			
			protected override void ExitNode(OraPlInvokerRightsClause node, TContext ctx)
			{
				owner.ExitNodePlInvokerRightsClause(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlBody nodes. TContext comes from the enclosing generic
		/// provider, so the delegate and its owner always agree on the context type and ctx needs
		/// no conversion on the way through.
		/// </summary>
		private class PlBodyDelegate : AstDelegate<OraPlBody, TContext>
		{
			/// <summary>
			/// Typed as the concrete OraDelegateProvider&lt;TContext&gt;. As a nested class, the
			/// delegate may call any member of that provider, public or not.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner; 

			public PlBodyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlBody node, TContext ctx)
			{
				// Every hook returns void, so nothing goes back to the traversal from here.
				// Whatever the provider works out for this node must be kept in ctx or in the
				// provider itself.
				owner.VisitPlBody(node, ctx);
			}

			protected override void BeforeChildren(OraPlBody node, TContext ctx)
			{
				owner.BeforeChildrenPlBody(node, ctx);
			}

			protected override void AfterChildren(OraPlBody node, TContext ctx)
			{
				owner.AfterChildrenPlBody(node, ctx);
			}

			protected override void EnterNode(OraPlBody node, TContext ctx)
			{
				owner.EnterNodePlBody(node, ctx);
			}
			
			protected override void ExitNode(OraPlBody node, TContext ctx)
			{
				owner.ExitNodePlBody(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlDataTypeAttributeRef nodes, using the same five one-line
		/// overrides as its neighbors.
		/// </summary>
		private class PlDataTypeAttributeRefDelegate : AstDelegate<OraPlDataTypeAttributeRef, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlDataTypeAttributeRefDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlDataTypeAttributeRef node, TContext ctx)
			{
				// No try or catch wraps the call. An exception thrown by the provider's hook
				// therefore propagates unchanged out of this override to whoever invoked the
				// callback.
				owner.VisitPlDataTypeAttributeRef(node, ctx);
			}

			protected override void BeforeChildren(OraPlDataTypeAttributeRef node, TContext ctx)
			{
				owner.BeforeChildrenPlDataTypeAttributeRef(node, ctx);
			}

			protected override void AfterChildren(OraPlDataTypeAttributeRef node, TContext ctx)
			{
				owner.AfterChildrenPlDataTypeAttributeRef(node, ctx);
			}

			protected override void EnterNode(OraPlDataTypeAttributeRef node, TContext ctx)
			{
				owner.EnterNodePlDataTypeAttributeRef(node, ctx);
			}
			
			protected override void ExitNode(OraPlDataTypeAttributeRef node, TContext ctx)
			{
				owner.ExitNodePlDataTypeAttributeRef(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlProcedureDeclareSectionBody nodes to the provider hooks
		/// ending in that name.
		/// </summary>
		private class PlProcedureDeclareSectionBodyDelegate : AstDelegate<OraPlProcedureDeclareSectionBody, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlProcedureDeclareSectionBodyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlProcedureDeclareSectionBody node, TContext ctx)
			{
				// When TContext is a value type, ctx is copied into each call, so a change a hook
				// makes to its own parameter is lost once it returns. Only a reference-type
				// context or provider fields carry data from one callback to the next.
				owner.VisitPlProcedureDeclareSectionBody(node, ctx);
			}

			protected override void BeforeChildren(OraPlProcedureDeclareSectionBody node, TContext ctx)
			{
				owner.BeforeChildrenPlProcedureDeclareSectionBody(node, ctx);
			}

			protected override void AfterChildren(OraPlProcedureDeclareSectionBody node, TContext ctx)
			{
				owner.AfterChildrenPlProcedureDeclareSectionBody(node, ctx);
			}

			protected override void EnterNode(OraPlProcedureDeclareSectionBody node, TContext ctx)
			{
				owner.EnterNodePlProcedureDeclareSectionBody(node, ctx);
			}
			
			protected override void ExitNode(OraPlProcedureDeclareSectionBody node, TContext ctx)
			{
				owner.ExitNodePlProcedureDeclareSectionBody(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlRangeBoundsClauseLowerUpper nodes. All five targets end in
		/// PlRangeBoundsClauseLowerUpper, so searching the provider for that suffix finds every
		/// hook this class can reach.
		/// </summary>
		private class PlRangeBoundsClauseLowerUpperDelegate : AstDelegate<OraPlRangeBoundsClauseLowerUpper, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlRangeBoundsClauseLowerUpperDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlRangeBoundsClauseLowerUpper node, TContext ctx)
			{
				owner.VisitPlRangeBoundsClauseLowerUpper(node, ctx);
			}

			protected override void BeforeChildren(OraPlRangeBoundsClauseLowerUpper node, TContext ctx)
			{
				owner.BeforeChildrenPlRangeBoundsClauseLowerUpper(node, ctx);
			}

			protected override void AfterChildren(OraPlRangeBoundsClauseLowerUpper node, TContext ctx)
			{
				owner.AfterChildrenPlRangeBoundsClauseLowerUpper(node, ctx);
			}

			protected override void EnterNode(OraPlRangeBoundsClauseLowerUpper node, TContext ctx)
			{
				owner.EnterNodePlRangeBoundsClauseLowerUpper(node, ctx);
			}
			
			protected override void ExitNode(OraPlRangeBoundsClauseLowerUpper node, TContext ctx)
			{
				owner.ExitNodePlRangeBoundsClauseLowerUpper(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlRecordCall nodes. Like its neighbors, it holds nothing that
		/// changes after construction, so any difference between two calls comes from the provider
		/// or from ctx.
		/// </summary>
		private class PlRecordCallDelegate : AstDelegate<OraPlRecordCall, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlRecordCallDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlRecordCall node, TContext ctx)
			{
				owner.VisitPlRecordCall(node, ctx);
			}

			protected override void BeforeChildren(OraPlRecordCall node, TContext ctx)
			{
				owner.BeforeChildrenPlRecordCall(node, ctx);
			}

			protected override void AfterChildren(OraPlRecordCall node, TContext ctx)
			{
				owner.AfterChildrenPlRecordCall(node, ctx);
			}

			protected override void EnterNode(OraPlRecordCall node, TContext ctx)
			{
				owner.EnterNodePlRecordCall(node, ctx);
			}
			
			protected override void ExitNode(OraPlRecordCall node, TContext ctx)
			{
				owner.ExitNodePlRecordCall(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlResultCacheClause nodes to the provider hooks named after
		/// that type.
		/// </summary>
		private class PlResultCacheClauseDelegate : AstDelegate<OraPlResultCacheClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlResultCacheClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlResultCacheClause node, TContext ctx)
			{
				owner.VisitPlResultCacheClause(node, ctx);
			}

			protected override void BeforeChildren(OraPlResultCacheClause node, TContext ctx)
			{
				owner.BeforeChildrenPlResultCacheClause(node, ctx);
			}

			protected override void AfterChildren(OraPlResultCacheClause node, TContext ctx)
			{
				owner.AfterChildrenPlResultCacheClause(node, ctx);
			}

			protected override void EnterNode(OraPlResultCacheClause node, TContext ctx)
			{
				owner.EnterNodePlResultCacheClause(node, ctx);
			}
			
			protected override void ExitNode(OraPlResultCacheClause node, TContext ctx)
			{
				owner.ExitNodePlResultCacheClause(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlResultReliesOn nodes.
		/// </summary>
		private class PlResultReliesOnDelegate : AstDelegate<OraPlResultReliesOn, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlResultReliesOnDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlResultReliesOn node, TContext ctx)
			{
				owner.VisitPlResultReliesOn(node, ctx);
			}

			/// <summary>
			/// Goes to BeforeChildrenPlResultReliesOn and not to the EnterNode hook. Work placed in
			/// one of those two provider methods therefore never runs for the other callback.
			/// </summary>
			protected override void BeforeChildren(OraPlResultReliesOn node, TContext ctx)
			{
				owner.BeforeChildrenPlResultReliesOn(node, ctx);
			}

			protected override void AfterChildren(OraPlResultReliesOn node, TContext ctx)
			{
				owner.AfterChildrenPlResultReliesOn(node, ctx);
			}

			protected override void EnterNode(OraPlResultReliesOn node, TContext ctx)
			{
				owner.EnterNodePlResultReliesOn(node, ctx);
			}
			
			protected override void ExitNode(OraPlResultReliesOn node, TContext ctx)
			{
				owner.ExitNodePlResultReliesOn(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlBulkCollectIntoClause nodes. The OraPlBulkCollectionItem
		/// delegate below is a separate class, so each node type reaches only its own set of
		/// provider hooks.
		/// </summary>
		private class PlBulkCollectIntoClauseDelegate : AstDelegate<OraPlBulkCollectIntoClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlBulkCollectIntoClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlBulkCollectIntoClause node, TContext ctx)
			{
				owner.VisitPlBulkCollectIntoClause(node, ctx);
			}

			protected override void BeforeChildren(OraPlBulkCollectIntoClause node, TContext ctx)
			{
				owner.BeforeChildrenPlBulkCollectIntoClause(node, ctx);
			}

			/// <summary>
			/// Both BeforeChildren and AfterChildren targets take the same arguments. Calling the
			/// wrong one here would still compile, so each forwarding line has to be checked by
			/// name when edited.
			/// </summary>
			protected override void AfterChildren(OraPlBulkCollectIntoClause node, TContext ctx)
			{
				owner.AfterChildrenPlBulkCollectIntoClause(node, ctx);
			}

			protected override void EnterNode(OraPlBulkCollectIntoClause node, TContext ctx)
			{
				owner.EnterNodePlBulkCollectIntoClause(node, ctx);
			}
			
			protected override void ExitNode(OraPlBulkCollectIntoClause node, TContext ctx)
			{
				owner.ExitNodePlBulkCollectIntoClause(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlBulkCollectionItem nodes. The overrides take the node as
		/// that type, so the provider's BulkCollectionItem hooks cannot be handed another node type
		/// through this class.
		/// </summary>
		private class PlBulkCollectionItemDelegate : AstDelegate<OraPlBulkCollectionItem, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlBulkCollectionItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlBulkCollectionItem node, TContext ctx)
			{
				owner.VisitPlBulkCollectionItem(node, ctx);
			}

			protected override void BeforeChildren(OraPlBulkCollectionItem node, TContext ctx)
			{
				owner.BeforeChildrenPlBulkCollectionItem(node, ctx);
			}

			protected override void AfterChildren(OraPlBulkCollectionItem node, TContext ctx)
			{
				owner.AfterChildrenPlBulkCollectionItem(node, ctx);
			}

			protected override void EnterNode(OraPlBulkCollectionItem node, TContext ctx)
			{
				owner.EnterNodePlBulkCollectionItem(node, ctx);
			}
			
			protected override void ExitNode(OraPlBulkCollectionItem node, TContext ctx)
			{
				owner.ExitNodePlBulkCollectionItem(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlDynamicReturningClause nodes.
		/// </summary>
		private class PlDynamicReturningClauseDelegate : AstDelegate<OraPlDynamicReturningClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlDynamicReturningClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlDynamicReturningClause node, TContext ctx)
			{
				// The node is handed over as is, so any change the provider makes to it is visible
				// to whatever the traversal does with that node afterwards.
				owner.VisitPlDynamicReturningClause(node, ctx);
			}

			protected override void BeforeChildren(OraPlDynamicReturningClause node, TContext ctx)
			{
				owner.BeforeChildrenPlDynamicReturningClause(node, ctx);
			}

			protected override void AfterChildren(OraPlDynamicReturningClause node, TContext ctx)
			{
				owner.AfterChildrenPlDynamicReturningClause(node, ctx);
			}

			protected override void EnterNode(OraPlDynamicReturningClause node, TContext ctx)
			{
				owner.EnterNodePlDynamicReturningClause(node, ctx);
			}
			
			protected override void ExitNode(OraPlDynamicReturningClause node, TContext ctx)
			{
				owner.ExitNodePlDynamicReturningClause(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlReturnTypeAttribute nodes to the matching
		/// ReturnTypeAttribute hooks on the provider.
		/// </summary>
		private class PlReturnTypeAttributeDelegate : AstDelegate<OraPlReturnTypeAttribute, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlReturnTypeAttributeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlReturnTypeAttribute node, TContext ctx)
			{
				owner.VisitPlReturnTypeAttribute(node, ctx);
			}

			protected override void BeforeChildren(OraPlReturnTypeAttribute node, TContext ctx)
			{
				owner.BeforeChildrenPlReturnTypeAttribute(node, ctx);
			}

			protected override void AfterChildren(OraPlReturnTypeAttribute node, TContext ctx)
			{
				owner.AfterChildrenPlReturnTypeAttribute(node, ctx);
			}

			protected override void EnterNode(OraPlReturnTypeAttribute node, TContext ctx)
			{
				owner.EnterNodePlReturnTypeAttribute(node, ctx);
			}
			
			protected override void ExitNode(OraPlReturnTypeAttribute node, TContext ctx)
			{
				owner.ExitNodePlReturnTypeAttribute(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlRoutineBody nodes and is separate from the OraPlBody
		/// delegate above. Each node type has its own delegate class and its own provider hooks,
		/// even where the names overlap.
		/// </summary>
		private class PlRoutineBodyDelegate : AstDelegate<OraPlRoutineBody, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlRoutineBodyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlRoutineBody node, TContext ctx)
			{
				owner.VisitPlRoutineBody(node, ctx);
			}

			protected override void BeforeChildren(OraPlRoutineBody node, TContext ctx)
			{
				owner.BeforeChildrenPlRoutineBody(node, ctx);
			}

			protected override void AfterChildren(OraPlRoutineBody node, TContext ctx)
			{
				owner.AfterChildrenPlRoutineBody(node, ctx);
			}

			protected override void EnterNode(OraPlRoutineBody node, TContext ctx)
			{
				owner.EnterNodePlRoutineBody(node, ctx);
			}
			
			protected override void ExitNode(OraPlRoutineBody node, TContext ctx)
			{
				owner.ExitNodePlRoutineBody(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlSharingClause nodes.
		/// </summary>
		private class PlSharingClauseDelegate : AstDelegate<OraPlSharingClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlSharingClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlSharingClause node, TContext ctx)
			{
				owner.VisitPlSharingClause(node, ctx);
			}

			protected override void BeforeChildren(OraPlSharingClause node, TContext ctx)
			{
				owner.BeforeChildrenPlSharingClause(node, ctx);
			}

			protected override void AfterChildren(OraPlSharingClause node, TContext ctx)
			{
				owner.AfterChildrenPlSharingClause(node, ctx);
			}

			protected override void EnterNode(OraPlSharingClause node, TContext ctx)
			{
				owner.EnterNodePlSharingClause(node, ctx);
			}
			
			protected override void ExitNode(OraPlSharingClause node, TContext ctx)
			{
				owner.ExitNodePlSharingClause(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlSqlBlock nodes. The hooks drop only the Ora prefix and keep
		/// PlSql, as in VisitPlSqlBlock.
		/// </summary>
		private class PlSqlBlockDelegate : AstDelegate<OraPlSqlBlock, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlSqlBlockDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlSqlBlock node, TContext ctx)
			{
				owner.VisitPlSqlBlock(node, ctx);
			}

			protected override void BeforeChildren(OraPlSqlBlock node, TContext ctx)
			{
				owner.BeforeChildrenPlSqlBlock(node, ctx);
			}

			protected override void AfterChildren(OraPlSqlBlock node, TContext ctx)
			{
				owner.AfterChildrenPlSqlBlock(node, ctx);
			}

			protected override void EnterNode(OraPlSqlBlock node, TContext ctx)
			{
				owner.EnterNodePlSqlBlock(node, ctx);
			}
			
			protected override void ExitNode(OraPlSqlBlock node, TContext ctx)
			{
				owner.ExitNodePlSqlBlock(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlSqlFunctionDeclaration nodes, with hooks such as
		/// EnterNodePlSqlFunctionDeclaration.
		/// </summary>
		private class PlSqlFunctionDeclarationDelegate : AstDelegate<OraPlSqlFunctionDeclaration, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlSqlFunctionDeclarationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlSqlFunctionDeclaration node, TContext ctx)
			{
				owner.VisitPlSqlFunctionDeclaration(node, ctx);
			}

			protected override void BeforeChildren(OraPlSqlFunctionDeclaration node, TContext ctx)
			{
				owner.BeforeChildrenPlSqlFunctionDeclaration(node, ctx);
			}

			protected override void AfterChildren(OraPlSqlFunctionDeclaration node, TContext ctx)
			{
				owner.AfterChildrenPlSqlFunctionDeclaration(node, ctx);
			}

			protected override void EnterNode(OraPlSqlFunctionDeclaration node, TContext ctx)
			{
				owner.EnterNodePlSqlFunctionDeclaration(node, ctx);
			}
			
			protected override void ExitNode(OraPlSqlFunctionDeclaration node, TContext ctx)
			{
				owner.ExitNodePlSqlFunctionDeclaration(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlSqlMacroClause nodes. It is distinct from the
		/// OraSqlMacroType delegate further down, which targets hooks without the Pl prefix.
		/// </summary>
		private class PlSqlMacroClauseDelegate : AstDelegate<OraPlSqlMacroClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlSqlMacroClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlSqlMacroClause node, TContext ctx)
			{
				owner.VisitPlSqlMacroClause(node, ctx);
			}

			protected override void BeforeChildren(OraPlSqlMacroClause node, TContext ctx)
			{
				owner.BeforeChildrenPlSqlMacroClause(node, ctx);
			}

			protected override void AfterChildren(OraPlSqlMacroClause node, TContext ctx)
			{
				owner.AfterChildrenPlSqlMacroClause(node, ctx);
			}

			protected override void EnterNode(OraPlSqlMacroClause node, TContext ctx)
			{
				owner.EnterNodePlSqlMacroClause(node, ctx);
			}
			
			protected override void ExitNode(OraPlSqlMacroClause node, TContext ctx)
			{
				owner.ExitNodePlSqlMacroClause(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlSqlProcedureDeclaration nodes.
		/// </summary>
		private class PlSqlProcedureDeclarationDelegate : AstDelegate<OraPlSqlProcedureDeclaration, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlSqlProcedureDeclarationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlSqlProcedureDeclaration node, TContext ctx)
			{
				owner.VisitPlSqlProcedureDeclaration(node, ctx);
			}

			protected override void BeforeChildren(OraPlSqlProcedureDeclaration node, TContext ctx)
			{
				owner.BeforeChildrenPlSqlProcedureDeclaration(node, ctx);
			}

			protected override void AfterChildren(OraPlSqlProcedureDeclaration node, TContext ctx)
			{
				owner.AfterChildrenPlSqlProcedureDeclaration(node, ctx);
			}

			protected override void EnterNode(OraPlSqlProcedureDeclaration node, TContext ctx)
			{
				owner.EnterNodePlSqlProcedureDeclaration(node, ctx);
			}
			
			protected override void ExitNode(OraPlSqlProcedureDeclaration node, TContext ctx)
			{
				owner.ExitNodePlSqlProcedureDeclaration(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlTypeAttributeAccess nodes, not to be confused with the
		/// OraPlReturnTypeAttribute or OraPlDataTypeAttributeRef delegates, which call differently
		/// named hooks.
		/// </summary>
		private class PlTypeAttributeAccessDelegate : AstDelegate<OraPlTypeAttributeAccess, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlTypeAttributeAccessDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlTypeAttributeAccess node, TContext ctx)
			{
				owner.VisitPlTypeAttributeAccess(node, ctx);
			}

			protected override void BeforeChildren(OraPlTypeAttributeAccess node, TContext ctx)
			{
				owner.BeforeChildrenPlTypeAttributeAccess(node, ctx);
			}

			protected override void AfterChildren(OraPlTypeAttributeAccess node, TContext ctx)
			{
				owner.AfterChildrenPlTypeAttributeAccess(node, ctx);
			}

			protected override void EnterNode(OraPlTypeAttributeAccess node, TContext ctx)
			{
				owner.EnterNodePlTypeAttributeAccess(node, ctx);
			}
			
			protected override void ExitNode(OraPlTypeAttributeAccess node, TContext ctx)
			{
				owner.ExitNodePlTypeAttributeAccess(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlUsingClauseItem nodes.
		/// </summary>
		private class PlUsingClauseItemDelegate : AstDelegate<OraPlUsingClauseItem, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlUsingClauseItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlUsingClauseItem node, TContext ctx)
			{
				owner.VisitPlUsingClauseItem(node, ctx);
			}

			protected override void BeforeChildren(OraPlUsingClauseItem node, TContext ctx)
			{
				owner.BeforeChildrenPlUsingClauseItem(node, ctx);
			}

			protected override void AfterChildren(OraPlUsingClauseItem node, TContext ctx)
			{
				owner.AfterChildrenPlUsingClauseItem(node, ctx);
			}

			protected override void EnterNode(OraPlUsingClauseItem node, TContext ctx)
			{
				owner.EnterNodePlUsingClauseItem(node, ctx);
			}
			
			protected override void ExitNode(OraPlUsingClauseItem node, TContext ctx)
			{
				owner.ExitNodePlUsingClauseItem(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlVariableDeclaration nodes to the VariableDeclaration hooks
		/// of the provider.
		/// </summary>
		private class PlVariableDeclarationDelegate : AstDelegate<OraPlVariableDeclaration, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlVariableDeclarationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlVariableDeclaration node, TContext ctx)
			{
				owner.VisitPlVariableDeclaration(node, ctx);
			}

			protected override void BeforeChildren(OraPlVariableDeclaration node, TContext ctx)
			{
				owner.BeforeChildrenPlVariableDeclaration(node, ctx);
			}

			protected override void AfterChildren(OraPlVariableDeclaration node, TContext ctx)
			{
				owner.AfterChildrenPlVariableDeclaration(node, ctx);
			}

			protected override void EnterNode(OraPlVariableDeclaration node, TContext ctx)
			{
				owner.EnterNodePlVariableDeclaration(node, ctx);
			}
			
			protected override void ExitNode(OraPlVariableDeclaration node, TContext ctx)
			{
				owner.ExitNodePlVariableDeclaration(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraSqlMacroType nodes. This type name has no Pl after Ora, so its
		/// hooks are VisitSqlMacroType and the like, unlike the Pl-prefixed hooks of the
		/// neighboring delegates.
		/// </summary>
		private class SqlMacroTypeDelegate : AstDelegate<OraSqlMacroType, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public SqlMacroTypeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraSqlMacroType node, TContext ctx)
			{
				owner.VisitSqlMacroType(node, ctx);
			}

			protected override void BeforeChildren(OraSqlMacroType node, TContext ctx)
			{
				owner.BeforeChildrenSqlMacroType(node, ctx);
			}

			protected override void AfterChildren(OraSqlMacroType node, TContext ctx)
			{
				owner.AfterChildrenSqlMacroType(node, ctx);
			}

			protected override void EnterNode(OraSqlMacroType node, TContext ctx)
			{
				owner.EnterNodeSqlMacroType(node, ctx);
			}
			
			protected override void ExitNode(OraSqlMacroType node, TContext ctx)
			{
				owner.ExitNodeSqlMacroType(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlCursorIterationControl nodes.
		/// </summary>
		private class PlCursorIterationControlDelegate : AstDelegate<OraPlCursorIterationControl, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlCursorIterationControlDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlCursorIterationControl node, TContext ctx)
			{
				owner.VisitPlCursorIterationControl(node, ctx);
			}

			protected override void BeforeChildren(OraPlCursorIterationControl node, TContext ctx)
			{
				owner.BeforeChildrenPlCursorIterationControl(node, ctx);
			}

			protected override void AfterChildren(OraPlCursorIterationControl node, TContext ctx)
			{
				owner.AfterChildrenPlCursorIterationControl(node, ctx);
			}

			protected override void EnterNode(OraPlCursorIterationControl node, TContext ctx)
			{
				owner.EnterNodePlCursorIterationControl(node, ctx);
			}
			
			protected override void ExitNode(OraPlCursorIterationControl node, TContext ctx)
			{
				owner.ExitNodePlCursorIterationControl(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlIterandDeclarator nodes.
		/// </summary>
		private class PlIterandDeclaratorDelegate : AstDelegate<OraPlIterandDeclarator, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlIterandDeclaratorDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlIterandDeclarator node, TContext ctx)
			{
				owner.VisitPlIterandDeclarator(node, ctx);
			}

			protected override void BeforeChildren(OraPlIterandDeclarator node, TContext ctx)
			{
				owner.BeforeChildrenPlIterandDeclarator(node, ctx);
			}

			protected override void AfterChildren(OraPlIterandDeclarator node, TContext ctx)
			{
				owner.AfterChildrenPlIterandDeclarator(node, ctx);
			}

			protected override void EnterNode(OraPlIterandDeclarator node, TContext ctx)
			{
				owner.EnterNodePlIterandDeclarator(node, ctx);
			}
			
			protected override void ExitNode(OraPlIterandDeclarator node, TContext ctx)
			{
				owner.ExitNodePlIterandDeclarator(node, ctx);
			}

		}
	
		/// <summary>
		/// Forwards callbacks for OraPlIterationOfControl nodes with all five hooks. The delegate
		/// for OraPlIterationOfControlExpr that follows routes fewer callbacks.
		/// </summary>
		private class PlIterationOfControlDelegate : AstDelegate<OraPlIterationOfControl, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner; 

			public PlIterationOfControlDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			protected override void Visit(OraPlIterationOfControl node, TContext ctx)
			{
				owner.VisitPlIterationOfControl(node, ctx);
			}

			protected override void BeforeChildren(OraPlIterationOfControl node, TContext ctx)
			{
				owner.BeforeChildrenPlIterationOfControl(node, ctx);
			}

			protected override void AfterChildren(OraPlIterationOfControl node, TContext ctx)
			{
				owner.AfterChildrenPlIterationOfControl(node, ctx);
			}

			protected override void EnterNode(OraPlIterationOfControl node, TContext ctx)
			{
				owner.EnterNodePlIterationOfControl(node, ctx);
			}
			
			protected override void ExitNode(OraPlIterationOfControl node, TContext ctx)
			{
				owner.ExitNodePlIterationOfControl(node, ctx);
			}

		}
	
		private partial class PlIterationOfControlExprDelegate : AstDelegate<OraPlIterationOfControlExpr, TContext>
		{
			/// <summary>
			/// Back-reference for the OraPlIterationOfControlExpr delegate. Like the others, it is
			/// set once by the constructor and read by every forwarded call.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner; 

			/// <summary>
			/// Same construction order as the other delegates: the request goes to AstDelegate
			/// first and the owner is stored afterwards.
			/// </summary>
			public PlIterationOfControlExprDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) 
			{
				this.owner = owner;
			}

			/// <summary>
			/// This is the only callback this declaration overrides. Visit reaches
			/// VisitPlIterationOfControlExpr, while BeforeChildren, AfterChildren, EnterNode and
			/// ExitNode are not routed to the provider by any override here.
			/// </summary>
			protected override void Visit(OraPlIterationOfControlExpr node, TContext ctx)
			{
				owner.VisitPlIterationOfControlExpr(node, ctx);
			}
			
		}
	
		}

	#endregion
}
