/*
 * Routes visitor callbacks for Spark-specific syntax-tree nodes to the callbacks of more general
 * node kinds, so a Spark node is handled like the kind it forwards to unless a subclass overrides
 * its hook. Each node type gets protected virtual hooks, one per VisitorRequest kind, each tagged
 * with a DelegateRequest attribute. The first two attribute arguments are shared by all hooks of
 * one type, and the third names the kind. Every body is one call to a hook of the same kind on
 * another type: a Compound, Stat, Expr or similar hook chosen by overload resolution, or an Hv or
 * Sql base-class overload chosen by an explicit cast. Overriding an intermediate hook, such as the
 * SparkStat or SparkExpr hooks, also changes every node type whose calls resolve to it.
 */
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
namespace Miberia.Spark.Sql.Ast
{
    using global::Miberia.AnsiSql.AST;
    using global::System.CodeDom.Compiler;
    using global::System.Collections.Generic;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Linq;
    
    using global::Miberia.Hv.Sql.Ast;

    
    public abstract partial class SparkDelegateProvider<TContext> : HvDelegateProvider<TContext>

        
    {
        /// <summary>
        /// For row filter statements this file declares just the enter and exit hooks, and both
        /// hand the node unchanged to the matching Compound hook, so at those two points it is
        /// handled as a generic compound node.
        /// </summary>
        [DelegateRequest(2, 75, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowFilterStatement(SparkRowFilterStatement node, TContext ctx)
        {
            // The node is passed without a cast, so the compiler binds to the most specific
            // EnterNodeCompound overload for the node's static type.
            this.EnterNodeCompound(node, ctx);
        }


        /// <summary>
        /// Paired with the enter hook above, so whatever EnterNodeCompound sets up in ctx for this
        /// node has a matching ExitNodeCompound call.
        /// </summary>
        [DelegateRequest(2, 75, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowFilterStatement(SparkRowFilterStatement node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }


        
        
        /// <summary>
        /// Set statements reuse the statement hooks: each of these five calls passes the node to
        /// the Stat hook of the same kind. If SparkSetStatement converts to SparkStat, the call
        /// binds to the SparkStat overloads below, which then pass it on to the Hv statement hooks.
        /// </summary>
        [DelegateRequest(2, 76, VisitorRequest.Visit)]
        protected virtual void VisitSetStatement(SparkSetStatement node, TContext ctx)
        {
            // No cast here, unlike the SparkStat hooks, because the argument type differs from the
            // parameter type of this method, so the call cannot bind back to itself.
            this.VisitStat(node, ctx);
        }


        /// <summary>
        /// Same forwarding for the before-children point; overriding BeforeChildrenStat for
        /// SparkStat also alters this path when the call binds to that overload.
        /// </summary>
        [DelegateRequest(2, 76, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetStatement(SparkSetStatement node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }


        [DelegateRequest(2, 76, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetStatement(SparkSetStatement node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }


        /// <summary>
        /// Enter and exit hooks follow the same rule, keeping set statements symmetric with other
        /// statements on entry and exit.
        /// </summary>
        [DelegateRequest(2, 76, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetStatement(SparkSetStatement node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }


        [DelegateRequest(2, 76, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetStatement(SparkSetStatement node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }


        
        
        /// <summary>
        /// The SparkStat hooks are the bridge between the Spark statement hooks and the Hv
        /// statement hooks of the base class; several statement types in this file end up here.
        /// </summary>
        [DelegateRequest(2, 77, VisitorRequest.Visit)]
        protected virtual void VisitStat(SparkStat node, TContext ctx)
        {
            // The cast to HvStat stops this method from calling itself. With the argument typed as
            // SparkStat, this.VisitStat would bind back to this method and recurse until the stack
            // overflows. An HvStat does not convert implicitly to SparkStat, so the call binds to
            // an overload taking HvStat.
            this.VisitStat((HvStat)node, ctx);
        }


        [DelegateRequest(2, 77, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStat(SparkStat node, TContext ctx)
        {
            // Same cast as in VisitStat; removing it would make this method call itself without
            // end.
            this.BeforeChildrenStat((HvStat)node, ctx);
        }


        [DelegateRequest(2, 77, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStat(SparkStat node, TContext ctx)
        {
            // Cast kept for the same reason, so after-children handling reaches the Hv statement
            // hook.
            this.AfterChildrenStat((HvStat)node, ctx);
        }


        [DelegateRequest(2, 77, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStat(SparkStat node, TContext ctx)
        {
            // Cast required; otherwise EnterNodeStat would resolve to this method again.
            this.EnterNodeStat((HvStat)node, ctx);
        }


        [DelegateRequest(2, 77, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStat(SparkStat node, TContext ctx)
        {
            // Cast required; otherwise ExitNodeStat would resolve to this method again.
            this.ExitNodeStat((HvStat)node, ctx);
        }


        
        
        /// <summary>
        /// Transform function expressions reuse the function-expression hooks. The cast to
        /// SqlFunctionExpr fixes the target to the overload for that type, so the result does not
        /// depend on any other FunctionExpr overloads that might also apply to the Spark type.
        /// </summary>
        [DelegateRequest(2, 78, VisitorRequest.Visit)]
        protected virtual void VisitTransformFunctionExpr(SparkTransformFunctionExpr node, TContext ctx)
        {
            // Because the argument is typed as SqlFunctionExpr, an override keyed on the Spark
            // type does not receive this call.
            this.VisitFunctionExpr((SqlFunctionExpr)node, ctx);
        }


        [DelegateRequest(2, 78, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTransformFunctionExpr(SparkTransformFunctionExpr node, TContext ctx)
        {
            // Same cast, so before-children handling matches that of any SQL function expression.
            this.BeforeChildrenFunctionExpr((SqlFunctionExpr)node, ctx);
        }


        [DelegateRequest(2, 78, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTransformFunctionExpr(SparkTransformFunctionExpr node, TContext ctx)
        {
            this.AfterChildrenFunctionExpr((SqlFunctionExpr)node, ctx);
        }


        [DelegateRequest(2, 78, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTransformFunctionExpr(SparkTransformFunctionExpr node, TContext ctx)
        {
            // Entry and exit go through the same SqlFunctionExpr-typed overloads as the other
            // three kinds.
            this.EnterNodeFunctionExpr((SqlFunctionExpr)node, ctx);
        }


        [DelegateRequest(2, 78, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTransformFunctionExpr(SparkTransformFunctionExpr node, TContext ctx)
        {
            this.ExitNodeFunctionExpr((SqlFunctionExpr)node, ctx);
        }


        
        
        /// <summary>
        /// USING nodes have no behavior of their own here; each of the five hooks passes the node
        /// to the Compound hook of the same kind.
        /// </summary>
        [DelegateRequest(2, 79, VisitorRequest.Visit)]
        protected virtual void VisitUsing(SparkUsing node, TContext ctx)
        {
            // No cast is needed because SparkUsing is not the parameter type of any Compound
            // overload declared in this file, so the call cannot recurse into these hooks.
            this.VisitCompound(node, ctx);
        }


        [DelegateRequest(2, 79, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsing(SparkUsing node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(2, 79, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsing(SparkUsing node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(2, 79, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsing(SparkUsing node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(2, 79, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsing(SparkUsing node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }


        
        
        /// <summary>
        /// Using-columns nodes are handled like any compound node, with the same five-way
        /// forwarding as SparkUsing.
        /// </summary>
        [DelegateRequest(2, 80, VisitorRequest.Visit)]
        protected virtual void VisitUsingColumns(SparkUsingColumns node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }


        [DelegateRequest(2, 80, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsingColumns(SparkUsingColumns node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(2, 80, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsingColumns(SparkUsingColumns node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(2, 80, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsingColumns(SparkUsingColumns node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(2, 80, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsingColumns(SparkUsingColumns node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }


        
        
        /// <summary>
        /// Using-command-or-script nodes also fall through to the Compound hooks, so an override of
        /// a Compound hook changes them together with the other USING forms.
        /// </summary>
        [DelegateRequest(2, 81, VisitorRequest.Visit)]
        protected virtual void VisitUsingCommandOrScript(SparkUsingCommandOrScript node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }


        [DelegateRequest(2, 81, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsingCommandOrScript(SparkUsingCommandOrScript node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(2, 81, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsingCommandOrScript(SparkUsingCommandOrScript node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(2, 81, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsingCommandOrScript(SparkUsingCommandOrScript node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(2, 81, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsingCommandOrScript(SparkUsingCommandOrScript node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }


        
        
        /// <summary>
        /// Z-order clauses are treated as plain compound nodes at every visitor point.
        /// </summary>
        [DelegateRequest(2, 82, VisitorRequest.Visit)]
        protected virtual void VisitZOrderClause(SparkZOrderClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }


        [DelegateRequest(2, 82, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenZOrderClause(SparkZOrderClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(2, 82, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenZOrderClause(SparkZOrderClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(2, 82, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeZOrderClause(SparkZOrderClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(2, 82, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeZOrderClause(SparkZOrderClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }


        
        
        /// <summary>
        /// Widget creation is handled as a statement: each hook passes the node to the Stat hook of
        /// the same kind, which may be the SparkStat overload above and from there the Hv statement
        /// hook.
        /// </summary>
        [DelegateRequest(2, 83, VisitorRequest.Visit)]
        protected virtual void VisitCreateWidget(SparkCreateWidget node, TContext ctx)
        {
            // An override of VisitStat for SparkStat would also run here if this call binds to
            // that overload.
            this.VisitStat(node, ctx);
        }


        [DelegateRequest(2, 83, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateWidget(SparkCreateWidget node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }


        [DelegateRequest(2, 83, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateWidget(SparkCreateWidget node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }


        [DelegateRequest(2, 83, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateWidget(SparkCreateWidget node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }


        [DelegateRequest(2, 83, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateWidget(SparkCreateWidget node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }


        
        
        /// <summary>
        /// Widget removal mirrors widget creation and forwards to the same Stat hooks.
        /// </summary>
        [DelegateRequest(2, 84, VisitorRequest.Visit)]
        protected virtual void VisitRemoveWidget(SparkRemoveWidget node, TContext ctx)
        {
            this.VisitStat(node, ctx);
        }


        [DelegateRequest(2, 84, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRemoveWidget(SparkRemoveWidget node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }


        [DelegateRequest(2, 84, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRemoveWidget(SparkRemoveWidget node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }


        [DelegateRequest(2, 84, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRemoveWidget(SparkRemoveWidget node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }


        [DelegateRequest(2, 84, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRemoveWidget(SparkRemoveWidget node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }


        
        
        /// <summary>
        /// Drop actions are forwarded to the Compound hooks for all five visitor points.
        /// </summary>
        [DelegateRequest(2, 101, VisitorRequest.Visit)]
        protected virtual void VisitDropAction(SparkDropAction node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }


        [DelegateRequest(2, 101, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropAction(SparkDropAction node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(2, 101, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropAction(SparkDropAction node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(2, 101, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropAction(SparkDropAction node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(2, 101, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropAction(SparkDropAction node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }


        
        
        /// <summary>
        /// Spark atoms bridge to the Hv atom hooks, using the same cast pattern as the SparkStat
        /// hooks.
        /// </summary>
        [DelegateRequest(2, 102, VisitorRequest.Visit)]
        protected virtual void VisitAtom(SparkAtom node, TContext ctx)
        {
            // Without the cast to HvAtom, the argument would be typed SparkAtom, this.VisitAtom
            // would bind back to this method, and it would recurse until the stack overflows.
            this.VisitAtom((HvAtom)node, ctx);
        }


        [DelegateRequest(2, 102, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(SparkAtom node, TContext ctx)
        {
            // Cast required for the same reason; the before-children call must reach the HvAtom
            // overload.
            this.BeforeChildrenAtom((HvAtom)node, ctx);
        }


        [DelegateRequest(2, 102, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(SparkAtom node, TContext ctx)
        {
            this.AfterChildrenAtom((HvAtom)node, ctx);
        }


        [DelegateRequest(2, 102, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(SparkAtom node, TContext ctx)
        {
            this.EnterNodeAtom((HvAtom)node, ctx);
        }


        [DelegateRequest(2, 102, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(SparkAtom node, TContext ctx)
        {
            this.ExitNodeAtom((HvAtom)node, ctx);
        }


        
        
        /// <summary>
        /// Spark expressions bridge to the SQL expression hooks. Other Spark expression types in
        /// this file reach these methods through overload resolution.
        /// </summary>
        [DelegateRequest(2, 103, VisitorRequest.Visit)]
        protected virtual void VisitExpr(SparkExpr node, TContext ctx)
        {
            // The cast to SqlExpr prevents self-recursion, because an argument typed SparkExpr
            // would bind this call back to this method.
            this.VisitExpr((SqlExpr)node, ctx);
        }


        [DelegateRequest(2, 103, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExpr(SparkExpr node, TContext ctx)
        {
            // Same cast, so before-children handling ends at the SqlExpr hook.
            this.BeforeChildrenExpr((SqlExpr)node, ctx);
        }


        [DelegateRequest(2, 103, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExpr(SparkExpr node, TContext ctx)
        {
            this.AfterChildrenExpr((SqlExpr)node, ctx);
        }


        [DelegateRequest(2, 103, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExpr(SparkExpr node, TContext ctx)
        {
            this.EnterNodeExpr((SqlExpr)node, ctx);
        }


        [DelegateRequest(2, 103, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExpr(SparkExpr node, TContext ctx)
        {
            this.ExitNodeExpr((SqlExpr)node, ctx);
        }


        
        
        /// <summary>
        /// Example for the enter point: entering a SparkCalculationOperationBase calls
        /// EnterNodeBinaryOperationBase. If the node is a SparkBinaryOperationBase, that binds to
        /// the hook below, which calls EnterNodeExpr, reaching the SparkExpr hook when the type
        /// converts to SparkExpr. That hook then casts and calls the SqlExpr overload, so an
        /// override at any of these three levels affects calculation operations.
        /// </summary>
        [DelegateRequest(2, 104, VisitorRequest.Visit)]
        protected virtual void VisitCalculationOperationBase(SparkCalculationOperationBase node, TContext ctx)
        {
            // No cast, so overload resolution picks the most specific VisitBinaryOperationBase for
            // this node's static type.
            this.VisitBinaryOperationBase(node, ctx);
        }


        [DelegateRequest(2, 104, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCalculationOperationBase(SparkCalculationOperationBase node, TContext ctx)
        {
            this.BeforeChildrenBinaryOperationBase(node, ctx);
        }


        [DelegateRequest(2, 104, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCalculationOperationBase(SparkCalculationOperationBase node, TContext ctx)
        {
            this.AfterChildrenBinaryOperationBase(node, ctx);
        }


        [DelegateRequest(2, 104, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCalculationOperationBase(SparkCalculationOperationBase node, TContext ctx)
        {
            this.EnterNodeBinaryOperationBase(node, ctx);
        }


        [DelegateRequest(2, 104, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCalculationOperationBase(SparkCalculationOperationBase node, TContext ctx)
        {
            this.ExitNodeBinaryOperationBase(node, ctx);
        }


        
        
        /// <summary>
        /// Binary operations are handled as expressions at every visitor point; they are the middle
        /// step of the chain that starts at the calculation-operation hooks.
        /// </summary>
        [DelegateRequest(2, 105, VisitorRequest.Visit)]
        protected virtual void VisitBinaryOperationBase(SparkBinaryOperationBase node, TContext ctx)
        {
            // Passes the node uncast so that a SparkExpr override, if that overload is the one
            // chosen, sees binary operations too.
            this.VisitExpr(node, ctx);
        }


        [DelegateRequest(2, 105, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBinaryOperationBase(SparkBinaryOperationBase node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }


        [DelegateRequest(2, 105, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBinaryOperationBase(SparkBinaryOperationBase node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }


        [DelegateRequest(2, 105, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBinaryOperationBase(SparkBinaryOperationBase node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }


        [DelegateRequest(2, 105, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBinaryOperationBase(SparkBinaryOperationBase node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }


        
        
        /// <summary>
        /// Select body clauses bridge to the SQL select-body-clause hooks. This file declares four
        /// hook kinds for them (Visit, BeforeChildren, AfterChildren and EnterNode), and no
        /// ExitNode hook.
        /// </summary>
        [DelegateRequest(2, 106, VisitorRequest.Visit)]
        protected virtual void VisitSelectBodyClause(SparkSelectBodyClause node, TContext ctx)
        {
            // The cast to SqlSelectBodyClause makes the call bind to the SQL overload rather than
            // back to this method, which would recurse without end.
            this.VisitSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }


        [DelegateRequest(2, 106, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSelectBodyClause(SparkSelectBodyClause node, TContext ctx)
        {
            // Same cast, so before-children handling reaches the SqlSelectBodyClause hook.
            this.BeforeChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }


        [DelegateRequest(2, 106, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSelectBodyClause(SparkSelectBodyClause node, TContext ctx)
        {
            this.AfterChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }


        [DelegateRequest(2, 106, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSelectBodyClause(SparkSelectBodyClause node, TContext ctx)
        {
            // Same cast on entry; the argument typed as SqlSelectBodyClause keeps the call from
            // binding to this SparkSelectBodyClause overload.
            this.EnterNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }
    }


}
