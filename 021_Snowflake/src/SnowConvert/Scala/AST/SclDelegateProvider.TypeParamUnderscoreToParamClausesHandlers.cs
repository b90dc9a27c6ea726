/*
 * Routes visitor callbacks for a range of Scala syntax-tree node kinds to shared callbacks for
 * broader categories. Each node kind gets protected virtual hooks, one per VisitorRequest phase
 * (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode). Every hook body passes the same
 * node and context straight to the matching hook of a broader category: type parameters, types,
 * parameter types or compound nodes. The DelegateRequest attribute on each hook tags it with the
 * node kind's number and its phase, and the abstract generic class is meant to be subclassed with
 * a concrete TContext. A subclass can handle a whole category by overriding one general hook, or
 * single out one node kind by overriding its specific hook.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST
{
    [ExcludeFromCodeCoverage]
    [DelegateProviderRoot(0, 258)]
    public abstract partial class SclDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Underscore type parameters reuse the general type-parameter entry hook. An override of
        /// this method replaces that forwarding for this node kind alone, so it should call the
        /// base method to keep whatever EnterNodeTypeParam does.
        /// </summary>
        [DelegateRequest(0, 230, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeParamUnderscore(Snowflake.SnowConvert.Scala.AST.SclTypeParamUnderscore node, TContext ctx)
        {
           // The node is passed with its own static type to a hook declared for the broader
           // type-parameter category, so the call compiles only if SclTypeParamUnderscore converts
           // to that hook's parameter type.
           EnterNodeTypeParam(node, ctx);
        }
        
        /// <summary>
        /// This is the exit counterpart of the hook above. Because both forward to the TypeParam
        /// pair, enter and exit handling for underscore type parameters stay symmetrical unless a
        /// subclass overrides just one of them.
        /// </summary>
        [DelegateRequest(0, 230, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeParamUnderscore(Snowflake.SnowConvert.Scala.AST.SclTypeParamUnderscore node, TContext ctx)
        {
           // ctx is handed on unchanged, so any state a subclass stores in TContext during
           // EnterNodeTypeParam is on the same object seen here.
           ExitNodeTypeParam(node, ctx);
        }
        
        /// <summary>
        /// Function argument types join the general Type category. The five phase hooks for this
        /// node kind share request number 231 in their attributes and differ only in the
        /// VisitorRequest value.
        /// </summary>
        [DelegateRequest(0, 231, VisitorRequest.Visit)]
        protected virtual void VisitTypeFunctionArgTypes(Snowflake.SnowConvert.Scala.AST.SclTypeFunctionArgTypes node, TContext ctx)
        {
           // With no override, visiting this node does exactly what VisitType does for any other
           // type node that forwards there.
           VisitType(node, ctx);
        }
        
        [DelegateRequest(0, 231, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeFunctionArgTypes(Snowflake.SnowConvert.Scala.AST.SclTypeFunctionArgTypes node, TContext ctx)
        {
           // BeforeChildrenType receives the derived node through its broader parameter, so code
           // there that needs details specific to function argument types must test the runtime
           // type itself.
           BeforeChildrenType(node, ctx);
        }
        
        [DelegateRequest(0, 231, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeFunctionArgTypes(Snowflake.SnowConvert.Scala.AST.SclTypeFunctionArgTypes node, TContext ctx)
        {
           AfterChildrenType(node, ctx);
        }
        
        /// <summary>
        /// The EnterNode and ExitNode hooks of every node kind in this class forward to the same
        /// category. A subclass that overrides EnterNodeType and ExitNodeType therefore gets
        /// matched calls for this node as well.
        /// </summary>
        [DelegateRequest(0, 231, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeFunctionArgTypes(Snowflake.SnowConvert.Scala.AST.SclTypeFunctionArgTypes node, TContext ctx)
        {
           EnterNodeType(node, ctx);
        }
        
        /// <summary>
        /// If an override of this hook skips the base call, ExitNodeType is not reached from here
        /// for function argument types, and any balancing of work done on entry has to happen in
        /// the override.
        /// </summary>
        [DelegateRequest(0, 231, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeFunctionArgTypes(Snowflake.SnowConvert.Scala.AST.SclTypeFunctionArgTypes node, TContext ctx)
        {
           ExitNodeType(node, ctx);
        }
        
        /// <summary>
        /// Infix types follow the same pattern as function argument types: every phase forwards to
        /// the general Type hooks, here under request number 232.
        /// </summary>
        [DelegateRequest(0, 232, VisitorRequest.Visit)]
        protected virtual void VisitTypeInfixType(Snowflake.SnowConvert.Scala.AST.SclTypeInfixType node, TContext ctx)
        {
           // For example, if a subclass overrides only VisitType, then when VisitTypeInfixType
           // runs for an SclTypeInfixType it calls that override with the infix node as its
           // argument.
           VisitType(node, ctx);
        }
        
        [DelegateRequest(0, 232, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeInfixType(Snowflake.SnowConvert.Scala.AST.SclTypeInfixType node, TContext ctx)
        {
           BeforeChildrenType(node, ctx);
        }
        
        /// <summary>
        /// AfterChildrenType sees the infix node after the BeforeChildren hook has forwarded the
        /// same node to BeforeChildrenType, as long as neither specific hook is overridden.
        /// </summary>
        [DelegateRequest(0, 232, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeInfixType(Snowflake.SnowConvert.Scala.AST.SclTypeInfixType node, TContext ctx)
        {
           AfterChildrenType(node, ctx);
        }
        
        [DelegateRequest(0, 232, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeInfixType(Snowflake.SnowConvert.Scala.AST.SclTypeInfixType node, TContext ctx)
        {
           EnterNodeType(node, ctx);
        }
        
        [DelegateRequest(0, 232, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeInfixType(Snowflake.SnowConvert.Scala.AST.SclTypeInfixType node, TContext ctx)
        {
           ExitNodeType(node, ctx);
        }
        
        /// <summary>
        /// Lambda parameter types forward to the ParamType hooks, a separate category from the Type
        /// hooks used by the node kinds above.
        /// </summary>
        [DelegateRequest(0, 233, VisitorRequest.Visit)]
        protected virtual void VisitParamTypeLambda(Snowflake.SnowConvert.Scala.AST.SclParamTypeLambda node, TContext ctx)
        {
           // Overriding VisitParamType changes how all three parameter-type node kinds in this
           // class are visited, because lambda, plain and Asterix forms each forward here.
           VisitParamType(node, ctx);
        }
        
        [DelegateRequest(0, 233, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamTypeLambda(Snowflake.SnowConvert.Scala.AST.SclParamTypeLambda node, TContext ctx)
        {
           BeforeChildrenParamType(node, ctx);
        }
        
        [DelegateRequest(0, 233, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamTypeLambda(Snowflake.SnowConvert.Scala.AST.SclParamTypeLambda node, TContext ctx)
        {
           AfterChildrenParamType(node, ctx);
        }
        
        [DelegateRequest(0, 233, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamTypeLambda(Snowflake.SnowConvert.Scala.AST.SclParamTypeLambda node, TContext ctx)
        {
           // The node's static type is SclParamTypeLambda, and it is passed on to
           // EnterNodeParamType without conversion or copying by this method.
           EnterNodeParamType(node, ctx);
        }
        
        [DelegateRequest(0, 233, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamTypeLambda(Snowflake.SnowConvert.Scala.AST.SclParamTypeLambda node, TContext ctx)
        {
           ExitNodeParamType(node, ctx);
        }
        
        /// <summary>
        /// Plain parameter types share the ParamType category with the lambda and Asterix forms and
        /// carry request number 234.
        /// </summary>
        [DelegateRequest(0, 234, VisitorRequest.Visit)]
        protected virtual void VisitParamTypeType(Snowflake.SnowConvert.Scala.AST.SclParamTypeType node, TContext ctx)
        {
           // A subclass that needs lambda and plain parameter types handled differently should
           // override the specific hooks, since by default both end up in VisitParamType.
           VisitParamType(node, ctx);
        }
        
        [DelegateRequest(0, 234, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamTypeType(Snowflake.SnowConvert.Scala.AST.SclParamTypeType node, TContext ctx)
        {
           BeforeChildrenParamType(node, ctx);
        }
        
        [DelegateRequest(0, 234, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamTypeType(Snowflake.SnowConvert.Scala.AST.SclParamTypeType node, TContext ctx)
        {
           AfterChildrenParamType(node, ctx);
        }
        
        [DelegateRequest(0, 234, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamTypeType(Snowflake.SnowConvert.Scala.AST.SclParamTypeType node, TContext ctx)
        {
           EnterNodeParamType(node, ctx);
        }
        
        [DelegateRequest(0, 234, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamTypeType(Snowflake.SnowConvert.Scala.AST.SclParamTypeType node, TContext ctx)
        {
           ExitNodeParamType(node, ctx);
        }
        
        /// <summary>
        /// The Asterix form of a parameter type is routed exactly like the plain form, to the same
        /// ParamType hooks, under its own request number 235.
        /// </summary>
        [DelegateRequest(0, 235, VisitorRequest.Visit)]
        protected virtual void VisitParamTypeTypeAsterix(Snowflake.SnowConvert.Scala.AST.SclParamTypeTypeAsterix node, TContext ctx)
        {
           VisitParamType(node, ctx);
        }
        
        [DelegateRequest(0, 235, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamTypeTypeAsterix(Snowflake.SnowConvert.Scala.AST.SclParamTypeTypeAsterix node, TContext ctx)
        {
           BeforeChildrenParamType(node, ctx);
        }
        
        [DelegateRequest(0, 235, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamTypeTypeAsterix(Snowflake.SnowConvert.Scala.AST.SclParamTypeTypeAsterix node, TContext ctx)
        {
           AfterChildrenParamType(node, ctx);
        }
        
        [DelegateRequest(0, 235, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamTypeTypeAsterix(Snowflake.SnowConvert.Scala.AST.SclParamTypeTypeAsterix node, TContext ctx)
        {
           EnterNodeParamType(node, ctx);
        }
        
        [DelegateRequest(0, 235, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamTypeTypeAsterix(Snowflake.SnowConvert.Scala.AST.SclParamTypeTypeAsterix node, TContext ctx)
        {
           // Once this returns, the ParamType exit hook has run for the node. Any per-node context
           // state pushed in EnterNodeParamType can be released there for all three parameter-type
           // forms.
           ExitNodeParamType(node, ctx);
        }
        
        /// <summary>
        /// Assignment expressions begin the run of node kinds whose hooks all fall back to the
        /// Compound category. Every remaining hook in this class forwards to a Compound hook.
        /// </summary>
        [DelegateRequest(0, 236, VisitorRequest.Visit)]
        protected virtual void VisitAssignExpr(Snowflake.SnowConvert.Scala.AST.SclAssignExpr node, TContext ctx)
        {
           // For example, if a subclass overrides only VisitCompound, then when VisitAssignExpr
           // runs for an SclAssignExpr it calls that override with the assignment node, just as
           // VisitParam does for an SclParam.
           VisitCompound(node, ctx);
        }
        
        [DelegateRequest(0, 236, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignExpr(Snowflake.SnowConvert.Scala.AST.SclAssignExpr node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 236, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignExpr(Snowflake.SnowConvert.Scala.AST.SclAssignExpr node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 236, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssignExpr(Snowflake.SnowConvert.Scala.AST.SclAssignExpr node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(0, 236, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssignExpr(Snowflake.SnowConvert.Scala.AST.SclAssignExpr node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// The colon-prefixed parameter type forwards to Compound rather than to the ParamType
        /// hooks, so overriding the ParamType hooks alone leaves this node kind's default routing
        /// on the Compound hooks.
        /// </summary>
        [DelegateRequest(0, 237, VisitorRequest.Visit)]
        protected virtual void VisitColonParamType(Snowflake.SnowConvert.Scala.AST.SclColonParamType node, TContext ctx)
        {
           VisitCompound(node, ctx);
        }
        
        [DelegateRequest(0, 237, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColonParamType(Snowflake.SnowConvert.Scala.AST.SclColonParamType node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 237, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColonParamType(Snowflake.SnowConvert.Scala.AST.SclColonParamType node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 237, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColonParamType(Snowflake.SnowConvert.Scala.AST.SclColonParamType node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(0, 237, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColonParamType(Snowflake.SnowConvert.Scala.AST.SclColonParamType node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Function type parameter clauses, request number 238, forward all five phases to Compound
        /// like the other clause and parameter nodes that follow.
        /// </summary>
        [DelegateRequest(0, 238, VisitorRequest.Visit)]
        protected virtual void VisitFunTypeParamClause(Snowflake.SnowConvert.Scala.AST.SclFunTypeParamClause node, TContext ctx)
        {
           VisitCompound(node, ctx);
        }
        
        [DelegateRequest(0, 238, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFunTypeParamClause(Snowflake.SnowConvert.Scala.AST.SclFunTypeParamClause node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 238, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFunTypeParamClause(Snowflake.SnowConvert.Scala.AST.SclFunTypeParamClause node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 238, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFunTypeParamClause(Snowflake.SnowConvert.Scala.AST.SclFunTypeParamClause node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(0, 238, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFunTypeParamClause(Snowflake.SnowConvert.Scala.AST.SclFunTypeParamClause node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Implicit parameters are a node kind of their own with request number 239, so they can be
        /// handled apart from ordinary parameters by overriding these hooks.
        /// </summary>
        [DelegateRequest(0, 239, VisitorRequest.Visit)]
        protected virtual void VisitImplicitParams(Snowflake.SnowConvert.Scala.AST.SclImplicitParams node, TContext ctx)
        {
           VisitCompound(node, ctx);
        }
        
        [DelegateRequest(0, 239, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenImplicitParams(Snowflake.SnowConvert.Scala.AST.SclImplicitParams node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 239, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenImplicitParams(Snowflake.SnowConvert.Scala.AST.SclImplicitParams node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 239, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeImplicitParams(Snowflake.SnowConvert.Scala.AST.SclImplicitParams node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(0, 239, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeImplicitParams(Snowflake.SnowConvert.Scala.AST.SclImplicitParams node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// A single parameter, request number 240. Its hooks are separate from those of the clause
        /// and list nodes around it, so overriding VisitParam does not affect VisitParamClause or
        /// VisitParams.
        /// </summary>
        [DelegateRequest(0, 240, VisitorRequest.Visit)]
        protected virtual void VisitParam(Snowflake.SnowConvert.Scala.AST.SclParam node, TContext ctx)
        {
           VisitCompound(node, ctx);
        }
        
        [DelegateRequest(0, 240, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParam(Snowflake.SnowConvert.Scala.AST.SclParam node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 240, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParam(Snowflake.SnowConvert.Scala.AST.SclParam node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Entering a parameter node forwards to EnterNodeCompound with the same ctx, so context
        /// set up for an enclosing clause is the object this hook and the Compound hook receive.
        /// </summary>
        [DelegateRequest(0, 240, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParam(Snowflake.SnowConvert.Scala.AST.SclParam node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(0, 240, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParam(Snowflake.SnowConvert.Scala.AST.SclParam node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// A parameter clause, request number 241, is distinct from the plural ParamClauses node at
        /// 242. Each falls back to Compound independently.
        /// </summary>
        [DelegateRequest(0, 241, VisitorRequest.Visit)]
        protected virtual void VisitParamClause(Snowflake.SnowConvert.Scala.AST.SclParamClause node, TContext ctx)
        {
           VisitCompound(node, ctx);
        }
        
        [DelegateRequest(0, 241, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamClause(Snowflake.SnowConvert.Scala.AST.SclParamClause node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 241, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamClause(Snowflake.SnowConvert.Scala.AST.SclParamClause node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 241, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamClause(Snowflake.SnowConvert.Scala.AST.SclParamClause node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(0, 241, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamClause(Snowflake.SnowConvert.Scala.AST.SclParamClause node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// ParamClauses has its own hook set. Overriding the ParamClause hooks above leaves this
        /// node kind on the Compound fallback, and the reverse is also true.
        /// </summary>
        [DelegateRequest(0, 242, VisitorRequest.Visit)]
        protected virtual void VisitParamClauses(Snowflake.SnowConvert.Scala.AST.SclParamClauses node, TContext ctx)
        {
           VisitCompound(node, ctx);
        }
        
        [DelegateRequest(0, 242, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamClauses(Snowflake.SnowConvert.Scala.AST.SclParamClauses node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 242, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamClauses(Snowflake.SnowConvert.Scala.AST.SclParamClauses node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 242, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamClauses(Snowflake.SnowConvert.Scala.AST.SclParamClauses node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(0, 242, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamClauses(Snowflake.SnowConvert.Scala.AST.SclParamClauses node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// The Params node kind, request number 243, routes the same way as the parameter clause
        /// nodes before it.
        /// </summary>
        [DelegateRequest(0, 243, VisitorRequest.Visit)]
        protected virtual void VisitParams(Snowflake.SnowConvert.Scala.AST.SclParams node, TContext ctx)
        {
           VisitCompound(node, ctx);
        }
        
        [DelegateRequest(0, 243, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParams(Snowflake.SnowConvert.Scala.AST.SclParams node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 243, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParams(Snowflake.SnowConvert.Scala.AST.SclParams node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 243, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParams(Snowflake.SnowConvert.Scala.AST.SclParams node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(0, 243, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParams(Snowflake.SnowConvert.Scala.AST.SclParams node, TContext ctx)
        {
           // This exit hook closes the parameter-related group. Like every ExitNode hook here, it
           // forwards to the exit hook of the same category its EnterNode counterpart uses.
           ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// The access modifier's request number, 258, equals the second argument of the
        /// DelegateProviderRoot attribute on this class. The request numbers used from here on run
        /// from 258 to 264.
        /// </summary>
        [DelegateRequest(0, 258, VisitorRequest.Visit)]
        protected virtual void VisitAccessModifier(Snowflake.SnowConvert.Scala.AST.SclAccessModifier node, TContext ctx)
        {
           VisitCompound(node, ctx);
        }
        
        [DelegateRequest(0, 258, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAccessModifier(Snowflake.SnowConvert.Scala.AST.SclAccessModifier node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 258, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAccessModifier(Snowflake.SnowConvert.Scala.AST.SclAccessModifier node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 258, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAccessModifier(Snowflake.SnowConvert.Scala.AST.SclAccessModifier node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(0, 258, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAccessModifier(Snowflake.SnowConvert.Scala.AST.SclAccessModifier node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Access qualifiers have hooks separate from access modifiers, request number 259, so the
        /// two node kinds can be given different handling while both default to Compound.
        /// </summary>
        [DelegateRequest(0, 259, VisitorRequest.Visit)]
        protected virtual void VisitAccessQualifier(Snowflake.SnowConvert.Scala.AST.SclAccessQualifier node, TContext ctx)
        {
           VisitCompound(node, ctx);
        }
        
        [DelegateRequest(0, 259, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAccessQualifier(Snowflake.SnowConvert.Scala.AST.SclAccessQualifier node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 259, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAccessQualifier(Snowflake.SnowConvert.Scala.AST.SclAccessQualifier node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 259, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAccessQualifier(Snowflake.SnowConvert.Scala.AST.SclAccessQualifier node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(0, 259, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAccessQualifier(Snowflake.SnowConvert.Scala.AST.SclAccessQualifier node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Binding nodes, request number 260, forward each phase to the Compound hook of the same
        /// phase.
        /// </summary>
        [DelegateRequest(0, 260, VisitorRequest.Visit)]
        protected virtual void VisitBinding(Snowflake.SnowConvert.Scala.AST.SclBinding node, TContext ctx)
        {
           VisitCompound(node, ctx);
        }
        
        [DelegateRequest(0, 260, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBinding(Snowflake.SnowConvert.Scala.AST.SclBinding node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 260, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBinding(Snowflake.SnowConvert.Scala.AST.SclBinding node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 260, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBinding(Snowflake.SnowConvert.Scala.AST.SclBinding node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(0, 260, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBinding(Snowflake.SnowConvert.Scala.AST.SclBinding node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Import selectors, request number 261, have their own hooks, separate from those of the
        /// import expression that follows.
        /// </summary>
        [DelegateRequest(0, 261, VisitorRequest.Visit)]
        protected virtual void VisitImportSelector(Snowflake.SnowConvert.Scala.AST.SclImportSelector node, TContext ctx)
        {
           VisitCompound(node, ctx);
        }
        
        [DelegateRequest(0, 261, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenImportSelector(Snowflake.SnowConvert.Scala.AST.SclImportSelector node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 261, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenImportSelector(Snowflake.SnowConvert.Scala.AST.SclImportSelector node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 261, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeImportSelector(Snowflake.SnowConvert.Scala.AST.SclImportSelector node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(0, 261, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeImportSelector(Snowflake.SnowConvert.Scala.AST.SclImportSelector node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Import expressions, request number 262, route to Compound, so import handling that is
        /// shared with other compound nodes belongs in the Compound hooks and handling specific to
        /// imports belongs in overrides here.
        /// </summary>
        [DelegateRequest(0, 262, VisitorRequest.Visit)]
        protected virtual void VisitImportExpr(Snowflake.SnowConvert.Scala.AST.SclImportExpr node, TContext ctx)
        {
           VisitCompound(node, ctx);
        }
        
        [DelegateRequest(0, 262, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenImportExpr(Snowflake.SnowConvert.Scala.AST.SclImportExpr node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 262, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenImportExpr(Snowflake.SnowConvert.Scala.AST.SclImportExpr node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 262, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeImportExpr(Snowflake.SnowConvert.Scala.AST.SclImportExpr node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(0, 262, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeImportExpr(Snowflake.SnowConvert.Scala.AST.SclImportExpr node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// General modifiers, request number 263, are separate from the access modifier hooks above
        /// even though both fall back to Compound.
        /// </summary>
        [DelegateRequest(0, 263, VisitorRequest.Visit)]
        protected virtual void VisitModifier(Snowflake.SnowConvert.Scala.AST.SclModifier node, TContext ctx)
        {
           VisitCompound(node, ctx);
        }
        
        [DelegateRequest(0, 263, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenModifier(Snowflake.SnowConvert.Scala.AST.SclModifier node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 263, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenModifier(Snowflake.SnowConvert.Scala.AST.SclModifier node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 263, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeModifier(Snowflake.SnowConvert.Scala.AST.SclModifier node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(0, 263, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeModifier(Snowflake.SnowConvert.Scala.AST.SclModifier node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Template statements, request number 264, have a Visit hook that forwards to
        /// VisitCompound. An override that skips the base call bypasses compound visit handling for
        /// template statements.
        /// </summary>
        [DelegateRequest(0, 264, VisitorRequest.Visit)]
        protected virtual void VisitTemplateStat(Snowflake.SnowConvert.Scala.AST.SclTemplateStat node, TContext ctx)
        {
           // As in every hook of this class, the node and ctx reach the Compound hook unchanged,
           // so the default behaviour for template statements is whatever VisitCompound does.
           VisitCompound(node, ctx);
        }
    }
}
