using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST
{
    public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        // Member: SclIdCompoundType

        /// <summary>
        /// Method called before visiting the node SclIdCompoundType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(211, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIdCompoundType(SclIdCompoundType node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclIdCompoundType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(211, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIdCompoundType(SclIdCompoundType node, TContext ctx) => ExitNodeCompound(node, ctx);
        // Member: SclInfixType

        /// <summary>
        /// Method called when visiting the node SclInfixType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(212, VisitorRequest.Visit)]
        protected virtual void VisitInfixType(SclInfixType node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclInfixType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(212, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInfixType(SclInfixType node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclInfixType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(212, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInfixType(SclInfixType node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclInfixType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(212, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInfixType(SclInfixType node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclInfixType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(212, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInfixType(SclInfixType node, TContext ctx) => ExitNodeCompound(node, ctx);
        // Member: SclLowerType

        /// <summary>
        /// Method called when visiting the node SclLowerType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(213, VisitorRequest.Visit)]
        protected virtual void VisitLowerType(SclLowerType node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclLowerType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(213, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLowerType(SclLowerType node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclLowerType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(213, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLowerType(SclLowerType node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclLowerType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(213, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLowerType(SclLowerType node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclLowerType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(213, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLowerType(SclLowerType node, TContext ctx) => ExitNodeCompound(node, ctx);
        // Member: SclRefinement

        /// <summary>
        /// Method called when visiting the node SclRefinement
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(214, VisitorRequest.Visit)]
        protected virtual void VisitRefinement(SclRefinement node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclRefinement
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(214, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRefinement(SclRefinement node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclRefinement
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(214, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRefinement(SclRefinement node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclRefinement
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(214, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRefinement(SclRefinement node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclRefinement
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(214, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRefinement(SclRefinement node, TContext ctx) => ExitNodeCompound(node, ctx);
        // Member: SclTypeArgs

        /// <summary>
        /// Method called when visiting the node SclTypeArgs
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(215, VisitorRequest.Visit)]
        protected virtual void VisitTypeArgs(SclTypeArgs node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclTypeArgs
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(215, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeArgs(SclTypeArgs node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclTypeArgs
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(215, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeArgs(SclTypeArgs node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclTypeArgs
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(215, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeArgs(SclTypeArgs node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclTypeArgs
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(215, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeArgs(SclTypeArgs node, TContext ctx) => ExitNodeCompound(node, ctx);
        // Member: SclTypeParamClause

        /// <summary>
        /// Method called when visiting the node SclTypeParamClause
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(216, VisitorRequest.Visit)]
        protected virtual void VisitTypeParamClause(SclTypeParamClause node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclTypeParamClause
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(216, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeParamClause(SclTypeParamClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclTypeParamClause
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(216, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeParamClause(SclTypeParamClause node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclTypeParamClause
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(216, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeParamClause(SclTypeParamClause node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclTypeParamClause
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(216, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeParamClause(SclTypeParamClause node, TContext ctx) => ExitNodeCompound(node, ctx);
        // Member: SclTypes

        /// <summary>
        /// Method called when visiting the node SclTypes
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(217, VisitorRequest.Visit)]
        protected virtual void VisitTypes(SclTypes node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclTypes
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(217, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypes(SclTypes node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclTypes
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(217, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypes(SclTypes node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclTypes
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(217, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypes(SclTypes node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclTypes
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(217, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypes(SclTypes node, TContext ctx) => ExitNodeCompound(node, ctx);
        // Member: SclUpperType

        /// <summary>
        /// Method called when visiting the node SclUpperType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(218, VisitorRequest.Visit)]
        protected virtual void VisitUpperType(SclUpperType node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclUpperType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(218, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpperType(SclUpperType node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclUpperType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(218, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpperType(SclUpperType node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclUpperType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(218, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpperType(SclUpperType node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclUpperType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(218, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpperType(SclUpperType node, TContext ctx) => ExitNodeCompound(node, ctx);
        // Member: SclVariantTypeParam

        /// <summary>
        /// Method called when visiting the node SclVariantTypeParam
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(219, VisitorRequest.Visit)]
        protected virtual void VisitVariantTypeParam(SclVariantTypeParam node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclVariantTypeParam
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(219, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenVariantTypeParam(SclVariantTypeParam node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclVariantTypeParam
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(219, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenVariantTypeParam(SclVariantTypeParam node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclVariantTypeParam
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(219, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeVariantTypeParam(SclVariantTypeParam node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclVariantTypeParam
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(219, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeVariantTypeParam(SclVariantTypeParam node, TContext ctx) => ExitNodeCompound(node, ctx);
        // Member: SclViewType

        /// <summary>
        /// Method called when visiting the node SclViewType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(220, VisitorRequest.Visit)]
        protected virtual void VisitViewType(SclViewType node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclViewType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(220, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewType(SclViewType node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclViewType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(220, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewType(SclViewType node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclViewType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(220, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewType(SclViewType node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclViewType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(220, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewType(SclViewType node, TContext ctx) => ExitNodeCompound(node, ctx);
        // Member: SclSelfTypeId

        /// <summary>
        /// Method called when visiting the node SclSelfTypeId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(221, VisitorRequest.Visit)]
        protected virtual void VisitSelfTypeId(SclSelfTypeId node, TContext ctx) => VisitSelfType(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclSelfTypeId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(221, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSelfTypeId(SclSelfTypeId node, TContext ctx) => BeforeChildrenSelfType(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclSelfTypeId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(221, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSelfTypeId(SclSelfTypeId node, TContext ctx) => AfterChildrenSelfType(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclSelfTypeId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(221, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSelfTypeId(SclSelfTypeId node, TContext ctx) => EnterNodeSelfType(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclSelfTypeId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(221, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSelfTypeId(SclSelfTypeId node, TContext ctx) => ExitNodeSelfType(node, ctx);
        // Member: SclSelfTypeThis

        /// <summary>
        /// Method called when visiting the node SclSelfTypeThis
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(222, VisitorRequest.Visit)]
        protected virtual void VisitSelfTypeThis(SclSelfTypeThis node, TContext ctx) => VisitSelfType(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclSelfTypeThis
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(222, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSelfTypeThis(SclSelfTypeThis node, TContext ctx) => BeforeChildrenSelfType(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclSelfTypeThis
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(222, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSelfTypeThis(SclSelfTypeThis node, TContext ctx) => AfterChildrenSelfType(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclSelfTypeThis
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(222, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSelfTypeThis(SclSelfTypeThis node, TContext ctx) => EnterNodeSelfType(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclSelfTypeThis
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(222, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSelfTypeThis(SclSelfTypeThis node, TContext ctx) => ExitNodeSelfType(node, ctx);
        // Member: SclSimpleTypeId

        /// <summary>
        /// Method called when visiting the node SclSimpleTypeId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(223, VisitorRequest.Visit)]
        protected virtual void VisitSimpleTypeId(SclSimpleTypeId node, TContext ctx) => VisitSimpleType(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclSimpleTypeId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(223, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSimpleTypeId(SclSimpleTypeId node, TContext ctx) => BeforeChildrenSimpleType(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclSimpleTypeId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(223, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSimpleTypeId(SclSimpleTypeId node, TContext ctx) => AfterChildrenSimpleType(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclSimpleTypeId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(223, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSimpleTypeId(SclSimpleTypeId node, TContext ctx) => EnterNodeSimpleType(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclSimpleTypeId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(223, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSimpleTypeId(SclSimpleTypeId node, TContext ctx) => ExitNodeSimpleType(node, ctx);
        // Member: SclSimpleTypePathType

        /// <summary>
        /// Method called when visiting the node SclSimpleTypePathType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(224, VisitorRequest.Visit)]
        protected virtual void VisitSimpleTypePathType(SclSimpleTypePathType node, TContext ctx) => VisitSimpleType(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclSimpleTypePathType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(224, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSimpleTypePathType(SclSimpleTypePathType node, TContext ctx) => BeforeChildrenSimpleType(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclSimpleTypePathType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(224, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSimpleTypePathType(SclSimpleTypePathType node, TContext ctx) => AfterChildrenSimpleType(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclSimpleTypePathType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(224, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSimpleTypePathType(SclSimpleTypePathType node, TContext ctx) => EnterNodeSimpleType(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclSimpleTypePathType
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(224, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSimpleTypePathType(SclSimpleTypePathType node, TContext ctx) => ExitNodeSimpleType(node, ctx);
        // Member: SclSimpleTypeStableId

        /// <summary>
        /// Method called when visiting the node SclSimpleTypeStableId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(225, VisitorRequest.Visit)]
        protected virtual void VisitSimpleTypeStableId(SclSimpleTypeStableId node, TContext ctx) => VisitSimpleType(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclSimpleTypeStableId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(225, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSimpleTypeStableId(SclSimpleTypeStableId node, TContext ctx) => BeforeChildrenSimpleType(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclSimpleTypeStableId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(225, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSimpleTypeStableId(SclSimpleTypeStableId node, TContext ctx) => AfterChildrenSimpleType(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclSimpleTypeStableId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(225, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSimpleTypeStableId(SclSimpleTypeStableId node, TContext ctx) => EnterNodeSimpleType(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclSimpleTypeStableId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(225, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSimpleTypeStableId(SclSimpleTypeStableId node, TContext ctx) => ExitNodeSimpleType(node, ctx);
        // Member: SclSimpleTypeTypeArgs

        /// <summary>
        /// Method called when visiting the node SclSimpleTypeTypeArgs
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(226, VisitorRequest.Visit)]
        protected virtual void VisitSimpleTypeTypeArgs(SclSimpleTypeTypeArgs node, TContext ctx) => VisitSimpleType(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclSimpleTypeTypeArgs
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(226, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSimpleTypeTypeArgs(SclSimpleTypeTypeArgs node, TContext ctx) => BeforeChildrenSimpleType(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclSimpleTypeTypeArgs
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(226, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSimpleTypeTypeArgs(SclSimpleTypeTypeArgs node, TContext ctx) => AfterChildrenSimpleType(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclSimpleTypeTypeArgs
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(226, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSimpleTypeTypeArgs(SclSimpleTypeTypeArgs node, TContext ctx) => EnterNodeSimpleType(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclSimpleTypeTypeArgs
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(226, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSimpleTypeTypeArgs(SclSimpleTypeTypeArgs node, TContext ctx) => ExitNodeSimpleType(node, ctx);
        // Member: SclSimpleTypeTypeBound

        /// <summary>
        /// Method called when visiting the node SclSimpleTypeTypeBound
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(227, VisitorRequest.Visit)]
        protected virtual void VisitSimpleTypeTypeBound(SclSimpleTypeTypeBound node, TContext ctx) => VisitSimpleType(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclSimpleTypeTypeBound
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(227, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSimpleTypeTypeBound(SclSimpleTypeTypeBound node, TContext ctx) => BeforeChildrenSimpleType(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclSimpleTypeTypeBound
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(227, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSimpleTypeTypeBound(SclSimpleTypeTypeBound node, TContext ctx) => AfterChildrenSimpleType(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclSimpleTypeTypeBound
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(227, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSimpleTypeTypeBound(SclSimpleTypeTypeBound node, TContext ctx) => EnterNodeSimpleType(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclSimpleTypeTypeBound
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(227, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSimpleTypeTypeBound(SclSimpleTypeTypeBound node, TContext ctx) => ExitNodeSimpleType(node, ctx);
        // Member: SclSimpleTypeTypes

        /// <summary>
        /// Method called when visiting the node SclSimpleTypeTypes
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(228, VisitorRequest.Visit)]
        protected virtual void VisitSimpleTypeTypes(SclSimpleTypeTypes node, TContext ctx) => VisitSimpleType(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclSimpleTypeTypes
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(228, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSimpleTypeTypes(SclSimpleTypeTypes node, TContext ctx) => BeforeChildrenSimpleType(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclSimpleTypeTypes
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(228, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSimpleTypeTypes(SclSimpleTypeTypes node, TContext ctx) => AfterChildrenSimpleType(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclSimpleTypeTypes
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(228, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSimpleTypeTypes(SclSimpleTypeTypes node, TContext ctx) => EnterNodeSimpleType(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclSimpleTypeTypes
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(228, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSimpleTypeTypes(SclSimpleTypeTypes node, TContext ctx) => ExitNodeSimpleType(node, ctx);
        // Member: SclTypeParamId

        /// <summary>
        /// Method called when visiting the node SclTypeParamId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(229, VisitorRequest.Visit)]
        protected virtual void VisitTypeParamId(SclTypeParamId node, TContext ctx) => VisitTypeParam(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclTypeParamId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(229, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeParamId(SclTypeParamId node, TContext ctx) => BeforeChildrenTypeParam(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclTypeParamId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(229, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeParamId(SclTypeParamId node, TContext ctx) => AfterChildrenTypeParam(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclTypeParamId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(229, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeParamId(SclTypeParamId node, TContext ctx) => EnterNodeTypeParam(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclTypeParamId
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(229, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeParamId(SclTypeParamId node, TContext ctx) => ExitNodeTypeParam(node, ctx);
        // Member: SclTypeParamUnderscore

        /// <summary>
        /// Method called when visiting the node SclTypeParamUnderscore
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(230, VisitorRequest.Visit)]
        protected virtual void VisitTypeParamUnderscore(SclTypeParamUnderscore node, TContext ctx) => VisitTypeParam(node, ctx);
        /// <summary>
        /// Method called before visiting the node SclTypeParamUnderscore
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(230, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeParamUnderscore(SclTypeParamUnderscore node, TContext ctx) => BeforeChildrenTypeParam(node, ctx);
        /// <summary>
        /// Method called after visiting the node SclTypeParamUnderscore
        /// </summary>
        /// <param name='node'>Visited node.</param>
        /// <param name='ctx'>TContext object.</param>
        [DelegateRequest(230, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeParamUnderscore(SclTypeParamUnderscore node, TContext ctx) => AfterChildrenTypeParam(node, ctx);
	}
}
