/*
 * Gives a visitor one overridable handler per node type and per visit step, and none of these
 * handlers does any work itself: each passes the same node and context on to the handler of a
 * broader node category for the same step. The literal, operator and punctuator nodes go straight
 * to the Atom handlers. The BQ keyword variants go to the Keyword handlers, which in turn go to
 * the Atom handlers. The cast-with-format node goes to the Cast handlers, the collate and column
 * definition list nodes go to the Compound handlers, and the type alias keyword goes to its own
 * Base handlers. Because every method is protected virtual, a subclass can override one broad
 * handler to change every node type that reaches it, or override one narrow handler to single out
 * a type. The DelegateRequest attribute on each method pairs a VisitorRequest step with two
 * numbers, and the handlers of one node type share those numbers.
 */
namespace Miberia.BQ.Sql.Ast
{
    using Zenletia.Common.Visitor;
    using Zenletia.Common.AST;
    using static Zenletia.Common.Tools.DelegateProviderBase;

    using Miberia.AnsiSql.AST;

    public abstract partial class BQDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The BQBitStringLiteral handlers only delegate to the Atom handler for the same step,
        /// with the node and context unchanged. A subclass override of BeforeChildrenAtom therefore
        /// also changes what happens for bit string literals, unless this method is overridden as
        /// well. Every handler of this node type carries the numbers 1 and 86, and only the
        /// VisitorRequest value tells the steps apart.
        /// </summary>
        [DelegateRequest(1, 86, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBitStringLiteral(BQBitStringLiteral node, TContext ctx) => BeforeChildrenAtom(node, ctx);
        [DelegateRequest(1, 86, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBitStringLiteral(BQBitStringLiteral node, TContext ctx) => AfterChildrenAtom(node, ctx);
        [DelegateRequest(1, 86, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBitStringLiteral(BQBitStringLiteral node, TContext ctx) => EnterNodeAtom(node, ctx);
        [DelegateRequest(1, 86, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBitStringLiteral(BQBitStringLiteral node, TContext ctx) => ExitNodeAtom(node, ctx);

        /// <summary>
        /// BQBytesLiteral follows the same pattern under number 87. All five steps (Visit,
        /// BeforeChildren, AfterChildren, EnterNode and ExitNode) forward to the matching Atom
        /// handler, so bytes literals share whatever behavior a subclass gives to atoms.
        /// </summary>
        [DelegateRequest(1, 87, VisitorRequest.Visit)]
        protected virtual void VisitBytesLiteral(BQBytesLiteral node, TContext ctx) => VisitAtom(node, ctx);
        [DelegateRequest(1, 87, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBytesLiteral(BQBytesLiteral node, TContext ctx) => BeforeChildrenAtom(node, ctx);
        [DelegateRequest(1, 87, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBytesLiteral(BQBytesLiteral node, TContext ctx) => AfterChildrenAtom(node, ctx);
        [DelegateRequest(1, 87, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBytesLiteral(BQBytesLiteral node, TContext ctx) => EnterNodeAtom(node, ctx);
        [DelegateRequest(1, 87, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBytesLiteral(BQBytesLiteral node, TContext ctx) => ExitNodeAtom(node, ctx);

        /// <summary>
        /// Unlike the literal handlers, the except-replace keyword steps call the Keyword handlers
        /// rather than going straight to Atom, which makes a two-level chain. For example, with no
        /// overrides, a Visit on this node runs VisitExceptReplaceKeyword, then the VisitKeyword
        /// overload chosen for the node, then VisitAtom. An override at either level that does not
        /// call base stops the chain there.
        /// </summary>
        [DelegateRequest(1, 88, VisitorRequest.Visit)]
        protected virtual void VisitExceptReplaceKeyword(BQExceptReplaceKeyword node, TContext ctx) => VisitKeyword(node, ctx);
        [DelegateRequest(1, 88, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExceptReplaceKeyword(BQExceptReplaceKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);
        [DelegateRequest(1, 88, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExceptReplaceKeyword(BQExceptReplaceKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);
        [DelegateRequest(1, 88, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExceptReplaceKeyword(BQExceptReplaceKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);
        [DelegateRequest(1, 88, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExceptReplaceKeyword(BQExceptReplaceKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

        /// <summary>
        /// The BQKeyword handlers are the middle level of the keyword chain and forward to Atom for
        /// every step. The keyword variants numbered 88, 90, 93, 97, 98 and 99 all call the Keyword
        /// step methods. Changing these methods can therefore affect plain keywords and those
        /// variants together, while the literal, operator and punctuator handlers bypass them
        /// entirely.
        /// </summary>
        [DelegateRequest(1, 89, VisitorRequest.Visit)]
        protected virtual void VisitKeyword(BQKeyword node, TContext ctx) => VisitAtom(node, ctx);
        [DelegateRequest(1, 89, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(BQKeyword node, TContext ctx) => BeforeChildrenAtom(node, ctx);
        [DelegateRequest(1, 89, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(BQKeyword node, TContext ctx) => AfterChildrenAtom(node, ctx);
        [DelegateRequest(1, 89, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(BQKeyword node, TContext ctx) => EnterNodeAtom(node, ctx);
        [DelegateRequest(1, 89, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(BQKeyword node, TContext ctx) => ExitNodeAtom(node, ctx);

        /// <summary>
        /// BQMaxMinKeyword uses the keyword chain under number 90. To treat these keywords
        /// differently from other keywords, override here rather than in the Keyword handlers,
        /// because a Keyword override would reach every variant.
        /// </summary>
        [DelegateRequest(1, 90, VisitorRequest.Visit)]
        protected virtual void VisitMaxMinKeyword(BQMaxMinKeyword node, TContext ctx) => VisitKeyword(node, ctx);
        [DelegateRequest(1, 90, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaxMinKeyword(BQMaxMinKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);
        [DelegateRequest(1, 90, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaxMinKeyword(BQMaxMinKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);
        /// <summary>
        /// EnterNode and ExitNode forward through the Keyword step of the same name. A subclass
        /// that overrides only one of the pair leaves the other on the shared chain.
        /// </summary>
        [DelegateRequest(1, 90, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaxMinKeyword(BQMaxMinKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);
        [DelegateRequest(1, 90, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaxMinKeyword(BQMaxMinKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

        /// <summary>
        /// Number 91 goes directly to the Atom handlers, like the other literal types. Overrides of
        /// the Keyword methods do not reach multiple-quotes literals.
        /// </summary>
        [DelegateRequest(1, 91, VisitorRequest.Visit)]
        protected virtual void VisitMultipleQuotesLiteral(BQMultipleQuotesLiteral node, TContext ctx) => VisitAtom(node, ctx);
        [DelegateRequest(1, 91, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMultipleQuotesLiteral(BQMultipleQuotesLiteral node, TContext ctx) => BeforeChildrenAtom(node, ctx);
        [DelegateRequest(1, 91, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMultipleQuotesLiteral(BQMultipleQuotesLiteral node, TContext ctx) => AfterChildrenAtom(node, ctx);
        [DelegateRequest(1, 91, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMultipleQuotesLiteral(BQMultipleQuotesLiteral node, TContext ctx) => EnterNodeAtom(node, ctx);
        [DelegateRequest(1, 91, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMultipleQuotesLiteral(BQMultipleQuotesLiteral node, TContext ctx) => ExitNodeAtom(node, ctx);

        /// <summary>
        /// BQOperator, under number 92, forwards each step straight to Atom, so operators are
        /// handled exactly like atoms unless these methods are overridden.
        /// </summary>
        [DelegateRequest(1, 92, VisitorRequest.Visit)]
        protected virtual void VisitOperator(BQOperator node, TContext ctx) => VisitAtom(node, ctx);
        [DelegateRequest(1, 92, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(BQOperator node, TContext ctx) => BeforeChildrenAtom(node, ctx);
        [DelegateRequest(1, 92, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(BQOperator node, TContext ctx) => AfterChildrenAtom(node, ctx);
        [DelegateRequest(1, 92, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(BQOperator node, TContext ctx) => EnterNodeAtom(node, ctx);
        [DelegateRequest(1, 92, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(BQOperator node, TContext ctx) => ExitNodeAtom(node, ctx);

        /// <summary>
        /// BQPredicateKeyword, under number 93, runs through the Keyword handlers and then the Atom
        /// handlers. A change to either broader level changes predicate keywords too.
        /// </summary>
        [DelegateRequest(1, 93, VisitorRequest.Visit)]
        protected virtual void VisitPredicateKeyword(BQPredicateKeyword node, TContext ctx) => VisitKeyword(node, ctx);
        [DelegateRequest(1, 93, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPredicateKeyword(BQPredicateKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);
        [DelegateRequest(1, 93, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPredicateKeyword(BQPredicateKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);
        [DelegateRequest(1, 93, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePredicateKeyword(BQPredicateKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);
        [DelegateRequest(1, 93, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePredicateKeyword(BQPredicateKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

        /// <summary>
        /// BQPunctuator, under number 94, forwards each step directly to the Atom handler with the
        /// same node and context.
        /// </summary>
        [DelegateRequest(1, 94, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(BQPunctuator node, TContext ctx) => VisitAtom(node, ctx);
        [DelegateRequest(1, 94, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(BQPunctuator node, TContext ctx) => BeforeChildrenAtom(node, ctx);
        [DelegateRequest(1, 94, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(BQPunctuator node, TContext ctx) => AfterChildrenAtom(node, ctx);
        [DelegateRequest(1, 94, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(BQPunctuator node, TContext ctx) => EnterNodeAtom(node, ctx);
        [DelegateRequest(1, 94, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(BQPunctuator node, TContext ctx) => ExitNodeAtom(node, ctx);

        /// <summary>
        /// BQRawBytesLiteral, under number 95, goes straight to Atom, which is the same route as
        /// the non-raw bytes literal under 87. Overriding only one of the two makes raw and non-raw
        /// bytes literals behave differently.
        /// </summary>
        [DelegateRequest(1, 95, VisitorRequest.Visit)]
        protected virtual void VisitRawBytesLiteral(BQRawBytesLiteral node, TContext ctx) => VisitAtom(node, ctx);
        [DelegateRequest(1, 95, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRawBytesLiteral(BQRawBytesLiteral node, TContext ctx) => BeforeChildrenAtom(node, ctx);
        [DelegateRequest(1, 95, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRawBytesLiteral(BQRawBytesLiteral node, TContext ctx) => AfterChildrenAtom(node, ctx);
        [DelegateRequest(1, 95, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRawBytesLiteral(BQRawBytesLiteral node, TContext ctx) => EnterNodeAtom(node, ctx);
        [DelegateRequest(1, 95, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRawBytesLiteral(BQRawBytesLiteral node, TContext ctx) => ExitNodeAtom(node, ctx);

        /// <summary>
        /// BQRawStringLiteral, under number 96, forwards every step to the Atom handlers.
        /// </summary>
        [DelegateRequest(1, 96, VisitorRequest.Visit)]
        protected virtual void VisitRawStringLiteral(BQRawStringLiteral node, TContext ctx) => VisitAtom(node, ctx);
        [DelegateRequest(1, 96, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRawStringLiteral(BQRawStringLiteral node, TContext ctx) => BeforeChildrenAtom(node, ctx);
        [DelegateRequest(1, 96, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRawStringLiteral(BQRawStringLiteral node, TContext ctx) => AfterChildrenAtom(node, ctx);
        [DelegateRequest(1, 96, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRawStringLiteral(BQRawStringLiteral node, TContext ctx) => EnterNodeAtom(node, ctx);
        [DelegateRequest(1, 96, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRawStringLiteral(BQRawStringLiteral node, TContext ctx) => ExitNodeAtom(node, ctx);

        /// <summary>
        /// BQStructValueKeyword, under number 97, is one of the keyword variants. Each step goes to
        /// the Keyword handler for that step and from there to Atom.
        /// </summary>
        [DelegateRequest(1, 97, VisitorRequest.Visit)]
        protected virtual void VisitStructValueKeyword(BQStructValueKeyword node, TContext ctx) => VisitKeyword(node, ctx);
        [DelegateRequest(1, 97, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStructValueKeyword(BQStructValueKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);
        [DelegateRequest(1, 97, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStructValueKeyword(BQStructValueKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);
        [DelegateRequest(1, 97, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStructValueKeyword(BQStructValueKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);
        [DelegateRequest(1, 97, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStructValueKeyword(BQStructValueKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

        /// <summary>
        /// BQTimeKeyword, under number 98, uses the same keyword chain as the other keyword
        /// variants.
        /// </summary>
        [DelegateRequest(1, 98, VisitorRequest.Visit)]
        protected virtual void VisitTimeKeyword(BQTimeKeyword node, TContext ctx) => VisitKeyword(node, ctx);
        [DelegateRequest(1, 98, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeKeyword(BQTimeKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);
        [DelegateRequest(1, 98, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeKeyword(BQTimeKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);
        [DelegateRequest(1, 98, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeKeyword(BQTimeKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);
        [DelegateRequest(1, 98, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeKeyword(BQTimeKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

        /// <summary>
        /// BQTruncOptionKeyword, under number 99, is the last keyword variant in the 86 to 100 run
        /// and forwards through the Keyword handlers.
        /// </summary>
        [DelegateRequest(1, 99, VisitorRequest.Visit)]
        protected virtual void VisitTruncOptionKeyword(BQTruncOptionKeyword node, TContext ctx) => VisitKeyword(node, ctx);
        [DelegateRequest(1, 99, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTruncOptionKeyword(BQTruncOptionKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);
        [DelegateRequest(1, 99, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTruncOptionKeyword(BQTruncOptionKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);
        [DelegateRequest(1, 99, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTruncOptionKeyword(BQTruncOptionKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);
        [DelegateRequest(1, 99, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTruncOptionKeyword(BQTruncOptionKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

        /// <summary>
        /// The type alias keyword, under number 100, does not call the Keyword handlers here. Each
        /// step goes to a TypeAliasKeywordBase method, so those Base methods alone decide what runs
        /// after this level.
        /// </summary>
        [DelegateRequest(1, 100, VisitorRequest.Visit)]
        protected virtual void VisitTypeAliasKeyword(BQTypeAliasKeyword node, TContext ctx) => VisitTypeAliasKeywordBase(node, ctx);
        [DelegateRequest(1, 100, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeAliasKeyword(BQTypeAliasKeyword node, TContext ctx) => BeforeChildrenTypeAliasKeywordBase(node, ctx);
        [DelegateRequest(1, 100, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeAliasKeyword(BQTypeAliasKeyword node, TContext ctx) => AfterChildrenTypeAliasKeywordBase(node, ctx);
        [DelegateRequest(1, 100, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeAliasKeyword(BQTypeAliasKeyword node, TContext ctx) => EnterNodeTypeAliasKeywordBase(node, ctx);
        [DelegateRequest(1, 100, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeAliasKeyword(BQTypeAliasKeyword node, TContext ctx) => ExitNodeTypeAliasKeywordBase(node, ctx);

        /// <summary>
        /// After 100 the numbers are no longer ascending: the remaining node types use 14, 15 and
        /// 16. BQCastWithFormat forwards each step to the Cast handler, so a cast with a format is
        /// treated as a cast unless these methods are overridden.
        /// </summary>
        [DelegateRequest(1, 14, VisitorRequest.Visit)]
        protected virtual void VisitCastWithFormat(BQCastWithFormat node, TContext ctx) => VisitCast(node, ctx);
        [DelegateRequest(1, 14, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCastWithFormat(BQCastWithFormat node, TContext ctx) => BeforeChildrenCast(node, ctx);
        [DelegateRequest(1, 14, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCastWithFormat(BQCastWithFormat node, TContext ctx) => AfterChildrenCast(node, ctx);
        /// <summary>
        /// EnterNode and ExitNode for the formatted cast reach EnterNodeCast and ExitNodeCast with
        /// the same node and context.
        /// </summary>
        [DelegateRequest(1, 14, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCastWithFormat(BQCastWithFormat node, TContext ctx) => EnterNodeCast(node, ctx);
        [DelegateRequest(1, 14, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCastWithFormat(BQCastWithFormat node, TContext ctx) => ExitNodeCast(node, ctx);

        /// <summary>
        /// BQCollate, under number 15, is routed to the Compound handlers rather than to Atom. It
        /// therefore shares its behavior with the other node types here that forward to Compound,
        /// such as the column definition list.
        /// </summary>
        [DelegateRequest(1, 15, VisitorRequest.Visit)]
        protected virtual void VisitCollate(BQCollate node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 15, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCollate(BQCollate node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 15, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCollate(BQCollate node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// The Collate EnterNode and ExitNode steps forward to the Compound handlers of the same
        /// name.
        /// </summary>
        [DelegateRequest(1, 15, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCollate(BQCollate node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 15, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCollate(BQCollate node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// BQColumnDefinitionList, under number 16, forwards its Visit step to VisitCompound with
        /// the node and context unchanged.
        /// </summary>
        [DelegateRequest(1, 16, VisitorRequest.Visit)]
        protected virtual void VisitColumnDefinitionList(BQColumnDefinitionList node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        /// BeforeChildren for the column definition list likewise goes to BeforeChildrenCompound,
        /// the same target that the collate node uses for this step.
        /// </summary>
        [DelegateRequest(1, 16, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnDefinitionList(BQColumnDefinitionList node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    }

}
