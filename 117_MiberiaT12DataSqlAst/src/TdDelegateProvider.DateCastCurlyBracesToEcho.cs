/*
 * Gives each of a run of Td node types a set of virtual visitor hooks. Each hook carries a
 * DelegateRequest attribute that pairs a number shared by all hooks of one node type with the
 * traversal phase the hook serves: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode.
 * Every hook body is a single call that passes the same node and context to the handler for the
 * same phase of a broader category: expressions, compounds, table elements, data definition
 * statements, drop statements, general statements, or the base class's Delete handlers. A subclass
 * can override one hook to change a single node type, or override a category handler to change
 * every type routed to it here. This part keeps no state of its own; all data moves through the
 * node and the TContext argument.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {

        /// <summary>
        /// Hooks for TdDateCastCurlyBraces share the number 464 and treat the node as an
        /// expression. Each phase goes to the matching Expr handler, so expression-level behaviour
        /// applies to this node until a subclass overrides one of these hooks.
        /// </summary>
        [DelegateRequest(1, 464, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDateCastCurlyBraces(TdDateCastCurlyBraces node, TContext ctx)
        {
            // The node is handed to the Expr handler unchanged, so whatever that handler does
            // after an expression's children are walked also happens for this node type.
            AfterChildrenExpr(node, ctx);
        }

        /// <summary>
        /// An override of this hook that does not call EnterNodeExpr stops the shared expression
        /// entry logic for date casts only; other expression nodes are unaffected.
        /// </summary>
        [DelegateRequest(1, 464, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDateCastCurlyBraces(TdDateCastCurlyBraces node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        /// <summary>
        /// ExitNode pairs with EnterNode above. If one of the two is overridden without forwarding
        /// and the other is not, the Expr handlers see the node enter but not leave, or the
        /// reverse.
        /// </summary>
        [DelegateRequest(1, 464, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDateCastCurlyBraces(TdDateCastCurlyBraces node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }


        /// <summary>
        /// TdDateExpression, under number 465, is handled as a compound node. All five phases
        /// forward to the Compound handlers, so it gets the same traversal treatment as any other
        /// compound node routed there.
        /// </summary>
        [DelegateRequest(1, 465, VisitorRequest.Visit)]
        protected virtual void VisitDateExpression(TdDateExpression node, TContext ctx)
        {
            // Overriding this without calling VisitCompound skips the compound visit for
            // TdDateExpression alone, while TdDeferredByName and TdEachRangeSize still reach it
            // through their own hooks.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 465, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDateExpression(TdDateExpression node, TContext ctx)
        {
            // BeforeChildren and AfterChildren bracket the walk over the node's children. Keep
            // them forwarded as a pair so the Compound handlers see both sides of that walk.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 465, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDateExpression(TdDateExpression node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 465, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDateExpression(TdDateExpression node, TContext ctx)
        {
            // EnterNodeCompound receives the same ctx object that later reaches ExitNodeCompound,
            // so any per-node bookkeeping the compound handlers keep in the context stays matched.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 465, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDateExpression(TdDateExpression node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// TdDeferredByName, under number 466, is also treated as a compound node. Its five hooks
        /// mirror those of TdDateExpression and forward each phase to the matching Compound
        /// handler.
        /// </summary>
        [DelegateRequest(1, 466, VisitorRequest.Visit)]
        protected virtual void VisitDeferredByName(TdDeferredByName node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 466, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeferredByName(TdDeferredByName node, TContext ctx)
        {
            // Runs before the children of a deferred-by-name node are walked; only the Compound
            // handler acts here unless a subclass overrides this hook.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 466, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeferredByName(TdDeferredByName node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 466, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeferredByName(TdDeferredByName node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 466, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeferredByName(TdDeferredByName node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// TdDelete, under number 467, reuses the Delete handlers of the base class chain instead
        /// of a category handler. The base. prefix is required: these overloads accept a TdDelete,
        /// so an unqualified VisitDelete(node, ctx) would bind to this same method, because C#
        /// prefers applicable members of the most derived class, and it would recurse without end.
        /// </summary>
        [DelegateRequest(1, 467, VisitorRequest.Visit)]
        protected virtual void VisitDelete(TdDelete node, TContext ctx)
        {
            base.VisitDelete(node, ctx);
        }

        [DelegateRequest(1, 467, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDelete(TdDelete node, TContext ctx)
        {
            // Same reasoning as the Visit hook: without base. this call would resolve back to
            // BeforeChildrenDelete(TdDelete, TContext) and never return.
            base.BeforeChildrenDelete(node, ctx);
        }

        [DelegateRequest(1, 467, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDelete(TdDelete node, TContext ctx)
        {
            // The base AfterChildrenDelete receives the TdDelete as its own parameter type, so any
            // Delete handling defined higher in the hierarchy also runs for this node.
            base.AfterChildrenDelete(node, ctx);
        }

        [DelegateRequest(1, 467, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDelete(TdDelete node, TContext ctx)
        {
            base.EnterNodeDelete(node, ctx);
        }

        [DelegateRequest(1, 467, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDelete(TdDelete node, TContext ctx)
        {
            base.ExitNodeDelete(node, ctx);
        }


        /// <summary>
        /// TdDerivedPeriodColumn, under number 468, is treated as a table element. Each phase
        /// forwards to the TableElement handlers, so it is processed like the other elements of a
        /// table definition.
        /// </summary>
        [DelegateRequest(1, 468, VisitorRequest.Visit)]
        protected virtual void VisitDerivedPeriodColumn(TdDerivedPeriodColumn node, TContext ctx)
        {
            VisitTableElement(node, ctx);
        }

        [DelegateRequest(1, 468, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDerivedPeriodColumn(TdDerivedPeriodColumn node, TContext ctx)
        {
            BeforeChildrenTableElement(node, ctx);
        }

        [DelegateRequest(1, 468, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDerivedPeriodColumn(TdDerivedPeriodColumn node, TContext ctx)
        {
            // The TableElement handler sees this column after its children have been walked, the
            // same point at which it sees any other table element.
            AfterChildrenTableElement(node, ctx);
        }

        [DelegateRequest(1, 468, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDerivedPeriodColumn(TdDerivedPeriodColumn node, TContext ctx)
        {
            EnterNodeTableElement(node, ctx);
        }

        [DelegateRequest(1, 468, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDerivedPeriodColumn(TdDerivedPeriodColumn node, TContext ctx)
        {
            ExitNodeTableElement(node, ctx);
        }


        /// <summary>
        /// TdDropConstraint, under number 469, is routed to the DataDefinitionLanguage handlers
        /// rather than to the DropStatement handlers that TdDropTable, TdDropMacro and
        /// TdDropJoinIndex use.
        /// </summary>
        [DelegateRequest(1, 469, VisitorRequest.Visit)]
        protected virtual void VisitDropConstraint(TdDropConstraint node, TContext ctx)
        {
            VisitDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 469, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropConstraint(TdDropConstraint node, TContext ctx)
        {
            BeforeChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 469, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropConstraint(TdDropConstraint node, TContext ctx)
        {
            // Overriding AfterChildrenDataDefinitionLanguage in a subclass changes this node
            // together with every other type in this part that forwards to it, unless this hook is
            // overridden as well.
            AfterChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 469, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropConstraint(TdDropConstraint node, TContext ctx)
        {
            EnterNodeDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 469, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropConstraint(TdDropConstraint node, TContext ctx)
        {
            ExitNodeDataDefinitionLanguage(node, ctx);
        }


        /// <summary>
        /// TdDropErrorTable, under number 470, follows the data definition path. Note that it does
        /// not share the DropStatement path used for TdDropTable under number 476.
        /// </summary>
        [DelegateRequest(1, 470, VisitorRequest.Visit)]
        protected virtual void VisitDropErrorTable(TdDropErrorTable node, TContext ctx)
        {
            VisitDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 470, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropErrorTable(TdDropErrorTable node, TContext ctx)
        {
            BeforeChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 470, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropErrorTable(TdDropErrorTable node, TContext ctx)
        {
            AfterChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 470, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropErrorTable(TdDropErrorTable node, TContext ctx)
        {
            EnterNodeDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 470, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropErrorTable(TdDropErrorTable node, TContext ctx)
        {
            ExitNodeDataDefinitionLanguage(node, ctx);
        }


        /// <summary>
        /// TdDropHashIndex, under number 471, forwards all five phases to the
        /// DataDefinitionLanguage handlers, like TdDropIndex below.
        /// </summary>
        [DelegateRequest(1, 471, VisitorRequest.Visit)]
        protected virtual void VisitDropHashIndex(TdDropHashIndex node, TContext ctx)
        {
            VisitDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 471, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropHashIndex(TdDropHashIndex node, TContext ctx)
        {
            BeforeChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 471, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropHashIndex(TdDropHashIndex node, TContext ctx)
        {
            AfterChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 471, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropHashIndex(TdDropHashIndex node, TContext ctx)
        {
            EnterNodeDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 471, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropHashIndex(TdDropHashIndex node, TContext ctx)
        {
            ExitNodeDataDefinitionLanguage(node, ctx);
        }


        /// <summary>
        /// TdDropIndex, under number 472, uses the data definition handlers, while TdDropJoinIndex,
        /// under number 473, uses the DropStatement handlers. A change meant for all index drops
        /// has to be made on both paths.
        /// </summary>
        [DelegateRequest(1, 472, VisitorRequest.Visit)]
        protected virtual void VisitDropIndex(TdDropIndex node, TContext ctx)
        {
            VisitDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 472, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropIndex(TdDropIndex node, TContext ctx)
        {
            BeforeChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 472, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropIndex(TdDropIndex node, TContext ctx)
        {
            // Runs after the index node's children have been walked; the data definition handler
            // decides what, if anything, happens at this point.
            AfterChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 472, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropIndex(TdDropIndex node, TContext ctx)
        {
            EnterNodeDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 472, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropIndex(TdDropIndex node, TContext ctx)
        {
            ExitNodeDataDefinitionLanguage(node, ctx);
        }


        /// <summary>
        /// TdDropJoinIndex, under number 473, is routed to the DropStatement handlers. Changes made
        /// only in the DataDefinitionLanguage handlers do not reach it through these hooks.
        /// </summary>
        [DelegateRequest(1, 473, VisitorRequest.Visit)]
        protected virtual void VisitDropJoinIndex(TdDropJoinIndex node, TContext ctx)
        {
            VisitDropStatement(node, ctx);
        }

        [DelegateRequest(1, 473, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropJoinIndex(TdDropJoinIndex node, TContext ctx)
        {
            BeforeChildrenDropStatement(node, ctx);
        }

        [DelegateRequest(1, 473, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropJoinIndex(TdDropJoinIndex node, TContext ctx)
        {
            AfterChildrenDropStatement(node, ctx);
        }

        [DelegateRequest(1, 473, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropJoinIndex(TdDropJoinIndex node, TContext ctx)
        {
            // Entering a join index drop goes through EnterNodeDropStatement, the same entry point
            // used by TdDropMacro and TdDropTable.
            EnterNodeDropStatement(node, ctx);
        }

        [DelegateRequest(1, 473, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropJoinIndex(TdDropJoinIndex node, TContext ctx)
        {
            ExitNodeDropStatement(node, ctx);
        }


        /// <summary>
        /// TdDropMacro, under number 474, shares the DropStatement path with TdDropJoinIndex and
        /// TdDropTable. Overriding a DropStatement handler affects all three unless their own hooks
        /// are overridden.
        /// </summary>
        [DelegateRequest(1, 474, VisitorRequest.Visit)]
        protected virtual void VisitDropMacro(TdDropMacro node, TContext ctx)
        {
            VisitDropStatement(node, ctx);
        }

        [DelegateRequest(1, 474, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropMacro(TdDropMacro node, TContext ctx)
        {
            BeforeChildrenDropStatement(node, ctx);
        }

        [DelegateRequest(1, 474, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropMacro(TdDropMacro node, TContext ctx)
        {
            AfterChildrenDropStatement(node, ctx);
        }

        [DelegateRequest(1, 474, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropMacro(TdDropMacro node, TContext ctx)
        {
            EnterNodeDropStatement(node, ctx);
        }

        [DelegateRequest(1, 474, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropMacro(TdDropMacro node, TContext ctx)
        {
            ExitNodeDropStatement(node, ctx);
        }


        /// <summary>
        /// TdDropMap, under number 475, returns to the DataDefinitionLanguage path, like TdDropZone
        /// and the other non-DropStatement drops here.
        /// </summary>
        [DelegateRequest(1, 475, VisitorRequest.Visit)]
        protected virtual void VisitDropMap(TdDropMap node, TContext ctx)
        {
            VisitDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 475, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropMap(TdDropMap node, TContext ctx)
        {
            BeforeChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 475, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropMap(TdDropMap node, TContext ctx)
        {
            AfterChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 475, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropMap(TdDropMap node, TContext ctx)
        {
            EnterNodeDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 475, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropMap(TdDropMap node, TContext ctx)
        {
            ExitNodeDataDefinitionLanguage(node, ctx);
        }


        /// <summary>
        /// TdDropTable, under number 476, forwards each phase to the DropStatement handlers.
        /// Override these hooks to treat table drops differently from the other drop statements.
        /// </summary>
        [DelegateRequest(1, 476, VisitorRequest.Visit)]
        protected virtual void VisitDropTable(TdDropTable node, TContext ctx)
        {
            VisitDropStatement(node, ctx);
        }

        [DelegateRequest(1, 476, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropTable(TdDropTable node, TContext ctx)
        {
            BeforeChildrenDropStatement(node, ctx);
        }

        [DelegateRequest(1, 476, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropTable(TdDropTable node, TContext ctx)
        {
            AfterChildrenDropStatement(node, ctx);
        }

        [DelegateRequest(1, 476, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropTable(TdDropTable node, TContext ctx)
        {
            // The drop statement entry handler gets the TdDropTable as its own parameter type, so
            // it cannot tell this node apart from other drops unless it inspects the node's
            // runtime type.
            EnterNodeDropStatement(node, ctx);
        }

        [DelegateRequest(1, 476, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropTable(TdDropTable node, TContext ctx)
        {
            ExitNodeDropStatement(node, ctx);
        }


        /// <summary>
        /// TdDropZone, under number 477, forwards each phase to the DataDefinitionLanguage
        /// handlers.
        /// </summary>
        [DelegateRequest(1, 477, VisitorRequest.Visit)]
        protected virtual void VisitDropZone(TdDropZone node, TContext ctx)
        {
            VisitDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 477, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropZone(TdDropZone node, TContext ctx)
        {
            BeforeChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 477, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropZone(TdDropZone node, TContext ctx)
        {
            AfterChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 477, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropZone(TdDropZone node, TContext ctx)
        {
            EnterNodeDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 477, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropZone(TdDropZone node, TContext ctx)
        {
            ExitNodeDataDefinitionLanguage(node, ctx);
        }


        /// <summary>
        /// TdEachRangeSize, under number 478, is handled as a compound node, the same as
        /// TdDateExpression and TdDeferredByName.
        /// </summary>
        [DelegateRequest(1, 478, VisitorRequest.Visit)]
        protected virtual void VisitEachRangeSize(TdEachRangeSize node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 478, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEachRangeSize(TdEachRangeSize node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 478, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEachRangeSize(TdEachRangeSize node, TContext ctx)
        {
            // Any compound-level processing after the children of a range size node are walked
            // happens in AfterChildrenCompound, not here.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 478, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEachRangeSize(TdEachRangeSize node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 478, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEachRangeSize(TdEachRangeSize node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// TdEcho, under number 479, is routed to the general statement handlers, so it is
        /// processed as an ordinary statement in whatever context those handlers maintain.
        /// </summary>
        [DelegateRequest(1, 479, VisitorRequest.Visit)]
        protected virtual void VisitEcho(TdEcho node, TContext ctx)
        {
            VisitStat(node, ctx);
        }

        [DelegateRequest(1, 479, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEcho(TdEcho node, TContext ctx)
        {
            // Runs before the echo node's children are walked; BeforeChildrenStat receives the
            // same ctx that the later AfterChildrenStat call will see.
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(1, 479, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEcho(TdEcho node, TContext ctx)
        {
            // Completes the pairing with BeforeChildrenEcho. Overriding only one of the two
            // without forwarding leaves the statement handlers with an unmatched before or after
            // call for echo nodes.
            AfterChildrenStat(node, ctx);
        }
    }
}
