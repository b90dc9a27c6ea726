/*
 * Routes visitor callbacks for a run of T-SQL syntax-tree node types to shared handlers. Each
 * method carries a DelegateRequest attribute naming a phase (Visit, BeforeChildren, AfterChildren,
 * EnterNode or ExitNode) and a number that all hooks of one node type share. Its body only
 * forwards the node and the caller's context to another hook. Eleven node types forward to a
 * category hook such as the expression, statement, compound or table-factor one, so overriding
 * that category hook changes their default handling together. Four node types instead cast to
 * their ANSI SQL type and call the like-named hook for it. No fields are kept here, and the
 * context passes through unchanged.
 */
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast
{
    partial class TSqlDelegateProvider<TContext>
    { // start parent class
        /// <summary>
        /// Language-argument hooks forward to the ArgumentBase hooks of the same phase, so by
        /// default a language argument is handled like any other argument. Because these methods
        /// are virtual, a subclass can override one of them to change only language arguments and
        /// leave the shared ArgumentBase logic alone.
        /// </summary>
        [DelegateRequest(1, 450, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLanguageArgument(TSqlLanguageArgument node, TContext ctx)
        => AfterChildrenArgumentBase(node, ctx);

        [DelegateRequest(1, 450, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLanguageArgument(TSqlLanguageArgument node, TContext ctx)
        => EnterNodeArgumentBase(node, ctx);

        [DelegateRequest(1, 450, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLanguageArgument(TSqlLanguageArgument node, TContext ctx)
        => ExitNodeArgumentBase(node, ctx);


        /// <summary>
        /// Line-number statements reuse the generic statement hooks. The node is passed without a
        /// cast, so TSqlLinenoStatement must be assignable to the parameter type of the Stat hooks.
        /// Keep the number 451 on all five attributes of this node type.
        /// </summary>
        [DelegateRequest(1, 451, VisitorRequest.Visit)]
        protected virtual void VisitLinenoStatement(TSqlLinenoStatement node, TContext ctx)
        => VisitStat(node, ctx);

        /// <summary>
        /// Each hook forwards to the hook of the same phase. Pointing BeforeChildren at an
        /// AfterChildren handler, for example, would make the shared logic run at a different point
        /// of the traversal.
        /// </summary>
        [DelegateRequest(1, 451, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLinenoStatement(TSqlLinenoStatement node, TContext ctx)
        => BeforeChildrenStat(node, ctx);

        [DelegateRequest(1, 451, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLinenoStatement(TSqlLinenoStatement node, TContext ctx)
        => AfterChildrenStat(node, ctx);

        [DelegateRequest(1, 451, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLinenoStatement(TSqlLinenoStatement node, TContext ctx)
        => EnterNodeStat(node, ctx);

        [DelegateRequest(1, 451, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLinenoStatement(TSqlLinenoStatement node, TContext ctx)
        => ExitNodeStat(node, ctx);


        /// <summary>
        /// An assignment to a local variable is treated as a plain expression, so by default it
        /// reaches exactly the code every other expression reaches through the Expr hooks.
        /// </summary>
        [DelegateRequest(1, 452, VisitorRequest.Visit)]
        protected virtual void VisitLocalVariableAssignExpression(TSqlLocalVariableAssignExpression node, TContext ctx)
        => VisitExpr(node, ctx);

        [DelegateRequest(1, 452, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLocalVariableAssignExpression(TSqlLocalVariableAssignExpression node, TContext ctx)
        => BeforeChildrenExpr(node, ctx);

        [DelegateRequest(1, 452, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLocalVariableAssignExpression(TSqlLocalVariableAssignExpression node, TContext ctx)
        => AfterChildrenExpr(node, ctx);

        [DelegateRequest(1, 452, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLocalVariableAssignExpression(TSqlLocalVariableAssignExpression node, TContext ctx)
        => EnterNodeExpr(node, ctx);

        [DelegateRequest(1, 452, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLocalVariableAssignExpression(TSqlLocalVariableAssignExpression node, TContext ctx)
        => ExitNodeExpr(node, ctx);


        /// <summary>
        /// The cast is required. With a TSqlLocalVariableDeclare argument, overload resolution
        /// would pick this same method, because its parameter type matches exactly, and the call
        /// would recurse until the stack overflows. Casting to SqlLocalVariableDeclare steers the
        /// call to the ANSI overload, so a T-SQL declaration gets that overload's default
        /// behaviour. An override that still wants the default must keep the cast.
        /// </summary>
        [DelegateRequest(1, 453, VisitorRequest.Visit)]
        protected virtual void VisitLocalVariableDeclare(TSqlLocalVariableDeclare node, TContext ctx)
        => VisitLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);

        [DelegateRequest(1, 453, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLocalVariableDeclare(TSqlLocalVariableDeclare node, TContext ctx)
        => BeforeChildrenLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);

        [DelegateRequest(1, 453, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLocalVariableDeclare(TSqlLocalVariableDeclare node, TContext ctx)
        => AfterChildrenLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);

        [DelegateRequest(1, 453, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLocalVariableDeclare(TSqlLocalVariableDeclare node, TContext ctx)
        => EnterNodeLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);

        [DelegateRequest(1, 453, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLocalVariableDeclare(TSqlLocalVariableDeclare node, TContext ctx)
        => ExitNodeLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);


        /// <summary>
        /// Merge hints carry no handling of their own and fall through to the Compound hooks for
        /// every phase.
        /// </summary>
        [DelegateRequest(1, 454, VisitorRequest.Visit)]
        protected virtual void VisitMergeHint(TSqlMergeHint node, TContext ctx)
        => VisitCompound(node, ctx);

        [DelegateRequest(1, 454, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeHint(TSqlMergeHint node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 454, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeHint(TSqlMergeHint node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 454, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeHint(TSqlMergeHint node, TContext ctx)
        => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 454, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeHint(TSqlMergeHint node, TContext ctx)
        => ExitNodeCompound(node, ctx);


        /// <summary>
        /// A merge set query forwards to the SetQuery hooks, so by default it behaves like any
        /// other set query node.
        /// </summary>
        [DelegateRequest(1, 455, VisitorRequest.Visit)]
        protected virtual void VisitMergeSetQuery(TSqlMergeSetQuery node, TContext ctx)
        => VisitSetQuery(node, ctx);

        [DelegateRequest(1, 455, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeSetQuery(TSqlMergeSetQuery node, TContext ctx)
        => BeforeChildrenSetQuery(node, ctx);

        [DelegateRequest(1, 455, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeSetQuery(TSqlMergeSetQuery node, TContext ctx)
        => AfterChildrenSetQuery(node, ctx);

        [DelegateRequest(1, 455, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeSetQuery(TSqlMergeSetQuery node, TContext ctx)
        => EnterNodeSetQuery(node, ctx);

        [DelegateRequest(1, 455, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeSetQuery(TSqlMergeSetQuery node, TContext ctx)
        => ExitNodeSetQuery(node, ctx);


        /// <summary>
        /// Same cast pattern as the local-variable declaration. Without the cast to
        /// SqlMergeStatement, overload resolution would bind each of these calls back to the method
        /// that makes it, because the T-SQL parameter type is the exact match. With the cast, the
        /// ANSI merge-statement hooks run for the T-SQL node.
        /// </summary>
        [DelegateRequest(1, 456, VisitorRequest.Visit)]
        protected virtual void VisitMergeStatement(TSqlMergeStatement node, TContext ctx)
        => VisitMergeStatement((SqlMergeStatement)node, ctx);

        [DelegateRequest(1, 456, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeStatement(TSqlMergeStatement node, TContext ctx)
        => BeforeChildrenMergeStatement((SqlMergeStatement)node, ctx);

        [DelegateRequest(1, 456, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeStatement(TSqlMergeStatement node, TContext ctx)
        => AfterChildrenMergeStatement((SqlMergeStatement)node, ctx);

        [DelegateRequest(1, 456, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeStatement(TSqlMergeStatement node, TContext ctx)
        => EnterNodeMergeStatement((SqlMergeStatement)node, ctx);

        [DelegateRequest(1, 456, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeStatement(TSqlMergeStatement node, TContext ctx)
        => ExitNodeMergeStatement((SqlMergeStatement)node, ctx);


        /// <summary>
        /// A natural qualified join is delegated to the ANSI SqlNaturalQualifiedJoin overload of
        /// the same name and phase. The cast keeps the call from binding to this method itself.
        /// </summary>
        [DelegateRequest(1, 457, VisitorRequest.Visit)]
        protected virtual void VisitNaturalQualifiedJoin(TSqlNaturalQualifiedJoin node, TContext ctx)
        => VisitNaturalQualifiedJoin((SqlNaturalQualifiedJoin)node, ctx);

        [DelegateRequest(1, 457, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNaturalQualifiedJoin(TSqlNaturalQualifiedJoin node, TContext ctx)
        => BeforeChildrenNaturalQualifiedJoin((SqlNaturalQualifiedJoin)node, ctx);

        [DelegateRequest(1, 457, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNaturalQualifiedJoin(TSqlNaturalQualifiedJoin node, TContext ctx)
        => AfterChildrenNaturalQualifiedJoin((SqlNaturalQualifiedJoin)node, ctx);

        [DelegateRequest(1, 457, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNaturalQualifiedJoin(TSqlNaturalQualifiedJoin node, TContext ctx)
        => EnterNodeNaturalQualifiedJoin((SqlNaturalQualifiedJoin)node, ctx);

        [DelegateRequest(1, 457, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNaturalQualifiedJoin(TSqlNaturalQualifiedJoin node, TContext ctx)
        => ExitNodeNaturalQualifiedJoin((SqlNaturalQualifiedJoin)node, ctx);


        /// <summary>
        /// The next-value expression goes to its own ANSI SqlNextValueExpr hooks rather than to the
        /// generic Expr hooks. Overriding VisitExpr therefore does not reach this node unless the
        /// ANSI overload forwards there too. The cast is what picks that overload.
        /// </summary>
        [DelegateRequest(1, 458, VisitorRequest.Visit)]
        protected virtual void VisitNextValueExpr(TSqlNextValueExpr node, TContext ctx)
        => VisitNextValueExpr((SqlNextValueExpr)node, ctx);

        [DelegateRequest(1, 458, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNextValueExpr(TSqlNextValueExpr node, TContext ctx)
        => BeforeChildrenNextValueExpr((SqlNextValueExpr)node, ctx);

        [DelegateRequest(1, 458, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNextValueExpr(TSqlNextValueExpr node, TContext ctx)
        => AfterChildrenNextValueExpr((SqlNextValueExpr)node, ctx);

        [DelegateRequest(1, 458, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNextValueExpr(TSqlNextValueExpr node, TContext ctx)
        => EnterNodeNextValueExpr((SqlNextValueExpr)node, ctx);

        [DelegateRequest(1, 458, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNextValueExpr(TSqlNextValueExpr node, TContext ctx)
        => ExitNodeNextValueExpr((SqlNextValueExpr)node, ctx);


        /// <summary>
        /// ODBC escape specifiers use the EscapeSpecifier category hooks. All five phases are
        /// forwarded one to one.
        /// </summary>
        [DelegateRequest(1, 459, VisitorRequest.Visit)]
        protected virtual void VisitOdbcEscapeSpecifier(TSqlOdbcEscapeSpecifier node, TContext ctx)
        => VisitEscapeSpecifier(node, ctx);

        [DelegateRequest(1, 459, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOdbcEscapeSpecifier(TSqlOdbcEscapeSpecifier node, TContext ctx)
        => BeforeChildrenEscapeSpecifier(node, ctx);

        [DelegateRequest(1, 459, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOdbcEscapeSpecifier(TSqlOdbcEscapeSpecifier node, TContext ctx)
        => AfterChildrenEscapeSpecifier(node, ctx);

        [DelegateRequest(1, 459, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOdbcEscapeSpecifier(TSqlOdbcEscapeSpecifier node, TContext ctx)
        => EnterNodeEscapeSpecifier(node, ctx);

        [DelegateRequest(1, 459, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOdbcEscapeSpecifier(TSqlOdbcEscapeSpecifier node, TContext ctx)
        => ExitNodeEscapeSpecifier(node, ctx);


        /// <summary>
        /// ODBC scalar functions are routed to the Expr hooks, not the EscapeSpecifier ones, so
        /// code that must see every expression also sees these function calls.
        /// </summary>
        [DelegateRequest(1, 460, VisitorRequest.Visit)]
        protected virtual void VisitOdbcScalarFunction(TSqlOdbcScalarFunction node, TContext ctx)
        => VisitExpr(node, ctx);

        [DelegateRequest(1, 460, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOdbcScalarFunction(TSqlOdbcScalarFunction node, TContext ctx)
        => BeforeChildrenExpr(node, ctx);

        [DelegateRequest(1, 460, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOdbcScalarFunction(TSqlOdbcScalarFunction node, TContext ctx)
        => AfterChildrenExpr(node, ctx);

        [DelegateRequest(1, 460, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOdbcScalarFunction(TSqlOdbcScalarFunction node, TContext ctx)
        => EnterNodeExpr(node, ctx);

        [DelegateRequest(1, 460, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOdbcScalarFunction(TSqlOdbcScalarFunction node, TContext ctx)
        => ExitNodeExpr(node, ctx);


        /// <summary>
        /// The on-contract node, like the merge hint, falls through to the Compound hooks. A change
        /// to the Compound handlers therefore affects both.
        /// </summary>
        [DelegateRequest(1, 461, VisitorRequest.Visit)]
        protected virtual void VisitOnContract(TSqlOnContract node, TContext ctx)
        => VisitCompound(node, ctx);

        [DelegateRequest(1, 461, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnContract(TSqlOnContract node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 461, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnContract(TSqlOnContract node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 461, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnContract(TSqlOnContract node, TContext ctx)
        => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 461, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnContract(TSqlOnContract node, TContext ctx)
        => ExitNodeCompound(node, ctx);


        /// <summary>
        /// OPENDATASOURCE table factors forward to the TableFactor hooks, so they pass through the
        /// same handling as any other table source in a FROM clause.
        /// </summary>
        [DelegateRequest(1, 462, VisitorRequest.Visit)]
        protected virtual void VisitOpenDataSourceTableFactor(TSqlOpenDataSourceTableFactor node, TContext ctx)
        => VisitTableFactor(node, ctx);

        [DelegateRequest(1, 462, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOpenDataSourceTableFactor(TSqlOpenDataSourceTableFactor node, TContext ctx)
        => BeforeChildrenTableFactor(node, ctx);

        [DelegateRequest(1, 462, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOpenDataSourceTableFactor(TSqlOpenDataSourceTableFactor node, TContext ctx)
        => AfterChildrenTableFactor(node, ctx);

        [DelegateRequest(1, 462, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOpenDataSourceTableFactor(TSqlOpenDataSourceTableFactor node, TContext ctx)
        => EnterNodeTableFactor(node, ctx);

        [DelegateRequest(1, 462, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOpenDataSourceTableFactor(TSqlOpenDataSourceTableFactor node, TContext ctx)
        => ExitNodeTableFactor(node, ctx);


        /// <summary>
        /// Despite the FunctionCall name, this node is handled as a table factor here. It forwards
        /// to the same TableFactor hooks as the OPENDATASOURCE node, so both share the default
        /// handling.
        /// </summary>
        [DelegateRequest(1, 463, VisitorRequest.Visit)]
        protected virtual void VisitOpenRowsetBulkFunctionCall(TSqlOpenRowsetBulkFunctionCall node, TContext ctx)
        => VisitTableFactor(node, ctx);

        [DelegateRequest(1, 463, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOpenRowsetBulkFunctionCall(TSqlOpenRowsetBulkFunctionCall node, TContext ctx)
        => BeforeChildrenTableFactor(node, ctx);

        [DelegateRequest(1, 463, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOpenRowsetBulkFunctionCall(TSqlOpenRowsetBulkFunctionCall node, TContext ctx)
        => AfterChildrenTableFactor(node, ctx);

        [DelegateRequest(1, 463, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOpenRowsetBulkFunctionCall(TSqlOpenRowsetBulkFunctionCall node, TContext ctx)
        => EnterNodeTableFactor(node, ctx);

        [DelegateRequest(1, 463, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOpenRowsetBulkFunctionCall(TSqlOpenRowsetBulkFunctionCall node, TContext ctx)
        => ExitNodeTableFactor(node, ctx);


        /// <summary>
        /// The OPTION clause forwards to the SelectBodyClause hooks, so by default it is treated
        /// like the other clauses of a select body. Its hooks share the number 464.
        /// </summary>
        [DelegateRequest(1, 464, VisitorRequest.Visit)]
        protected virtual void VisitOptionClause(TSqlOptionClause node, TContext ctx)
        => VisitSelectBodyClause(node, ctx);

        [DelegateRequest(1, 464, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptionClause(TSqlOptionClause node, TContext ctx)
        => BeforeChildrenSelectBodyClause(node, ctx);

        [DelegateRequest(1, 464, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptionClause(TSqlOptionClause node, TContext ctx)
        => AfterChildrenSelectBodyClause(node, ctx);

        [DelegateRequest(1, 464, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptionClause(TSqlOptionClause node, TContext ctx)
        => EnterNodeSelectBodyClause(node, ctx);


    } // end parent class
} // end namespace
