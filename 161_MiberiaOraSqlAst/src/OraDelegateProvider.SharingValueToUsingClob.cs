/*
 * Routes visitor requests for Oracle-specific syntax-tree nodes to the handlers of a more general
 * node kind, so these node types get that kind's behavior unless a subclass overrides them. Each
 * method carries a DelegateRequest attribute with a number shared by every handler of one node
 * type and the VisitorRequest stage it serves, and it forwards to the general handler for that
 * same stage. Eleven of the eighteen node types here fall back to the Compound handlers. The rest
 * fall back to the SharingOption, TableElement, Clause, TableCompressionOption, TableScope or
 * Unique handlers. The ctx argument is passed along unchanged, so any state the visitor keeps in
 * it reaches the general handler directly.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.Ora.Sql.Ast
{
	[DelegateProviderRootAttribute(1, 1328)]
	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		//
		//	Delegate methods providing "Animator" behavior for "OraSharingExtendedData"
		//
		
		[DelegateRequest(316, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSharingExtendedData(OraSharingExtendedData node, TContext ctx)
		{
			// Forwards to the sharing-option handler for the same stage. Overriding
			// AfterChildrenSharingOption therefore also changes this node's behavior, unless this
			// method is overridden too.
			this.AfterChildrenSharingOption(node, ctx);
		}
		
		/// <summary>
		/// The number 316 is shared by the three handlers of OraSharingExtendedData in this file.
		/// The second argument selects the visitor stage the method answers.
		/// </summary>
		[DelegateRequest(316, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSharingExtendedData(OraSharingExtendedData node, TContext ctx)
		{
			// Stage is mapped one-to-one: EnterNode goes to EnterNode, never to another stage of
			// the general handler.
			this.EnterNodeSharingOption(node, ctx);
		}
		
		/// <summary>
		/// An override that does not call the base method skips ExitNodeSharingOption entirely for
		/// this node type.
		/// </summary>
		[DelegateRequest(316, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSharingExtendedData(OraSharingExtendedData node, TContext ctx)
		{
			// Same forwarding pattern as the other stages of this node, so sharing-extended data
			// exits exactly as a plain sharing option would.
			this.ExitNodeSharingOption(node, ctx);
		}
		
		//
		//	Delegate methods providing "Animator" behavior for "OraSharingValue"
		//
		[DelegateRequest(317, VisitorRequest.Visit)]
		protected virtual void VisitSharingValue(OraSharingValue node, TContext ctx)
		{
			// OraSharingValue shares the sharing-option handlers with OraSharingExtendedData, so
			// both node types behave identically unless one of them is overridden.
			this.VisitSharingOption(node, ctx);
		}
		
		/// <summary>
		/// The number changes to 317 here. That is how these handlers are kept apart from those of
		/// OraSharingExtendedData, which use 316.
		/// </summary>
		[DelegateRequest(317, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSharingValue(OraSharingValue node, TContext ctx)
		{
			// Runs the general before-children step. The node is accepted by
			// BeforeChildrenSharingOption without a cast.
			this.BeforeChildrenSharingOption(node, ctx);
		}
		
		[DelegateRequest(317, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSharingValue(OraSharingValue node, TContext ctx)
		{
			// Mirrors BeforeChildrenSharingValue, forwarding the matching after-children stage.
			this.AfterChildrenSharingOption(node, ctx);
		}
		
		[DelegateRequest(317, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSharingValue(OraSharingValue node, TContext ctx)
		{
			// Enter and exit handlers of this node both forward, so any pairing of work between
			// entering and leaving is decided by the sharing-option handlers.
			this.EnterNodeSharingOption(node, ctx);
		}
		
		[DelegateRequest(317, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSharingValue(OraSharingValue node, TContext ctx)
		{
			// Closes the set of five stages for OraSharingValue.
			this.ExitNodeSharingOption(node, ctx);
		}
		
		//
		//	Delegate methods providing "Animator" behavior for "OraSortColumnOption"
		//
		
		[DelegateRequest(318, VisitorRequest.Visit)]
		protected virtual void VisitSortColumnOption(OraSortColumnOption node, TContext ctx)
		{
			// Delegates to the generic compound visit; the node is passed without a cast.
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequest(318, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSortColumnOption(OraSortColumnOption node, TContext ctx)
		{
			// Uses the compound before-children step, keyed by 318 like the other handlers of this
			// node.
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(318, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSortColumnOption(OraSortColumnOption node, TContext ctx)
		{
			// Compound after-children step for sort column options.
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(318, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSortColumnOption(OraSortColumnOption node, TContext ctx)
		{
			// Enter stage forwarded to the compound handler.
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(318, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSortColumnOption(OraSortColumnOption node, TContext ctx)
		{
			// Exit stage forwarded to the compound handler.
			this.ExitNodeCompound(node, ctx);
		}
		
		//
		//	Delegate methods providing "Animator" behavior for "OraStoreAsObjectOrFile"
		//
		
		[DelegateRequest(319, VisitorRequest.Visit)]
		protected virtual void VisitStoreAsObjectOrFile(OraStoreAsObjectOrFile node, TContext ctx)
		{
			// Treated as a plain compound: no behavior specific to this node type is added.
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequest(319, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStoreAsObjectOrFile(OraStoreAsObjectOrFile node, TContext ctx)
		{
			// Before-children work comes from the compound handler.
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(319, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStoreAsObjectOrFile(OraStoreAsObjectOrFile node, TContext ctx)
		{
			// After-children work comes from the compound handler.
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(319, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStoreAsObjectOrFile(OraStoreAsObjectOrFile node, TContext ctx)
		{
			// Enter stage forwarded unchanged.
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(319, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStoreAsObjectOrFile(OraStoreAsObjectOrFile node, TContext ctx)
		{
			// Exit stage forwarded unchanged.
			this.ExitNodeCompound(node, ctx);
		}
		
		//
		//	Delegate methods providing "Animator" behavior for "OraSubstitutableColumnClause"
		//
		
		[DelegateRequest(320, VisitorRequest.Visit)]
		protected virtual void VisitSubstitutableColumnClause(OraSubstitutableColumnClause node, TContext ctx)
		{
			// OraSubstitutableColumnClause is handled like a compound, not like a clause, despite
			// the OraTableCompression handlers below using the Clause family.
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequest(320, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSubstitutableColumnClause(OraSubstitutableColumnClause node, TContext ctx)
		{
			// Compound before-children step.
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(320, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSubstitutableColumnClause(OraSubstitutableColumnClause node, TContext ctx)
		{
			// Compound after-children step.
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(320, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSubstitutableColumnClause(OraSubstitutableColumnClause node, TContext ctx)
		{
			// Enter stage forwarded to the compound handler.
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(320, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSubstitutableColumnClause(OraSubstitutableColumnClause node, TContext ctx)
		{
			// Exit stage forwarded to the compound handler.
			this.ExitNodeCompound(node, ctx);
		}
		
		//
		//	Delegate methods providing "Animator" behavior for "OraSupplementalIdKeyClause"
		//
		
		[DelegateRequest(321, VisitorRequest.Visit)]
		protected virtual void VisitSupplementalIdKeyClause(OraSupplementalIdKeyClause node, TContext ctx)
		{
			// OraSupplementalIdKeyClause also falls back to the Compound family; 321 identifies
			// its handlers.
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequest(321, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSupplementalIdKeyClause(OraSupplementalIdKeyClause node, TContext ctx)
		{
			// Compound before-children step.
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(321, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSupplementalIdKeyClause(OraSupplementalIdKeyClause node, TContext ctx)
		{
			// Compound after-children step.
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(321, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSupplementalIdKeyClause(OraSupplementalIdKeyClause node, TContext ctx)
		{
			// Enter stage forwarded to the compound handler.
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(321, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSupplementalIdKeyClause(OraSupplementalIdKeyClause node, TContext ctx)
		{
			// Exit stage forwarded to the compound handler.
			this.ExitNodeCompound(node, ctx);
		}
		
		//
		//	Delegate methods providing "Animator" behavior for "OraSupplementalLoggingProps"
		//
		
		[DelegateRequest(322, VisitorRequest.Visit)]
		protected virtual void VisitSupplementalLoggingProps(OraSupplementalLoggingProps node, TContext ctx)
		{
			// The explicit cast fixes the argument's compile-time type to SqlTableElement, so
			// overload resolution picks the VisitTableElement overload for that type. Every stage
			// of this node casts the same way.
			this.VisitTableElement((SqlTableElement)node, ctx);
		}
		
		[DelegateRequest(322, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSupplementalLoggingProps(OraSupplementalLoggingProps node, TContext ctx)
		{
			// Same cast as in VisitSupplementalLoggingProps, keeping the before-children stage on
			// the SqlTableElement overload.
			this.BeforeChildrenTableElement((SqlTableElement)node, ctx);
		}
		
		[DelegateRequest(322, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSupplementalLoggingProps(OraSupplementalLoggingProps node, TContext ctx)
		{
			// Cast to SqlTableElement for the after-children stage.
			this.AfterChildrenTableElement((SqlTableElement)node, ctx);
		}
		
		[DelegateRequest(322, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSupplementalLoggingProps(OraSupplementalLoggingProps node, TContext ctx)
		{
			// Cast to SqlTableElement for the enter stage.
			this.EnterNodeTableElement((SqlTableElement)node, ctx);
		}
		
		[DelegateRequest(322, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSupplementalLoggingProps(OraSupplementalLoggingProps node, TContext ctx)
		{
			// Cast to SqlTableElement for the exit stage.
			this.ExitNodeTableElement((SqlTableElement)node, ctx);
		}
		
		//
		//	Delegate methods providing "Animator" behavior for "OraSupplementalLogGrpClause"
		//
		
		[DelegateRequest(323, VisitorRequest.Visit)]
		protected virtual void VisitSupplementalLogGrpClause(OraSupplementalLogGrpClause node, TContext ctx)
		{
			// Supplemental log group clauses use the Compound family under number 323.
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequest(323, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSupplementalLogGrpClause(OraSupplementalLogGrpClause node, TContext ctx)
		{
			// Compound before-children step.
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(323, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSupplementalLogGrpClause(OraSupplementalLogGrpClause node, TContext ctx)
		{
			// Compound after-children step.
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(323, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSupplementalLogGrpClause(OraSupplementalLogGrpClause node, TContext ctx)
		{
			// Enter stage forwarded to the compound handler.
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(323, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSupplementalLogGrpClause(OraSupplementalLogGrpClause node, TContext ctx)
		{
			// Exit stage forwarded to the compound handler.
			this.ExitNodeCompound(node, ctx);
		}
		
		//
		//	Delegate methods providing "Animator" behavior for "OraTableCompression"
		//
		
		[DelegateRequest(324, VisitorRequest.Visit)]
		protected virtual void VisitTableCompression(OraTableCompression node, TContext ctx)
		{
			// OraTableCompression falls back to the Clause handlers, so overriding VisitClause
			// changes how it is visited.
			this.VisitClause(node, ctx);
		}
		
		[DelegateRequest(324, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTableCompression(OraTableCompression node, TContext ctx)
		{
			// Clause before-children step.
			this.BeforeChildrenClause(node, ctx);
		}
		
		[DelegateRequest(324, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTableCompression(OraTableCompression node, TContext ctx)
		{
			// Clause after-children step.
			this.AfterChildrenClause(node, ctx);
		}
		
		[DelegateRequest(324, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTableCompression(OraTableCompression node, TContext ctx)
		{
			// Enter stage forwarded to the clause handler.
			this.EnterNodeClause(node, ctx);
		}
		
		[DelegateRequest(324, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTableCompression(OraTableCompression node, TContext ctx)
		{
			// Exit stage forwarded to the clause handler.
			this.ExitNodeClause(node, ctx);
		}
		
		//
		//	Delegate methods providing "Animator" behavior for "OraTableCompressionBasicAdvanced"
		//
		[DelegateRequest(325, VisitorRequest.Visit)]
		protected virtual void VisitTableCompressionBasicAdvanced(OraTableCompressionBasicAdvanced node, TContext ctx)
		{
			// OraTableCompressionBasicAdvanced goes to the TableCompressionOption handlers, a
			// different family from the Clause handlers used by OraTableCompression just above.
			this.VisitTableCompressionOption(node, ctx);
		}
		
		[DelegateRequest(325, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTableCompressionBasicAdvanced(OraTableCompressionBasicAdvanced node, TContext ctx)
		{
			// Before-children stage forwarded to the compression-option handler.
			this.BeforeChildrenTableCompressionOption(node, ctx);
		}
		
		[DelegateRequest(325, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTableCompressionBasicAdvanced(OraTableCompressionBasicAdvanced node, TContext ctx)
		{
			// After-children stage forwarded to the compression-option handler.
			this.AfterChildrenTableCompressionOption(node, ctx);
		}
		
		[DelegateRequest(325, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTableCompressionBasicAdvanced(OraTableCompressionBasicAdvanced node, TContext ctx)
		{
			// Enter stage forwarded to the compression-option handler.
			this.EnterNodeTableCompressionOption(node, ctx);
		}
		
		[DelegateRequest(325, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTableCompressionBasicAdvanced(OraTableCompressionBasicAdvanced node, TContext ctx)
		{
			// Exit stage forwarded to the compression-option handler.
			this.ExitNodeTableCompressionOption(node, ctx);
		}
		
		//
		//	Delegate methods providing "Animator" behavior for "OraTableMemoptimize"
		//
		
		[DelegateRequest(326, VisitorRequest.Visit)]
		protected virtual void VisitTableMemoptimize(OraTableMemoptimize node, TContext ctx)
		{
			// The cast makes the argument's compile-time type SqlCompound, which selects the
			// VisitCompound overload for that type. The other stages of this node pass it uncast.
			this.VisitCompound((SqlCompound)node, ctx);
		}
		
		[DelegateRequest(326, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTableMemoptimize(OraTableMemoptimize node, TContext ctx)
		{
			// Passed without a cast, so overload resolution uses the node's own type.
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(326, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTableMemoptimize(OraTableMemoptimize node, TContext ctx)
		{
			// Compound after-children step.
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(326, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTableMemoptimize(OraTableMemoptimize node, TContext ctx)
		{
			// Enter stage forwarded to the compound handler.
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(326, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTableMemoptimize(OraTableMemoptimize node, TContext ctx)
		{
			// Exit stage forwarded to the compound handler.
			this.ExitNodeCompound(node, ctx);
		}
		
		//
		//	Delegate methods providing "Animator" behavior for "OraTableOnCommitDefinition"
		//
		
		[DelegateRequest(327, VisitorRequest.Visit)]
		protected virtual void VisitTableOnCommitDefinition(OraTableOnCommitDefinition node, TContext ctx)
		{
			// On-commit definitions fall back to the Compound family under number 327.
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequest(327, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTableOnCommitDefinition(OraTableOnCommitDefinition node, TContext ctx)
		{
			// Compound before-children step.
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(327, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTableOnCommitDefinition(OraTableOnCommitDefinition node, TContext ctx)
		{
			// Compound after-children step.
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(327, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTableOnCommitDefinition(OraTableOnCommitDefinition node, TContext ctx)
		{
			// Enter stage forwarded to the compound handler.
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(327, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTableOnCommitDefinition(OraTableOnCommitDefinition node, TContext ctx)
		{
			// Exit stage forwarded to the compound handler.
			this.ExitNodeCompound(node, ctx);
		}
		
		//
		//	Delegate methods providing "Animator" behavior for "OraTableOnCommitRows"
		//
		
		[DelegateRequest(328, VisitorRequest.Visit)]
		protected virtual void VisitTableOnCommitRows(OraTableOnCommitRows node, TContext ctx)
		{
			// OraTableOnCommitRows is handled like OraTableOnCommitDefinition, through the
			// Compound handlers, but is keyed separately by 328.
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequest(328, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTableOnCommitRows(OraTableOnCommitRows node, TContext ctx)
		{
			// Compound before-children step.
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(328, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTableOnCommitRows(OraTableOnCommitRows node, TContext ctx)
		{
			// Compound after-children step.
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(328, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTableOnCommitRows(OraTableOnCommitRows node, TContext ctx)
		{
			// Enter stage forwarded to the compound handler.
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(328, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTableOnCommitRows(OraTableOnCommitRows node, TContext ctx)
		{
			// Exit stage forwarded to the compound handler.
			this.ExitNodeCompound(node, ctx);
		}
		
		//
		//	Delegate methods providing "Animator" behavior for "OraTableParent"
		//
		
		[DelegateRequest(329, VisitorRequest.Visit)]
		protected virtual void VisitTableParent(OraTableParent node, TContext ctx)
		{
			// Table parents use the Compound family under number 329.
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequest(329, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTableParent(OraTableParent node, TContext ctx)
		{
			// Compound before-children step.
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(329, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTableParent(OraTableParent node, TContext ctx)
		{
			// Compound after-children step.
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(329, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTableParent(OraTableParent node, TContext ctx)
		{
			// Enter stage forwarded to the compound handler.
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(329, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTableParent(OraTableParent node, TContext ctx)
		{
			// Exit stage forwarded to the compound handler.
			this.ExitNodeCompound(node, ctx);
		}
		
		//
		//	Delegate methods providing "Animator" behavior for "OraTableScope"
		//
		
		[DelegateRequest(330, VisitorRequest.Visit)]
		protected virtual void VisitTableScope(OraTableScope node, TContext ctx)
		{
			// The cast is required: this method has the same name, so without it the call would
			// bind to this OraTableScope overload again and recurse until the stack overflows.
			// Casting to SqlTableScope selects the general overload instead.
			this.VisitTableScope((SqlTableScope)node, ctx);
		}
		
		[DelegateRequest(330, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTableScope(OraTableScope node, TContext ctx)
		{
			// Same cast as in VisitTableScope, for the same reason.
			this.BeforeChildrenTableScope((SqlTableScope)node, ctx);
		}
		
		[DelegateRequest(330, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTableScope(OraTableScope node, TContext ctx)
		{
			// Removing this cast would make the method call itself.
			this.AfterChildrenTableScope((SqlTableScope)node, ctx);
		}
		
		[DelegateRequest(330, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTableScope(OraTableScope node, TContext ctx)
		{
			// Cast keeps the call on the SqlTableScope overload rather than on this method.
			this.EnterNodeTableScope((SqlTableScope)node, ctx);
		}
		
		[DelegateRequest(330, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTableScope(OraTableScope node, TContext ctx)
		{
			// Cast keeps the call on the SqlTableScope overload rather than on this method.
			this.ExitNodeTableScope((SqlTableScope)node, ctx);
		}
		
		//
		//	Delegate methods providing "Animator" behavior for "OraTableSharing"
		//
		
		[DelegateRequest(331, VisitorRequest.Visit)]
		protected virtual void VisitTableSharing(OraTableSharing node, TContext ctx)
		{
			// OraTableSharing uses the Compound handlers, not the sharing-option ones used by
			// OraSharingValue.
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequest(331, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTableSharing(OraTableSharing node, TContext ctx)
		{
			// Compound before-children step.
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(331, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTableSharing(OraTableSharing node, TContext ctx)
		{
			// Compound after-children step.
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(331, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTableSharing(OraTableSharing node, TContext ctx)
		{
			// Enter stage forwarded to the compound handler.
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(331, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTableSharing(OraTableSharing node, TContext ctx)
		{
			// Exit stage forwarded to the compound handler.
			this.ExitNodeCompound(node, ctx);
		}
		
		//
		//	Delegate methods providing "Animator" behavior for "OraUniqueIndex"
		//
		
		[DelegateRequest(332, VisitorRequest.Visit)]
		protected virtual void VisitUniqueIndex(OraUniqueIndex node, TContext ctx)
		{
			// The cast to SqlUnique fixes which VisitUnique overload is chosen. The method names
			// differ, so unlike the OraTableScope handlers no self-call is involved.
			this.VisitUnique((SqlUnique)node, ctx);
		}
		
		[DelegateRequest(332, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUniqueIndex(OraUniqueIndex node, TContext ctx)
		{
			// Cast to SqlUnique for the before-children stage.
			this.BeforeChildrenUnique((SqlUnique)node, ctx);
		}
		
		[DelegateRequest(332, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUniqueIndex(OraUniqueIndex node, TContext ctx)
		{
			// Cast to SqlUnique for the after-children stage.
			this.AfterChildrenUnique((SqlUnique)node, ctx);
		}
		
		[DelegateRequest(332, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUniqueIndex(OraUniqueIndex node, TContext ctx)
		{
			// Cast to SqlUnique for the enter stage.
			this.EnterNodeUnique((SqlUnique)node, ctx);
		}
		
		[DelegateRequest(332, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUniqueIndex(OraUniqueIndex node, TContext ctx)
		{
			// Cast to SqlUnique for the exit stage.
			this.ExitNodeUnique((SqlUnique)node, ctx);
		}
		
		//
		//	Delegate methods providing "Animator" behavior for "OraUsingClob"
		//
		
		[DelegateRequest(333, VisitorRequest.Visit)]
		protected virtual void VisitUsingClob(OraUsingClob node, TContext ctx)
		{
			// OraUsingClob falls back to the Compound family under number 333; this file declares
			// its Visit, BeforeChildren and AfterChildren handlers.
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequest(333, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUsingClob(OraUsingClob node, TContext ctx)
		{
			// Compound before-children step.
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(333, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUsingClob(OraUsingClob node, TContext ctx)
		{
			// Compound after-children step.
			this.AfterChildrenCompound(node, ctx);
		}
	}
}
