#pragma warning disable CS8168

using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Attribute = System.Attribute;
using FieldInfo = System.Reflection.FieldInfo;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Sql.Ast;
namespace Miberia.T12Data.Script.Ast
{
	public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext>
	{
		private partial class TptUseColumnNamesDelegate : AstDelegate<TdsTptUseColumnNames, TContext>
		{
			/// <summary>
			/// Forwards the after-children hook for a TdsTptUseColumnNames node to the provider.
			/// Together with the two overrides below, it gives this node type the same name-based
			/// routing as every other delegate in the file.
			/// </summary>
			protected override void AfterChildren(TdsTptUseColumnNames node, TContext ctx)
			{
				// The node and ctx are passed as received. If TContext is a reference type,
				// changes the provider makes through ctx are seen by later hooks that get the same
				// object. If TContext is a struct, each call works on its own copy.
				owner.AfterChildrenTptUseColumnNames(node, ctx);
			}

			/// <summary>
			/// The enter hook maps to EnterNodeTptUseColumnNames. Nothing is done before or after
			/// the call, so any guard or bookkeeping for entering this node must live in the
			/// provider method.
			/// </summary>
			protected override void EnterNode(TdsTptUseColumnNames node, TContext ctx)
			{
				owner.EnterNodeTptUseColumnNames(node, ctx);
			}

			/// <summary>
			/// The exit hook maps to ExitNodeTptUseColumnNames. An exception thrown by that
			/// provider method propagates out of this override, because nothing here catches it.
			/// </summary>
			protected override void ExitNode(TdsTptUseColumnNames node, TContext ctx)
			{
				owner.ExitNodeTptUseColumnNames(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTptUsingCharacter nodes. The generic argument of AstDelegate fixes the
		/// node type, so each override receives a typed node and can forward it without a cast. The
		/// class is private, so only code inside the provider can create it.
		/// </summary>
		private class TptUsingCharacterDelegate : AstDelegate<TdsTptUsingCharacter, TContext>
		{
			/// <summary>
			/// Back reference to the provider that built this delegate. It is readonly, so it is
			/// set once in the constructor and every hook on this instance talks to the same
			/// provider.
			/// </summary>
			private readonly TdsDelegateProvider<TContext> owner;

			/// <summary>
			/// The request goes straight to the AstDelegate base constructor, which decides what it
			/// configures. The owner argument is not checked for null here.
			/// </summary>
			public TptUsingCharacterDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Example: visiting a TdsTptUsingCharacter node n with context c runs
			/// owner.VisitTptUsingCharacter(n, c) and nothing else. This override adds no work of
			/// its own around the call.
			/// </summary>
			protected override void Visit(TdsTptUsingCharacter node, TContext ctx)
			{
				owner.VisitTptUsingCharacter(node, ctx);
			}

			/// <summary>
			/// Before-children hook. Whether child nodes are walked between this call and
			/// AfterChildren depends on the base traversal, not on this class.
			/// </summary>
			protected override void BeforeChildren(TdsTptUsingCharacter node, TContext ctx)
			{
				owner.BeforeChildrenTptUsingCharacter(node, ctx);
			}

			/// <summary>
			/// Pairs with the BeforeChildren override above. Any state opened in the provider's
			/// before hook for this node would be closed in the matching
			/// AfterChildrenTptUsingCharacter method.
			/// </summary>
			protected override void AfterChildren(TdsTptUsingCharacter node, TContext ctx)
			{
				owner.AfterChildrenTptUsingCharacter(node, ctx);
			}

			protected override void EnterNode(TdsTptUsingCharacter node, TContext ctx)
			{
				owner.EnterNodeTptUsingCharacter(node, ctx);
			}

			protected override void ExitNode(TdsTptUsingCharacter node, TContext ctx)
			{
				owner.ExitNodeTptUsingCharacter(node, ctx);
			}

		}

		/// <summary>
		/// Same shape as the delegate above, bound to TdsTptUsingExtension. Each of its five hook
		/// overrides calls the provider method named by the hook plus TptUsingExtension.
		/// </summary>
		private class TptUsingExtensionDelegate : AstDelegate<TdsTptUsingExtension, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TptUsingExtensionDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// The provider call is a plain statement, so any value it might return is discarded.
			/// Nothing flows back into the traversal from this hook except through ctx or an
			/// exception.
			/// </summary>
			protected override void Visit(TdsTptUsingExtension node, TContext ctx)
			{
				owner.VisitTptUsingExtension(node, ctx);
			}

			protected override void BeforeChildren(TdsTptUsingExtension node, TContext ctx)
			{
				owner.BeforeChildrenTptUsingExtension(node, ctx);
			}

			protected override void AfterChildren(TdsTptUsingExtension node, TContext ctx)
			{
				owner.AfterChildrenTptUsingExtension(node, ctx);
			}

			protected override void EnterNode(TdsTptUsingExtension node, TContext ctx)
			{
				owner.EnterNodeTptUsingExtension(node, ctx);
			}

			protected override void ExitNode(TdsTptUsingExtension node, TContext ctx)
			{
				owner.ExitNodeTptUsingExtension(node, ctx);
			}

		}

		/// <summary>
		/// Binds TdsTptValueExpressionAs nodes to the provider. The forwarded names drop the Tds
		/// prefix of the node type. For example, the EnterNode hook goes to
		/// EnterNodeTptValueExpressionAs.
		/// </summary>
		private class TptValueExpressionAsDelegate : AstDelegate<TdsTptValueExpressionAs, TContext>
		{
			/// <summary>
			/// Because the TContext of this nested class is the provider's own type parameter, the
			/// ctx handed to the hooks needs no conversion before it reaches the owner.
			/// </summary>
			private readonly TdsDelegateProvider<TContext> owner;

			public TptValueExpressionAsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTptValueExpressionAs node, TContext ctx)
			{
				owner.VisitTptValueExpressionAs(node, ctx);
			}

			protected override void BeforeChildren(TdsTptValueExpressionAs node, TContext ctx)
			{
				owner.BeforeChildrenTptValueExpressionAs(node, ctx);
			}

			protected override void AfterChildren(TdsTptValueExpressionAs node, TContext ctx)
			{
				owner.AfterChildrenTptValueExpressionAs(node, ctx);
			}

			protected override void EnterNode(TdsTptValueExpressionAs node, TContext ctx)
			{
				owner.EnterNodeTptValueExpressionAs(node, ctx);
			}

			protected override void ExitNode(TdsTptValueExpressionAs node, TContext ctx)
			{
				owner.ExitNodeTptValueExpressionAs(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTptVarcharAttributeDeclaration nodes. Renaming any of the five provider
		/// methods it calls, such as VisitTptVarcharAttributeDeclaration, makes this class fail to
		/// compile until the call is updated.
		/// </summary>
		private class TptVarcharAttributeDeclarationDelegate : AstDelegate<TdsTptVarcharAttributeDeclaration, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TptVarcharAttributeDeclarationDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTptVarcharAttributeDeclaration node, TContext ctx)
			{
				owner.VisitTptVarcharAttributeDeclaration(node, ctx);
			}

			protected override void BeforeChildren(TdsTptVarcharAttributeDeclaration node, TContext ctx)
			{
				owner.BeforeChildrenTptVarcharAttributeDeclaration(node, ctx);
			}

			protected override void AfterChildren(TdsTptVarcharAttributeDeclaration node, TContext ctx)
			{
				owner.AfterChildrenTptVarcharAttributeDeclaration(node, ctx);
			}

			protected override void EnterNode(TdsTptVarcharAttributeDeclaration node, TContext ctx)
			{
				owner.EnterNodeTptVarcharAttributeDeclaration(node, ctx);
			}

			protected override void ExitNode(TdsTptVarcharAttributeDeclaration node, TContext ctx)
			{
				owner.ExitNodeTptVarcharAttributeDeclaration(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTptViaOperator nodes, with the same five-hook forwarding as its
		/// neighbors. A Visit on such a node reaches VisitTptViaOperator with the same node and
		/// context objects.
		/// </summary>
		private class TptViaOperatorDelegate : AstDelegate<TdsTptViaOperator, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TptViaOperatorDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTptViaOperator node, TContext ctx)
			{
				owner.VisitTptViaOperator(node, ctx);
			}

			protected override void BeforeChildren(TdsTptViaOperator node, TContext ctx)
			{
				owner.BeforeChildrenTptViaOperator(node, ctx);
			}

			protected override void AfterChildren(TdsTptViaOperator node, TContext ctx)
			{
				owner.AfterChildrenTptViaOperator(node, ctx);
			}

			protected override void EnterNode(TdsTptViaOperator node, TContext ctx)
			{
				owner.EnterNodeTptViaOperator(node, ctx);
			}

			protected override void ExitNode(TdsTptViaOperator node, TContext ctx)
			{
				owner.ExitNodeTptViaOperator(node, ctx);
			}

		}

		/// <summary>
		/// First of the TPump-prefixed delegates. Its structure matches the Tpt ones, and its
		/// forwarded names are built from the hook name plus TPumpExit, for example
		/// ExitNodeTPumpExit.
		/// </summary>
		private class TPumpExitDelegate : AstDelegate<TdsTPumpExit, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			/// <summary>
			/// Each delegate is constructed with its own request but shares the single provider
			/// passed as owner. Many delegate instances can therefore feed one provider's methods.
			/// </summary>
			public TPumpExitDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpExit node, TContext ctx)
			{
				owner.VisitTPumpExit(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpExit node, TContext ctx)
			{
				owner.BeforeChildrenTPumpExit(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpExit node, TContext ctx)
			{
				owner.AfterChildrenTPumpExit(node, ctx);
			}

			protected override void EnterNode(TdsTPumpExit node, TContext ctx)
			{
				owner.EnterNodeTPumpExit(node, ctx);
			}

			protected override void ExitNode(TdsTPumpExit node, TContext ctx)
			{
				owner.ExitNodeTPumpExit(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTPumpMsg nodes. The five overrides map one to one onto VisitTPumpMsg,
		/// BeforeChildrenTPumpMsg, AfterChildrenTPumpMsg, EnterNodeTPumpMsg and ExitNodeTPumpMsg.
		/// </summary>
		private class TPumpMsgDelegate : AstDelegate<TdsTPumpMsg, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpMsgDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpMsg node, TContext ctx)
			{
				owner.VisitTPumpMsg(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpMsg node, TContext ctx)
			{
				owner.BeforeChildrenTPumpMsg(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpMsg node, TContext ctx)
			{
				owner.AfterChildrenTPumpMsg(node, ctx);
			}

			protected override void EnterNode(TdsTPumpMsg node, TContext ctx)
			{
				owner.EnterNodeTPumpMsg(node, ctx);
			}

			protected override void ExitNode(TdsTPumpMsg node, TContext ctx)
			{
				owner.ExitNodeTPumpMsg(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTPumpName nodes, forwarding each hook unchanged to the provider method
		/// with the TPumpName suffix.
		/// </summary>
		private class TPumpNameDelegate : AstDelegate<TdsTPumpName, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpNameDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpName node, TContext ctx)
			{
				owner.VisitTPumpName(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpName node, TContext ctx)
			{
				owner.BeforeChildrenTPumpName(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpName node, TContext ctx)
			{
				owner.AfterChildrenTPumpName(node, ctx);
			}

			protected override void EnterNode(TdsTPumpName node, TContext ctx)
			{
				owner.EnterNodeTPumpName(node, ctx);
			}

			protected override void ExitNode(TdsTPumpName node, TContext ctx)
			{
				owner.ExitNodeTPumpName(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTPumpNotify nodes. The keyword and mode node types that follow have
		/// separate delegates, so each of the three kinds reaches its own set of provider methods.
		/// </summary>
		private class TPumpNotifyDelegate : AstDelegate<TdsTPumpNotify, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpNotifyDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpNotify node, TContext ctx)
			{
				owner.VisitTPumpNotify(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpNotify node, TContext ctx)
			{
				owner.BeforeChildrenTPumpNotify(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpNotify node, TContext ctx)
			{
				owner.AfterChildrenTPumpNotify(node, ctx);
			}

			protected override void EnterNode(TdsTPumpNotify node, TContext ctx)
			{
				owner.EnterNodeTPumpNotify(node, ctx);
			}

			protected override void ExitNode(TdsTPumpNotify node, TContext ctx)
			{
				owner.ExitNodeTPumpNotify(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTPumpNotifyKeyword nodes, with its own provider methods distinct from
		/// those for TdsTPumpNotify.
		/// </summary>
		private class TPumpNotifyKeywordDelegate : AstDelegate<TdsTPumpNotifyKeyword, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpNotifyKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpNotifyKeyword node, TContext ctx)
			{
				owner.VisitTPumpNotifyKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpNotifyKeyword node, TContext ctx)
			{
				owner.BeforeChildrenTPumpNotifyKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpNotifyKeyword node, TContext ctx)
			{
				owner.AfterChildrenTPumpNotifyKeyword(node, ctx);
			}

			protected override void EnterNode(TdsTPumpNotifyKeyword node, TContext ctx)
			{
				owner.EnterNodeTPumpNotifyKeyword(node, ctx);
			}

			protected override void ExitNode(TdsTPumpNotifyKeyword node, TContext ctx)
			{
				owner.ExitNodeTPumpNotifyKeyword(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTPumpNotifyMode nodes, forwarding to the provider methods with the
		/// TPumpNotifyMode suffix.
		/// </summary>
		private class TPumpNotifyModeDelegate : AstDelegate<TdsTPumpNotifyMode, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpNotifyModeDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpNotifyMode node, TContext ctx)
			{
				owner.VisitTPumpNotifyMode(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpNotifyMode node, TContext ctx)
			{
				owner.BeforeChildrenTPumpNotifyMode(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpNotifyMode node, TContext ctx)
			{
				owner.AfterChildrenTPumpNotifyMode(node, ctx);
			}

			protected override void EnterNode(TdsTPumpNotifyMode node, TContext ctx)
			{
				owner.EnterNodeTPumpNotifyMode(node, ctx);
			}

			protected override void ExitNode(TdsTPumpNotifyMode node, TContext ctx)
			{
				owner.ExitNodeTPumpNotifyMode(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTPumpText nodes. Like the others, it passes the node object it received,
		/// so the provider sees the same instance the visitor holds.
		/// </summary>
		private class TPumpTextDelegate : AstDelegate<TdsTPumpText, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpTextDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpText node, TContext ctx)
			{
				owner.VisitTPumpText(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpText node, TContext ctx)
			{
				owner.BeforeChildrenTPumpText(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpText node, TContext ctx)
			{
				owner.AfterChildrenTPumpText(node, ctx);
			}

			protected override void EnterNode(TdsTPumpText node, TContext ctx)
			{
				owner.EnterNodeTPumpText(node, ctx);
			}

			protected override void ExitNode(TdsTPumpText node, TContext ctx)
			{
				owner.ExitNodeTPumpText(node, ctx);
			}

		}

		/// <summary>
		/// Its node type and forwarded names use the shorter TPImport form rather than TPump. A
		/// provider method must therefore be named, for example, ExitNodeTPImport for this call to
		/// resolve.
		/// </summary>
		private class TPImportDelegate : AstDelegate<TdsTPImport, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPImportDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPImport node, TContext ctx)
			{
				owner.VisitTPImport(node, ctx);
			}

			protected override void BeforeChildren(TdsTPImport node, TContext ctx)
			{
				owner.BeforeChildrenTPImport(node, ctx);
			}

			protected override void AfterChildren(TdsTPImport node, TContext ctx)
			{
				owner.AfterChildrenTPImport(node, ctx);
			}

			protected override void EnterNode(TdsTPImport node, TContext ctx)
			{
				owner.EnterNodeTPImport(node, ctx);
			}

			protected override void ExitNode(TdsTPImport node, TContext ctx)
			{
				owner.ExitNodeTPImport(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTPumpArraySupport nodes, routing the five hooks to the provider methods
		/// with the TPumpArraySupport suffix.
		/// </summary>
		private class TPumpArraySupportDelegate : AstDelegate<TdsTPumpArraySupport, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpArraySupportDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpArraySupport node, TContext ctx)
			{
				owner.VisitTPumpArraySupport(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpArraySupport node, TContext ctx)
			{
				owner.BeforeChildrenTPumpArraySupport(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpArraySupport node, TContext ctx)
			{
				owner.AfterChildrenTPumpArraySupport(node, ctx);
			}

			protected override void EnterNode(TdsTPumpArraySupport node, TContext ctx)
			{
				owner.EnterNodeTPumpArraySupport(node, ctx);
			}

			protected override void ExitNode(TdsTPumpArraySupport node, TContext ctx)
			{
				owner.ExitNodeTPumpArraySupport(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTPumpBeginLoad nodes. Any handling of what sits inside the begin-load
		/// node happens in the provider's BeforeChildrenTPumpBeginLoad and
		/// AfterChildrenTPumpBeginLoad, since this class only forwards.
		/// </summary>
		private class TPumpBeginLoadDelegate : AstDelegate<TdsTPumpBeginLoad, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpBeginLoadDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpBeginLoad node, TContext ctx)
			{
				owner.VisitTPumpBeginLoad(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpBeginLoad node, TContext ctx)
			{
				owner.BeforeChildrenTPumpBeginLoad(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpBeginLoad node, TContext ctx)
			{
				owner.AfterChildrenTPumpBeginLoad(node, ctx);
			}

			protected override void EnterNode(TdsTPumpBeginLoad node, TContext ctx)
			{
				owner.EnterNodeTPumpBeginLoad(node, ctx);
			}

			protected override void ExitNode(TdsTPumpBeginLoad node, TContext ctx)
			{
				owner.ExitNodeTPumpBeginLoad(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTPumpCheckpoint nodes, forwarding each hook with the node and context
		/// unchanged.
		/// </summary>
		private class TPumpCheckpointDelegate : AstDelegate<TdsTPumpCheckpoint, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpCheckpointDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpCheckpoint node, TContext ctx)
			{
				owner.VisitTPumpCheckpoint(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpCheckpoint node, TContext ctx)
			{
				owner.BeforeChildrenTPumpCheckpoint(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpCheckpoint node, TContext ctx)
			{
				owner.AfterChildrenTPumpCheckpoint(node, ctx);
			}

			protected override void EnterNode(TdsTPumpCheckpoint node, TContext ctx)
			{
				owner.EnterNodeTPumpCheckpoint(node, ctx);
			}

			protected override void ExitNode(TdsTPumpCheckpoint node, TContext ctx)
			{
				owner.ExitNodeTPumpCheckpoint(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTPumpDataEncryption nodes, following the same
		/// constructor-plus-five-overrides pattern.
		/// </summary>
		private class TPumpDataEncryptionDelegate : AstDelegate<TdsTPumpDataEncryption, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpDataEncryptionDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpDataEncryption node, TContext ctx)
			{
				owner.VisitTPumpDataEncryption(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpDataEncryption node, TContext ctx)
			{
				owner.BeforeChildrenTPumpDataEncryption(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpDataEncryption node, TContext ctx)
			{
				owner.AfterChildrenTPumpDataEncryption(node, ctx);
			}

			protected override void EnterNode(TdsTPumpDataEncryption node, TContext ctx)
			{
				owner.EnterNodeTPumpDataEncryption(node, ctx);
			}

			protected override void ExitNode(TdsTPumpDataEncryption node, TContext ctx)
			{
				owner.ExitNodeTPumpDataEncryption(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for the TdsTPumpDmlLabel node itself. The label's option node types, from
		/// DoInsert through Use, each get their own delegate below rather than being handled here.
		/// </summary>
		private class TPumpDmlLabelDelegate : AstDelegate<TdsTPumpDmlLabel, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpDmlLabelDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpDmlLabel node, TContext ctx)
			{
				owner.VisitTPumpDmlLabel(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpDmlLabel node, TContext ctx)
			{
				owner.BeforeChildrenTPumpDmlLabel(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpDmlLabel node, TContext ctx)
			{
				owner.AfterChildrenTPumpDmlLabel(node, ctx);
			}

			protected override void EnterNode(TdsTPumpDmlLabel node, TContext ctx)
			{
				owner.EnterNodeTPumpDmlLabel(node, ctx);
			}

			protected override void ExitNode(TdsTPumpDmlLabel node, TContext ctx)
			{
				owner.ExitNodeTPumpDmlLabel(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTPumpDmlLabelDoInsert nodes. A Visit on one reaches
		/// VisitTPumpDmlLabelDoInsert, not the DmlLabel methods, so the provider can treat this
		/// option apart from its parent label.
		/// </summary>
		private class TPumpDmlLabelDoInsertDelegate : AstDelegate<TdsTPumpDmlLabelDoInsert, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpDmlLabelDoInsertDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpDmlLabelDoInsert node, TContext ctx)
			{
				owner.VisitTPumpDmlLabelDoInsert(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpDmlLabelDoInsert node, TContext ctx)
			{
				owner.BeforeChildrenTPumpDmlLabelDoInsert(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpDmlLabelDoInsert node, TContext ctx)
			{
				owner.AfterChildrenTPumpDmlLabelDoInsert(node, ctx);
			}

			protected override void EnterNode(TdsTPumpDmlLabelDoInsert node, TContext ctx)
			{
				owner.EnterNodeTPumpDmlLabelDoInsert(node, ctx);
			}

			protected override void ExitNode(TdsTPumpDmlLabelDoInsert node, TContext ctx)
			{
				owner.ExitNodeTPumpDmlLabelDoInsert(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTPumpDmlLabelDuplicate nodes, forwarding to the provider methods with the
		/// TPumpDmlLabelDuplicate suffix.
		/// </summary>
		private class TPumpDmlLabelDuplicateDelegate : AstDelegate<TdsTPumpDmlLabelDuplicate, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpDmlLabelDuplicateDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpDmlLabelDuplicate node, TContext ctx)
			{
				owner.VisitTPumpDmlLabelDuplicate(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpDmlLabelDuplicate node, TContext ctx)
			{
				owner.BeforeChildrenTPumpDmlLabelDuplicate(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpDmlLabelDuplicate node, TContext ctx)
			{
				owner.AfterChildrenTPumpDmlLabelDuplicate(node, ctx);
			}

			protected override void EnterNode(TdsTPumpDmlLabelDuplicate node, TContext ctx)
			{
				owner.EnterNodeTPumpDmlLabelDuplicate(node, ctx);
			}

			protected override void ExitNode(TdsTPumpDmlLabelDuplicate node, TContext ctx)
			{
				owner.ExitNodeTPumpDmlLabelDuplicate(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTPumpDmlLabelExtra nodes, with the usual one-to-one mapping of hooks to
		/// provider methods.
		/// </summary>
		private class TPumpDmlLabelExtraDelegate : AstDelegate<TdsTPumpDmlLabelExtra, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpDmlLabelExtraDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpDmlLabelExtra node, TContext ctx)
			{
				owner.VisitTPumpDmlLabelExtra(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpDmlLabelExtra node, TContext ctx)
			{
				owner.BeforeChildrenTPumpDmlLabelExtra(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpDmlLabelExtra node, TContext ctx)
			{
				owner.AfterChildrenTPumpDmlLabelExtra(node, ctx);
			}

			protected override void EnterNode(TdsTPumpDmlLabelExtra node, TContext ctx)
			{
				owner.EnterNodeTPumpDmlLabelExtra(node, ctx);
			}

			protected override void ExitNode(TdsTPumpDmlLabelExtra node, TContext ctx)
			{
				owner.ExitNodeTPumpDmlLabelExtra(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTPumpDmlLabelMarkIgnore nodes. Its five calls target provider methods
		/// with the TPumpDmlLabelMarkIgnore suffix.
		/// </summary>
		private class TPumpDmlLabelMarkIgnoreDelegate : AstDelegate<TdsTPumpDmlLabelMarkIgnore, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpDmlLabelMarkIgnoreDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpDmlLabelMarkIgnore node, TContext ctx)
			{
				owner.VisitTPumpDmlLabelMarkIgnore(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpDmlLabelMarkIgnore node, TContext ctx)
			{
				owner.BeforeChildrenTPumpDmlLabelMarkIgnore(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpDmlLabelMarkIgnore node, TContext ctx)
			{
				owner.AfterChildrenTPumpDmlLabelMarkIgnore(node, ctx);
			}

			protected override void EnterNode(TdsTPumpDmlLabelMarkIgnore node, TContext ctx)
			{
				owner.EnterNodeTPumpDmlLabelMarkIgnore(node, ctx);
			}

			protected override void ExitNode(TdsTPumpDmlLabelMarkIgnore node, TContext ctx)
			{
				owner.ExitNodeTPumpDmlLabelMarkIgnore(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTPumpDmlLabelMissing nodes, forwarding every hook without filtering, so
		/// even a node with no children still gets both before and after calls whenever the base
		/// class issues them.
		/// </summary>
		private class TPumpDmlLabelMissingDelegate : AstDelegate<TdsTPumpDmlLabelMissing, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpDmlLabelMissingDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpDmlLabelMissing node, TContext ctx)
			{
				owner.VisitTPumpDmlLabelMissing(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpDmlLabelMissing node, TContext ctx)
			{
				owner.BeforeChildrenTPumpDmlLabelMissing(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpDmlLabelMissing node, TContext ctx)
			{
				owner.AfterChildrenTPumpDmlLabelMissing(node, ctx);
			}

			protected override void EnterNode(TdsTPumpDmlLabelMissing node, TContext ctx)
			{
				owner.EnterNodeTPumpDmlLabelMissing(node, ctx);
			}

			protected override void ExitNode(TdsTPumpDmlLabelMissing node, TContext ctx)
			{
				owner.ExitNodeTPumpDmlLabelMissing(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTPumpDmlLabelPartition nodes, routing each hook to the provider method
		/// with the matching name.
		/// </summary>
		private class TPumpDmlLabelPartitionDelegate : AstDelegate<TdsTPumpDmlLabelPartition, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpDmlLabelPartitionDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpDmlLabelPartition node, TContext ctx)
			{
				owner.VisitTPumpDmlLabelPartition(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpDmlLabelPartition node, TContext ctx)
			{
				owner.BeforeChildrenTPumpDmlLabelPartition(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpDmlLabelPartition node, TContext ctx)
			{
				owner.AfterChildrenTPumpDmlLabelPartition(node, ctx);
			}

			protected override void EnterNode(TdsTPumpDmlLabelPartition node, TContext ctx)
			{
				owner.EnterNodeTPumpDmlLabelPartition(node, ctx);
			}

			protected override void ExitNode(TdsTPumpDmlLabelPartition node, TContext ctx)
			{
				owner.ExitNodeTPumpDmlLabelPartition(node, ctx);
			}

		}

		/// <summary>
		/// Adapter for TdsTPumpDmlLabelSerializeOn nodes, forwarding with the node and context
		/// exactly as received.
		/// </summary>
		private class TPumpDmlLabelSerializeOnDelegate : AstDelegate<TdsTPumpDmlLabelSerializeOn, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public TPumpDmlLabelSerializeOnDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(TdsTPumpDmlLabelSerializeOn node, TContext ctx)
			{
				owner.VisitTPumpDmlLabelSerializeOn(node, ctx);
			}

			protected override void BeforeChildren(TdsTPumpDmlLabelSerializeOn node, TContext ctx)
			{
				owner.BeforeChildrenTPumpDmlLabelSerializeOn(node, ctx);
			}

			protected override void AfterChildren(TdsTPumpDmlLabelSerializeOn node, TContext ctx)
			{
				owner.AfterChildrenTPumpDmlLabelSerializeOn(node, ctx);
			}

			protected override void EnterNode(TdsTPumpDmlLabelSerializeOn node, TContext ctx)
			{
				owner.EnterNodeTPumpDmlLabelSerializeOn(node, ctx);
			}

			protected override void ExitNode(TdsTPumpDmlLabelSerializeOn node, TContext ctx)
			{
				owner.ExitNodeTPumpDmlLabelSerializeOn(node, ctx);
			}

		}

		private partial class TPumpDmlLabelUseDelegate : AstDelegate<TdsTPumpDmlLabelUse, TContext>
		{
			/// <summary>
			/// Provider reference for the TdsTPumpDmlLabelUse delegate. It is assigned once in the
			/// constructor below and read by each of its hook overrides.
			/// </summary>
			private readonly TdsDelegateProvider<TContext> owner;

			/// <summary>
			/// As in every other delegate here, the request is passed to the base constructor and
			/// owner is stored without a null check.
			/// </summary>
			public TPumpDmlLabelUseDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Maps the visit hook for a TdsTPumpDmlLabelUse node to VisitTPumpDmlLabelUse.
			/// </summary>
			protected override void Visit(TdsTPumpDmlLabelUse node, TContext ctx)
			{
				owner.VisitTPumpDmlLabelUse(node, ctx);
			}

			/// <summary>
			/// BeforeChildren and AfterChildren overrides for this node type forward to the
			/// provider methods with the TPumpDmlLabelUse suffix.
			/// </summary>
			protected override void BeforeChildren(TdsTPumpDmlLabelUse node, TContext ctx)
			{
				owner.BeforeChildrenTPumpDmlLabelUse(node, ctx);
			}

			/// <summary>
			/// Closes the before and after pair for TdsTPumpDmlLabelUse nodes, mirroring the
			/// after-children forwarding of the other delegates.
			/// </summary>
			protected override void AfterChildren(TdsTPumpDmlLabelUse node, TContext ctx)
			{
				owner.AfterChildrenTPumpDmlLabelUse(node, ctx);
			}

		}

	}

}
