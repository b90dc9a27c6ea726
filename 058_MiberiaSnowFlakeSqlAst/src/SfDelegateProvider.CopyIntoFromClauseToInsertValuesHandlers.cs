#pragma warning disable 612, 618
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// Generated specialized provider for SfDelegateProvider.
    /// </summary>
    [DelegateProviderRootAttribute(1, 335)]
    public abstract partial class SfDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<
            TContext>
    {
        #region CopyIntoFromClause
        ///<summary>
        ///Ast-Node Handler 'CopyIntoFromClause'.
        ///</summary>
        [DelegateRequestAttribute(1, 185, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCopyIntoFromClause(SfCopyIntoFromClause node, TContext ctx)
        {
            // A CopyIntoFromClause node enters through the shared copy-into source-element
            // handler, so it gets exactly the entry treatment of any other source element unless
            // this method is overridden.
            EnterNodeCopyIntoSourceElement(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyIntoFromClause'.
        ///</summary>
        [DelegateRequestAttribute(1, 185, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCopyIntoFromClause(SfCopyIntoFromClause node, TContext ctx)
        {
            // Exit goes to the same source-element family as entry above, so entry and exit of
            // this node are handled at the same level of the type hierarchy.
            ExitNodeCopyIntoSourceElement(node, ctx);
        }
        #endregion
        #region CopyIntoFromLiteral
        ///<summary>
        ///Ast-Node Handler 'CopyIntoFromLiteral'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)186, VisitorRequest.Visit)]
        protected virtual void VisitCopyIntoFromLiteral(SfCopyIntoFromLiteral node, TContext ctx)
        {
            // Visit for a from-literal is treated like any other copy-into source element.
            // Override this method to handle literals on their own without affecting
            // CopyIntoFromClause or CopyIntoStagePath, which forward to the same target.
            VisitCopyIntoSourceElement(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyIntoFromLiteral'.
        ///</summary>
        [DelegateRequestAttribute(1, 186, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCopyIntoFromLiteral(SfCopyIntoFromLiteral node, TContext ctx)
        {
            // The phase is kept as it is: BeforeChildren maps to the source element's
            // BeforeChildren and never to another phase, so the base handler sees phases in the
            // order the visitor fires them.
            BeforeChildrenCopyIntoSourceElement(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyIntoFromLiteral'.
        ///</summary>
        [DelegateRequestAttribute(1, 186, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCopyIntoFromLiteral(SfCopyIntoFromLiteral node, TContext ctx)
        {
            // All literal handlers share attribute number 186, and only the VisitorRequest value
            // tells them apart. The number and the phase together identify this delegate.
            AfterChildrenCopyIntoSourceElement(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyIntoFromLiteral'.
        ///</summary>
        [DelegateRequestAttribute(1, 186, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCopyIntoFromLiteral(SfCopyIntoFromLiteral node, TContext ctx)
        {
            // Entry of a literal shares the source-element entry handler with CopyIntoFromClause
            // and CopyIntoStagePath, so changing that shared handler changes all three node types
            // at once.
            EnterNodeCopyIntoSourceElement(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyIntoFromLiteral'.
        ///</summary>
        [DelegateRequestAttribute(1, 186, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCopyIntoFromLiteral(SfCopyIntoFromLiteral node, TContext ctx)
        {
            // Mirrors the entry forwarding, so any context state that the source-element entry
            // handler sets up for a literal is matched by its own exit handler.
            ExitNodeCopyIntoSourceElement(node, ctx);
        }
        #endregion
        #region CopyIntoOnError
        ///<summary>
        ///Ast-Node Handler 'CopyIntoOnError'.
        ///</summary>
        [DelegateRequestAttribute(1, 187, VisitorRequest.Visit)]
        protected virtual void VisitCopyIntoOnError(SfCopyIntoOnError node, TContext ctx)
        {
            // CopyIntoOnError has no more specific parent handler here and falls back to generic
            // Compound handling. PartitionBy and GetPathSegment nodes use the same fallback.
            VisitCompound(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyIntoOnError'.
        ///</summary>
        [DelegateRequestAttribute(1, 187, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCopyIntoOnError(SfCopyIntoOnError node, TContext ctx)
        {
            // Passes the node to the Compound BeforeChildren handler unchanged, and the context
            // object travels along untouched.
            BeforeChildrenCompound(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyIntoOnError'.
        ///</summary>
        [DelegateRequestAttribute(1, 187, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCopyIntoOnError(SfCopyIntoOnError node, TContext ctx)
        {
            // Same Compound fallback for the AfterChildren phase, so the base handler sees both
            // sides of the child walk for this node.
            AfterChildrenCompound(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyIntoOnError'.
        ///</summary>
        [DelegateRequestAttribute(1, 187, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCopyIntoOnError(SfCopyIntoOnError node, TContext ctx)
        {
            // Entry goes to the generic Compound entry handler. Overriding it only for OnError
            // nodes needs an override of this method, not of EnterNodeCompound.
            EnterNodeCompound(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyIntoOnError'.
        ///</summary>
        [DelegateRequestAttribute(1, 187, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCopyIntoOnError(SfCopyIntoOnError node, TContext ctx)
        {
            // Exit pairs with the Compound entry above, using the same attribute number 187 with
            // the ExitNode phase.
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region CopyIntoPartitionBy
        ///<summary>
        ///Ast-Node Handler 'CopyIntoPartitionBy'.
        ///</summary>
        [DelegateRequestAttribute(1, 188, VisitorRequest.Visit)]
        protected virtual void VisitCopyIntoPartitionBy(SfCopyIntoPartitionBy node, TContext ctx)
        {
            // PartitionBy is visited as a plain Compound node. No cast is needed because
            // VisitCompound is a different method name, so overload resolution cannot land back on
            // this method.
            VisitCompound(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyIntoPartitionBy'.
        ///</summary>
        [DelegateRequestAttribute(1, 188, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCopyIntoPartitionBy(SfCopyIntoPartitionBy node, TContext ctx)
        {
            // Forwards the BeforeChildren phase to the Compound handler, keeping the same node and
            // context.
            BeforeChildrenCompound(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyIntoPartitionBy'.
        ///</summary>
        [DelegateRequestAttribute(1, 188, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCopyIntoPartitionBy(SfCopyIntoPartitionBy node, TContext ctx)
        {
            // AfterChildren goes to the Compound handler in the same way as the other
            // Compound-backed node types in this file.
            AfterChildrenCompound(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyIntoPartitionBy'.
        ///</summary>
        [DelegateRequestAttribute(1, 188, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCopyIntoPartitionBy(SfCopyIntoPartitionBy node, TContext ctx)
        {
            // Entry to a PartitionBy node is generic Compound entry unless a subclass overrides
            // this method.
            EnterNodeCompound(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyIntoPartitionBy'.
        ///</summary>
        [DelegateRequestAttribute(1, 188, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCopyIntoPartitionBy(SfCopyIntoPartitionBy node, TContext ctx)
        {
            // Exit pairs with the Compound entry above and shares attribute number 188.
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region NameExprValue
        ///<summary>
        ///Ast-Node Handler 'NameExprValue'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)189, VisitorRequest.Visit)]
        protected virtual void VisitNameExprValue(SfNameExprValue node, TContext ctx)
        {
            // The cast to SqlNameExprValue makes this call reach the base provider's overload.
            // Without it, C# would pick this same SfNameExprValue overload, because an applicable
            // method declared in the derived class hides base-class candidates, and the call would
            // recurse until the stack overflows.
            VisitNameExprValue((Miberia.AnsiSql.AST.SqlNameExprValue)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'NameExprValue'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)189, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNameExprValue(SfNameExprValue node, TContext ctx)
        {
            // As in Visit, the upcast steers the call to the ANSI SQL BeforeChildren overload
            // instead of back into this method.
            BeforeChildrenNameExprValue((Miberia.AnsiSql.AST.SqlNameExprValue)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'NameExprValue'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)189, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNameExprValue(SfNameExprValue node, TContext ctx)
        {
            // The upcast again selects the base AfterChildren overload. Removing the cast would
            // turn this call into infinite self-recursion.
            AfterChildrenNameExprValue((Miberia.AnsiSql.AST.SqlNameExprValue)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'NameExprValue'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)189, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNameExprValue(SfNameExprValue node, TContext ctx)
        {
            // Entry is handled by the ANSI SQL NameExprValue handler, which is reached through the
            // explicit cast to the base node type.
            EnterNodeNameExprValue((Miberia.AnsiSql.AST.SqlNameExprValue)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'NameExprValue'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)189, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNameExprValue(SfNameExprValue node, TContext ctx)
        {
            // Exit also upcasts, so every phase of this node type is handled by the ANSI SQL
            // NameExprValue handlers.
            ExitNodeNameExprValue((Miberia.AnsiSql.AST.SqlNameExprValue)node, ctx);
        }
        #endregion
        #region CopyIntoStagePath
        ///<summary>
        ///Ast-Node Handler 'CopyIntoStagePath'.
        ///</summary>
        [DelegateRequestAttribute(1, 190, VisitorRequest.Visit)]
        protected virtual void VisitCopyIntoStagePath(SfCopyIntoStagePath node, TContext ctx)
        {
            // A stage path is visited as a copy-into source element, the same target used by the
            // from clause and from-literal handlers.
            VisitCopyIntoSourceElement(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyIntoStagePath'.
        ///</summary>
        [DelegateRequestAttribute(1, 190, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCopyIntoStagePath(SfCopyIntoStagePath node, TContext ctx)
        {
            // Passes BeforeChildren of a stage path to the shared source-element handler.
            BeforeChildrenCopyIntoSourceElement(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyIntoStagePath'.
        ///</summary>
        [DelegateRequestAttribute(1, 190, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCopyIntoStagePath(SfCopyIntoStagePath node, TContext ctx)
        {
            // AfterChildren is forwarded in the same way, using attribute number 190.
            AfterChildrenCopyIntoSourceElement(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyIntoStagePath'.
        ///</summary>
        [DelegateRequestAttribute(1, 190, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCopyIntoStagePath(SfCopyIntoStagePath node, TContext ctx)
        {
            // Stage-path entry shares the source-element entry logic. To treat stage paths
            // differently, override this method rather than the shared one.
            EnterNodeCopyIntoSourceElement(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyIntoStagePath'.
        ///</summary>
        [DelegateRequestAttribute(1, 190, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCopyIntoStagePath(SfCopyIntoStagePath node, TContext ctx)
        {
            // Exit mirrors entry, so both ends of a stage path reach the source-element level.
            ExitNodeCopyIntoSourceElement(node, ctx);
        }
        #endregion
        #region ConditionalMultiTableInsertValues
        ///<summary>
        ///Ast-Node Handler 'ConditionalMultiTableInsertValues'.
        ///</summary>
        [DelegateRequestAttribute(1, 191, VisitorRequest.Visit)]
        protected virtual void VisitConditionalMultiTableInsertValues(SfConditionalMultiTableInsertValues node, TContext ctx)
        {
            // A conditional multi-table insert-values node is handled as a general
            // MultiTableInsertValues node. The callee has a different name, so no cast is needed
            // to avoid calling this method again.
            VisitMultiTableInsertValues(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'ConditionalMultiTableInsertValues'.
        ///</summary>
        [DelegateRequestAttribute(1, 191, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConditionalMultiTableInsertValues(SfConditionalMultiTableInsertValues node, TContext ctx)
        {
            // BeforeChildren goes to the MultiTableInsertValues handler for the same phase.
            BeforeChildrenMultiTableInsertValues(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'ConditionalMultiTableInsertValues'.
        ///</summary>
        [DelegateRequestAttribute(1, 191, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConditionalMultiTableInsertValues(SfConditionalMultiTableInsertValues node, TContext ctx)
        {
            // AfterChildren goes to the MultiTableInsertValues handler in the same way.
            AfterChildrenMultiTableInsertValues(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'ConditionalMultiTableInsertValues'.
        ///</summary>
        [DelegateRequestAttribute(1, 191, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConditionalMultiTableInsertValues(SfConditionalMultiTableInsertValues node, TContext ctx)
        {
            // Entry is generic MultiTableInsertValues entry, so conditional and plain multi-table
            // values share behaviour unless this method is overridden.
            EnterNodeMultiTableInsertValues(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'ConditionalMultiTableInsertValues'.
        ///</summary>
        [DelegateRequestAttribute(1, 191, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConditionalMultiTableInsertValues(SfConditionalMultiTableInsertValues node, TContext ctx)
        {
            // Exit pairs with the entry above under attribute number 191.
            ExitNodeMultiTableInsertValues(node, ctx);
        }
        #endregion
        #region CopyFilesInto
        ///<summary>
        ///Ast-Node Handler 'CopyFilesInto'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)192, VisitorRequest.Visit)]
        protected virtual void VisitCopyFilesInto(SfCopyFilesInto node, TContext ctx)
        {
            // The cast to SqlStat fixes the call to a VisitStat overload that accepts SqlStat, so
            // CopyFilesInto is visited as an ordinary ANSI statement. RemoveStage below passes its
            // node to VisitStat without a cast.
            VisitStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyFilesInto'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)192, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCopyFilesInto(SfCopyFilesInto node, TContext ctx)
        {
            // Same upcast for BeforeChildren, routing to the statement-level handler.
            BeforeChildrenStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyFilesInto'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)192, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCopyFilesInto(SfCopyFilesInto node, TContext ctx)
        {
            // AfterChildren is handled as a generic statement through the SqlStat overload.
            AfterChildrenStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyFilesInto'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)192, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCopyFilesInto(SfCopyFilesInto node, TContext ctx)
        {
            // Entry to a CopyFilesInto statement is plain statement entry.
            EnterNodeStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'CopyFilesInto'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)192, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCopyFilesInto(SfCopyFilesInto node, TContext ctx)
        {
            // Exit goes through the SqlStat overload too, which keeps all five phases of this node
            // at the statement level.
            ExitNodeStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }
        #endregion
        #region Delete
        ///<summary>
        ///Ast-Node Handler 'Delete'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)193, VisitorRequest.Visit)]
        protected virtual void VisitDelete(SfDelete node, TContext ctx)
        {
            // The cast to SqlDelete is required because this method shares the name VisitDelete
            // with the base handler. Without it, the derived overload would be chosen again and
            // recurse without end.
            VisitDelete((Miberia.AnsiSql.AST.SqlDelete)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'Delete'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)193, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDelete(SfDelete node, TContext ctx)
        {
            // The upcast picks the ANSI SQL BeforeChildrenDelete overload, not this one.
            BeforeChildrenDelete((Miberia.AnsiSql.AST.SqlDelete)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'Delete'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)193, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDelete(SfDelete node, TContext ctx)
        {
            // The same cast rule applies to AfterChildren, because the method names are identical.
            AfterChildrenDelete((Miberia.AnsiSql.AST.SqlDelete)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'Delete'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)193, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDelete(SfDelete node, TContext ctx)
        {
            // Entry for a Snowflake delete is the ANSI SQL delete entry, reached through the
            // explicit cast.
            EnterNodeDelete((Miberia.AnsiSql.AST.SqlDelete)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'Delete'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)193, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDelete(SfDelete node, TContext ctx)
        {
            // Exit upcasts in the same way, so overriding the ANSI delete handlers also affects
            // Snowflake delete nodes.
            ExitNodeDelete((Miberia.AnsiSql.AST.SqlDelete)node, ctx);
        }
        #endregion
        #region GetPathSegment
        ///<summary>
        ///Ast-Node Handler 'GetPathSegment'.
        ///</summary>
        [DelegateRequestAttribute(1, 194, VisitorRequest.Visit)]
        protected virtual void VisitGetPathSegment(SfGetPathSegment node, TContext ctx)
        {
            // GetPathSegment falls back to generic Compound handling, like CopyIntoOnError and
            // CopyIntoPartitionBy.
            VisitCompound(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'GetPathSegment'.
        ///</summary>
        [DelegateRequestAttribute(1, 194, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGetPathSegment(SfGetPathSegment node, TContext ctx)
        {
            // BeforeChildren goes to the Compound handler with the same node and context.
            BeforeChildrenCompound(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'GetPathSegment'.
        ///</summary>
        [DelegateRequestAttribute(1, 194, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGetPathSegment(SfGetPathSegment node, TContext ctx)
        {
            // AfterChildren is forwarded to the Compound handler.
            AfterChildrenCompound(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'GetPathSegment'.
        ///</summary>
        [DelegateRequestAttribute(1, 194, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGetPathSegment(SfGetPathSegment node, TContext ctx)
        {
            // Entry is generic Compound entry unless a subclass overrides this method.
            EnterNodeCompound(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'GetPathSegment'.
        ///</summary>
        [DelegateRequestAttribute(1, 194, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGetPathSegment(SfGetPathSegment node, TContext ctx)
        {
            // Exit pairs with the Compound entry under attribute number 194.
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region InsertMultiTableStatementBody
        ///<summary>
        ///Ast-Node Handler 'InsertMultiTableStatementBody'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)195, VisitorRequest.Visit)]
        protected virtual void VisitInsertMultiTableStatementBody(SfInsertMultiTableStatementBody node, TContext ctx)
        {
            // The upcast selects the overload taking SqlInsertStatementBody, so a multi-table
            // insert body is visited as an ordinary ANSI insert statement body.
            VisitInsertStatementBody((Miberia.AnsiSql.AST.SqlInsertStatementBody)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'InsertMultiTableStatementBody'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)195, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInsertMultiTableStatementBody(SfInsertMultiTableStatementBody node, TContext ctx)
        {
            // BeforeChildren is routed to the ANSI insert-body handler through the same cast.
            BeforeChildrenInsertStatementBody((Miberia.AnsiSql.AST.SqlInsertStatementBody)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'InsertMultiTableStatementBody'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)195, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInsertMultiTableStatementBody(SfInsertMultiTableStatementBody node, TContext ctx)
        {
            // AfterChildren is routed the same way, keeping the phase unchanged.
            AfterChildrenInsertStatementBody((Miberia.AnsiSql.AST.SqlInsertStatementBody)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'InsertMultiTableStatementBody'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)195, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInsertMultiTableStatementBody(SfInsertMultiTableStatementBody node, TContext ctx)
        {
            // Entry is ANSI insert-body entry, shared with every other node that reaches
            // SqlInsertStatementBody.
            EnterNodeInsertStatementBody((Miberia.AnsiSql.AST.SqlInsertStatementBody)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'InsertMultiTableStatementBody'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)195, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInsertMultiTableStatementBody(SfInsertMultiTableStatementBody node, TContext ctx)
        {
            // Exit mirrors entry, using attribute number 195 with the ExitNode phase.
            ExitNodeInsertStatementBody((Miberia.AnsiSql.AST.SqlInsertStatementBody)node, ctx);
        }
        #endregion
        #region InsertStatementStart
        ///<summary>
        ///Ast-Node Handler 'InsertStatementStart'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)196, VisitorRequest.Visit)]
        protected virtual void VisitInsertStatementStart(SfInsertStatementStart node, TContext ctx)
        {
            // The name matches the base handler, so the cast to SqlInsertStatementStart is what
            // stops this call from re-entering the same method.
            VisitInsertStatementStart((Miberia.AnsiSql.AST.SqlInsertStatementStart)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'InsertStatementStart'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)196, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInsertStatementStart(SfInsertStatementStart node, TContext ctx)
        {
            // The upcast makes BeforeChildren reach the ANSI overload rather than this one.
            BeforeChildrenInsertStatementStart((Miberia.AnsiSql.AST.SqlInsertStatementStart)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'InsertStatementStart'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)196, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInsertStatementStart(SfInsertStatementStart node, TContext ctx)
        {
            // The same cast rule applies for AfterChildren.
            AfterChildrenInsertStatementStart((Miberia.AnsiSql.AST.SqlInsertStatementStart)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'InsertStatementStart'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)196, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInsertStatementStart(SfInsertStatementStart node, TContext ctx)
        {
            // Entry delegates to the ANSI InsertStatementStart entry handler through the explicit
            // cast.
            EnterNodeInsertStatementStart((Miberia.AnsiSql.AST.SqlInsertStatementStart)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'InsertStatementStart'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)196, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInsertStatementStart(SfInsertStatementStart node, TContext ctx)
        {
            // Exit also upcasts, so all phases of this node are handled by the ANSI handlers.
            ExitNodeInsertStatementStart((Miberia.AnsiSql.AST.SqlInsertStatementStart)node, ctx);
        }
        #endregion
        #region InsertValuesConstructor
        ///<summary>
        ///Ast-Node Handler 'InsertValuesConstructor'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)197, VisitorRequest.Visit)]
        protected virtual void VisitInsertValuesConstructor(SfInsertValuesConstructor node, TContext ctx)
        {
            // A values constructor is visited as an ANSI SqlInsertIntoValues node. The cast fixes
            // which InsertIntoValues overload is chosen.
            VisitInsertIntoValues((Miberia.AnsiSql.AST.SqlInsertIntoValues)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'InsertValuesConstructor'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)197, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInsertValuesConstructor(SfInsertValuesConstructor node, TContext ctx)
        {
            // BeforeChildren goes to the ANSI InsertIntoValues handler.
            BeforeChildrenInsertIntoValues((Miberia.AnsiSql.AST.SqlInsertIntoValues)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'InsertValuesConstructor'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)197, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInsertValuesConstructor(SfInsertValuesConstructor node, TContext ctx)
        {
            // AfterChildren goes to the ANSI InsertIntoValues handler in the same way.
            AfterChildrenInsertIntoValues((Miberia.AnsiSql.AST.SqlInsertIntoValues)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'InsertValuesConstructor'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)197, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInsertValuesConstructor(SfInsertValuesConstructor node, TContext ctx)
        {
            // Entry is ANSI insert-into-values entry, reached through the upcast.
            EnterNodeInsertIntoValues((Miberia.AnsiSql.AST.SqlInsertIntoValues)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'InsertValuesConstructor'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)197, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInsertValuesConstructor(SfInsertValuesConstructor node, TContext ctx)
        {
            // Exit pairs with the entry above under attribute number 197.
            ExitNodeInsertIntoValues((Miberia.AnsiSql.AST.SqlInsertIntoValues)node, ctx);
        }
        #endregion
        #region MergeUsing
        ///<summary>
        ///Ast-Node Handler 'MergeUsing'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)198, VisitorRequest.Visit)]
        protected virtual void VisitMergeUsing(SfMergeUsing node, TContext ctx)
        {
            // This method has the same name as the base handler, so without the cast to
            // SqlMergeUsing the call would resolve to itself and recurse without end.
            VisitMergeUsing((Miberia.AnsiSql.AST.SqlMergeUsing)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'MergeUsing'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)198, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeUsing(SfMergeUsing node, TContext ctx)
        {
            // The upcast routes BeforeChildren to the ANSI MergeUsing overload.
            BeforeChildrenMergeUsing((Miberia.AnsiSql.AST.SqlMergeUsing)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'MergeUsing'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)198, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeUsing(SfMergeUsing node, TContext ctx)
        {
            // The cast rule is the same for AfterChildren.
            AfterChildrenMergeUsing((Miberia.AnsiSql.AST.SqlMergeUsing)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'MergeUsing'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)198, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeUsing(SfMergeUsing node, TContext ctx)
        {
            // Entry delegates to the ANSI MergeUsing entry handler.
            EnterNodeMergeUsing((Miberia.AnsiSql.AST.SqlMergeUsing)node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'MergeUsing'.
        ///</summary>
        [DelegateRequestAttribute((byte)1, (short)198, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeUsing(SfMergeUsing node, TContext ctx)
        {
            // Exit upcasts too, so Snowflake and ANSI MergeUsing nodes share every phase.
            ExitNodeMergeUsing((Miberia.AnsiSql.AST.SqlMergeUsing)node, ctx);
        }
        #endregion
        #region MultiTableInsert
        ///<summary>
        ///Ast-Node Handler 'MultiTableInsert'.
        ///</summary>
        [DelegateRequestAttribute(1, 199, VisitorRequest.Visit)]
        protected virtual void VisitMultiTableInsert(SfMultiTableInsert node, TContext ctx)
        {
            // A multi-table insert is visited as a general insert statement. The callee has a
            // different name and the node converts implicitly, so no cast is written.
            VisitInsertStatement(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'MultiTableInsert'.
        ///</summary>
        [DelegateRequestAttribute(1, 199, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMultiTableInsert(SfMultiTableInsert node, TContext ctx)
        {
            // BeforeChildren goes to the InsertStatement handler for the same phase.
            BeforeChildrenInsertStatement(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'MultiTableInsert'.
        ///</summary>
        [DelegateRequestAttribute(1, 199, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMultiTableInsert(SfMultiTableInsert node, TContext ctx)
        {
            // AfterChildren goes to the InsertStatement handler in the same way.
            AfterChildrenInsertStatement(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'MultiTableInsert'.
        ///</summary>
        [DelegateRequestAttribute(1, 199, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMultiTableInsert(SfMultiTableInsert node, TContext ctx)
        {
            // Entry is generic insert-statement entry unless this method is overridden.
            EnterNodeInsertStatement(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'MultiTableInsert'.
        ///</summary>
        [DelegateRequestAttribute(1, 199, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMultiTableInsert(SfMultiTableInsert node, TContext ctx)
        {
            // Exit pairs with the entry above under attribute number 199.
            ExitNodeInsertStatement(node, ctx);
        }
        #endregion
        #region RemoveStage
        ///<summary>
        ///Ast-Node Handler 'RemoveStage'.
        ///</summary>
        [DelegateRequestAttribute(1, 200, VisitorRequest.Visit)]
        protected virtual void VisitRemoveStage(SfRemoveStage node, TContext ctx)
        {
            // RemoveStage is visited as a generic statement. Unlike CopyFilesInto, the node is
            // passed without an explicit SqlStat cast.
            VisitStat(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'RemoveStage'.
        ///</summary>
        [DelegateRequestAttribute(1, 200, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRemoveStage(SfRemoveStage node, TContext ctx)
        {
            // BeforeChildren goes to the statement-level handler.
            BeforeChildrenStat(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'RemoveStage'.
        ///</summary>
        [DelegateRequestAttribute(1, 200, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRemoveStage(SfRemoveStage node, TContext ctx)
        {
            // AfterChildren goes to the statement-level handler in the same way.
            AfterChildrenStat(node, ctx);
        }
        ///<summary>
        ///Ast-Node Handler 'RemoveStage'.
        ///</summary>
        [DelegateRequestAttribute(1, 200, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRemoveStage(SfRemoveStage node, TContext ctx)
        {
            // For RemoveStage this class declares Visit, BeforeChildren, AfterChildren and
            // EnterNode handlers, all under attribute number 200. Entry here is plain statement
            // entry.
            EnterNodeStat(node, ctx);
        }
        #endregion
    }
}
