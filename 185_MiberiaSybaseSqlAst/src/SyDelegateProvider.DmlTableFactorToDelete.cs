/*
 * Provides walk-only visitor hooks for Sybase-specific syntax-tree nodes. Each hook is tagged with
 * a DelegateRequest attribute that gives a pair of numbers and one VisitorRequest kind. Each hook
 * does nothing but forward the node and context to the matching-phase hook of a more general node
 * kind: compound, atom, statement, join type, table factor, table version name, DML table factor
 * or delete. A subclass that overrides one of these hooks can call base to keep that general
 * handling, or skip the call to replace it. No state is kept here; everything a walk needs travels
 * in the TContext argument.
 */
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Sybase.Sql.Ast
{
	/// <summary>
	/// A base visitor without any user actions. Its purpose is just to perform
	/// a complete walk on the tree.
	/// </summary>
	public abstract partial class SyDelegateProvider<TContext>: TSqlDelegateProvider<TContext>
	{
		#region Dml
    /// <summary>
    /// Every hook in a region shares the same second attribute number and differs only in the
    /// VisitorRequest kind. Keep that pairing intact when adding a hook for this node kind. This
    /// one forwards to the inherited AfterChildren hook for DML table factors.
    /// </summary>
    [DelegateRequest(2, 34, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDmlTableFactor(SyDmlTableFactor node, TContext ctx)
    {
        // The base qualifier binds this call to the inherited method rather than to this overload.
        // Otherwise a call with an SyDmlTableFactor argument could resolve back to this method and
        // recurse without end.
        base.AfterChildrenDmlTableFactor(node, ctx);
    }

    /// <summary>
    /// Same forwarding pattern for the EnterNode phase.
    /// </summary>
    [DelegateRequest(2, 34, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDmlTableFactor(SyDmlTableFactor node, TContext ctx)
    {
        base.EnterNodeDmlTableFactor(node, ctx);
    }

    /// <summary>
    /// Same forwarding pattern for the ExitNode phase.
    /// </summary>
    [DelegateRequest(2, 34, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDmlTableFactor(SyDmlTableFactor node, TContext ctx)
    {
        base.ExitNodeDmlTableFactor(node, ctx);
    }
		#endregion
    
		#region ForceIndex
    /// <summary>
    /// A force-index node gets no handling of its own. Every phase is handed to the generic
    /// compound-node hook of the same phase.
    /// </summary>
    [DelegateRequest(2, 35, VisitorRequest.Visit)]
    protected virtual void VisitForceIndex(SyForceIndex node, TContext ctx)
    {
        // This call has no base qualifier, so it dispatches virtually. If a subclass overrides
        // VisitCompound, force-index nodes reach that override. The base-qualified calls in other
        // regions always reach TSqlDelegateProvider's version instead.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Same pattern for BeforeChildren. The unqualified call means subclass overrides of
    /// BeforeChildrenCompound also see force-index nodes.
    /// </summary>
    [DelegateRequest(2, 35, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForceIndex(SyForceIndex node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 35, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForceIndex(SyForceIndex node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 35, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForceIndex(SyForceIndex node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 35, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForceIndex(SyForceIndex node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
		#endregion

		#region KeyJoin
    /// <summary>
    /// A key join is treated as a join type for every phase, so anything the base does for join
    /// types also runs for it.
    /// </summary>
    [DelegateRequest(2, 36, VisitorRequest.Visit)]
    protected virtual void VisitKeyJoin(SyKeyJoin node, TContext ctx)
    {
        // This call is base-qualified, so it reaches TSqlDelegateProvider's VisitJoinType even
        // when a subclass overrides that method.
        base.VisitJoinType(node, ctx);
    }

    [DelegateRequest(2, 36, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKeyJoin(SyKeyJoin node, TContext ctx)
    {
        base.BeforeChildrenJoinType(node, ctx);
    }

    [DelegateRequest(2, 36, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKeyJoin(SyKeyJoin node, TContext ctx)
    {
        base.AfterChildrenJoinType(node, ctx);
    }

    [DelegateRequest(2, 36, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKeyJoin(SyKeyJoin node, TContext ctx)
    {
        base.EnterNodeJoinType(node, ctx);
    }

    [DelegateRequest(2, 36, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKeyJoin(SyKeyJoin node, TContext ctx)
    {
        base.ExitNodeJoinType(node, ctx);
    }
		#endregion
		
		#region None table version name
    /// <summary>
    /// This kind of table version name is routed to the general table-version-name hooks for every
    /// phase.
    /// </summary>
    [DelegateRequest(2, 37, VisitorRequest.Visit)]
    protected virtual void VisitNoneTableVersionName(SyNoneTableVersionName node, TContext ctx)
    {
        // This call is unqualified and dispatches virtually. An override of VisitTableVersionName
        // anywhere in the hierarchy receives this node too.
        VisitTableVersionName(node, ctx);
    }

    [DelegateRequest(2, 37, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNoneTableVersionName(SyNoneTableVersionName node, TContext ctx)
    {
        BeforeChildrenTableVersionName(node, ctx);
    }

    [DelegateRequest(2, 37, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNoneTableVersionName(SyNoneTableVersionName node, TContext ctx)
    {
        AfterChildrenTableVersionName(node, ctx);
    }

    [DelegateRequest(2, 37, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNoneTableVersionName(SyNoneTableVersionName node, TContext ctx)
    {
        EnterNodeTableVersionName(node, ctx);
    }

    [DelegateRequest(2, 37, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNoneTableVersionName(SyNoneTableVersionName node, TContext ctx)
    {
        ExitNodeTableVersionName(node, ctx);
    }
		#endregion
		
		#region Old final table version name
    /// <summary>
    /// This is a second table-version-name variant with its own attribute number. It shares the
    /// same general hooks, so overriding one of them affects both variants.
    /// </summary>
    [DelegateRequest(2, 38, VisitorRequest.Visit)]
    protected virtual void VisitOldFinalTableVersionName(SyOldFinalTableVersionName node, TContext ctx)
    {
        VisitTableVersionName(node, ctx);
    }

    [DelegateRequest(2, 38, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOldFinalTableVersionName(SyOldFinalTableVersionName node, TContext ctx)
    {
        BeforeChildrenTableVersionName(node, ctx);
    }

    [DelegateRequest(2, 38, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOldFinalTableVersionName(SyOldFinalTableVersionName node, TContext ctx)
    {
        AfterChildrenTableVersionName(node, ctx);
    }

    [DelegateRequest(2, 38, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOldFinalTableVersionName(SyOldFinalTableVersionName node, TContext ctx)
    {
        EnterNodeTableVersionName(node, ctx);
    }

    [DelegateRequest(2, 38, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOldFinalTableVersionName(SyOldFinalTableVersionName node, TContext ctx)
    {
        ExitNodeTableVersionName(node, ctx);
    }
		#endregion
		
		#region Open string table factor
    /// <summary>
    /// An open-string table factor is handled like any table factor from the inherited provider.
    /// </summary>
    [DelegateRequest(2, 39, VisitorRequest.Visit)]
    protected virtual void VisitOpenStringTableFactor(SyOpenStringTableFactor node, TContext ctx)
    {
        // This call is base-qualified, so subclass overrides of VisitTableFactor are bypassed for
        // this node kind.
        base.VisitTableFactor(node, ctx);
    }

    [DelegateRequest(2, 39, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOpenStringTableFactor(SyOpenStringTableFactor node, TContext ctx)
    {
        base.BeforeChildrenTableFactor(node, ctx);
    }

    [DelegateRequest(2, 39, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOpenStringTableFactor(SyOpenStringTableFactor node, TContext ctx)
    {
        base.AfterChildrenTableFactor(node, ctx);
    }

    [DelegateRequest(2, 39, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOpenStringTableFactor(SyOpenStringTableFactor node, TContext ctx)
    {
        base.EnterNodeTableFactor(node, ctx);
    }

    [DelegateRequest(2, 39, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOpenStringTableFactor(SyOpenStringTableFactor node, TContext ctx)
    {
        base.ExitNodeTableFactor(node, ctx);
    }
		#endregion
		
		#region Scanning option
    /// <summary>
    /// A scanning option is handled as a compound node.
    /// </summary>
    [DelegateRequest(2, 40, VisitorRequest.Visit)]
    protected virtual void VisitScanningOption(SyScanningOption node, TContext ctx)
    {
        // Unlike the force-index and message regions, these calls use base. Subclass overrides of
        // the compound hooks therefore do not see scanning-option nodes through this path.
        base.VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 40, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenScanningOption(SyScanningOption node, TContext ctx)
    {
        base.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 40, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenScanningOption(SyScanningOption node, TContext ctx)
    {
        base.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 40, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeScanningOption(SyScanningOption node, TContext ctx)
    {
        base.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 40, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeScanningOption(SyScanningOption node, TContext ctx)
    {
        base.ExitNodeCompound(node, ctx);
    }
		#endregion

		#region Keyword
    /// <summary>
    /// A keyword is handled as an atom, a node the inherited walk treats without compound handling.
    /// Its attribute number sits apart from the neighbouring regions, so do not assume the numbers
    /// are consecutive across this file.
    /// </summary>
    [DelegateRequest(2, 69, VisitorRequest.Visit)]
    protected virtual void VisitKeyword(SyKeyword node, TContext ctx)
    {
    	// This call is base-qualified and always reaches the inherited VisitAtom.
    	base.VisitAtom(node, ctx);
    }

    [DelegateRequest(2, 69, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKeyword(SyKeyword node, TContext ctx)
    {
    	base.BeforeChildrenAtom(node, ctx);
    }

    [DelegateRequest(2, 69, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKeyword(SyKeyword node, TContext ctx)
    {
    	base.AfterChildrenAtom(node, ctx);
    }

    [DelegateRequest(2, 69, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKeyword(SyKeyword node, TContext ctx)
    {
    	base.EnterNodeAtom(node, ctx);
    }

    [DelegateRequest(2, 69, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKeyword(SyKeyword node, TContext ctx)
    {
    	base.ExitNodeAtom(node, ctx);
    }
		#endregion
		#region Message client destination
    /// <summary>
    /// This is the first of six message-related node kinds, numbered consecutively in the
    /// attributes. Each one forwards all five phases to the compound hooks through unqualified,
    /// virtually dispatched calls.
    /// </summary>
    [DelegateRequest(2, 41, VisitorRequest.Visit)]
    protected virtual void VisitMessageClientDestination(SyMessageClientDestination node, TContext ctx)
    {
        // Because this call is unqualified, one VisitCompound override in a subclass can handle
        // all six message-related node kinds at once.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 41, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMessageClientDestination(SyMessageClientDestination node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 41, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMessageClientDestination(SyMessageClientDestination node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 41, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMessageClientDestination(SyMessageClientDestination node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 41, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMessageClientDestination(SyMessageClientDestination node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
		#endregion
    
		#region Message client type
    /// <summary>
    /// Message client type follows the same compound forwarding as the other message-related nodes.
    /// </summary>
    [DelegateRequest(2, 42, VisitorRequest.Visit)]
    protected virtual void VisitMessageClientType(SyMessageClientType node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 42, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMessageClientType(SyMessageClientType node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 42, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMessageClientType(SyMessageClientType node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 42, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMessageClientType(SyMessageClientType node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 42, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMessageClientType(SyMessageClientType node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
		#endregion
    
		#region Message console destination
    /// <summary>
    /// Message console destination follows the same compound forwarding.
    /// </summary>
    [DelegateRequest(2, 43, VisitorRequest.Visit)]
    protected virtual void VisitMessageConsoleDestination(SyMessageConsoleDestination node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 43, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMessageConsoleDestination(SyMessageConsoleDestination node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 43, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMessageConsoleDestination(SyMessageConsoleDestination node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 43, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMessageConsoleDestination(SyMessageConsoleDestination node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 43, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMessageConsoleDestination(SyMessageConsoleDestination node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
		#endregion
    
		#region Message debug only
    /// <summary>
    /// The debug-only flag of a message is walked as a compound node, like its sibling message
    /// nodes.
    /// </summary>
    [DelegateRequest(2, 44, VisitorRequest.Visit)]
    protected virtual void VisitMessageDebugOnly(SyMessageDebugOnly node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 44, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMessageDebugOnly(SyMessageDebugOnly node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 44, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMessageDebugOnly(SyMessageDebugOnly node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 44, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMessageDebugOnly(SyMessageDebugOnly node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 44, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMessageDebugOnly(SyMessageDebugOnly node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
		#endregion
    
		#region Message destination
    /// <summary>
    /// Message destination follows the same compound forwarding.
    /// </summary>
    [DelegateRequest(2, 45, VisitorRequest.Visit)]
    protected virtual void VisitMessageDestination(SyMessageDestination node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 45, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMessageDestination(SyMessageDestination node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 45, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMessageDestination(SyMessageDestination node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 45, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMessageDestination(SyMessageDestination node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 45, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMessageDestination(SyMessageDestination node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
		#endregion
    
		#region Message log destination
    /// <summary>
    /// Message log destination follows the same compound forwarding.
    /// </summary>
    [DelegateRequest(2, 46, VisitorRequest.Visit)]
    protected virtual void VisitMessageLogDestination(SyMessageLogDestination node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 46, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMessageLogDestination(SyMessageLogDestination node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 46, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMessageLogDestination(SyMessageLogDestination node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 46, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMessageLogDestination(SyMessageLogDestination node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 46, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMessageLogDestination(SyMessageLogDestination node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
		#endregion
    
		#region Message statement
    /// <summary>
    /// A message statement is handled as a statement, not a compound, so statement-level hooks in
    /// the inherited provider run for it.
    /// </summary>
    [DelegateRequest(2, 47, VisitorRequest.Visit)]
    protected virtual void VisitMessageStatement(SyMessageStatement node, TContext ctx)
    {
        // This call is base-qualified, so it reaches TSqlDelegateProvider's VisitStat even when a
        // subclass overrides that method.
        base.VisitStat(node, ctx);
    }

    [DelegateRequest(2, 47, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMessageStatement(SyMessageStatement node, TContext ctx)
    {
        base.BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(2, 47, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMessageStatement(SyMessageStatement node, TContext ctx)
    {
        base.AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(2, 47, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMessageStatement(SyMessageStatement node, TContext ctx)
    {
        base.EnterNodeStat(node, ctx);
    }

    [DelegateRequest(2, 47, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMessageStatement(SyMessageStatement node, TContext ctx)
    {
        base.ExitNodeStat(node, ctx);
    }
		#endregion
    
		#region Comment on foreign key
    /// <summary>
    /// A comment-on-foreign-key node is walked as a compound through unqualified calls, so subclass
    /// compound overrides receive it.
    /// </summary>
    [DelegateRequest(2, 48, VisitorRequest.Visit)]
    protected virtual void VisitCommentOnForeignKey(SyCommentOnForeignKey node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 48, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommentOnForeignKey(SyCommentOnForeignKey node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 48, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommentOnForeignKey(SyCommentOnForeignKey node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 48, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommentOnForeignKey(SyCommentOnForeignKey node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 48, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommentOnForeignKey(SyCommentOnForeignKey node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
		#endregion
		
		#region Delete
    /// <summary>
    /// The Sybase delete node reuses the inherited delete handling for the three phases declared
    /// here.
    /// </summary>
    [DelegateRequest(2, 49, VisitorRequest.Visit)]
    protected virtual void VisitDelete(SyDelete node, TContext ctx)
    {
        // The base qualifier matters here because this method shares its name with the inherited
        // one. Without it, a call passing an SyDelete could bind to this same overload and
        // recurse.
        base.VisitDelete(node, ctx);
    }

    /// <summary>
    /// Same inherited-delete forwarding for the BeforeChildren phase.
    /// </summary>
    [DelegateRequest(2, 49, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelete(SyDelete node, TContext ctx)
    {
        base.BeforeChildrenDelete(node, ctx);
    }

    /// <summary>
    /// Same inherited-delete forwarding for the AfterChildren phase.
    /// </summary>
    [DelegateRequest(2, 49, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelete(SyDelete node, TContext ctx)
    {
        base.AfterChildrenDelete(node, ctx);
    }
		#endregion
	}
}
