/*
 * Maps a group of T12Data AST node types onto more general handlers inherited from
 * SqlDelegateProvider, so a visitor can react to a whole category of nodes or to one node type.
 * Each node type gets protected virtual methods tagged with DelegateRequest, which pairs the
 * method with a VisitorRequest step: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode.
 * Each method passes the same node and context to the category handler for the same step. A
 * derived visitor can override a category handler to cover every node type mapped to it, or
 * override one node's method to handle that type alone.
 */
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    //generic abstract visitor call for node types and nodes
	public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{


        #region Node TdEql

        /// <summary>
        /// Entering an equality node goes to EnterNodeComparisonOperation, the same handler the Gt,
        /// GtEq, Lt, LtEq, Ne and NotEq entries use, so an override there also covers equality
        /// nodes.
        /// </summary>
        [DelegateRequest(1, 319, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEql(TdEql node, TContext ctx) { EnterNodeComparisonOperation(node, ctx); }

        /// <summary>
        /// Matches the entry step above. A derived class that overrides only one of this pair gets
        /// custom handling on one side and the comparison default on the other.
        /// </summary>
        [DelegateRequest(1, 319, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEql(TdEql node, TContext ctx) { ExitNodeComparisonOperation(node, ctx); }

        #endregion

        #region Node TdGt

        /// <summary>
        /// Each method only forwards, with no logic of its own, so the category handler receives
        /// exactly the node and context passed in. Overriding VisitComparisonOperation changes this
        /// step for all six comparison node types below that map to it: Gt, GtEq, Lt, LtEq, Ne and
        /// NotEq.
        /// </summary>
        [DelegateRequest(1, 320, VisitorRequest.Visit)]
        protected virtual void VisitGt(TdGt node, TContext ctx) { VisitComparisonOperation(node, ctx); }

        /// <summary>
        /// The region's attributes all share one number, which differs from every other region.
        /// Keep it the same on all five methods when copying the pattern for a new node type.
        /// </summary>
        [DelegateRequest(1, 320, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGt(TdGt node, TContext ctx) { BeforeChildrenComparisonOperation(node, ctx); }
       
        /// <summary>
        /// An override of this method that does not call base skips
        /// AfterChildrenComparisonOperation for Gt nodes only. Every other comparison type keeps
        /// the shared behaviour.
        /// </summary>
        [DelegateRequest(1, 320, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGt(TdGt node, TContext ctx) { AfterChildrenComparisonOperation(node, ctx); }

        /// <summary>
        /// Forwards to the comparison entry handler. Together with ExitNodeGt below, this keeps Gt
        /// entry and exit on the same category.
        /// </summary>
        [DelegateRequest(1, 320, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGt(TdGt node, TContext ctx) { EnterNodeComparisonOperation(node, ctx); }

        /// <summary>
        /// The exit step for Gt mirrors its entry. Keep both forwarding to the same category unless
        /// an override handles both sides.
        /// </summary>
        [DelegateRequest(1, 320, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGt(TdGt node, TContext ctx) { ExitNodeComparisonOperation(node, ctx); }

        #endregion

        #region Node TdGtEq

        /// <summary>
        /// GtEq uses the same five comparison handlers as Gt. A handler that needs to tell them
        /// apart must check the runtime type of the node it receives.
        /// </summary>
        [DelegateRequest(1, 321, VisitorRequest.Visit)]
        protected virtual void VisitGtEq(TdGtEq node, TContext ctx) { VisitComparisonOperation(node, ctx); }

        [DelegateRequest(1, 321, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGtEq(TdGtEq node, TContext ctx) { BeforeChildrenComparisonOperation(node, ctx); }
       
        [DelegateRequest(1, 321, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGtEq(TdGtEq node, TContext ctx) { AfterChildrenComparisonOperation(node, ctx); }

        [DelegateRequest(1, 321, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGtEq(TdGtEq node, TContext ctx) { EnterNodeComparisonOperation(node, ctx); }

        /// <summary>
        /// Ends the GtEq block; it follows the same entry and exit pairing as the other comparison
        /// types.
        /// </summary>
        [DelegateRequest(1, 321, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGtEq(TdGtEq node, TContext ctx) { ExitNodeComparisonOperation(node, ctx); }

        #endregion

        #region Node TdLt

        /// <summary>
        /// Lt forwards its Visit step to the comparison category, just like Gt and GtEq.
        /// </summary>
        [DelegateRequest(1, 322, VisitorRequest.Visit)]
        protected virtual void VisitLt(TdLt node, TContext ctx) { VisitComparisonOperation(node, ctx); }

        [DelegateRequest(1, 322, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLt(TdLt node, TContext ctx) { BeforeChildrenComparisonOperation(node, ctx); }
       
        [DelegateRequest(1, 322, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLt(TdLt node, TContext ctx) { AfterChildrenComparisonOperation(node, ctx); }

        [DelegateRequest(1, 322, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLt(TdLt node, TContext ctx) { EnterNodeComparisonOperation(node, ctx); }

        /// <summary>
        /// The Lt exit forwards to the shared comparison exit handler, like its entry step above.
        /// </summary>
        [DelegateRequest(1, 322, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLt(TdLt node, TContext ctx) { ExitNodeComparisonOperation(node, ctx); }

        #endregion

        #region Node TdLtEq

        /// <summary>
        /// LtEq sends every one of its steps to the comparison handlers with the same names, so it
        /// needs no special case unless a derived class adds one.
        /// </summary>
        [DelegateRequest(1, 323, VisitorRequest.Visit)]
        protected virtual void VisitLtEq(TdLtEq node, TContext ctx) { VisitComparisonOperation(node, ctx); }

        [DelegateRequest(1, 323, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLtEq(TdLtEq node, TContext ctx) { BeforeChildrenComparisonOperation(node, ctx); }
       
        [DelegateRequest(1, 323, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLtEq(TdLtEq node, TContext ctx) { AfterChildrenComparisonOperation(node, ctx); }

        [DelegateRequest(1, 323, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLtEq(TdLtEq node, TContext ctx) { EnterNodeComparisonOperation(node, ctx); }

        [DelegateRequest(1, 323, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLtEq(TdLtEq node, TContext ctx) { ExitNodeComparisonOperation(node, ctx); }

        #endregion

        #region Node TdNe

        /// <summary>
        /// Ne has its own node type and attribute number, but its handlers are exactly those of
        /// NotEq. Both reach VisitComparisonOperation unchanged.
        /// </summary>
        [DelegateRequest(1, 324, VisitorRequest.Visit)]
        protected virtual void VisitNe(TdNe node, TContext ctx) { VisitComparisonOperation(node, ctx); }

        [DelegateRequest(1, 324, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNe(TdNe node, TContext ctx) { BeforeChildrenComparisonOperation(node, ctx); }
       
        [DelegateRequest(1, 324, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNe(TdNe node, TContext ctx) { AfterChildrenComparisonOperation(node, ctx); }

        [DelegateRequest(1, 324, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNe(TdNe node, TContext ctx) { EnterNodeComparisonOperation(node, ctx); }

        [DelegateRequest(1, 324, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNe(TdNe node, TContext ctx) { ExitNodeComparisonOperation(node, ctx); }

        #endregion

        #region Node TdNotEq

        /// <summary>
        /// NotEq is handled separately from Ne even though its behaviour here is identical.
        /// Overriding one leaves the other unchanged.
        /// </summary>
        [DelegateRequest(1, 325, VisitorRequest.Visit)]
        protected virtual void VisitNotEq(TdNotEq node, TContext ctx) { VisitComparisonOperation(node, ctx); }

        [DelegateRequest(1, 325, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNotEq(TdNotEq node, TContext ctx) { BeforeChildrenComparisonOperation(node, ctx); }
       
        [DelegateRequest(1, 325, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNotEq(TdNotEq node, TContext ctx) { AfterChildrenComparisonOperation(node, ctx); }

        [DelegateRequest(1, 325, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNotEq(TdNotEq node, TContext ctx) { EnterNodeComparisonOperation(node, ctx); }

        /// <summary>
        /// Closes the six comparison types that forward Visit, BeforeChildren and AfterChildren to
        /// ComparisonOperation handlers in this section.
        /// </summary>
        [DelegateRequest(1, 325, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNotEq(TdNotEq node, TContext ctx) { ExitNodeComparisonOperation(node, ctx); }

        #endregion

        #region Node TdConcatenation

        /// <summary>
        /// Concatenation goes to the calculation category, not the comparison one. Overriding
        /// VisitCalculationOperation affects this node and TdPIntersectExpr.
        /// </summary>
        [DelegateRequest(1, 326, VisitorRequest.Visit)]
        protected virtual void VisitConcatenation(TdConcatenation node, TContext ctx) { VisitCalculationOperation(node, ctx); }

        [DelegateRequest(1, 326, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConcatenation(TdConcatenation node, TContext ctx) { BeforeChildrenCalculationOperation(node, ctx); }
       
        /// <summary>
        /// After the node's children, control passes to AfterChildrenCalculationOperation, so code
        /// that depends on processed operands belongs in that shared handler or in this override.
        /// </summary>
        [DelegateRequest(1, 326, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConcatenation(TdConcatenation node, TContext ctx) { AfterChildrenCalculationOperation(node, ctx); }

        [DelegateRequest(1, 326, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConcatenation(TdConcatenation node, TContext ctx) { EnterNodeCalculationOperation(node, ctx); }

        [DelegateRequest(1, 326, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConcatenation(TdConcatenation node, TContext ctx) { ExitNodeCalculationOperation(node, ctx); }

        #endregion

        #region Node TdPIntersectExpr

        /// <summary>
        /// TdPIntersectExpr shares all five calculation handlers with TdConcatenation. Of the node
        /// types in this section, these two are the only ones mapped to that category.
        /// </summary>
        [DelegateRequest(1, 327, VisitorRequest.Visit)]
        protected virtual void VisitPIntersectExpr(TdPIntersectExpr node, TContext ctx) { VisitCalculationOperation(node, ctx); }

        [DelegateRequest(1, 327, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPIntersectExpr(TdPIntersectExpr node, TContext ctx) { BeforeChildrenCalculationOperation(node, ctx); }
       
        [DelegateRequest(1, 327, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPIntersectExpr(TdPIntersectExpr node, TContext ctx) { AfterChildrenCalculationOperation(node, ctx); }

        [DelegateRequest(1, 327, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePIntersectExpr(TdPIntersectExpr node, TContext ctx) { EnterNodeCalculationOperation(node, ctx); }

        /// <summary>
        /// Ends the calculation group; the exit step stays paired with
        /// EnterNodeCalculationOperation above.
        /// </summary>
        [DelegateRequest(1, 327, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePIntersectExpr(TdPIntersectExpr node, TContext ctx) { ExitNodeCalculationOperation(node, ctx); }

        #endregion

        #region Node TdOptionAbsentOnNull

        /// <summary>
        /// Five option node types in this section forward to the OptionOnNull handlers:
        /// AbsentOnNull, EmptyOnNull, NilOnNoContent, NilOnNull and NullOnNull. A single override
        /// of VisitOptionOnNull reaches all of them.
        /// </summary>
        [DelegateRequest(1, 328, VisitorRequest.Visit)]
        protected virtual void VisitOptionAbsentOnNull(TdOptionAbsentOnNull node, TContext ctx) { VisitOptionOnNull(node, ctx); }

        [DelegateRequest(1, 328, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptionAbsentOnNull(TdOptionAbsentOnNull node, TContext ctx) { BeforeChildrenOptionOnNull(node, ctx); }
       
        [DelegateRequest(1, 328, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptionAbsentOnNull(TdOptionAbsentOnNull node, TContext ctx) { AfterChildrenOptionOnNull(node, ctx); }

        [DelegateRequest(1, 328, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptionAbsentOnNull(TdOptionAbsentOnNull node, TContext ctx) { EnterNodeOptionOnNull(node, ctx); }

        /// <summary>
        /// The exit step for AbsentOnNull goes to ExitNodeOptionOnNull, like the exit steps of the
        /// other four option types.
        /// </summary>
        [DelegateRequest(1, 328, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptionAbsentOnNull(TdOptionAbsentOnNull node, TContext ctx) { ExitNodeOptionOnNull(node, ctx); }

        #endregion

        #region Node TdOptionEmptyOnNull

        /// <summary>
        /// EmptyOnNull is routed exactly like AbsentOnNull. Any difference between the two must
        /// come from an override here or from the node type seen inside the shared handler.
        /// </summary>
        [DelegateRequest(1, 329, VisitorRequest.Visit)]
        protected virtual void VisitOptionEmptyOnNull(TdOptionEmptyOnNull node, TContext ctx) { VisitOptionOnNull(node, ctx); }

        [DelegateRequest(1, 329, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptionEmptyOnNull(TdOptionEmptyOnNull node, TContext ctx) { BeforeChildrenOptionOnNull(node, ctx); }
       
        [DelegateRequest(1, 329, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptionEmptyOnNull(TdOptionEmptyOnNull node, TContext ctx) { AfterChildrenOptionOnNull(node, ctx); }

        [DelegateRequest(1, 329, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptionEmptyOnNull(TdOptionEmptyOnNull node, TContext ctx) { EnterNodeOptionOnNull(node, ctx); }

        [DelegateRequest(1, 329, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptionEmptyOnNull(TdOptionEmptyOnNull node, TContext ctx) { ExitNodeOptionOnNull(node, ctx); }

        #endregion

        #region Node TdOptionNilOnNoContent

        /// <summary>
        /// NilOnNoContent also forwards to the OptionOnNull handlers, so those handlers receive
        /// this node type as well as the OnNull variants.
        /// </summary>
        [DelegateRequest(1, 330, VisitorRequest.Visit)]
        protected virtual void VisitOptionNilOnNoContent(TdOptionNilOnNoContent node, TContext ctx) { VisitOptionOnNull(node, ctx); }

        [DelegateRequest(1, 330, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptionNilOnNoContent(TdOptionNilOnNoContent node, TContext ctx) { BeforeChildrenOptionOnNull(node, ctx); }
       
        [DelegateRequest(1, 330, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptionNilOnNoContent(TdOptionNilOnNoContent node, TContext ctx) { AfterChildrenOptionOnNull(node, ctx); }

        [DelegateRequest(1, 330, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptionNilOnNoContent(TdOptionNilOnNoContent node, TContext ctx) { EnterNodeOptionOnNull(node, ctx); }

        /// <summary>
        /// Exit for NilOnNoContent uses the same OptionOnNull exit handler as its four neighbours.
        /// </summary>
        [DelegateRequest(1, 330, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptionNilOnNoContent(TdOptionNilOnNoContent node, TContext ctx) { ExitNodeOptionOnNull(node, ctx); }

        #endregion

        #region Node TdOptionNilOnNull

        /// <summary>
        /// NilOnNull has its own attribute number but the same five target handlers as the other
        /// option types.
        /// </summary>
        [DelegateRequest(1, 331, VisitorRequest.Visit)]
        protected virtual void VisitOptionNilOnNull(TdOptionNilOnNull node, TContext ctx) { VisitOptionOnNull(node, ctx); }

        [DelegateRequest(1, 331, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptionNilOnNull(TdOptionNilOnNull node, TContext ctx) { BeforeChildrenOptionOnNull(node, ctx); }
       
        [DelegateRequest(1, 331, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptionNilOnNull(TdOptionNilOnNull node, TContext ctx) { AfterChildrenOptionOnNull(node, ctx); }

        [DelegateRequest(1, 331, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptionNilOnNull(TdOptionNilOnNull node, TContext ctx) { EnterNodeOptionOnNull(node, ctx); }

        [DelegateRequest(1, 331, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptionNilOnNull(TdOptionNilOnNull node, TContext ctx) { ExitNodeOptionOnNull(node, ctx); }

        #endregion

        #region Node TdOptionNullOnNull

        /// <summary>
        /// NullOnNull is the last of the five types routed to the OptionOnNull category here.
        /// </summary>
        [DelegateRequest(1, 332, VisitorRequest.Visit)]
        protected virtual void VisitOptionNullOnNull(TdOptionNullOnNull node, TContext ctx) { VisitOptionOnNull(node, ctx); }

        [DelegateRequest(1, 332, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptionNullOnNull(TdOptionNullOnNull node, TContext ctx) { BeforeChildrenOptionOnNull(node, ctx); }
       
        [DelegateRequest(1, 332, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptionNullOnNull(TdOptionNullOnNull node, TContext ctx) { AfterChildrenOptionOnNull(node, ctx); }

        [DelegateRequest(1, 332, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptionNullOnNull(TdOptionNullOnNull node, TContext ctx) { EnterNodeOptionOnNull(node, ctx); }

        /// <summary>
        /// Completes the option group; each of its five types maps all five steps to the matching
        /// OptionOnNull handler.
        /// </summary>
        [DelegateRequest(1, 332, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptionNullOnNull(TdOptionNullOnNull node, TContext ctx) { ExitNodeOptionOnNull(node, ctx); }

        #endregion

        #region Node TdCaseSpecificKeyword

        /// <summary>
        /// TdCaseSpecificKeyword and TdCSKeyword both go to the CaseSpecificKeywordAbstract
        /// handlers, so overriding those handlers affects both keyword forms together.
        /// </summary>
        [DelegateRequest(1, 333, VisitorRequest.Visit)]
        protected virtual void VisitCaseSpecificKeyword(TdCaseSpecificKeyword node, TContext ctx) { VisitCaseSpecificKeywordAbstract(node, ctx); }

        [DelegateRequest(1, 333, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCaseSpecificKeyword(TdCaseSpecificKeyword node, TContext ctx) { BeforeChildrenCaseSpecificKeywordAbstract(node, ctx); }
       
        [DelegateRequest(1, 333, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCaseSpecificKeyword(TdCaseSpecificKeyword node, TContext ctx) { AfterChildrenCaseSpecificKeywordAbstract(node, ctx); }

        [DelegateRequest(1, 333, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCaseSpecificKeyword(TdCaseSpecificKeyword node, TContext ctx) { EnterNodeCaseSpecificKeywordAbstract(node, ctx); }

        /// <summary>
        /// The exit step forwards to ExitNodeCaseSpecificKeywordAbstract, the same target as
        /// TdCSKeyword's exit below.
        /// </summary>
        [DelegateRequest(1, 333, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCaseSpecificKeyword(TdCaseSpecificKeyword node, TContext ctx) { ExitNodeCaseSpecificKeywordAbstract(node, ctx); }

        #endregion

        #region Node TdCaseSpecificPhrase

        /// <summary>
        /// Unlike the two keyword types around it, TdCaseSpecificPhrase forwards to the Compound
        /// handlers. Code written for CaseSpecificKeywordAbstract does not run for this phrase
        /// node.
        /// </summary>
        [DelegateRequest(1, 334, VisitorRequest.Visit)]
        protected virtual void VisitCaseSpecificPhrase(TdCaseSpecificPhrase node, TContext ctx) { VisitCompound(node, ctx); }

        [DelegateRequest(1, 334, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCaseSpecificPhrase(TdCaseSpecificPhrase node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
       
        [DelegateRequest(1, 334, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCaseSpecificPhrase(TdCaseSpecificPhrase node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 334, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCaseSpecificPhrase(TdCaseSpecificPhrase node, TContext ctx) { EnterNodeCompound(node, ctx); }

        /// <summary>
        /// The phrase's exit goes to ExitNodeCompound, paired with EnterNodeCompound above.
        /// </summary>
        [DelegateRequest(1, 334, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCaseSpecificPhrase(TdCaseSpecificPhrase node, TContext ctx) { ExitNodeCompound(node, ctx); }

        #endregion

        #region Node TdCSKeyword

        /// <summary>
        /// TdCSKeyword reuses the CaseSpecificKeywordAbstract handlers of TdCaseSpecificKeyword but
        /// keeps its own attribute number and methods, so each can be overridden alone.
        /// </summary>
        [DelegateRequest(1, 335, VisitorRequest.Visit)]
        protected virtual void VisitCSKeyword(TdCSKeyword node, TContext ctx) { VisitCaseSpecificKeywordAbstract(node, ctx); }

        [DelegateRequest(1, 335, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCSKeyword(TdCSKeyword node, TContext ctx) { BeforeChildrenCaseSpecificKeywordAbstract(node, ctx); }
       
        [DelegateRequest(1, 335, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCSKeyword(TdCSKeyword node, TContext ctx) { AfterChildrenCaseSpecificKeywordAbstract(node, ctx); }

        [DelegateRequest(1, 335, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCSKeyword(TdCSKeyword node, TContext ctx) { EnterNodeCaseSpecificKeywordAbstract(node, ctx); }

        /// <summary>
        /// Exit for TdCSKeyword matches TdCaseSpecificKeyword's exit handler.
        /// </summary>
        [DelegateRequest(1, 335, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCSKeyword(TdCSKeyword node, TContext ctx) { ExitNodeCaseSpecificKeywordAbstract(node, ctx); }

        #endregion

        #region Node TdCharacterSetPhrase

        /// <summary>
        /// TdCharacterSetPhrase forwards to the AbstractCharacterDataType handlers, so a visitor
        /// that handles character data types also reaches this phrase node.
        /// </summary>
        [DelegateRequest(1, 336, VisitorRequest.Visit)]
        protected virtual void VisitCharacterSetPhrase(TdCharacterSetPhrase node, TContext ctx) { VisitAbstractCharacterDataType(node, ctx); }

        [DelegateRequest(1, 336, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCharacterSetPhrase(TdCharacterSetPhrase node, TContext ctx) { BeforeChildrenAbstractCharacterDataType(node, ctx); }
       
        [DelegateRequest(1, 336, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCharacterSetPhrase(TdCharacterSetPhrase node, TContext ctx) { AfterChildrenAbstractCharacterDataType(node, ctx); }

        [DelegateRequest(1, 336, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCharacterSetPhrase(TdCharacterSetPhrase node, TContext ctx) { EnterNodeAbstractCharacterDataType(node, ctx); }

        /// <summary>
        /// Exit for TdCharacterSetPhrase goes to ExitNodeAbstractCharacterDataType, the same target
        /// TdCharactersSetPhrase uses.
        /// </summary>
        [DelegateRequest(1, 336, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCharacterSetPhrase(TdCharacterSetPhrase node, TContext ctx) { ExitNodeAbstractCharacterDataType(node, ctx); }

        #endregion

        #region Node TdCharactersSetPhrase

        /// <summary>
        /// TdCharactersSetPhrase is a separate type from TdCharacterSetPhrase, with its own
        /// attribute number. Both reach the same handlers, so overriding AbstractCharacterDataType
        /// methods affects both, while these methods target only this type.
        /// </summary>
        [DelegateRequest(1, 337, VisitorRequest.Visit)]
        protected virtual void VisitCharactersSetPhrase(TdCharactersSetPhrase node, TContext ctx) { VisitAbstractCharacterDataType(node, ctx); }

        [DelegateRequest(1, 337, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCharactersSetPhrase(TdCharactersSetPhrase node, TContext ctx) { BeforeChildrenAbstractCharacterDataType(node, ctx); }
       
        [DelegateRequest(1, 337, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCharactersSetPhrase(TdCharactersSetPhrase node, TContext ctx) { AfterChildrenAbstractCharacterDataType(node, ctx); }

        [DelegateRequest(1, 337, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCharactersSetPhrase(TdCharactersSetPhrase node, TContext ctx) { EnterNodeAbstractCharacterDataType(node, ctx); }

        /// <summary>
        /// The last exit forwarder. Like every method in this class, it passes the node and context
        /// on unchanged and returns nothing.
        /// </summary>
        [DelegateRequest(1, 337, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCharactersSetPhrase(TdCharactersSetPhrase node, TContext ctx) { ExitNodeAbstractCharacterDataType(node, ctx); }

        #endregion

    }

}
