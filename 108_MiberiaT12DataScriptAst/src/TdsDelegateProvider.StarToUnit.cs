/*
 * Connects visitor callbacks for a set of script syntax node kinds to the handlers of broader node
 * categories. Each method carries a DelegateRequest attribute that names a node-kind constant from
 * TdsConstants and a traversal stage. Its body passes the node and context, unchanged, to the
 * handler for the same stage of a category. Star goes to StartPosition, ExitKeyword to Keyword,
 * ExpressionList to Expr and RunWithIgnore to StatWithPoint; every other kind shown goes to
 * Compound. Every method is protected virtual, so a subclass can retune one node kind by
 * overriding its method, or a whole category by overriding the category handler. None of these
 * methods keeps state; apart from the node, ctx is the only value they pass on.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext>
        where TContext : class
    {
        /// <summary>
        /// Star nodes take the StartPosition route rather than Compound. The stage in the attribute
        /// must match the stage of the called handler. If the attribute were changed to another
        /// stage without changing the body, that stage's event would run AfterChildrenStartPosition
        /// logic.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Star, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStar(TdsStar node, TContext ctx) { AfterChildrenStartPosition(node, ctx); }

        /// <summary>
        /// Entering a Star node runs the same logic as entering any node handled by
        /// EnterNodeStartPosition. Override this method to treat Star differently while leaving the
        /// rest of that family alone.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Star, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStar(TdsStar node, TContext ctx) { EnterNodeStartPosition(node, ctx); }

        /// <summary>
        /// An override that does not call base.ExitNodeStar skips ExitNodeStartPosition for Star
        /// nodes only; other StartPosition kinds are unaffected.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Star, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStar(TdsStar node, TContext ctx) { ExitNodeStartPosition(node, ctx); }

        /// <summary>
        /// Concatenation is treated as a compound node, so any change to VisitCompound also changes
        /// how Concatenation is visited, unless this method is overridden.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Concatenation, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitConcatenation(TdsConcatenation node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// The kind constant in the attribute and the TdsConcatenation parameter type belong
        /// together. Keep them in step when editing, so the handler is registered for the node type
        /// it expects to receive.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Concatenation, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConcatenation(TdsConcatenation node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// TContext is constrained to a class, so ctx is passed by reference. Whatever
        /// AfterChildrenCompound changes on the context object is visible to the caller after this
        /// returns.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Concatenation, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConcatenation(TdsConcatenation node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// This call compiles only because a TdsConcatenation is accepted by EnterNodeCompound's
        /// parameter type. A change to that parameter type would break every Compound forwarder in
        /// this class.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Concatenation, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConcatenation(TdsConcatenation node, TContext ctx) { EnterNodeCompound(node, ctx); }

        /// <summary>
        /// This pairs with EnterNodeConcatenation. Overriding only one of the two leaves the enter
        /// and exit stages of the same node running different logic.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Concatenation, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConcatenation(TdsConcatenation node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// DataType nodes take the Compound route at every stage registered here. A subclass
        /// therefore gets compound handling for them without writing any code specific to DataType.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._DataType, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDataType(TdsDataType node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// This is the stage before DataType's children are processed. It forwards to
        /// BeforeChildrenCompound with the same node and context.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._DataType, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataType(TdsDataType node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// To add DataType-specific work here and still keep compound handling, an override should
        /// call base.AfterChildrenDataType.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._DataType, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataType(TdsDataType node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// This is the enter stage for DataType; the node reaches EnterNodeCompound typed as its
        /// category, so that handler cannot tell it apart from other compounds by static type.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._DataType, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataType(TdsDataType node, TContext ctx) { EnterNodeCompound(node, ctx); }

        /// <summary>
        /// This is the exit stage for DataType, forwarded to ExitNodeCompound.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._DataType, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataType(TdsDataType node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// DBNameDot is also handled as a compound, so its Visit stage runs VisitCompound.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._DBNameDot, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDBNameDot(TdsDBNameDot node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// This forwards DBNameDot's before-children stage; there is no check on the node or
        /// context before the call.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._DBNameDot, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDBNameDot(TdsDBNameDot node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// The after-children stage for DBNameDot goes straight to AfterChildrenCompound.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._DBNameDot, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDBNameDot(TdsDBNameDot node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// The enter stage for DBNameDot is forwarded unchanged.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._DBNameDot, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDBNameDot(TdsDBNameDot node, TContext ctx) { EnterNodeCompound(node, ctx); }

        /// <summary>
        /// The exit stage for DBNameDot is forwarded unchanged; it closes the same pattern of
        /// stages seen for Concatenation and DataType.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._DBNameDot, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDBNameDot(TdsDBNameDot node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// ExitKeyword belongs to the Keyword family, not Compound. Overriding VisitKeyword
        /// therefore affects this node, while overriding VisitCompound does not.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ExitKeyword, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExitKeyword(TdsExitKeyword node, TContext ctx) { VisitKeyword(node, ctx); }

        /// <summary>
        /// This routes the before-children stage of ExitKeyword to the keyword handler for that
        /// stage.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ExitKeyword, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExitKeyword(TdsExitKeyword node, TContext ctx) { BeforeChildrenKeyword(node, ctx); }

        /// <summary>
        /// The after-children stage for ExitKeyword goes to AfterChildrenKeyword.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ExitKeyword, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExitKeyword(TdsExitKeyword node, TContext ctx) { AfterChildrenKeyword(node, ctx); }

        /// <summary>
        /// The enter stage for ExitKeyword uses EnterNodeKeyword; a TdsExitKeyword must be accepted
        /// where a keyword node is expected.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ExitKeyword, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExitKeyword(TdsExitKeyword node, TContext ctx) { EnterNodeKeyword(node, ctx); }

        /// <summary>
        /// The exit stage for ExitKeyword uses ExitNodeKeyword, so enter and exit both stay within
        /// the Keyword family.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ExitKeyword, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExitKeyword(TdsExitKeyword node, TContext ctx) { ExitNodeKeyword(node, ctx); }

        /// <summary>
        /// ExpressionList is handled as an expression through the Expr family. Changes to VisitExpr
        /// reach it, but changes to VisitCompound do not.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ExpressionList, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExpressionList(TdsExpressionList node, TContext ctx) { VisitExpr(node, ctx); }

        /// <summary>
        /// The before-children stage for ExpressionList goes to BeforeChildrenExpr.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ExpressionList, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExpressionList(TdsExpressionList node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

        /// <summary>
        /// The after-children stage for ExpressionList goes to AfterChildrenExpr.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ExpressionList, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExpressionList(TdsExpressionList node, TContext ctx) { AfterChildrenExpr(node, ctx); }

        /// <summary>
        /// The enter stage for ExpressionList goes to EnterNodeExpr.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ExpressionList, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExpressionList(TdsExpressionList node, TContext ctx) { EnterNodeExpr(node, ctx); }

        /// <summary>
        /// The exit stage for ExpressionList goes to ExitNodeExpr, matching the attribute's
        /// ExitNode stage.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ExpressionList, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExpressionList(TdsExpressionList node, TContext ctx) { ExitNodeExpr(node, ctx); }

        /// <summary>
        /// Ignore nodes are still visited through VisitCompound. Nothing here skips them; any
        /// skipping would have to come from an override.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Ignore, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitIgnore(TdsIgnore node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// This forwards the before-children stage of Ignore.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Ignore, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIgnore(TdsIgnore node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// This forwards the after-children stage of Ignore.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Ignore, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIgnore(TdsIgnore node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// This forwards the enter stage of Ignore to EnterNodeCompound.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Ignore, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIgnore(TdsIgnore node, TContext ctx) { EnterNodeCompound(node, ctx); }

        /// <summary>
        /// This forwards the exit stage of Ignore to ExitNodeCompound.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Ignore, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIgnore(TdsIgnore node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// LiteralHeadingArgument takes the Compound route at each registered stage.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LiteralHeadingArgument, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLiteralHeadingArgument(TdsLiteralHeadingArgument node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// This is the before-children stage for LiteralHeadingArgument.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LiteralHeadingArgument, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteralHeadingArgument(TdsLiteralHeadingArgument node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// This is the after-children stage for LiteralHeadingArgument.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LiteralHeadingArgument, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteralHeadingArgument(TdsLiteralHeadingArgument node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// This is the enter stage for LiteralHeadingArgument.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LiteralHeadingArgument, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteralHeadingArgument(TdsLiteralHeadingArgument node, TContext ctx) { EnterNodeCompound(node, ctx); }

        /// <summary>
        /// This is the exit stage for LiteralHeadingArgument.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LiteralHeadingArgument, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteralHeadingArgument(TdsLiteralHeadingArgument node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// NameSequence is visited as a compound. Its parenthesized form,
        /// ParenthesizedNameSequence, has its own kind constant and its own set of methods further
        /// down.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._NameSequence, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitNameSequence(TdsNameSequence node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// This forwards the before-children stage of NameSequence.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._NameSequence, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNameSequence(TdsNameSequence node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// This forwards the after-children stage of NameSequence.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._NameSequence, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNameSequence(TdsNameSequence node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// This forwards the enter stage of NameSequence.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._NameSequence, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNameSequence(TdsNameSequence node, TContext ctx) { EnterNodeCompound(node, ctx); }

        /// <summary>
        /// This forwards the exit stage of NameSequence.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._NameSequence, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNameSequence(TdsNameSequence node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// OnOffArgument is handled as a compound; nothing in this method looks at which value the
        /// argument holds.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._OnOffArgument, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitOnOffArgument(TdsOnOffArgument node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// This is the before-children stage for OnOffArgument.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._OnOffArgument, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnOffArgument(TdsOnOffArgument node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// This is the after-children stage for OnOffArgument.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._OnOffArgument, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnOffArgument(TdsOnOffArgument node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// This is the enter stage for OnOffArgument.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._OnOffArgument, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnOffArgument(TdsOnOffArgument node, TContext ctx) { EnterNodeCompound(node, ctx); }

        /// <summary>
        /// This is the exit stage for OnOffArgument.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._OnOffArgument, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnOffArgument(TdsOnOffArgument node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// ParenthesizedNameSequence is registered separately from NameSequence, so the two kinds
        /// can be overridden independently even though both default to Compound.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ParenthesizedNameSequence, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitParenthesizedNameSequence(TdsParenthesizedNameSequence node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// This forwards the before-children stage of ParenthesizedNameSequence.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ParenthesizedNameSequence, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParenthesizedNameSequence(TdsParenthesizedNameSequence node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// This forwards the after-children stage of ParenthesizedNameSequence.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ParenthesizedNameSequence, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParenthesizedNameSequence(TdsParenthesizedNameSequence node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// This forwards the enter stage of ParenthesizedNameSequence.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ParenthesizedNameSequence, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParenthesizedNameSequence(TdsParenthesizedNameSequence node, TContext ctx) { EnterNodeCompound(node, ctx); }

        /// <summary>
        /// This forwards the exit stage of ParenthesizedNameSequence.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ParenthesizedNameSequence, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParenthesizedNameSequence(TdsParenthesizedNameSequence node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Path nodes are visited through VisitCompound.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Path, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPath(TdsPath node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// This is the before-children stage for Path.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Path, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPath(TdsPath node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// This is the after-children stage for Path.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Path, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPath(TdsPath node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// This is the enter stage for Path.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Path, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePath(TdsPath node, TContext ctx) { EnterNodeCompound(node, ctx); }

        /// <summary>
        /// This is the exit stage for Path.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Path, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePath(TdsPath node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// RunWithIgnore is treated as a statement and routed to the StatWithPoint family. It is
        /// the only kind in this class that goes there, so it gets statement handling rather than
        /// compound handling.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._RunWithIgnore, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitRunWithIgnore(TdsRunWithIgnore node, TContext ctx) { VisitStatWithPoint(node, ctx); }

        /// <summary>
        /// The before-children stage for RunWithIgnore goes to BeforeChildrenStatWithPoint.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._RunWithIgnore, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRunWithIgnore(TdsRunWithIgnore node, TContext ctx) { BeforeChildrenStatWithPoint(node, ctx); }

        /// <summary>
        /// The after-children stage for RunWithIgnore goes to AfterChildrenStatWithPoint.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._RunWithIgnore, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRunWithIgnore(TdsRunWithIgnore node, TContext ctx) { AfterChildrenStatWithPoint(node, ctx); }

        /// <summary>
        /// The enter stage for RunWithIgnore goes to EnterNodeStatWithPoint.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._RunWithIgnore, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRunWithIgnore(TdsRunWithIgnore node, TContext ctx) { EnterNodeStatWithPoint(node, ctx); }

        /// <summary>
        /// The exit stage for RunWithIgnore goes to ExitNodeStatWithPoint.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._RunWithIgnore, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRunWithIgnore(TdsRunWithIgnore node, TContext ctx) { ExitNodeStatWithPoint(node, ctx); }

        /// <summary>
        /// TableName is visited as a compound. Overriding this method is the narrowest way to
        /// change TableName handling without touching other compound nodes.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TableName, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTableName(TdsTableName node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// This forwards the before-children stage of TableName.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TableName, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableName(TdsTableName node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// This forwards the after-children stage of TableName.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TableName, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableName(TdsTableName node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// This forwards the enter stage of TableName.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TableName, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableName(TdsTableName node, TContext ctx) { EnterNodeCompound(node, ctx); }

        /// <summary>
        /// This forwards the exit stage of TableName.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TableName, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableName(TdsTableName node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Tdpid, TdpidPort and TdpidValue each have their own kind constant and their own set of
        /// methods, yet all three default to the same Compound handlers.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Tdpid, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTdpid(TdsTdpid node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// This is the before-children stage for Tdpid.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Tdpid, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTdpid(TdsTdpid node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// This is the after-children stage for Tdpid.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Tdpid, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTdpid(TdsTdpid node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// This is the enter stage for Tdpid.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Tdpid, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTdpid(TdsTdpid node, TContext ctx) { EnterNodeCompound(node, ctx); }

        /// <summary>
        /// This is the exit stage for Tdpid.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Tdpid, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTdpid(TdsTdpid node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// TdpidPort is visited through VisitCompound.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TdpidPort, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTdpidPort(TdsTdpidPort node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// This forwards the before-children stage of TdpidPort.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TdpidPort, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTdpidPort(TdsTdpidPort node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// This forwards the after-children stage of TdpidPort.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TdpidPort, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTdpidPort(TdsTdpidPort node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// This forwards the enter stage of TdpidPort.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TdpidPort, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTdpidPort(TdsTdpidPort node, TContext ctx) { EnterNodeCompound(node, ctx); }

        /// <summary>
        /// This forwards the exit stage of TdpidPort.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TdpidPort, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTdpidPort(TdsTdpidPort node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// TdpidValue is visited through VisitCompound.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TdpidValue, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTdpidValue(TdsTdpidValue node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// This forwards the before-children stage of TdpidValue.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TdpidValue, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTdpidValue(TdsTdpidValue node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// This forwards the after-children stage of TdpidValue.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TdpidValue, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTdpidValue(TdsTdpidValue node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// This forwards the enter stage of TdpidValue.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TdpidValue, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTdpidValue(TdsTdpidValue node, TContext ctx) { EnterNodeCompound(node, ctx); }

        /// <summary>
        /// This forwards the exit stage of TdpidValue.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TdpidValue, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTdpidValue(TdsTdpidValue node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Thru and ThruWithCharposOne are separate kinds that both default to Compound, so an
        /// override of one leaves the other unchanged.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Thru, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitThru(TdsThru node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// This is the before-children stage for Thru.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Thru, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenThru(TdsThru node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// This is the after-children stage for Thru.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Thru, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenThru(TdsThru node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// This is the enter stage for Thru.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Thru, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeThru(TdsThru node, TContext ctx) { EnterNodeCompound(node, ctx); }

        /// <summary>
        /// This is the exit stage for Thru.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Thru, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeThru(TdsThru node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// ThruWithCharposOne is visited as a compound, with no special handling of its own here.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ThruWithCharposOne, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitThruWithCharposOne(TdsThruWithCharposOne node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// This forwards the before-children stage of ThruWithCharposOne.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ThruWithCharposOne, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenThruWithCharposOne(TdsThruWithCharposOne node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// This forwards the after-children stage of ThruWithCharposOne.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ThruWithCharposOne, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenThruWithCharposOne(TdsThruWithCharposOne node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// This forwards the enter stage of ThruWithCharposOne.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ThruWithCharposOne, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeThruWithCharposOne(TdsThruWithCharposOne node, TContext ctx) { EnterNodeCompound(node, ctx); }

        /// <summary>
        /// This forwards the exit stage of ThruWithCharposOne.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._ThruWithCharposOne, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeThruWithCharposOne(TdsThruWithCharposOne node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Unit nodes are visited through VisitCompound, like most kinds in this class.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Unit, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitUnit(TdsUnit node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// This forwards the before-children stage of Unit.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Unit, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnit(TdsUnit node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// This forwards the after-children stage of Unit.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Unit, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnit(TdsUnit node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// This is the enter stage for Unit. Like every method here, it returns nothing and hands
        /// the node on without changing it.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Unit, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnit(TdsUnit node, TContext ctx) { EnterNodeCompound(node, ctx); }
	}
}
