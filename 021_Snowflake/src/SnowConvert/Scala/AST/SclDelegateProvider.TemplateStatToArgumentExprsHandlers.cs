/*
 * Supplies default per-node-type callbacks for a tree visitor over Scala syntax nodes, from
 * template statements and definitions through argument expressions, ascriptions, blocks,
 * enumerator clauses and try clauses. Each callback is a protected virtual method tagged with one
 * request kind (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode). Each forwards the
 * node and context unchanged to the Compound method of the same kind, so every node type here gets
 * identical compound handling unless a subclass overrides it. The context is the only state
 * carried along; these methods keep none of their own and return nothing.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
namespace Snowflake.SnowConvert.Scala.AST {
    public abstract partial class SclDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext> {

        /// <summary>
        /// The attribute ties this method to the BeforeChildren request. Its first two arguments
        /// are 0 and 264 on every SclTemplateStat handler, and each later node type in this file
        /// takes the next number in turn, 265 through 283, with 0 kept throughout.
        /// </summary>
        [DelegateRequestAttribute(0, 264, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTemplateStat(SclTemplateStat node, TContext ctx) {
            // Passing node to BeforeChildrenCompound compiles only because SclTemplateStat
            // converts implicitly to that method's parameter type. The node and ctx go through
            // untouched, and no null check is made at this level.
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 264, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTemplateStat(SclTemplateStat node, TContext ctx) {
            // An override that does not call base skips this AfterChildrenCompound call for
            // SclTemplateStat alone; every other node type keeps the shared behaviour.
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 264, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTemplateStat(SclTemplateStat node, TContext ctx) {
            // Enter and exit handlers forward to the matching Compound pair. If an override of one
            // side sets up ctx state that the other side reads, override both consistently.
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 264, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTemplateStat(SclTemplateStat node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SclClassTemplateOpt is the first type here with a handler for all five request kinds,
        /// Visit included, and all five share 265.
        /// </summary>
        [DelegateRequestAttribute(0, 265, VisitorRequest.Visit)]
        protected virtual void VisitClassTemplateOpt(SclClassTemplateOpt node, TContext ctx) {
            // Like every handler in this file, Visit returns nothing, so any outcome of visiting
            // is carried only through ctx or through what VisitCompound itself does.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 265, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClassTemplateOpt(SclClassTemplateOpt node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 265, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClassTemplateOpt(SclClassTemplateOpt node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 265, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClassTemplateOpt(SclClassTemplateOpt node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 265, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClassTemplateOpt(SclClassTemplateOpt node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The SclConstrExpr handlers repeat the same pattern under 266: each request kind maps
        /// one-to-one to the Compound method of the same name, for example BeforeChildren to
        /// BeforeChildrenCompound and ExitNode to ExitNodeCompound.
        /// </summary>
        [DelegateRequestAttribute(0, 266, VisitorRequest.Visit)]
        protected virtual void VisitConstrExpr(SclConstrExpr node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 266, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConstrExpr(SclConstrExpr node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 266, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConstrExpr(SclConstrExpr node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 266, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConstrExpr(SclConstrExpr node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 266, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConstrExpr(SclConstrExpr node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// For SclDcl (267), the defaults treat the node as a plain compound node. A subclass
        /// needing extra logic overrides only the request kind it cares about and can call base
        /// before or after its own work to keep the compound behaviour.
        /// </summary>
        [DelegateRequestAttribute(0, 267, VisitorRequest.Visit)]
        protected virtual void VisitDcl(SclDcl node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 267, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDcl(SclDcl node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 267, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDcl(SclDcl node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 267, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDcl(SclDcl node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 267, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDcl(SclDcl node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SclDef (268) and SclFunDef (270) have separate handlers. Overriding one leaves the other
        /// on the shared path, even though both defaults reduce to the same Compound calls.
        /// </summary>
        [DelegateRequestAttribute(0, 268, VisitorRequest.Visit)]
        protected virtual void VisitDef(SclDef node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 268, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDef(SclDef node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 268, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDef(SclDef node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 268, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDef(SclDef node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 268, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDef(SclDef node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Handlers for SclFunDefConstrClause share 269 with each other and with no other type. The
        /// method name, node type and number change together from block to block, so a copied block
        /// must have all three updated.
        /// </summary>
        [DelegateRequestAttribute(0, 269, VisitorRequest.Visit)]
        protected virtual void VisitFunDefConstrClause(SclFunDefConstrClause node, TContext ctx) {
            // Changing what VisitCompound does affects every node type in this file at once, since
            // each Visit handler here reaches it.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 269, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFunDefConstrClause(SclFunDefConstrClause node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 269, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFunDefConstrClause(SclFunDefConstrClause node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 269, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFunDefConstrClause(SclFunDefConstrClause node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 269, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFunDefConstrClause(SclFunDefConstrClause node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SclFunDef handlers use 270, one above SclFunDefConstrClause, and follow the same
        /// five-kind forwarding.
        /// </summary>
        [DelegateRequestAttribute(0, 270, VisitorRequest.Visit)]
        protected virtual void VisitFunDef(SclFunDef node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 270, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFunDef(SclFunDef node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 270, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFunDef(SclFunDef node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 270, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFunDef(SclFunDef node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 270, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFunDef(SclFunDef node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The SclPatVarDef handlers use 271. Nothing is written back to ctx here, so if TContext
        /// is a value type, changes the Compound methods make to their copy are not seen by the
        /// caller.
        /// </summary>
        [DelegateRequestAttribute(0, 271, VisitorRequest.Visit)]
        protected virtual void VisitPatVarDef(SclPatVarDef node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 271, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPatVarDef(SclPatVarDef node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 271, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPatVarDef(SclPatVarDef node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 271, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePatVarDef(SclPatVarDef node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 271, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePatVarDef(SclPatVarDef node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SclTmplDef handlers use 272 and forward each request kind to its Compound counterpart.
        /// </summary>
        [DelegateRequestAttribute(0, 272, VisitorRequest.Visit)]
        protected virtual void VisitTmplDef(SclTmplDef node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 272, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTmplDef(SclTmplDef node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 272, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTmplDef(SclTmplDef node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 272, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTmplDef(SclTmplDef node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 272, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTmplDef(SclTmplDef node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SclTopStat handlers use 273. These defaults never read ctx; they only pass it on to the
        /// Compound call.
        /// </summary>
        [DelegateRequestAttribute(0, 273, VisitorRequest.Visit)]
        protected virtual void VisitTopStat(SclTopStat node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 273, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTopStat(SclTopStat node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 273, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTopStat(SclTopStat node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 273, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTopStat(SclTopStat node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 273, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTopStat(SclTopStat node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SclTraitTemplateOpt handlers use 274, parallel to the SclClassTemplateOpt set at 265,
        /// and are independently overridable.
        /// </summary>
        [DelegateRequestAttribute(0, 274, VisitorRequest.Visit)]
        protected virtual void VisitTraitTemplateOpt(SclTraitTemplateOpt node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 274, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTraitTemplateOpt(SclTraitTemplateOpt node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 274, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTraitTemplateOpt(SclTraitTemplateOpt node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 274, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTraitTemplateOpt(SclTraitTemplateOpt node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 274, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTraitTemplateOpt(SclTraitTemplateOpt node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SclVarDef handlers use 275. An override here does not affect SclPatVarDef at 271, which
        /// keeps its own defaults.
        /// </summary>
        [DelegateRequestAttribute(0, 275, VisitorRequest.Visit)]
        protected virtual void VisitVarDef(SclVarDef node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 275, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenVarDef(SclVarDef node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 275, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenVarDef(SclVarDef node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 275, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeVarDef(SclVarDef node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 275, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeVarDef(SclVarDef node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SclArgumentExprs handlers use 276. Children of the argument list are reached only
        /// through whatever the Compound methods do, since nothing here walks them.
        /// </summary>
        [DelegateRequestAttribute(0, 276, VisitorRequest.Visit)]
        protected virtual void VisitArgumentExprs(SclArgumentExprs node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 276, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArgumentExprs(SclArgumentExprs node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 276, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArgumentExprs(SclArgumentExprs node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 276, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArgumentExprs(SclArgumentExprs node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 276, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArgumentExprs(SclArgumentExprs node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SclAscription handlers use 277 and forward unchanged.
        /// </summary>
        [DelegateRequestAttribute(0, 277, VisitorRequest.Visit)]
        protected virtual void VisitAscription(SclAscription node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 277, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAscription(SclAscription node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 277, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAscription(SclAscription node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 277, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAscription(SclAscription node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 277, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAscription(SclAscription node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SclBlockExpr handlers use 278. SclBlockStat at 279 is a separate type with its own
        /// handlers.
        /// </summary>
        [DelegateRequestAttribute(0, 278, VisitorRequest.Visit)]
        protected virtual void VisitBlockExpr(SclBlockExpr node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 278, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBlockExpr(SclBlockExpr node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 278, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBlockExpr(SclBlockExpr node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 278, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBlockExpr(SclBlockExpr node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 278, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBlockExpr(SclBlockExpr node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SclBlockStat handlers use 279. Overriding BeforeChildren or AfterChildren here changes
        /// only work done around this node's children, not the children's own handlers.
        /// </summary>
        [DelegateRequestAttribute(0, 279, VisitorRequest.Visit)]
        protected virtual void VisitBlockStat(SclBlockStat node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 279, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBlockStat(SclBlockStat node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 279, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBlockStat(SclBlockStat node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 279, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBlockStat(SclBlockStat node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 279, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBlockStat(SclBlockStat node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SclDotIdTailExpr handlers use 280 and forward each kind to its Compound counterpart.
        /// </summary>
        [DelegateRequestAttribute(0, 280, VisitorRequest.Visit)]
        protected virtual void VisitDotIdTailExpr(SclDotIdTailExpr node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 280, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDotIdTailExpr(SclDotIdTailExpr node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 280, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDotIdTailExpr(SclDotIdTailExpr node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 280, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDotIdTailExpr(SclDotIdTailExpr node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 280, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDotIdTailExpr(SclDotIdTailExpr node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SclEnumeratorClause handlers use 281, with all five request kinds shown.
        /// </summary>
        [DelegateRequestAttribute(0, 281, VisitorRequest.Visit)]
        protected virtual void VisitEnumeratorClause(SclEnumeratorClause node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 281, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEnumeratorClause(SclEnumeratorClause node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 281, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEnumeratorClause(SclEnumeratorClause node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 281, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEnumeratorClause(SclEnumeratorClause node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 281, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEnumeratorClause(SclEnumeratorClause node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SclExpr1 handlers use 282. The type name is used as it stands.
        /// </summary>
        [DelegateRequestAttribute(0, 282, VisitorRequest.Visit)]
        protected virtual void VisitExpr1(SclExpr1 node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 282, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExpr1(SclExpr1 node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 282, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExpr1(SclExpr1 node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 282, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExpr1(SclExpr1 node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 282, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExpr1(SclExpr1 node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// For SclTryClause, the handlers in this file are Visit, BeforeChildren, AfterChildren and
        /// EnterNode, all under 283.
        /// </summary>
        [DelegateRequestAttribute(0, 283, VisitorRequest.Visit)]
        protected virtual void VisitTryClause(SclTryClause node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 283, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTryClause(SclTryClause node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 283, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTryClause(SclTryClause node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 283, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTryClause(SclTryClause node, TContext ctx) {
            // EnterNodeTryClause forwards to EnterNodeCompound like the other EnterNode handlers.
            // It is the last handler in this part of the class.
            this.EnterNodeCompound(node, ctx);
        }
    }
}
