/*
 * Routes visitor callbacks for a batch of DB2-specific syntax-tree nodes to the generic SQL
 * handlers of the base node kinds they extend, so a DB2 tree is processed by the same logic as the
 * ANSI tree. Each node type has protected virtual handlers for the VisitorRequest phases, each
 * tagged with a DelegateRequest attribute whose second number is shared by all handlers of that
 * node type and differs between node types. Every handler passes the node and the context on
 * unchanged to the matching base-kind handler for the same phase. No fields are declared, so no
 * state is kept here. Behaviour comes from the base handlers or from subclass overrides of these
 * methods.
 */
#region Using Directives

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;


using Miberia.AnsiSql.AST;

#endregion

namespace Miberia.DB2.Sql.Ast {
    public abstract partial class Db2DelegateProvider<TContext>: SqlDelegateProvider<TContext> {
        #region Variables Declaration

        #endregion //  Variables Declaration

        #region Properties

        #endregion //  Properties

        #region Constructors



        #endregion //  Constructors

        #region Parsing Methods

        #region Db2DelegateProvider
        // SqlSelectBodyClause

        [DelegateRequest(1, 378, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReadOnlyClause(Db2ReadOnlyClause node, TContext ctx)
        {
            // The read-only clause gets its exit phase handled as a select-body clause. No cast is
            // needed: the target's name differs from this method's, so the call cannot resolve
            // back to itself, and the node converts implicitly to whatever parameter type that
            // handler takes.
            this.ExitNodeSelectBodyClause(node, ctx);
        }


        // SqlSelect

        [DelegateRequest(1, 379, VisitorRequest.Visit)]
        protected virtual void VisitSelect(Db2Select node, TContext ctx)
        {
            // The cast to SqlSelect is required. The base overload has the same name, so without
            // the cast, overload resolution would prefer this Db2Select overload as the better
            // match, and the call would recurse until the stack overflows.
            this.VisitSelect((SqlSelect)node, ctx);
        }


        /// <summary>
        /// All Db2Select handlers carry tag 379, and only the VisitorRequest value tells them
        /// apart. When copying a handler, the phase must be changed along with the method name.
        /// </summary>
        [DelegateRequest(1, 379, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSelect(Db2Select node, TContext ctx)
        {
            // Same cast as in VisitSelect, for the same reason: the SqlSelect overload shares this
            // method's name.
            this.BeforeChildrenSelect((SqlSelect)node, ctx);
        }


        [DelegateRequest(1, 379, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSelect(Db2Select node, TContext ctx)
        {
            // Removing this cast would make the method call itself endlessly rather than reach the
            // SqlSelect handler.
            this.AfterChildrenSelect((SqlSelect)node, ctx);
        }


        [DelegateRequest(1, 379, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSelect(Db2Select node, TContext ctx)
        {
            // The cast selects the base overload. The context passes through untouched, so any
            // state the base enter handler keeps in it is shared with DB2 select nodes.
            this.EnterNodeSelect((SqlSelect)node, ctx);
        }


        [DelegateRequest(1, 379, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSelect(Db2Select node, TContext ctx)
        {
            // Exit mirrors enter: both go to the SqlSelect handlers, so anything the base enter
            // step sets up in the context is there for the base exit step to use.
            this.ExitNodeSelect((SqlSelect)node, ctx);
        }


        // SqlSelectBodyClause

        [DelegateRequest(1, 380, VisitorRequest.Visit)]
        protected virtual void VisitUpdateClause(Db2UpdateClause node, TContext ctx)
        {
            // Update clauses are handled as select-body clauses, like the read-only clause. The
            // cast only fixes the static type. The target's name differs from this method's, so
            // recursion is not a risk, and the other phases of this node pass the node without a
            // cast.
            this.VisitSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }


        /// <summary>
        /// Tag 380 groups the five update-clause handlers. Each one forwards to the
        /// select-body-clause handler for its own phase and to no other phase.
        /// </summary>
        [DelegateRequest(1, 380, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateClause(Db2UpdateClause node, TContext ctx)
        {
            // No cast is needed because the method name differs from this one. The implicit
            // conversion from Db2UpdateClause picks the select-body overload.
            this.BeforeChildrenSelectBodyClause(node, ctx);
        }


        [DelegateRequest(1, 380, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateClause(Db2UpdateClause node, TContext ctx)
        {
            this.AfterChildrenSelectBodyClause(node, ctx);
        }


        [DelegateRequest(1, 380, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateClause(Db2UpdateClause node, TContext ctx)
        {
            this.EnterNodeSelectBodyClause(node, ctx);
        }


        [DelegateRequest(1, 380, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateClause(Db2UpdateClause node, TContext ctx)
        {
            // The exit phase lands on the same select-body exit handler that
            // ExitNodeReadOnlyClause uses, so both clause kinds share its behaviour.
            this.ExitNodeSelectBodyClause(node, ctx);
        }


        // SqlCompound

        [DelegateRequest(1, 381, VisitorRequest.Visit)]
        protected virtual void VisitValuesClause(Db2ValuesClause node, TContext ctx)
        {
            // A values clause is treated as a generic compound node. The same compound handlers
            // also receive values rows, set-variable elements, autoresize, container clauses and
            // items, database containers and from-N-to-M nodes, so a change there affects all of
            // these node types at once.
            this.VisitCompound(node, ctx);
        }


        /// <summary>
        /// Tag 381 is shared only by the values-clause handlers; values rows use 382 even though
        /// both forward to the same compound targets.
        /// </summary>
        [DelegateRequest(1, 381, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenValuesClause(Db2ValuesClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 381, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenValuesClause(Db2ValuesClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 381, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeValuesClause(Db2ValuesClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 381, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeValuesClause(Db2ValuesClause node, TContext ctx)
        {
            // A values clause and its rows end in the same compound exit handler. To tell them
            // apart there, a subclass must override one of these typed handlers.
            this.ExitNodeCompound(node, ctx);
        }


        // SqlCompound

        [DelegateRequest(1, 382, VisitorRequest.Visit)]
        protected virtual void VisitValuesRow(Db2ValuesRow node, TContext ctx)
        {
            // Each values row is forwarded on its own, separately from its enclosing clause. To
            // treat rows differently from the clause, override these Db2ValuesRow handlers rather
            // than the compound ones, which both share.
            this.VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 382, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenValuesRow(Db2ValuesRow node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 382, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenValuesRow(Db2ValuesRow node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 382, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeValuesRow(Db2ValuesRow node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 382, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeValuesRow(Db2ValuesRow node, TContext ctx)
        {
            // The row's exit phase, like its other phases, keeps the node's runtime type, so the
            // compound handler can still inspect it if needed.
            this.ExitNodeCompound(node, ctx);
        }


        // SqlStat

        [DelegateRequest(1, 383, VisitorRequest.Visit)]
        protected virtual void VisitSetVariable(Db2SetVariable node, TContext ctx)
        {
            // The set-variable node is treated as a statement, so it reaches the Stat handlers
            // rather than the compound ones. Its elements, tag 384, go to the compound handlers
            // instead.
            this.VisitStat(node, ctx);
        }


        /// <summary>
        /// Tag 383 covers the five set-variable handlers. All of them target the Stat family, so
        /// the statement-level base logic runs for every phase of this node.
        /// </summary>
        [DelegateRequest(1, 383, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetVariable(Db2SetVariable node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }


        [DelegateRequest(1, 383, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetVariable(Db2SetVariable node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }


        [DelegateRequest(1, 383, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetVariable(Db2SetVariable node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }


        [DelegateRequest(1, 383, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetVariable(Db2SetVariable node, TContext ctx)
        {
            // Exit goes to the statement exit handler, matching the statement enter handler used
            // above, so the two form one pair.
            this.ExitNodeStat(node, ctx);
        }


        // SqlCompound

        [DelegateRequest(1, 384, VisitorRequest.Visit)]
        protected virtual void VisitSetVariableElement(Db2SetVariableElement node, TContext ctx)
        {
            // Each assignment element inside a set-variable statement is handled as a compound
            // node. This differs from its parent, which is handled as a statement.
            this.VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 384, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetVariableElement(Db2SetVariableElement node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 384, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetVariableElement(Db2SetVariableElement node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 384, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetVariableElement(Db2SetVariableElement node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 384, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetVariableElement(Db2SetVariableElement node, TContext ctx)
        {
            // Element exit ends in the compound exit handler, not the statement one used by the
            // enclosing set-variable node.
            this.ExitNodeCompound(node, ctx);
        }


        // SqlCompound

        [DelegateRequest(1, 385, VisitorRequest.Visit)]
        protected virtual void VisitAutoresize(Db2Autoresize node, TContext ctx)
        {
            // Autoresize is forwarded to the compound handlers, not to the tablespace-body-option
            // handlers used by buffer pool, extent size and the other option nodes.
            this.VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 385, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAutoresize(Db2Autoresize node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 385, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAutoresize(Db2Autoresize node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 385, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAutoresize(Db2Autoresize node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 385, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAutoresize(Db2Autoresize node, TContext ctx)
        {
            // The autoresize exit phase, like its other phases, stays in the compound family.
            this.ExitNodeCompound(node, ctx);
        }


        // SqlTablespaceBodyOption

        [DelegateRequest(1, 386, VisitorRequest.Visit)]
        protected virtual void VisitBufferPool(Db2BufferPool node, TContext ctx)
        {
            // Buffer pool is the first of five nodes, with tags 386 and 391 to 394, that go to the
            // tablespace-body-option handlers. Behaviour shared by all tablespace options belongs
            // in those targets. Behaviour for one option alone belongs in its own override here.
            this.VisitTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// The same option target is used for every phase, so the base option handlers see each
        /// buffer pool node once per phase.
        /// </summary>
        [DelegateRequest(1, 386, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBufferPool(Db2BufferPool node, TContext ctx)
        {
            this.BeforeChildrenTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 386, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBufferPool(Db2BufferPool node, TContext ctx)
        {
            this.AfterChildrenTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 386, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBufferPool(Db2BufferPool node, TContext ctx)
        {
            this.EnterNodeTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 386, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBufferPool(Db2BufferPool node, TContext ctx)
        {
            // The exit phase completes the buffer pool's run through the tablespace-body-option
            // family.
            this.ExitNodeTablespaceBodyOption(node, ctx);
        }


        // SqlCompound

        [DelegateRequest(1, 387, VisitorRequest.Visit)]
        protected virtual void VisitContainerClause(Db2ContainerClause node, TContext ctx)
        {
            // Container clauses, their items (tag 388) and database containers (tag 390) all go to
            // the compound handlers, even though they appear within tablespace definitions.
            this.VisitCompound(node, ctx);
        }


        /// <summary>
        /// Tag 387 groups the container-clause handlers, kept separate from the container-item tag
        /// 388.
        /// </summary>
        [DelegateRequest(1, 387, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenContainerClause(Db2ContainerClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 387, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenContainerClause(Db2ContainerClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 387, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeContainerClause(Db2ContainerClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 387, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeContainerClause(Db2ContainerClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }


        // SqlCompound

        [DelegateRequest(1, 388, VisitorRequest.Visit)]
        protected virtual void VisitContainerItem(Db2ContainerItem node, TContext ctx)
        {
            // Each container item is forwarded on its own, so the compound handlers run for every
            // item as well as for the clause that holds it.
            this.VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 388, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenContainerItem(Db2ContainerItem node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 388, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenContainerItem(Db2ContainerItem node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 388, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeContainerItem(Db2ContainerItem node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 388, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeContainerItem(Db2ContainerItem node, TContext ctx)
        {
            // Item exit uses the compound exit handler shared with its enclosing clause.
            this.ExitNodeCompound(node, ctx);
        }


        // SqlDataDefinitionLanguage

        [DelegateRequest(1, 389, VisitorRequest.Visit)]
        protected virtual void VisitCreateTablespace(Db2CreateTablespace node, TContext ctx)
        {
            // Create tablespace is handled as a data-definition statement. The cast only fixes the
            // static type: the target's name differs from this method's, so recursion is not a
            // risk, and the other phases of this node pass it without a cast.
            this.VisitDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);
        }


        /// <summary>
        /// Tag 389 is the only tag in this group whose handlers target the data-definition family.
        /// </summary>
        [DelegateRequest(1, 389, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTablespace(Db2CreateTablespace node, TContext ctx)
        {
            this.BeforeChildrenDataDefinitionLanguage(node, ctx);
        }


        [DelegateRequest(1, 389, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTablespace(Db2CreateTablespace node, TContext ctx)
        {
            this.AfterChildrenDataDefinitionLanguage(node, ctx);
        }


        [DelegateRequest(1, 389, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTablespace(Db2CreateTablespace node, TContext ctx)
        {
            this.EnterNodeDataDefinitionLanguage(node, ctx);
        }


        [DelegateRequest(1, 389, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTablespace(Db2CreateTablespace node, TContext ctx)
        {
            // Exit goes to the data-definition exit handler, pairing with the enter handler above
            // for the same node.
            this.ExitNodeDataDefinitionLanguage(node, ctx);
        }


        // SqlCompound

        [DelegateRequest(1, 390, VisitorRequest.Visit)]
        protected virtual void VisitDatabaseContainer(Db2DatabaseContainer node, TContext ctx)
        {
            // Database containers go to the compound handlers, unlike the tablespace statement
            // that holds them.
            this.VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 390, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDatabaseContainer(Db2DatabaseContainer node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 390, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDatabaseContainer(Db2DatabaseContainer node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 390, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDatabaseContainer(Db2DatabaseContainer node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 390, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDatabaseContainer(Db2DatabaseContainer node, TContext ctx)
        {
            // The container's exit stays within the compound family, like its other phases.
            this.ExitNodeCompound(node, ctx);
        }


        // SqlTablespaceBodyOption

        [DelegateRequest(1, 391, VisitorRequest.Visit)]
        protected virtual void VisitDataTag(Db2DataTag node, TContext ctx)
        {
            // The data tag is a tablespace body option and shares the option handlers with buffer
            // pool, dropped table recovery, extent size and file system caching.
            this.VisitTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 391, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataTag(Db2DataTag node, TContext ctx)
        {
            this.BeforeChildrenTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 391, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataTag(Db2DataTag node, TContext ctx)
        {
            this.AfterChildrenTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 391, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataTag(Db2DataTag node, TContext ctx)
        {
            this.EnterNodeTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 391, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataTag(Db2DataTag node, TContext ctx)
        {
            // The data tag's exit phase goes to the option exit handler.
            this.ExitNodeTablespaceBodyOption(node, ctx);
        }


        // SqlTablespaceBodyOption

        [DelegateRequest(1, 392, VisitorRequest.Visit)]
        protected virtual void VisitDroppedTableRecovery(Db2DroppedTableRecovery node, TContext ctx)
        {
            // Dropped table recovery is forwarded as a tablespace body option. Tag 392 keeps its
            // handlers apart from the other options that share the same targets.
            this.VisitTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 392, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDroppedTableRecovery(Db2DroppedTableRecovery node, TContext ctx)
        {
            this.BeforeChildrenTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 392, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDroppedTableRecovery(Db2DroppedTableRecovery node, TContext ctx)
        {
            this.AfterChildrenTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 392, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDroppedTableRecovery(Db2DroppedTableRecovery node, TContext ctx)
        {
            this.EnterNodeTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 392, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDroppedTableRecovery(Db2DroppedTableRecovery node, TContext ctx)
        {
            // The exit phase goes to the same option exit handler as the other tablespace options.
            this.ExitNodeTablespaceBodyOption(node, ctx);
        }


        // SqlTablespaceBodyOption

        [DelegateRequest(1, 393, VisitorRequest.Visit)]
        protected virtual void VisitExtentSize(Db2ExtentSize node, TContext ctx)
        {
            // Extent size is forwarded as a tablespace body option, tag 393. A setting that needs
            // its own handling is overridden here, not in the shared option handler.
            this.VisitTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 393, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExtentSize(Db2ExtentSize node, TContext ctx)
        {
            this.BeforeChildrenTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 393, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExtentSize(Db2ExtentSize node, TContext ctx)
        {
            this.AfterChildrenTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 393, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExtentSize(Db2ExtentSize node, TContext ctx)
        {
            this.EnterNodeTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 393, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExtentSize(Db2ExtentSize node, TContext ctx)
        {
            // Exit ends in the shared option exit handler.
            this.ExitNodeTablespaceBodyOption(node, ctx);
        }


        // SqlTablespaceBodyOption

        [DelegateRequest(1, 394, VisitorRequest.Visit)]
        protected virtual void VisitFileSystemCaching(Db2FileSystemCaching node, TContext ctx)
        {
            // File system caching is the last of the tablespace options in this group, tag 394,
            // and is forwarded like the others.
            this.VisitTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 394, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFileSystemCaching(Db2FileSystemCaching node, TContext ctx)
        {
            this.BeforeChildrenTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 394, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFileSystemCaching(Db2FileSystemCaching node, TContext ctx)
        {
            this.AfterChildrenTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 394, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFileSystemCaching(Db2FileSystemCaching node, TContext ctx)
        {
            this.EnterNodeTablespaceBodyOption(node, ctx);
        }


        [DelegateRequest(1, 394, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFileSystemCaching(Db2FileSystemCaching node, TContext ctx)
        {
            // The option's exit phase goes to the shared option exit handler.
            this.ExitNodeTablespaceBodyOption(node, ctx);
        }


        // SqlCompound

        [DelegateRequest(1, 395, VisitorRequest.Visit)]
        protected virtual void VisitFromNToM(Db2FromNToM node, TContext ctx)
        {
            // From-N-to-M nodes, tag 395, are forwarded to the compound handlers for every phase.
            this.VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 395, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFromNToM(Db2FromNToM node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 395, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFromNToM(Db2FromNToM node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 395, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFromNToM(Db2FromNToM node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 395, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFromNToM(Db2FromNToM node, TContext ctx)
        {
            // The last handler in the group: the node's exit phase goes to the compound exit
            // handler, like every other compound-based node here.
            this.ExitNodeCompound(node, ctx);
        }


        #endregion // Db2DelegateProvider
        #endregion // Parsing Methods

        #region Translation Methods

        #endregion // Translation Methods

        #region Helper Methods

        #endregion // Helper Methods
    }
}
