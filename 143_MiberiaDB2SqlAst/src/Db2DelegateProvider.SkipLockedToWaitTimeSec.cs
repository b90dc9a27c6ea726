/*
 * Maps each Db2-specific node type onto the hooks of a more general node kind, with one virtual
 * hook per traversal phase. Every method carries a DelegateRequest attribute that names its phase
 * (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode) and a second number shared by all
 * hooks of one node type. Every body only passes the same node and context on to the same phase of
 * a general kind: select body clause, importing option, compound, SqlStat, diagnostics information
 * or table factor. Because every hook is virtual, a derived provider can override one Db2 node's
 * phase alone, or override a general hook to change every Db2 node forwarding to it. The context
 * is passed through untouched, so any state it carries is shared between the Db2 hook and the
 * general one.
 */
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast;

public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	/// <summary>
	/// Db2SkipLocked is routed to the select body clause hooks, so it gets whatever a provider does
	/// for other select body clauses. The phase in each attribute matches the phase of the method
	/// it calls. Keeping the two aligned matters, because a mismatch would run, for example, exit
	/// handling when the node is entered.
	/// </summary>
	[DelegateRequest(1, 268, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSkipLocked(Db2SkipLocked node, TContext ctx)
	{
		BeforeChildrenSelectBodyClause(node, ctx);
	}
	/// <summary>
	/// None of these methods calls another phase. The order in which BeforeChildren, AfterChildren,
	/// EnterNode and ExitNode fire is decided by whatever invokes the attributed methods, not here.
	/// </summary>
	[DelegateRequest(1, 268, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSkipLocked(Db2SkipLocked node, TContext ctx)
	{
		AfterChildrenSelectBodyClause(node, ctx);
	}
	[DelegateRequest(1, 268, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSkipLocked(Db2SkipLocked node, TContext ctx)
	{
		EnterNodeSelectBodyClause(node, ctx);
	}
	[DelegateRequest(1, 268, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSkipLocked(Db2SkipLocked node, TContext ctx)
	{
		ExitNodeSelectBodyClause(node, ctx);
	}
	/// <summary>
	/// Db2SkipRowsOption is the first of several import options in this file that all forward to
	/// the importing option hooks. Overriding, say, VisitImportingOption in a derived class
	/// therefore changes this option and every other option below that forwards there, unless the
	/// option's own hook is overridden as well.
	/// </summary>
	[DelegateRequest(1, 269, VisitorRequest.Visit)]
	protected virtual void VisitSkipRowsOption(Db2SkipRowsOption node, TContext ctx)
	{
		// The node object is passed on as is, so the general handler still receives the concrete
		// Db2SkipRowsOption at run time and can test its type if it needs option-specific
		// behaviour.
		VisitImportingOption(node, ctx);
	}
	[DelegateRequest(1, 269, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSkipRowsOption(Db2SkipRowsOption node, TContext ctx)
	{
		BeforeChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 269, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSkipRowsOption(Db2SkipRowsOption node, TContext ctx)
	{
		AfterChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 269, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSkipRowsOption(Db2SkipRowsOption node, TContext ctx)
	{
		EnterNodeImportingOption(node, ctx);
	}
	[DelegateRequest(1, 269, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSkipRowsOption(Db2SkipRowsOption node, TContext ctx)
	{
		ExitNodeImportingOption(node, ctx);
	}
	/// <summary>
	/// Same forwarding as the skip rows option. All five phases of Db2SocketBufSizeOption share one
	/// number in their attributes and each calls the same-named importing option phase.
	/// </summary>
	[DelegateRequest(1, 270, VisitorRequest.Visit)]
	protected virtual void VisitSocketBufSizeOption(Db2SocketBufSizeOption node, TContext ctx)
	{
		VisitImportingOption(node, ctx);
	}
	[DelegateRequest(1, 270, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSocketBufSizeOption(Db2SocketBufSizeOption node, TContext ctx)
	{
		BeforeChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 270, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSocketBufSizeOption(Db2SocketBufSizeOption node, TContext ctx)
	{
		AfterChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 270, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSocketBufSizeOption(Db2SocketBufSizeOption node, TContext ctx)
	{
		EnterNodeImportingOption(node, ctx);
	}
	[DelegateRequest(1, 270, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSocketBufSizeOption(Db2SocketBufSizeOption node, TContext ctx)
	{
		ExitNodeImportingOption(node, ctx);
	}
	/// <summary>
	/// Db2SpecificContinueValue is treated as a generic compound node. That is the same kind used
	/// below for the table function expression, the typed table option and the wait time node.
	/// </summary>
	[DelegateRequest(1, 271, VisitorRequest.Visit)]
	protected virtual void VisitSpecificContinueValue(Db2SpecificContinueValue node, TContext ctx)
	{
		// Overriding VisitCompound affects this node together with every other node that forwards
		// to the compound hooks, so a change meant for one of them belongs in its own override
		// instead.
		VisitCompound(node, ctx);
	}
	[DelegateRequest(1, 271, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSpecificContinueValue(Db2SpecificContinueValue node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 271, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSpecificContinueValue(Db2SpecificContinueValue node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 271, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSpecificContinueValue(Db2SpecificContinueValue node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(1, 271, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSpecificContinueValue(Db2SpecificContinueValue node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Db2Stat is handed to the SqlStat overloads rather than to a Db2-specific intermediate kind,
	/// so statement handling written against SqlStat also covers it.
	/// </summary>
	[DelegateRequest(1, 272, VisitorRequest.Visit)]
	protected virtual void VisitStat(Db2Stat node, TContext ctx)
	{
		// The cast to SqlStat is what selects the SqlStat overload. Without it, overload
		// resolution would pick this method again, because its Db2Stat parameter matches the
		// argument exactly, and the call would recurse until the stack overflows.
		VisitStat((SqlStat)node, ctx);
	}
	[DelegateRequest(1, 272, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenStat(Db2Stat node, TContext ctx)
	{
		// Cast for the same reason as in VisitStat. Each of the five Stat phases must call its own
		// SqlStat counterpart, never its Db2Stat self.
		BeforeChildrenStat((SqlStat)node, ctx);
	}
	[DelegateRequest(1, 272, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenStat(Db2Stat node, TContext ctx)
	{
		AfterChildrenStat((SqlStat)node, ctx);
	}
	[DelegateRequest(1, 272, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeStat(Db2Stat node, TContext ctx)
	{
		EnterNodeStat((SqlStat)node, ctx);
	}
	[DelegateRequest(1, 272, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeStat(Db2Stat node, TContext ctx)
	{
		ExitNodeStat((SqlStat)node, ctx);
	}
	/// <summary>
	/// Statement information items share the diagnostics information hooks, so code that reacts to
	/// diagnostics items in general also runs for them.
	/// </summary>
	[DelegateRequest(1, 273, VisitorRequest.Visit)]
	protected virtual void VisitStatementInformation(Db2StatementInformation node, TContext ctx)
	{
		// As with the other forwards, the base hook sees the same node instance, so anything it
		// records in the context is attributed to this Db2StatementInformation node.
		VisitDiagnosticsInformation(node, ctx);
	}
	[DelegateRequest(1, 273, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenStatementInformation(Db2StatementInformation node, TContext ctx)
	{
		BeforeChildrenDiagnosticsInformation(node, ctx);
	}
	[DelegateRequest(1, 273, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenStatementInformation(Db2StatementInformation node, TContext ctx)
	{
		AfterChildrenDiagnosticsInformation(node, ctx);
	}
	[DelegateRequest(1, 273, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeStatementInformation(Db2StatementInformation node, TContext ctx)
	{
		EnterNodeDiagnosticsInformation(node, ctx);
	}
	[DelegateRequest(1, 273, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeStatementInformation(Db2StatementInformation node, TContext ctx)
	{
		ExitNodeDiagnosticsInformation(node, ctx);
	}
	/// <summary>
	/// Db2StrictNumericOption is another import option and gets exactly the importing option
	/// behaviour in all five phases.
	/// </summary>
	[DelegateRequest(1, 274, VisitorRequest.Visit)]
	protected virtual void VisitStrictNumericOption(Db2StrictNumericOption node, TContext ctx)
	{
		VisitImportingOption(node, ctx);
	}
	[DelegateRequest(1, 274, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenStrictNumericOption(Db2StrictNumericOption node, TContext ctx)
	{
		BeforeChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 274, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenStrictNumericOption(Db2StrictNumericOption node, TContext ctx)
	{
		AfterChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 274, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeStrictNumericOption(Db2StrictNumericOption node, TContext ctx)
	{
		EnterNodeImportingOption(node, ctx);
	}
	[DelegateRequest(1, 274, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeStrictNumericOption(Db2StrictNumericOption node, TContext ctx)
	{
		ExitNodeImportingOption(node, ctx);
	}
	/// <summary>
	/// Db2TableFunctionExpr goes to the compound hooks, while Db2TableFunctionReference just below
	/// goes to the table factor hooks. Code that handles table factors therefore sees the reference
	/// but not this expression.
	/// </summary>
	[DelegateRequest(1, 275, VisitorRequest.Visit)]
	protected virtual void VisitTableFunctionExpr(Db2TableFunctionExpr node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	[DelegateRequest(1, 275, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTableFunctionExpr(Db2TableFunctionExpr node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 275, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTableFunctionExpr(Db2TableFunctionExpr node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 275, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTableFunctionExpr(Db2TableFunctionExpr node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(1, 275, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTableFunctionExpr(Db2TableFunctionExpr node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// A table function reference is handled as a table factor, so it reaches the same hooks as the
	/// other table factor nodes handled by this provider.
	/// </summary>
	[DelegateRequest(1, 276, VisitorRequest.Visit)]
	protected virtual void VisitTableFunctionReference(Db2TableFunctionReference node, TContext ctx)
	{
		// Forwarding the node unchanged keeps its full Db2 type available to the table factor
		// hook.
		VisitTableFactor(node, ctx);
	}
	[DelegateRequest(1, 276, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTableFunctionReference(Db2TableFunctionReference node, TContext ctx)
	{
		BeforeChildrenTableFactor(node, ctx);
	}
	[DelegateRequest(1, 276, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTableFunctionReference(Db2TableFunctionReference node, TContext ctx)
	{
		AfterChildrenTableFactor(node, ctx);
	}
	[DelegateRequest(1, 276, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTableFunctionReference(Db2TableFunctionReference node, TContext ctx)
	{
		EnterNodeTableFactor(node, ctx);
	}
	[DelegateRequest(1, 276, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTableFunctionReference(Db2TableFunctionReference node, TContext ctx)
	{
		ExitNodeTableFactor(node, ctx);
	}
	/// <summary>
	/// The time delimiter option is routed like the other import options, and each phase maps to
	/// the importing option phase of the same name.
	/// </summary>
	[DelegateRequest(1, 277, VisitorRequest.Visit)]
	protected virtual void VisitTimeDelimOption(Db2TimeDelimOption node, TContext ctx)
	{
		VisitImportingOption(node, ctx);
	}
	[DelegateRequest(1, 277, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTimeDelimOption(Db2TimeDelimOption node, TContext ctx)
	{
		BeforeChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 277, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTimeDelimOption(Db2TimeDelimOption node, TContext ctx)
	{
		AfterChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 277, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTimeDelimOption(Db2TimeDelimOption node, TContext ctx)
	{
		EnterNodeImportingOption(node, ctx);
	}
	[DelegateRequest(1, 277, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTimeDelimOption(Db2TimeDelimOption node, TContext ctx)
	{
		ExitNodeImportingOption(node, ctx);
	}
	/// <summary>
	/// Db2TimeFormatOption forwards exactly like the time delimiter option above it.
	/// </summary>
	[DelegateRequest(1, 278, VisitorRequest.Visit)]
	protected virtual void VisitTimeFormatOption(Db2TimeFormatOption node, TContext ctx)
	{
		VisitImportingOption(node, ctx);
	}
	[DelegateRequest(1, 278, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTimeFormatOption(Db2TimeFormatOption node, TContext ctx)
	{
		BeforeChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 278, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTimeFormatOption(Db2TimeFormatOption node, TContext ctx)
	{
		AfterChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 278, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTimeFormatOption(Db2TimeFormatOption node, TContext ctx)
	{
		EnterNodeImportingOption(node, ctx);
	}
	[DelegateRequest(1, 278, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTimeFormatOption(Db2TimeFormatOption node, TContext ctx)
	{
		ExitNodeImportingOption(node, ctx);
	}
	/// <summary>
	/// The combined option type is used with its name as declared. Its five hooks forward to the
	/// importing option hooks like the other options.
	/// </summary>
	[DelegateRequest(1, 279, VisitorRequest.Visit)]
	protected virtual void VisitTimeRoundNanosOrTimeExtraZerosOption(Db2TimeRoundNanosOrTimeExtraZerosOption node, TContext ctx)
	{
		VisitImportingOption(node, ctx);
	}
	[DelegateRequest(1, 279, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTimeRoundNanosOrTimeExtraZerosOption(Db2TimeRoundNanosOrTimeExtraZerosOption node, TContext ctx)
	{
		BeforeChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 279, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTimeRoundNanosOrTimeExtraZerosOption(Db2TimeRoundNanosOrTimeExtraZerosOption node, TContext ctx)
	{
		AfterChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 279, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTimeRoundNanosOrTimeExtraZerosOption(Db2TimeRoundNanosOrTimeExtraZerosOption node, TContext ctx)
	{
		EnterNodeImportingOption(node, ctx);
	}
	[DelegateRequest(1, 279, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTimeRoundNanosOrTimeExtraZerosOption(Db2TimeRoundNanosOrTimeExtraZerosOption node, TContext ctx)
	{
		ExitNodeImportingOption(node, ctx);
	}
	/// <summary>
	/// Db2TimestampFormatOption follows the same importing option routing, so a provider that
	/// formats all import options in one place covers it without extra code.
	/// </summary>
	[DelegateRequest(1, 280, VisitorRequest.Visit)]
	protected virtual void VisitTimestampFormatOption(Db2TimestampFormatOption node, TContext ctx)
	{
		VisitImportingOption(node, ctx);
	}
	[DelegateRequest(1, 280, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTimestampFormatOption(Db2TimestampFormatOption node, TContext ctx)
	{
		BeforeChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 280, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTimestampFormatOption(Db2TimestampFormatOption node, TContext ctx)
	{
		AfterChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 280, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTimestampFormatOption(Db2TimestampFormatOption node, TContext ctx)
	{
		EnterNodeImportingOption(node, ctx);
	}
	[DelegateRequest(1, 280, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTimestampFormatOption(Db2TimestampFormatOption node, TContext ctx)
	{
		ExitNodeImportingOption(node, ctx);
	}
	/// <summary>
	/// Db2TrimBlanksOption is another import option with the standard five forwards.
	/// </summary>
	[DelegateRequest(1, 281, VisitorRequest.Visit)]
	protected virtual void VisitTrimBlanksOption(Db2TrimBlanksOption node, TContext ctx)
	{
		VisitImportingOption(node, ctx);
	}
	[DelegateRequest(1, 281, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTrimBlanksOption(Db2TrimBlanksOption node, TContext ctx)
	{
		BeforeChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 281, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTrimBlanksOption(Db2TrimBlanksOption node, TContext ctx)
	{
		AfterChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 281, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTrimBlanksOption(Db2TrimBlanksOption node, TContext ctx)
	{
		EnterNodeImportingOption(node, ctx);
	}
	[DelegateRequest(1, 281, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTrimBlanksOption(Db2TrimBlanksOption node, TContext ctx)
	{
		ExitNodeImportingOption(node, ctx);
	}
	/// <summary>
	/// The type name is used exactly as declared. All five hooks of this option forward to the
	/// importing option hooks.
	/// </summary>
	[DelegateRequest(1, 282, VisitorRequest.Visit)]
	protected virtual void VisitTruncStringTrucateStringOption(Db2TruncStringTrucateStringOption node, TContext ctx)
	{
		VisitImportingOption(node, ctx);
	}
	[DelegateRequest(1, 282, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTruncStringTrucateStringOption(Db2TruncStringTrucateStringOption node, TContext ctx)
	{
		BeforeChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 282, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTruncStringTrucateStringOption(Db2TruncStringTrucateStringOption node, TContext ctx)
	{
		AfterChildrenImportingOption(node, ctx);
	}
	[DelegateRequest(1, 282, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTruncStringTrucateStringOption(Db2TruncStringTrucateStringOption node, TContext ctx)
	{
		EnterNodeImportingOption(node, ctx);
	}
	[DelegateRequest(1, 282, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTruncStringTrucateStringOption(Db2TruncStringTrucateStringOption node, TContext ctx)
	{
		ExitNodeImportingOption(node, ctx);
	}
	/// <summary>
	/// Despite its name, this option is routed to the compound hooks, not the importing option
	/// hooks. Overrides of the importing option handlers therefore do not reach
	/// Db2TypedTableOption.
	/// </summary>
	[DelegateRequest(1, 283, VisitorRequest.Visit)]
	protected virtual void VisitTypedTableOption(Db2TypedTableOption node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	[DelegateRequest(1, 283, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTypedTableOption(Db2TypedTableOption node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 283, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTypedTableOption(Db2TypedTableOption node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 283, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTypedTableOption(Db2TypedTableOption node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(1, 283, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTypedTableOption(Db2TypedTableOption node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Db2WaitForOutcome shares the select body clause hooks with Db2SkipLocked, so both respond to
	/// an override of those hooks in the same way.
	/// </summary>
	[DelegateRequest(1, 284, VisitorRequest.Visit)]
	protected virtual void VisitWaitForOutcome(Db2WaitForOutcome node, TContext ctx)
	{
		// Calls the clause-level hook with the same context, so state set while visiting other
		// select body clauses is visible here.
		VisitSelectBodyClause(node, ctx);
	}
	[DelegateRequest(1, 284, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWaitForOutcome(Db2WaitForOutcome node, TContext ctx)
	{
		BeforeChildrenSelectBodyClause(node, ctx);
	}
	[DelegateRequest(1, 284, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWaitForOutcome(Db2WaitForOutcome node, TContext ctx)
	{
		AfterChildrenSelectBodyClause(node, ctx);
	}
	[DelegateRequest(1, 284, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWaitForOutcome(Db2WaitForOutcome node, TContext ctx)
	{
		EnterNodeSelectBodyClause(node, ctx);
	}
	[DelegateRequest(1, 284, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWaitForOutcome(Db2WaitForOutcome node, TContext ctx)
	{
		ExitNodeSelectBodyClause(node, ctx);
	}
	/// <summary>
	/// Db2WaitTimeSec is treated as a compound node. Its Visit and BeforeChildren hooks forward to
	/// the matching compound phases.
	/// </summary>
	[DelegateRequest(1, 285, VisitorRequest.Visit)]
	protected virtual void VisitWaitTimeSec(Db2WaitTimeSec node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	/// <summary>
	/// Like every other hook here, this only delegates. Overriding it replaces the compound
	/// behaviour for this node type alone.
	/// </summary>
	[DelegateRequest(1, 285, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWaitTimeSec(Db2WaitTimeSec node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
}
