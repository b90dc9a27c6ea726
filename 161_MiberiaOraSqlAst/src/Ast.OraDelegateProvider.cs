/*
 * Routes visitor callbacks for a run of Ora keyword node types to the generic keyword handlers
 * inherited from SqlDelegateProvider. Each node type gets a set of virtual methods, one per
 * VisitorRequest stage named in its DelegateRequest attribute. Each method passes its node and
 * context straight on to the keyword handler for that same stage. None of the methods keep state
 * of their own; anything a traversal gathers lives in the TContext value passed through. A
 * subclass can therefore override one stage for one node type and leave every other type and stage
 * on the shared keyword behaviour.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
      /// <summary>
      /// In every handler here, the stage named in the attribute matches the keyword handler it
      /// forwards to, EnterNode to EnterNodeKeyword in this case. Keeping that pairing is what
      /// makes OraForceValidateKeyword behave exactly like a plain keyword at each stage of the
      /// walk.
      /// </summary>
      [DelegateRequest(1, 1232, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeForceValidateKeyword(OraForceValidateKeyword node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      /// <summary>
      /// Overriding this replaces only the exit forward for OraForceValidateKeyword. The enter
      /// forward above still reaches EnterNodeKeyword, so the two stages can diverge if only one of
      /// them is changed.
      /// </summary>
      [DelegateRequest(1, 1232, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeForceValidateKeyword(OraForceValidateKeyword node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraForCompressKeyword's handlers all carry 1233 as the second attribute argument, one more
      /// than the type above. Through this class the value rises by one per node type, from 1232 to
      /// 1250, and every stage of one type repeats the same value.
      /// </summary>
      [DelegateRequest(1, 1233, VisitorRequest.Visit)]
      protected virtual void VisitForCompressKeyword(OraForCompressKeyword node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      /// <summary>
      /// No null check is made on node or ctx before forwarding, so whatever BeforeChildrenKeyword
      /// does with such input applies unchanged to this type.
      /// </summary>
      [DelegateRequest(1, 1233, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenForCompressKeyword(OraForCompressKeyword node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }


      /// <summary>
      /// TContext is an unconstrained type parameter. A value-type context is copied into each
      /// call, so changes the keyword handler makes to its copy are not seen by the caller. A
      /// reference-type context is shared by every stage and every node.
      /// </summary>
      [DelegateRequest(1, 1233, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenForCompressKeyword(OraForCompressKeyword node, TContext ctx)
      {
        this.AfterChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1233, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeForCompressKeyword(OraForCompressKeyword node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      [DelegateRequest(1, 1233, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeForCompressKeyword(OraForCompressKeyword node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraForwardReverseKeyword is handed to VisitKeyword without a cast. The call compiles only
      /// because this node type converts to the keyword handlers' parameter type, and the same
      /// holds for every type in this class.
      /// </summary>
      [DelegateRequest(1, 1234, VisitorRequest.Visit)]
      protected virtual void VisitForwardReverseKeyword(OraForwardReverseKeyword node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      /// <summary>
      /// Like every method in this class, this only delegates. A new node type added in the same
      /// style needs its own attribute number plus one forwarding method per stage, each calling
      /// the keyword handler of that stage.
      /// </summary>
      [DelegateRequest(1, 1234, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenForwardReverseKeyword(OraForwardReverseKeyword node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1234, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenForwardReverseKeyword(OraForwardReverseKeyword node, TContext ctx)
      {
        this.AfterChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1234, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeForwardReverseKeyword(OraForwardReverseKeyword node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      [DelegateRequest(1, 1234, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeForwardReverseKeyword(OraForwardReverseKeyword node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraFullLeftRightKeyword, number 1235, is treated by these hooks as a single keyword node.
      /// Any choice among the words in its name is left to the node itself or to the keyword
      /// handlers.
      /// </summary>
      [DelegateRequest(1, 1235, VisitorRequest.Visit)]
      protected virtual void VisitFullLeftRightKeyword(OraFullLeftRightKeyword node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      [DelegateRequest(1, 1235, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenFullLeftRightKeyword(OraFullLeftRightKeyword node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1235, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenFullLeftRightKeyword(OraFullLeftRightKeyword node, TContext ctx)
      {
        this.AfterChildrenKeyword(node, ctx);
      }


      /// <summary>
      /// The enter forward is separate from the visit forward at 1235. Overriding
      /// VisitFullLeftRightKeyword leaves the EnterNodeKeyword call here in place.
      /// </summary>
      [DelegateRequest(1, 1235, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeFullLeftRightKeyword(OraFullLeftRightKeyword node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      [DelegateRequest(1, 1235, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeFullLeftRightKeyword(OraFullLeftRightKeyword node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraGlobalOrLocalKeyword follows the same five-stage pattern under 1236. Each method is
      /// protected virtual, so only subclasses can call or replace it.
      /// </summary>
      [DelegateRequest(1, 1236, VisitorRequest.Visit)]
      protected virtual void VisitGlobalOrLocalKeyword(OraGlobalOrLocalKeyword node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      [DelegateRequest(1, 1236, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenGlobalOrLocalKeyword(OraGlobalOrLocalKeyword node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1236, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenGlobalOrLocalKeyword(OraGlobalOrLocalKeyword node, TContext ctx)
      {
        this.AfterChildrenKeyword(node, ctx);
      }


      /// <summary>
      /// A subclass that needs behaviour specific to OraGlobalOrLocalKeyword on entry overrides
      /// this method. It can still call base to keep the generic keyword step as well.
      /// </summary>
      [DelegateRequest(1, 1236, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeGlobalOrLocalKeyword(OraGlobalOrLocalKeyword node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      [DelegateRequest(1, 1236, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeGlobalOrLocalKeyword(OraGlobalOrLocalKeyword node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraHashListRangeKeyword, 1237, forwards each stage unchanged. Because the node is not
      /// inspected here, the same keyword path runs whichever word it holds.
      /// </summary>
      [DelegateRequest(1, 1237, VisitorRequest.Visit)]
      protected virtual void VisitHashListRangeKeyword(OraHashListRangeKeyword node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      [DelegateRequest(1, 1237, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenHashListRangeKeyword(OraHashListRangeKeyword node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1237, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenHashListRangeKeyword(OraHashListRangeKeyword node, TContext ctx)
      {
        this.AfterChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1237, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeHashListRangeKeyword(OraHashListRangeKeyword node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      [DelegateRequest(1, 1237, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeHashListRangeKeyword(OraHashListRangeKeyword node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraHierFunctionName does not end in Keyword, yet at 1238 it is routed through the same
      /// keyword handlers as its neighbours. Code that hooks the keyword stages therefore also sees
      /// these nodes.
      /// </summary>
      [DelegateRequest(1, 1238, VisitorRequest.Visit)]
      protected virtual void VisitHierFunctionName(OraHierFunctionName node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      [DelegateRequest(1, 1238, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenHierFunctionName(OraHierFunctionName node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }


      /// <summary>
      /// As with the other stages for 1238, the node is passed unchanged, so the keyword
      /// after-children step receives the OraHierFunctionName itself and not any child of it.
      /// </summary>
      [DelegateRequest(1, 1238, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenHierFunctionName(OraHierFunctionName node, TContext ctx)
      {
        this.AfterChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1238, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeHierFunctionName(OraHierFunctionName node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      [DelegateRequest(1, 1238, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeHierFunctionName(OraHierFunctionName node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraHierLeadLagKeyword, 1239, is another pure forward. The method adds no work before or
      /// after the call, so the cost and any exception are exactly those of VisitKeyword.
      /// </summary>
      [DelegateRequest(1, 1239, VisitorRequest.Visit)]
      protected virtual void VisitHierLeadLagKeyword(OraHierLeadLagKeyword node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      [DelegateRequest(1, 1239, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenHierLeadLagKeyword(OraHierLeadLagKeyword node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1239, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenHierLeadLagKeyword(OraHierLeadLagKeyword node, TContext ctx)
      {
        this.AfterChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1239, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeHierLeadLagKeyword(OraHierLeadLagKeyword node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      /// <summary>
      /// The exit forward for 1239 closes this type's set; each stage has exactly one method per
      /// type, and no type here forwards to a handler for a different stage.
      /// </summary>
      [DelegateRequest(1, 1239, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeHierLeadLagKeyword(OraHierLeadLagKeyword node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraHighOrLowKeyword, 1240, forwards through the keyword handlers, so overriding
      /// VisitKeyword alone would not change it unless that method is itself virtual in the base
      /// class.
      /// </summary>
      [DelegateRequest(1, 1240, VisitorRequest.Visit)]
      protected virtual void VisitHighOrLowKeyword(OraHighOrLowKeyword node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      [DelegateRequest(1, 1240, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenHighOrLowKeyword(OraHighOrLowKeyword node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1240, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenHighOrLowKeyword(OraHighOrLowKeyword node, TContext ctx)
      {
        this.AfterChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1240, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeHighOrLowKeyword(OraHighOrLowKeyword node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      [DelegateRequest(1, 1240, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeHighOrLowKeyword(OraHighOrLowKeyword node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraIdentifierOrIdKeyword, 1241, keeps the attribute order used throughout this class:
      /// Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode. That is only the declaration
      /// order; the order the stages fire in is set by whatever reads the attributes.
      /// </summary>
      [DelegateRequest(1, 1241, VisitorRequest.Visit)]
      protected virtual void VisitIdentifierOrIdKeyword(OraIdentifierOrIdKeyword node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      [DelegateRequest(1, 1241, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenIdentifierOrIdKeyword(OraIdentifierOrIdKeyword node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1241, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenIdentifierOrIdKeyword(OraIdentifierOrIdKeyword node, TContext ctx)
      {
        this.AfterChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1241, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeIdentifierOrIdKeyword(OraIdentifierOrIdKeyword node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      [DelegateRequest(1, 1241, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeIdentifierOrIdKeyword(OraIdentifierOrIdKeyword node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraIgnoreErrorNullKeyword, 1242, forwards every stage. The node's content is not read, so
      /// no decision is made here about the words it stands for.
      /// </summary>
      [DelegateRequest(1, 1242, VisitorRequest.Visit)]
      protected virtual void VisitIgnoreErrorNullKeyword(OraIgnoreErrorNullKeyword node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      [DelegateRequest(1, 1242, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenIgnoreErrorNullKeyword(OraIgnoreErrorNullKeyword node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1242, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenIgnoreErrorNullKeyword(OraIgnoreErrorNullKeyword node, TContext ctx)
      {
        this.AfterChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1242, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeIgnoreErrorNullKeyword(OraIgnoreErrorNullKeyword node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      [DelegateRequest(1, 1242, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeIgnoreErrorNullKeyword(OraIgnoreErrorNullKeyword node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraIgnoreKeepKeyword, 1243, uses the same forwarding. Its number differs from
      /// OraKeepDropKeyword at 1250 even though the names share a word, so the two types stay
      /// distinguishable in the attributes.
      /// </summary>
      [DelegateRequest(1, 1243, VisitorRequest.Visit)]
      protected virtual void VisitIgnoreKeepKeyword(OraIgnoreKeepKeyword node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      [DelegateRequest(1, 1243, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenIgnoreKeepKeyword(OraIgnoreKeepKeyword node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1243, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenIgnoreKeepKeyword(OraIgnoreKeepKeyword node, TContext ctx)
      {
        this.AfterChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1243, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeIgnoreKeepKeyword(OraIgnoreKeepKeyword node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      [DelegateRequest(1, 1243, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeIgnoreKeepKeyword(OraIgnoreKeepKeyword node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraImmediateOrDeferredKeyword, 1244, forwards without touching ctx, so any state the
      /// keyword handler records is keyed by whatever the handler reads from the node.
      /// </summary>
      [DelegateRequest(1, 1244, VisitorRequest.Visit)]
      protected virtual void VisitImmediateOrDeferredKeyword(OraImmediateOrDeferredKeyword node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      [DelegateRequest(1, 1244, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenImmediateOrDeferredKeyword(OraImmediateOrDeferredKeyword node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1244, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenImmediateOrDeferredKeyword(OraImmediateOrDeferredKeyword node, TContext ctx)
      {
        this.AfterChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1244, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeImmediateOrDeferredKeyword(OraImmediateOrDeferredKeyword node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      [DelegateRequest(1, 1244, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeImmediateOrDeferredKeyword(OraImmediateOrDeferredKeyword node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraIncludeOrExcludeKeyword, 1245, is handled like the others; replacing one stage here
      /// does not affect the neighbouring types at 1244 or 1246.
      /// </summary>
      [DelegateRequest(1, 1245, VisitorRequest.Visit)]
      protected virtual void VisitIncludeOrExcludeKeyword(OraIncludeOrExcludeKeyword node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      [DelegateRequest(1, 1245, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenIncludeOrExcludeKeyword(OraIncludeOrExcludeKeyword node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1245, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenIncludeOrExcludeKeyword(OraIncludeOrExcludeKeyword node, TContext ctx)
      {
        this.AfterChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1245, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeIncludeOrExcludeKeyword(OraIncludeOrExcludeKeyword node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      [DelegateRequest(1, 1245, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeIncludeOrExcludeKeyword(OraIncludeOrExcludeKeyword node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraIncrementDecrementKeyword, 1246, keeps the one-to-one mapping: the Visit attribute
      /// pairs with VisitKeyword, and each later stage pairs with its same-named keyword handler.
      /// </summary>
      [DelegateRequest(1, 1246, VisitorRequest.Visit)]
      protected virtual void VisitIncrementDecrementKeyword(OraIncrementDecrementKeyword node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      [DelegateRequest(1, 1246, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenIncrementDecrementKeyword(OraIncrementDecrementKeyword node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1246, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenIncrementDecrementKeyword(OraIncrementDecrementKeyword node, TContext ctx)
      {
        this.AfterChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1246, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeIncrementDecrementKeyword(OraIncrementDecrementKeyword node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      [DelegateRequest(1, 1246, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeIncrementDecrementKeyword(OraIncrementDecrementKeyword node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraInsertingDeletingUpdatingKeyword, 1247, is treated as one keyword node whatever word it
      /// carries, since these forwards do not branch on it.
      /// </summary>
      [DelegateRequest(1, 1247, VisitorRequest.Visit)]
      protected virtual void VisitInsertingDeletingUpdatingKeyword(OraInsertingDeletingUpdatingKeyword node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      [DelegateRequest(1, 1247, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenInsertingDeletingUpdatingKeyword(OraInsertingDeletingUpdatingKeyword node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1247, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenInsertingDeletingUpdatingKeyword(OraInsertingDeletingUpdatingKeyword node, TContext ctx)
      {
        this.AfterChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1247, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeInsertingDeletingUpdatingKeyword(OraInsertingDeletingUpdatingKeyword node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      [DelegateRequest(1, 1247, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeInsertingDeletingUpdatingKeyword(OraInsertingDeletingUpdatingKeyword node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraInternalExternalKeyword, 1248, forwards each stage. The ctx argument reaches the
      /// keyword handler as received, with no wrapping or substitution.
      /// </summary>
      [DelegateRequest(1, 1248, VisitorRequest.Visit)]
      protected virtual void VisitInternalExternalKeyword(OraInternalExternalKeyword node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      [DelegateRequest(1, 1248, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenInternalExternalKeyword(OraInternalExternalKeyword node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1248, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenInternalExternalKeyword(OraInternalExternalKeyword node, TContext ctx)
      {
        this.AfterChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1248, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeInternalExternalKeyword(OraInternalExternalKeyword node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      [DelegateRequest(1, 1248, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeInternalExternalKeyword(OraInternalExternalKeyword node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraIsAsKeyword, 1249, follows the same pattern. Giving its stages a different attribute
      /// number from the rest of its own set would split this type's handlers across two numbers.
      /// </summary>
      [DelegateRequest(1, 1249, VisitorRequest.Visit)]
      protected virtual void VisitIsAsKeyword(OraIsAsKeyword node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      [DelegateRequest(1, 1249, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenIsAsKeyword(OraIsAsKeyword node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1249, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenIsAsKeyword(OraIsAsKeyword node, TContext ctx)
      {
        this.AfterChildrenKeyword(node, ctx);
      }


      [DelegateRequest(1, 1249, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeIsAsKeyword(OraIsAsKeyword node, TContext ctx)
      {
        this.EnterNodeKeyword(node, ctx);
      }


      [DelegateRequest(1, 1249, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeIsAsKeyword(OraIsAsKeyword node, TContext ctx)
      {
        this.ExitNodeKeyword(node, ctx);
      }
      /// <summary>
      /// OraKeepDropKeyword, 1250, carries the highest number in this class and uses the same
      /// stage-to-handler pairing as every type before it.
      /// </summary>
      [DelegateRequest(1, 1250, VisitorRequest.Visit)]
      protected virtual void VisitKeepDropKeyword(OraKeepDropKeyword node, TContext ctx)
      {
        this.VisitKeyword(node, ctx);
      }


      /// <summary>
      /// The before-children step for OraKeepDropKeyword passes the node to BeforeChildrenKeyword
      /// unchanged, like the matching step of every other type here.
      /// </summary>
      [DelegateRequest(1, 1250, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenKeepDropKeyword(OraKeepDropKeyword node, TContext ctx)
      {
        this.BeforeChildrenKeyword(node, ctx);
      }
    }
}
