/*
 * Routes visitor callbacks for the GP dialect's own syntax nodes into the hooks that the inherited
 * Pg provider already offers for each node's more general category. Each node type gets tagged
 * virtual hooks named Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each hook only
 * calls the same-named hook of one category: alter statement, compound node, alter-table action,
 * alter-column action or partition action. A subclass can therefore handle a whole category with
 * one override and still override a single GP node type when it needs different behaviour. The
 * node and the generic context object reach the category hook unchanged, and nothing here reads or
 * alters either.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	[DelegateProviderRoot(2, 106)]
	public abstract partial class GPDelegateProvider<TContext>
	: PgDelegateProvider<TContext> where TContext : class
	{
		/// <summary>
		/// Binds the provider to the shared GP language services instance, so a subclass that needs
		/// nothing else can call the parameterless constructor and get the GP setup.
		/// </summary>
		protected GPDelegateProvider() : base(GPLanguageServices.Instance)
		{
		}
		/// <summary>
		/// Lets a further derived dialect supply its own language services while keeping every GP
		/// forwarding hook. The argument is handed straight to the Pg base constructor without any
		/// check here.
		/// </summary>
		protected GPDelegateProvider(LanguageServices language) : base(language)
		{
		}
		/// <summary>
		/// The first attribute argument equals the first argument of the root attribute on the
		/// class. The second stays the same across the hooks of one node type and changes from one
		/// node type to the next, running 0 through 16 in this class. A new node type follows the
		/// same pattern with a fresh second value shared by all of its hooks.
		/// </summary>
		[DelegateRequest(2, 0, VisitorRequest.Visit)]
		protected virtual void VisitAlterExternalTable(GPAlterExternalTable node, TContext ctx)
		{
			// An external-table alter is handled as an ordinary alter statement. A subclass's
			// override of VisitAlterStatement therefore sees it too, unless this method is itself
			// overridden without calling the base.
			this.VisitAlterStatement(node, ctx);
		}
		/// <summary>
		/// Each phase forwards to the matching phase of the category and never to a different one.
		/// Overriding one phase of the category leaves the other four phases as they were.
		/// </summary>
		[DelegateRequest(2, 0, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterExternalTable(GPAlterExternalTable node, TContext ctx)
		{
			this.BeforeChildrenAlterStatement(node, ctx);
		}
		[DelegateRequest(2, 0, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterExternalTable(GPAlterExternalTable node, TContext ctx)
		{
			this.AfterChildrenAlterStatement(node, ctx);
		}
		[DelegateRequest(2, 0, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterExternalTable(GPAlterExternalTable node, TContext ctx)
		{
			this.EnterNodeAlterStatement(node, ctx);
		}
		/// <summary>
		/// If a subclass overrides the Enter and Exit hooks for this node, it should keep them
		/// paired. Routing one to the category and the other elsewhere would split work across two
		/// different handlers.
		/// </summary>
		[DelegateRequest(2, 0, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterExternalTable(GPAlterExternalTable node, TContext ctx)
		{
			this.ExitNodeAlterStatement(node, ctx);
		}
		/// <summary>
		/// Partition alter nodes use the compound-node hooks, not a more specific alter hook.
		/// Partition choice values and the root-partition analyze option fall back to the same
		/// compound hooks.
		/// </summary>
		[DelegateRequest(2, 1, VisitorRequest.Visit)]
		protected virtual void VisitAlterPartition(GPAlterPartition node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Because the target is the generic compound hook, an override there also runs for every
		/// other node routed to compound. Code that needs only this node should override here
		/// instead.
		/// </summary>
		[DelegateRequest(2, 1, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterPartition(GPAlterPartition node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 1, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterPartition(GPAlterPartition node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 1, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterPartition(GPAlterPartition node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(2, 1, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterPartition(GPAlterPartition node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// A choice value inside a partition alter is routed exactly like its parent partition
		/// alter node. A compound-level handler cannot tell the two apart without inspecting the
		/// node's type.
		/// </summary>
		[DelegateRequest(2, 2, VisitorRequest.Visit)]
		protected virtual void VisitAlterPartitionChoiceValue(GPAlterPartitionChoiceValue node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		[DelegateRequest(2, 2, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterPartitionChoiceValue(GPAlterPartitionChoiceValue node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 2, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterPartitionChoiceValue(GPAlterPartitionChoiceValue node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 2, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterPartitionChoiceValue(GPAlterPartitionChoiceValue node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(2, 2, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterPartitionChoiceValue(GPAlterPartitionChoiceValue node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// Protocol alters share the alter-statement hooks with external-table alters (index 0). A
		/// handler that must treat them differently has to override this hook or test the node
		/// type.
		/// </summary>
		[DelegateRequest(2, 3, VisitorRequest.Visit)]
		protected virtual void VisitAlterProtocol(GPAlterProtocol node, TContext ctx)
		{
			this.VisitAlterStatement(node, ctx);
		}
		/// <summary>
		/// Calling the base from an override keeps the alter-statement behaviour. Leaving the base
		/// call out stops this phase for protocol alters at this level.
		/// </summary>
		[DelegateRequest(2, 3, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterProtocol(GPAlterProtocol node, TContext ctx)
		{
			this.BeforeChildrenAlterStatement(node, ctx);
		}
		[DelegateRequest(2, 3, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterProtocol(GPAlterProtocol node, TContext ctx)
		{
			this.AfterChildrenAlterStatement(node, ctx);
		}
		[DelegateRequest(2, 3, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterProtocol(GPAlterProtocol node, TContext ctx)
		{
			this.EnterNodeAlterStatement(node, ctx);
		}
		[DelegateRequest(2, 3, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterProtocol(GPAlterProtocol node, TContext ctx)
		{
			this.ExitNodeAlterStatement(node, ctx);
		}
		/// <summary>
		/// This node and the SET WITH node (index 6) both go to the alter-table-action hooks. A
		/// handler for table actions receives both without extra wiring.
		/// </summary>
		[DelegateRequest(2, 4, VisitorRequest.Visit)]
		protected virtual void VisitAlterTableAlterPartition(GPAlterTableAlterPartition node, TContext ctx)
		{
			this.VisitAlterTableAction(node, ctx);
		}
		[DelegateRequest(2, 4, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterTableAlterPartition(GPAlterTableAlterPartition node, TContext ctx)
		{
			this.BeforeChildrenAlterTableAction(node, ctx);
		}
		[DelegateRequest(2, 4, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterTableAlterPartition(GPAlterTableAlterPartition node, TContext ctx)
		{
			this.AfterChildrenAlterTableAction(node, ctx);
		}
		[DelegateRequest(2, 4, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterTableAlterPartition(GPAlterTableAlterPartition node, TContext ctx)
		{
			this.EnterNodeAlterTableAction(node, ctx);
		}
		[DelegateRequest(2, 4, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterTableAlterPartition(GPAlterTableAlterPartition node, TContext ctx)
		{
			this.ExitNodeAlterTableAction(node, ctx);
		}
		/// <summary>
		/// Encoding changes are routed as column actions, unlike the neighbouring table-level GP
		/// nodes. A handler written only for alter-table actions will not see this node through the
		/// category hooks.
		/// </summary>
		[DelegateRequest(2, 5, VisitorRequest.Visit)]
		protected virtual void VisitAlterTableSetEncoding(GPAlterTableSetEncoding node, TContext ctx)
		{
			this.VisitAlterColumnAction(node, ctx);
		}
		/// <summary>
		/// The BeforeChildren and AfterChildren calls here match the column-action phases one for
		/// one. A subclass splitting this node off should override both so the column-action pair
		/// is not left half-applied.
		/// </summary>
		[DelegateRequest(2, 5, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterTableSetEncoding(GPAlterTableSetEncoding node, TContext ctx)
		{
			this.BeforeChildrenAlterColumnAction(node, ctx);
		}
		[DelegateRequest(2, 5, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterTableSetEncoding(GPAlterTableSetEncoding node, TContext ctx)
		{
			this.AfterChildrenAlterColumnAction(node, ctx);
		}
		[DelegateRequest(2, 5, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterTableSetEncoding(GPAlterTableSetEncoding node, TContext ctx)
		{
			this.EnterNodeAlterColumnAction(node, ctx);
		}
		[DelegateRequest(2, 5, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterTableSetEncoding(GPAlterTableSetEncoding node, TContext ctx)
		{
			this.ExitNodeAlterColumnAction(node, ctx);
		}
		/// <summary>
		/// The SET WITH form counts as a table action, the same as the partition alter at index 4,
		/// not as a column action like the encoding change.
		/// </summary>
		[DelegateRequest(2, 6, VisitorRequest.Visit)]
		protected virtual void VisitAlterTableSetWith(GPAlterTableSetWith node, TContext ctx)
		{
			this.VisitAlterTableAction(node, ctx);
		}
		[DelegateRequest(2, 6, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterTableSetWith(GPAlterTableSetWith node, TContext ctx)
		{
			this.BeforeChildrenAlterTableAction(node, ctx);
		}
		[DelegateRequest(2, 6, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterTableSetWith(GPAlterTableSetWith node, TContext ctx)
		{
			this.AfterChildrenAlterTableAction(node, ctx);
		}
		[DelegateRequest(2, 6, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterTableSetWith(GPAlterTableSetWith node, TContext ctx)
		{
			this.EnterNodeAlterTableAction(node, ctx);
		}
		[DelegateRequest(2, 6, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterTableSetWith(GPAlterTableSetWith node, TContext ctx)
		{
			this.ExitNodeAlterTableAction(node, ctx);
		}
		/// <summary>
		/// Indices 7 to 15 all forward to the partition-action hooks. One override of a
		/// partition-action phase covers add, default alter, drop, exchange, rename, set
		/// subpartition, both split forms and truncate.
		/// </summary>
		[DelegateRequest(2, 7, VisitorRequest.Visit)]
		protected virtual void VisitAddPartition(GPAddPartition node, TContext ctx)
		{
			this.VisitPartitionAction(node, ctx);
		}
		/// <summary>
		/// Overriding PartitionAction phases in a subclass changes what happens for every partition
		/// node in the 7 to 15 range at once.
		/// </summary>
		[DelegateRequest(2, 7, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAddPartition(GPAddPartition node, TContext ctx)
		{
			this.BeforeChildrenPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 7, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAddPartition(GPAddPartition node, TContext ctx)
		{
			this.AfterChildrenPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 7, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAddPartition(GPAddPartition node, TContext ctx)
		{
			this.EnterNodePartitionAction(node, ctx);
		}
		[DelegateRequest(2, 7, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAddPartition(GPAddPartition node, TContext ctx)
		{
			this.ExitNodePartitionAction(node, ctx);
		}
		/// <summary>
		/// The default-partition alter takes the same partition-action path as a named partition
		/// alter. Only the node type distinguishes them for a category-level handler.
		/// </summary>
		[DelegateRequest(2, 8, VisitorRequest.Visit)]
		protected virtual void VisitAlterDefaultPartition(GPAlterDefaultPartition node, TContext ctx)
		{
			this.VisitPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 8, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterDefaultPartition(GPAlterDefaultPartition node, TContext ctx)
		{
			this.BeforeChildrenPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 8, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterDefaultPartition(GPAlterDefaultPartition node, TContext ctx)
		{
			this.AfterChildrenPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 8, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterDefaultPartition(GPAlterDefaultPartition node, TContext ctx)
		{
			this.EnterNodePartitionAction(node, ctx);
		}
		[DelegateRequest(2, 8, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterDefaultPartition(GPAlterDefaultPartition node, TContext ctx)
		{
			this.ExitNodePartitionAction(node, ctx);
		}
		/// <summary>
		/// Dropping a partition shares the partition-action hooks. Any cleanup a subclass wants for
		/// drops alone belongs in an override here, not in the category hook.
		/// </summary>
		[DelegateRequest(2, 9, VisitorRequest.Visit)]
		protected virtual void VisitDropPartition(GPDropPartition node, TContext ctx)
		{
			this.VisitPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 9, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropPartition(GPDropPartition node, TContext ctx)
		{
			this.BeforeChildrenPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 9, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropPartition(GPDropPartition node, TContext ctx)
		{
			this.AfterChildrenPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 9, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropPartition(GPDropPartition node, TContext ctx)
		{
			this.EnterNodePartitionAction(node, ctx);
		}
		[DelegateRequest(2, 9, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropPartition(GPDropPartition node, TContext ctx)
		{
			this.ExitNodePartitionAction(node, ctx);
		}
		/// <summary>
		/// Exchange is routed like the other partition actions. Nothing in this class looks at the
		/// table being swapped in.
		/// </summary>
		[DelegateRequest(2, 10, VisitorRequest.Visit)]
		protected virtual void VisitExchangePartition(GPExchangePartition node, TContext ctx)
		{
			this.VisitPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 10, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenExchangePartition(GPExchangePartition node, TContext ctx)
		{
			this.BeforeChildrenPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 10, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenExchangePartition(GPExchangePartition node, TContext ctx)
		{
			this.AfterChildrenPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 10, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeExchangePartition(GPExchangePartition node, TContext ctx)
		{
			this.EnterNodePartitionAction(node, ctx);
		}
		[DelegateRequest(2, 10, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeExchangePartition(GPExchangePartition node, TContext ctx)
		{
			this.ExitNodePartitionAction(node, ctx);
		}
		/// <summary>
		/// Rename forwards in every phase to the partition-action hook of the same phase, like the
		/// other entries in this range.
		/// </summary>
		[DelegateRequest(2, 11, VisitorRequest.Visit)]
		protected virtual void VisitRenamePartition(GPRenamePartition node, TContext ctx)
		{
			this.VisitPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 11, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRenamePartition(GPRenamePartition node, TContext ctx)
		{
			this.BeforeChildrenPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 11, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRenamePartition(GPRenamePartition node, TContext ctx)
		{
			this.AfterChildrenPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 11, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRenamePartition(GPRenamePartition node, TContext ctx)
		{
			this.EnterNodePartitionAction(node, ctx);
		}
		[DelegateRequest(2, 11, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRenamePartition(GPRenamePartition node, TContext ctx)
		{
			this.ExitNodePartitionAction(node, ctx);
		}
		/// <summary>
		/// Setting a subpartition template is still a partition action here, not a compound node
		/// like the partition alter at index 1.
		/// </summary>
		[DelegateRequest(2, 12, VisitorRequest.Visit)]
		protected virtual void VisitSetSubpartition(GPSetSubpartition node, TContext ctx)
		{
			this.VisitPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 12, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetSubpartition(GPSetSubpartition node, TContext ctx)
		{
			this.BeforeChildrenPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 12, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetSubpartition(GPSetSubpartition node, TContext ctx)
		{
			this.AfterChildrenPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 12, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetSubpartition(GPSetSubpartition node, TContext ctx)
		{
			this.EnterNodePartitionAction(node, ctx);
		}
		[DelegateRequest(2, 12, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetSubpartition(GPSetSubpartition node, TContext ctx)
		{
			this.ExitNodePartitionAction(node, ctx);
		}
		/// <summary>
		/// The default-partition split (index 13) and the plain split (index 14) are separate node
		/// types with separate hooks. Both still land in the same partition-action methods.
		/// </summary>
		[DelegateRequest(2, 13, VisitorRequest.Visit)]
		protected virtual void VisitSplitDefaultPartition(GPSplitDefaultPartition node, TContext ctx)
		{
			this.VisitPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 13, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSplitDefaultPartition(GPSplitDefaultPartition node, TContext ctx)
		{
			this.BeforeChildrenPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 13, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSplitDefaultPartition(GPSplitDefaultPartition node, TContext ctx)
		{
			this.AfterChildrenPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 13, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSplitDefaultPartition(GPSplitDefaultPartition node, TContext ctx)
		{
			this.EnterNodePartitionAction(node, ctx);
		}
		[DelegateRequest(2, 13, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSplitDefaultPartition(GPSplitDefaultPartition node, TContext ctx)
		{
			this.ExitNodePartitionAction(node, ctx);
		}
		/// <summary>
		/// For a split, the five phases map one to one onto partition-action phases, just as for
		/// the default-partition form above.
		/// </summary>
		[DelegateRequest(2, 14, VisitorRequest.Visit)]
		protected virtual void VisitSplitPartition(GPSplitPartition node, TContext ctx)
		{
			this.VisitPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 14, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSplitPartition(GPSplitPartition node, TContext ctx)
		{
			this.BeforeChildrenPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 14, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSplitPartition(GPSplitPartition node, TContext ctx)
		{
			this.AfterChildrenPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 14, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSplitPartition(GPSplitPartition node, TContext ctx)
		{
			this.EnterNodePartitionAction(node, ctx);
		}
		[DelegateRequest(2, 14, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSplitPartition(GPSplitPartition node, TContext ctx)
		{
			this.ExitNodePartitionAction(node, ctx);
		}
		/// <summary>
		/// Truncate is the last entry that uses the partition-action hooks. Later indices return to
		/// the compound category.
		/// </summary>
		[DelegateRequest(2, 15, VisitorRequest.Visit)]
		protected virtual void VisitTruncatePartition(GPTruncatePartition node, TContext ctx)
		{
			this.VisitPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 15, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTruncatePartition(GPTruncatePartition node, TContext ctx)
		{
			this.BeforeChildrenPartitionAction(node, ctx);
		}
		[DelegateRequest(2, 15, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTruncatePartition(GPTruncatePartition node, TContext ctx)
		{
			this.AfterChildrenPartitionAction(node, ctx);
		}
		/// <summary>
		/// As with every node here, EnterNode forwards to EnterNode of the category. Swapping
		/// targets would change which category handler sees the event.
		/// </summary>
		[DelegateRequest(2, 15, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTruncatePartition(GPTruncatePartition node, TContext ctx)
		{
			this.EnterNodePartitionAction(node, ctx);
		}
		[DelegateRequest(2, 15, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTruncatePartition(GPTruncatePartition node, TContext ctx)
		{
			this.ExitNodePartitionAction(node, ctx);
		}
		/// <summary>
		/// In this class body the option gets only a Visit hook. It is routed to the compound hook,
		/// the same as the partition alter nodes at indices 1 and 2.
		/// </summary>
		[DelegateRequest(2, 16, VisitorRequest.Visit)]
		protected virtual void VisitAnalyzeRootPartitionOption(GPAnalyzeRootPartitionOption node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
	}
}
