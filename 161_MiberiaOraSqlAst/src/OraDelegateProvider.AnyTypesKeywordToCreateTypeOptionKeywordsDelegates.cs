/*
 * Routes tree-walk callbacks for Oracle SQL keyword and operator nodes to methods on the enclosing
 * provider, one method per node type and hook. Each nested class derives from AstDelegate for one
 * node type and overrides hooks such as Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode. Each hook passes the strongly typed node and the caller's context straight through and
 * has no logic of its own. The provider instance is the state the delegates share: the ones with a
 * constructor keep it in a readonly owner field. Which hook fires, and in what order, is decided
 * by the AstDelegate base, not here.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Tools = Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
	[DelegateProviderRoot(1, 1328)]
	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		private partial class AllowDisallowKeywordDelegate : AstDelegate<OraAllowDisallowKeyword, TContext>
		{
			/// <summary>
			/// Forwards the before-children hook for an OraAllowDisallowKeyword node to the
			/// provider. The node keeps its concrete type, so the provider method needs no cast.
			/// The context object is passed on as received, so any state in it is shared with the
			/// provider's handler.
			/// </summary>
			protected override void BeforeChildren(OraAllowDisallowKeyword node, TContext ctx)
			{
				owner.BeforeChildrenAllowDisallowKeyword(node, ctx);
			}

			/// <summary>
			/// Counterpart of BeforeChildren, also a one-line forward. Any pairing of work between
			/// the two, such as pushing state in one and popping it in the other, must be done in
			/// the provider methods, because this class keeps nothing between calls.
			/// </summary>
			protected override void AfterChildren(OraAllowDisallowKeyword node, TContext ctx)
			{
				owner.AfterChildrenAllowDisallowKeyword(node, ctx);
			}

			/// <summary>
			/// Forwards node entry to the provider. It makes no check on the node, so whatever
			/// value the base passes in, null included, reaches EnterNodeAllowDisallowKeyword
			/// unchanged.
			/// </summary>
			protected override void EnterNode(OraAllowDisallowKeyword node, TContext ctx)
			{
				owner.EnterNodeAllowDisallowKeyword(node, ctx);
			}

			/// <summary>
			/// Forwards node exit. A rename of the provider method must be made here as well,
			/// because this is the only place shown that binds this hook to it.
			/// </summary>
			protected override void ExitNode(OraAllowDisallowKeyword node, TContext ctx)
			{
				owner.ExitNodeAllowDisallowKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraAnyTypesKeyword nodes that holds nothing but the provider reference. Its
		/// five hooks each call the provider method with the same hook prefix and the
		/// AnyTypesKeyword suffix. To change what happens for this node, change those provider
		/// methods rather than this class.
		/// </summary>
		private class AnyTypesKeywordDelegate : AstDelegate<OraAnyTypesKeyword, TContext>
		{
			/// <summary>
			/// Provider that receives every callback from this delegate. Because the field is
			/// readonly, the delegate stays bound to the provider that built it for its whole life.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// The request goes to the AstDelegate base constructor, which runs before the owner is
			/// assigned. None of the hooks below reads the request itself.
			/// </summary>
			public AnyTypesKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			/// <summary>
			/// Visit is forwarded like the other hooks. The generic context type is carried through
			/// untouched, so the provider decides what the context means.
			/// </summary>
			protected override void Visit(OraAnyTypesKeyword node, TContext ctx)
			{
				owner.VisitAnyTypesKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraAnyTypesKeyword node, TContext ctx)
			{
				owner.BeforeChildrenAnyTypesKeyword(node, ctx);
			}

			protected override void AfterChildren(OraAnyTypesKeyword node, TContext ctx)
			{
				owner.AfterChildrenAnyTypesKeyword(node, ctx);
			}

			protected override void EnterNode(OraAnyTypesKeyword node, TContext ctx)
			{
				owner.EnterNodeAnyTypesKeyword(node, ctx);
			}

			protected override void ExitNode(OraAnyTypesKeyword node, TContext ctx)
			{
				owner.ExitNodeAnyTypesKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Same forwarding shape for OraAssociateDisassociateKeyword nodes. The node type in the
		/// AstDelegate base must match the parameter type of every override and of the owner
		/// methods they call, or the overrides will not compile.
		/// </summary>
		private class AssociateDisassociateKeywordDelegate : AstDelegate<OraAssociateDisassociateKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// Stores the provider that created this delegate. A delegate built with a different
			/// provider sends its callbacks to that provider instead.
			/// </summary>
			public AssociateDisassociateKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraAssociateDisassociateKeyword node, TContext ctx)
			{
				owner.VisitAssociateDisassociateKeyword(node, ctx);
			}

			/// <summary>
			/// Before-children work for this node runs in the provider's
			/// BeforeChildrenAssociateDisassociateKeyword. This class adds nothing before or after
			/// the call.
			/// </summary>
			protected override void BeforeChildren(OraAssociateDisassociateKeyword node, TContext ctx)
			{
				owner.BeforeChildrenAssociateDisassociateKeyword(node, ctx);
			}

			protected override void AfterChildren(OraAssociateDisassociateKeyword node, TContext ctx)
			{
				owner.AfterChildrenAssociateDisassociateKeyword(node, ctx);
			}

			protected override void EnterNode(OraAssociateDisassociateKeyword node, TContext ctx)
			{
				owner.EnterNodeAssociateDisassociateKeyword(node, ctx);
			}

			protected override void ExitNode(OraAssociateDisassociateKeyword node, TContext ctx)
			{
				owner.ExitNodeAssociateDisassociateKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraAutomaticSequentialKeyword nodes. Its hooks are one-line calls, so any
		/// exception thrown by a provider method passes straight out to whatever invoked the hook.
		/// </summary>
		private class AutomaticSequentialKeywordDelegate : AstDelegate<OraAutomaticSequentialKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public AutomaticSequentialKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			/// <summary>
			/// The node is passed as the concrete OraAutomaticSequentialKeyword type, which lets
			/// the provider read members of that type directly.
			/// </summary>
			protected override void Visit(OraAutomaticSequentialKeyword node, TContext ctx)
			{
				owner.VisitAutomaticSequentialKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraAutomaticSequentialKeyword node, TContext ctx)
			{
				owner.BeforeChildrenAutomaticSequentialKeyword(node, ctx);
			}

			protected override void AfterChildren(OraAutomaticSequentialKeyword node, TContext ctx)
			{
				owner.AfterChildrenAutomaticSequentialKeyword(node, ctx);
			}

			protected override void EnterNode(OraAutomaticSequentialKeyword node, TContext ctx)
			{
				owner.EnterNodeAutomaticSequentialKeyword(node, ctx);
			}

			protected override void ExitNode(OraAutomaticSequentialKeyword node, TContext ctx)
			{
				owner.ExitNodeAutomaticSequentialKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraAutoMaxNoneKeyword nodes. The provider's method names join a hook prefix
		/// (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) to the node type name
		/// without its Ora prefix. For example, ExitNode on OraAutoMaxNoneKeyword becomes
		/// ExitNodeAutoMaxNoneKeyword.
		/// </summary>
		private class AutoMaxNoneKeywordDelegate : AstDelegate<OraAutoMaxNoneKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// The owner reference is the only state kept, so one delegate can handle many nodes of
			/// this type. Nothing from one call is held over to the next.
			/// </summary>
			public AutoMaxNoneKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraAutoMaxNoneKeyword node, TContext ctx)
			{
				owner.VisitAutoMaxNoneKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraAutoMaxNoneKeyword node, TContext ctx)
			{
				owner.BeforeChildrenAutoMaxNoneKeyword(node, ctx);
			}

			protected override void AfterChildren(OraAutoMaxNoneKeyword node, TContext ctx)
			{
				owner.AfterChildrenAutoMaxNoneKeyword(node, ctx);
			}

			protected override void EnterNode(OraAutoMaxNoneKeyword node, TContext ctx)
			{
				owner.EnterNodeAutoMaxNoneKeyword(node, ctx);
			}

			protected override void ExitNode(OraAutoMaxNoneKeyword node, TContext ctx)
			{
				owner.ExitNodeAutoMaxNoneKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraBadDiscardLogfileKeyword nodes, with the same five forwarding overrides.
		/// </summary>
		private class BadDiscardLogfileKeywordDelegate : AstDelegate<OraBadDiscardLogfileKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public BadDiscardLogfileKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			/// <summary>
			/// Applying the naming rule: Visit on OraBadDiscardLogfileKeyword goes to
			/// VisitBadDiscardLogfileKeyword.
			/// </summary>
			protected override void Visit(OraBadDiscardLogfileKeyword node, TContext ctx)
			{
				owner.VisitBadDiscardLogfileKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraBadDiscardLogfileKeyword node, TContext ctx)
			{
				owner.BeforeChildrenBadDiscardLogfileKeyword(node, ctx);
			}

			protected override void AfterChildren(OraBadDiscardLogfileKeyword node, TContext ctx)
			{
				owner.AfterChildrenBadDiscardLogfileKeyword(node, ctx);
			}

			protected override void EnterNode(OraBadDiscardLogfileKeyword node, TContext ctx)
			{
				owner.EnterNodeBadDiscardLogfileKeyword(node, ctx);
			}

			protected override void ExitNode(OraBadDiscardLogfileKeyword node, TContext ctx)
			{
				owner.ExitNodeBadDiscardLogfileKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraBeginningEndKeyword nodes. Each hook calls exactly one provider method
		/// once per invocation.
		/// </summary>
		private class BeginningEndKeywordDelegate : AstDelegate<OraBeginningEndKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// The owner must be the provider that also defines the BeginningEndKeyword methods
			/// called below; its declared type ensures that at compile time.
			/// </summary>
			public BeginningEndKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraBeginningEndKeyword node, TContext ctx)
			{
				owner.VisitBeginningEndKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraBeginningEndKeyword node, TContext ctx)
			{
				owner.BeforeChildrenBeginningEndKeyword(node, ctx);
			}

			protected override void AfterChildren(OraBeginningEndKeyword node, TContext ctx)
			{
				owner.AfterChildrenBeginningEndKeyword(node, ctx);
			}

			protected override void EnterNode(OraBeginningEndKeyword node, TContext ctx)
			{
				owner.EnterNodeBeginningEndKeyword(node, ctx);
			}

			protected override void ExitNode(OraBeginningEndKeyword node, TContext ctx)
			{
				owner.ExitNodeBeginningEndKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraBlobClobKeyword nodes, following the same one-to-one hook mapping.
		/// </summary>
		private class BlobClobKeywordDelegate : AstDelegate<OraBlobClobKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public BlobClobKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraBlobClobKeyword node, TContext ctx)
			{
				owner.VisitBlobClobKeyword(node, ctx);
			}

			/// <summary>
			/// No work happens here beyond the call. Ordering relative to child traversal comes
			/// from when the base invokes BeforeChildren, not from this override.
			/// </summary>
			protected override void BeforeChildren(OraBlobClobKeyword node, TContext ctx)
			{
				owner.BeforeChildrenBlobClobKeyword(node, ctx);
			}

			protected override void AfterChildren(OraBlobClobKeyword node, TContext ctx)
			{
				owner.AfterChildrenBlobClobKeyword(node, ctx);
			}

			protected override void EnterNode(OraBlobClobKeyword node, TContext ctx)
			{
				owner.EnterNodeBlobClobKeyword(node, ctx);
			}

			protected override void ExitNode(OraBlobClobKeyword node, TContext ctx)
			{
				owner.ExitNodeBlobClobKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraBytesCharactersKeyword nodes.
		/// </summary>
		private class BytesCharactersKeywordDelegate : AstDelegate<OraBytesCharactersKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public BytesCharactersKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraBytesCharactersKeyword node, TContext ctx)
			{
				owner.VisitBytesCharactersKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraBytesCharactersKeyword node, TContext ctx)
			{
				owner.BeforeChildrenBytesCharactersKeyword(node, ctx);
			}

			protected override void AfterChildren(OraBytesCharactersKeyword node, TContext ctx)
			{
				owner.AfterChildrenBytesCharactersKeyword(node, ctx);
			}

			/// <summary>
			/// Entry is forwarded with the same node and context objects the base supplied. Nothing
			/// is wrapped or copied here.
			/// </summary>
			protected override void EnterNode(OraBytesCharactersKeyword node, TContext ctx)
			{
				owner.EnterNodeBytesCharactersKeyword(node, ctx);
			}

			protected override void ExitNode(OraBytesCharactersKeyword node, TContext ctx)
			{
				owner.ExitNodeBytesCharactersKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraCacheNoCacheKeyword nodes. Like the other full adapters, it overrides
		/// Visit and the four traversal hooks.
		/// </summary>
		private class CacheNoCacheKeywordDelegate : AstDelegate<OraCacheNoCacheKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CacheNoCacheKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraCacheNoCacheKeyword node, TContext ctx)
			{
				owner.VisitCacheNoCacheKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraCacheNoCacheKeyword node, TContext ctx)
			{
				owner.BeforeChildrenCacheNoCacheKeyword(node, ctx);
			}

			protected override void AfterChildren(OraCacheNoCacheKeyword node, TContext ctx)
			{
				owner.AfterChildrenCacheNoCacheKeyword(node, ctx);
			}

			protected override void EnterNode(OraCacheNoCacheKeyword node, TContext ctx)
			{
				owner.EnterNodeCacheNoCacheKeyword(node, ctx);
			}

			/// <summary>
			/// Exit forwarding. If the provider method changes the context, the change is visible
			/// to whatever the walker runs next, because the same object is passed along.
			/// </summary>
			protected override void ExitNode(OraCacheNoCacheKeyword node, TContext ctx)
			{
				owner.ExitNodeCacheNoCacheKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraCDeclarationPropertyKeyword nodes. Its provider methods take the
		/// CDeclarationPropertyKeyword suffix.
		/// </summary>
		private class CDeclarationPropertyKeywordDelegate : AstDelegate<OraCDeclarationPropertyKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CDeclarationPropertyKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraCDeclarationPropertyKeyword node, TContext ctx)
			{
				owner.VisitCDeclarationPropertyKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraCDeclarationPropertyKeyword node, TContext ctx)
			{
				owner.BeforeChildrenCDeclarationPropertyKeyword(node, ctx);
			}

			protected override void AfterChildren(OraCDeclarationPropertyKeyword node, TContext ctx)
			{
				owner.AfterChildrenCDeclarationPropertyKeyword(node, ctx);
			}

			protected override void EnterNode(OraCDeclarationPropertyKeyword node, TContext ctx)
			{
				owner.EnterNodeCDeclarationPropertyKeyword(node, ctx);
			}

			protected override void ExitNode(OraCDeclarationPropertyKeyword node, TContext ctx)
			{
				owner.ExitNodeCDeclarationPropertyKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraCharactersetLanguageTerritoryKeyword nodes. The long node name is carried
		/// into every provider method name by the same prefix-plus-suffix rule.
		/// </summary>
		private class CharactersetLanguageTerritoryKeywordDelegate : AstDelegate<OraCharactersetLanguageTerritoryKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CharactersetLanguageTerritoryKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraCharactersetLanguageTerritoryKeyword node, TContext ctx)
			{
				owner.VisitCharactersetLanguageTerritoryKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraCharactersetLanguageTerritoryKeyword node, TContext ctx)
			{
				owner.BeforeChildrenCharactersetLanguageTerritoryKeyword(node, ctx);
			}

			protected override void AfterChildren(OraCharactersetLanguageTerritoryKeyword node, TContext ctx)
			{
				owner.AfterChildrenCharactersetLanguageTerritoryKeyword(node, ctx);
			}

			protected override void EnterNode(OraCharactersetLanguageTerritoryKeyword node, TContext ctx)
			{
				owner.EnterNodeCharactersetLanguageTerritoryKeyword(node, ctx);
			}

			protected override void ExitNode(OraCharactersetLanguageTerritoryKeyword node, TContext ctx)
			{
				owner.ExitNodeCharactersetLanguageTerritoryKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraCheckNocheckKeyword nodes.
		/// </summary>
		private class CheckNocheckKeywordDelegate : AstDelegate<OraCheckNocheckKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CheckNocheckKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			/// <summary>
			/// Visit forwarding. The return type is void, so results must be recorded in the
			/// context or in the provider's own state.
			/// </summary>
			protected override void Visit(OraCheckNocheckKeyword node, TContext ctx)
			{
				owner.VisitCheckNocheckKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraCheckNocheckKeyword node, TContext ctx)
			{
				owner.BeforeChildrenCheckNocheckKeyword(node, ctx);
			}

			protected override void AfterChildren(OraCheckNocheckKeyword node, TContext ctx)
			{
				owner.AfterChildrenCheckNocheckKeyword(node, ctx);
			}

			protected override void EnterNode(OraCheckNocheckKeyword node, TContext ctx)
			{
				owner.EnterNodeCheckNocheckKeyword(node, ctx);
			}

			protected override void ExitNode(OraCheckNocheckKeyword node, TContext ctx)
			{
				owner.ExitNodeCheckNocheckKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraChunkPctversionFreepoolsKeyword nodes.
		/// </summary>
		private class ChunkPctversionFreepoolsKeywordDelegate : AstDelegate<OraChunkPctversionFreepoolsKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public ChunkPctversionFreepoolsKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraChunkPctversionFreepoolsKeyword node, TContext ctx)
			{
				owner.VisitChunkPctversionFreepoolsKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraChunkPctversionFreepoolsKeyword node, TContext ctx)
			{
				owner.BeforeChildrenChunkPctversionFreepoolsKeyword(node, ctx);
			}

			protected override void AfterChildren(OraChunkPctversionFreepoolsKeyword node, TContext ctx)
			{
				owner.AfterChildrenChunkPctversionFreepoolsKeyword(node, ctx);
			}

			protected override void EnterNode(OraChunkPctversionFreepoolsKeyword node, TContext ctx)
			{
				owner.EnterNodeChunkPctversionFreepoolsKeyword(node, ctx);
			}

			protected override void ExitNode(OraChunkPctversionFreepoolsKeyword node, TContext ctx)
			{
				owner.ExitNodeChunkPctversionFreepoolsKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraCollectionMethodNoParamKeyword nodes. It is one of three sibling adapters
		/// whose node types differ only in the NoParam, OptionalParam and Param part of the name.
		/// Each routes to its own set of provider methods, so the three node types can be handled
		/// independently.
		/// </summary>
		private class CollectionMethodNoParamKeywordDelegate : AstDelegate<OraCollectionMethodNoParamKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CollectionMethodNoParamKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraCollectionMethodNoParamKeyword node, TContext ctx)
			{
				owner.VisitCollectionMethodNoParamKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraCollectionMethodNoParamKeyword node, TContext ctx)
			{
				owner.BeforeChildrenCollectionMethodNoParamKeyword(node, ctx);
			}

			protected override void AfterChildren(OraCollectionMethodNoParamKeyword node, TContext ctx)
			{
				owner.AfterChildrenCollectionMethodNoParamKeyword(node, ctx);
			}

			protected override void EnterNode(OraCollectionMethodNoParamKeyword node, TContext ctx)
			{
				owner.EnterNodeCollectionMethodNoParamKeyword(node, ctx);
			}

			protected override void ExitNode(OraCollectionMethodNoParamKeyword node, TContext ctx)
			{
				owner.ExitNodeCollectionMethodNoParamKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraCollectionMethodOptionalParamKeyword nodes. It is separate from the
		/// NoParam and Param adapters, so a change here does not affect those node types.
		/// </summary>
		private class CollectionMethodOptionalParamKeywordDelegate : AstDelegate<OraCollectionMethodOptionalParamKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CollectionMethodOptionalParamKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraCollectionMethodOptionalParamKeyword node, TContext ctx)
			{
				owner.VisitCollectionMethodOptionalParamKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraCollectionMethodOptionalParamKeyword node, TContext ctx)
			{
				owner.BeforeChildrenCollectionMethodOptionalParamKeyword(node, ctx);
			}

			protected override void AfterChildren(OraCollectionMethodOptionalParamKeyword node, TContext ctx)
			{
				owner.AfterChildrenCollectionMethodOptionalParamKeyword(node, ctx);
			}

			protected override void EnterNode(OraCollectionMethodOptionalParamKeyword node, TContext ctx)
			{
				owner.EnterNodeCollectionMethodOptionalParamKeyword(node, ctx);
			}

			protected override void ExitNode(OraCollectionMethodOptionalParamKeyword node, TContext ctx)
			{
				owner.ExitNodeCollectionMethodOptionalParamKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraCollectionMethodParamKeyword nodes, completing the trio of
		/// collection-method adapters.
		/// </summary>
		private class CollectionMethodParamKeywordDelegate : AstDelegate<OraCollectionMethodParamKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CollectionMethodParamKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraCollectionMethodParamKeyword node, TContext ctx)
			{
				owner.VisitCollectionMethodParamKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraCollectionMethodParamKeyword node, TContext ctx)
			{
				owner.BeforeChildrenCollectionMethodParamKeyword(node, ctx);
			}

			protected override void AfterChildren(OraCollectionMethodParamKeyword node, TContext ctx)
			{
				owner.AfterChildrenCollectionMethodParamKeyword(node, ctx);
			}

			protected override void EnterNode(OraCollectionMethodParamKeyword node, TContext ctx)
			{
				owner.EnterNodeCollectionMethodParamKeyword(node, ctx);
			}

			protected override void ExitNode(OraCollectionMethodParamKeyword node, TContext ctx)
			{
				owner.ExitNodeCollectionMethodParamKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraCollectionSubExprKeyword nodes.
		/// </summary>
		private class CollectionSubExprKeywordDelegate : AstDelegate<OraCollectionSubExprKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CollectionSubExprKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraCollectionSubExprKeyword node, TContext ctx)
			{
				owner.VisitCollectionSubExprKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraCollectionSubExprKeyword node, TContext ctx)
			{
				owner.BeforeChildrenCollectionSubExprKeyword(node, ctx);
			}

			protected override void AfterChildren(OraCollectionSubExprKeyword node, TContext ctx)
			{
				owner.AfterChildrenCollectionSubExprKeyword(node, ctx);
			}

			protected override void EnterNode(OraCollectionSubExprKeyword node, TContext ctx)
			{
				owner.EnterNodeCollectionSubExprKeyword(node, ctx);
			}

			protected override void ExitNode(OraCollectionSubExprKeyword node, TContext ctx)
			{
				owner.ExitNodeCollectionSubExprKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraCommitWriteOptionKeyword nodes.
		/// </summary>
		private class CommitWriteOptionKeywordDelegate : AstDelegate<OraCommitWriteOptionKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CommitWriteOptionKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraCommitWriteOptionKeyword node, TContext ctx)
			{
				owner.VisitCommitWriteOptionKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraCommitWriteOptionKeyword node, TContext ctx)
			{
				owner.BeforeChildrenCommitWriteOptionKeyword(node, ctx);
			}

			protected override void AfterChildren(OraCommitWriteOptionKeyword node, TContext ctx)
			{
				owner.AfterChildrenCommitWriteOptionKeyword(node, ctx);
			}

			protected override void EnterNode(OraCommitWriteOptionKeyword node, TContext ctx)
			{
				owner.EnterNodeCommitWriteOptionKeyword(node, ctx);
			}

			protected override void ExitNode(OraCommitWriteOptionKeyword node, TContext ctx)
			{
				owner.ExitNodeCommitWriteOptionKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraCommonSequenceKeyword nodes.
		/// </summary>
		private class CommonSequenceKeywordDelegate : AstDelegate<OraCommonSequenceKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CommonSequenceKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraCommonSequenceKeyword node, TContext ctx)
			{
				owner.VisitCommonSequenceKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraCommonSequenceKeyword node, TContext ctx)
			{
				owner.BeforeChildrenCommonSequenceKeyword(node, ctx);
			}

			protected override void AfterChildren(OraCommonSequenceKeyword node, TContext ctx)
			{
				owner.AfterChildrenCommonSequenceKeyword(node, ctx);
			}

			protected override void EnterNode(OraCommonSequenceKeyword node, TContext ctx)
			{
				owner.EnterNodeCommonSequenceKeyword(node, ctx);
			}

			protected override void ExitNode(OraCommonSequenceKeyword node, TContext ctx)
			{
				owner.ExitNodeCommonSequenceKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraComparisonOperator nodes. The node type is named as an operator rather
		/// than a keyword, but the forwarding and naming rule are the same: for example, Visit goes
		/// to VisitComparisonOperator.
		/// </summary>
		private class ComparisonOperatorDelegate : AstDelegate<OraComparisonOperator, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public ComparisonOperatorDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraComparisonOperator node, TContext ctx)
			{
				owner.VisitComparisonOperator(node, ctx);
			}

			protected override void BeforeChildren(OraComparisonOperator node, TContext ctx)
			{
				owner.BeforeChildrenComparisonOperator(node, ctx);
			}

			protected override void AfterChildren(OraComparisonOperator node, TContext ctx)
			{
				owner.AfterChildrenComparisonOperator(node, ctx);
			}

			protected override void EnterNode(OraComparisonOperator node, TContext ctx)
			{
				owner.EnterNodeComparisonOperator(node, ctx);
			}

			protected override void ExitNode(OraComparisonOperator node, TContext ctx)
			{
				owner.ExitNodeComparisonOperator(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraCompatibleLatestKeyword nodes.
		/// </summary>
		private class CompatibleLatestKeywordDelegate : AstDelegate<OraCompatibleLatestKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CompatibleLatestKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraCompatibleLatestKeyword node, TContext ctx)
			{
				owner.VisitCompatibleLatestKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraCompatibleLatestKeyword node, TContext ctx)
			{
				owner.BeforeChildrenCompatibleLatestKeyword(node, ctx);
			}

			protected override void AfterChildren(OraCompatibleLatestKeyword node, TContext ctx)
			{
				owner.AfterChildrenCompatibleLatestKeyword(node, ctx);
			}

			protected override void EnterNode(OraCompatibleLatestKeyword node, TContext ctx)
			{
				owner.EnterNodeCompatibleLatestKeyword(node, ctx);
			}

			protected override void ExitNode(OraCompatibleLatestKeyword node, TContext ctx)
			{
				owner.ExitNodeCompatibleLatestKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraCompileSpecificationKeyword nodes.
		/// </summary>
		private class CompileSpecificationKeywordDelegate : AstDelegate<OraCompileSpecificationKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CompileSpecificationKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraCompileSpecificationKeyword node, TContext ctx)
			{
				owner.VisitCompileSpecificationKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraCompileSpecificationKeyword node, TContext ctx)
			{
				owner.BeforeChildrenCompileSpecificationKeyword(node, ctx);
			}

			protected override void AfterChildren(OraCompileSpecificationKeyword node, TContext ctx)
			{
				owner.AfterChildrenCompileSpecificationKeyword(node, ctx);
			}

			protected override void EnterNode(OraCompileSpecificationKeyword node, TContext ctx)
			{
				owner.EnterNodeCompileSpecificationKeyword(node, ctx);
			}

			protected override void ExitNode(OraCompileSpecificationKeyword node, TContext ctx)
			{
				owner.ExitNodeCompileSpecificationKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraCompressNoCompressKeyword nodes.
		/// </summary>
		private class CompressNoCompressKeywordDelegate : AstDelegate<OraCompressNoCompressKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CompressNoCompressKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraCompressNoCompressKeyword node, TContext ctx)
			{
				owner.VisitCompressNoCompressKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraCompressNoCompressKeyword node, TContext ctx)
			{
				owner.BeforeChildrenCompressNoCompressKeyword(node, ctx);
			}

			protected override void AfterChildren(OraCompressNoCompressKeyword node, TContext ctx)
			{
				owner.AfterChildrenCompressNoCompressKeyword(node, ctx);
			}

			protected override void EnterNode(OraCompressNoCompressKeyword node, TContext ctx)
			{
				owner.EnterNodeCompressNoCompressKeyword(node, ctx);
			}

			protected override void ExitNode(OraCompressNoCompressKeyword node, TContext ctx)
			{
				owner.ExitNodeCompressNoCompressKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraContainerMapDefaultKeyword nodes, the last full five-hook adapter in this
		/// file.
		/// </summary>
		private class ContainerMapDefaultKeywordDelegate : AstDelegate<OraContainerMapDefaultKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public ContainerMapDefaultKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			protected override void Visit(OraContainerMapDefaultKeyword node, TContext ctx)
			{
				owner.VisitContainerMapDefaultKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraContainerMapDefaultKeyword node, TContext ctx)
			{
				owner.BeforeChildrenContainerMapDefaultKeyword(node, ctx);
			}

			protected override void AfterChildren(OraContainerMapDefaultKeyword node, TContext ctx)
			{
				owner.AfterChildrenContainerMapDefaultKeyword(node, ctx);
			}

			protected override void EnterNode(OraContainerMapDefaultKeyword node, TContext ctx)
			{
				owner.EnterNodeContainerMapDefaultKeyword(node, ctx);
			}

			protected override void ExitNode(OraContainerMapDefaultKeyword node, TContext ctx)
			{
				owner.ExitNodeContainerMapDefaultKeyword(node, ctx);
			}
		}
		private partial class CreateTypeOptionKeywordsDelegate : AstDelegate<OraCreateTypeOptionKeywords, TContext>
		{
			/// <summary>
			/// Provider reference for OraCreateTypeOptionKeywords nodes. The node type name ends in
			/// Keywords, plural, and that plural is kept in the provider method name.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// Same construction as the other adapters: the request goes to the base first, then
			/// the owner is stored for the hooks.
			/// </summary>
			public CreateTypeOptionKeywordsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base (request) {
				this.owner = owner;
			}
			/// <summary>
			/// Visit is the only hook this class body routes to the provider. It calls
			/// VisitCreateTypeOptionKeywords with the node and context unchanged.
			/// </summary>
			protected override void Visit(OraCreateTypeOptionKeywords node, TContext ctx)
			{
				owner.VisitCreateTypeOptionKeywords(node, ctx);
			}
		}
	}
}
