// Added: the hooks of these node kinds; the first commit holds their delegate classes (VtDelegateProvider.AddTableElementToEncodingKeywordDelegates.cs)
// and registrations but not the hooks the delegates call. Written in the form of the other hooks: each forwards
// to the hook of the node's base kind.
using Zenletia.Common.Visitor;

namespace Miberia.Vt.Sql.Ast
{
	public abstract partial class VtDelegateProvider<TContext>
	{
		//-----------------------------   AllFirst  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 104, VisitorRequest.Visit)]
		protected virtual void VisitAllFirst(VtAllFirst node, TContext ctx)
		{
			// The unqualified this call dispatches virtually, so a subclass that overrides
			// VisitKeyword also changes how AllFirst nodes are visited, unless it also overrides
			// VisitAllFirst. The node is upcast implicitly. No cast is needed here because the
			// target has a different name and cannot bind back to this method.
			this.VisitKeyword(node, ctx);
		}
		/// <summary>
		/// All five AllFirst hooks carry the same pair 1, 104 and differ only in the phase. Each
		/// phase forwards to the matching phase of the keyword hooks, so the keyword logic runs at
		/// the same point of the walk as it would for a plain keyword.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 104, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAllFirst(VtAllFirst node, TContext ctx)
		{
			// If this forwarded to a different phase, such as AfterChildrenKeyword, keyword
			// handling would run on the wrong side of the children for AllFirst nodes.
			this.BeforeChildrenKeyword(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 104, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAllFirst(VtAllFirst node, TContext ctx)
		{
			this.AfterChildrenKeyword(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 104, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAllFirst(VtAllFirst node, TContext ctx)
		{
			// EnterNode and ExitNode are forwarded as a pair. An override of the keyword hooks
			// that opens state on enter and closes it on exit therefore sees both calls for this
			// kind.
			this.EnterNodeKeyword(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 104, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAllFirst(VtAllFirst node, TContext ctx)
		{
			// ctx is passed through unchanged, so any state the keyword hooks keep in it is shared
			// with this node kind.
			this.ExitNodeKeyword(node, ctx);
		}
		//-----------------------------   EncodingKeyword  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 106, VisitorRequest.Visit)]
		protected virtual void VisitEncodingKeyword(VtEncodingKeyword node, TContext ctx)
		{
			// Same route as AllFirst: the encoding keyword reaches the keyword hooks, with the
			// pair 1, 106 on all five of its hooks.
			this.VisitKeyword(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 106, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEncodingKeyword(VtEncodingKeyword node, TContext ctx)
		{
			this.BeforeChildrenKeyword(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 106, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEncodingKeyword(VtEncodingKeyword node, TContext ctx)
		{
			this.AfterChildrenKeyword(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 106, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEncodingKeyword(VtEncodingKeyword node, TContext ctx)
		{
			// No null check is made here. node and ctx go to EnterNodeKeyword exactly as received.
			this.EnterNodeKeyword(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 106, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEncodingKeyword(VtEncodingKeyword node, TContext ctx)
		{
			this.ExitNodeKeyword(node, ctx);
		}
		//-----------------------------   AlterTableSet  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 2, VisitorRequest.Visit)]
		protected virtual void VisitAlterTableSet(VtAlterTableSet node, TContext ctx)
		{
			// AlterTableSet forwards to the AlterTableAction hooks, not to the AlterTableSetAction
			// hooks used by Mergeout, SetActivePartitionCount and SetSchema. An override of the
			// set-action hooks therefore does not reach this node kind.
			this.VisitAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 2, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterTableSet(VtAlterTableSet node, TContext ctx)
		{
			this.BeforeChildrenAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 2, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterTableSet(VtAlterTableSet node, TContext ctx)
		{
			this.AfterChildrenAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 2, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterTableSet(VtAlterTableSet node, TContext ctx)
		{
			this.EnterNodeAlterTableAction(node, ctx);
		}
		/// <summary>
		/// As with every hook in this class, a subclass that overrides this method replaces the
		/// alter-table-action exit handling for AlterTableSet unless it calls base itself.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 2, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterTableSet(VtAlterTableSet node, TContext ctx)
		{
			this.ExitNodeAlterTableAction(node, ctx);
		}
		//-----------------------------   EncodingProjections  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 3, VisitorRequest.Visit)]
		protected virtual void VisitEncodingProjections(VtEncodingProjections node, TContext ctx)
		{
			// EncodingProjections and SetDropExpression are the only kinds here routed to the
			// AlterColumnAction hooks. The others go to AlterTableAction, AlterTableSetAction or
			// Keyword.
			this.VisitAlterColumnAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 3, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEncodingProjections(VtEncodingProjections node, TContext ctx)
		{
			this.BeforeChildrenAlterColumnAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 3, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEncodingProjections(VtEncodingProjections node, TContext ctx)
		{
			this.AfterChildrenAlterColumnAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 3, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEncodingProjections(VtEncodingProjections node, TContext ctx)
		{
			// Overriding EnterNodeAlterColumnAction changes this phase for EncodingProjections and
			// SetDropExpression at once. Override this hook instead to change only one of them.
			this.EnterNodeAlterColumnAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 3, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEncodingProjections(VtEncodingProjections node, TContext ctx)
		{
			this.ExitNodeAlterColumnAction(node, ctx);
		}
		//-----------------------------   ForceOuter  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 4, VisitorRequest.Visit)]
		protected virtual void VisitForceOuter(VtForceOuter node, TContext ctx)
		{
			// ForceOuter shares the AlterTableAction route with AlterTableSet,
			// PartitionReorganize, RemovePartitioning, Reorganize and SchemaPrivileges, so one
			// override of VisitAlterTableAction changes all six kinds.
			this.VisitAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 4, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenForceOuter(VtForceOuter node, TContext ctx)
		{
			this.BeforeChildrenAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 4, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenForceOuter(VtForceOuter node, TContext ctx)
		{
			// AfterChildren is forwarded to the matching AfterChildren hook of the base kind,
			// keeping before and after handling on opposite sides of the children.
			this.AfterChildrenAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 4, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeForceOuter(VtForceOuter node, TContext ctx)
		{
			this.EnterNodeAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 4, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeForceOuter(VtForceOuter node, TContext ctx)
		{
			this.ExitNodeAlterTableAction(node, ctx);
		}
		//-----------------------------   Mergeout  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 5, VisitorRequest.Visit)]
		protected virtual void VisitMergeout(VtMergeout node, TContext ctx)
		{
			// Mergeout goes to the AlterTableSetAction hooks. The implicit upcast compiles only
			// while VtMergeout converts to that hook's parameter type. If the node's base kind
			// changes, this call and the four below must change with it.
			this.VisitAlterTableSetAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 5, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMergeout(VtMergeout node, TContext ctx)
		{
			this.BeforeChildrenAlterTableSetAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 5, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMergeout(VtMergeout node, TContext ctx)
		{
			this.AfterChildrenAlterTableSetAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 5, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMergeout(VtMergeout node, TContext ctx)
		{
			// Because the call is virtual, a subclass override of EnterNodeAlterTableSetAction
			// runs here for Mergeout as well as for the other set-action kinds.
			this.EnterNodeAlterTableSetAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 5, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMergeout(VtMergeout node, TContext ctx)
		{
			this.ExitNodeAlterTableSetAction(node, ctx);
		}
		//-----------------------------   PartitionReorganize  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 6, VisitorRequest.Visit)]
		protected virtual void VisitPartitionReorganize(VtPartitionReorganize node, TContext ctx)
		{
			// PartitionReorganize uses the same AlterTableAction route as ForceOuter, with the
			// pair 1, 6 on all five hooks.
			this.VisitAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 6, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPartitionReorganize(VtPartitionReorganize node, TContext ctx)
		{
			this.BeforeChildrenAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 6, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPartitionReorganize(VtPartitionReorganize node, TContext ctx)
		{
			this.AfterChildrenAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 6, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePartitionReorganize(VtPartitionReorganize node, TContext ctx)
		{
			// The body holds only the forward, so adding work before or after this call affects
			// PartitionReorganize alone and leaves the shared alter-table-action hooks untouched.
			this.EnterNodeAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 6, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePartitionReorganize(VtPartitionReorganize node, TContext ctx)
		{
			this.ExitNodeAlterTableAction(node, ctx);
		}
		//-----------------------------   RemovePartitioning  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 7, VisitorRequest.Visit)]
		protected virtual void VisitRemovePartitioning(VtRemovePartitioning node, TContext ctx)
		{
			// RemovePartitioning also reaches the AlterTableAction hooks, so it is handled the
			// same way as the other alter-table actions unless this hook is overridden.
			this.VisitAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 7, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRemovePartitioning(VtRemovePartitioning node, TContext ctx)
		{
			this.BeforeChildrenAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 7, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRemovePartitioning(VtRemovePartitioning node, TContext ctx)
		{
			this.AfterChildrenAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 7, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRemovePartitioning(VtRemovePartitioning node, TContext ctx)
		{
			// Enter and exit for RemovePartitioning both go to the alter-table-action hooks, so
			// paired state kept in ctx stays balanced for this kind.
			this.EnterNodeAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 7, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRemovePartitioning(VtRemovePartitioning node, TContext ctx)
		{
			this.ExitNodeAlterTableAction(node, ctx);
		}
		//-----------------------------   Reorganize  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 8, VisitorRequest.Visit)]
		protected virtual void VisitReorganize(VtReorganize node, TContext ctx)
		{
			// Reorganize and PartitionReorganize are separate kinds with separate pairs, 1, 8 and
			// 1, 6, but both end in the same AlterTableAction hooks.
			this.VisitAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 8, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenReorganize(VtReorganize node, TContext ctx)
		{
			this.BeforeChildrenAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 8, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenReorganize(VtReorganize node, TContext ctx)
		{
			this.AfterChildrenAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 8, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeReorganize(VtReorganize node, TContext ctx)
		{
			// An override placed here sees the node typed as VtReorganize. Once forwarded, the
			// base hook sees it only through its own parameter type.
			this.EnterNodeAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 8, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeReorganize(VtReorganize node, TContext ctx)
		{
			this.ExitNodeAlterTableAction(node, ctx);
		}
		//-----------------------------   SchemaPrivileges  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 9, VisitorRequest.Visit)]
		protected virtual void VisitSchemaPrivileges(VtSchemaPrivileges node, TContext ctx)
		{
			// SchemaPrivileges takes the AlterTableAction route, whereas SetSchema below takes
			// AlterTableSetAction. Overrides of one route do not reach the other kind.
			this.VisitAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 9, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSchemaPrivileges(VtSchemaPrivileges node, TContext ctx)
		{
			this.BeforeChildrenAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 9, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSchemaPrivileges(VtSchemaPrivileges node, TContext ctx)
		{
			this.AfterChildrenAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 9, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSchemaPrivileges(VtSchemaPrivileges node, TContext ctx)
		{
			// Node and ctx are forwarded unchanged. Whatever the alter-table-action hook does with
			// ctx applies to this kind too.
			this.EnterNodeAlterTableAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 9, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSchemaPrivileges(VtSchemaPrivileges node, TContext ctx)
		{
			this.ExitNodeAlterTableAction(node, ctx);
		}
		//-----------------------------   SetActivePartitionCount  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 10, VisitorRequest.Visit)]
		protected virtual void VisitSetActivePartitionCount(VtSetActivePartitionCount node, TContext ctx)
		{
			// SetActivePartitionCount is the second of three kinds on the AlterTableSetAction
			// route, alongside Mergeout and SetSchema.
			this.VisitAlterTableSetAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 10, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetActivePartitionCount(VtSetActivePartitionCount node, TContext ctx)
		{
			this.BeforeChildrenAlterTableSetAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 10, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetActivePartitionCount(VtSetActivePartitionCount node, TContext ctx)
		{
			this.AfterChildrenAlterTableSetAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 10, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetActivePartitionCount(VtSetActivePartitionCount node, TContext ctx)
		{
			// An override of EnterNodeAlterTableSetAction changes this phase for Mergeout,
			// SetActivePartitionCount and SetSchema together.
			this.EnterNodeAlterTableSetAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 10, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetActivePartitionCount(VtSetActivePartitionCount node, TContext ctx)
		{
			this.ExitNodeAlterTableSetAction(node, ctx);
		}
		//-----------------------------   SetDropExpression  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 11, VisitorRequest.Visit)]
		protected virtual void VisitSetDropExpression(VtSetDropExpression node, TContext ctx)
		{
			// SetDropExpression joins EncodingProjections on the AlterColumnAction route, so the
			// two share every default phase.
			this.VisitAlterColumnAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 11, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetDropExpression(VtSetDropExpression node, TContext ctx)
		{
			this.BeforeChildrenAlterColumnAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 11, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetDropExpression(VtSetDropExpression node, TContext ctx)
		{
			this.AfterChildrenAlterColumnAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 11, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetDropExpression(VtSetDropExpression node, TContext ctx)
		{
			// As elsewhere, the target is chosen by name rather than by overload on the node type,
			// so the call cannot recurse into this hook.
			this.EnterNodeAlterColumnAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 11, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetDropExpression(VtSetDropExpression node, TContext ctx)
		{
			this.ExitNodeAlterColumnAction(node, ctx);
		}
		//-----------------------------   SetSchema  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 12, VisitorRequest.Visit)]
		protected virtual void VisitSetSchema(VtSetSchema node, TContext ctx)
		{
			// SetSchema is the third kind forwarding to the AlterTableSetAction hooks, with the
			// pair 1, 12 on all five of its hooks.
			this.VisitAlterTableSetAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 12, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetSchema(VtSetSchema node, TContext ctx)
		{
			this.BeforeChildrenAlterTableSetAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 12, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetSchema(VtSetSchema node, TContext ctx)
		{
			this.AfterChildrenAlterTableSetAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 12, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetSchema(VtSetSchema node, TContext ctx)
		{
			// The virtual call lets a subclass handle every set action in one place through
			// EnterNodeAlterTableSetAction, or handle SetSchema alone by overriding this method.
			this.EnterNodeAlterTableSetAction(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 12, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetSchema(VtSetSchema node, TContext ctx)
		{
			this.ExitNodeAlterTableSetAction(node, ctx);
		}
		//-----------------------------   DeletePreserveKeyword  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 105, VisitorRequest.Visit)]
		protected virtual void VisitDeletePreserveKeyword(VtDeletePreserveKeyword node, TContext ctx)
		{
			// DeletePreserveKeyword is the third keyword kind here, with the pair 1, 105, and it
			// forwards to the same keyword hooks as AllFirst and EncodingKeyword.
			this.VisitKeyword(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 105, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDeletePreserveKeyword(VtDeletePreserveKeyword node, TContext ctx)
		{
			this.BeforeChildrenKeyword(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 105, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDeletePreserveKeyword(VtDeletePreserveKeyword node, TContext ctx)
		{
			this.AfterChildrenKeyword(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 105, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDeletePreserveKeyword(VtDeletePreserveKeyword node, TContext ctx)
		{
			// Overriding EnterNodeKeyword reaches AllFirst, EncodingKeyword and
			// DeletePreserveKeyword at once. Override this hook to change only this kind.
			this.EnterNodeKeyword(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 105, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDeletePreserveKeyword(VtDeletePreserveKeyword node, TContext ctx)
		{
			// This is the last phase of the last kind in this part of the class. Each of its
			// twelve kinds has all five phases mapped, each to the same phase of its base kind.
			this.ExitNodeKeyword(node, ctx);
		}
	}
}
