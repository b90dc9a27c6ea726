/*
 * Routes each DB2-specific syntax tree node type in this group to the handlers of a more general
 * node category. Import option nodes go to the importing option handlers, clause and column-list
 * nodes to the compound handlers, and merge and lateral nodes to their ANSI SQL counterparts. Each
 * node type gets protected virtual methods, one per VisitorRequest phase, tagged with a
 * DelegateRequest attribute. The first two attribute arguments are shared by all of one type's
 * methods, and the third names the phase. Every method forwards the node and the caller's context
 * unchanged, so this part holds no state of its own. Overriding one method changes handling for
 * that node type and phase only.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;

using Miberia.AnsiSql.AST;

using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;

namespace Miberia.DB2.Sql.Ast
{
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext> 
    {
        #region Include Columns

        /// <summary>
        /// Db2IncludeColumns goes to the compound handlers, so before its children it gets whatever
        /// a generic compound node gets. ctx is passed through untouched, so state the base
        /// handlers gather stays shared with the rest of the traversal.
        /// </summary>
        [DelegateRequest(1, 235, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIncludeColumns(Db2IncludeColumns node, TContext ctx)
            => BeforeChildrenCompound(node, ctx); 

        /// <summary>
        /// Matches the before-children forward above. A subclass that needs work bracketing the
        /// children should override both, since each forwards to the paired base handler.
        /// </summary>
        [DelegateRequest(1, 235, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIncludeColumns(Db2IncludeColumns node, TContext ctx)
            => AfterChildrenCompound(node, ctx); 

        /// <summary>
        /// The phase in the attribute must match the base handler called; pairing EnterNode with an
        /// exit handler would run exit logic when the node is entered.
        /// </summary>
        [DelegateRequest(1, 235, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIncludeColumns(Db2IncludeColumns node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// Like every forward here, it returns nothing and adds no checks, so null handling is
        /// whatever ExitNodeCompound does.
        /// </summary>
        [DelegateRequest(1, 235, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIncludeColumns(Db2IncludeColumns node, TContext ctx)
            => ExitNodeCompound(node, ctx);

        #endregion

        #region Include Header Column Names Option

        /// <summary>
        /// The header column names option is handed to the importing option handler without a cast,
        /// which compiles only because the node converts implicitly to that handler's parameter
        /// type.
        /// </summary>
        [DelegateRequest(1, 236, VisitorRequest.Visit)]
        protected virtual void VisitIncludeHeaderColumnNamesOption(Db2IncludeHeaderColumnNamesOption node, TContext ctx)
            => VisitImportingOption(node, ctx); 

        /// <summary>
        /// Each phase of this option forwards to the same-phase importing option handler, so the
        /// option behaves as a plain importing option at every step.
        /// </summary>
        [DelegateRequest(1, 236, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIncludeHeaderColumnNamesOption(Db2IncludeHeaderColumnNamesOption node, TContext ctx)
            => BeforeChildrenImportingOption(node, ctx); 

        [DelegateRequest(1, 236, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIncludeHeaderColumnNamesOption(Db2IncludeHeaderColumnNamesOption node, TContext ctx)
            => AfterChildrenImportingOption(node, ctx); 

        [DelegateRequest(1, 236, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIncludeHeaderColumnNamesOption(Db2IncludeHeaderColumnNamesOption node, TContext ctx)
            => EnterNodeImportingOption(node, ctx);

        /// <summary>
        /// Overriding only this method leaves the other four phases of the option on the general
        /// importing option path.
        /// </summary>
        [DelegateRequest(1, 236, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIncludeHeaderColumnNamesOption(Db2IncludeHeaderColumnNamesOption node, TContext ctx)
            => ExitNodeImportingOption(node, ctx);

        #endregion

        #region Include Hidden Option

        /// <summary>
        /// The hidden option is routed exactly like the header option above. Only the node
        /// parameter type and the second attribute argument differ from that block.
        /// </summary>
        [DelegateRequest(1, 237, VisitorRequest.Visit)]
        protected virtual void VisitIncludeHiddenOption(Db2IncludeHiddenOption node, TContext ctx)
            => VisitImportingOption(node, ctx); 

        [DelegateRequest(1, 237, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIncludeHiddenOption(Db2IncludeHiddenOption node, TContext ctx)
            => BeforeChildrenImportingOption(node, ctx); 

        /// <summary>
        /// After-children work for the hidden option is the generic importing option work.
        /// </summary>
        [DelegateRequest(1, 237, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIncludeHiddenOption(Db2IncludeHiddenOption node, TContext ctx)
            => AfterChildrenImportingOption(node, ctx); 

        [DelegateRequest(1, 237, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIncludeHiddenOption(Db2IncludeHiddenOption node, TContext ctx)
            => EnterNodeImportingOption(node, ctx);

        [DelegateRequest(1, 237, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIncludeHiddenOption(Db2IncludeHiddenOption node, TContext ctx)
            => ExitNodeImportingOption(node, ctx);

        #endregion

        #region Include Long Var Columns

        /// <summary>
        /// Long var columns use the compound handlers, and the Visit phase goes to VisitCompound.
        /// </summary>
        [DelegateRequest(1, 238, VisitorRequest.Visit)]
        protected virtual void VisitIncludeLongVarColumns(Db2IncludeLongVarColumns node, TContext ctx)
            => VisitCompound(node, ctx); 

        /// <summary>
        /// Forwarding to BeforeChildrenCompound keeps this node's child handling identical to any
        /// other compound node's.
        /// </summary>
        [DelegateRequest(1, 238, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIncludeLongVarColumns(Db2IncludeLongVarColumns node, TContext ctx)
            => BeforeChildrenCompound(node, ctx); 

        [DelegateRequest(1, 238, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIncludeLongVarColumns(Db2IncludeLongVarColumns node, TContext ctx)
            => AfterChildrenCompound(node, ctx); 

        [DelegateRequest(1, 238, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIncludeLongVarColumns(Db2IncludeLongVarColumns node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit for long var columns reuses the compound exit handler unchanged.
        /// </summary>
        [DelegateRequest(1, 238, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIncludeLongVarColumns(Db2IncludeLongVarColumns node, TContext ctx)
            => ExitNodeCompound(node, ctx);

        #endregion

        #region Input Sequence

        /// <summary>
        /// The input sequence node is handled exactly as an order-by value node would be in each
        /// phase. Code written against the order-by value handlers sees it with no extra case.
        /// </summary>
        [DelegateRequest(1, 239, VisitorRequest.Visit)]
        protected virtual void VisitInputSequence(Db2InputSequence node, TContext ctx)
            => VisitOrderByValue(node, ctx); 

        /// <summary>
        /// The node converts implicitly to the order-by value parameter, so no cast is written.
        /// </summary>
        [DelegateRequest(1, 239, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInputSequence(Db2InputSequence node, TContext ctx)
            => BeforeChildrenOrderByValue(node, ctx); 

        [DelegateRequest(1, 239, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInputSequence(Db2InputSequence node, TContext ctx)
            => AfterChildrenOrderByValue(node, ctx); 

        [DelegateRequest(1, 239, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInputSequence(Db2InputSequence node, TContext ctx)
            => EnterNodeOrderByValue(node, ctx);

        /// <summary>
        /// A subclass customizing input sequence exit must override this method. Overriding
        /// ExitNodeOrderByValue would also change every other order-by value node.
        /// </summary>
        [DelegateRequest(1, 239, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInputSequence(Db2InputSequence node, TContext ctx)
            => ExitNodeOrderByValue(node, ctx);

        #endregion

        #region Lateral Table Factor

        /// <summary>
        /// The cast to SqlLateralTableFactor makes the call bind to the overload taking the ANSI
        /// SQL type. Without it, overload resolution would prefer this method's more specific
        /// Db2LateralTableFactor parameter, and the call would recurse until the stack overflows.
        /// </summary>
        [DelegateRequest(1, 240, VisitorRequest.Visit)]
        protected virtual void VisitLateralTableFactor(Db2LateralTableFactor node, TContext ctx)
            => VisitLateralTableFactor((SqlLateralTableFactor)node, ctx); 

        /// <summary>
        /// The same cast is needed here because the target shares this method's name.
        /// </summary>
        [DelegateRequest(1, 240, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLateralTableFactor(Db2LateralTableFactor node, TContext ctx)
            => BeforeChildrenLateralTableFactor((SqlLateralTableFactor)node, ctx); 

        /// <summary>
        /// As above, removing the cast turns this forward into a self-call.
        /// </summary>
        [DelegateRequest(1, 240, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLateralTableFactor(Db2LateralTableFactor node, TContext ctx)
            => AfterChildrenLateralTableFactor((SqlLateralTableFactor)node, ctx); 

        /// <summary>
        /// Enter for the lateral table factor reaches the ANSI SQL enter handler only through the
        /// cast.
        /// </summary>
        [DelegateRequest(1, 240, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLateralTableFactor(Db2LateralTableFactor node, TContext ctx)
            => EnterNodeLateralTableFactor((SqlLateralTableFactor)node, ctx);

        /// <summary>
        /// The exit forward also needs the cast to avoid binding to itself.
        /// </summary>
        [DelegateRequest(1, 240, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLateralTableFactor(Db2LateralTableFactor node, TContext ctx)
            => ExitNodeLateralTableFactor((SqlLateralTableFactor)node, ctx);

        #endregion

        #region Lf In String Option

        /// <summary>
        /// The line-feed-in-string option is another importing option; all five phases forward to
        /// the matching importing option handler.
        /// </summary>
        [DelegateRequest(1, 241, VisitorRequest.Visit)]
        protected virtual void VisitLfInStringOption(Db2LfInStringOption node, TContext ctx)
            => VisitImportingOption(node, ctx); 

        [DelegateRequest(1, 241, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLfInStringOption(Db2LfInStringOption node, TContext ctx)
            => BeforeChildrenImportingOption(node, ctx); 

        /// <summary>
        /// After-children handling for this option is shared with every other importing option
        /// routed here.
        /// </summary>
        [DelegateRequest(1, 241, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLfInStringOption(Db2LfInStringOption node, TContext ctx)
            => AfterChildrenImportingOption(node, ctx); 

        [DelegateRequest(1, 241, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLfInStringOption(Db2LfInStringOption node, TContext ctx)
            => EnterNodeImportingOption(node, ctx);

        [DelegateRequest(1, 241, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLfInStringOption(Db2LfInStringOption node, TContext ctx)
            => ExitNodeImportingOption(node, ctx);

        #endregion

        #region Lock Request Clause

        /// <summary>
        /// The lock request clause is treated as a generic compound node, so its children are
        /// walked by the compound path.
        /// </summary>
        [DelegateRequest(1, 242, VisitorRequest.Visit)]
        protected virtual void VisitLockRequestClause(Db2LockRequestClause node, TContext ctx)
            => VisitCompound(node, ctx); 

        [DelegateRequest(1, 242, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLockRequestClause(Db2LockRequestClause node, TContext ctx)
            => BeforeChildrenCompound(node, ctx); 

        [DelegateRequest(1, 242, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLockRequestClause(Db2LockRequestClause node, TContext ctx)
            => AfterChildrenCompound(node, ctx); 

        /// <summary>
        /// Enter for the lock request clause runs the generic compound enter logic.
        /// </summary>
        [DelegateRequest(1, 242, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLockRequestClause(Db2LockRequestClause node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 242, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLockRequestClause(Db2LockRequestClause node, TContext ctx)
            => ExitNodeCompound(node, ctx);

        #endregion

        #region Max Errors Option

        /// <summary>
        /// The max errors option takes the importing option path. Any value it carries is dealt
        /// with, if at all, by those general handlers rather than here.
        /// </summary>
        [DelegateRequest(1, 243, VisitorRequest.Visit)]
        protected virtual void VisitMaxErrorsOption(Db2MaxErrorsOption node, TContext ctx)
            => VisitImportingOption(node, ctx); 

        [DelegateRequest(1, 243, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaxErrorsOption(Db2MaxErrorsOption node, TContext ctx)
            => BeforeChildrenImportingOption(node, ctx); 

        [DelegateRequest(1, 243, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaxErrorsOption(Db2MaxErrorsOption node, TContext ctx)
            => AfterChildrenImportingOption(node, ctx); 

        /// <summary>
        /// Enter for max errors is the generic importing option enter.
        /// </summary>
        [DelegateRequest(1, 243, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaxErrorsOption(Db2MaxErrorsOption node, TContext ctx)
            => EnterNodeImportingOption(node, ctx);

        [DelegateRequest(1, 243, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaxErrorsOption(Db2MaxErrorsOption node, TContext ctx)
            => ExitNodeImportingOption(node, ctx);

        #endregion

        #region Max Rows Option

        /// <summary>
        /// The max rows option follows the same importing option routing as max errors, with its
        /// own node type and attribute argument.
        /// </summary>
        [DelegateRequest(1, 244, VisitorRequest.Visit)]
        protected virtual void VisitMaxRowsOption(Db2MaxRowsOption node, TContext ctx)
            => VisitImportingOption(node, ctx); 

        [DelegateRequest(1, 244, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaxRowsOption(Db2MaxRowsOption node, TContext ctx)
            => BeforeChildrenImportingOption(node, ctx); 

        [DelegateRequest(1, 244, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaxRowsOption(Db2MaxRowsOption node, TContext ctx)
            => AfterChildrenImportingOption(node, ctx); 

        /// <summary>
        /// Enter for max rows reuses the importing option enter handler.
        /// </summary>
        [DelegateRequest(1, 244, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaxRowsOption(Db2MaxRowsOption node, TContext ctx)
            => EnterNodeImportingOption(node, ctx);

        [DelegateRequest(1, 244, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaxRowsOption(Db2MaxRowsOption node, TContext ctx)
            => ExitNodeImportingOption(node, ctx);

        #endregion

        #region Merge Delete Specification

        /// <summary>
        /// The merge delete specification is cast to its ANSI SQL type so the call reaches the base
        /// overload of the same name. Without the cast it would call itself.
        /// </summary>
        [DelegateRequest(1, 245, VisitorRequest.Visit)]
        protected virtual void VisitMergeDeleteSpecification(Db2MergeDeleteSpecification node, TContext ctx)
            => VisitMergeDeleteSpecification((SqlMergeDeleteSpecification)node, ctx); 

        [DelegateRequest(1, 245, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeDeleteSpecification(Db2MergeDeleteSpecification node, TContext ctx)
            => BeforeChildrenMergeDeleteSpecification((SqlMergeDeleteSpecification)node, ctx); 

        /// <summary>
        /// The cast again selects the ANSI SQL overload over this one.
        /// </summary>
        [DelegateRequest(1, 245, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeDeleteSpecification(Db2MergeDeleteSpecification node, TContext ctx)
            => AfterChildrenMergeDeleteSpecification((SqlMergeDeleteSpecification)node, ctx); 

        [DelegateRequest(1, 245, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeDeleteSpecification(Db2MergeDeleteSpecification node, TContext ctx)
            => EnterNodeMergeDeleteSpecification((SqlMergeDeleteSpecification)node, ctx);

        /// <summary>
        /// Exit for merge delete reaches the ANSI SQL handler only through the cast.
        /// </summary>
        [DelegateRequest(1, 245, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeDeleteSpecification(Db2MergeDeleteSpecification node, TContext ctx)
            => ExitNodeMergeDeleteSpecification((SqlMergeDeleteSpecification)node, ctx);

        #endregion

        #region Merge Signal Statement

        /// <summary>
        /// The merge signal statement goes to the merge query specification handlers. The target
        /// name differs from this method's, so no cast is needed to avoid self-binding.
        /// </summary>
        [DelegateRequest(1, 246, VisitorRequest.Visit)]
        protected virtual void VisitMergeSignalStatement(Db2MergeSignalStatement node, TContext ctx)
            => VisitMergeQuerySpecification(node, ctx); 

        [DelegateRequest(1, 246, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeSignalStatement(Db2MergeSignalStatement node, TContext ctx)
            => BeforeChildrenMergeQuerySpecification(node, ctx); 

        /// <summary>
        /// After-children for the signal statement is the generic merge query specification step.
        /// </summary>
        [DelegateRequest(1, 246, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeSignalStatement(Db2MergeSignalStatement node, TContext ctx)
            => AfterChildrenMergeQuerySpecification(node, ctx); 

        [DelegateRequest(1, 246, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeSignalStatement(Db2MergeSignalStatement node, TContext ctx)
            => EnterNodeMergeQuerySpecification(node, ctx);

        /// <summary>
        /// Exit for the signal statement is the merge query specification exit.
        /// </summary>
        [DelegateRequest(1, 246, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeSignalStatement(Db2MergeSignalStatement node, TContext ctx)
            => ExitNodeMergeQuerySpecification(node, ctx);

        #endregion

        #region Merge Statement

        /// <summary>
        /// The merge statement forwards to the same-named ANSI SQL overload. The cast to
        /// SqlMergeStatement picks that overload instead of this method.
        /// </summary>
        [DelegateRequest(1, 247, VisitorRequest.Visit)]
        protected virtual void VisitMergeStatement(Db2MergeStatement node, TContext ctx)
            => VisitMergeStatement((SqlMergeStatement)node, ctx); 

        [DelegateRequest(1, 247, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeStatement(Db2MergeStatement node, TContext ctx)
            => BeforeChildrenMergeStatement((SqlMergeStatement)node, ctx); 

        /// <summary>
        /// The cast keeps this after-children call from binding to itself.
        /// </summary>
        [DelegateRequest(1, 247, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeStatement(Db2MergeStatement node, TContext ctx)
            => AfterChildrenMergeStatement((SqlMergeStatement)node, ctx); 

        [DelegateRequest(1, 247, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeStatement(Db2MergeStatement node, TContext ctx)
            => EnterNodeMergeStatement((SqlMergeStatement)node, ctx);

        /// <summary>
        /// The exit forward for the merge statement also depends on the cast.
        /// </summary>
        [DelegateRequest(1, 247, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeStatement(Db2MergeStatement node, TContext ctx)
            => ExitNodeMergeStatement((SqlMergeStatement)node, ctx);

        #endregion

        #region Merge Update Specification

        /// <summary>
        /// The merge update specification follows the same cast-and-forward pattern as merge
        /// delete.
        /// </summary>
        [DelegateRequest(1, 248, VisitorRequest.Visit)]
        protected virtual void VisitMergeUpdateSpecification(Db2MergeUpdateSpecification node, TContext ctx)
            => VisitMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx); 

        [DelegateRequest(1, 248, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeUpdateSpecification(Db2MergeUpdateSpecification node, TContext ctx)
            => BeforeChildrenMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx); 

        /// <summary>
        /// Without the cast, this call would resolve to this very method.
        /// </summary>
        [DelegateRequest(1, 248, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeUpdateSpecification(Db2MergeUpdateSpecification node, TContext ctx)
            => AfterChildrenMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx); 

        [DelegateRequest(1, 248, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeUpdateSpecification(Db2MergeUpdateSpecification node, TContext ctx)
            => EnterNodeMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx);

        /// <summary>
        /// Exit for merge update reaches the ANSI SQL exit handler through the cast.
        /// </summary>
        [DelegateRequest(1, 248, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeUpdateSpecification(Db2MergeUpdateSpecification node, TContext ctx)
            => ExitNodeMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx);

        #endregion

        #region Meridian Delim Option

        /// <summary>
        /// The meridian delimiter option is routed like the other import options, to the importing
        /// option handlers.
        /// </summary>
        [DelegateRequest(1, 249, VisitorRequest.Visit)]
        protected virtual void VisitMeridianDelimOption(Db2MeridianDelimOption node, TContext ctx)
            => VisitImportingOption(node, ctx); 

        [DelegateRequest(1, 249, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMeridianDelimOption(Db2MeridianDelimOption node, TContext ctx)
            => BeforeChildrenImportingOption(node, ctx); 

        [DelegateRequest(1, 249, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMeridianDelimOption(Db2MeridianDelimOption node, TContext ctx)
            => AfterChildrenImportingOption(node, ctx); 

        /// <summary>
        /// Enter for the meridian delimiter option is the generic importing option enter.
        /// </summary>
        [DelegateRequest(1, 249, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMeridianDelimOption(Db2MeridianDelimOption node, TContext ctx)
            => EnterNodeImportingOption(node, ctx);

        [DelegateRequest(1, 249, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMeridianDelimOption(Db2MeridianDelimOption node, TContext ctx)
            => ExitNodeImportingOption(node, ctx);

        #endregion

        #region Nested Table Expression

        /// <summary>
        /// The nested table expression is visited as a general table factor. The target name
        /// differs, so the node is passed without a cast.
        /// </summary>
        [DelegateRequest(1, 250, VisitorRequest.Visit)]
        protected virtual void VisitNestedTableExpression(Db2NestedTableExpression node, TContext ctx)
            => VisitTableFactor(node, ctx); 

        [DelegateRequest(1, 250, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNestedTableExpression(Db2NestedTableExpression node, TContext ctx)
            => BeforeChildrenTableFactor(node, ctx); 

        /// <summary>
        /// After-children for the nested table expression runs the table factor logic.
        /// </summary>
        [DelegateRequest(1, 250, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNestedTableExpression(Db2NestedTableExpression node, TContext ctx)
            => AfterChildrenTableFactor(node, ctx); 

        [DelegateRequest(1, 250, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNestedTableExpression(Db2NestedTableExpression node, TContext ctx)
            => EnterNodeTableFactor(node, ctx);

        /// <summary>
        /// Exit for the nested table expression reuses the table factor exit handler.
        /// </summary>
        [DelegateRequest(1, 250, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNestedTableExpression(Db2NestedTableExpression node, TContext ctx)
            => ExitNodeTableFactor(node, ctx);

        #endregion
    }
}
