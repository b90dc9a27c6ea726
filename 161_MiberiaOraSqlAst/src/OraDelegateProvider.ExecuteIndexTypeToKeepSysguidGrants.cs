/*
 * Binds a run of Oracle grant node types to visitor handlers, one method per node type and
 * VisitorRequest stage. Each method carries a DelegateRequest attribute whose second argument is a
 * number shared by every handler of one node type, running from 630 to 648 here. Each body passes
 * the node and ctx unchanged to the Compound handler of the same stage inherited from
 * SqlDelegateProvider, so by default these grants are handled exactly like any compound node. The
 * methods are protected virtual, so a subclass can change one stage of one grant type and leave
 * every other pairing forwarding as before. None of these handlers reads or writes a field; ctx is
 * only handed on to the base call.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.Collections.Immutable;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.Ora.Sql.Ast {
	//----------------------------------------------------------
	//OraDelegateProvider <TContext> 
	//----------------------------------------------------------
	public abstract partial class OraDelegateProvider <TContext> : SqlDelegateProvider <TContext> {
		/// <summary>
		/// The number 630 ties this handler to OraExecuteAnyTypeGrant, and the third argument names
		/// the stage it serves; both must agree with the method's parameter type and name.
		/// </summary>
		[DelegateRequest( 1 , 630 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeExecuteAnyTypeGrant( OraExecuteAnyTypeGrant  node , TContext ctx) {
			// Forwards to EnterNodeCompound with the same node and ctx, so entering this grant
			// does whatever entering a compound node does unless a subclass overrides it.
			this.EnterNodeCompound( node , ctx);
		}
		/// <summary>
		/// Keeps the number 630 used on the enter handler above, since every handler for
		/// OraExecuteAnyTypeGrant in this class carries that same value.
		/// </summary>
		[DelegateRequest( 1 , 630 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeExecuteAnyTypeGrant( OraExecuteAnyTypeGrant  node , TContext ctx) {
			// The node goes to ExitNodeCompound without a cast, so OraExecuteAnyTypeGrant must
			// convert implicitly to that method's node parameter.
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 631 opens the block for OraExecuteIndexTypeGrant, which has a handler here for
		/// each of the five stages: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode.
		/// </summary>
		[DelegateRequest( 1 , 631 , VisitorRequest.Visit )]
		protected virtual void VisitExecuteIndexTypeGrant( OraExecuteIndexTypeGrant  node , TContext ctx) {
			// An override that does not call base skips VisitCompound for this grant type only;
			// every other grant type here keeps forwarding.
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 631 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenExecuteIndexTypeGrant( OraExecuteIndexTypeGrant  node , TContext ctx) {
			// Nothing is done to the node's children here; how they are reached is left to
			// BeforeChildrenCompound and the visitor.
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 631 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenExecuteIndexTypeGrant( OraExecuteIndexTypeGrant  node , TContext ctx) {
			// Mirrors the BeforeChildren handler above for the same number, ending the children
			// stage through AfterChildrenCompound.
			this.AfterChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 631 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeExecuteIndexTypeGrant( OraExecuteIndexTypeGrant  node , TContext ctx) {
			this.EnterNodeCompound( node , ctx);
		}
		/// <summary>
		/// EnterNode and ExitNode for 631 follow the same one-line forwarding, so overriding one
		/// without the other leaves the enter and exit behavior asymmetric for this grant.
		/// </summary>
		[DelegateRequest( 1 , 631 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeExecuteIndexTypeGrant( OraExecuteIndexTypeGrant  node , TContext ctx) {
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 632 binds OraExecuteLibraryGrant; the five handlers below differ only in stage
		/// and in which Compound method they call.
		/// </summary>
		[DelegateRequest( 1 , 632 , VisitorRequest.Visit )]
		protected virtual void VisitExecuteLibraryGrant( OraExecuteLibraryGrant  node , TContext ctx) {
			// The typed parameter lets an override read OraExecuteLibraryGrant members directly,
			// while this default ignores them and treats the node as compound.
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 632 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenExecuteLibraryGrant( OraExecuteLibraryGrant  node , TContext ctx) {
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 632 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenExecuteLibraryGrant( OraExecuteLibraryGrant  node , TContext ctx) {
			this.AfterChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 632 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeExecuteLibraryGrant( OraExecuteLibraryGrant  node , TContext ctx) {
			this.EnterNodeCompound( node , ctx);
		}
		[DelegateRequest( 1 , 632 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeExecuteLibraryGrant( OraExecuteLibraryGrant  node , TContext ctx) {
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 633 binds OraExecuteOperatorGrant, one above the library grant, keeping each node
		/// type's number distinct within this class.
		/// </summary>
		[DelegateRequest( 1 , 633 , VisitorRequest.Visit )]
		protected virtual void VisitExecuteOperatorGrant( OraExecuteOperatorGrant  node , TContext ctx) {
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 633 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenExecuteOperatorGrant( OraExecuteOperatorGrant  node , TContext ctx) {
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 633 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenExecuteOperatorGrant( OraExecuteOperatorGrant  node , TContext ctx) {
			// The stage name in the attribute matches the Compound method called, AfterChildren to
			// AfterChildrenCompound; keep them paired when adding a handler.
			this.AfterChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 633 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeExecuteOperatorGrant( OraExecuteOperatorGrant  node , TContext ctx) {
			this.EnterNodeCompound( node , ctx);
		}
		[DelegateRequest( 1 , 633 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeExecuteOperatorGrant( OraExecuteOperatorGrant  node , TContext ctx) {
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 634 binds OraExemptAccessPolicyGrant to the Visit stage.
		/// </summary>
		[DelegateRequest( 1 , 634 , VisitorRequest.Visit )]
		protected virtual void VisitExemptAccessPolicyGrant( OraExemptAccessPolicyGrant  node , TContext ctx) {
			// As with every Visit handler here, the result of the visit is whatever VisitCompound
			// produces for this node and ctx.
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 634 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenExemptAccessPolicyGrant( OraExemptAccessPolicyGrant  node , TContext ctx) {
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 634 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenExemptAccessPolicyGrant( OraExemptAccessPolicyGrant  node , TContext ctx) {
			this.AfterChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 634 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeExemptAccessPolicyGrant( OraExemptAccessPolicyGrant  node , TContext ctx) {
			this.EnterNodeCompound( node , ctx);
		}
		[DelegateRequest( 1 , 634 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeExemptAccessPolicyGrant( OraExemptAccessPolicyGrant  node , TContext ctx) {
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 635 binds OraExemptRedactionPolicyGrant, following the same five-stage pattern as
		/// the access policy grant above.
		/// </summary>
		[DelegateRequest( 1 , 635 , VisitorRequest.Visit )]
		protected virtual void VisitExemptRedactionPolicyGrant( OraExemptRedactionPolicyGrant  node , TContext ctx) {
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 635 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenExemptRedactionPolicyGrant( OraExemptRedactionPolicyGrant  node , TContext ctx) {
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 635 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenExemptRedactionPolicyGrant( OraExemptRedactionPolicyGrant  node , TContext ctx) {
			this.AfterChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 635 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeExemptRedactionPolicyGrant( OraExemptRedactionPolicyGrant  node , TContext ctx) {
			// The same ctx instance is handed on, so any change the compound handler makes to it
			// is seen by later stages of the traversal.
			this.EnterNodeCompound( node , ctx);
		}
		[DelegateRequest( 1 , 635 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeExemptRedactionPolicyGrant( OraExemptRedactionPolicyGrant  node , TContext ctx) {
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 636 binds OraFlashbackAnyTableGrant.
		/// </summary>
		[DelegateRequest( 1 , 636 , VisitorRequest.Visit )]
		protected virtual void VisitFlashbackAnyTableGrant( OraFlashbackAnyTableGrant  node , TContext ctx) {
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 636 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenFlashbackAnyTableGrant( OraFlashbackAnyTableGrant  node , TContext ctx) {
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 636 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenFlashbackAnyTableGrant( OraFlashbackAnyTableGrant  node , TContext ctx) {
			this.AfterChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 636 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeFlashbackAnyTableGrant( OraFlashbackAnyTableGrant  node , TContext ctx) {
			// Forwarding here is unconditional: a null node or ctx reaches EnterNodeCompound as
			// is, with no check in this method.
			this.EnterNodeCompound( node , ctx);
		}
		[DelegateRequest( 1 , 636 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeFlashbackAnyTableGrant( OraFlashbackAnyTableGrant  node , TContext ctx) {
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 637 binds OraFlashbackArchiveGrant, the next number after the any-table flashback
		/// grant.
		/// </summary>
		[DelegateRequest( 1 , 637 , VisitorRequest.Visit )]
		protected virtual void VisitFlashbackArchiveGrant( OraFlashbackArchiveGrant  node , TContext ctx) {
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 637 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenFlashbackArchiveGrant( OraFlashbackArchiveGrant  node , TContext ctx) {
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 637 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenFlashbackArchiveGrant( OraFlashbackArchiveGrant  node , TContext ctx) {
			// Ends the children stage for the archive grant by delegating to AfterChildrenCompound
			// with no extra work before or after the call.
			this.AfterChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 637 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeFlashbackArchiveGrant( OraFlashbackArchiveGrant  node , TContext ctx) {
			this.EnterNodeCompound( node , ctx);
		}
		[DelegateRequest( 1 , 637 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeFlashbackArchiveGrant( OraFlashbackArchiveGrant  node , TContext ctx) {
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 638 binds OraForceTransactionGrant.
		/// </summary>
		[DelegateRequest( 1 , 638 , VisitorRequest.Visit )]
		protected virtual void VisitForceTransactionGrant( OraForceTransactionGrant  node , TContext ctx) {
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 638 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenForceTransactionGrant( OraForceTransactionGrant  node , TContext ctx) {
			// No per-grant logic is added at this stage; the node is handed straight to
			// BeforeChildrenCompound.
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 638 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenForceTransactionGrant( OraForceTransactionGrant  node , TContext ctx) {
			this.AfterChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 638 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeForceTransactionGrant( OraForceTransactionGrant  node , TContext ctx) {
			this.EnterNodeCompound( node , ctx);
		}
		[DelegateRequest( 1 , 638 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeForceTransactionGrant( OraForceTransactionGrant  node , TContext ctx) {
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 639 binds OraGrantAnyPrivilegeGrant.
		/// </summary>
		[DelegateRequest( 1 , 639 , VisitorRequest.Visit )]
		protected virtual void VisitGrantAnyPrivilegeGrant( OraGrantAnyPrivilegeGrant  node , TContext ctx) {
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 639 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenGrantAnyPrivilegeGrant( OraGrantAnyPrivilegeGrant  node , TContext ctx) {
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 639 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenGrantAnyPrivilegeGrant( OraGrantAnyPrivilegeGrant  node , TContext ctx) {
			this.AfterChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 639 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeGrantAnyPrivilegeGrant( OraGrantAnyPrivilegeGrant  node , TContext ctx) {
			this.EnterNodeCompound( node , ctx);
		}
		[DelegateRequest( 1 , 639 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeGrantAnyPrivilegeGrant( OraGrantAnyPrivilegeGrant  node , TContext ctx) {
			// Closes handling for 639 through ExitNodeCompound; an override placed here sees the
			// node after its EnterNode stage has been dispatched for the same number.
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 640 binds OraGrantAnyRoleGrant, sharing the attribute layout of every other
		/// handler in this class.
		/// </summary>
		[DelegateRequest( 1 , 640 , VisitorRequest.Visit )]
		protected virtual void VisitGrantAnyRoleGrant( OraGrantAnyRoleGrant  node , TContext ctx) {
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 640 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenGrantAnyRoleGrant( OraGrantAnyRoleGrant  node , TContext ctx) {
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 640 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenGrantAnyRoleGrant( OraGrantAnyRoleGrant  node , TContext ctx) {
			this.AfterChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 640 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeGrantAnyRoleGrant( OraGrantAnyRoleGrant  node , TContext ctx) {
			this.EnterNodeCompound( node , ctx);
		}
		[DelegateRequest( 1 , 640 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeGrantAnyRoleGrant( OraGrantAnyRoleGrant  node , TContext ctx) {
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 641 binds OraInheritPrivilegesGrant.
		/// </summary>
		[DelegateRequest( 1 , 641 , VisitorRequest.Visit )]
		protected virtual void VisitInheritPrivilegesGrant( OraInheritPrivilegesGrant  node , TContext ctx) {
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 641 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenInheritPrivilegesGrant( OraInheritPrivilegesGrant  node , TContext ctx) {
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 641 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenInheritPrivilegesGrant( OraInheritPrivilegesGrant  node , TContext ctx) {
			this.AfterChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 641 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeInheritPrivilegesGrant( OraInheritPrivilegesGrant  node , TContext ctx) {
			this.EnterNodeCompound( node , ctx);
		}
		[DelegateRequest( 1 , 641 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeInheritPrivilegesGrant( OraInheritPrivilegesGrant  node , TContext ctx) {
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 642 binds OraInheritRemotePrivilegesGrant, a separate number from the local
		/// inherit grant, so each of the two can be overridden on its own.
		/// </summary>
		[DelegateRequest( 1 , 642 , VisitorRequest.Visit )]
		protected virtual void VisitInheritRemotePrivilegesGrant( OraInheritRemotePrivilegesGrant  node , TContext ctx) {
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 642 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenInheritRemotePrivilegesGrant( OraInheritRemotePrivilegesGrant  node , TContext ctx) {
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 642 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenInheritRemotePrivilegesGrant( OraInheritRemotePrivilegesGrant  node , TContext ctx) {
			this.AfterChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 642 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeInheritRemotePrivilegesGrant( OraInheritRemotePrivilegesGrant  node , TContext ctx) {
			// Enter for the remote inherit grant uses the same compound default as the local one,
			// so the two behave identically until one is overridden.
			this.EnterNodeCompound( node , ctx);
		}
		[DelegateRequest( 1 , 642 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeInheritRemotePrivilegesGrant( OraInheritRemotePrivilegesGrant  node , TContext ctx) {
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 643 binds OraInsertAnyTableGrant.
		/// </summary>
		[DelegateRequest( 1 , 643 , VisitorRequest.Visit )]
		protected virtual void VisitInsertAnyTableGrant( OraInsertAnyTableGrant  node , TContext ctx) {
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 643 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenInsertAnyTableGrant( OraInsertAnyTableGrant  node , TContext ctx) {
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 643 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenInsertAnyTableGrant( OraInsertAnyTableGrant  node , TContext ctx) {
			this.AfterChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 643 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeInsertAnyTableGrant( OraInsertAnyTableGrant  node , TContext ctx) {
			this.EnterNodeCompound( node , ctx);
		}
		[DelegateRequest( 1 , 643 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeInsertAnyTableGrant( OraInsertAnyTableGrant  node , TContext ctx) {
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 644 binds OraInsertCubeGrant.
		/// </summary>
		[DelegateRequest( 1 , 644 , VisitorRequest.Visit )]
		protected virtual void VisitInsertCubeGrant( OraInsertCubeGrant  node , TContext ctx) {
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 644 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenInsertCubeGrant( OraInsertCubeGrant  node , TContext ctx) {
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 644 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenInsertCubeGrant( OraInsertCubeGrant  node , TContext ctx) {
			// Ends the children stage for the cube grant through AfterChildrenCompound.
			this.AfterChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 644 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeInsertCubeGrant( OraInsertCubeGrant  node , TContext ctx) {
			this.EnterNodeCompound( node , ctx);
		}
		[DelegateRequest( 1 , 644 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeInsertCubeGrant( OraInsertCubeGrant  node , TContext ctx) {
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 645 binds OraInsertMeasureFolderGrant, with the usual five handlers.
		/// </summary>
		[DelegateRequest( 1 , 645 , VisitorRequest.Visit )]
		protected virtual void VisitInsertMeasureFolderGrant( OraInsertMeasureFolderGrant  node , TContext ctx) {
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 645 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenInsertMeasureFolderGrant( OraInsertMeasureFolderGrant  node , TContext ctx) {
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 645 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenInsertMeasureFolderGrant( OraInsertMeasureFolderGrant  node , TContext ctx) {
			this.AfterChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 645 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeInsertMeasureFolderGrant( OraInsertMeasureFolderGrant  node , TContext ctx) {
			this.EnterNodeCompound( node , ctx);
		}
		[DelegateRequest( 1 , 645 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeInsertMeasureFolderGrant( OraInsertMeasureFolderGrant  node , TContext ctx) {
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 646 binds OraKeepDatetimeGrant, the first of three consecutive keep grants
		/// numbered 646 to 648.
		/// </summary>
		[DelegateRequest( 1 , 646 , VisitorRequest.Visit )]
		protected virtual void VisitKeepDatetimeGrant( OraKeepDatetimeGrant  node , TContext ctx) {
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 646 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenKeepDatetimeGrant( OraKeepDatetimeGrant  node , TContext ctx) {
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 646 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenKeepDatetimeGrant( OraKeepDatetimeGrant  node , TContext ctx) {
			this.AfterChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 646 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeKeepDatetimeGrant( OraKeepDatetimeGrant  node , TContext ctx) {
			this.EnterNodeCompound( node , ctx);
		}
		[DelegateRequest( 1 , 646 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeKeepDatetimeGrant( OraKeepDatetimeGrant  node , TContext ctx) {
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 647 binds OraKeepSequenceGrant.
		/// </summary>
		[DelegateRequest( 1 , 647 , VisitorRequest.Visit )]
		protected virtual void VisitKeepSequenceGrant( OraKeepSequenceGrant  node , TContext ctx) {
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 647 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenKeepSequenceGrant( OraKeepSequenceGrant  node , TContext ctx) {
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 647 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenKeepSequenceGrant( OraKeepSequenceGrant  node , TContext ctx) {
			this.AfterChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 647 , VisitorRequest.EnterNode )]
		protected virtual void EnterNodeKeepSequenceGrant( OraKeepSequenceGrant  node , TContext ctx) {
			this.EnterNodeCompound( node , ctx);
		}
		/// <summary>
		/// The exit handler for 647 mirrors its enter handler, delegating to ExitNodeCompound with
		/// the same arguments.
		/// </summary>
		[DelegateRequest( 1 , 647 , VisitorRequest.ExitNode )]
		protected virtual void ExitNodeKeepSequenceGrant( OraKeepSequenceGrant  node , TContext ctx) {
			this.ExitNodeCompound( node , ctx);
		}
		/// <summary>
		/// Number 648 binds OraKeepSysguidGrant; this class declares its Visit, BeforeChildren and
		/// AfterChildren handlers, each forwarding like the rest.
		/// </summary>
		[DelegateRequest( 1 , 648 , VisitorRequest.Visit )]
		protected virtual void VisitKeepSysguidGrant( OraKeepSysguidGrant  node , TContext ctx) {
			// Sends the sysguid grant to VisitCompound unchanged, so it is visited as a plain
			// compound node.
			this.VisitCompound( node , ctx);
		}
		[DelegateRequest( 1 , 648 , VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenKeepSysguidGrant( OraKeepSysguidGrant  node , TContext ctx) {
			// Starts the children stage for 648 by handing the node to BeforeChildrenCompound.
			this.BeforeChildrenCompound( node , ctx);
		}
		[DelegateRequest( 1 , 648 , VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenKeepSysguidGrant( OraKeepSysguidGrant  node , TContext ctx) {
			// The last forwarding call in this class; overriding it changes only how
			// OraKeepSysguidGrant finishes its children stage.
			this.AfterChildrenCompound( node , ctx);
		}
	}
	//----------------------------------------------------------
}
