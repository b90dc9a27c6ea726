#region Using Directives

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Traversal;
using Zenletia.Common.Visitor;

using Zenletia.Common.CoreAST;
using Zenletia.Common.CoreAST.Commons;
using Zenletia.Common.CoreAST.TsqlRelated;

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

        [DelegateRequest(DelegateName = "Db2ReadOnlyClause", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeReadOnlyClause(Db2ReadOnlyClause node, TContext ctx)
        {
            // Db2ReadOnlyClause only has an exit hook here, unlike the other nodes, and it
            // forwards to the generic select-body exit handler. Any other phase for this node gets
            // no Db2-specific entry in this class.
            this.ExitNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }


        // SqlSelect

        [DelegateRequest(DelegateName = "Db2Select", RequestType = VisitorRequest.Visit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void VisitSelect(Db2Select node, TContext ctx)
        {
            ((SqlDelegateProvider<TContext>)this).VisitSelect((SqlSelect)node, ctx);
        }


        /// <summary>
        /// Casting the node to SqlSelect matters because this method has the same name as the
        /// generic handler. Without the cast, C# overload resolution would pick this Db2Select
        /// overload again and recurse until the stack overflows. Casting `this` only changes where
        /// name lookup starts, not which override runs.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2Select", RequestType = VisitorRequest.BeforeChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void BeforeChildrenSelect(Db2Select node, TContext ctx)
        {
            ((SqlDelegateProvider<TContext>)this).BeforeChildrenSelect((SqlSelect)node, ctx);
        }


        /// <summary>
        /// Same rule as the before-children hook. The SqlSelect cast routes the call to the generic
        /// overload instead of back into this same-named Db2Select method.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2Select", RequestType = VisitorRequest.AfterChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void AfterChildrenSelect(Db2Select node, TContext ctx)
        {
            ((SqlDelegateProvider<TContext>)this).AfterChildrenSelect((SqlSelect)node, ctx);
        }


        /// <summary>
        /// The node cast is what prevents self-recursion, because EnterNodeSelect exists here for
        /// Db2Select and in the base for SqlSelect.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2Select", RequestType = VisitorRequest.OnEnter, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void EnterNodeSelect(Db2Select node, TContext ctx)
        {
            ((SqlDelegateProvider<TContext>)this).EnterNodeSelect((SqlSelect)node, ctx);
        }


        /// <summary>
        /// Exit follows the same pattern. Keep both casts when editing, or the call resolves back
        /// to this method.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2Select", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeSelect(Db2Select node, TContext ctx)
        {
            ((SqlDelegateProvider<TContext>)this).ExitNodeSelect((SqlSelect)node, ctx);
        }


        // SqlSelectBodyClause

        [DelegateRequest(DelegateName = "Db2UpdateClause", RequestType = VisitorRequest.Visit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void VisitUpdateClause(Db2UpdateClause node, TContext ctx)
        {
            // The Db2UpdateClause node is handled as a generic select-body clause. The method
            // names differ from the generic ones, so there is no recursion risk here, and the cast
            // only selects the SqlSelectBodyClause overload.
            this.VisitSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }


        /// <summary>
        /// The before-children, after-children, enter and exit hooks below each forward to the
        /// matching generic select-body phase. Keep the phases paired, so enter maps to enter and
        /// exit to exit, or the generic handlers see unbalanced calls.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2UpdateClause", RequestType = VisitorRequest.BeforeChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void BeforeChildrenUpdateClause(Db2UpdateClause node, TContext ctx)
        {
            // This forwards to the generic before-children phase without adding Db2-specific work.
            this.BeforeChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }


        /// <summary>
        /// After-children for the update clause maps to the generic select-body after-children
        /// phase.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2UpdateClause", RequestType = VisitorRequest.AfterChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void AfterChildrenUpdateClause(Db2UpdateClause node, TContext ctx)
        {
            // This must stay the after-children counterpart of the before-children call above.
            this.AfterChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }


        /// <summary>
        /// Enter maps to the generic enter handler. Any state it opens is closed by the exit hook
        /// below.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2UpdateClause", RequestType = VisitorRequest.OnEnter, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void EnterNodeUpdateClause(Db2UpdateClause node, TContext ctx)
        {
            // This forwards unchanged. Override this method to add Db2-only behaviour on entry.
            this.EnterNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }


        /// <summary>
        /// The exit hook pairs with the enter hook above and must reach the same generic type's
        /// exit handler.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2UpdateClause", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeUpdateClause(Db2UpdateClause node, TContext ctx)
        {
            // This forwards to the generic select-body exit phase.
            this.ExitNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }


        // SqlCompound

        [DelegateRequest(DelegateName = "Db2ValuesClause", RequestType = VisitorRequest.Visit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void VisitValuesClause(Db2ValuesClause node, TContext ctx)
        {
            // The values clause is treated as a generic compound node. Because the handler name
            // differs, the node converts implicitly, assuming it derives from SqlCompound, and no
            // cast is needed.
            this.VisitCompound(node, ctx);
        }


        /// <summary>
        /// Before-children is forwarded to the generic compound phase.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ValuesClause", RequestType = VisitorRequest.BeforeChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void BeforeChildrenValuesClause(Db2ValuesClause node, TContext ctx)
        {
            // No Db2-specific handling happens before the rows are visited.
            this.BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// After-children is forwarded to the generic compound phase.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ValuesClause", RequestType = VisitorRequest.AfterChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void AfterChildrenValuesClause(Db2ValuesClause node, TContext ctx)
        {
            // This runs after every row child has been visited.
            this.AfterChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Enter is forwarded to the generic compound enter handler.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ValuesClause", RequestType = VisitorRequest.OnEnter, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void EnterNodeValuesClause(Db2ValuesClause node, TContext ctx)
        {
            // This is paired with ExitNodeCompound in the exit hook below.
            this.EnterNodeCompound(node, ctx);
        }


        /// <summary>
        /// Exit is forwarded to the generic compound exit handler.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ValuesClause", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeValuesClause(Db2ValuesClause node, TContext ctx)
        {
            // This closes what the enter hook opened for this node.
            this.ExitNodeCompound(node, ctx);
        }


        // SqlCompound

        [DelegateRequest(DelegateName = "Db2ValuesRow", RequestType = VisitorRequest.Visit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void VisitValuesRow(Db2ValuesRow node, TContext ctx)
        {
            ((SqlDelegateProvider<TContext>)this).VisitCompound((SqlCompound)node, ctx);
        }


        /// <summary>
        /// A values row uses explicit casts, unlike the values clause. The handler name differs
        /// from the Db2 method name, so the casts do not change which method is chosen.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ValuesRow", RequestType = VisitorRequest.BeforeChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void BeforeChildrenValuesRow(Db2ValuesRow node, TContext ctx)
        {
            ((SqlDelegateProvider<TContext>)this).BeforeChildrenCompound((SqlCompound)node, ctx);
        }


        /// <summary>
        /// After-children for a row maps to the generic compound after-children phase.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ValuesRow", RequestType = VisitorRequest.AfterChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void AfterChildrenValuesRow(Db2ValuesRow node, TContext ctx)
        {
            ((SqlDelegateProvider<TContext>)this).AfterChildrenCompound((SqlCompound)node, ctx);
        }


        /// <summary>
        /// Enter for a row maps to the generic compound enter phase.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ValuesRow", RequestType = VisitorRequest.OnEnter, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void EnterNodeValuesRow(Db2ValuesRow node, TContext ctx)
        {
            ((SqlDelegateProvider<TContext>)this).EnterNodeCompound((SqlCompound)node, ctx);
        }


        /// <summary>
        /// Exit for a row maps to the generic compound exit phase, matching the enter hook.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ValuesRow", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeValuesRow(Db2ValuesRow node, TContext ctx)
        {
            ((SqlDelegateProvider<TContext>)this).ExitNodeCompound((SqlCompound)node, ctx);
        }


        // SqlStat

        [DelegateRequest(DelegateName = "Db2SetVariable", RequestType = VisitorRequest.Visit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void VisitSetVariable(Db2SetVariable node, TContext ctx)
        {
            ((SqlDelegateProvider<TContext>)this).VisitStat((SqlStat)node, ctx);
        }


        /// <summary>
        /// The SET variable statement is handled as a generic SqlStat, so statement-level handlers
        /// see it like any other statement.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2SetVariable", RequestType = VisitorRequest.BeforeChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void BeforeChildrenSetVariable(Db2SetVariable node, TContext ctx)
        {
            ((SqlDelegateProvider<TContext>)this).BeforeChildrenStat((SqlStat)node, ctx);
        }


        /// <summary>
        /// After-children is forwarded to the generic statement phase once all assignment elements
        /// have been visited.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2SetVariable", RequestType = VisitorRequest.AfterChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void AfterChildrenSetVariable(Db2SetVariable node, TContext ctx)
        {
            ((SqlDelegateProvider<TContext>)this).AfterChildrenStat((SqlStat)node, ctx);
        }


        /// <summary>
        /// Enter is forwarded to the generic statement enter handler.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2SetVariable", RequestType = VisitorRequest.OnEnter, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void EnterNodeSetVariable(Db2SetVariable node, TContext ctx)
        {
            ((SqlDelegateProvider<TContext>)this).EnterNodeStat((SqlStat)node, ctx);
        }


        /// <summary>
        /// Exit is forwarded to the generic statement exit handler, paired with the enter hook.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2SetVariable", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeSetVariable(Db2SetVariable node, TContext ctx)
        {
            ((SqlDelegateProvider<TContext>)this).ExitNodeStat((SqlStat)node, ctx);
        }


        // SqlCompound

        [DelegateRequest(DelegateName = "Db2SetVariableElement", RequestType = VisitorRequest.Visit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void VisitSetVariableElement(Db2SetVariableElement node, TContext ctx)
        {
            // Each assignment element inside a SET statement is visited as a generic compound
            // node.
            this.VisitCompound(node, ctx);
        }


        /// <summary>
        /// Before-children for an element is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2SetVariableElement", RequestType = VisitorRequest.BeforeChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void BeforeChildrenSetVariableElement(Db2SetVariableElement node, TContext ctx)
        {
            // No element-specific work happens before its children.
            this.BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// After-children for an element is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2SetVariableElement", RequestType = VisitorRequest.AfterChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void AfterChildrenSetVariableElement(Db2SetVariableElement node, TContext ctx)
        {
            // This runs after the element's children.
            this.AfterChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Enter for an element is forwarded to the compound enter handler.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2SetVariableElement", RequestType = VisitorRequest.OnEnter, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void EnterNodeSetVariableElement(Db2SetVariableElement node, TContext ctx)
        {
            // This is paired with the exit hook below.
            this.EnterNodeCompound(node, ctx);
        }


        /// <summary>
        /// Exit for an element is forwarded to the compound exit handler.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2SetVariableElement", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeSetVariableElement(Db2SetVariableElement node, TContext ctx)
        {
            // This closes the element's compound scope.
            this.ExitNodeCompound(node, ctx);
        }


        // SqlCompound

        [DelegateRequest(DelegateName = "Db2Autoresize", RequestType = VisitorRequest.Visit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void VisitAutoresize(Db2Autoresize node, TContext ctx)
        {
            // The autoresize option is visited as a generic compound node, not as a tablespace
            // body option like its siblings.
            this.VisitCompound(node, ctx);
        }


        /// <summary>
        /// Before-children is forwarded to the compound phase.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2Autoresize", RequestType = VisitorRequest.BeforeChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void BeforeChildrenAutoresize(Db2Autoresize node, TContext ctx)
        {
            // This is forwarded unchanged.
            this.BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// After-children is forwarded to the compound phase.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2Autoresize", RequestType = VisitorRequest.AfterChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void AfterChildrenAutoresize(Db2Autoresize node, TContext ctx)
        {
            // This is forwarded unchanged.
            this.AfterChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Enter is forwarded to the compound phase.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2Autoresize", RequestType = VisitorRequest.OnEnter, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void EnterNodeAutoresize(Db2Autoresize node, TContext ctx)
        {
            // This is paired with the exit hook below.
            this.EnterNodeCompound(node, ctx);
        }


        /// <summary>
        /// Exit is forwarded to the compound phase.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2Autoresize", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeAutoresize(Db2Autoresize node, TContext ctx)
        {
            // This closes the enter call above.
            this.ExitNodeCompound(node, ctx);
        }


        // SqlTablespaceBodyOption

        [DelegateRequest(DelegateName = "Db2BufferPool", RequestType = VisitorRequest.Visit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void VisitBufferPool(Db2BufferPool node, TContext ctx)
        {
            // The buffer pool option is handled by the generic tablespace body option handlers.
            this.VisitTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// Before-children is forwarded to the tablespace option phase.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2BufferPool", RequestType = VisitorRequest.BeforeChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void BeforeChildrenBufferPool(Db2BufferPool node, TContext ctx)
        {
            // This is forwarded unchanged.
            this.BeforeChildrenTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// After-children is forwarded to the tablespace option phase.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2BufferPool", RequestType = VisitorRequest.AfterChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void AfterChildrenBufferPool(Db2BufferPool node, TContext ctx)
        {
            // This is forwarded unchanged.
            this.AfterChildrenTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// Enter is forwarded to the tablespace option phase.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2BufferPool", RequestType = VisitorRequest.OnEnter, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void EnterNodeBufferPool(Db2BufferPool node, TContext ctx)
        {
            // This is paired with the exit hook below.
            this.EnterNodeTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// Exit is forwarded to the tablespace option phase.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2BufferPool", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeBufferPool(Db2BufferPool node, TContext ctx)
        {
            // This closes the enter call above.
            this.ExitNodeTablespaceBodyOption(node, ctx);
        }


        // SqlCompound

        [DelegateRequest(DelegateName = "Db2ContainerClause", RequestType = VisitorRequest.Visit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void VisitContainerClause(Db2ContainerClause node, TContext ctx)
        {
            // The container clause is visited as a generic compound node.
            this.VisitCompound(node, ctx);
        }


        /// <summary>
        /// Before-children runs before the container items are visited.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ContainerClause", RequestType = VisitorRequest.BeforeChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void BeforeChildrenContainerClause(Db2ContainerClause node, TContext ctx)
        {
            // This is forwarded unchanged.
            this.BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// After-children runs after all container items have been visited.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ContainerClause", RequestType = VisitorRequest.AfterChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void AfterChildrenContainerClause(Db2ContainerClause node, TContext ctx)
        {
            // This is forwarded unchanged.
            this.AfterChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Enter is forwarded to the compound phase.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ContainerClause", RequestType = VisitorRequest.OnEnter, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void EnterNodeContainerClause(Db2ContainerClause node, TContext ctx)
        {
            // This is paired with the exit hook below.
            this.EnterNodeCompound(node, ctx);
        }


        /// <summary>
        /// Exit is forwarded to the compound phase.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ContainerClause", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeContainerClause(Db2ContainerClause node, TContext ctx)
        {
            // This closes the enter call above.
            this.ExitNodeCompound(node, ctx);
        }


        // SqlCompound

        [DelegateRequest(DelegateName = "Db2ContainerItem", RequestType = VisitorRequest.Visit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void VisitContainerItem(Db2ContainerItem node, TContext ctx)
        {
            // A single container item is visited as a generic compound node.
            this.VisitCompound(node, ctx);
        }


        /// <summary>
        /// Before-children is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ContainerItem", RequestType = VisitorRequest.BeforeChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void BeforeChildrenContainerItem(Db2ContainerItem node, TContext ctx)
        {
            // This is forwarded to the compound phase.
            this.BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// After-children is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ContainerItem", RequestType = VisitorRequest.AfterChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void AfterChildrenContainerItem(Db2ContainerItem node, TContext ctx)
        {
            // This is forwarded to the compound phase.
            this.AfterChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Enter is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ContainerItem", RequestType = VisitorRequest.OnEnter, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void EnterNodeContainerItem(Db2ContainerItem node, TContext ctx)
        {
            // This is paired with the exit hook below.
            this.EnterNodeCompound(node, ctx);
        }


        /// <summary>
        /// Exit is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ContainerItem", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeContainerItem(Db2ContainerItem node, TContext ctx)
        {
            // This closes the enter call above.
            this.ExitNodeCompound(node, ctx);
        }


        // SqlDataDefinitionLanguage

        [DelegateRequest(DelegateName = "Db2CreateTablespace", RequestType = VisitorRequest.Visit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void VisitCreateTablespace(Db2CreateTablespace node, TContext ctx)
        {
            // CREATE TABLESPACE is handled as generic DDL, so DDL-level handlers see it. The cast
            // picks the SqlDataDefinitionLanguage overload.
            this.VisitDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);
        }


        /// <summary>
        /// Before-children runs before the tablespace options and containers are visited.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2CreateTablespace", RequestType = VisitorRequest.BeforeChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void BeforeChildrenCreateTablespace(Db2CreateTablespace node, TContext ctx)
        {
            // This is forwarded to the generic DDL phase.
            this.BeforeChildrenDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);
        }


        /// <summary>
        /// After-children runs after all tablespace options have been visited.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2CreateTablespace", RequestType = VisitorRequest.AfterChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void AfterChildrenCreateTablespace(Db2CreateTablespace node, TContext ctx)
        {
            // This is forwarded to the generic DDL phase.
            this.AfterChildrenDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);
        }


        /// <summary>
        /// Enter is forwarded to the generic DDL handler.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2CreateTablespace", RequestType = VisitorRequest.OnEnter, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void EnterNodeCreateTablespace(Db2CreateTablespace node, TContext ctx)
        {
            // This is paired with the exit hook below.
            this.EnterNodeDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);
        }


        /// <summary>
        /// Exit is forwarded to the generic DDL handler.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2CreateTablespace", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeCreateTablespace(Db2CreateTablespace node, TContext ctx)
        {
            // This closes the enter call above.
            this.ExitNodeDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);
        }


        // SqlCompound

        [DelegateRequest(DelegateName = "Db2DatabaseContainer", RequestType = VisitorRequest.Visit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void VisitDatabaseContainer(Db2DatabaseContainer node, TContext ctx)
        {
            // The database container node is visited as a generic compound node.
            this.VisitCompound(node, ctx);
        }


        /// <summary>
        /// Before-children is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2DatabaseContainer", RequestType = VisitorRequest.BeforeChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void BeforeChildrenDatabaseContainer(Db2DatabaseContainer node, TContext ctx)
        {
            // This is forwarded to the compound phase.
            this.BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// After-children is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2DatabaseContainer", RequestType = VisitorRequest.AfterChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void AfterChildrenDatabaseContainer(Db2DatabaseContainer node, TContext ctx)
        {
            // This is forwarded to the compound phase.
            this.AfterChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Enter is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2DatabaseContainer", RequestType = VisitorRequest.OnEnter, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void EnterNodeDatabaseContainer(Db2DatabaseContainer node, TContext ctx)
        {
            // This is paired with the exit hook below.
            this.EnterNodeCompound(node, ctx);
        }


        /// <summary>
        /// Exit is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2DatabaseContainer", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeDatabaseContainer(Db2DatabaseContainer node, TContext ctx)
        {
            // This closes the enter call above.
            this.ExitNodeCompound(node, ctx);
        }


        // SqlTablespaceBodyOption

        [DelegateRequest(DelegateName = "Db2DataTag", RequestType = VisitorRequest.Visit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void VisitDataTag(Db2DataTag node, TContext ctx)
        {
            // The data tag option is handled as a generic tablespace body option.
            this.VisitTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// Before-children is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2DataTag", RequestType = VisitorRequest.BeforeChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void BeforeChildrenDataTag(Db2DataTag node, TContext ctx)
        {
            // This is forwarded to the tablespace option phase.
            this.BeforeChildrenTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// After-children is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2DataTag", RequestType = VisitorRequest.AfterChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void AfterChildrenDataTag(Db2DataTag node, TContext ctx)
        {
            // This is forwarded to the tablespace option phase.
            this.AfterChildrenTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// Enter is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2DataTag", RequestType = VisitorRequest.OnEnter, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void EnterNodeDataTag(Db2DataTag node, TContext ctx)
        {
            // This is paired with the exit hook below.
            this.EnterNodeTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// Exit is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2DataTag", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeDataTag(Db2DataTag node, TContext ctx)
        {
            // This closes the enter call above.
            this.ExitNodeTablespaceBodyOption(node, ctx);
        }


        // SqlTablespaceBodyOption

        [DelegateRequest(DelegateName = "Db2DroppedTableRecovery", RequestType = VisitorRequest.Visit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void VisitDroppedTableRecovery(Db2DroppedTableRecovery node, TContext ctx)
        {
            // The dropped table recovery option is handled as a generic tablespace body option.
            this.VisitTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// Before-children is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2DroppedTableRecovery", RequestType = VisitorRequest.BeforeChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void BeforeChildrenDroppedTableRecovery(Db2DroppedTableRecovery node, TContext ctx)
        {
            // This is forwarded to the tablespace option phase.
            this.BeforeChildrenTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// After-children is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2DroppedTableRecovery", RequestType = VisitorRequest.AfterChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void AfterChildrenDroppedTableRecovery(Db2DroppedTableRecovery node, TContext ctx)
        {
            // This is forwarded to the tablespace option phase.
            this.AfterChildrenTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// Enter is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2DroppedTableRecovery", RequestType = VisitorRequest.OnEnter, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void EnterNodeDroppedTableRecovery(Db2DroppedTableRecovery node, TContext ctx)
        {
            // This is paired with the exit hook below.
            this.EnterNodeTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// Exit is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2DroppedTableRecovery", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeDroppedTableRecovery(Db2DroppedTableRecovery node, TContext ctx)
        {
            // This closes the enter call above.
            this.ExitNodeTablespaceBodyOption(node, ctx);
        }


        // SqlTablespaceBodyOption

        [DelegateRequest(DelegateName = "Db2ExtentSize", RequestType = VisitorRequest.Visit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void VisitExtentSize(Db2ExtentSize node, TContext ctx)
        {
            // The extent size option is handled as a generic tablespace body option.
            this.VisitTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// Before-children is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ExtentSize", RequestType = VisitorRequest.BeforeChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void BeforeChildrenExtentSize(Db2ExtentSize node, TContext ctx)
        {
            // This is forwarded to the tablespace option phase.
            this.BeforeChildrenTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// After-children is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ExtentSize", RequestType = VisitorRequest.AfterChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void AfterChildrenExtentSize(Db2ExtentSize node, TContext ctx)
        {
            // This is forwarded to the tablespace option phase.
            this.AfterChildrenTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// Enter is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ExtentSize", RequestType = VisitorRequest.OnEnter, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void EnterNodeExtentSize(Db2ExtentSize node, TContext ctx)
        {
            // This is paired with the exit hook below.
            this.EnterNodeTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// Exit is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2ExtentSize", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeExtentSize(Db2ExtentSize node, TContext ctx)
        {
            // This closes the enter call above.
            this.ExitNodeTablespaceBodyOption(node, ctx);
        }


        // SqlTablespaceBodyOption

        [DelegateRequest(DelegateName = "Db2FileSystemCaching", RequestType = VisitorRequest.Visit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void VisitFileSystemCaching(Db2FileSystemCaching node, TContext ctx)
        {
            // The file system caching option is handled as a generic tablespace body option.
            this.VisitTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// Before-children is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2FileSystemCaching", RequestType = VisitorRequest.BeforeChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void BeforeChildrenFileSystemCaching(Db2FileSystemCaching node, TContext ctx)
        {
            // This is forwarded to the tablespace option phase.
            this.BeforeChildrenTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// After-children is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2FileSystemCaching", RequestType = VisitorRequest.AfterChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void AfterChildrenFileSystemCaching(Db2FileSystemCaching node, TContext ctx)
        {
            // This is forwarded to the tablespace option phase.
            this.AfterChildrenTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// Enter is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2FileSystemCaching", RequestType = VisitorRequest.OnEnter, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void EnterNodeFileSystemCaching(Db2FileSystemCaching node, TContext ctx)
        {
            // This is paired with the exit hook below.
            this.EnterNodeTablespaceBodyOption(node, ctx);
        }


        /// <summary>
        /// Exit is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2FileSystemCaching", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeFileSystemCaching(Db2FileSystemCaching node, TContext ctx)
        {
            // This closes the enter call above.
            this.ExitNodeTablespaceBodyOption(node, ctx);
        }


        // SqlCompound

        [DelegateRequest(DelegateName = "Db2FromNToM", RequestType = VisitorRequest.Visit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void VisitFromNToM(Db2FromNToM node, TContext ctx)
        {
            // Db2FromNToM is visited as a generic compound node.
            this.VisitCompound(node, ctx);
        }


        /// <summary>
        /// Before-children is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2FromNToM", RequestType = VisitorRequest.BeforeChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void BeforeChildrenFromNToM(Db2FromNToM node, TContext ctx)
        {
            // This is forwarded to the compound phase.
            this.BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// After-children is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2FromNToM", RequestType = VisitorRequest.AfterChildren, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void AfterChildrenFromNToM(Db2FromNToM node, TContext ctx)
        {
            // This is forwarded to the compound phase.
            this.AfterChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Enter is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2FromNToM", RequestType = VisitorRequest.OnEnter, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void EnterNodeFromNToM(Db2FromNToM node, TContext ctx)
        {
            // This is paired with the exit hook below.
            this.EnterNodeCompound(node, ctx);
        }


        /// <summary>
        /// Exit is forwarded unchanged.
        /// </summary>
        [DelegateRequest(DelegateName = "Db2FromNToM", RequestType = VisitorRequest.OnExit, OwnerTypeName = "Db2DelegateProvider")]
        protected virtual void ExitNodeFromNToM(Db2FromNToM node, TContext ctx)
        {
            // This closes the enter call above.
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
