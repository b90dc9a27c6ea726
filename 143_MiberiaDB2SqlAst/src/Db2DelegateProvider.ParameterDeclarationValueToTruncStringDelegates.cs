/*
 * Adapts visitor callbacks for a batch of DB2 syntax tree node types into hook methods on the
 * enclosing Db2DelegateProvider. Each nested delegate derives from AstDelegate for exactly one
 * node type. It keeps the provider that created it in a readonly owner field and overrides the
 * traversal callbacks. Each override calls the provider method whose name joins the callback name
 * with the node kind, passing the node and context through. Apart from owner, the only thing a
 * delegate receives is the VisitorRequest handed to the base constructor. The delegates for
 * parameter declaration values and Stat nodes first cast the node to its ANSI SQL counterpart, so
 * the provider's ANSI-level hooks run for them.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		private partial class ParameterDeclarationValueDelegate : AstDelegate<Db2ParameterDeclarationValue, TContext>
		{
			/// <summary>
			/// The cast to the ANSI SqlParameterDeclarationValue makes overload resolution bind to
			/// the owner's hook declared for the ANSI node. That hook therefore sees the node only
			/// through the ANSI type, and one provider hook serves this DB2 node as well.
			/// </summary>
			protected override void BeforeChildren(Db2ParameterDeclarationValue node, TContext ctx)
			{
				owner.BeforeChildrenParameterDeclarationValue((Miberia.AnsiSql.AST.SqlParameterDeclarationValue)node, ctx);
			}
			
			/// <summary>
			/// Uses the same ANSI cast as BeforeChildren. If the cast is changed or dropped in one
			/// of these forwards, change the others to match, or the callbacks for one node would
			/// go to hooks of different families.
			/// </summary>
			protected override void AfterChildren(Db2ParameterDeclarationValue node, TContext ctx)
			{
				owner.AfterChildrenParameterDeclarationValue((Miberia.AnsiSql.AST.SqlParameterDeclarationValue)node, ctx);
			}
			
			/// <summary>
			/// Entry is also relayed to the ANSI-typed hook. This type does no work of its own, so
			/// any behaviour for DB2 parameter declaration values must be placed in the provider's
			/// ANSI hook.
			/// </summary>
			protected override void EnterNode(Db2ParameterDeclarationValue node, TContext ctx)
			{
				owner.EnterNodeParameterDeclarationValue((Miberia.AnsiSql.AST.SqlParameterDeclarationValue)node, ctx);
			}
			
			/// <summary>
			/// Exit forwarding follows the same rule as the other three overrides here. The node is
			/// cast, and ctx is passed on exactly as it was received.
			/// </summary>
			protected override void ExitNode(Db2ParameterDeclarationValue node, TContext ctx)
			{
				owner.ExitNodeParameterDeclarationValue((Miberia.AnsiSql.AST.SqlParameterDeclarationValue)node, ctx);
			}
		}
	
		/// <summary>
		/// Relays the five callbacks for Db2PartitionList nodes to the provider's PartitionList
		/// hooks. The node keeps its DB2 static type, so those hooks can read DB2-specific members
		/// without casting.
		/// </summary>
		private class PartitionListDelegate : AstDelegate<Db2PartitionList, TContext>
		{
			/// <summary>
			/// This is the provider whose hooks receive every callback; it is set once in the
			/// constructor and never reassigned. This class is nested inside the provider, so it
			/// can also call the provider's private and protected members, and the hooks need not
			/// be public.
			/// </summary>
			private readonly Db2DelegateProvider<TContext> owner;
			
			/// <summary>
			/// Passes the request unchanged to AstDelegate and only records the owner. There is no
			/// null check: a null owner is stored as given, and the first forwarded callback then
			/// throws NullReferenceException.
			/// </summary>
			public PartitionListDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			/// <summary>
			/// Visit is forwarded separately from the before/after-children and enter/exit
			/// callbacks. The AstDelegate base class, not this class, decides which of them run and
			/// in what order.
			/// </summary>
			protected override void Visit(Db2PartitionList node, TContext ctx)
			{
				owner.VisitPartitionList(node, ctx);
			}
			
			/// <summary>
			/// Each override here is a single forward, so to change what happens around a partition
			/// list's children, edit the provider's hook instead of this delegate.
			/// </summary>
			protected override void BeforeChildren(Db2PartitionList node, TContext ctx)
			{
				owner.BeforeChildrenPartitionList(node, ctx);
			}
			
			protected override void AfterChildren(Db2PartitionList node, TContext ctx)
			{
				owner.AfterChildrenPartitionList(node, ctx);
			}
			
			protected override void EnterNode(Db2PartitionList node, TContext ctx)
			{
				owner.EnterNodePartitionList(node, ctx);
			}
			
			protected override void ExitNode(Db2PartitionList node, TContext ctx)
			{
				owner.ExitNodePartitionList(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2PartitionOption nodes to the PartitionOption hook family on
		/// the provider, keeping the DB2 node type in every call.
		/// </summary>
		private class PartitionOptionDelegate : AstDelegate<Db2PartitionOption, TContext>
		{
			/// <summary>
			/// The owner is readonly, so for its whole lifetime a delegate always reports to the
			/// one provider instance that constructed it.
			/// </summary>
			private readonly Db2DelegateProvider<TContext> owner;
			
			/// <summary>
			/// The constructor only records the owner; the visitor request is handled entirely by
			/// the base class.
			/// </summary>
			public PartitionOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2PartitionOption node, TContext ctx)
			{
				owner.VisitPartitionOption(node, ctx);
			}
			
			protected override void BeforeChildren(Db2PartitionOption node, TContext ctx)
			{
				owner.BeforeChildrenPartitionOption(node, ctx);
			}
			
			protected override void AfterChildren(Db2PartitionOption node, TContext ctx)
			{
				owner.AfterChildrenPartitionOption(node, ctx);
			}
			
			protected override void EnterNode(Db2PartitionOption node, TContext ctx)
			{
				owner.EnterNodePartitionOption(node, ctx);
			}
			
			protected override void ExitNode(Db2PartitionOption node, TContext ctx)
			{
				owner.ExitNodePartitionOption(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2ProcedureBody nodes to the provider's ProcedureBody hooks.
		/// </summary>
		private class ProcedureBodyDelegate : AstDelegate<Db2ProcedureBody, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public ProcedureBodyDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			/// <summary>
			/// The context argument is handed on as received and is never replaced, so any state
			/// the provider keeps in ctx is the same state its hook sees here.
			/// </summary>
			protected override void Visit(Db2ProcedureBody node, TContext ctx)
			{
				owner.VisitProcedureBody(node, ctx);
			}
			
			protected override void BeforeChildren(Db2ProcedureBody node, TContext ctx)
			{
				owner.BeforeChildrenProcedureBody(node, ctx);
			}
			
			protected override void AfterChildren(Db2ProcedureBody node, TContext ctx)
			{
				owner.AfterChildrenProcedureBody(node, ctx);
			}
			
			protected override void EnterNode(Db2ProcedureBody node, TContext ctx)
			{
				owner.EnterNodeProcedureBody(node, ctx);
			}
			
			protected override void ExitNode(Db2ProcedureBody node, TContext ctx)
			{
				owner.ExitNodeProcedureBody(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2ProcedureDeclaration nodes to the ProcedureDeclaration hooks,
		/// one provider method for each overridden callback.
		/// </summary>
		private class ProcedureDeclarationDelegate : AstDelegate<Db2ProcedureDeclaration, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public ProcedureDeclarationDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			/// <summary>
			/// Visit passes the declaration node with its DB2 type intact, unlike the ANSI-cast
			/// forwards used for Stat nodes.
			/// </summary>
			protected override void Visit(Db2ProcedureDeclaration node, TContext ctx)
			{
				owner.VisitProcedureDeclaration(node, ctx);
			}
			
			protected override void BeforeChildren(Db2ProcedureDeclaration node, TContext ctx)
			{
				owner.BeforeChildrenProcedureDeclaration(node, ctx);
			}
			
			protected override void AfterChildren(Db2ProcedureDeclaration node, TContext ctx)
			{
				owner.AfterChildrenProcedureDeclaration(node, ctx);
			}
			
			protected override void EnterNode(Db2ProcedureDeclaration node, TContext ctx)
			{
				owner.EnterNodeProcedureDeclaration(node, ctx);
			}
			
			protected override void ExitNode(Db2ProcedureDeclaration node, TContext ctx)
			{
				owner.ExitNodeProcedureDeclaration(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2QuotedNullOption nodes to the provider's QuotedNullOption
		/// hooks.
		/// </summary>
		private class QuotedNullOptionDelegate : AstDelegate<Db2QuotedNullOption, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public QuotedNullOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2QuotedNullOption node, TContext ctx)
			{
				owner.VisitQuotedNullOption(node, ctx);
			}
			
			protected override void BeforeChildren(Db2QuotedNullOption node, TContext ctx)
			{
				owner.BeforeChildrenQuotedNullOption(node, ctx);
			}
			
			protected override void AfterChildren(Db2QuotedNullOption node, TContext ctx)
			{
				owner.AfterChildrenQuotedNullOption(node, ctx);
			}
			
			protected override void EnterNode(Db2QuotedNullOption node, TContext ctx)
			{
				owner.EnterNodeQuotedNullOption(node, ctx);
			}
			
			protected override void ExitNode(Db2QuotedNullOption node, TContext ctx)
			{
				owner.ExitNodeQuotedNullOption(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2QuotedValueStringDelimiterOption nodes to the hooks of the
		/// same suffix on the provider.
		/// </summary>
		private class QuotedValueStringDelimiterOptionDelegate : AstDelegate<Db2QuotedValueStringDelimiterOption, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public QuotedValueStringDelimiterOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2QuotedValueStringDelimiterOption node, TContext ctx)
			{
				owner.VisitQuotedValueStringDelimiterOption(node, ctx);
			}
			
			protected override void BeforeChildren(Db2QuotedValueStringDelimiterOption node, TContext ctx)
			{
				owner.BeforeChildrenQuotedValueStringDelimiterOption(node, ctx);
			}
			
			protected override void AfterChildren(Db2QuotedValueStringDelimiterOption node, TContext ctx)
			{
				owner.AfterChildrenQuotedValueStringDelimiterOption(node, ctx);
			}
			
			protected override void EnterNode(Db2QuotedValueStringDelimiterOption node, TContext ctx)
			{
				owner.EnterNodeQuotedValueStringDelimiterOption(node, ctx);
			}
			
			protected override void ExitNode(Db2QuotedValueStringDelimiterOption node, TContext ctx)
			{
				owner.ExitNodeQuotedValueStringDelimiterOption(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2RecordDelimOption nodes to the RecordDelimOption hooks.
		/// </summary>
		private class RecordDelimOptionDelegate : AstDelegate<Db2RecordDelimOption, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public RecordDelimOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			/// <summary>
			/// Renaming a provider hook breaks the matching line here at compile time, because each
			/// forward names its hook directly.
			/// </summary>
			protected override void Visit(Db2RecordDelimOption node, TContext ctx)
			{
				owner.VisitRecordDelimOption(node, ctx);
			}
			
			protected override void BeforeChildren(Db2RecordDelimOption node, TContext ctx)
			{
				owner.BeforeChildrenRecordDelimOption(node, ctx);
			}
			
			protected override void AfterChildren(Db2RecordDelimOption node, TContext ctx)
			{
				owner.AfterChildrenRecordDelimOption(node, ctx);
			}
			
			protected override void EnterNode(Db2RecordDelimOption node, TContext ctx)
			{
				owner.EnterNodeRecordDelimOption(node, ctx);
			}
			
			protected override void ExitNode(Db2RecordDelimOption node, TContext ctx)
			{
				owner.ExitNodeRecordDelimOption(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2RemoteSourceOption nodes to the provider's RemoteSourceOption
		/// hooks.
		/// </summary>
		private class RemoteSourceOptionDelegate : AstDelegate<Db2RemoteSourceOption, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public RemoteSourceOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2RemoteSourceOption node, TContext ctx)
			{
				owner.VisitRemoteSourceOption(node, ctx);
			}
			
			protected override void BeforeChildren(Db2RemoteSourceOption node, TContext ctx)
			{
				owner.BeforeChildrenRemoteSourceOption(node, ctx);
			}
			
			protected override void AfterChildren(Db2RemoteSourceOption node, TContext ctx)
			{
				owner.AfterChildrenRemoteSourceOption(node, ctx);
			}
			
			protected override void EnterNode(Db2RemoteSourceOption node, TContext ctx)
			{
				owner.EnterNodeRemoteSourceOption(node, ctx);
			}
			
			protected override void ExitNode(Db2RemoteSourceOption node, TContext ctx)
			{
				owner.ExitNodeRemoteSourceOption(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2RequiredQuotesOption nodes to the RequiredQuotesOption hooks.
		/// </summary>
		private class RequiredQuotesOptionDelegate : AstDelegate<Db2RequiredQuotesOption, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public RequiredQuotesOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2RequiredQuotesOption node, TContext ctx)
			{
				owner.VisitRequiredQuotesOption(node, ctx);
			}
			
			protected override void BeforeChildren(Db2RequiredQuotesOption node, TContext ctx)
			{
				owner.BeforeChildrenRequiredQuotesOption(node, ctx);
			}
			
			protected override void AfterChildren(Db2RequiredQuotesOption node, TContext ctx)
			{
				owner.AfterChildrenRequiredQuotesOption(node, ctx);
			}
			
			protected override void EnterNode(Db2RequiredQuotesOption node, TContext ctx)
			{
				owner.EnterNodeRequiredQuotesOption(node, ctx);
			}
			
			protected override void ExitNode(Db2RequiredQuotesOption node, TContext ctx)
			{
				owner.ExitNodeRequiredQuotesOption(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2RequireMatchingIndexes nodes to the RequireMatchingIndexes
		/// hooks on the owner.
		/// </summary>
		private class RequireMatchingIndexesDelegate : AstDelegate<Db2RequireMatchingIndexes, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public RequireMatchingIndexesDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2RequireMatchingIndexes node, TContext ctx)
			{
				owner.VisitRequireMatchingIndexes(node, ctx);
			}
			
			protected override void BeforeChildren(Db2RequireMatchingIndexes node, TContext ctx)
			{
				owner.BeforeChildrenRequireMatchingIndexes(node, ctx);
			}
			
			protected override void AfterChildren(Db2RequireMatchingIndexes node, TContext ctx)
			{
				owner.AfterChildrenRequireMatchingIndexes(node, ctx);
			}
			
			protected override void EnterNode(Db2RequireMatchingIndexes node, TContext ctx)
			{
				owner.EnterNodeRequireMatchingIndexes(node, ctx);
			}
			
			protected override void ExitNode(Db2RequireMatchingIndexes node, TContext ctx)
			{
				owner.ExitNodeRequireMatchingIndexes(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2SecuredWithSecurity nodes to the provider's
		/// SecuredWithSecurity hooks.
		/// </summary>
		private class SecuredWithSecurityDelegate : AstDelegate<Db2SecuredWithSecurity, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public SecuredWithSecurityDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2SecuredWithSecurity node, TContext ctx)
			{
				owner.VisitSecuredWithSecurity(node, ctx);
			}
			
			protected override void BeforeChildren(Db2SecuredWithSecurity node, TContext ctx)
			{
				owner.BeforeChildrenSecuredWithSecurity(node, ctx);
			}
			
			protected override void AfterChildren(Db2SecuredWithSecurity node, TContext ctx)
			{
				owner.AfterChildrenSecuredWithSecurity(node, ctx);
			}
			
			protected override void EnterNode(Db2SecuredWithSecurity node, TContext ctx)
			{
				owner.EnterNodeSecuredWithSecurity(node, ctx);
			}
			
			protected override void ExitNode(Db2SecuredWithSecurity node, TContext ctx)
			{
				owner.ExitNodeSecuredWithSecurity(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2SkipLocked nodes to the SkipLocked hooks.
		/// </summary>
		private class SkipLockedDelegate : AstDelegate<Db2SkipLocked, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public SkipLockedDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2SkipLocked node, TContext ctx)
			{
				owner.VisitSkipLocked(node, ctx);
			}
			
			protected override void BeforeChildren(Db2SkipLocked node, TContext ctx)
			{
				owner.BeforeChildrenSkipLocked(node, ctx);
			}
			
			protected override void AfterChildren(Db2SkipLocked node, TContext ctx)
			{
				owner.AfterChildrenSkipLocked(node, ctx);
			}
			
			protected override void EnterNode(Db2SkipLocked node, TContext ctx)
			{
				owner.EnterNodeSkipLocked(node, ctx);
			}
			
			protected override void ExitNode(Db2SkipLocked node, TContext ctx)
			{
				owner.ExitNodeSkipLocked(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2SkipRowsOption nodes to the SkipRowsOption hooks on the
		/// provider.
		/// </summary>
		private class SkipRowsOptionDelegate : AstDelegate<Db2SkipRowsOption, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public SkipRowsOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2SkipRowsOption node, TContext ctx)
			{
				owner.VisitSkipRowsOption(node, ctx);
			}
			
			protected override void BeforeChildren(Db2SkipRowsOption node, TContext ctx)
			{
				owner.BeforeChildrenSkipRowsOption(node, ctx);
			}
			
			protected override void AfterChildren(Db2SkipRowsOption node, TContext ctx)
			{
				owner.AfterChildrenSkipRowsOption(node, ctx);
			}
			
			protected override void EnterNode(Db2SkipRowsOption node, TContext ctx)
			{
				owner.EnterNodeSkipRowsOption(node, ctx);
			}
			
			protected override void ExitNode(Db2SkipRowsOption node, TContext ctx)
			{
				owner.ExitNodeSkipRowsOption(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2SocketBufSizeOption nodes to the SocketBufSizeOption hooks.
		/// </summary>
		private class SocketBufSizeOptionDelegate : AstDelegate<Db2SocketBufSizeOption, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public SocketBufSizeOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2SocketBufSizeOption node, TContext ctx)
			{
				owner.VisitSocketBufSizeOption(node, ctx);
			}
			
			protected override void BeforeChildren(Db2SocketBufSizeOption node, TContext ctx)
			{
				owner.BeforeChildrenSocketBufSizeOption(node, ctx);
			}
			
			protected override void AfterChildren(Db2SocketBufSizeOption node, TContext ctx)
			{
				owner.AfterChildrenSocketBufSizeOption(node, ctx);
			}
			
			protected override void EnterNode(Db2SocketBufSizeOption node, TContext ctx)
			{
				owner.EnterNodeSocketBufSizeOption(node, ctx);
			}
			
			protected override void ExitNode(Db2SocketBufSizeOption node, TContext ctx)
			{
				owner.ExitNodeSocketBufSizeOption(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2SpecificContinueValue nodes to the provider's
		/// SpecificContinueValue hooks.
		/// </summary>
		private class SpecificContinueValueDelegate : AstDelegate<Db2SpecificContinueValue, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public SpecificContinueValueDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2SpecificContinueValue node, TContext ctx)
			{
				owner.VisitSpecificContinueValue(node, ctx);
			}
			
			protected override void BeforeChildren(Db2SpecificContinueValue node, TContext ctx)
			{
				owner.BeforeChildrenSpecificContinueValue(node, ctx);
			}
			
			protected override void AfterChildren(Db2SpecificContinueValue node, TContext ctx)
			{
				owner.AfterChildrenSpecificContinueValue(node, ctx);
			}
			
			protected override void EnterNode(Db2SpecificContinueValue node, TContext ctx)
			{
				owner.EnterNodeSpecificContinueValue(node, ctx);
			}
			
			protected override void ExitNode(Db2SpecificContinueValue node, TContext ctx)
			{
				owner.ExitNodeSpecificContinueValue(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2Stat nodes, but unlike most delegates here it converts the
		/// node to the ANSI SqlStat in all five overrides, including Visit.
		/// </summary>
		private class StatDelegate : AstDelegate<Db2Stat, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public StatDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			/// <summary>
			/// Because of the cast, the call binds to the owner's VisitStat overload that takes
			/// SqlStat, so statement handling written for the ANSI tree also runs for DB2
			/// statements. Any DB2-only data on the node has to be reached by casting back inside
			/// that hook.
			/// </summary>
			protected override void Visit(Db2Stat node, TContext ctx)
			{
				owner.VisitStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
			}
			
			/// <summary>
			/// Uses the same ANSI cast as Visit; keep all five forwards consistent so one node
			/// never reaches hooks of two different families.
			/// </summary>
			protected override void BeforeChildren(Db2Stat node, TContext ctx)
			{
				owner.BeforeChildrenStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
			}
			
			protected override void AfterChildren(Db2Stat node, TContext ctx)
			{
				owner.AfterChildrenStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
			}
			
			protected override void EnterNode(Db2Stat node, TContext ctx)
			{
				owner.EnterNodeStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
			}
			
			protected override void ExitNode(Db2Stat node, TContext ctx)
			{
				owner.ExitNodeStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2StatementInformation nodes to the StatementInformation hooks,
		/// with no conversion to an ANSI type.
		/// </summary>
		private class StatementInformationDelegate : AstDelegate<Db2StatementInformation, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public StatementInformationDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2StatementInformation node, TContext ctx)
			{
				owner.VisitStatementInformation(node, ctx);
			}
			
			protected override void BeforeChildren(Db2StatementInformation node, TContext ctx)
			{
				owner.BeforeChildrenStatementInformation(node, ctx);
			}
			
			protected override void AfterChildren(Db2StatementInformation node, TContext ctx)
			{
				owner.AfterChildrenStatementInformation(node, ctx);
			}
			
			protected override void EnterNode(Db2StatementInformation node, TContext ctx)
			{
				owner.EnterNodeStatementInformation(node, ctx);
			}
			
			protected override void ExitNode(Db2StatementInformation node, TContext ctx)
			{
				owner.ExitNodeStatementInformation(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2StrictNumericOption nodes to the provider's
		/// StrictNumericOption hooks.
		/// </summary>
		private class StrictNumericOptionDelegate : AstDelegate<Db2StrictNumericOption, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public StrictNumericOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2StrictNumericOption node, TContext ctx)
			{
				owner.VisitStrictNumericOption(node, ctx);
			}
			
			protected override void BeforeChildren(Db2StrictNumericOption node, TContext ctx)
			{
				owner.BeforeChildrenStrictNumericOption(node, ctx);
			}
			
			protected override void AfterChildren(Db2StrictNumericOption node, TContext ctx)
			{
				owner.AfterChildrenStrictNumericOption(node, ctx);
			}
			
			protected override void EnterNode(Db2StrictNumericOption node, TContext ctx)
			{
				owner.EnterNodeStrictNumericOption(node, ctx);
			}
			
			protected override void ExitNode(Db2StrictNumericOption node, TContext ctx)
			{
				owner.ExitNodeStrictNumericOption(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2TableFunctionExpr nodes to the TableFunctionExpr hooks.
		/// </summary>
		private class TableFunctionExprDelegate : AstDelegate<Db2TableFunctionExpr, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public TableFunctionExprDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2TableFunctionExpr node, TContext ctx)
			{
				owner.VisitTableFunctionExpr(node, ctx);
			}
			
			protected override void BeforeChildren(Db2TableFunctionExpr node, TContext ctx)
			{
				owner.BeforeChildrenTableFunctionExpr(node, ctx);
			}
			
			protected override void AfterChildren(Db2TableFunctionExpr node, TContext ctx)
			{
				owner.AfterChildrenTableFunctionExpr(node, ctx);
			}
			
			protected override void EnterNode(Db2TableFunctionExpr node, TContext ctx)
			{
				owner.EnterNodeTableFunctionExpr(node, ctx);
			}
			
			protected override void ExitNode(Db2TableFunctionExpr node, TContext ctx)
			{
				owner.ExitNodeTableFunctionExpr(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2TableFunctionReference nodes to the TableFunctionReference
		/// hooks on the owner.
		/// </summary>
		private class TableFunctionReferenceDelegate : AstDelegate<Db2TableFunctionReference, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public TableFunctionReferenceDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2TableFunctionReference node, TContext ctx)
			{
				owner.VisitTableFunctionReference(node, ctx);
			}
			
			protected override void BeforeChildren(Db2TableFunctionReference node, TContext ctx)
			{
				owner.BeforeChildrenTableFunctionReference(node, ctx);
			}
			
			protected override void AfterChildren(Db2TableFunctionReference node, TContext ctx)
			{
				owner.AfterChildrenTableFunctionReference(node, ctx);
			}
			
			protected override void EnterNode(Db2TableFunctionReference node, TContext ctx)
			{
				owner.EnterNodeTableFunctionReference(node, ctx);
			}
			
			protected override void ExitNode(Db2TableFunctionReference node, TContext ctx)
			{
				owner.ExitNodeTableFunctionReference(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2TimeDelimOption nodes to the TimeDelimOption hooks.
		/// </summary>
		private class TimeDelimOptionDelegate : AstDelegate<Db2TimeDelimOption, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public TimeDelimOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2TimeDelimOption node, TContext ctx)
			{
				owner.VisitTimeDelimOption(node, ctx);
			}
			
			protected override void BeforeChildren(Db2TimeDelimOption node, TContext ctx)
			{
				owner.BeforeChildrenTimeDelimOption(node, ctx);
			}
			
			protected override void AfterChildren(Db2TimeDelimOption node, TContext ctx)
			{
				owner.AfterChildrenTimeDelimOption(node, ctx);
			}
			
			protected override void EnterNode(Db2TimeDelimOption node, TContext ctx)
			{
				owner.EnterNodeTimeDelimOption(node, ctx);
			}
			
			protected override void ExitNode(Db2TimeDelimOption node, TContext ctx)
			{
				owner.ExitNodeTimeDelimOption(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2TimeFormatOption nodes to the provider's TimeFormatOption
		/// hooks.
		/// </summary>
		private class TimeFormatOptionDelegate : AstDelegate<Db2TimeFormatOption, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public TimeFormatOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2TimeFormatOption node, TContext ctx)
			{
				owner.VisitTimeFormatOption(node, ctx);
			}
			
			protected override void BeforeChildren(Db2TimeFormatOption node, TContext ctx)
			{
				owner.BeforeChildrenTimeFormatOption(node, ctx);
			}
			
			protected override void AfterChildren(Db2TimeFormatOption node, TContext ctx)
			{
				owner.AfterChildrenTimeFormatOption(node, ctx);
			}
			
			protected override void EnterNode(Db2TimeFormatOption node, TContext ctx)
			{
				owner.EnterNodeTimeFormatOption(node, ctx);
			}
			
			protected override void ExitNode(Db2TimeFormatOption node, TContext ctx)
			{
				owner.ExitNodeTimeFormatOption(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2TimeRoundNanosOrTimeExtraZerosOption nodes to the hooks with
		/// the same combined suffix. A single node type, and so a single hook family, covers both
		/// option spellings named in the type.
		/// </summary>
		private class TimeRoundNanosOrTimeExtraZerosOptionDelegate : AstDelegate<Db2TimeRoundNanosOrTimeExtraZerosOption, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public TimeRoundNanosOrTimeExtraZerosOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2TimeRoundNanosOrTimeExtraZerosOption node, TContext ctx)
			{
				owner.VisitTimeRoundNanosOrTimeExtraZerosOption(node, ctx);
			}
			
			protected override void BeforeChildren(Db2TimeRoundNanosOrTimeExtraZerosOption node, TContext ctx)
			{
				owner.BeforeChildrenTimeRoundNanosOrTimeExtraZerosOption(node, ctx);
			}
			
			protected override void AfterChildren(Db2TimeRoundNanosOrTimeExtraZerosOption node, TContext ctx)
			{
				owner.AfterChildrenTimeRoundNanosOrTimeExtraZerosOption(node, ctx);
			}
			
			protected override void EnterNode(Db2TimeRoundNanosOrTimeExtraZerosOption node, TContext ctx)
			{
				owner.EnterNodeTimeRoundNanosOrTimeExtraZerosOption(node, ctx);
			}
			
			protected override void ExitNode(Db2TimeRoundNanosOrTimeExtraZerosOption node, TContext ctx)
			{
				owner.ExitNodeTimeRoundNanosOrTimeExtraZerosOption(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2TimestampFormatOption nodes to the TimestampFormatOption
		/// hooks.
		/// </summary>
		private class TimestampFormatOptionDelegate : AstDelegate<Db2TimestampFormatOption, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public TimestampFormatOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2TimestampFormatOption node, TContext ctx)
			{
				owner.VisitTimestampFormatOption(node, ctx);
			}
			
			protected override void BeforeChildren(Db2TimestampFormatOption node, TContext ctx)
			{
				owner.BeforeChildrenTimestampFormatOption(node, ctx);
			}
			
			protected override void AfterChildren(Db2TimestampFormatOption node, TContext ctx)
			{
				owner.AfterChildrenTimestampFormatOption(node, ctx);
			}
			
			protected override void EnterNode(Db2TimestampFormatOption node, TContext ctx)
			{
				owner.EnterNodeTimestampFormatOption(node, ctx);
			}
			
			protected override void ExitNode(Db2TimestampFormatOption node, TContext ctx)
			{
				owner.ExitNodeTimestampFormatOption(node, ctx);
			}
		}
	
		/// <summary>
		/// Forwards callbacks for Db2TrimBlanksOption nodes to the provider's TrimBlanksOption
		/// hooks.
		/// </summary>
		private class TrimBlanksOptionDelegate : AstDelegate<Db2TrimBlanksOption, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;
			
			public TrimBlanksOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(Db2TrimBlanksOption node, TContext ctx)
			{
				owner.VisitTrimBlanksOption(node, ctx);
			}
			
			protected override void BeforeChildren(Db2TrimBlanksOption node, TContext ctx)
			{
				owner.BeforeChildrenTrimBlanksOption(node, ctx);
			}
			
			protected override void AfterChildren(Db2TrimBlanksOption node, TContext ctx)
			{
				owner.AfterChildrenTrimBlanksOption(node, ctx);
			}
			
			protected override void EnterNode(Db2TrimBlanksOption node, TContext ctx)
			{
				owner.EnterNodeTrimBlanksOption(node, ctx);
			}
			
			protected override void ExitNode(Db2TrimBlanksOption node, TContext ctx)
			{
				owner.ExitNodeTrimBlanksOption(node, ctx);
			}
		}
	
		private partial class TruncStringTrucateStringOptionDelegate : AstDelegate<Db2TruncStringTrucateStringOption, TContext>
		{
			/// <summary>
			/// This is the provider this partial delegate reports to, stored the same way as in the
			/// other delegates; the type's callback overrides rely on it being set by the
			/// constructor below.
			/// </summary>
			private readonly Db2DelegateProvider<TContext> owner;
			
			/// <summary>
			/// As with the other delegates, the request goes to AstDelegate and the owner is
			/// recorded without a null check.
			/// </summary>
			public TruncStringTrucateStringOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// Assigning the owner is the constructor's only work; until it runs, any forward
				// would find owner null.
				this.owner = owner;
			}
		}
	}
}
