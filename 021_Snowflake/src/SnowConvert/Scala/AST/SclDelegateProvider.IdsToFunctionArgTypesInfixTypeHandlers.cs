/*
 * Routes visitor callbacks for a run of Scala syntax node kinds to shared, more general handlers.
 * Each node kind gets a region of protected virtual methods, one per VisitorRequest stage. Each
 * method carries a DelegateRequest attribute whose first argument is 0 and whose second is shared
 * within the region and rises by one per region, from 192 to 211. Every method body is one call
 * that passes the node and the context unchanged to the handler of the same stage for a broader
 * family: Compound, CompoundType, ExistentialDcl, FunctionArgTypes or RefineStat. A subclass can
 * override one node kind's handler to specialize it, or override the shared handler to change
 * every kind that forwards to it.
 */
#region auto-generated

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
    public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        #region IDs

        /// <summary>
        /// This region declares only the EnterNode and ExitNode stages for SclIds, both tagged with
        /// 192, and both forward to the Compound handlers. An override of EnterNodeCompound
        /// therefore also runs for SclIds nodes, unless EnterNodeIds itself is overridden without
        /// calling base.
        /// </summary>
        [DelegateRequest(0, 192, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIds(SclIds node, TContext ctx)
        {
            // Inside this method the node still has its static type SclIds, but the shared handler
            // sees it only through its own parameter type. Logic that needs to know it is handling
            // an identifier list therefore belongs in an override of this method, not in
            // EnterNodeCompound.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Pairs with EnterNodeIds under the same value 192. If a subclass changes ctx on entry in
        /// an override of EnterNodeIds but leaves this method alone, the exit side still runs only
        /// ExitNodeCompound and sees none of that identifier-specific handling.
        /// </summary>
        [DelegateRequest(0, 192, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIds(SclIds node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion

        #region QualId

        /// <summary>
        /// Qualified identifiers get all five stages, and each stage forwards to the Compound
        /// handler with the same stage name. The value 193 is shared by the five methods, which
        /// sets them apart from the 192 used for SclIds just above.
        /// </summary>
        [DelegateRequest(0, 193, VisitorRequest.Visit)]
        protected virtual void VisitQualId(SclQualId node, TContext ctx)
        {
            // A qualified id is handled by whatever VisitCompound does for any other node routed
            // to it. To exclude qualified ids from that shared logic, override this method and
            // skip the base call.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 193, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenQualId(SclQualId node, TContext ctx)
        {
            // An override that needs its own before-children step and the compound behaviour too
            // must call base.BeforeChildrenQualId or BeforeChildrenCompound itself, or the shared
            // step is lost for this node kind.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 193, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenQualId(SclQualId node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 193, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeQualId(SclQualId node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 193, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeQualId(SclQualId node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion

        #region StableId

        /// <summary>
        /// Stable identifiers follow the same five-stage pattern under value 194. None of the
        /// bodies read the node, so the result of each stage for an SclStableId is whatever the
        /// matching Compound handler does with it.
        /// </summary>
        [DelegateRequest(0, 194, VisitorRequest.Visit)]
        protected virtual void VisitStableId(SclStableId node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 194, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStableId(SclStableId node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// The AfterChildren stage maps to AfterChildrenCompound, never to another stage's handler.
        /// Each forwarder here keeps that one-to-one mapping between stage names.
        /// </summary>
        [DelegateRequest(0, 194, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStableId(SclStableId node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 194, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStableId(SclStableId node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 194, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStableId(SclStableId node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion

        #region ClassParam

        /// <summary>
        /// Class parameters (195), a parameter clause (196), the clause list (197), the parameter
        /// list (198) and implicit parameters (199) all forward every stage to the Compound
        /// handlers. They share one default behaviour, yet each can be overridden on its own.
        /// </summary>
        [DelegateRequest(0, 195, VisitorRequest.Visit)]
        protected virtual void VisitClassParam(SclClassParam node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 195, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClassParam(SclClassParam node, TContext ctx)
        {
            // In a tree of clauses that hold parameters, each level that reaches its
            // BeforeChildren stage calls BeforeChildrenCompound with its own node. The shared
            // handler can only tell those levels apart by checking the node's runtime type.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 195, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClassParam(SclClassParam node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 195, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClassParam(SclClassParam node, TContext ctx)
        {
            // For example, entering an SclClassParam calls EnterNodeClassParam, which calls
            // EnterNodeCompound with that same node and ctx. No state is kept in this class
            // between those calls.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 195, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClassParam(SclClassParam node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion

        #region ClassParamClause

        /// <summary>
        /// Value 196 groups these five forwarders. Overriding VisitClassParamClause alone changes
        /// only clauses; SclClassParam and SclClassParams stay on the shared VisitCompound path.
        /// </summary>
        [DelegateRequest(0, 196, VisitorRequest.Visit)]
        protected virtual void VisitClassParamClause(SclClassParamClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 196, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClassParamClause(SclClassParamClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 196, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClassParamClause(SclClassParamClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 196, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClassParamClause(SclClassParamClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 196, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClassParamClause(SclClassParamClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion

        #region ClassParamClauses

        /// <summary>
        /// Value 197. The plural clause list forwards to the same Compound handlers as a single
        /// clause, so both get identical default handling unless one of their own methods is
        /// overridden.
        /// </summary>
        [DelegateRequest(0, 197, VisitorRequest.Visit)]
        protected virtual void VisitClassParamClauses(SclClassParamClauses node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 197, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClassParamClauses(SclClassParamClauses node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 197, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClassParamClauses(SclClassParamClauses node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 197, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClassParamClauses(SclClassParamClauses node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 197, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClassParamClauses(SclClassParamClauses node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion

        #region ClassParams

        /// <summary>
        /// Value 198. Like the parameter and clause forwarders above, each stage here calls only
        /// the Compound handler of the same stage, with no condition and no return value.
        /// </summary>
        [DelegateRequest(0, 198, VisitorRequest.Visit)]
        protected virtual void VisitClassParams(SclClassParams node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 198, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClassParams(SclClassParams node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 198, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClassParams(SclClassParams node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 198, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClassParams(SclClassParams node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 198, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClassParams(SclClassParams node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion

        #region ImplicitClassParams

        /// <summary>
        /// Value 199. Implicit parameter lists go straight to the Compound handlers, not through
        /// VisitClassParams or any other class-parameter forwarder, so an override of
        /// VisitClassParams does not affect them.
        /// </summary>
        [DelegateRequest(0, 199, VisitorRequest.Visit)]
        protected virtual void VisitImplicitClassParams(SclImplicitClassParams node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 199, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenImplicitClassParams(SclImplicitClassParams node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 199, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenImplicitClassParams(SclImplicitClassParams node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 199, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeImplicitClassParams(SclImplicitClassParams node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 199, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeImplicitClassParams(SclImplicitClassParams node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion

        #region CompoundTypeAnnotType

        /// <summary>
        /// From value 200 the target family changes: these forwarders call the CompoundType
        /// handlers, not the Compound ones. That groups this node with SclCompoundTypeRefinement at
        /// 201.
        /// </summary>
        [DelegateRequest(0, 200, VisitorRequest.Visit)]
        protected virtual void VisitCompoundTypeAnnotType(SclCompoundTypeAnnotType node, TContext ctx)
        {
            // An override of VisitCompoundType reaches both compound-type node kinds at once. To
            // change only the annotated-type form, override this method instead.
            VisitCompoundType(node, ctx);
        }

        [DelegateRequest(0, 200, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompoundTypeAnnotType(SclCompoundTypeAnnotType node, TContext ctx)
        {
            BeforeChildrenCompoundType(node, ctx);
        }

        [DelegateRequest(0, 200, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompoundTypeAnnotType(SclCompoundTypeAnnotType node, TContext ctx)
        {
            AfterChildrenCompoundType(node, ctx);
        }

        [DelegateRequest(0, 200, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompoundTypeAnnotType(SclCompoundTypeAnnotType node, TContext ctx)
        {
            EnterNodeCompoundType(node, ctx);
        }

        [DelegateRequest(0, 200, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompoundTypeAnnotType(SclCompoundTypeAnnotType node, TContext ctx)
        {
            ExitNodeCompoundType(node, ctx);
        }

        #endregion

        #region CompoundTypeRefinement

        /// <summary>
        /// Value 201 routes to the same CompoundType stage handlers as the annot-type form, so the
        /// two kinds behave alike unless a subclass overrides one of their forwarders.
        /// </summary>
        [DelegateRequest(0, 201, VisitorRequest.Visit)]
        protected virtual void VisitCompoundTypeRefinement(SclCompoundTypeRefinement node, TContext ctx)
        {
            VisitCompoundType(node, ctx);
        }

        [DelegateRequest(0, 201, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompoundTypeRefinement(SclCompoundTypeRefinement node, TContext ctx)
        {
            BeforeChildrenCompoundType(node, ctx);
        }

        [DelegateRequest(0, 201, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompoundTypeRefinement(SclCompoundTypeRefinement node, TContext ctx)
        {
            AfterChildrenCompoundType(node, ctx);
        }

        [DelegateRequest(0, 201, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompoundTypeRefinement(SclCompoundTypeRefinement node, TContext ctx)
        {
            EnterNodeCompoundType(node, ctx);
        }

        [DelegateRequest(0, 201, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompoundTypeRefinement(SclCompoundTypeRefinement node, TContext ctx)
        {
            ExitNodeCompoundType(node, ctx);
        }

        #endregion

        #region ExistentialDclType

        /// <summary>
        /// Values 202 and 203 send the type and val forms of existential declarations to the
        /// ExistentialDcl handlers, one handler per stage.
        /// </summary>
        [DelegateRequest(0, 202, VisitorRequest.Visit)]
        protected virtual void VisitExistentialDclType(SclExistentialDclType node, TContext ctx)
        {
            VisitExistentialDcl(node, ctx);
        }

        [DelegateRequest(0, 202, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExistentialDclType(SclExistentialDclType node, TContext ctx)
        {
            BeforeChildrenExistentialDcl(node, ctx);
        }

        [DelegateRequest(0, 202, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExistentialDclType(SclExistentialDclType node, TContext ctx)
        {
            AfterChildrenExistentialDcl(node, ctx);
        }

        [DelegateRequest(0, 202, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExistentialDclType(SclExistentialDclType node, TContext ctx)
        {
            EnterNodeExistentialDcl(node, ctx);
        }

        [DelegateRequest(0, 202, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExistentialDclType(SclExistentialDclType node, TContext ctx)
        {
            ExitNodeExistentialDcl(node, ctx);
        }

        #endregion

        #region ExistentialDclVal

        /// <summary>
        /// Uses the same ExistentialDcl targets as the type form. For example,
        /// ExitNodeExistentialDclVal and ExitNodeExistentialDclType both end in
        /// ExitNodeExistentialDcl, each with its node passed unchanged.
        /// </summary>
        [DelegateRequest(0, 203, VisitorRequest.Visit)]
        protected virtual void VisitExistentialDclVal(SclExistentialDclVal node, TContext ctx)
        {
            VisitExistentialDcl(node, ctx);
        }

        [DelegateRequest(0, 203, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExistentialDclVal(SclExistentialDclVal node, TContext ctx)
        {
            BeforeChildrenExistentialDcl(node, ctx);
        }

        [DelegateRequest(0, 203, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExistentialDclVal(SclExistentialDclVal node, TContext ctx)
        {
            AfterChildrenExistentialDcl(node, ctx);
        }

        [DelegateRequest(0, 203, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExistentialDclVal(SclExistentialDclVal node, TContext ctx)
        {
            EnterNodeExistentialDcl(node, ctx);
        }

        [DelegateRequest(0, 203, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExistentialDclVal(SclExistentialDclVal node, TContext ctx)
        {
            ExitNodeExistentialDcl(node, ctx);
        }

        #endregion

        #region FunctionArgTypesInfixType

        /// <summary>
        /// Values 204 and 205 send both forms of function argument types, the infix type and the
        /// param types, to the FunctionArgTypes handlers of the matching stage.
        /// </summary>
        [DelegateRequest(0, 204, VisitorRequest.Visit)]
        protected virtual void VisitFunctionArgTypesInfixType(SclFunctionArgTypesInfixType node, TContext ctx)
        {
            VisitFunctionArgTypes(node, ctx);
        }

        [DelegateRequest(0, 204, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFunctionArgTypesInfixType(SclFunctionArgTypesInfixType node, TContext ctx)
        {
            BeforeChildrenFunctionArgTypes(node, ctx);
        }

        /// <summary>
        /// Any change made in AfterChildrenFunctionArgTypes also applies here and to the
        /// param-types form, since both forward to it without doing anything else.
        /// </summary>
        [DelegateRequest(0, 204, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFunctionArgTypesInfixType(SclFunctionArgTypesInfixType node, TContext ctx)
        {
            AfterChildrenFunctionArgTypes(node, ctx);
        }

        [DelegateRequest(0, 204, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFunctionArgTypesInfixType(SclFunctionArgTypesInfixType node, TContext ctx)
        {
            EnterNodeFunctionArgTypes(node, ctx);
        }

        [DelegateRequest(0, 204, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFunctionArgTypesInfixType(SclFunctionArgTypesInfixType node, TContext ctx)
        {
            ExitNodeFunctionArgTypes(node, ctx);
        }

        #endregion

        #region FunctionArgTypesParamTypes

        /// <summary>
        /// Value 205. To give the param-types form different behaviour from the infix form,
        /// override these methods; the shared FunctionArgTypes handlers receive both forms with no
        /// marker of which forwarder called them.
        /// </summary>
        [DelegateRequest(0, 205, VisitorRequest.Visit)]
        protected virtual void VisitFunctionArgTypesParamTypes(SclFunctionArgTypesParamTypes node, TContext ctx)
        {
            VisitFunctionArgTypes(node, ctx);
        }

        [DelegateRequest(0, 205, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFunctionArgTypesParamTypes(SclFunctionArgTypesParamTypes node, TContext ctx)
        {
            BeforeChildrenFunctionArgTypes(node, ctx);
        }

        [DelegateRequest(0, 205, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFunctionArgTypesParamTypes(SclFunctionArgTypesParamTypes node, TContext ctx)
        {
            AfterChildrenFunctionArgTypes(node, ctx);
        }

        [DelegateRequest(0, 205, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFunctionArgTypesParamTypes(SclFunctionArgTypesParamTypes node, TContext ctx)
        {
            EnterNodeFunctionArgTypes(node, ctx);
        }

        [DelegateRequest(0, 205, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFunctionArgTypesParamTypes(SclFunctionArgTypesParamTypes node, TContext ctx)
        {
            ExitNodeFunctionArgTypes(node, ctx);
        }

        #endregion

        #region RefineStatDcl

        /// <summary>
        /// Values 206 and 207 route the Dcl and Type forms to the RefineStat handlers. Each stage
        /// maps to the RefineStat handler of the same stage, never across stages.
        /// </summary>
        [DelegateRequest(0, 206, VisitorRequest.Visit)]
        protected virtual void VisitRefineStatDcl(SclRefineStatDcl node, TContext ctx)
        {
            VisitRefineStat(node, ctx);
        }

        [DelegateRequest(0, 206, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRefineStatDcl(SclRefineStatDcl node, TContext ctx)
        {
            BeforeChildrenRefineStat(node, ctx);
        }

        [DelegateRequest(0, 206, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRefineStatDcl(SclRefineStatDcl node, TContext ctx)
        {
            AfterChildrenRefineStat(node, ctx);
        }

        [DelegateRequest(0, 206, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRefineStatDcl(SclRefineStatDcl node, TContext ctx)
        {
            EnterNodeRefineStat(node, ctx);
        }

        [DelegateRequest(0, 206, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRefineStatDcl(SclRefineStatDcl node, TContext ctx)
        {
            ExitNodeRefineStat(node, ctx);
        }

        #endregion

        #region RefineStatType

        /// <summary>
        /// Value 207, the type form, ends in the same RefineStat handlers as the Dcl form. A
        /// RefineStat override therefore covers both, while an override here covers only
        /// SclRefineStatType.
        /// </summary>
        [DelegateRequest(0, 207, VisitorRequest.Visit)]
        protected virtual void VisitRefineStatType(SclRefineStatType node, TContext ctx)
        {
            VisitRefineStat(node, ctx);
        }

        [DelegateRequest(0, 207, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRefineStatType(SclRefineStatType node, TContext ctx)
        {
            BeforeChildrenRefineStat(node, ctx);
        }

        [DelegateRequest(0, 207, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRefineStatType(SclRefineStatType node, TContext ctx)
        {
            AfterChildrenRefineStat(node, ctx);
        }

        [DelegateRequest(0, 207, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRefineStatType(SclRefineStatType node, TContext ctx)
        {
            EnterNodeRefineStat(node, ctx);
        }

        [DelegateRequest(0, 207, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRefineStatType(SclRefineStatType node, TContext ctx)
        {
            ExitNodeRefineStat(node, ctx);
        }

        #endregion

        #region AnnotType

        /// <summary>
        /// From value 208 routing returns to the Compound handlers. SclAnnotType goes to
        /// VisitCompound, while SclCompoundTypeAnnotType goes to VisitCompoundType, so overriding
        /// VisitCompoundType does not touch plain annotated types.
        /// </summary>
        [DelegateRequest(0, 208, VisitorRequest.Visit)]
        protected virtual void VisitAnnotType(SclAnnotType node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 208, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnnotType(SclAnnotType node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 208, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnnotType(SclAnnotType node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 208, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnnotType(SclAnnotType node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 208, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnnotType(SclAnnotType node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion

        #region ColonType

        /// <summary>
        /// Value 209. Colon types use the Compound handlers for all five stages, so they are
        /// handled like identifiers, class parameters and annotated types unless overridden here.
        /// </summary>
        [DelegateRequest(0, 209, VisitorRequest.Visit)]
        protected virtual void VisitColonType(SclColonType node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 209, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColonType(SclColonType node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 209, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColonType(SclColonType node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 209, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColonType(SclColonType node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 209, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColonType(SclColonType node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion

        #region ExistentialClause

        /// <summary>
        /// Value 210. An existential clause forwards to Compound, not to the ExistentialDcl
        /// handlers used by the declarations at 202 and 203, so declaration-specific overrides
        /// leave the clause itself unchanged.
        /// </summary>
        [DelegateRequest(0, 210, VisitorRequest.Visit)]
        protected virtual void VisitExistentialClause(SclExistentialClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 210, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExistentialClause(SclExistentialClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 210, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExistentialClause(SclExistentialClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 210, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExistentialClause(SclExistentialClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 210, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExistentialClause(SclExistentialClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion

        #region IdCompoundType

        /// <summary>
        /// For SclIdCompoundType, value 211, this region declares only the Visit, BeforeChildren
        /// and AfterChildren stages. That is the reverse of SclIds at 192, which declares only
        /// EnterNode and ExitNode. Each declared stage forwards to the Compound handler with the
        /// same name.
        /// </summary>
        [DelegateRequest(0, 211, VisitorRequest.Visit)]
        protected virtual void VisitIdCompoundType(SclIdCompoundType node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 211, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIdCompoundType(SclIdCompoundType node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 211, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIdCompoundType(SclIdCompoundType node, TContext ctx)
        {
            // Like every other method here, this one returns nothing and does no work beyond the
            // forwarded call, so overriding AfterChildrenCompound changes its behaviour too.
            AfterChildrenCompound(node, ctx);
        }

        #endregion


    }
}

#endregion
