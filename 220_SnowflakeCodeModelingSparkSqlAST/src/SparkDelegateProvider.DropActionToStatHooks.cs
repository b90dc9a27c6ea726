namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Base class for delegate provider.
    /// </summary>
    /// <typeparam name="TContext">The type of the context.</typeparam>
    public abstract partial class SparkDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region Action Visit Methods
        #region Exit Node
        /// <summary>
        /// Delegate for Exit a node of type <see cref="SparkDropAction"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 99, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropAction(SparkDropAction node, TContext ctx)
        {
            // SparkDropAction is handed to the SparkCompound exit handler, not to a base SQL
            // handler. Without a cast, overload resolution picks that handler, so an override of
            // ExitNodeCompound(SparkCompound) also runs when a drop action is exited.
            this.ExitNodeCompound(node, ctx);
        }

        #endregion
        #endregion
        #region Atom Visit Methods

        #region Visit a node
        /// <summary>
        /// Delegate for Visiting a node of type <see cref="SparkAtom"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 100, VisitorRequest.Visit)]
        protected virtual void VisitAtom(SparkAtom node, TContext ctx)
        {
            // The cast to SqlAtom is what sends the call to the base SQL overload. Without it,
            // overload resolution would pick this same method again and it would recurse until the
            // stack overflows. The same holds for every other cast to a base SQL type below.
            this.VisitAtom((SqlAtom)node, ctx);
        }
        #endregion

        #region Postvisit methods
        /// <summary>
        /// Delegate Before-Children of a node of type <see cref="SparkAtom"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 100, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(SparkAtom node, TContext ctx)
        {
            // The cast chooses the base SQL before-children handler. Removing it turns this call
            // into unbounded self-recursion.
            this.BeforeChildrenAtom((SqlAtom)node, ctx);
        }
        /// <summary>
        /// Delegate After-Children of a node of type <see cref="SparkAtom"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 100, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(SparkAtom node, TContext ctx)
        {
            // The cast chooses the base SQL after-children handler, so that the generic SQL
            // behavior runs once all children of the atom have been visited.
            this.AfterChildrenAtom((SqlAtom)node, ctx);
        }
        #endregion

        #region Contains-children methods
        /// <summary>
        /// Delegate Enter a node of type <see cref="SparkAtom"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 100, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(SparkAtom node, TContext ctx)
        {
            // The cast chooses the base SQL enter handler. An override here that does not call
            // base skips the generic enter logic for every Spark atom.
            this.EnterNodeAtom((SqlAtom)node, ctx);
        }

        /// <summary>
        /// Delegate for Exit a node of type <see cref="SparkAtom"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 100, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(SparkAtom node, TContext ctx)
        {
            // The exit step goes to the base SQL exit handler. The five steps of an atom stay
            // matched one to one with the five base SQL steps.
            this.ExitNodeAtom((SqlAtom)node, ctx);
        }

        #endregion
        #endregion

        #region Expr Visit Methods

        #region Visit a node
        /// <summary>
        /// Delegate for Visiting a node of type <see cref="SparkExpr"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 101, VisitorRequest.Visit)]
        protected virtual void VisitExpr(SparkExpr node, TContext ctx)
        {
            // The cast to SqlExpr selects the base SQL visit overload. The binary operation
            // handlers below also end up here, so changing this method changes them too.
            this.VisitExpr((SqlExpr)node, ctx);
        }
        #endregion

        #region Postvisit methods
        /// <summary>
        /// Delegate Before-Children of a node of type <see cref="SparkExpr"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 101, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExpr(SparkExpr node, TContext ctx)
        {
            // The cast to SqlExpr is required, because without it this call would resolve back to
            // this method.
            this.BeforeChildrenExpr((SqlExpr)node, ctx);
        }
        /// <summary>
        /// Delegate After-Children of a node of type <see cref="SparkExpr"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 101, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExpr(SparkExpr node, TContext ctx)
        {
            // The after-children step is forwarded to the base SQL expression handler. Binary
            // operation handlers also reach the base SQL handler by their own cast.
            this.AfterChildrenExpr((SqlExpr)node, ctx);
        }
        #endregion

        #region Contains-children methods
        /// <summary>
        /// Delegate Enter a node of type <see cref="SparkExpr"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 101, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExpr(SparkExpr node, TContext ctx)
        {
            // The cast to SqlExpr is what avoids self-recursion. Binary operation enter handlers
            // go straight to the SqlExpr overload and do not pass through this method.
            this.EnterNodeExpr((SqlExpr)node, ctx);
        }

        /// <summary>
        /// Delegate for Exit a node of type <see cref="SparkExpr"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 101, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExpr(SparkExpr node, TContext ctx)
        {
            // The exit step is forwarded to the base SQL exit handler for expressions.
            this.ExitNodeExpr((SqlExpr)node, ctx);
        }

        #endregion
        #endregion

        #region Binary Operation Visit Methods

        #region Visit a node
        /// <summary>
        /// Delegate for Visiting a node of type <see cref="SparkCalculationOperationBase"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 102, VisitorRequest.Visit)]
        protected virtual void VisitCalculationOperationBase(SparkCalculationOperationBase node, TContext ctx)
        {
            // No cast is used here. Overload resolution therefore picks
            // VisitBinaryOperationBase(SparkBinaryOperationBase), so calculation operations pass
            // through the Spark binary operation handlers before they reach SqlExpr. The chain is
            // calculation operation, then binary operation, then SqlExpr, and an override at
            // either Spark level affects calculation operations.
            this.VisitBinaryOperationBase(node, ctx);
        }
        #endregion

        #region Postvisit methods
        /// <summary>
        /// Delegate Before-Children of a node of type <see cref="SparkCalculationOperationBase"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 102, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCalculationOperationBase(SparkCalculationOperationBase node, TContext ctx)
        {
            // The call goes through the Spark binary operation before-children handler and does
            // not go straight to SqlExpr. An override of the binary handler therefore also applies
            // here.
            this.BeforeChildrenBinaryOperationBase(node, ctx);
        }
        /// <summary>
        /// Delegate After-Children of a node of type <see cref="SparkCalculationOperationBase"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 102, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCalculationOperationBase(SparkCalculationOperationBase node, TContext ctx)
        {
            // Calculation operations share the after-children logic of binary operations, because
            // the call resolves to the SparkBinaryOperationBase overload.
            this.AfterChildrenBinaryOperationBase(node, ctx);
        }
        #endregion

        #region Contains-children methods
        /// <summary>
        /// Delegate Enter a node of type <see cref="SparkCalculationOperationBase"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 102, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCalculationOperationBase(SparkCalculationOperationBase node, TContext ctx)
        {
            // The call resolves to the SparkBinaryOperationBase overload, so entering a
            // calculation operation runs the binary operation enter logic first.
            this.EnterNodeBinaryOperationBase(node, ctx);
        }

        /// <summary>
        /// Delegate for Exit a node of type <see cref="SparkCalculationOperationBase"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 102, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCalculationOperationBase(SparkCalculationOperationBase node, TContext ctx)
        {
            // The exit step is chained through the binary operation exit handler and then reaches
            // SqlExpr.
            this.ExitNodeBinaryOperationBase(node, ctx);
        }

        #endregion
        #endregion

        #region Binary Operation Visit Methods

        #region Visit a node
        /// <summary>
        /// Delegate for Visiting a node of type <see cref="SparkBinaryOperationBase"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 103, VisitorRequest.Visit)]
        protected virtual void VisitBinaryOperationBase(SparkBinaryOperationBase node, TContext ctx)
        {
            // The cast goes to SqlExpr and not to a base SQL binary operation type, so binary
            // operations get the generic expression handling. This call does not pass through the
            // Spark VisitExpr(SparkExpr) handler, and an override of that handler does not apply
            // to binary or calculation operations.
            this.VisitExpr((SqlExpr)node, ctx);
        }
        #endregion

        #region Postvisit methods
        /// <summary>
        /// Delegate Before-Children of a node of type <see cref="SparkBinaryOperationBase"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 103, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBinaryOperationBase(SparkBinaryOperationBase node, TContext ctx)
        {
            // The cast to SqlExpr skips BeforeChildrenExpr(SparkExpr), as noted on the visit step.
            this.BeforeChildrenExpr((SqlExpr)node, ctx);
        }
        /// <summary>
        /// Delegate After-Children of a node of type <see cref="SparkBinaryOperationBase"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 103, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBinaryOperationBase(SparkBinaryOperationBase node, TContext ctx)
        {
            // The cast to SqlExpr skips the Spark expression handler, and the call goes straight
            // to the base SQL one.
            this.AfterChildrenExpr((SqlExpr)node, ctx);
        }
        #endregion

        #region Contains-children methods
        /// <summary>
        /// Delegate Enter a node of type <see cref="SparkBinaryOperationBase"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 103, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBinaryOperationBase(SparkBinaryOperationBase node, TContext ctx)
        {
            // The cast to SqlExpr goes straight to the base SQL enter handler.
            this.EnterNodeExpr((SqlExpr)node, ctx);
        }

        /// <summary>
        /// Delegate for Exit a node of type <see cref="SparkBinaryOperationBase"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 103, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBinaryOperationBase(SparkBinaryOperationBase node, TContext ctx)
        {
            // The cast to SqlExpr goes straight to the base SQL exit handler.
            this.ExitNodeExpr((SqlExpr)node, ctx);
        }

        #endregion
        #endregion

        #region Compound Visit Methods

        #region Visit a node
        /// <summary>
        /// Delegate for Visiting a node of type <see cref="SparkPivotColumnList"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 104, VisitorRequest.Visit)]
        protected virtual void VisitPivotColumnList(SparkPivotColumnList node, TContext ctx)
        {
            // The cast to SparkCompound routes the pivot column list through the Spark compound
            // handlers before it reaches SqlCompound. An override of VisitCompound(SparkCompound)
            // therefore also covers pivot column lists.
            this.VisitCompound((SparkCompound)node, ctx);
        }
        #endregion

        #region Postvisit methods
        /// <summary>
        /// Delegate Before-Children of a node of type <see cref="SparkPivotColumnList"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 104, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPivotColumnList(SparkPivotColumnList node, TContext ctx)
        {
            // The call goes through the SparkCompound before-children handler, which in turn
            // reaches SqlCompound.
            this.BeforeChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Delegate After-Children of a node of type <see cref="SparkPivotColumnList"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 104, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPivotColumnList(SparkPivotColumnList node, TContext ctx)
        {
            // The call goes through the SparkCompound after-children handler.
            this.AfterChildrenCompound(node, ctx);
        }
        #endregion

        #region Contains-children methods
        /// <summary>
        /// Delegate Enter a node of type <see cref="SparkPivotColumnList"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 104, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePivotColumnList(SparkPivotColumnList node, TContext ctx)
        {
            // The call goes through the SparkCompound enter handler.
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Delegate for Exit a node of type <see cref="SparkPivotColumnList"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 104, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePivotColumnList(SparkPivotColumnList node, TContext ctx)
        {
            // The call goes through the SparkCompound exit handler.
            this.ExitNodeCompound(node, ctx);
        }

        #endregion
        #endregion

        #region Select body clause Visit Methods

        #region Visit a node
        /// <summary>
        /// Delegate for Visiting a node of type <see cref="SparkSelectBodyClause"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 105, VisitorRequest.Visit)]
        protected virtual void VisitSelectBodyClause(SparkSelectBodyClause node, TContext ctx)
        {
            // The cast to SqlSelectBodyClause selects the base SQL overload, which prevents
            // recursion into this method.
            this.VisitSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }
        #endregion

        #region Postvisit methods
        /// <summary>
        /// Delegate Before-Children of a node of type <see cref="SparkSelectBodyClause"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 105, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSelectBodyClause(SparkSelectBodyClause node, TContext ctx)
        {
            // The cast selects the base SQL before-children handler for select body clauses.
            this.BeforeChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }
        /// <summary>
        /// Delegate After-Children of a node of type <see cref="SparkSelectBodyClause"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 105, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSelectBodyClause(SparkSelectBodyClause node, TContext ctx)
        {
            // The cast selects the base SQL after-children handler.
            this.AfterChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }
        #endregion

        #region Contains-children methods
        /// <summary>
        /// Delegate Enter a node of type <see cref="SparkSelectBodyClause"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 105, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSelectBodyClause(SparkSelectBodyClause node, TContext ctx)
        {
            // The cast selects the base SQL enter handler.
            this.EnterNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }

        /// <summary>
        /// Delegate for Exit a node of type <see cref="SparkSelectBodyClause"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 105, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSelectBodyClause(SparkSelectBodyClause node, TContext ctx)
        {
            // The cast selects the base SQL exit handler.
            this.ExitNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }

        #endregion
        #endregion

        #region Compound Visit Methods

        #region Visit a node
        /// <summary>
        /// Delegate for Visiting a node of type <see cref="SparkCompound"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 106, VisitorRequest.Visit)]
        protected virtual void VisitCompound(SparkCompound node, TContext ctx)
        {
            // This is the shared point for Spark compounds. Pivot column lists, set items and drop
            // actions are forwarded here, and the cast to SqlCompound then hands the call to the
            // base SQL handler.
            this.VisitCompound((SqlCompound)node, ctx);
        }
        #endregion

        #region Postvisit methods
        /// <summary>
        /// Delegate Before-Children of a node of type <see cref="SparkCompound"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 106, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(SparkCompound node, TContext ctx)
        {
            // The cast to SqlCompound is needed. Without it this call would resolve to this method
            // and recurse.
            this.BeforeChildrenCompound((SqlCompound)node, ctx);
        }
        /// <summary>
        /// Delegate After-Children of a node of type <see cref="SparkCompound"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 106, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(SparkCompound node, TContext ctx)
        {
            // The cast to SqlCompound selects the base SQL after-children handler.
            this.AfterChildrenCompound((SqlCompound)node, ctx);
        }
        #endregion

        #region Contains-children methods
        /// <summary>
        /// Delegate Enter a node of type <see cref="SparkCompound"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 106, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(SparkCompound node, TContext ctx)
        {
            // The cast to SqlCompound selects the base SQL enter handler.
            this.EnterNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Delegate for Exit a node of type <see cref="SparkCompound"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 106, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(SparkCompound node, TContext ctx)
        {
            // Drop actions, pivot column lists and set items all reach this exit handler, which
            // forwards to SqlCompound.
            this.ExitNodeCompound((SqlCompound)node, ctx);
        }

        #endregion
        #endregion
        #region Alter Column Action Visit Methods

        #region Visit a node
        /// <summary>
        /// Delegate for Visiting a node of type <see cref="SparkPositionIdentifier"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 107, VisitorRequest.Visit)]
        protected virtual void VisitPositionIdentifier(SparkPositionIdentifier node, TContext ctx)
        {
            // A position identifier is treated as an alter column action. The cast selects the
            // base SQL alter column action handler, so no Spark-level alter column step runs in
            // between.
            this.VisitAlterColumnAction((SqlAlterColumnAction)node, ctx);
        }
        #endregion

        #region Postvisit methods
        /// <summary>
        /// Delegate Before-Children of a node of type <see cref="SparkPositionIdentifier"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 107, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPositionIdentifier(SparkPositionIdentifier node, TContext ctx)
        {
            // The cast selects the base SQL alter column action before-children handler.
            this.BeforeChildrenAlterColumnAction((SqlAlterColumnAction)node, ctx);
        }
        /// <summary>
        /// Delegate After-Children of a node of type <see cref="SparkPositionIdentifier"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 107, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPositionIdentifier(SparkPositionIdentifier node, TContext ctx)
        {
            // The cast selects the base SQL alter column action after-children handler.
            this.AfterChildrenAlterColumnAction((SqlAlterColumnAction)node, ctx);
        }
        #endregion

        #region Contains-children methods
        /// <summary>
        /// Delegate Enter a node of type <see cref="SparkPositionIdentifier"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 107, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePositionIdentifier(SparkPositionIdentifier node, TContext ctx)
        {
            // The cast selects the base SQL alter column action enter handler.
            this.EnterNodeAlterColumnAction((SqlAlterColumnAction)node, ctx);
        }

        /// <summary>
        /// Delegate for Exit a node of type <see cref="SparkPositionIdentifier"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 107, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePositionIdentifier(SparkPositionIdentifier node, TContext ctx)
        {
            // The cast selects the base SQL alter column action exit handler.
            this.ExitNodeAlterColumnAction((SqlAlterColumnAction)node, ctx);
        }

        #endregion
        #endregion
        #region Compound Visit Methods

        #region Visit a node
        /// <summary>
        /// Delegate for Visiting a node of type <see cref="SparkSetItem"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 108, VisitorRequest.Visit)]
        protected virtual void VisitSetItem(SparkSetItem node, TContext ctx)
        {
            // A set item is routed through the Spark compound handlers in the same way as a pivot
            // column list.
            this.VisitCompound(node, ctx);
        }
        #endregion

        #region Postvisit methods
        /// <summary>
        /// Delegate Before-Children of a node of type <see cref="SparkSetItem"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 108, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetItem(SparkSetItem node, TContext ctx)
        {
            // The call goes through the SparkCompound before-children handler.
            this.BeforeChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Delegate After-Children of a node of type <see cref="SparkSetItem"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 108, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetItem(SparkSetItem node, TContext ctx)
        {
            // The call goes through the SparkCompound after-children handler.
            this.AfterChildrenCompound(node, ctx);
        }
        #endregion

        #region Contains-children methods
        /// <summary>
        /// Delegate Enter a node of type <see cref="SparkSetItem"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 108, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetItem(SparkSetItem node, TContext ctx)
        {
            // The call goes through the SparkCompound enter handler.
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Delegate for Exit a node of type <see cref="SparkSetItem"/>
        /// </summary>
        /// <param name="node">The node to visit.</param
        /// <param name="ctx">The context to use.</param
        [DelegateRequest(1, 108, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetItem(SparkSetItem node, TContext ctx)
        {
            // The call goes through the SparkCompound exit handler.
            this.ExitNodeCompound(node, ctx);
        }

        #endregion
        #endregion
        #region Stat Visit Methods

        #region Visit a node
        /// <summary>
        /// Delegate for Visiting a node of type <see cref="SparkStat"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 109, VisitorRequest.Visit)]
        protected virtual void VisitStat(SparkStat node, TContext ctx)
        {
            // The cast to SqlStat selects the base SQL statement overload, which avoids
            // self-recursion.
            this.VisitStat((SqlStat)node, ctx);
        }
        #endregion

        #region Postvisit methods
        /// <summary>
        /// Delegate Before-Children of a node of type <see cref="SparkStat"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 109, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStat(SparkStat node, TContext ctx)
        {
            // The cast selects the base SQL before-children handler for statements.
            this.BeforeChildrenStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Delegate After-Children of a node of type <see cref="SparkStat"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 109, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStat(SparkStat node, TContext ctx)
        {
            // The cast selects the base SQL after-children handler for statements.
            this.AfterChildrenStat((SqlStat)node, ctx);
        }
        #endregion

        #region Contains-children methods
        /// <summary>
        /// Delegate Enter a node of type <see cref="SparkStat"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 109, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStat(SparkStat node, TContext ctx)
        {
            // The cast selects the base SQL enter handler for statements.
            this.EnterNodeStat((SqlStat)node, ctx);
        }

        /// <summary>
        /// Delegate for Exit a node of type <see cref="SparkStat"/>
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="ctx">The context to use.</param>
        [DelegateRequest(1, 109, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStat(SparkStat node, TContext ctx)
        {
            // The cast selects the base SQL exit handler for statements.
            this.ExitNodeStat((SqlStat)node, ctx);
        }

        #endregion
        #endregion
    }
}
