namespace Miberia.DB2.Sql.Ast {

public abstract partial class Db2DelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
	/// <summary>
	/// Delegate prepared for PreVisit phase for Db2AsRowTransactionStartIdClause nodes.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 86, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAsRowTransactionStartIdClause(global::Miberia.DB2.Sql.Ast.Db2AsRowTransactionStartIdClause node, TContext ctx)
	{
		// This node kind falls back to the GeneratedClauseValue hooks, not the Compound hooks. An
		// override of BeforeChildrenCompound therefore does not affect it unless the
		// GeneratedClauseValue chain leads there. No Visit-phase hook for this node kind appears
		// in this part of the class.
		BeforeChildrenGeneratedClauseValue(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PostVisit phase for Db2AsRowTransactionStartIdClause nodes.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 86, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAsRowTransactionStartIdClause(global::Miberia.DB2.Sql.Ast.Db2AsRowTransactionStartIdClause node, TContext ctx)
	{
		// This falls back to the GeneratedClauseValue handler for the PostVisit phase.
		AfterChildrenGeneratedClauseValue(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for EnterNode phase for Db2AsRowTransactionStartIdClause nodes.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 86, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAsRowTransactionStartIdClause(global::Miberia.DB2.Sql.Ast.Db2AsRowTransactionStartIdClause node, TContext ctx)
	{
		// This falls back to the GeneratedClauseValue handler for the EnterNode phase.
		EnterNodeGeneratedClauseValue(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for ExitNode phase for Db2AsRowTransactionStartIdClause nodes.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 86, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAsRowTransactionStartIdClause(global::Miberia.DB2.Sql.Ast.Db2AsRowTransactionStartIdClause node, TContext ctx)
	{
		// This falls back to the GeneratedClauseValue handler for the ExitNode phase.
		ExitNodeGeneratedClauseValue(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for Visit phase for VisitColumnOptionCompressSystem.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 87, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitColumnOptionCompressSystem(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionCompressSystem node, TContext ctx)
	{
		// The call dispatches virtually, so an override of VisitCompound also handles this node
		// unless this method is overridden. All five hooks of one node kind carry the same second
		// attribute argument, here 87.
		VisitCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PreVisit phase for BeforeChildrenColumnOptionCompressSystem .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 87, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenColumnOptionCompressSystem(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionCompressSystem node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PostVisit phase for AfterChildrenColumnOptionCompressSystem .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 87, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenColumnOptionCompressSystem(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionCompressSystem node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for EnterNode phase for EnterNodeColumnOptionCompressSystem .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 87, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeColumnOptionCompressSystem(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionCompressSystem node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for ExitNode phase for ExitNodeColumnOptionCompressSystem .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 87, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeColumnOptionCompressSystem(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionCompressSystem node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for Visit phase for VisitColumnOptionHidden.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 88, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitColumnOptionHidden(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionHidden node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PreVisit phase for BeforeChildrenColumnOptionHidden .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 88, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenColumnOptionHidden(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionHidden node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PostVisit phase for AfterChildrenColumnOptionHidden .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 88, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenColumnOptionHidden(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionHidden node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for EnterNode phase for EnterNodeColumnOptionHidden .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 88, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeColumnOptionHidden(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionHidden node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for ExitNode phase for ExitNodeColumnOptionHidden .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 88, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeColumnOptionHidden(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionHidden node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for Visit phase for VisitColumnOptionInlineLength.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 89, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitColumnOptionInlineLength(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionInlineLength node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PreVisit phase for BeforeChildrenColumnOptionInlineLength .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 89, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenColumnOptionInlineLength(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionInlineLength node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PostVisit phase for AfterChildrenColumnOptionInlineLength .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 89, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenColumnOptionInlineLength(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionInlineLength node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for EnterNode phase for EnterNodeColumnOptionInlineLength .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 89, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeColumnOptionInlineLength(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionInlineLength node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for ExitNode phase for ExitNodeColumnOptionInlineLength .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 89, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeColumnOptionInlineLength(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionInlineLength node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for Visit phase for VisitColumnOptionScope.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 90, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitColumnOptionScope(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionScope node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PreVisit phase for BeforeChildrenColumnOptionScope .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 90, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenColumnOptionScope(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionScope node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PostVisit phase for AfterChildrenColumnOptionScope .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 90, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenColumnOptionScope(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionScope node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for EnterNode phase for EnterNodeColumnOptionScope .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 90, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeColumnOptionScope(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionScope node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for ExitNode phase for ExitNodeColumnOptionScope .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 90, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeColumnOptionScope(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionScope node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for Visit phase for VisitColumnOptionSecuredWith.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 91, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitColumnOptionSecuredWith(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionSecuredWith node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PreVisit phase for BeforeChildrenColumnOptionSecuredWith .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 91, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenColumnOptionSecuredWith(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionSecuredWith node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PostVisit phase for AfterChildrenColumnOptionSecuredWith .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 91, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenColumnOptionSecuredWith(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionSecuredWith node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for EnterNode phase for EnterNodeColumnOptionSecuredWith .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 91, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeColumnOptionSecuredWith(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionSecuredWith node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for ExitNode phase for ExitNodeColumnOptionSecuredWith .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 91, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeColumnOptionSecuredWith(global::Miberia.DB2.Sql.Ast.Db2ColumnOptionSecuredWith node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for Visit phase for VisitDefaultOption.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 92, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitDefaultOption(global::Miberia.DB2.Sql.Ast.Db2DefaultOption node, TContext ctx)
	{
		// Db2DefaultOption is handled as a DefaultClause, not as a generic Compound. Overriding
		// VisitDefaultClause changes this node too, and overriding VisitCompound does not, unless
		// the DefaultClause chain reaches it.
		VisitDefaultClause(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PreVisit phase for BeforeChildrenDefaultOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 92, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDefaultOption(global::Miberia.DB2.Sql.Ast.Db2DefaultOption node, TContext ctx)
	{
		// This falls back to the DefaultClause hook for the same phase.
		BeforeChildrenDefaultClause(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PostVisit phase for AfterChildrenDefaultOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 92, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDefaultOption(global::Miberia.DB2.Sql.Ast.Db2DefaultOption node, TContext ctx)
	{
		// This falls back to the DefaultClause hook for the same phase.
		AfterChildrenDefaultClause(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for EnterNode phase for EnterNodeDefaultOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 92, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDefaultOption(global::Miberia.DB2.Sql.Ast.Db2DefaultOption node, TContext ctx)
	{
		// This falls back to the DefaultClause hook for the same phase.
		EnterNodeDefaultClause(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for ExitNode phase for ExitNodeDefaultOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 92, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDefaultOption(global::Miberia.DB2.Sql.Ast.Db2DefaultOption node, TContext ctx)
	{
		// This falls back to the DefaultClause hook for the same phase.
		ExitNodeDefaultClause(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for Visit phase for VisitEnableDisableQueryOptimization.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 93, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitEnableDisableQueryOptimization(global::Miberia.DB2.Sql.Ast.Db2EnableDisableQueryOptimization node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PreVisit phase for BeforeChildrenEnableDisableQueryOptimization .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 93, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenEnableDisableQueryOptimization(global::Miberia.DB2.Sql.Ast.Db2EnableDisableQueryOptimization node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PostVisit phase for AfterChildrenEnableDisableQueryOptimization .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 93, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenEnableDisableQueryOptimization(global::Miberia.DB2.Sql.Ast.Db2EnableDisableQueryOptimization node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for EnterNode phase for EnterNodeEnableDisableQueryOptimization .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 93, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeEnableDisableQueryOptimization(global::Miberia.DB2.Sql.Ast.Db2EnableDisableQueryOptimization node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for ExitNode phase for ExitNodeEnableDisableQueryOptimization .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 93, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeEnableDisableQueryOptimization(global::Miberia.DB2.Sql.Ast.Db2EnableDisableQueryOptimization node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for Visit phase for VisitEnforcedTrusted.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 94, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitEnforcedTrusted(global::Miberia.DB2.Sql.Ast.Db2EnforcedTrusted node, TContext ctx)
	{
		// Db2EnforcedTrusted falls back to the EnforcedKeyword hooks, so it shares behaviour with
		// that node kind rather than with Db2TrustedKeyword, which falls back to Compound.
		VisitEnforcedKeyword(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PreVisit phase for BeforeChildrenEnforcedTrusted .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 94, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenEnforcedTrusted(global::Miberia.DB2.Sql.Ast.Db2EnforcedTrusted node, TContext ctx)
	{
		// This falls back to the EnforcedKeyword hook for the same phase.
		BeforeChildrenEnforcedKeyword(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PostVisit phase for AfterChildrenEnforcedTrusted .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 94, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenEnforcedTrusted(global::Miberia.DB2.Sql.Ast.Db2EnforcedTrusted node, TContext ctx)
	{
		// This falls back to the EnforcedKeyword hook for the same phase.
		AfterChildrenEnforcedKeyword(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for EnterNode phase for EnterNodeEnforcedTrusted .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 94, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeEnforcedTrusted(global::Miberia.DB2.Sql.Ast.Db2EnforcedTrusted node, TContext ctx)
	{
		// This falls back to the EnforcedKeyword hook for the same phase.
		EnterNodeEnforcedKeyword(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for ExitNode phase for ExitNodeEnforcedTrusted .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 94, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeEnforcedTrusted(global::Miberia.DB2.Sql.Ast.Db2EnforcedTrusted node, TContext ctx)
	{
		// This falls back to the EnforcedKeyword hook for the same phase.
		ExitNodeEnforcedKeyword(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for Visit phase for VisitLobOption.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 95, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitLobOption(global::Miberia.DB2.Sql.Ast.Db2LobOption node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PreVisit phase for BeforeChildrenLobOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 95, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLobOption(global::Miberia.DB2.Sql.Ast.Db2LobOption node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PostVisit phase for AfterChildrenLobOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 95, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLobOption(global::Miberia.DB2.Sql.Ast.Db2LobOption node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for EnterNode phase for EnterNodeLobOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 95, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLobOption(global::Miberia.DB2.Sql.Ast.Db2LobOption node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for ExitNode phase for ExitNodeLobOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 95, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLobOption(global::Miberia.DB2.Sql.Ast.Db2LobOption node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for Visit phase for VisitTrustedKeyword.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 96, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitTrustedKeyword(global::Miberia.DB2.Sql.Ast.Db2TrustedKeyword node, TContext ctx)
	{
		// Db2TrustedKeyword goes to the Compound hooks, while Db2EnforcedTrusted goes to the
		// EnforcedKeyword hooks.
		VisitCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PreVisit phase for BeforeChildrenTrustedKeyword .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 96, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTrustedKeyword(global::Miberia.DB2.Sql.Ast.Db2TrustedKeyword node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PostVisit phase for AfterChildrenTrustedKeyword .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 96, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTrustedKeyword(global::Miberia.DB2.Sql.Ast.Db2TrustedKeyword node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for EnterNode phase for EnterNodeTrustedKeyword .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 96, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTrustedKeyword(global::Miberia.DB2.Sql.Ast.Db2TrustedKeyword node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for ExitNode phase for ExitNodeTrustedKeyword .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 96, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTrustedKeyword(global::Miberia.DB2.Sql.Ast.Db2TrustedKeyword node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for Visit phase for VisitColumnAttributes.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 97, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitColumnAttributes(global::Miberia.DB2.Sql.Ast.Db2ColumnAttributes node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PreVisit phase for BeforeChildrenColumnAttributes .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 97, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenColumnAttributes(global::Miberia.DB2.Sql.Ast.Db2ColumnAttributes node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PostVisit phase for AfterChildrenColumnAttributes .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 97, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenColumnAttributes(global::Miberia.DB2.Sql.Ast.Db2ColumnAttributes node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for EnterNode phase for EnterNodeColumnAttributes .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 97, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeColumnAttributes(global::Miberia.DB2.Sql.Ast.Db2ColumnAttributes node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for ExitNode phase for ExitNodeColumnAttributes .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 97, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeColumnAttributes(global::Miberia.DB2.Sql.Ast.Db2ColumnAttributes node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for Visit phase for VisitLikeClauseColumnDefaultOption.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 98, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitLikeClauseColumnDefaultOption(global::Miberia.DB2.Sql.Ast.Db2LikeClauseColumnDefaultOption node, TContext ctx)
	{
		// base selects the parent class's hook of the same name, which accepts this node type. The
		// call does not re-enter this method, so it cannot recurse. Overriding this method
		// replaces the parent's handling for the Db2 node.
		base.VisitLikeClauseColumnDefaultOption(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PreVisit phase for BeforeChildrenLikeClauseColumnDefaultOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 98, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLikeClauseColumnDefaultOption(global::Miberia.DB2.Sql.Ast.Db2LikeClauseColumnDefaultOption node, TContext ctx)
	{
		// Same pattern as the Visit hook. The base call goes to the parent's same-named hook and
		// cannot recurse into this override.
		base.BeforeChildrenLikeClauseColumnDefaultOption(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PostVisit phase for AfterChildrenLikeClauseColumnDefaultOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 98, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLikeClauseColumnDefaultOption(global::Miberia.DB2.Sql.Ast.Db2LikeClauseColumnDefaultOption node, TContext ctx)
	{
		// The base call goes to the parent's same-named hook and does not loop back into this
		// method.
		base.AfterChildrenLikeClauseColumnDefaultOption(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for EnterNode phase for EnterNodeLikeClauseColumnDefaultOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 98, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLikeClauseColumnDefaultOption(global::Miberia.DB2.Sql.Ast.Db2LikeClauseColumnDefaultOption node, TContext ctx)
	{
		// The base call goes to the parent's same-named hook and does not loop back into this
		// method.
		base.EnterNodeLikeClauseColumnDefaultOption(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for ExitNode phase for ExitNodeLikeClauseColumnDefaultOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 98, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLikeClauseColumnDefaultOption(global::Miberia.DB2.Sql.Ast.Db2LikeClauseColumnDefaultOption node, TContext ctx)
	{
		// The base call goes to the parent's same-named hook and does not loop back into this
		// method.
		base.ExitNodeLikeClauseColumnDefaultOption(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for Visit phase for VisitLikeClauseIdentityOption.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 99, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitLikeClauseIdentityOption(global::Miberia.DB2.Sql.Ast.Db2LikeClauseIdentityOption node, TContext ctx)
	{
		// base binds to the parent's VisitLikeClauseIdentityOption, which accepts this node type.
		// The call does not re-enter this method.
		base.VisitLikeClauseIdentityOption(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PreVisit phase for BeforeChildrenLikeClauseIdentityOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 99, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLikeClauseIdentityOption(global::Miberia.DB2.Sql.Ast.Db2LikeClauseIdentityOption node, TContext ctx)
	{
		// The base call goes to the parent's same-named hook and cannot recurse into this
		// override.
		base.BeforeChildrenLikeClauseIdentityOption(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PostVisit phase for AfterChildrenLikeClauseIdentityOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 99, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLikeClauseIdentityOption(global::Miberia.DB2.Sql.Ast.Db2LikeClauseIdentityOption node, TContext ctx)
	{
		// The base call goes to the parent's same-named hook and cannot recurse into this
		// override.
		base.AfterChildrenLikeClauseIdentityOption(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for EnterNode phase for EnterNodeLikeClauseIdentityOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 99, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLikeClauseIdentityOption(global::Miberia.DB2.Sql.Ast.Db2LikeClauseIdentityOption node, TContext ctx)
	{
		// The base call goes to the parent's same-named hook and cannot recurse into this
		// override.
		base.EnterNodeLikeClauseIdentityOption(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for ExitNode phase for ExitNodeLikeClauseIdentityOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 99, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLikeClauseIdentityOption(global::Miberia.DB2.Sql.Ast.Db2LikeClauseIdentityOption node, TContext ctx)
	{
		// The base call goes to the parent's same-named hook and cannot recurse into this
		// override.
		base.ExitNodeLikeClauseIdentityOption(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for Visit phase for VisitAppendOption.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 100, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitAppendOption(global::Miberia.DB2.Sql.Ast.Db2AppendOption node, TContext ctx)
	{
		// The call dispatches virtually to VisitCompound. An override of VisitCompound in this
		// class or a subclass is therefore reached for Db2AppendOption nodes, as for the other
		// node kinds in this file that call VisitCompound.
		VisitCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PreVisit phase for BeforeChildrenAppendOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 100, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAppendOption(global::Miberia.DB2.Sql.Ast.Db2AppendOption node, TContext ctx)
	{
		// Like the Visit hook above, this dispatches virtually to BeforeChildrenCompound, so an
		// override of BeforeChildrenCompound also handles Db2AppendOption.
		BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PostVisit phase for AfterChildrenAppendOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 100, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAppendOption(global::Miberia.DB2.Sql.Ast.Db2AppendOption node, TContext ctx)
	{
		// This dispatches virtually to AfterChildrenCompound, so an overridden
		// AfterChildrenCompound sees Db2AppendOption nodes.
		AfterChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for EnterNode phase for EnterNodeAppendOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 100, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAppendOption(global::Miberia.DB2.Sql.Ast.Db2AppendOption node, TContext ctx)
	{
		// This dispatches virtually to EnterNodeCompound, so an overridden
		// EnterNodeCompound sees Db2AppendOption nodes.
		EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for ExitNode phase for ExitNodeAppendOption .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 100, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAppendOption(global::Miberia.DB2.Sql.Ast.Db2AppendOption node, TContext ctx)
	{
		// This dispatches virtually to ExitNodeCompound, so an overridden ExitNodeCompound
		// sees Db2AppendOption nodes.
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for Visit phase for VisitBoundarySpec.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 101, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitBoundarySpec(global::Miberia.DB2.Sql.Ast.Db2BoundarySpec node, TContext ctx)
	{
		// This dispatches virtually to VisitCompound, like the Db2AppendOption hooks.
		VisitCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PreVisit phase for BeforeChildrenBoundarySpec .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 101, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenBoundarySpec(global::Miberia.DB2.Sql.Ast.Db2BoundarySpec node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for PostVisit phase for AfterChildrenBoundarySpec .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 101, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenBoundarySpec(global::Miberia.DB2.Sql.Ast.Db2BoundarySpec node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for EnterNode phase for EnterNodeBoundarySpec .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 101, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeBoundarySpec(global::Miberia.DB2.Sql.Ast.Db2BoundarySpec node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for ExitNode phase for ExitNodeBoundarySpec .
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 101, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeBoundarySpec(global::Miberia.DB2.Sql.Ast.Db2BoundarySpec node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Delegate prepared for Visit phase for VisitCcsidAsciiUnicode.
	/// </summary>
	/// <param name="node">Visited node.</param>
	/// <param name="ctx">Context value.</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 102, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitCcsidAsciiUnicode(global::Miberia.DB2.Sql.Ast.Db2CcsidAsciiUnicode node, TContext ctx)
	{
		// The call dispatches virtually to VisitCompound, so an override of VisitCompound is
		// reached for Db2CcsidAsciiUnicode, as for node kinds such as Db2BoundarySpec.
		VisitCompound(node, ctx);
	}
}
}
