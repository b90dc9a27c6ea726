/*
 * Routes tree-walk callbacks for a set of T-SQL node types, among them keywords, backup and
 * bulk-insert statements, assembly creation and two operators, from a generic AstDelegate walker
 * to typed methods on the enclosing provider. Each nested class specialises Zenletia's AstDelegate
 * for one node type. Its constructor receives the provider and a VisitorRequest, passes the
 * request to the base and keeps the provider as its owner. Every hook override calls the provider
 * method named after the hook and the node type, passing the node and context through untouched.
 * The delegates hold nothing but that owner reference, so all behaviour and any data gathered
 * during a walk live in the provider's methods and in the TContext object.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast
{
	public abstract partial class TSqlDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
	{
		private partial class RetentionPeriodKeywordDelegate : Zenletia.Common.Tools.AstDelegate<TSqlRetentionPeriodKeyword, TContext>
		{
			/// <summary>
			/// Retention-period keyword nodes reach the provider through these three hooks. Each
			/// hook hands on the node and context it was given without reading or replacing either,
			/// so the owner's methods decide everything that happens for such a node.
			/// </summary>
			protected override void AfterChildren(TSqlRetentionPeriodKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenRetentionPeriodKeyword(node, ctx);
			}

			protected override void EnterNode(TSqlRetentionPeriodKeyword node, TContext ctx)
			{
				this.owner.EnterNodeRetentionPeriodKeyword(node, ctx);
			}

			protected override void ExitNode(TSqlRetentionPeriodKeyword node, TContext ctx)
			{
				this.owner.ExitNodeRetentionPeriodKeyword(node, ctx);
			}
		}
		/// <summary>
		/// This class binds the seconds/minutes keyword node type to the provider. Because
		/// TSqlSecondsMinutesKeyword is the generic argument, every hook below already receives a
		/// typed node, so neither this class nor the provider method needs a cast or a type test.
		/// </summary>
		private class SecondsMinutesKeywordDelegate : Zenletia.Common.Tools.AstDelegate<TSqlSecondsMinutesKeyword, TContext>
		{
		    /// <summary>
		    /// The field is assigned once in the constructor and is readonly after that, so a
		    /// delegate stays tied to the provider that created it for its whole life. The
		    /// constructor does not check for null, so a null owner only shows up as a
		    /// NullReferenceException when the first hook runs.
		    /// </summary>
		    private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// C# runs the base AstDelegate constructor with the request before this body. The
			/// owner is therefore still unassigned while the base constructor executes, and only
			/// hooks called after construction finishes can use it.
			/// </summary>
			public SecondsMinutesKeywordDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit and the four hooks after it share one fixed pattern. Each makes a single call
			/// to the provider method named after the hook plus the node type, passes node and ctx
			/// exactly as received, and returns nothing. Any result therefore has to be written
			/// into ctx or into provider state.
			/// </summary>
			protected override void Visit(TSqlSecondsMinutesKeyword node, TContext ctx)
			{
				this.owner.VisitSecondsMinutesKeyword(node, ctx);
			}
			protected override void BeforeChildren(TSqlSecondsMinutesKeyword node, TContext ctx)
			{
				this.owner.BeforeChildrenSecondsMinutesKeyword(node, ctx);
			}
			protected override void AfterChildren(TSqlSecondsMinutesKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenSecondsMinutesKeyword(node, ctx);
			}
			/// <summary>
			/// EnterNode and ExitNode are forwarded the same way as the child hooks. The delegate
			/// adds no bracketing of its own, so if work must be paired between the enter and exit
			/// callbacks, the provider has to keep that pairing itself, for example through state
			/// stored in ctx.
			/// </summary>
			protected override void EnterNode(TSqlSecondsMinutesKeyword node, TContext ctx)
			{
				this.owner.EnterNodeSecondsMinutesKeyword(node, ctx);
			}
			protected override void ExitNode(TSqlSecondsMinutesKeyword node, TContext ctx)
			{
				this.owner.ExitNodeSecondsMinutesKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Securable-class keyword nodes use the same forwarding shape. Adding a hook here means
		/// also adding a provider method named after the hook and SecurableClassKeyword, otherwise
		/// the class will not compile.
		/// </summary>
		private class SecurableClassKeywordDelegate : Zenletia.Common.Tools.AstDelegate<TSqlSecurableClassKeyword, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public SecurableClassKeywordDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// No try/catch surrounds the forwarded calls. An exception thrown by a provider method
			/// propagates straight out of the hook to whatever invoked it, and the remaining hooks
			/// for the node are not called from here.
			/// </summary>
			protected override void Visit(TSqlSecurableClassKeyword node, TContext ctx)
			{
				this.owner.VisitSecurableClassKeyword(node, ctx);
			}
			protected override void BeforeChildren(TSqlSecurableClassKeyword node, TContext ctx)
			{
				this.owner.BeforeChildrenSecurableClassKeyword(node, ctx);
			}
			protected override void AfterChildren(TSqlSecurableClassKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenSecurableClassKeyword(node, ctx);
			}
			protected override void EnterNode(TSqlSecurableClassKeyword node, TContext ctx)
			{
				this.owner.EnterNodeSecurableClassKeyword(node, ctx);
			}
			protected override void ExitNode(TSqlSecurableClassKeyword node, TContext ctx)
			{
				this.owner.ExitNodeSecurableClassKeyword(node, ctx);
			}
		}
		/// <summary>
		/// This class handles Service Broker keyword nodes. The delegate never reads ctx, so it
		/// passes the context on unchanged even when it is null or a default value. Any check on
		/// the context belongs in the provider methods.
		/// </summary>
		private class ServiceBrokerKeywordDelegate : Zenletia.Common.Tools.AstDelegate<TSqlServiceBrokerKeyword, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public ServiceBrokerKeywordDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlServiceBrokerKeyword node, TContext ctx)
			{
				this.owner.VisitServiceBrokerKeyword(node, ctx);
			}
			protected override void BeforeChildren(TSqlServiceBrokerKeyword node, TContext ctx)
			{
				this.owner.BeforeChildrenServiceBrokerKeyword(node, ctx);
			}
			protected override void AfterChildren(TSqlServiceBrokerKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenServiceBrokerKeyword(node, ctx);
			}
			protected override void EnterNode(TSqlServiceBrokerKeyword node, TContext ctx)
			{
				this.owner.EnterNodeServiceBrokerKeyword(node, ctx);
			}
			protected override void ExitNode(TSqlServiceBrokerKeyword node, TContext ctx)
			{
				this.owner.ExitNodeServiceBrokerKeyword(node, ctx);
			}
		}
		/// <summary>
		/// This class handles set-option assignment keyword nodes. Each override spells out its
		/// target method name, so renaming a provider method such as VisitSetOptionAssignKeyword
		/// needs the matching edit here. The compiler reports the mismatch instead of the hook
		/// being silently dropped.
		/// </summary>
		private class SetOptionAssignKeywordDelegate : Zenletia.Common.Tools.AstDelegate<TSqlSetOptionAssignKeyword, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public SetOptionAssignKeywordDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlSetOptionAssignKeyword node, TContext ctx)
			{
				this.owner.VisitSetOptionAssignKeyword(node, ctx);
			}
			protected override void BeforeChildren(TSqlSetOptionAssignKeyword node, TContext ctx)
			{
				this.owner.BeforeChildrenSetOptionAssignKeyword(node, ctx);
			}
			protected override void AfterChildren(TSqlSetOptionAssignKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenSetOptionAssignKeyword(node, ctx);
			}
			protected override void EnterNode(TSqlSetOptionAssignKeyword node, TContext ctx)
			{
				this.owner.EnterNodeSetOptionAssignKeyword(node, ctx);
			}
			protected override void ExitNode(TSqlSetOptionAssignKeyword node, TContext ctx)
			{
				this.owner.ExitNodeSetOptionAssignKeyword(node, ctx);
			}
		}
		/// <summary>
		/// This class handles recovery-option keyword nodes. The owner reference belongs to each
		/// delegate instance, so two providers can each build their own
		/// SetRecoveryOptionKeywordDelegate without their callbacks crossing.
		/// </summary>
		private class SetRecoveryOptionKeywordDelegate : Zenletia.Common.Tools.AstDelegate<TSqlSetRecoveryOptionKeyword, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public SetRecoveryOptionKeywordDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlSetRecoveryOptionKeyword node, TContext ctx)
			{
				this.owner.VisitSetRecoveryOptionKeyword(node, ctx);
			}
			protected override void BeforeChildren(TSqlSetRecoveryOptionKeyword node, TContext ctx)
			{
				this.owner.BeforeChildrenSetRecoveryOptionKeyword(node, ctx);
			}
			protected override void AfterChildren(TSqlSetRecoveryOptionKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenSetRecoveryOptionKeyword(node, ctx);
			}
			protected override void EnterNode(TSqlSetRecoveryOptionKeyword node, TContext ctx)
			{
				this.owner.EnterNodeSetRecoveryOptionKeyword(node, ctx);
			}
			protected override void ExitNode(TSqlSetRecoveryOptionKeyword node, TContext ctx)
			{
				this.owner.ExitNodeSetRecoveryOptionKeyword(node, ctx);
			}
		}
		/// <summary>
		/// This class handles simple/forced keyword nodes. All five hooks forward unconditionally,
		/// so a provider that wants a hook to do nothing must implement the matching method as
		/// empty. This class offers no way to skip a call.
		/// </summary>
		private class SimpleForcedKeywordDelegate : Zenletia.Common.Tools.AstDelegate<TSqlSimpleForcedKeyword, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public SimpleForcedKeywordDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlSimpleForcedKeyword node, TContext ctx)
			{
				this.owner.VisitSimpleForcedKeyword(node, ctx);
			}
			protected override void BeforeChildren(TSqlSimpleForcedKeyword node, TContext ctx)
			{
				this.owner.BeforeChildrenSimpleForcedKeyword(node, ctx);
			}
			protected override void AfterChildren(TSqlSimpleForcedKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenSimpleForcedKeyword(node, ctx);
			}
			protected override void EnterNode(TSqlSimpleForcedKeyword node, TContext ctx)
			{
				this.owner.EnterNodeSimpleForcedKeyword(node, ctx);
			}
			protected override void ExitNode(TSqlSimpleForcedKeyword node, TContext ctx)
			{
				this.owner.ExitNodeSimpleForcedKeyword(node, ctx);
			}
		}
		/// <summary>
		/// This class handles split-or-merge keyword nodes. The delegate keeps no reference to the
		/// node between hooks. Anything that must carry from BeforeChildrenSplitOrMergeKeyword to
		/// AfterChildrenSplitOrMergeKeyword has to be stored in ctx or in provider fields.
		/// </summary>
		private class SplitOrMergeKeywordDelegate : Zenletia.Common.Tools.AstDelegate<TSqlSplitOrMergeKeyword, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public SplitOrMergeKeywordDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlSplitOrMergeKeyword node, TContext ctx)
			{
				this.owner.VisitSplitOrMergeKeyword(node, ctx);
			}
			protected override void BeforeChildren(TSqlSplitOrMergeKeyword node, TContext ctx)
			{
				this.owner.BeforeChildrenSplitOrMergeKeyword(node, ctx);
			}
			protected override void AfterChildren(TSqlSplitOrMergeKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenSplitOrMergeKeyword(node, ctx);
			}
			protected override void EnterNode(TSqlSplitOrMergeKeyword node, TContext ctx)
			{
				this.owner.EnterNodeSplitOrMergeKeyword(node, ctx);
			}
			protected override void ExitNode(TSqlSplitOrMergeKeyword node, TContext ctx)
			{
				this.owner.ExitNodeSplitOrMergeKeyword(node, ctx);
			}
		}
		/// <summary>
		/// This class handles standalone hint keyword nodes. The VisitorRequest given to the
		/// constructor goes straight to the base class and is not stored here, so none of these
		/// overrides can consult it.
		/// </summary>
		private class StandaloneHintKeywordDelegate : Zenletia.Common.Tools.AstDelegate<TSqlStandaloneHintKeyword, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public StandaloneHintKeywordDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlStandaloneHintKeyword node, TContext ctx)
			{
				this.owner.VisitStandaloneHintKeyword(node, ctx);
			}
			protected override void BeforeChildren(TSqlStandaloneHintKeyword node, TContext ctx)
			{
				this.owner.BeforeChildrenStandaloneHintKeyword(node, ctx);
			}
			protected override void AfterChildren(TSqlStandaloneHintKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenStandaloneHintKeyword(node, ctx);
			}
			protected override void EnterNode(TSqlStandaloneHintKeyword node, TContext ctx)
			{
				this.owner.EnterNodeStandaloneHintKeyword(node, ctx);
			}
			protected override void ExitNode(TSqlStandaloneHintKeyword node, TContext ctx)
			{
				this.owner.ExitNodeStandaloneHintKeyword(node, ctx);
			}
		}
		/// <summary>
		/// This class handles table hint keyword nodes. The delegate classes are private to the
		/// provider, so only code inside TSqlDelegateProvider can create them and supply the owner
		/// and request.
		/// </summary>
		private class TableHintKeywordDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTableHintKeyword, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public TableHintKeywordDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlTableHintKeyword node, TContext ctx)
			{
				this.owner.VisitTableHintKeyword(node, ctx);
			}
			protected override void BeforeChildren(TSqlTableHintKeyword node, TContext ctx)
			{
				this.owner.BeforeChildrenTableHintKeyword(node, ctx);
			}
			protected override void AfterChildren(TSqlTableHintKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenTableHintKeyword(node, ctx);
			}
			protected override void EnterNode(TSqlTableHintKeyword node, TContext ctx)
			{
				this.owner.EnterNodeTableHintKeyword(node, ctx);
			}
			protected override void ExitNode(TSqlTableHintKeyword node, TContext ctx)
			{
				this.owner.ExitNodeTableHintKeyword(node, ctx);
			}
		}
		/// <summary>
		/// This class handles Unicode character string keyword nodes. Each hook makes exactly one
		/// call, so every time the hook runs the provider receives exactly one matching callback,
		/// never zero and never two.
		/// </summary>
		private class UnicodeCharacterStringKeywordDelegate : Zenletia.Common.Tools.AstDelegate<TSqlUnicodeCharacterStringKeyword, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public UnicodeCharacterStringKeywordDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlUnicodeCharacterStringKeyword node, TContext ctx)
			{
				this.owner.VisitUnicodeCharacterStringKeyword(node, ctx);
			}
			protected override void BeforeChildren(TSqlUnicodeCharacterStringKeyword node, TContext ctx)
			{
				this.owner.BeforeChildrenUnicodeCharacterStringKeyword(node, ctx);
			}
			protected override void AfterChildren(TSqlUnicodeCharacterStringKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenUnicodeCharacterStringKeyword(node, ctx);
			}
			protected override void EnterNode(TSqlUnicodeCharacterStringKeyword node, TContext ctx)
			{
				this.owner.EnterNodeUnicodeCharacterStringKeyword(node, ctx);
			}
			protected override void ExitNode(TSqlUnicodeCharacterStringKeyword node, TContext ctx)
			{
				this.owner.ExitNodeUnicodeCharacterStringKeyword(node, ctx);
			}
		}
		/// <summary>
		/// This class handles union-join keyword nodes. The hooks are protected overrides, so
		/// AstDelegate and its callers invoke them, not outside code. The provider's
		/// UnionJoinKeyword methods are reached from here only through that path.
		/// </summary>
		private class UnionJoinKeywordDelegate : Zenletia.Common.Tools.AstDelegate<TSqlUnionJoinKeyword, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public UnionJoinKeywordDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlUnionJoinKeyword node, TContext ctx)
			{
				this.owner.VisitUnionJoinKeyword(node, ctx);
			}
			protected override void BeforeChildren(TSqlUnionJoinKeyword node, TContext ctx)
			{
				this.owner.BeforeChildrenUnionJoinKeyword(node, ctx);
			}
			protected override void AfterChildren(TSqlUnionJoinKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenUnionJoinKeyword(node, ctx);
			}
			protected override void EnterNode(TSqlUnionJoinKeyword node, TContext ctx)
			{
				this.owner.EnterNodeUnionJoinKeyword(node, ctx);
			}
			protected override void ExitNode(TSqlUnionJoinKeyword node, TContext ctx)
			{
				this.owner.ExitNodeUnionJoinKeyword(node, ctx);
			}
		}
		/// <summary>
		/// This class handles view attribute keyword nodes. The override signatures must match the
		/// AstDelegate&lt;TSqlViewAttributeKeyword, TContext&gt; hooks exactly, so the node
		/// parameter type has to stay the same as the class's generic argument.
		/// </summary>
		private class ViewAttributeKeywordDelegate : Zenletia.Common.Tools.AstDelegate<TSqlViewAttributeKeyword, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public ViewAttributeKeywordDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlViewAttributeKeyword node, TContext ctx)
			{
				this.owner.VisitViewAttributeKeyword(node, ctx);
			}
			protected override void BeforeChildren(TSqlViewAttributeKeyword node, TContext ctx)
			{
				this.owner.BeforeChildrenViewAttributeKeyword(node, ctx);
			}
			protected override void AfterChildren(TSqlViewAttributeKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenViewAttributeKeyword(node, ctx);
			}
			protected override void EnterNode(TSqlViewAttributeKeyword node, TContext ctx)
			{
				this.owner.EnterNodeViewAttributeKeyword(node, ctx);
			}
			protected override void ExitNode(TSqlViewAttributeKeyword node, TContext ctx)
			{
				this.owner.ExitNodeViewAttributeKeyword(node, ctx);
			}
		}
		/// <summary>
		/// The generic arguments pair this delegate with TSqlXmlFacetArgumentKeyword. A node of any
		/// other type needs its own delegate, because these hooks accept no other node type.
		/// </summary>
		private class XmlFacetArgumentKeywordDelegate : Zenletia.Common.Tools.AstDelegate<TSqlXmlFacetArgumentKeyword, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public XmlFacetArgumentKeywordDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlXmlFacetArgumentKeyword node, TContext ctx)
			{
				this.owner.VisitXmlFacetArgumentKeyword(node, ctx);
			}
			protected override void BeforeChildren(TSqlXmlFacetArgumentKeyword node, TContext ctx)
			{
				this.owner.BeforeChildrenXmlFacetArgumentKeyword(node, ctx);
			}
			protected override void AfterChildren(TSqlXmlFacetArgumentKeyword node, TContext ctx)
			{
				this.owner.AfterChildrenXmlFacetArgumentKeyword(node, ctx);
			}
			protected override void EnterNode(TSqlXmlFacetArgumentKeyword node, TContext ctx)
			{
				this.owner.EnterNodeXmlFacetArgumentKeyword(node, ctx);
			}
			protected override void ExitNode(TSqlXmlFacetArgumentKeyword node, TContext ctx)
			{
				this.owner.ExitNodeXmlFacetArgumentKeyword(node, ctx);
			}
		}
		/// <summary>
		/// This class handles BACKUP DATABASE nodes. The backup-related node types that follow each
		/// have their own delegate, so the provider receives a separate family of callbacks per
		/// node type and not one set covering them all.
		/// </summary>
		private class BackupDatabaseDelegate : Zenletia.Common.Tools.AstDelegate<TSqlBackupDatabase, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public BackupDatabaseDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlBackupDatabase node, TContext ctx)
			{
				this.owner.VisitBackupDatabase(node, ctx);
			}
			protected override void BeforeChildren(TSqlBackupDatabase node, TContext ctx)
			{
				this.owner.BeforeChildrenBackupDatabase(node, ctx);
			}
			protected override void AfterChildren(TSqlBackupDatabase node, TContext ctx)
			{
				this.owner.AfterChildrenBackupDatabase(node, ctx);
			}
			protected override void EnterNode(TSqlBackupDatabase node, TContext ctx)
			{
				this.owner.EnterNodeBackupDatabase(node, ctx);
			}
			protected override void ExitNode(TSqlBackupDatabase node, TContext ctx)
			{
				this.owner.ExitNodeBackupDatabase(node, ctx);
			}
		}
		/// <summary>
		/// This class handles backup with-clause nodes. EnterNode/ExitNode and
		/// BeforeChildren/AfterChildren reach the provider as two separate pairs of callbacks for
		/// the same node, and this class keeps them distinct instead of merging them.
		/// </summary>
		private class BackupWithClauseDelegate : Zenletia.Common.Tools.AstDelegate<TSqlBackupWithClause, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public BackupWithClauseDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlBackupWithClause node, TContext ctx)
			{
				this.owner.VisitBackupWithClause(node, ctx);
			}
			protected override void BeforeChildren(TSqlBackupWithClause node, TContext ctx)
			{
				this.owner.BeforeChildrenBackupWithClause(node, ctx);
			}
			protected override void AfterChildren(TSqlBackupWithClause node, TContext ctx)
			{
				this.owner.AfterChildrenBackupWithClause(node, ctx);
			}
			protected override void EnterNode(TSqlBackupWithClause node, TContext ctx)
			{
				this.owner.EnterNodeBackupWithClause(node, ctx);
			}
			protected override void ExitNode(TSqlBackupWithClause node, TContext ctx)
			{
				this.owner.ExitNodeBackupWithClause(node, ctx);
			}
		}
		/// <summary>
		/// This class handles mirror-to clause nodes. The delegate does nothing beyond forwarding,
		/// so changes to how these clauses are handled go into the provider's MirrorToClause
		/// methods, not here.
		/// </summary>
		private class MirrorToClauseDelegate : Zenletia.Common.Tools.AstDelegate<TSqlMirrorToClause, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public MirrorToClauseDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlMirrorToClause node, TContext ctx)
			{
				this.owner.VisitMirrorToClause(node, ctx);
			}
			protected override void BeforeChildren(TSqlMirrorToClause node, TContext ctx)
			{
				this.owner.BeforeChildrenMirrorToClause(node, ctx);
			}
			protected override void AfterChildren(TSqlMirrorToClause node, TContext ctx)
			{
				this.owner.AfterChildrenMirrorToClause(node, ctx);
			}
			protected override void EnterNode(TSqlMirrorToClause node, TContext ctx)
			{
				this.owner.EnterNodeMirrorToClause(node, ctx);
			}
			protected override void ExitNode(TSqlMirrorToClause node, TContext ctx)
			{
				this.owner.ExitNodeMirrorToClause(node, ctx);
			}
		}
		/// <summary>
		/// This class handles backup device target nodes, built with the same owner and request
		/// pattern as the other delegates. The provider instance passed in is the one that receives
		/// all five ToBackupDevice callbacks.
		/// </summary>
		private class ToBackupDeviceDelegate : Zenletia.Common.Tools.AstDelegate<TSqlToBackupDevice, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public ToBackupDeviceDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlToBackupDevice node, TContext ctx)
			{
				this.owner.VisitToBackupDevice(node, ctx);
			}
			protected override void BeforeChildren(TSqlToBackupDevice node, TContext ctx)
			{
				this.owner.BeforeChildrenToBackupDevice(node, ctx);
			}
			protected override void AfterChildren(TSqlToBackupDevice node, TContext ctx)
			{
				this.owner.AfterChildrenToBackupDevice(node, ctx);
			}
			protected override void EnterNode(TSqlToBackupDevice node, TContext ctx)
			{
				this.owner.EnterNodeToBackupDevice(node, ctx);
			}
			protected override void ExitNode(TSqlToBackupDevice node, TContext ctx)
			{
				this.owner.ExitNodeToBackupDevice(node, ctx);
			}
		}
		/// <summary>
		/// This class handles differential-option nodes. Like every delegate here, it returns void
		/// from each hook, so it cannot signal anything back to the walker. Whatever the provider
		/// decides must travel through ctx or the provider itself.
		/// </summary>
		private class WithDifferentialDelegate : Zenletia.Common.Tools.AstDelegate<TSqlWithDifferential, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public WithDifferentialDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlWithDifferential node, TContext ctx)
			{
				this.owner.VisitWithDifferential(node, ctx);
			}
			protected override void BeforeChildren(TSqlWithDifferential node, TContext ctx)
			{
				this.owner.BeforeChildrenWithDifferential(node, ctx);
			}
			protected override void AfterChildren(TSqlWithDifferential node, TContext ctx)
			{
				this.owner.AfterChildrenWithDifferential(node, ctx);
			}
			protected override void EnterNode(TSqlWithDifferential node, TContext ctx)
			{
				this.owner.EnterNodeWithDifferential(node, ctx);
			}
			protected override void ExitNode(TSqlWithDifferential node, TContext ctx)
			{
				this.owner.ExitNodeWithDifferential(node, ctx);
			}
		}
		/// <summary>
		/// This class handles bitwise exclusive-or operator nodes. Operator delegates have the same
		/// shape as the statement and keyword ones: nothing here evaluates the operator. Any
		/// evaluation or rendering is left to VisitBitwiseExclusiveOr and the hooks beside it.
		/// </summary>
		private class BitwiseExclusiveOrDelegate : Zenletia.Common.Tools.AstDelegate<TSqlBitwiseExclusiveOr, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public BitwiseExclusiveOrDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlBitwiseExclusiveOr node, TContext ctx)
			{
				this.owner.VisitBitwiseExclusiveOr(node, ctx);
			}
			protected override void BeforeChildren(TSqlBitwiseExclusiveOr node, TContext ctx)
			{
				this.owner.BeforeChildrenBitwiseExclusiveOr(node, ctx);
			}
			protected override void AfterChildren(TSqlBitwiseExclusiveOr node, TContext ctx)
			{
				this.owner.AfterChildrenBitwiseExclusiveOr(node, ctx);
			}
			protected override void EnterNode(TSqlBitwiseExclusiveOr node, TContext ctx)
			{
				this.owner.EnterNodeBitwiseExclusiveOr(node, ctx);
			}
			protected override void ExitNode(TSqlBitwiseExclusiveOr node, TContext ctx)
			{
				this.owner.ExitNodeBitwiseExclusiveOr(node, ctx);
			}
		}
		/// <summary>
		/// This delegate is for TSqlIs nodes. The short type name is used as-is in every provider
		/// method it calls, such as VisitIs and ExitNodeIs.
		/// </summary>
		private class IsDelegate : Zenletia.Common.Tools.AstDelegate<TSqlIs, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public IsDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlIs node, TContext ctx)
			{
				this.owner.VisitIs(node, ctx);
			}
			protected override void BeforeChildren(TSqlIs node, TContext ctx)
			{
				this.owner.BeforeChildrenIs(node, ctx);
			}
			protected override void AfterChildren(TSqlIs node, TContext ctx)
			{
				this.owner.AfterChildrenIs(node, ctx);
			}
			protected override void EnterNode(TSqlIs node, TContext ctx)
			{
				this.owner.EnterNodeIs(node, ctx);
			}
			protected override void ExitNode(TSqlIs node, TContext ctx)
			{
				this.owner.ExitNodeIs(node, ctx);
			}
		}
		/// <summary>
		/// This class handles BULK INSERT statement nodes. Its owner is fixed at construction, so
		/// all bulk-insert callbacks from one delegate go to a single provider, whatever context
		/// object each call carries.
		/// </summary>
		private class BulkInsertDelegate : Zenletia.Common.Tools.AstDelegate<TSqlBulkInsert, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public BulkInsertDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlBulkInsert node, TContext ctx)
			{
				this.owner.VisitBulkInsert(node, ctx);
			}
			protected override void BeforeChildren(TSqlBulkInsert node, TContext ctx)
			{
				this.owner.BeforeChildrenBulkInsert(node, ctx);
			}
			protected override void AfterChildren(TSqlBulkInsert node, TContext ctx)
			{
				this.owner.AfterChildrenBulkInsert(node, ctx);
			}
			protected override void EnterNode(TSqlBulkInsert node, TContext ctx)
			{
				this.owner.EnterNodeBulkInsert(node, ctx);
			}
			protected override void ExitNode(TSqlBulkInsert node, TContext ctx)
			{
				this.owner.ExitNodeBulkInsert(node, ctx);
			}
		}
		/// <summary>
		/// This class handles bulk-insert WITH nodes. They get their own delegate, so the provider
		/// can act at this level through the BulkWith methods, separately from the statement-level
		/// BulkInsert methods.
		/// </summary>
		private class BulkWithDelegate : Zenletia.Common.Tools.AstDelegate<TSqlBulkWith, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public BulkWithDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlBulkWith node, TContext ctx)
			{
				this.owner.VisitBulkWith(node, ctx);
			}
			protected override void BeforeChildren(TSqlBulkWith node, TContext ctx)
			{
				this.owner.BeforeChildrenBulkWith(node, ctx);
			}
			protected override void AfterChildren(TSqlBulkWith node, TContext ctx)
			{
				this.owner.AfterChildrenBulkWith(node, ctx);
			}
			protected override void EnterNode(TSqlBulkWith node, TContext ctx)
			{
				this.owner.EnterNodeBulkWith(node, ctx);
			}
			protected override void ExitNode(TSqlBulkWith node, TContext ctx)
			{
				this.owner.ExitNodeBulkWith(node, ctx);
			}
		}
		/// <summary>
		/// This class handles name/expression bulk option nodes. Forwarding adds no filtering, so
		/// every such node that reaches these hooks is passed to the provider, including any it has
		/// no use for.
		/// </summary>
		private class NameExprBulkOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlNameExprBulkOption, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public NameExprBulkOptionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlNameExprBulkOption node, TContext ctx)
			{
				this.owner.VisitNameExprBulkOption(node, ctx);
			}
			protected override void BeforeChildren(TSqlNameExprBulkOption node, TContext ctx)
			{
				this.owner.BeforeChildrenNameExprBulkOption(node, ctx);
			}
			protected override void AfterChildren(TSqlNameExprBulkOption node, TContext ctx)
			{
				this.owner.AfterChildrenNameExprBulkOption(node, ctx);
			}
			protected override void EnterNode(TSqlNameExprBulkOption node, TContext ctx)
			{
				this.owner.EnterNodeNameExprBulkOption(node, ctx);
			}
			protected override void ExitNode(TSqlNameExprBulkOption node, TContext ctx)
			{
				this.owner.ExitNodeNameExprBulkOption(node, ctx);
			}
		}
		/// <summary>
		/// This class handles ORDER bulk option nodes. The five overrides follow the same order as
		/// in every other delegate, Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode. That
		/// order in the source says nothing about the order in which the hooks are invoked at run
		/// time.
		/// </summary>
		private class OrderBulkOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlOrderBulkOption, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public OrderBulkOptionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlOrderBulkOption node, TContext ctx)
			{
				this.owner.VisitOrderBulkOption(node, ctx);
			}
			protected override void BeforeChildren(TSqlOrderBulkOption node, TContext ctx)
			{
				this.owner.BeforeChildrenOrderBulkOption(node, ctx);
			}
			protected override void AfterChildren(TSqlOrderBulkOption node, TContext ctx)
			{
				this.owner.AfterChildrenOrderBulkOption(node, ctx);
			}
			protected override void EnterNode(TSqlOrderBulkOption node, TContext ctx)
			{
				this.owner.EnterNodeOrderBulkOption(node, ctx);
			}
			protected override void ExitNode(TSqlOrderBulkOption node, TContext ctx)
			{
				this.owner.ExitNodeOrderBulkOption(node, ctx);
			}
		}
		/// <summary>
		/// This class handles assembly permission set nodes. It is constructed like its siblings,
		/// and after construction the request lives only in the base class while the owner lives in
		/// the field below.
		/// </summary>
		private class AssemblyPermissionSetDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAssemblyPermissionSet, TContext>
		{
		    private readonly TSqlDelegateProvider<TContext> owner;

			public AssemblyPermissionSetDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TSqlAssemblyPermissionSet node, TContext ctx)
			{
				this.owner.VisitAssemblyPermissionSet(node, ctx);
			}
			protected override void BeforeChildren(TSqlAssemblyPermissionSet node, TContext ctx)
			{
				this.owner.BeforeChildrenAssemblyPermissionSet(node, ctx);
			}
			protected override void AfterChildren(TSqlAssemblyPermissionSet node, TContext ctx)
			{
				this.owner.AfterChildrenAssemblyPermissionSet(node, ctx);
			}
			protected override void EnterNode(TSqlAssemblyPermissionSet node, TContext ctx)
			{
				this.owner.EnterNodeAssemblyPermissionSet(node, ctx);
			}
			protected override void ExitNode(TSqlAssemblyPermissionSet node, TContext ctx)
			{
				this.owner.ExitNodeAssemblyPermissionSet(node, ctx);
			}
		}
		private partial class CreateAssemblyDelegate : Zenletia.Common.Tools.AstDelegate<TSqlCreateAssembly, TContext>
		{
		    /// <summary>
		    /// The provider reference is kept exactly as in the other delegates: it is readonly,
		    /// set once in the constructor and used by every override in this class.
		    /// </summary>
		    private readonly TSqlDelegateProvider<TContext> owner;

			public CreateAssemblyDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit, BeforeChildren and AfterChildren are declared here for CREATE ASSEMBLY nodes.
			/// Each passes the node and context straight to the provider's CreateAssembly method of
			/// the same hook name.
			/// </summary>
			protected override void Visit(TSqlCreateAssembly node, TContext ctx)
			{
				this.owner.VisitCreateAssembly(node, ctx);
			}
			protected override void BeforeChildren(TSqlCreateAssembly node, TContext ctx)
			{
				this.owner.BeforeChildrenCreateAssembly(node, ctx);
			}
			protected override void AfterChildren(TSqlCreateAssembly node, TContext ctx)
			{
				// AfterChildren hands off to AfterChildrenCreateAssembly with the same node and
				// context that were used for the earlier CreateAssembly callbacks, since the
				// delegate neither swaps nor wraps them.
				this.owner.AfterChildrenCreateAssembly(node, ctx);
			}
		}
	}
}
