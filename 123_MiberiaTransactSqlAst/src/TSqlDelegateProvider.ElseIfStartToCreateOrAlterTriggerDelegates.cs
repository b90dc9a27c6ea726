using System;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// Generated specialized visitor type/interface that uses the NodeType to determine what type
	/// of node needs to be visited, instead of using a visiting method for every possible source 
	/// node type.
	/// </summary>
	/// <typeparam name="TContext">The type of the context passed to the visiting methods</typeparam>
	public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// ElseIfStart Delegate
		/// </summary>
		private partial class ElseIfStartDefinitionDelegate : AstDelegate<TSqlElseIfStartDefinition, TContext> 
		{
			/// <summary>
			/// Only the enter and exit events of an else-if start node are forwarded here, each to
			/// the hook on the owning provider with the matching name.
			/// </summary>
			protected override void EnterNode(TSqlElseIfStartDefinition node, TContext ctx)
			{
				// The node and context are passed on unchanged, so the hook sees exactly what the
				// traversal supplied.
				owner.EnterNodeElseIfStartDefinition(node, ctx);
			}

			/// <summary>
			/// Exit is forwarded with the same node and context that enter received for this node,
			/// so a hook may pair the two.
			/// </summary>
			protected override void ExitNode(TSqlElseIfStartDefinition node, TContext ctx)
			{
				owner.ExitNodeElseIfStartDefinition(node, ctx);
			}

		}

		/// <summary>
		/// AllSymmetricKeys Delegate
		/// </summary>
		private class AllSymmetricKeysDelegate : AstDelegate<TSqlAllSymmetricKeys, TContext> 
		{
			/// <summary>
			/// The provider that built this delegate; every event is forwarded to its hooks, so
			/// overriding a hook in a derived provider changes the output for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public AllSymmetricKeysDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				// The owner is stored once and never reassigned, so one delegate always serves the
				// same provider for its whole life.
				this.owner = owner;
			}

			/// <summary>
			/// Each override below does nothing but call the owner's hook named after the event and
			/// the node kind; keep the names in step when a node type is renamed.
			/// </summary>
			protected override void Visit(TSqlAllSymmetricKeys node, TContext ctx)
			{
				// The node arrives already typed as TSqlAllSymmetricKeys, so the hook needs no
				// cast or type check.
				owner.VisitAllSymmetricKeys(node, ctx);
			}

			/// <summary>
			/// Before-children and after-children are kept as separate hooks so a translator can
			/// emit text around the children of the node.
			/// </summary>
			protected override void BeforeChildren(TSqlAllSymmetricKeys node, TContext ctx)
			{
				owner.BeforeChildrenAllSymmetricKeys(node, ctx);
			}

			protected override void AfterChildren(TSqlAllSymmetricKeys node, TContext ctx)
			{
				owner.AfterChildrenAllSymmetricKeys(node, ctx);
			}

			protected override void EnterNode(TSqlAllSymmetricKeys node, TContext ctx)
			{
				owner.EnterNodeAllSymmetricKeys(node, ctx);
			}

			protected override void ExitNode(TSqlAllSymmetricKeys node, TContext ctx)
			{
				owner.ExitNodeAllSymmetricKeys(node, ctx);
			}

		}

		/// <summary>
		/// CertificateDecryptionMechanism Delegate
		/// </summary>
		private class CertificateDecryptionMechanismDelegate : AstDelegate<TSqlCertificateDecryptionMechanism, TContext> 
		{
			/// <summary>
			/// Owner whose CertificateDecryptionMechanism hooks receive every event for this node
			/// kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public CertificateDecryptionMechanismDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				// The request is handed to the base class and the owner is kept here; both come
				// from the same provider call.
				this.owner = owner;
			}

			protected override void Visit(TSqlCertificateDecryptionMechanism node, TContext ctx)
			{
				owner.VisitCertificateDecryptionMechanism(node, ctx);
			}

			protected override void BeforeChildren(TSqlCertificateDecryptionMechanism node, TContext ctx)
			{
				owner.BeforeChildrenCertificateDecryptionMechanism(node, ctx);
			}

			protected override void AfterChildren(TSqlCertificateDecryptionMechanism node, TContext ctx)
			{
				owner.AfterChildrenCertificateDecryptionMechanism(node, ctx);
			}

			protected override void EnterNode(TSqlCertificateDecryptionMechanism node, TContext ctx)
			{
				owner.EnterNodeCertificateDecryptionMechanism(node, ctx);
			}

			protected override void ExitNode(TSqlCertificateDecryptionMechanism node, TContext ctx)
			{
				owner.ExitNodeCertificateDecryptionMechanism(node, ctx);
			}

		}

		/// <summary>
		/// CloseMasterKey Delegate
		/// </summary>
		private class CloseMasterKeyDelegate : AstDelegate<TSqlCloseMasterKey, TContext> 
		{
			/// <summary>
			/// Owner whose CloseMasterKey hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public CloseMasterKeyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlCloseMasterKey node, TContext ctx)
			{
				owner.VisitCloseMasterKey(node, ctx);
			}

			protected override void BeforeChildren(TSqlCloseMasterKey node, TContext ctx)
			{
				owner.BeforeChildrenCloseMasterKey(node, ctx);
			}

			protected override void AfterChildren(TSqlCloseMasterKey node, TContext ctx)
			{
				owner.AfterChildrenCloseMasterKey(node, ctx);
			}

			protected override void EnterNode(TSqlCloseMasterKey node, TContext ctx)
			{
				owner.EnterNodeCloseMasterKey(node, ctx);
			}

			protected override void ExitNode(TSqlCloseMasterKey node, TContext ctx)
			{
				owner.ExitNodeCloseMasterKey(node, ctx);
			}

		}

		/// <summary>
		/// CloseSymmetricKey Delegate
		/// </summary>
		private class CloseSymmetricKeyDelegate : AstDelegate<TSqlCloseSymmetricKey, TContext> 
		{
			/// <summary>
			/// Owner whose CloseSymmetricKey hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public CloseSymmetricKeyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlCloseSymmetricKey node, TContext ctx)
			{
				owner.VisitCloseSymmetricKey(node, ctx);
			}

			protected override void BeforeChildren(TSqlCloseSymmetricKey node, TContext ctx)
			{
				owner.BeforeChildrenCloseSymmetricKey(node, ctx);
			}

			protected override void AfterChildren(TSqlCloseSymmetricKey node, TContext ctx)
			{
				owner.AfterChildrenCloseSymmetricKey(node, ctx);
			}

			protected override void EnterNode(TSqlCloseSymmetricKey node, TContext ctx)
			{
				owner.EnterNodeCloseSymmetricKey(node, ctx);
			}

			protected override void ExitNode(TSqlCloseSymmetricKey node, TContext ctx)
			{
				owner.ExitNodeCloseSymmetricKey(node, ctx);
			}

		}

		/// <summary>
		/// OpenMasterKey Delegate
		/// </summary>
		private class OpenMasterKeyDelegate : AstDelegate<TSqlOpenMasterKey, TContext> 
		{
			/// <summary>
			/// Owner whose OpenMasterKey hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public OpenMasterKeyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlOpenMasterKey node, TContext ctx)
			{
				owner.VisitOpenMasterKey(node, ctx);
			}

			protected override void BeforeChildren(TSqlOpenMasterKey node, TContext ctx)
			{
				owner.BeforeChildrenOpenMasterKey(node, ctx);
			}

			protected override void AfterChildren(TSqlOpenMasterKey node, TContext ctx)
			{
				owner.AfterChildrenOpenMasterKey(node, ctx);
			}

			protected override void EnterNode(TSqlOpenMasterKey node, TContext ctx)
			{
				owner.EnterNodeOpenMasterKey(node, ctx);
			}

			protected override void ExitNode(TSqlOpenMasterKey node, TContext ctx)
			{
				owner.ExitNodeOpenMasterKey(node, ctx);
			}

		}

		/// <summary>
		/// OpenSymmetricKey Delegate
		/// </summary>
		private class OpenSymmetricKeyDelegate : AstDelegate<TSqlOpenSymmetricKey, TContext> 
		{
			/// <summary>
			/// Owner whose OpenSymmetricKey hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public OpenSymmetricKeyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlOpenSymmetricKey node, TContext ctx)
			{
				owner.VisitOpenSymmetricKey(node, ctx);
			}

			protected override void BeforeChildren(TSqlOpenSymmetricKey node, TContext ctx)
			{
				owner.BeforeChildrenOpenSymmetricKey(node, ctx);
			}

			protected override void AfterChildren(TSqlOpenSymmetricKey node, TContext ctx)
			{
				owner.AfterChildrenOpenSymmetricKey(node, ctx);
			}

			protected override void EnterNode(TSqlOpenSymmetricKey node, TContext ctx)
			{
				owner.EnterNodeOpenSymmetricKey(node, ctx);
			}

			protected override void ExitNode(TSqlOpenSymmetricKey node, TContext ctx)
			{
				owner.ExitNodeOpenSymmetricKey(node, ctx);
			}

		}

		/// <summary>
		/// PasswordDecryptionMechanism Delegate
		/// </summary>
		private class PasswordDecryptionMechanismDelegate : AstDelegate<TSqlPasswordDecryptionMechanism, TContext> 
		{
			/// <summary>
			/// Owner whose PasswordDecryptionMechanism hooks receive every event for this node
			/// kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public PasswordDecryptionMechanismDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlPasswordDecryptionMechanism node, TContext ctx)
			{
				owner.VisitPasswordDecryptionMechanism(node, ctx);
			}

			protected override void BeforeChildren(TSqlPasswordDecryptionMechanism node, TContext ctx)
			{
				owner.BeforeChildrenPasswordDecryptionMechanism(node, ctx);
			}

			protected override void AfterChildren(TSqlPasswordDecryptionMechanism node, TContext ctx)
			{
				owner.AfterChildrenPasswordDecryptionMechanism(node, ctx);
			}

			protected override void EnterNode(TSqlPasswordDecryptionMechanism node, TContext ctx)
			{
				owner.EnterNodePasswordDecryptionMechanism(node, ctx);
			}

			protected override void ExitNode(TSqlPasswordDecryptionMechanism node, TContext ctx)
			{
				owner.ExitNodePasswordDecryptionMechanism(node, ctx);
			}

		}

		/// <summary>
		/// SymmetricKeyDecryptionMechanism Delegate
		/// </summary>
		private class SymmetricKeyDecryptionMechanismDelegate : AstDelegate<TSqlSymmetricKeyDecryptionMechanism, TContext> 
		{
			/// <summary>
			/// Owner whose SymmetricKeyDecryptionMechanism hooks receive every event for this node
			/// kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public SymmetricKeyDecryptionMechanismDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlSymmetricKeyDecryptionMechanism node, TContext ctx)
			{
				owner.VisitSymmetricKeyDecryptionMechanism(node, ctx);
			}

			protected override void BeforeChildren(TSqlSymmetricKeyDecryptionMechanism node, TContext ctx)
			{
				owner.BeforeChildrenSymmetricKeyDecryptionMechanism(node, ctx);
			}

			protected override void AfterChildren(TSqlSymmetricKeyDecryptionMechanism node, TContext ctx)
			{
				owner.AfterChildrenSymmetricKeyDecryptionMechanism(node, ctx);
			}

			protected override void EnterNode(TSqlSymmetricKeyDecryptionMechanism node, TContext ctx)
			{
				owner.EnterNodeSymmetricKeyDecryptionMechanism(node, ctx);
			}

			protected override void ExitNode(TSqlSymmetricKeyDecryptionMechanism node, TContext ctx)
			{
				owner.ExitNodeSymmetricKeyDecryptionMechanism(node, ctx);
			}

		}

		/// <summary>
		/// WithPassword Delegate
		/// </summary>
		private class WithPasswordDelegate : AstDelegate<TSqlWithPassword, TContext> 
		{
			/// <summary>
			/// Owner whose WithPassword hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public WithPasswordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlWithPassword node, TContext ctx)
			{
				owner.VisitWithPassword(node, ctx);
			}

			protected override void BeforeChildren(TSqlWithPassword node, TContext ctx)
			{
				owner.BeforeChildrenWithPassword(node, ctx);
			}

			protected override void AfterChildren(TSqlWithPassword node, TContext ctx)
			{
				owner.AfterChildrenWithPassword(node, ctx);
			}

			protected override void EnterNode(TSqlWithPassword node, TContext ctx)
			{
				owner.EnterNodeWithPassword(node, ctx);
			}

			protected override void ExitNode(TSqlWithPassword node, TContext ctx)
			{
				owner.ExitNodeWithPassword(node, ctx);
			}

		}

		/// <summary>
		/// RaiserrorStatement Delegate
		/// </summary>
		private class RaiserrorStatementDelegate : AstDelegate<TSqlRaiserrorStatement, TContext> 
		{
			/// <summary>
			/// Owner whose RaiserrorStatement hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public RaiserrorStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlRaiserrorStatement node, TContext ctx)
			{
				owner.VisitRaiserrorStatement(node, ctx);
			}

			protected override void BeforeChildren(TSqlRaiserrorStatement node, TContext ctx)
			{
				owner.BeforeChildrenRaiserrorStatement(node, ctx);
			}

			protected override void AfterChildren(TSqlRaiserrorStatement node, TContext ctx)
			{
				owner.AfterChildrenRaiserrorStatement(node, ctx);
			}

			protected override void EnterNode(TSqlRaiserrorStatement node, TContext ctx)
			{
				owner.EnterNodeRaiserrorStatement(node, ctx);
			}

			protected override void ExitNode(TSqlRaiserrorStatement node, TContext ctx)
			{
				owner.ExitNodeRaiserrorStatement(node, ctx);
			}

		}

		/// <summary>
		/// WithRaiserrorOption Delegate
		/// </summary>
		private class WithRaiserrorOptionDelegate : AstDelegate<TSqlWithRaiserrorOption, TContext> 
		{
			/// <summary>
			/// Owner whose WithRaiserrorOption hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public WithRaiserrorOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlWithRaiserrorOption node, TContext ctx)
			{
				owner.VisitWithRaiserrorOption(node, ctx);
			}

			protected override void BeforeChildren(TSqlWithRaiserrorOption node, TContext ctx)
			{
				owner.BeforeChildrenWithRaiserrorOption(node, ctx);
			}

			protected override void AfterChildren(TSqlWithRaiserrorOption node, TContext ctx)
			{
				owner.AfterChildrenWithRaiserrorOption(node, ctx);
			}

			protected override void EnterNode(TSqlWithRaiserrorOption node, TContext ctx)
			{
				owner.EnterNodeWithRaiserrorOption(node, ctx);
			}

			protected override void ExitNode(TSqlWithRaiserrorOption node, TContext ctx)
			{
				owner.ExitNodeWithRaiserrorOption(node, ctx);
			}

		}

		/// <summary>
		/// RevokeClassType Delegate
		/// </summary>
		private class RevokeClassTypeDelegate : AstDelegate<TSqlRevokeClassType, TContext> 
		{
			/// <summary>
			/// Owner whose RevokeClassType hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public RevokeClassTypeDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlRevokeClassType node, TContext ctx)
			{
				owner.VisitRevokeClassType(node, ctx);
			}

			protected override void BeforeChildren(TSqlRevokeClassType node, TContext ctx)
			{
				owner.BeforeChildrenRevokeClassType(node, ctx);
			}

			protected override void AfterChildren(TSqlRevokeClassType node, TContext ctx)
			{
				owner.AfterChildrenRevokeClassType(node, ctx);
			}

			protected override void EnterNode(TSqlRevokeClassType node, TContext ctx)
			{
				owner.EnterNodeRevokeClassType(node, ctx);
			}

			protected override void ExitNode(TSqlRevokeClassType node, TContext ctx)
			{
				owner.ExitNodeRevokeClassType(node, ctx);
			}

		}

		/// <summary>
		/// EndConversationStatement Delegate
		/// </summary>
		private class EndConversationStatementDelegate : AstDelegate<TSqlEndConversationStatement, TContext> 
		{
			/// <summary>
			/// Owner whose EndConversationStatement hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public EndConversationStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlEndConversationStatement node, TContext ctx)
			{
				owner.VisitEndConversationStatement(node, ctx);
			}

			protected override void BeforeChildren(TSqlEndConversationStatement node, TContext ctx)
			{
				owner.BeforeChildrenEndConversationStatement(node, ctx);
			}

			protected override void AfterChildren(TSqlEndConversationStatement node, TContext ctx)
			{
				owner.AfterChildrenEndConversationStatement(node, ctx);
			}

			protected override void EnterNode(TSqlEndConversationStatement node, TContext ctx)
			{
				owner.EnterNodeEndConversationStatement(node, ctx);
			}

			protected override void ExitNode(TSqlEndConversationStatement node, TContext ctx)
			{
				owner.ExitNodeEndConversationStatement(node, ctx);
			}

		}

		/// <summary>
		/// EndConversationWith Delegate
		/// </summary>
		private class EndConversationWithDelegate : AstDelegate<TSqlEndConversationWith, TContext> 
		{
			/// <summary>
			/// Owner whose EndConversationWith hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public EndConversationWithDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlEndConversationWith node, TContext ctx)
			{
				owner.VisitEndConversationWith(node, ctx);
			}

			protected override void BeforeChildren(TSqlEndConversationWith node, TContext ctx)
			{
				owner.BeforeChildrenEndConversationWith(node, ctx);
			}

			protected override void AfterChildren(TSqlEndConversationWith node, TContext ctx)
			{
				owner.AfterChildrenEndConversationWith(node, ctx);
			}

			protected override void EnterNode(TSqlEndConversationWith node, TContext ctx)
			{
				owner.EnterNodeEndConversationWith(node, ctx);
			}

			protected override void ExitNode(TSqlEndConversationWith node, TContext ctx)
			{
				owner.ExitNodeEndConversationWith(node, ctx);
			}

		}

		/// <summary>
		/// ErrorDescription Delegate
		/// </summary>
		private class ErrorDescriptionDelegate : AstDelegate<TSqlErrorDescription, TContext> 
		{
			/// <summary>
			/// Owner whose ErrorDescription hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public ErrorDescriptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlErrorDescription node, TContext ctx)
			{
				owner.VisitErrorDescription(node, ctx);
			}

			protected override void BeforeChildren(TSqlErrorDescription node, TContext ctx)
			{
				owner.BeforeChildrenErrorDescription(node, ctx);
			}

			protected override void AfterChildren(TSqlErrorDescription node, TContext ctx)
			{
				owner.AfterChildrenErrorDescription(node, ctx);
			}

			protected override void EnterNode(TSqlErrorDescription node, TContext ctx)
			{
				owner.EnterNodeErrorDescription(node, ctx);
			}

			protected override void ExitNode(TSqlErrorDescription node, TContext ctx)
			{
				owner.ExitNodeErrorDescription(node, ctx);
			}

		}

		/// <summary>
		/// ReceiveStatement Delegate
		/// </summary>
		private class ReceiveStatementDelegate : AstDelegate<TSqlReceiveStatement, TContext> 
		{
			/// <summary>
			/// Owner whose ReceiveStatement hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public ReceiveStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlReceiveStatement node, TContext ctx)
			{
				owner.VisitReceiveStatement(node, ctx);
			}

			protected override void BeforeChildren(TSqlReceiveStatement node, TContext ctx)
			{
				owner.BeforeChildrenReceiveStatement(node, ctx);
			}

			protected override void AfterChildren(TSqlReceiveStatement node, TContext ctx)
			{
				owner.AfterChildrenReceiveStatement(node, ctx);
			}

			protected override void EnterNode(TSqlReceiveStatement node, TContext ctx)
			{
				owner.EnterNodeReceiveStatement(node, ctx);
			}

			protected override void ExitNode(TSqlReceiveStatement node, TContext ctx)
			{
				owner.ExitNodeReceiveStatement(node, ctx);
			}

		}

		/// <summary>
		/// TimeOrDelay Delegate
		/// </summary>
		private class TimeOrDelayDelegate : AstDelegate<TSqlTimeOrDelay, TContext> 
		{
			/// <summary>
			/// Owner whose TimeOrDelay hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public TimeOrDelayDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlTimeOrDelay node, TContext ctx)
			{
				owner.VisitTimeOrDelay(node, ctx);
			}

			protected override void BeforeChildren(TSqlTimeOrDelay node, TContext ctx)
			{
				owner.BeforeChildrenTimeOrDelay(node, ctx);
			}

			protected override void AfterChildren(TSqlTimeOrDelay node, TContext ctx)
			{
				owner.AfterChildrenTimeOrDelay(node, ctx);
			}

			protected override void EnterNode(TSqlTimeOrDelay node, TContext ctx)
			{
				owner.EnterNodeTimeOrDelay(node, ctx);
			}

			protected override void ExitNode(TSqlTimeOrDelay node, TContext ctx)
			{
				owner.ExitNodeTimeOrDelay(node, ctx);
			}

		}

		/// <summary>
		/// WaitFor Delegate
		/// </summary>
		private class WaitForDelegate : AstDelegate<TSqlWaitFor, TContext> 
		{
			/// <summary>
			/// Owner whose WaitFor hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public WaitForDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlWaitFor node, TContext ctx)
			{
				owner.VisitWaitFor(node, ctx);
			}

			protected override void BeforeChildren(TSqlWaitFor node, TContext ctx)
			{
				owner.BeforeChildrenWaitFor(node, ctx);
			}

			protected override void AfterChildren(TSqlWaitFor node, TContext ctx)
			{
				owner.AfterChildrenWaitFor(node, ctx);
			}

			protected override void EnterNode(TSqlWaitFor node, TContext ctx)
			{
				owner.EnterNodeWaitFor(node, ctx);
			}

			protected override void ExitNode(TSqlWaitFor node, TContext ctx)
			{
				owner.ExitNodeWaitFor(node, ctx);
			}

		}

		/// <summary>
		/// WaitForStatementGetConversationGroup Delegate
		/// </summary>
		private class WaitForStatementGetConversationGroupDelegate : AstDelegate<TSqlWaitForStatementGetConversationGroup, TContext> 
		{
			/// <summary>
			/// Owner whose WaitForStatementGetConversationGroup hooks receive every event for this
			/// node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public WaitForStatementGetConversationGroupDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlWaitForStatementGetConversationGroup node, TContext ctx)
			{
				owner.VisitWaitForStatementGetConversationGroup(node, ctx);
			}

			protected override void BeforeChildren(TSqlWaitForStatementGetConversationGroup node, TContext ctx)
			{
				owner.BeforeChildrenWaitForStatementGetConversationGroup(node, ctx);
			}

			protected override void AfterChildren(TSqlWaitForStatementGetConversationGroup node, TContext ctx)
			{
				owner.AfterChildrenWaitForStatementGetConversationGroup(node, ctx);
			}

			protected override void EnterNode(TSqlWaitForStatementGetConversationGroup node, TContext ctx)
			{
				owner.EnterNodeWaitForStatementGetConversationGroup(node, ctx);
			}

			protected override void ExitNode(TSqlWaitForStatementGetConversationGroup node, TContext ctx)
			{
				owner.ExitNodeWaitForStatementGetConversationGroup(node, ctx);
			}

		}

		/// <summary>
		/// WaitForStatementReceive Delegate
		/// </summary>
		private class WaitForStatementReceiveDelegate : AstDelegate<TSqlWaitForStatementReceive, TContext> 
		{
			/// <summary>
			/// Owner whose WaitForStatementReceive hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public WaitForStatementReceiveDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlWaitForStatementReceive node, TContext ctx)
			{
				owner.VisitWaitForStatementReceive(node, ctx);
			}

			protected override void BeforeChildren(TSqlWaitForStatementReceive node, TContext ctx)
			{
				owner.BeforeChildrenWaitForStatementReceive(node, ctx);
			}

			protected override void AfterChildren(TSqlWaitForStatementReceive node, TContext ctx)
			{
				owner.AfterChildrenWaitForStatementReceive(node, ctx);
			}

			protected override void EnterNode(TSqlWaitForStatementReceive node, TContext ctx)
			{
				owner.EnterNodeWaitForStatementReceive(node, ctx);
			}

			protected override void ExitNode(TSqlWaitForStatementReceive node, TContext ctx)
			{
				owner.ExitNodeWaitForStatementReceive(node, ctx);
			}

		}

		/// <summary>
		/// WaitForTimeOrDelay Delegate
		/// </summary>
		private class WaitForTimeOrDelayDelegate : AstDelegate<TSqlWaitForTimeOrDelay, TContext> 
		{
			/// <summary>
			/// Owner whose WaitForTimeOrDelay hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public WaitForTimeOrDelayDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlWaitForTimeOrDelay node, TContext ctx)
			{
				owner.VisitWaitForTimeOrDelay(node, ctx);
			}

			protected override void BeforeChildren(TSqlWaitForTimeOrDelay node, TContext ctx)
			{
				owner.BeforeChildrenWaitForTimeOrDelay(node, ctx);
			}

			protected override void AfterChildren(TSqlWaitForTimeOrDelay node, TContext ctx)
			{
				owner.AfterChildrenWaitForTimeOrDelay(node, ctx);
			}

			protected override void EnterNode(TSqlWaitForTimeOrDelay node, TContext ctx)
			{
				owner.EnterNodeWaitForTimeOrDelay(node, ctx);
			}

			protected override void ExitNode(TSqlWaitForTimeOrDelay node, TContext ctx)
			{
				owner.ExitNodeWaitForTimeOrDelay(node, ctx);
			}

		}

		/// <summary>
		/// WithCleanupStatement Delegate
		/// </summary>
		private class WithCleanupStatementDelegate : AstDelegate<TSqlWithCleanupStatement, TContext> 
		{
			/// <summary>
			/// Owner whose WithCleanupStatement hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public WithCleanupStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlWithCleanupStatement node, TContext ctx)
			{
				owner.VisitWithCleanupStatement(node, ctx);
			}

			protected override void BeforeChildren(TSqlWithCleanupStatement node, TContext ctx)
			{
				owner.BeforeChildrenWithCleanupStatement(node, ctx);
			}

			protected override void AfterChildren(TSqlWithCleanupStatement node, TContext ctx)
			{
				owner.AfterChildrenWithCleanupStatement(node, ctx);
			}

			protected override void EnterNode(TSqlWithCleanupStatement node, TContext ctx)
			{
				owner.EnterNodeWithCleanupStatement(node, ctx);
			}

			protected override void ExitNode(TSqlWithCleanupStatement node, TContext ctx)
			{
				owner.ExitNodeWithCleanupStatement(node, ctx);
			}

		}

		/// <summary>
		/// ConnectionClause Delegate
		/// </summary>
		private class ConnectionClauseDelegate : AstDelegate<TSqlConnectionClause, TContext> 
		{
			/// <summary>
			/// Owner whose ConnectionClause hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public ConnectionClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlConnectionClause node, TContext ctx)
			{
				owner.VisitConnectionClause(node, ctx);
			}

			protected override void BeforeChildren(TSqlConnectionClause node, TContext ctx)
			{
				owner.BeforeChildrenConnectionClause(node, ctx);
			}

			protected override void AfterChildren(TSqlConnectionClause node, TContext ctx)
			{
				owner.AfterChildrenConnectionClause(node, ctx);
			}

			protected override void EnterNode(TSqlConnectionClause node, TContext ctx)
			{
				owner.EnterNodeConnectionClause(node, ctx);
			}

			protected override void ExitNode(TSqlConnectionClause node, TContext ctx)
			{
				owner.ExitNodeConnectionClause(node, ctx);
			}

		}

		/// <summary>
		/// ConnectionConstraint Delegate
		/// </summary>
		private class ConnectionConstraintDelegate : AstDelegate<TSqlConnectionConstraint, TContext> 
		{
			/// <summary>
			/// Owner whose ConnectionConstraint hooks receive every event for this node kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public ConnectionConstraintDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlConnectionConstraint node, TContext ctx)
			{
				owner.VisitConnectionConstraint(node, ctx);
			}

			protected override void BeforeChildren(TSqlConnectionConstraint node, TContext ctx)
			{
				owner.BeforeChildrenConnectionConstraint(node, ctx);
			}

			protected override void AfterChildren(TSqlConnectionConstraint node, TContext ctx)
			{
				owner.AfterChildrenConnectionConstraint(node, ctx);
			}

			protected override void EnterNode(TSqlConnectionConstraint node, TContext ctx)
			{
				owner.EnterNodeConnectionConstraint(node, ctx);
			}

			protected override void ExitNode(TSqlConnectionConstraint node, TContext ctx)
			{
				owner.ExitNodeConnectionConstraint(node, ctx);
			}

		}

		/// <summary>
		/// DefaultConstraintDefinition Delegate
		/// </summary>
		private class DefaultConstraintDefinitionDelegate : AstDelegate<TSqlDefaultConstraintDefinition, TContext> 
		{
			/// <summary>
			/// Owner whose DefaultConstraintDefinition hooks receive every event for this node
			/// kind.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public DefaultConstraintDefinitionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlDefaultConstraintDefinition node, TContext ctx)
			{
				owner.VisitDefaultConstraintDefinition(node, ctx);
			}

			protected override void BeforeChildren(TSqlDefaultConstraintDefinition node, TContext ctx)
			{
				owner.BeforeChildrenDefaultConstraintDefinition(node, ctx);
			}

			protected override void AfterChildren(TSqlDefaultConstraintDefinition node, TContext ctx)
			{
				owner.AfterChildrenDefaultConstraintDefinition(node, ctx);
			}

			protected override void EnterNode(TSqlDefaultConstraintDefinition node, TContext ctx)
			{
				owner.EnterNodeDefaultConstraintDefinition(node, ctx);
			}

			protected override void ExitNode(TSqlDefaultConstraintDefinition node, TContext ctx)
			{
				owner.ExitNodeDefaultConstraintDefinition(node, ctx);
			}

		}

		/// <summary>
		/// CreateOrAlterTriggerStart Delegate
		/// </summary>
		private partial class CreateOrAlterTriggerStartDelegate : AstDelegate<TSqlCreateOrAlterTriggerStart, TContext> 
		{
			/// <summary>
			/// Owner whose CreateOrAlterTriggerStart hooks receive the events forwarded by this
			/// delegate.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// SpecializedVisitDelegate constructor
			/// </summary>
			/// <param name="owner"> Type that defines the visiting methods related with SpecializedVisitDelegate</param>
			/// <param name="request"> Type that where registered all the requirements for creating the SpecializedVisitDelegate </param>
			public CreateOrAlterTriggerStartDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlCreateOrAlterTriggerStart node, TContext ctx)
			{
				owner.VisitCreateOrAlterTriggerStart(node, ctx);
			}

			protected override void BeforeChildren(TSqlCreateOrAlterTriggerStart node, TContext ctx)
			{
				owner.BeforeChildrenCreateOrAlterTriggerStart(node, ctx);
			}

			protected override void AfterChildren(TSqlCreateOrAlterTriggerStart node, TContext ctx)
			{
				owner.AfterChildrenCreateOrAlterTriggerStart(node, ctx);
			}

			/// <summary>
			/// Enter is forwarded with the same node and context as the other events, so the hook
			/// can set up state that later hooks for this node read.
			/// </summary>
			protected override void EnterNode(TSqlCreateOrAlterTriggerStart node, TContext ctx)
			{
				owner.EnterNodeCreateOrAlterTriggerStart(node, ctx);
			}
		}
	}
}
