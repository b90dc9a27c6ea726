using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// Provides virtual methods to visit all the nodes of a ast for language 'TSql'.
	/// </summary>
	public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		#region TSqlElseIfStartDefinition

		/// <summary>
		/// Delegate that will be invoked before visiting the children elements of <see cref="TSqlElseIfStartDefinition" /> node.
		/// </summary>
		[DelegateRequest(1, 373, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenElseIfStartDefinition(TSqlElseIfStartDefinition node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the children elements of <see cref="TSqlElseIfStartDefinition" /> node.
		/// </summary>
		[DelegateRequest(1, 373, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenElseIfStartDefinition(TSqlElseIfStartDefinition node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the node <see cref="TSqlElseIfStartDefinition" />.
		/// </summary>
		[DelegateRequest(1, 373, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeElseIfStartDefinition(TSqlElseIfStartDefinition node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the node <see cref="TSqlElseIfStartDefinition" />.
		/// </summary>
		[DelegateRequest(1, 373, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeElseIfStartDefinition(TSqlElseIfStartDefinition node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		#endregion
		#region TSqlAllSymmetricKeys

		/// <summary>
		/// Delegate that will be invoked for visiting only the node <see cref="TSqlAllSymmetricKeys" />.
		/// </summary>
		[DelegateRequest(1, 374, VisitorRequest.Visit)]
		protected virtual void VisitAllSymmetricKeys(TSqlAllSymmetricKeys node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the children elements of <see cref="TSqlAllSymmetricKeys" /> node.
		/// </summary>
		[DelegateRequest(1, 374, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAllSymmetricKeys(TSqlAllSymmetricKeys node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the children elements of <see cref="TSqlAllSymmetricKeys" /> node.
		/// </summary>
		[DelegateRequest(1, 374, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAllSymmetricKeys(TSqlAllSymmetricKeys node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the node <see cref="TSqlAllSymmetricKeys" />.
		/// </summary>
		[DelegateRequest(1, 374, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAllSymmetricKeys(TSqlAllSymmetricKeys node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the node <see cref="TSqlAllSymmetricKeys" />.
		/// </summary>
		[DelegateRequest(1, 374, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAllSymmetricKeys(TSqlAllSymmetricKeys node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		#endregion
		#region TSqlCertificateDecryptionMechanism

		/// <summary>
		/// Delegate that will be invoked for visiting only the node <see cref="TSqlCertificateDecryptionMechanism" />.
		/// </summary>
		[DelegateRequest(1, 375, VisitorRequest.Visit)]
		protected virtual void VisitCertificateDecryptionMechanism(TSqlCertificateDecryptionMechanism node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the children elements of <see cref="TSqlCertificateDecryptionMechanism" /> node.
		/// </summary>
		[DelegateRequest(1, 375, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCertificateDecryptionMechanism(TSqlCertificateDecryptionMechanism node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the children elements of <see cref="TSqlCertificateDecryptionMechanism" /> node.
		/// </summary>
		[DelegateRequest(1, 375, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCertificateDecryptionMechanism(TSqlCertificateDecryptionMechanism node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the node <see cref="TSqlCertificateDecryptionMechanism" />.
		/// </summary>
		[DelegateRequest(1, 375, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCertificateDecryptionMechanism(TSqlCertificateDecryptionMechanism node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the node <see cref="TSqlCertificateDecryptionMechanism" />.
		/// </summary>
		[DelegateRequest(1, 375, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCertificateDecryptionMechanism(TSqlCertificateDecryptionMechanism node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		#endregion
		#region TSqlCloseMasterKey

		/// <summary>
		/// Delegate that will be invoked for visiting only the node <see cref="TSqlCloseMasterKey" />.
		/// </summary>
		[DelegateRequest(1, 376, VisitorRequest.Visit)]
		protected virtual void VisitCloseMasterKey(TSqlCloseMasterKey node, TContext ctx)
		{
			this.VisitStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the children elements of <see cref="TSqlCloseMasterKey" /> node.
		/// </summary>
		[DelegateRequest(1, 376, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCloseMasterKey(TSqlCloseMasterKey node, TContext ctx)
		{
			this.BeforeChildrenStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the children elements of <see cref="TSqlCloseMasterKey" /> node.
		/// </summary>
		[DelegateRequest(1, 376, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCloseMasterKey(TSqlCloseMasterKey node, TContext ctx)
		{
			this.AfterChildrenStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the node <see cref="TSqlCloseMasterKey" />.
		/// </summary>
		[DelegateRequest(1, 376, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCloseMasterKey(TSqlCloseMasterKey node, TContext ctx)
		{
			this.EnterNodeStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the node <see cref="TSqlCloseMasterKey" />.
		/// </summary>
		[DelegateRequest(1, 376, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCloseMasterKey(TSqlCloseMasterKey node, TContext ctx)
		{
			this.ExitNodeStat((SqlStat)node, ctx);
		}

		#endregion
		#region TSqlCloseSymmetricKey

		/// <summary>
		/// Delegate that will be invoked for visiting only the node <see cref="TSqlCloseSymmetricKey" />.
		/// </summary>
		[DelegateRequest(1, 377, VisitorRequest.Visit)]
		protected virtual void VisitCloseSymmetricKey(TSqlCloseSymmetricKey node, TContext ctx)
		{
			this.VisitStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the children elements of <see cref="TSqlCloseSymmetricKey" /> node.
		/// </summary>
		[DelegateRequest(1, 377, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCloseSymmetricKey(TSqlCloseSymmetricKey node, TContext ctx)
		{
			this.BeforeChildrenStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the children elements of <see cref="TSqlCloseSymmetricKey" /> node.
		/// </summary>
		[DelegateRequest(1, 377, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCloseSymmetricKey(TSqlCloseSymmetricKey node, TContext ctx)
		{
			this.AfterChildrenStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the node <see cref="TSqlCloseSymmetricKey" />.
		/// </summary>
		[DelegateRequest(1, 377, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCloseSymmetricKey(TSqlCloseSymmetricKey node, TContext ctx)
		{
			this.EnterNodeStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the node <see cref="TSqlCloseSymmetricKey" />.
		/// </summary>
		[DelegateRequest(1, 377, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCloseSymmetricKey(TSqlCloseSymmetricKey node, TContext ctx)
		{
			this.ExitNodeStat((SqlStat)node, ctx);
		}

		#endregion
		#region TSqlOpenMasterKey

		/// <summary>
		/// Delegate that will be invoked for visiting only the node <see cref="TSqlOpenMasterKey" />.
		/// </summary>
		[DelegateRequest(1, 378, VisitorRequest.Visit)]
		protected virtual void VisitOpenMasterKey(TSqlOpenMasterKey node, TContext ctx)
		{
			this.VisitStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the children elements of <see cref="TSqlOpenMasterKey" /> node.
		/// </summary>
		[DelegateRequest(1, 378, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOpenMasterKey(TSqlOpenMasterKey node, TContext ctx)
		{
			this.BeforeChildrenStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the children elements of <see cref="TSqlOpenMasterKey" /> node.
		/// </summary>
		[DelegateRequest(1, 378, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOpenMasterKey(TSqlOpenMasterKey node, TContext ctx)
		{
			this.AfterChildrenStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the node <see cref="TSqlOpenMasterKey" />.
		/// </summary>
		[DelegateRequest(1, 378, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOpenMasterKey(TSqlOpenMasterKey node, TContext ctx)
		{
			this.EnterNodeStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the node <see cref="TSqlOpenMasterKey" />.
		/// </summary>
		[DelegateRequest(1, 378, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOpenMasterKey(TSqlOpenMasterKey node, TContext ctx)
		{
			this.ExitNodeStat((SqlStat)node, ctx);
		}

		#endregion
		#region TSqlOpenSymmetricKey

		/// <summary>
		/// Delegate that will be invoked for visiting only the node <see cref="TSqlOpenSymmetricKey" />.
		/// </summary>
		[DelegateRequest(1, 379, VisitorRequest.Visit)]
		protected virtual void VisitOpenSymmetricKey(TSqlOpenSymmetricKey node, TContext ctx)
		{
			this.VisitStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the children elements of <see cref="TSqlOpenSymmetricKey" /> node.
		/// </summary>
		[DelegateRequest(1, 379, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOpenSymmetricKey(TSqlOpenSymmetricKey node, TContext ctx)
		{
			this.BeforeChildrenStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the children elements of <see cref="TSqlOpenSymmetricKey" /> node.
		/// </summary>
		[DelegateRequest(1, 379, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOpenSymmetricKey(TSqlOpenSymmetricKey node, TContext ctx)
		{
			this.AfterChildrenStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the node <see cref="TSqlOpenSymmetricKey" />.
		/// </summary>
		[DelegateRequest(1, 379, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOpenSymmetricKey(TSqlOpenSymmetricKey node, TContext ctx)
		{
			this.EnterNodeStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the node <see cref="TSqlOpenSymmetricKey" />.
		/// </summary>
		[DelegateRequest(1, 379, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOpenSymmetricKey(TSqlOpenSymmetricKey node, TContext ctx)
		{
			this.ExitNodeStat((SqlStat)node, ctx);
		}

		#endregion
		#region TSqlPasswordDecryptionMechanism

		/// <summary>
		/// Delegate that will be invoked for visiting only the node <see cref="TSqlPasswordDecryptionMechanism" />.
		/// </summary>
		[DelegateRequest(1, 380, VisitorRequest.Visit)]
		protected virtual void VisitPasswordDecryptionMechanism(TSqlPasswordDecryptionMechanism node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the children elements of <see cref="TSqlPasswordDecryptionMechanism" /> node.
		/// </summary>
		[DelegateRequest(1, 380, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPasswordDecryptionMechanism(TSqlPasswordDecryptionMechanism node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the children elements of <see cref="TSqlPasswordDecryptionMechanism" /> node.
		/// </summary>
		[DelegateRequest(1, 380, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPasswordDecryptionMechanism(TSqlPasswordDecryptionMechanism node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the node <see cref="TSqlPasswordDecryptionMechanism" />.
		/// </summary>
		[DelegateRequest(1, 380, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePasswordDecryptionMechanism(TSqlPasswordDecryptionMechanism node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the node <see cref="TSqlPasswordDecryptionMechanism" />.
		/// </summary>
		[DelegateRequest(1, 380, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePasswordDecryptionMechanism(TSqlPasswordDecryptionMechanism node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		#endregion
		#region TSqlSymmetricKeyDecryptionMechanism

		/// <summary>
		/// Delegate that will be invoked for visiting only the node <see cref="TSqlSymmetricKeyDecryptionMechanism" />.
		/// </summary>
		[DelegateRequest(1, 381, VisitorRequest.Visit)]
		protected virtual void VisitSymmetricKeyDecryptionMechanism(TSqlSymmetricKeyDecryptionMechanism node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the children elements of <see cref="TSqlSymmetricKeyDecryptionMechanism" /> node.
		/// </summary>
		[DelegateRequest(1, 381, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSymmetricKeyDecryptionMechanism(TSqlSymmetricKeyDecryptionMechanism node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the children elements of <see cref="TSqlSymmetricKeyDecryptionMechanism" /> node.
		/// </summary>
		[DelegateRequest(1, 381, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSymmetricKeyDecryptionMechanism(TSqlSymmetricKeyDecryptionMechanism node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the node <see cref="TSqlSymmetricKeyDecryptionMechanism" />.
		/// </summary>
		[DelegateRequest(1, 381, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSymmetricKeyDecryptionMechanism(TSqlSymmetricKeyDecryptionMechanism node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the node <see cref="TSqlSymmetricKeyDecryptionMechanism" />.
		/// </summary>
		[DelegateRequest(1, 381, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSymmetricKeyDecryptionMechanism(TSqlSymmetricKeyDecryptionMechanism node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		#endregion
		#region TSqlWithPassword

		/// <summary>
		/// Delegate that will be invoked for visiting only the node <see cref="TSqlWithPassword" />.
		/// </summary>
		[DelegateRequest(1, 382, VisitorRequest.Visit)]
		protected virtual void VisitWithPassword(TSqlWithPassword node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the children elements of <see cref="TSqlWithPassword" /> node.
		/// </summary>
		[DelegateRequest(1, 382, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithPassword(TSqlWithPassword node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the children elements of <see cref="TSqlWithPassword" /> node.
		/// </summary>
		[DelegateRequest(1, 382, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithPassword(TSqlWithPassword node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the node <see cref="TSqlWithPassword" />.
		/// </summary>
		[DelegateRequest(1, 382, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithPassword(TSqlWithPassword node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the node <see cref="TSqlWithPassword" />.
		/// </summary>
		[DelegateRequest(1, 382, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithPassword(TSqlWithPassword node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		#endregion
		#region TSqlRaiserrorStatement

		/// <summary>
		/// Delegate that will be invoked for visiting only the node <see cref="TSqlRaiserrorStatement" />.
		/// </summary>
		[DelegateRequest(1, 383, VisitorRequest.Visit)]
		protected virtual void VisitRaiserrorStatement(TSqlRaiserrorStatement node, TContext ctx)
		{
			this.VisitStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the children elements of <see cref="TSqlRaiserrorStatement" /> node.
		/// </summary>
		[DelegateRequest(1, 383, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRaiserrorStatement(TSqlRaiserrorStatement node, TContext ctx)
		{
			this.BeforeChildrenStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the children elements of <see cref="TSqlRaiserrorStatement" /> node.
		/// </summary>
		[DelegateRequest(1, 383, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRaiserrorStatement(TSqlRaiserrorStatement node, TContext ctx)
		{
			this.AfterChildrenStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the node <see cref="TSqlRaiserrorStatement" />.
		/// </summary>
		[DelegateRequest(1, 383, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRaiserrorStatement(TSqlRaiserrorStatement node, TContext ctx)
		{
			this.EnterNodeStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the node <see cref="TSqlRaiserrorStatement" />.
		/// </summary>
		[DelegateRequest(1, 383, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRaiserrorStatement(TSqlRaiserrorStatement node, TContext ctx)
		{
			this.ExitNodeStat((SqlStat)node, ctx);
		}

		#endregion
		#region TSqlWithRaiserrorOption

		/// <summary>
		/// Delegate that will be invoked for visiting only the node <see cref="TSqlWithRaiserrorOption" />.
		/// </summary>
		[DelegateRequest(1, 384, VisitorRequest.Visit)]
		protected virtual void VisitWithRaiserrorOption(TSqlWithRaiserrorOption node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the children elements of <see cref="TSqlWithRaiserrorOption" /> node.
		/// </summary>
		[DelegateRequest(1, 384, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithRaiserrorOption(TSqlWithRaiserrorOption node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the children elements of <see cref="TSqlWithRaiserrorOption" /> node.
		/// </summary>
		[DelegateRequest(1, 384, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithRaiserrorOption(TSqlWithRaiserrorOption node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the node <see cref="TSqlWithRaiserrorOption" />.
		/// </summary>
		[DelegateRequest(1, 384, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithRaiserrorOption(TSqlWithRaiserrorOption node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the node <see cref="TSqlWithRaiserrorOption" />.
		/// </summary>
		[DelegateRequest(1, 384, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithRaiserrorOption(TSqlWithRaiserrorOption node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		#endregion
		#region TSqlRevokeClassType

		/// <summary>
		/// Delegate that will be invoked for visiting only the node <see cref="TSqlRevokeClassType" />.
		/// </summary>
		[DelegateRequest(1, 385, VisitorRequest.Visit)]
		protected virtual void VisitRevokeClassType(TSqlRevokeClassType node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the children elements of <see cref="TSqlRevokeClassType" /> node.
		/// </summary>
		[DelegateRequest(1, 385, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRevokeClassType(TSqlRevokeClassType node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the children elements of <see cref="TSqlRevokeClassType" /> node.
		/// </summary>
		[DelegateRequest(1, 385, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRevokeClassType(TSqlRevokeClassType node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the node <see cref="TSqlRevokeClassType" />.
		/// </summary>
		[DelegateRequest(1, 385, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRevokeClassType(TSqlRevokeClassType node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the node <see cref="TSqlRevokeClassType" />.
		/// </summary>
		[DelegateRequest(1, 385, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRevokeClassType(TSqlRevokeClassType node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		#endregion
		#region TSqlEndConversationStatement

		/// <summary>
		/// Delegate that will be invoked for visiting only the node <see cref="TSqlEndConversationStatement" />.
		/// </summary>
		[DelegateRequest(1, 386, VisitorRequest.Visit)]
		protected virtual void VisitEndConversationStatement(TSqlEndConversationStatement node, TContext ctx)
		{
			this.VisitStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the children elements of <see cref="TSqlEndConversationStatement" /> node.
		/// </summary>
		[DelegateRequest(1, 386, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEndConversationStatement(TSqlEndConversationStatement node, TContext ctx)
		{
			this.BeforeChildrenStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the children elements of <see cref="TSqlEndConversationStatement" /> node.
		/// </summary>
		[DelegateRequest(1, 386, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEndConversationStatement(TSqlEndConversationStatement node, TContext ctx)
		{
			this.AfterChildrenStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the node <see cref="TSqlEndConversationStatement" />.
		/// </summary>
		[DelegateRequest(1, 386, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEndConversationStatement(TSqlEndConversationStatement node, TContext ctx)
		{
			this.EnterNodeStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the node <see cref="TSqlEndConversationStatement" />.
		/// </summary>
		[DelegateRequest(1, 386, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEndConversationStatement(TSqlEndConversationStatement node, TContext ctx)
		{
			this.ExitNodeStat((SqlStat)node, ctx);
		}

		#endregion
		#region TSqlEndConversationWith

		/// <summary>
		/// Delegate that will be invoked for visiting only the node <see cref="TSqlEndConversationWith" />.
		/// </summary>
		[DelegateRequest(1, 387, VisitorRequest.Visit)]
		protected virtual void VisitEndConversationWith(TSqlEndConversationWith node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the children elements of <see cref="TSqlEndConversationWith" /> node.
		/// </summary>
		[DelegateRequest(1, 387, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEndConversationWith(TSqlEndConversationWith node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the children elements of <see cref="TSqlEndConversationWith" /> node.
		/// </summary>
		[DelegateRequest(1, 387, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEndConversationWith(TSqlEndConversationWith node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the node <see cref="TSqlEndConversationWith" />.
		/// </summary>
		[DelegateRequest(1, 387, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEndConversationWith(TSqlEndConversationWith node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the node <see cref="TSqlEndConversationWith" />.
		/// </summary>
		[DelegateRequest(1, 387, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEndConversationWith(TSqlEndConversationWith node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		#endregion
		#region TSqlErrorDescription

		/// <summary>
		/// Delegate that will be invoked for visiting only the node <see cref="TSqlErrorDescription" />.
		/// </summary>
		[DelegateRequest(1, 388, VisitorRequest.Visit)]
		protected virtual void VisitErrorDescription(TSqlErrorDescription node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the children elements of <see cref="TSqlErrorDescription" /> node.
		/// </summary>
		[DelegateRequest(1, 388, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenErrorDescription(TSqlErrorDescription node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the children elements of <see cref="TSqlErrorDescription" /> node.
		/// </summary>
		[DelegateRequest(1, 388, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenErrorDescription(TSqlErrorDescription node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked before visiting the node <see cref="TSqlErrorDescription" />.
		/// </summary>
		[DelegateRequest(1, 388, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeErrorDescription(TSqlErrorDescription node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Delegate that will be invoked after visiting the node <see cref="TSqlErrorDescription" />.
		/// </summary>
		[DelegateRequest(1, 388, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeErrorDescription(TSqlErrorDescription node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		#endregion
	}
}
