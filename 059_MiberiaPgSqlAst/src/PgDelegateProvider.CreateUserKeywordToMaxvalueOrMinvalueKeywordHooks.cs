/*
 * Routes visitor callbacks for a run of Pg syntax-tree node types to the handler of their more
 * general kind, inside the abstract generic PgDelegateProvider. Each method carries a
 * DelegateRequest attribute. The attribute holds the constant 1, a per-type number from 384 to
 * 402, and one of the VisitorRequest phases Visit, BeforeChildren, AfterChildren, EnterNode or
 * ExitNode. Methods that share a number all take the same node type. Each keyword hook calls the
 * same-phase PgKeyword hook, which in turn calls the same-phase Atom hook, while the two operator
 * types call the Operator hooks instead. All methods are protected virtual, so a subclass can step
 * into this chain at any level, and node and ctx are handed down unchanged at every step.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;


namespace Miberia.Pg.Sql.Ast {
    public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext> {
        /// <summary>
        /// The 384 entry and exit hooks defer to EnterNodeKeyword and ExitNodeKeyword. An override
        /// of either generic hook therefore also runs for PgConcurrentlyFinalizeKeyword nodes,
        /// unless these two specific methods are overridden as well.
        /// </summary>
        [DelegateRequest(1, 384, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConcurrentlyFinalizeKeyword(PgConcurrentlyFinalizeKeyword node, TContext ctx) {
            // This call compiles only because PgConcurrentlyFinalizeKeyword can be passed as a
            // PgKeyword; the same conversion is what lets every keyword type below forward to the
            // PgKeyword hooks.
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 384, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConcurrentlyFinalizeKeyword(PgConcurrentlyFinalizeKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// The five hooks numbered 385 show the full pattern, one method per VisitorRequest phase.
        /// Worked path: a Visit on a PgCreateUserKeyword runs VisitCreateUserKeyword, then
        /// VisitKeyword, then VisitAtom, unless a subclass overrides one of the first two.
        /// </summary>
        [DelegateRequest(1, 385, VisitorRequest.Visit)]
        protected virtual void VisitCreateUserKeyword(PgCreateUserKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren are phases of their own, separate from EnterNode and
        /// ExitNode. Each hook forwards only to its own phase's counterpart, so the fallback chain
        /// never crosses from one phase to another.
        /// </summary>
        [DelegateRequest(1, 385, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateUserKeyword(PgCreateUserKeyword node, TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 385, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateUserKeyword(PgCreateUserKeyword node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 385, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateUserKeyword(PgCreateUserKeyword node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 385, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateUserKeyword(PgCreateUserKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Number 386 follows 385 in the same order in which the type names sort alphabetically.
        /// The numbers keep this order from 384 through 402 in this class.
        /// </summary>
        [DelegateRequest(1, 386, VisitorRequest.Visit)]
        protected virtual void VisitDataTableKeyword(PgDataTableKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 386, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataTableKeyword(PgDataTableKeyword node, TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 386, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataTableKeyword(PgDataTableKeyword node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 386, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataTableKeyword(PgDataTableKeyword node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 386, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataTableKeyword(PgDataTableKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 387, VisitorRequest.Visit)]
        protected virtual void VisitDefaultFullNothingKeyword(PgDefaultFullNothingKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }

        /// <summary>
        /// This signature wraps onto two lines only for width; it takes the same node and ctx pair
        /// as every other hook.
        /// </summary>
        [DelegateRequest(1, 387, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefaultFullNothingKeyword(PgDefaultFullNothingKeyword node,
                                                                       TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 387, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefaultFullNothingKeyword(PgDefaultFullNothingKeyword node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 387, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefaultFullNothingKeyword(PgDefaultFullNothingKeyword node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 387, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefaultFullNothingKeyword(PgDefaultFullNothingKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// The DeferredOrImmediate hooks hold no state and add no logic. Whatever effect a phase
        /// has comes from the PgKeyword hook, and from the Atom hook beneath it, plus whatever ctx
        /// carries.
        /// </summary>
        [DelegateRequest(1, 388, VisitorRequest.Visit)]
        protected virtual void VisitDeferredOrImmediateKeyword(PgDeferredOrImmediateKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 388, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeferredOrImmediateKeyword(PgDeferredOrImmediateKeyword node, TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 388, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeferredOrImmediateKeyword(PgDeferredOrImmediateKeyword node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 388, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeferredOrImmediateKeyword(PgDeferredOrImmediateKeyword node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 388, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeferredOrImmediateKeyword(PgDeferredOrImmediateKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// The 389 hooks, like every keyword hook here, pass the specific node type upward. A
        /// generic override therefore receives it typed only as PgKeyword and must cast to reach
        /// PgDeleteOrPreserveKeyword members.
        /// </summary>
        [DelegateRequest(1, 389, VisitorRequest.Visit)]
        protected virtual void VisitDeleteOrPreserveKeyword(PgDeleteOrPreserveKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 389, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeleteOrPreserveKeyword(PgDeleteOrPreserveKeyword node, TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 389, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeleteOrPreserveKeyword(PgDeleteOrPreserveKeyword node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 389, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeleteOrPreserveKeyword(PgDeleteOrPreserveKeyword node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 389, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeleteOrPreserveKeyword(PgDeleteOrPreserveKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// PgExcludeOperatorProcessor is routed to the Operator hooks rather than the Keyword ones.
        /// Overriding VisitKeyword or any other PgKeyword-level hook has no effect on this type;
        /// only the Operator hooks or these 390 methods change its handling.
        /// </summary>
        [DelegateRequest(1, 390, VisitorRequest.Visit)]
        protected virtual void VisitExcludeOperatorProcessor(PgExcludeOperatorProcessor node, TContext ctx) {
            // This compiles only because PgExcludeOperatorProcessor converts to the node type that
            // VisitOperator accepts.
            VisitOperator(node, ctx);
        }

        [DelegateRequest(1, 390, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExcludeOperatorProcessor(PgExcludeOperatorProcessor node, TContext ctx) {
            BeforeChildrenOperator(node, ctx);
        }

        [DelegateRequest(1, 390, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExcludeOperatorProcessor(PgExcludeOperatorProcessor node, TContext ctx) {
            AfterChildrenOperator(node, ctx);
        }

        [DelegateRequest(1, 390, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExcludeOperatorProcessor(PgExcludeOperatorProcessor node, TContext ctx) {
            EnterNodeOperator(node, ctx);
        }

        [DelegateRequest(1, 390, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExcludeOperatorProcessor(PgExcludeOperatorProcessor node, TContext ctx) {
            ExitNodeOperator(node, ctx);
        }

        /// <summary>
        /// An override of VisitFinalFuncModifyKeyword that does not call base cuts the chain, so
        /// VisitKeyword and VisitAtom are skipped for that node type. Calling
        /// base.VisitFinalFuncModifyKeyword from the override keeps both.
        /// </summary>
        [DelegateRequest(1, 391, VisitorRequest.Visit)]
        protected virtual void VisitFinalFuncModifyKeyword(PgFinalFuncModifyKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 391, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFinalFuncModifyKeyword(PgFinalFuncModifyKeyword node, TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 391, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFinalFuncModifyKeyword(PgFinalFuncModifyKeyword node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 391, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFinalFuncModifyKeyword(PgFinalFuncModifyKeyword node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 391, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFinalFuncModifyKeyword(PgFinalFuncModifyKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// The 392 hooks map one to one onto the PgKeyword hooks: Visit to VisitKeyword,
        /// BeforeChildren to BeforeChildrenKeyword, AfterChildren to AfterChildrenKeyword,
        /// EnterNode to EnterNodeKeyword and ExitNode to ExitNodeKeyword.
        /// </summary>
        [DelegateRequest(1, 392, VisitorRequest.Visit)]
        protected virtual void VisitFirstOrLastKeyword(PgFirstOrLastKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 392, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFirstOrLastKeyword(PgFirstOrLastKeyword node, TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 392, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFirstOrLastKeyword(PgFirstOrLastKeyword node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 392, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFirstOrLastKeyword(PgFirstOrLastKeyword node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 392, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFirstOrLastKeyword(PgFirstOrLastKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Because the specific hook runs first and the general one runs inside it, an override
        /// here can act before or after the keyword and atom handling. It does so simply by placing
        /// its own code before or after a base call.
        /// </summary>
        [DelegateRequest(1, 393, VisitorRequest.Visit)]
        protected virtual void VisitGeometryTypeKeyword(PgGeometryTypeKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 393, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGeometryTypeKeyword(PgGeometryTypeKeyword node, TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 393, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGeometryTypeKeyword(PgGeometryTypeKeyword node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 393, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGeometryTypeKeyword(PgGeometryTypeKeyword node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 393, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGeometryTypeKeyword(PgGeometryTypeKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// None of these methods returns a value. Any result of visiting a GlobalOrLocal node must
        /// travel through ctx or through state kept by a subclass.
        /// </summary>
        [DelegateRequest(1, 394, VisitorRequest.Visit)]
        protected virtual void VisitGlobalOrLocalKeyword(PgGlobalOrLocalKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 394, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGlobalOrLocalKeyword(PgGlobalOrLocalKeyword node, TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 394, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGlobalOrLocalKeyword(PgGlobalOrLocalKeyword node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 394, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGlobalOrLocalKeyword(PgGlobalOrLocalKeyword node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 394, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGlobalOrLocalKeyword(PgGlobalOrLocalKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// No check is made on node at any level here. A null node is forwarded unchanged from the
        /// InOrVariadic hook through the PgKeyword hook to the Atom hook.
        /// </summary>
        [DelegateRequest(1, 395, VisitorRequest.Visit)]
        protected virtual void VisitInOrVariadicKeyword(PgInOrVariadicKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 395, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInOrVariadicKeyword(PgInOrVariadicKeyword node, TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 395, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInOrVariadicKeyword(PgInOrVariadicKeyword node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 395, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInOrVariadicKeyword(PgInOrVariadicKeyword node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 395, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInOrVariadicKeyword(PgInOrVariadicKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// The 396 hooks follow the same shape as their neighbours. Each one is a single forwarding
        /// call with no branching, so every node of this type takes the same route no matter its
        /// content.
        /// </summary>
        [DelegateRequest(1, 396, VisitorRequest.Visit)]
        protected virtual void VisitIsOrNotKeyword(PgIsOrNotKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 396, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsOrNotKeyword(PgIsOrNotKeyword node, TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 396, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsOrNotKeyword(PgIsOrNotKeyword node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 396, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIsOrNotKeyword(PgIsOrNotKeyword node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 396, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIsOrNotKeyword(PgIsOrNotKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Number 397 belongs to PgKeyword itself, the shared target of every keyword hook in this
        /// class. Its five methods forward to the Atom hooks. Worked path: an ExitNode on a
        /// PgLoggedUnloggedKeyword runs ExitNodeLoggedUnloggedKeyword, then ExitNodeKeyword, then
        /// ExitNodeAtom.
        /// </summary>
        [DelegateRequest(1, 397, VisitorRequest.Visit)]
        protected virtual void VisitKeyword(PgKeyword node, TContext ctx) {
            // Overriding this one method changes Visit handling for every keyword type in this
            // class whose own Visit hook is not overridden. It leaves the two operator types
            // untouched.
            VisitAtom(node, ctx);
        }

        [DelegateRequest(1, 397, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(PgKeyword node, TContext ctx) {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(1, 397, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(PgKeyword node, TContext ctx) {
            AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// EnterNodeKeyword is also the target of the 384 entry hook, so it receives
        /// PgConcurrentlyFinalizeKeyword nodes, even though that type has no Visit or children
        /// hooks in this class.
        /// </summary>
        [DelegateRequest(1, 397, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(PgKeyword node, TContext ctx) {
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(1, 397, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(PgKeyword node, TContext ctx) {
            ExitNodeAtom(node, ctx);
        }

        [DelegateRequest(1, 398, VisitorRequest.Visit)]
        protected virtual void VisitLanguageNameKeyword(PgLanguageNameKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 398, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLanguageNameKeyword(PgLanguageNameKeyword node, TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 398, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLanguageNameKeyword(PgLanguageNameKeyword node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 398, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLanguageNameKeyword(PgLanguageNameKeyword node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 398, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLanguageNameKeyword(PgLanguageNameKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// PgLikeOperator, like the 390 type, goes to the Operator hooks. This keeps it out of the
        /// PgKeyword chain entirely.
        /// </summary>
        [DelegateRequest(1, 399, VisitorRequest.Visit)]
        protected virtual void VisitLikeOperator(PgLikeOperator node, TContext ctx) {
            VisitOperator(node, ctx);
        }

        [DelegateRequest(1, 399, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLikeOperator(PgLikeOperator node, TContext ctx) {
            BeforeChildrenOperator(node, ctx);
        }

        [DelegateRequest(1, 399, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLikeOperator(PgLikeOperator node, TContext ctx) {
            AfterChildrenOperator(node, ctx);
        }

        [DelegateRequest(1, 399, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLikeOperator(PgLikeOperator node, TContext ctx) {
            EnterNodeOperator(node, ctx);
        }

        [DelegateRequest(1, 399, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLikeOperator(PgLikeOperator node, TContext ctx) {
            ExitNodeOperator(node, ctx);
        }

        /// <summary>
        /// PgLikeOptionKeyword directly follows PgLikeOperator in number but returns to the keyword
        /// chain. The two groups differ only in which general hook they reach.
        /// </summary>
        [DelegateRequest(1, 400, VisitorRequest.Visit)]
        protected virtual void VisitLikeOptionKeyword(PgLikeOptionKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 400, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLikeOptionKeyword(PgLikeOptionKeyword node, TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 400, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLikeOptionKeyword(PgLikeOptionKeyword node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 400, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLikeOptionKeyword(PgLikeOptionKeyword node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 400, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLikeOptionKeyword(PgLikeOptionKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// ctx is passed by value without ref. If TContext is a value type, each forward hands on a
        /// copy, so changes that a lower hook makes to ctx do not flow back up to the caller of
        /// this hook.
        /// </summary>
        [DelegateRequest(1, 401, VisitorRequest.Visit)]
        protected virtual void VisitLoggedUnloggedKeyword(PgLoggedUnloggedKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 401, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLoggedUnloggedKeyword(PgLoggedUnloggedKeyword node, TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 401, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLoggedUnloggedKeyword(PgLoggedUnloggedKeyword node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 401, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLoggedUnloggedKeyword(PgLoggedUnloggedKeyword node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 401, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLoggedUnloggedKeyword(PgLoggedUnloggedKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Number 402 has Visit and BeforeChildren hooks in this class. Both still pass through
        /// PgKeyword before reaching the Atom level.
        /// </summary>
        [DelegateRequest(1, 402, VisitorRequest.Visit)]
        protected virtual void VisitMaxvalueOrMinvalueKeyword(PgMaxvalueOrMinvalueKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 402, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaxvalueOrMinvalueKeyword(PgMaxvalueOrMinvalueKeyword node, TContext ctx) {
            // As with every keyword type, BeforeChildrenKeyword may itself be overridden. What
            // runs here then depends on the runtime subclass, not on this forwarding line alone.
            BeforeChildrenKeyword(node, ctx);
        }
    }
}
