/*
 * Supplies default PostgreSQL visitor hooks for a set of DDL syntax-tree node types. Each hook is
 * a protected virtual method whose DelegateRequest attribute names one VisitorRequest phase:
 * Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. No hook does work of its own; each
 * passes its node and the shared TContext on to a more general handler. Some call the inherited
 * handler of the same name, most fall back to the generic Compound handlers, and a few route to a
 * category handler such as StartOption, ColumnConstraint or GeneratedClauseValue. A derived
 * provider can override one hook to change one node at one phase, or override a general handler to
 * change every node routed to it.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;

using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast 
{
    public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region Rules methods stubs
        /// <summary>
        /// Only the EnterNode and ExitNode phases get a hook for PgCreateIndex here. Both defer to
        /// the inherited handler, so overriding one of them leaves the other phase as it was.
        /// </summary>
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateIndex(PgCreateIndex node, TContext ctx)
        {
            // The base qualifier is required. An unqualified call with a PgCreateIndex argument
            // would bind to this same overload, because C# prefers applicable methods declared in
            // the more derived class, and it would recurse until the stack overflows. With the
            // qualifier, the call reaches the SqlDelegateProvider handler instead.
            base.EnterNodeCreateIndex(node,ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateIndex(PgCreateIndex node, TContext ctx)
        {
            // Uses the same base-qualified pattern as the entry hook, so the same recursion rule
            // applies if this call is ever edited.
            base.ExitNodeCreateIndex(node,ctx);
        }
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitNullsDistinctOption(PgNullsDistinctOption node, TContext ctx)
        {
            // PgNullsDistinctOption has no handling of its own and is treated as a generic
            // compound node. The call is unqualified, so it dispatches virtually: a derived
            // provider that overrides VisitCompound also changes what happens here.
            VisitCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNullsDistinctOption(PgNullsDistinctOption node, TContext ctx)
        {
            // Each phase forwards to the Compound handler of the matching phase. Keep this pairing
            // intact when editing, or the node will be processed at the wrong point in the walk.
            BeforeChildrenCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNullsDistinctOption(PgNullsDistinctOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNullsDistinctOption(PgNullsDistinctOption node, TContext ctx)
        {
            // The entry and exit hooks forward to EnterNodeCompound and ExitNodeCompound in the
            // same way, so overriding just one of them changes only that side of the node.
            EnterNodeCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNullsDistinctOption(PgNullsDistinctOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitOpClass(PgOpClass node, TContext ctx)
        {
            // PgOpClass falls back to the generic compound handling for all five phases, through
            // unqualified, virtually dispatched calls.
            VisitCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOpClass(PgOpClass node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOpClass(PgOpClass node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOpClass(PgOpClass node, TContext ctx)
        {
            // To give operator-class nodes their own entry behaviour, override this hook.
            // Overriding EnterNodeCompound instead would affect every node that falls back to it.
            EnterNodeCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOpClass(PgOpClass node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitTableIndexDefinition(PgTableIndexDefinition node, TContext ctx)
        {
            // Like the index-creation hooks, the table-index hooks call the same-named inherited
            // handler through base. Removing the qualifier would make the method call itself.
            base.VisitTableIndexDefinition(node,ctx);
        }
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableIndexDefinition(PgTableIndexDefinition node, TContext ctx)
        {
            // The BeforeChildren and AfterChildren phases for table-index definitions also go to
            // the inherited handlers, so whatever the ANSI-level provider does before and after
            // child nodes still runs for the PostgreSQL subtype.
            base.BeforeChildrenTableIndexDefinition(node,ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableIndexDefinition(PgTableIndexDefinition node, TContext ctx)
        {
            base.AfterChildrenTableIndexDefinition(node,ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableIndexDefinition(PgTableIndexDefinition node, TContext ctx)
        {
            base.EnterNodeTableIndexDefinition(node,ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableIndexDefinition(PgTableIndexDefinition node, TContext ctx)
        {
            // The ExitNode phase for table-index definitions is likewise inherited unchanged.
            base.ExitNodeTableIndexDefinition(node,ctx);
        }
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitUnloggedStartOption(PgUnloggedStartOption node, TContext ctx)
        {
            // The unlogged start option is routed to the StartOption handlers, not the Compound
            // ones. An override of VisitStartOption therefore also covers this node, unless this
            // hook is overridden itself.
            VisitStartOption(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnloggedStartOption(PgUnloggedStartOption node, TContext ctx)
        {
            // The children phases map to BeforeChildrenStartOption and AfterChildrenStartOption,
            // keeping the node in the start-option category at every phase.
            BeforeChildrenStartOption(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnloggedStartOption(PgUnloggedStartOption node, TContext ctx)
        {
            AfterChildrenStartOption(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnloggedStartOption(PgUnloggedStartOption node, TContext ctx)
        {
            // The entry and exit phases also stay within the start-option category.
            EnterNodeStartOption(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnloggedStartOption(PgUnloggedStartOption node, TContext ctx)
        {
            ExitNodeStartOption(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitCheckColumnConstraint(PgCheckColumnConstraint node, TContext ctx)
        {
            // Check column constraints keep the inherited same-named handling. The base qualifier
            // prevents this overload from calling itself.
            base.VisitCheckColumnConstraint(node,ctx);
        }
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCheckColumnConstraint(PgCheckColumnConstraint node, TContext ctx)
        {
            base.BeforeChildrenCheckColumnConstraint(node,ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCheckColumnConstraint(PgCheckColumnConstraint node, TContext ctx)
        {
            base.AfterChildrenCheckColumnConstraint(node,ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCheckColumnConstraint(PgCheckColumnConstraint node, TContext ctx)
        {
            // The EnterNode and ExitNode phases of the check constraint likewise defer to the
            // SqlDelegateProvider handlers.
            base.EnterNodeCheckColumnConstraint(node,ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCheckColumnConstraint(PgCheckColumnConstraint node, TContext ctx)
        {
            base.ExitNodeCheckColumnConstraint(node,ctx);
        }
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitColumnConstraintDeferrable(PgColumnConstraintDeferrable node, TContext ctx)
        {
            // The deferrable clause of a column constraint is handled as a plain compound node,
            // not as a constraint. Overriding the ColumnConstraint handlers has no effect on it.
            VisitCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnConstraintDeferrable(PgColumnConstraintDeferrable node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnConstraintDeferrable(PgColumnConstraintDeferrable node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnConstraintDeferrable(PgColumnConstraintDeferrable node, TContext ctx)
        {
            // Like the other compound fallbacks, entry and exit go through virtually dispatched
            // calls.
            EnterNodeCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnConstraintDeferrable(PgColumnConstraintDeferrable node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitColumnConstraintGenerated(PgColumnConstraintGenerated node, TContext ctx)
        {
            // A generated column constraint is routed to the ColumnConstraint handlers. It
            // therefore shares whatever a derived provider does for column constraints in general,
            // unlike the deferrable and initially clauses, which fall back to Compound.
            VisitColumnConstraint(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnConstraintGenerated(PgColumnConstraintGenerated node, TContext ctx)
        {
            // The children and boundary phases keep the constraint category, so overriding the
            // general column-constraint hooks reaches this node at every phase.
            BeforeChildrenColumnConstraint(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnConstraintGenerated(PgColumnConstraintGenerated node, TContext ctx)
        {
            AfterChildrenColumnConstraint(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnConstraintGenerated(PgColumnConstraintGenerated node, TContext ctx)
        {
            EnterNodeColumnConstraint(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnConstraintGenerated(PgColumnConstraintGenerated node, TContext ctx)
        {
            ExitNodeColumnConstraint(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitColumnConstraintInitially(PgColumnConstraintInitially node, TContext ctx)
        {
            // The initially clause follows the same compound fallback as the deferrable clause.
            // Override these hooks to tell the two clauses apart, because their shared fallback
            // cannot.
            VisitCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnConstraintInitially(PgColumnConstraintInitially node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnConstraintInitially(PgColumnConstraintInitially node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnConstraintInitially(PgColumnConstraintInitially node, TContext ctx)
        {
            // Entry and exit of the initially clause are also plain compound handling.
            EnterNodeCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnConstraintInitially(PgColumnConstraintInitially node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitGeneratedAsStored(PgGeneratedAsStored node, TContext ctx)
        {
            // The stored form of a generated value is routed to the GeneratedClauseValue handlers,
            // so it is processed like any other generated-clause value unless this hook is
            // overridden.
            VisitGeneratedClauseValue(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGeneratedAsStored(PgGeneratedAsStored node, TContext ctx)
        {
            // All five phases keep the GeneratedClauseValue mapping. Changing only some of them
            // would split the node's handling across two categories during one walk.
            BeforeChildrenGeneratedClauseValue(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGeneratedAsStored(PgGeneratedAsStored node, TContext ctx)
        {
            AfterChildrenGeneratedClauseValue(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGeneratedAsStored(PgGeneratedAsStored node, TContext ctx)
        {
            EnterNodeGeneratedClauseValue(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGeneratedAsStored(PgGeneratedAsStored node, TContext ctx)
        {
            ExitNodeGeneratedClauseValue(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitNoInheritOption(PgNoInheritOption node, TContext ctx)
        {
            // The no-inherit option gets the generic compound treatment for all phases.
            VisitCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoInheritOption(PgNoInheritOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoInheritOption(PgNoInheritOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoInheritOption(PgNoInheritOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoInheritOption(PgNoInheritOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitUniqueColumnConstraint(PgUniqueColumnConstraint node, TContext ctx)
        {
            // Unique column constraints keep the inherited same-named handling. As elsewhere,
            // removing the base qualifier would turn each of these calls into self-recursion.
            base.VisitUniqueColumnConstraint(node,ctx);
        }
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUniqueColumnConstraint(PgUniqueColumnConstraint node, TContext ctx)
        {
            base.BeforeChildrenUniqueColumnConstraint(node,ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUniqueColumnConstraint(PgUniqueColumnConstraint node, TContext ctx)
        {
            base.AfterChildrenUniqueColumnConstraint(node,ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUniqueColumnConstraint(PgUniqueColumnConstraint node, TContext ctx)
        {
            base.EnterNodeUniqueColumnConstraint(node,ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUniqueColumnConstraint(PgUniqueColumnConstraint node, TContext ctx)
        {
            // The ExitNode phase of the unique constraint is inherited unchanged, matching the
            // other four phases.
            base.ExitNodeUniqueColumnConstraint(node,ctx);
        }
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitDropCommitAction(PgDropCommitAction node, TContext ctx)
        {
            // The drop commit action is treated as a generic compound node through virtually
            // dispatched calls.
            VisitCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropCommitAction(PgDropCommitAction node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropCommitAction(PgDropCommitAction node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropCommitAction(PgDropCommitAction node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropCommitAction(PgDropCommitAction node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitInherits(PgInherits node, TContext ctx)
        {
            // Unlike the unqualified fallbacks above, base.VisitCompound is a non-virtual call to
            // the SqlDelegateProvider implementation. An override of VisitCompound in this class
            // or in a derived provider is not applied to PgInherits; to change its handling,
            // override this hook instead.
            base.VisitCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInherits(PgInherits node, TContext ctx)
        {
            // The same non-virtual binding holds for every inheritance-list phase, so all five
            // skip any VisitCompound-family override.
            base.BeforeChildrenCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInherits(PgInherits node, TContext ctx)
        {
            base.AfterChildrenCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInherits(PgInherits node, TContext ctx)
        {
            base.EnterNodeCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInherits(PgInherits node, TContext ctx)
        {
            // The exit phase of the inheritance list also calls the base compound handler
            // directly.
            base.ExitNodeCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitPartitionBy(PgPartitionBy node, TContext ctx)
        {
            // PARTITION BY clauses keep the same-named inherited handling, which is reached
            // through base to avoid calling this overload again.
            base.VisitPartitionBy(node,ctx);
        }
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionBy(PgPartitionBy node, TContext ctx)
        {
            base.BeforeChildrenPartitionBy(node,ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionBy(PgPartitionBy node, TContext ctx)
        {
            base.AfterChildrenPartitionBy(node,ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionBy(PgPartitionBy node, TContext ctx)
        {
            // The EnterNode and ExitNode phases of the partition clause also go straight to the
            // inherited handlers.
            base.EnterNodePartitionBy(node,ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionBy(PgPartitionBy node, TContext ctx)
        {
            base.ExitNodePartitionBy(node,ctx);
        }
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitPartitionByElement(PgPartitionByElement node, TContext ctx)
        {
            // Partition-by elements use the base-qualified compound handlers, like the inheritance
            // list. Compound overrides in derived providers do not reach these elements; only
            // overriding these hooks does.
            base.VisitCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionByElement(PgPartitionByElement node, TContext ctx)
        {
            base.BeforeChildrenCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionByElement(PgPartitionByElement node, TContext ctx)
        {
            base.AfterChildrenCompound(node, ctx);
        }

        
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionByElement(PgPartitionByElement node, TContext ctx)
        {
            // The entry phase of a partition-by element also binds non-virtually to the
            // SqlDelegateProvider compound handler.
            base.EnterNodeCompound(node, ctx);
        }

        
        #endregion
    }
	
}
