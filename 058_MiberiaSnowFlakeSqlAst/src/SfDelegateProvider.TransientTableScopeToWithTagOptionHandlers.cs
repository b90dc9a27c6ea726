/*
 * Routes visitor callbacks for a group of Snowflake AST node types to the handlers of the broader
 * ANSI SQL category each type is treated as: table scope, compound, name, inline view constraint,
 * view specification, statement or copy-into source element. Each node type has a group of
 * protected virtual methods, each tagged with a DelegateRequest attribute naming one
 * VisitorRequest kind and a second argument that is shared inside the group. Every method only
 * forwards the same node and context to the matching general handler, so the context and any state
 * it carries reach the general code unchanged. A derived provider can override one method to give
 * a single node type its own behavior while the rest keep the general handling.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	public abstract partial class SfDelegateProvider<TContext>
		: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
	{
		#region DelegateProviderImplementation/SnowFlake.Sql.Ast.SfTransientTableScope

		/// <summary>
		/// Every handler of SfTransientTableScope carries 169 as the second attribute argument, and
		/// each following node type uses the next value up to 185, so a handler copied between
		/// regions needs both its parameter type and this number changed to match its new group.
		/// </summary>
		[DelegateRequest(1, 169, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTransientTableScope(
			SfTransientTableScope node, TContext ctx)
		{
			// Delegates to the general table-scope handler; an override here that does not call
			// base drops that general BeforeChildren work for transient scopes only, while
			// volatile scopes still reach it through their own handler below.
			this.BeforeChildrenTableScope(node, ctx);
		}

		/// <summary>
		/// Pairs with the BeforeChildren handler above; keep both forwarding, or override both, so
		/// that work begun before the children of a transient scope has a matching step after them.
		/// </summary>
		[DelegateRequest(1, 169, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTransientTableScope(
			SfTransientTableScope node, TContext ctx)
		{
			this.AfterChildrenTableScope(node, ctx);
		}

		/// <summary>
		/// Enter and Exit for transient scopes reuse the table-scope handlers, so a transient table
		/// scope is indistinguishable from a plain one to any provider that only overrides the
		/// TableScope methods.
		/// </summary>
		[DelegateRequest(1, 169, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTransientTableScope(SfTransientTableScope node, TContext ctx)
		{
			this.EnterNodeTableScope(node, ctx);
		}

		[DelegateRequest(1, 169, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTransientTableScope(SfTransientTableScope node, TContext ctx)
		{
			this.ExitNodeTableScope(node, ctx);
		}

		#endregion DelegateProviderImplementation/SnowFlake.Sql.Ast.SfTransientTableScope
		#region DelegateProviderImplementation/SnowFlake.Sql.Ast.SfVolatileTableScope

		/// <summary>
		/// Same forwarding pattern as the transient scope region, with 170 as the group value.
		/// </summary>
		[DelegateRequest(1, 170, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitVolatileTableScope(SfVolatileTableScope node, TContext ctx)
		{
			// The call is virtual, so the result depends on the most-derived override: if a
			// subclass overrides VisitTableScope, a volatile scope reaching this method also ends
			// in that override, unless this method itself is overridden without calling base.
			this.VisitTableScope(node, ctx);
		}

		[DelegateRequest(1, 170, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenVolatileTableScope(
			SfVolatileTableScope node, TContext ctx)
		{
			this.BeforeChildrenTableScope(node, ctx);
		}

		[DelegateRequest(1, 170, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenVolatileTableScope(
			SfVolatileTableScope node, TContext ctx)
		{
			this.AfterChildrenTableScope(node, ctx);
		}

		[DelegateRequest(1, 170, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeVolatileTableScope(SfVolatileTableScope node, TContext ctx)
		{
			this.EnterNodeTableScope(node, ctx);
		}

		/// <summary>
		/// Exit forwards to the table-scope exit, matching the EnterNode handler above so both
		/// sides of the node go through the same category.
		/// </summary>
		[DelegateRequest(1, 170, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeVolatileTableScope(SfVolatileTableScope node, TContext ctx)
		{
			this.ExitNodeTableScope(node, ctx);
		}

		#endregion DelegateProviderImplementation/SnowFlake.Sql.Ast.SfVolatileTableScope
		#region DelegateProviderImplementation/SnowFlake.Sql.Ast.SfWithPriorNames

		/// <summary>
		/// SfWithPriorNames is handled as a generic compound node rather than a table scope, so
		/// overrides of the TableScope handlers in this file do not affect it.
		/// </summary>
		[DelegateRequest(1, 171, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitWithPriorNames(SfWithPriorNames node, TContext ctx)
		{
			// Sends the node through the catch-all compound visit; to give this node dedicated
			// output, override this method rather than VisitCompound, which would change every
			// compound-routed type in this file at once.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 171, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithPriorNames(SfWithPriorNames node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 171, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithPriorNames(SfWithPriorNames node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 171, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithPriorNames(SfWithPriorNames node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// Closes the compound routing for SfWithPriorNames, mirroring EnterNodeWithPriorNames.
		/// </summary>
		[DelegateRequest(1, 171, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithPriorNames(SfWithPriorNames node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		#endregion DelegateProviderImplementation/SnowFlake.Sql.Ast.SfWithPriorNames
		#region DelegateProviderImplementation/SnowFlake.Sql.Ast.SfColumnNameComment

		/// <summary>
		/// Column-name comments are visited as names, so the name handlers receive them just as
		/// they receive an ordinary SqlName.
		/// </summary>
		[DelegateRequest(1, 172, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitColumnNameComment(SfColumnNameComment node, TContext ctx)
		{
			// The explicit cast to SqlName makes overload resolution bind to the name handler that
			// takes SqlName, even if another VisitName overload would otherwise match
			// SfColumnNameComment more closely.
			VisitName((SqlName)node, ctx);
		}

		[DelegateRequest(1, 172, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenColumnNameComment(SfColumnNameComment node, TContext ctx)
		{
			// Same cast as the Visit handler, keeping all handlers for this node on the SqlName
			// overloads so the Before and After steps pair up.
			BeforeChildrenName((SqlName)node, ctx);
		}

		[DelegateRequest(1, 172, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenColumnNameComment(SfColumnNameComment node, TContext ctx)
		{
			AfterChildrenName((SqlName)node, ctx);
		}

		[DelegateRequest(1, 172, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeColumnNameComment(SfColumnNameComment node, TContext ctx)
		{
			EnterNodeName((SqlName)node, ctx);
		}

		[DelegateRequest(1, 172, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeColumnNameComment(SfColumnNameComment node, TContext ctx)
		{
			ExitNodeName((SqlName)node, ctx);
		}

		#endregion DelegateProviderImplementation/SnowFlake.Sql.Ast.SfColumnNameComment
		#region DelegateProviderImplementation/SnowFlake.Sql.Ast.SfInlineViewUniqueConstraint

		/// <summary>
		/// The unique, primary key and references constraint types below all route to the same
		/// InlineViewConstraint handlers, so one override of those handlers changes all three at
		/// once.
		/// </summary>
		[DelegateRequest(1, 173, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitInlineViewUniqueConstraint(SfInlineViewUniqueConstraint node, TContext ctx)
		{
			// For example, with VisitInlineViewConstraint overridden, visiting an
			// SfInlineViewUniqueConstraint runs that override; overriding only this method instead
			// changes unique constraints alone.
			VisitInlineViewConstraint(node, ctx);
		}

		[DelegateRequest(1, 173, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInlineViewUniqueConstraint(SfInlineViewUniqueConstraint node, TContext ctx)
		{
			BeforeChildrenInlineViewConstraint(node, ctx);
		}

		[DelegateRequest(1, 173, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInlineViewUniqueConstraint(SfInlineViewUniqueConstraint node, TContext ctx)
		{
			AfterChildrenInlineViewConstraint(node, ctx);
		}

		[DelegateRequest(1, 173, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInlineViewUniqueConstraint(SfInlineViewUniqueConstraint node, TContext ctx)
		{
			EnterNodeInlineViewConstraint(node, ctx);
		}

		[DelegateRequest(1, 173, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInlineViewUniqueConstraint(SfInlineViewUniqueConstraint node, TContext ctx)
		{
			ExitNodeInlineViewConstraint(node, ctx);
		}

		#endregion DelegateProviderImplementation/SnowFlake.Sql.Ast.SfInlineViewUniqueConstraint
		#region DelegateProviderImplementation/SnowFlake.Sql.Ast.SfInlineViewPrimaryKeyConstraint

		/// <summary>
		/// Primary key constraints share the inline view constraint handling, using 174 as the
		/// group value.
		/// </summary>
		[DelegateRequest(1, 174, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitInlineViewPrimaryKeyConstraint(SfInlineViewPrimaryKeyConstraint node, TContext ctx)
		{
			// No cast is used here, so the compiler chooses the best InlineViewConstraint overload
			// for SfInlineViewPrimaryKeyConstraint; adding an overload closer to this type would
			// redirect this call.
			VisitInlineViewConstraint(node, ctx);
		}

		[DelegateRequest(1, 174, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInlineViewPrimaryKeyConstraint(SfInlineViewPrimaryKeyConstraint node, TContext ctx)
		{
			BeforeChildrenInlineViewConstraint(node, ctx);
		}

		[DelegateRequest(1, 174, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInlineViewPrimaryKeyConstraint(SfInlineViewPrimaryKeyConstraint node, TContext ctx)
		{
			AfterChildrenInlineViewConstraint(node, ctx);
		}

		[DelegateRequest(1, 174, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInlineViewPrimaryKeyConstraint(SfInlineViewPrimaryKeyConstraint node, TContext ctx)
		{
			EnterNodeInlineViewConstraint(node, ctx);
		}

		[DelegateRequest(1, 174, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInlineViewPrimaryKeyConstraint(SfInlineViewPrimaryKeyConstraint node, TContext ctx)
		{
			ExitNodeInlineViewConstraint(node, ctx);
		}

		#endregion DelegateProviderImplementation/SnowFlake.Sql.Ast.SfInlineViewPrimaryKeyConstraint
		#region DelegateProviderImplementation/SnowFlake.Sql.Ast.SfInlineViewReferencesConstraint

		/// <summary>
		/// References constraints are routed like the other inline view constraints, with 175 as
		/// the group value.
		/// </summary>
		[DelegateRequest(1, 175, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitInlineViewReferencesConstraint(SfInlineViewReferencesConstraint node, TContext ctx)
		{
			VisitInlineViewConstraint(node, ctx);
		}

		[DelegateRequest(1, 175, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInlineViewReferencesConstraint(SfInlineViewReferencesConstraint node, TContext ctx)
		{
			BeforeChildrenInlineViewConstraint(node, ctx);
		}

		[DelegateRequest(1, 175, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInlineViewReferencesConstraint(SfInlineViewReferencesConstraint node, TContext ctx)
		{
			AfterChildrenInlineViewConstraint(node, ctx);
		}

		[DelegateRequest(1, 175, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInlineViewReferencesConstraint(SfInlineViewReferencesConstraint node, TContext ctx)
		{
			EnterNodeInlineViewConstraint(node, ctx);
		}

		[DelegateRequest(1, 175, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInlineViewReferencesConstraint(SfInlineViewReferencesConstraint node, TContext ctx)
		{
			// Last handler of the inline constraint group; the out-of-line constraint that follows
			// takes a different route.
			ExitNodeInlineViewConstraint(node, ctx);
		}

		#endregion DelegateProviderImplementation/SnowFlake.Sql.Ast.SfInlineViewReferencesConstraint
		#region DelegateProviderImplementation/SnowFlake.Sql.Ast.SfOutOfLineViewConstraint

		/// <summary>
		/// Out-of-line view constraints go to the compound handlers, not the InlineViewConstraint
		/// ones, so overriding the inline constraint handlers does not reach this node.
		/// </summary>
		[DelegateRequest(1, 176, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitOutOfLineViewConstraint(SfOutOfLineViewConstraint node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 176, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOutOfLineViewConstraint(SfOutOfLineViewConstraint node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 176, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOutOfLineViewConstraint(SfOutOfLineViewConstraint node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 176, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOutOfLineViewConstraint(SfOutOfLineViewConstraint node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 176, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOutOfLineViewConstraint(SfOutOfLineViewConstraint node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		#endregion DelegateProviderImplementation/SnowFlake.Sql.Ast.SfOutOfLineViewConstraint
		#region DelegateProviderImplementation/SnowFlake.Sql.Ast.SfViewClusterBy

		/// <summary>
		/// Cluster-by clauses of a view are treated as view specifications.
		/// </summary>
		[DelegateRequest(1, 177, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitViewClusterBy(SfViewClusterBy node, TContext ctx)
		{
			// The cast fixes the call to the SqlViewSpecification overload; by contrast the
			// SfViewCopyGrants handlers pass the node uncast, so a new overload closer to one of
			// these types would capture the copy-grants calls but leave these on the
			// SqlViewSpecification one.
			VisitViewSpecification((SqlViewSpecification)node, ctx);
		}

		[DelegateRequest(1, 177, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenViewClusterBy(SfViewClusterBy node, TContext ctx)
		{
			BeforeChildrenViewSpecification((SqlViewSpecification)node, ctx);
		}

		[DelegateRequest(1, 177, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenViewClusterBy(SfViewClusterBy node, TContext ctx)
		{
			AfterChildrenViewSpecification((SqlViewSpecification)node, ctx);
		}

		[DelegateRequest(1, 177, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeViewClusterBy(SfViewClusterBy node, TContext ctx)
		{
			EnterNodeViewSpecification((SqlViewSpecification)node, ctx);
		}

		[DelegateRequest(1, 177, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeViewClusterBy(SfViewClusterBy node, TContext ctx)
		{
			// Keeps the same cast as the other cluster-by handlers so Enter and Exit bind to the
			// same overload family.
			ExitNodeViewSpecification((SqlViewSpecification)node, ctx);
		}

		#endregion DelegateProviderImplementation/SnowFlake.Sql.Ast.SfViewClusterBy
		#region DelegateProviderImplementation/SnowFlake.Sql.Ast.SfViewColumnSpecification

		/// <summary>
		/// View column specifications are plain compound nodes here, with 178 as the group value.
		/// </summary>
		[DelegateRequest(1, 178, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitViewColumnSpecification(SfViewColumnSpecification node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 178, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenViewColumnSpecification(SfViewColumnSpecification node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 178, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenViewColumnSpecification(SfViewColumnSpecification node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 178, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeViewColumnSpecification(SfViewColumnSpecification node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 178, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeViewColumnSpecification(SfViewColumnSpecification node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		#endregion DelegateProviderImplementation/SnowFlake.Sql.Ast.SfViewColumnSpecification
		#region DelegateProviderImplementation/SnowFlake.Sql.Ast.SfViewConstraintProperties

		/// <summary>
		/// Constraint properties of a view also fall back to the compound handlers; overriding this
		/// group customizes them without touching the constraint nodes above.
		/// </summary>
		[DelegateRequest(1, 179, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitViewConstraintProperties(SfViewConstraintProperties node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 179, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenViewConstraintProperties(SfViewConstraintProperties node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 179, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenViewConstraintProperties(SfViewConstraintProperties node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 179, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeViewConstraintProperties(SfViewConstraintProperties node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 179, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeViewConstraintProperties(SfViewConstraintProperties node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		#endregion DelegateProviderImplementation/SnowFlake.Sql.Ast.SfViewConstraintProperties
		#region DelegateProviderImplementation/SnowFlake.Sql.Ast.SfViewCopyGrants

		/// <summary>
		/// Copy-grants shares the view specification handlers with the cluster-by clause but passes
		/// the node without a cast.
		/// </summary>
		[DelegateRequest(1, 180, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitViewCopyGrants(SfViewCopyGrants node, TContext ctx)
		{
			// With no cast, overload resolution uses the static type SfViewCopyGrants to pick the
			// ViewSpecification handler, which is the point where this group can diverge from the
			// cluster-by group.
			VisitViewSpecification(node, ctx);
		}

		[DelegateRequest(1, 180, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenViewCopyGrants(SfViewCopyGrants node, TContext ctx)
		{
			BeforeChildrenViewSpecification(node, ctx);
		}

		[DelegateRequest(1, 180, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenViewCopyGrants(SfViewCopyGrants node, TContext ctx)
		{
			AfterChildrenViewSpecification(node, ctx);
		}

		[DelegateRequest(1, 180, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeViewCopyGrants(SfViewCopyGrants node, TContext ctx)
		{
			EnterNodeViewSpecification(node, ctx);
		}

		[DelegateRequest(1, 180, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeViewCopyGrants(SfViewCopyGrants node, TContext ctx)
		{
			ExitNodeViewSpecification(node, ctx);
		}

		#endregion DelegateProviderImplementation/SnowFlake.Sql.Ast.SfViewCopyGrants
		#region DelegateProviderImplementation/SnowFlake.Sql.Ast.SfWithTagOption

		/// <summary>
		/// The tag option is routed as a compound node, using 181 as the group value.
		/// </summary>
		[DelegateRequest(1, 181, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitWithTagOption(SfWithTagOption node, TContext ctx)
		{
			// Any override of VisitCompound also runs here, since this handler adds nothing before
			// or after the forwarded call.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 181, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithTagOption(SfWithTagOption node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 181, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithTagOption(SfWithTagOption node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 181, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithTagOption(SfWithTagOption node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 181, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithTagOption(SfWithTagOption node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		#endregion DelegateProviderImplementation/SnowFlake.Sql.Ast.SfWithTagOption
		#region DelegateProviderImplementation/SnowFlake.Sql.Ast.SfCreateTask

		/// <summary>
		/// Task creation is visited as a statement, so statement-level handlers such as VisitStat
		/// see it alongside the other statement types.
		/// </summary>
		[DelegateRequest(1, 182, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitCreateTask(SfCreateTask node, TContext ctx)
		{
			// Forwards unchanged; a provider that needs task-specific output overrides this method
			// and can still call VisitStat to keep the shared statement handling.
			this.VisitStat(node, ctx);
		}

		[DelegateRequest(1, 182, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateTask(SfCreateTask node, TContext ctx)
		{
			this.BeforeChildrenStat(node, ctx);
		}

		[DelegateRequest(1, 182, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateTask(SfCreateTask node, TContext ctx)
		{
			this.AfterChildrenStat(node, ctx);
		}

		[DelegateRequest(1, 182, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateTask(SfCreateTask node, TContext ctx)
		{
			this.EnterNodeStat(node, ctx);
		}

		[DelegateRequest(1, 182, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateTask(SfCreateTask node, TContext ctx)
		{
			// Closes the statement routing for SfCreateTask, matching EnterNodeCreateTask.
			this.ExitNodeStat(node, ctx);
		}

		#endregion DelegateProviderImplementation/SnowFlake.Sql.Ast.SfCreateTask
		#region DelegateProviderImplementation/SnowFlake.Sql.Ast.SfCopyInto

		/// <summary>
		/// Copy-into commands also route to the statement handlers, so both this node and
		/// SfCreateTask share any statement-level override.
		/// </summary>
		[DelegateRequest(1, 183, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitCopyInto(SfCopyInto node, TContext ctx)
		{
			this.VisitStat(node, ctx);
		}

		[DelegateRequest(1, 183, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCopyInto(SfCopyInto node, TContext ctx)
		{
			this.BeforeChildrenStat(node, ctx);
		}

		[DelegateRequest(1, 183, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCopyInto(SfCopyInto node, TContext ctx)
		{
			this.AfterChildrenStat(node, ctx);
		}

		[DelegateRequest(1, 183, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCopyInto(SfCopyInto node, TContext ctx)
		{
			this.EnterNodeStat(node, ctx);
		}

		[DelegateRequest(1, 183, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCopyInto(SfCopyInto node, TContext ctx)
		{
			// Exit for copy-into mirrors its EnterNode handler through the statement category.
			this.ExitNodeStat(node, ctx);
		}

		#endregion DelegateProviderImplementation/SnowFlake.Sql.Ast.SfCopyInto
		#region DelegateProviderImplementation/SnowFlake.Sql.Ast.SfCopyIntoColNames

		/// <summary>
		/// The column name list of a copy-into command is handled as a plain compound node rather
		/// than through the statement handlers used by its parent.
		/// </summary>
		[DelegateRequest(1, 184, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitCopyIntoColNames(SfCopyIntoColNames node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 184, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCopyIntoColNames(SfCopyIntoColNames node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 184, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCopyIntoColNames(SfCopyIntoColNames node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 184, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCopyIntoColNames(SfCopyIntoColNames node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 184, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCopyIntoColNames(SfCopyIntoColNames node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		#endregion DelegateProviderImplementation/SnowFlake.Sql.Ast.SfCopyIntoColNames
		#region DelegateProviderImplementation/SnowFlake.Sql.Ast.SfCopyIntoFromClause

		/// <summary>
		/// The from clause of a copy-into command is routed to the copy-into source element
		/// handlers, giving it a category separate from both statements and generic compounds.
		/// </summary>
		[DelegateRequest(1, 185, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitCopyIntoFromClause(SfCopyIntoFromClause node, TContext ctx)
		{
			// Passes the node uncast, so the CopyIntoSourceElement overload chosen is the best
			// match for SfCopyIntoFromClause.
			VisitCopyIntoSourceElement(node, ctx);
		}

		[DelegateRequest(1, 185, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCopyIntoFromClause(SfCopyIntoFromClause node, TContext ctx)
		{
			BeforeChildrenCopyIntoSourceElement(node, ctx);
		}

		/// <summary>
		/// Closes the child traversal for the from clause through the same source element category
		/// as its BeforeChildren handler.
		/// </summary>
		[DelegateRequest(1, 185, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCopyIntoFromClause(SfCopyIntoFromClause node, TContext ctx)
		{
			AfterChildrenCopyIntoSourceElement(node, ctx);
		}

		#endregion DelegateProviderImplementation/SnowFlake.Sql.Ast.SfCopyIntoFromClause
	}
}
