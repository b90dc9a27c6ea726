/*
 * Routes visits of T-SQL syntax-tree nodes to handler methods on the enclosing provider, using one
 * small adapter class per node type. Each adapter derives from AstDelegate for one TSql node type
 * and keeps a reference to the provider instance that built it. Its hook overrides call the
 * provider method named after that hook and node type, passing the node and context through
 * unchanged. The adapters keep no state besides that reference, so all real behaviour lives in the
 * provider's handler methods, which subclasses of the abstract provider supply or override. For
 * five node types the adapter first casts the node to its ANSI counterpart, so those visits reach
 * handlers whose parameter is the ANSI node type.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast;

public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    #region DELEGATES
    private partial class KeywordEqualsExprDelegate : AstDelegate<TSqlKeywordEqualsExpr, TContext>
    {
        /// <summary>
        /// Each of these hooks forwards the TSqlKeywordEqualsExpr node and the context to the
        /// enclosing provider's handler of the matching name and does nothing else. Neither the
        /// base implementation nor any other hook is called, so the provider method alone decides
        /// what happens at this point of the walk.
        /// </summary>
        protected override void AfterChildren(TSqlKeywordEqualsExpr node, TContext ctx)
        {
            owner.AfterChildrenKeywordEqualsExpr(node, ctx);
        }

        /// <summary>
        /// The node reaches the provider as TSqlKeywordEqualsExpr with no cast, so the handler sees
        /// the T-SQL specific type.
        /// </summary>
        protected override void EnterNode(TSqlKeywordEqualsExpr node, TContext ctx)
        {
            owner.EnterNodeKeywordEqualsExpr(node, ctx);
        }

        protected override void ExitNode(TSqlKeywordEqualsExpr node, TContext ctx)
        {
            owner.ExitNodeKeywordEqualsExpr(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlLabeledMultiStat nodes; its five overrides map one to one onto the
    /// provider's LabeledMultiStat handlers. The overrides never call one another, so which hooks
    /// run, and in what order, is decided by whatever drives the AstDelegate.
    /// </summary>
    private class LabeledMultiStatDelegate : AstDelegate<TSqlLabeledMultiStat, TContext>
    {
        /// <summary>
        /// Reference to the provider that created this adapter; it is set once in the constructor
        /// and is the only target of every hook below. It is readonly, so an adapter stays bound to
        /// one provider for its whole life.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        /// <summary>
        /// The VisitorRequest goes to the AstDelegate base constructor untouched; this constructor
        /// only stores the owner. The same two-step construction is repeated in every adapter in
        /// this region.
        /// </summary>
        public LabeledMultiStatDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Visit is the first of five hooks forwarded; like the rest it adds no logic, so
        /// overriding VisitLabeledMultiStat on the provider is how a subclass changes behaviour for
        /// this node.
        /// </summary>
        protected override void Visit(TSqlLabeledMultiStat node, TContext ctx)
        {
            owner.VisitLabeledMultiStat(node, ctx);
        }

        protected override void BeforeChildren(TSqlLabeledMultiStat node, TContext ctx)
        {
            owner.BeforeChildrenLabeledMultiStat(node, ctx);
        }

        protected override void AfterChildren(TSqlLabeledMultiStat node, TContext ctx)
        {
            owner.AfterChildrenLabeledMultiStat(node, ctx);
        }

        protected override void EnterNode(TSqlLabeledMultiStat node, TContext ctx)
        {
            owner.EnterNodeLabeledMultiStat(node, ctx);
        }

        protected override void ExitNode(TSqlLabeledMultiStat node, TContext ctx)
        {
            owner.ExitNodeLabeledMultiStat(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlLanguageArgument nodes, passed to the provider's LanguageArgument handlers
    /// without any cast.
    /// </summary>
    private class LanguageArgumentDelegate : AstDelegate<TSqlLanguageArgument, TContext>
    {
        /// <summary>
        /// Holds the owning provider so the hooks can reach its handler methods.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public LanguageArgumentDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwarding keeps the node's T-SQL type, so VisitLanguageArgument receives a
        /// TSqlLanguageArgument.
        /// </summary>
        protected override void Visit(TSqlLanguageArgument node, TContext ctx)
        {
            owner.VisitLanguageArgument(node, ctx);
        }

        protected override void BeforeChildren(TSqlLanguageArgument node, TContext ctx)
        {
            owner.BeforeChildrenLanguageArgument(node, ctx);
        }

        protected override void AfterChildren(TSqlLanguageArgument node, TContext ctx)
        {
            owner.AfterChildrenLanguageArgument(node, ctx);
        }

        protected override void EnterNode(TSqlLanguageArgument node, TContext ctx)
        {
            owner.EnterNodeLanguageArgument(node, ctx);
        }

        protected override void ExitNode(TSqlLanguageArgument node, TContext ctx)
        {
            owner.ExitNodeLanguageArgument(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlLinenoStatement nodes; each override calls the provider's LinenoStatement
    /// handler for the same hook.
    /// </summary>
    private class LinenoStatementDelegate : AstDelegate<TSqlLinenoStatement, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores the owner; the request is consumed by the base class.
        /// </summary>
        public LinenoStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlLinenoStatement node, TContext ctx)
        {
            owner.VisitLinenoStatement(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren sit on either side of the child walk by name; the
        /// adapter itself does not walk children, so that depends on the base traversal.
        /// </summary>
        protected override void BeforeChildren(TSqlLinenoStatement node, TContext ctx)
        {
            owner.BeforeChildrenLinenoStatement(node, ctx);
        }

        protected override void AfterChildren(TSqlLinenoStatement node, TContext ctx)
        {
            owner.AfterChildrenLinenoStatement(node, ctx);
        }

        protected override void EnterNode(TSqlLinenoStatement node, TContext ctx)
        {
            owner.EnterNodeLinenoStatement(node, ctx);
        }

        protected override void ExitNode(TSqlLinenoStatement node, TContext ctx)
        {
            owner.ExitNodeLinenoStatement(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlLocalVariableAssignExpression nodes, forwarded with their T-SQL type intact
    /// to the provider's LocalVariableAssignExpression handlers.
    /// </summary>
    private class LocalVariableAssignExpressionDelegate : AstDelegate<TSqlLocalVariableAssignExpression, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public LocalVariableAssignExpressionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// A straight pass-through: the node and context are not inspected, copied or checked for
        /// null before the call.
        /// </summary>
        protected override void Visit(TSqlLocalVariableAssignExpression node, TContext ctx)
        {
            owner.VisitLocalVariableAssignExpression(node, ctx);
        }

        protected override void BeforeChildren(TSqlLocalVariableAssignExpression node, TContext ctx)
        {
            owner.BeforeChildrenLocalVariableAssignExpression(node, ctx);
        }

        protected override void AfterChildren(TSqlLocalVariableAssignExpression node, TContext ctx)
        {
            owner.AfterChildrenLocalVariableAssignExpression(node, ctx);
        }

        protected override void EnterNode(TSqlLocalVariableAssignExpression node, TContext ctx)
        {
            owner.EnterNodeLocalVariableAssignExpression(node, ctx);
        }

        protected override void ExitNode(TSqlLocalVariableAssignExpression node, TContext ctx)
        {
            owner.ExitNodeLocalVariableAssignExpression(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlLocalVariableDeclare nodes. Unlike the adapters above, every hook casts the
    /// node to SqlLocalVariableDeclare before calling the provider, so the handlers it reaches take
    /// the ANSI node type.
    /// </summary>
    private class LocalVariableDeclareDelegate : AstDelegate<TSqlLocalVariableDeclare, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public LocalVariableDeclareDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlLocalVariableDeclare node, TContext ctx)
        {
            // The explicit cast makes the call bind to the handler whose parameter is
            // SqlLocalVariableDeclare; a handler overridden for that ANSI type therefore also runs
            // for T-SQL declarations.
            owner.VisitLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
        }

        protected override void BeforeChildren(TSqlLocalVariableDeclare node, TContext ctx)
        {
            // The same cast is repeated in each hook of this adapter, so all five calls reach the
            // overloads for the ANSI type consistently.
            owner.BeforeChildrenLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
        }

        protected override void AfterChildren(TSqlLocalVariableDeclare node, TContext ctx)
        {
            owner.AfterChildrenLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
        }

        protected override void EnterNode(TSqlLocalVariableDeclare node, TContext ctx)
        {
            owner.EnterNodeLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
        }

        protected override void ExitNode(TSqlLocalVariableDeclare node, TContext ctx)
        {
            owner.ExitNodeLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlMergeHint nodes; the provider's MergeHint handlers receive the node without
    /// a cast.
    /// </summary>
    private class MergeHintDelegate : AstDelegate<TSqlMergeHint, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public MergeHintDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the visit; no state changes in the adapter, so one adapter instance can be
        /// reused for any number of nodes of this type.
        /// </summary>
        protected override void Visit(TSqlMergeHint node, TContext ctx)
        {
            owner.VisitMergeHint(node, ctx);
        }

        protected override void BeforeChildren(TSqlMergeHint node, TContext ctx)
        {
            owner.BeforeChildrenMergeHint(node, ctx);
        }

        protected override void AfterChildren(TSqlMergeHint node, TContext ctx)
        {
            owner.AfterChildrenMergeHint(node, ctx);
        }

        protected override void EnterNode(TSqlMergeHint node, TContext ctx)
        {
            owner.EnterNodeMergeHint(node, ctx);
        }

        protected override void ExitNode(TSqlMergeHint node, TContext ctx)
        {
            owner.ExitNodeMergeHint(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlMergeSetQuery nodes, forwarded as-is to the provider's MergeSetQuery
    /// handlers.
    /// </summary>
    private class MergeSetQueryDelegate : AstDelegate<TSqlMergeSetQuery, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public MergeSetQueryDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlMergeSetQuery node, TContext ctx)
        {
            owner.VisitMergeSetQuery(node, ctx);
        }

        protected override void BeforeChildren(TSqlMergeSetQuery node, TContext ctx)
        {
            owner.BeforeChildrenMergeSetQuery(node, ctx);
        }

        protected override void AfterChildren(TSqlMergeSetQuery node, TContext ctx)
        {
            owner.AfterChildrenMergeSetQuery(node, ctx);
        }

        protected override void EnterNode(TSqlMergeSetQuery node, TContext ctx)
        {
            owner.EnterNodeMergeSetQuery(node, ctx);
        }

        protected override void ExitNode(TSqlMergeSetQuery node, TContext ctx)
        {
            owner.ExitNodeMergeSetQuery(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlMergeStatement nodes. Each hook casts to SqlMergeStatement first, so the
    /// provider's MergeStatement handlers are called with the ANSI node type rather than the T-SQL
    /// one.
    /// </summary>
    private class MergeStatementDelegate : AstDelegate<TSqlMergeStatement, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public MergeStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlMergeStatement node, TContext ctx)
        {
            // Because of the cast, a handler written against SqlMergeStatement covers T-SQL merge
            // statements too, and it sees only the members of the ANSI type unless it casts back.
            owner.VisitMergeStatement((SqlMergeStatement)node, ctx);
        }

        protected override void BeforeChildren(TSqlMergeStatement node, TContext ctx)
        {
            owner.BeforeChildrenMergeStatement((SqlMergeStatement)node, ctx);
        }

        protected override void AfterChildren(TSqlMergeStatement node, TContext ctx)
        {
            owner.AfterChildrenMergeStatement((SqlMergeStatement)node, ctx);
        }

        protected override void EnterNode(TSqlMergeStatement node, TContext ctx)
        {
            owner.EnterNodeMergeStatement((SqlMergeStatement)node, ctx);
        }

        protected override void ExitNode(TSqlMergeStatement node, TContext ctx)
        {
            owner.ExitNodeMergeStatement((SqlMergeStatement)node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlNaturalQualifiedJoin nodes; every hook casts to SqlNaturalQualifiedJoin
    /// before calling the matching provider handler.
    /// </summary>
    private class NaturalQualifiedJoinDelegate : AstDelegate<TSqlNaturalQualifiedJoin, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public NaturalQualifiedJoinDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlNaturalQualifiedJoin node, TContext ctx)
        {
            // The cast selects the NaturalQualifiedJoin handler that takes the ANSI type, the same
            // pattern as the merge statement and local variable declare adapters.
            owner.VisitNaturalQualifiedJoin((SqlNaturalQualifiedJoin)node, ctx);
        }

        protected override void BeforeChildren(TSqlNaturalQualifiedJoin node, TContext ctx)
        {
            owner.BeforeChildrenNaturalQualifiedJoin((SqlNaturalQualifiedJoin)node, ctx);
        }

        protected override void AfterChildren(TSqlNaturalQualifiedJoin node, TContext ctx)
        {
            owner.AfterChildrenNaturalQualifiedJoin((SqlNaturalQualifiedJoin)node, ctx);
        }

        protected override void EnterNode(TSqlNaturalQualifiedJoin node, TContext ctx)
        {
            owner.EnterNodeNaturalQualifiedJoin((SqlNaturalQualifiedJoin)node, ctx);
        }

        protected override void ExitNode(TSqlNaturalQualifiedJoin node, TContext ctx)
        {
            owner.ExitNodeNaturalQualifiedJoin((SqlNaturalQualifiedJoin)node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlNextValueExpr nodes; each hook casts to SqlNextValueExpr so the provider's
    /// NextValueExpr handlers for the ANSI type run.
    /// </summary>
    private class NextValueExprDelegate : AstDelegate<TSqlNextValueExpr, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public NextValueExprDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlNextValueExpr node, TContext ctx)
        {
            // Passes the context object through unchanged; any state a handler keeps across nodes
            // has to live in TContext or on the provider, because the adapter holds none.
            owner.VisitNextValueExpr((SqlNextValueExpr)node, ctx);
        }

        protected override void BeforeChildren(TSqlNextValueExpr node, TContext ctx)
        {
            owner.BeforeChildrenNextValueExpr((SqlNextValueExpr)node, ctx);
        }

        protected override void AfterChildren(TSqlNextValueExpr node, TContext ctx)
        {
            owner.AfterChildrenNextValueExpr((SqlNextValueExpr)node, ctx);
        }

        protected override void EnterNode(TSqlNextValueExpr node, TContext ctx)
        {
            owner.EnterNodeNextValueExpr((SqlNextValueExpr)node, ctx);
        }

        protected override void ExitNode(TSqlNextValueExpr node, TContext ctx)
        {
            owner.ExitNodeNextValueExpr((SqlNextValueExpr)node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlOdbcEscapeSpecifier nodes; the five hooks forward to the provider's
    /// OdbcEscapeSpecifier handlers with no cast.
    /// </summary>
    private class OdbcEscapeSpecifierDelegate : AstDelegate<TSqlOdbcEscapeSpecifier, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public OdbcEscapeSpecifierDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlOdbcEscapeSpecifier node, TContext ctx)
        {
            owner.VisitOdbcEscapeSpecifier(node, ctx);
        }

        protected override void BeforeChildren(TSqlOdbcEscapeSpecifier node, TContext ctx)
        {
            owner.BeforeChildrenOdbcEscapeSpecifier(node, ctx);
        }

        protected override void AfterChildren(TSqlOdbcEscapeSpecifier node, TContext ctx)
        {
            owner.AfterChildrenOdbcEscapeSpecifier(node, ctx);
        }

        protected override void EnterNode(TSqlOdbcEscapeSpecifier node, TContext ctx)
        {
            owner.EnterNodeOdbcEscapeSpecifier(node, ctx);
        }

        protected override void ExitNode(TSqlOdbcEscapeSpecifier node, TContext ctx)
        {
            owner.ExitNodeOdbcEscapeSpecifier(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlOdbcScalarFunction nodes, passed on to the provider's OdbcScalarFunction
    /// handlers with their T-SQL type.
    /// </summary>
    private class OdbcScalarFunctionDelegate : AstDelegate<TSqlOdbcScalarFunction, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public OdbcScalarFunctionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlOdbcScalarFunction node, TContext ctx)
        {
            owner.VisitOdbcScalarFunction(node, ctx);
        }

        protected override void BeforeChildren(TSqlOdbcScalarFunction node, TContext ctx)
        {
            owner.BeforeChildrenOdbcScalarFunction(node, ctx);
        }

        protected override void AfterChildren(TSqlOdbcScalarFunction node, TContext ctx)
        {
            owner.AfterChildrenOdbcScalarFunction(node, ctx);
        }

        protected override void EnterNode(TSqlOdbcScalarFunction node, TContext ctx)
        {
            owner.EnterNodeOdbcScalarFunction(node, ctx);
        }

        protected override void ExitNode(TSqlOdbcScalarFunction node, TContext ctx)
        {
            owner.ExitNodeOdbcScalarFunction(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlOnContract nodes; each override is a single call to the provider's
    /// OnContract handler of the same hook.
    /// </summary>
    private class OnContractDelegate : AstDelegate<TSqlOnContract, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public OnContractDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlOnContract node, TContext ctx)
        {
            owner.VisitOnContract(node, ctx);
        }

        protected override void BeforeChildren(TSqlOnContract node, TContext ctx)
        {
            owner.BeforeChildrenOnContract(node, ctx);
        }

        protected override void AfterChildren(TSqlOnContract node, TContext ctx)
        {
            owner.AfterChildrenOnContract(node, ctx);
        }

        protected override void EnterNode(TSqlOnContract node, TContext ctx)
        {
            owner.EnterNodeOnContract(node, ctx);
        }

        protected override void ExitNode(TSqlOnContract node, TContext ctx)
        {
            owner.ExitNodeOnContract(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlOpenDataSourceTableFactor nodes, forwarded without a cast to the provider's
    /// OpenDataSourceTableFactor handlers.
    /// </summary>
    private class OpenDataSourceTableFactorDelegate : AstDelegate<TSqlOpenDataSourceTableFactor, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public OpenDataSourceTableFactorDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlOpenDataSourceTableFactor node, TContext ctx)
        {
            owner.VisitOpenDataSourceTableFactor(node, ctx);
        }

        protected override void BeforeChildren(TSqlOpenDataSourceTableFactor node, TContext ctx)
        {
            owner.BeforeChildrenOpenDataSourceTableFactor(node, ctx);
        }

        protected override void AfterChildren(TSqlOpenDataSourceTableFactor node, TContext ctx)
        {
            owner.AfterChildrenOpenDataSourceTableFactor(node, ctx);
        }

        protected override void EnterNode(TSqlOpenDataSourceTableFactor node, TContext ctx)
        {
            owner.EnterNodeOpenDataSourceTableFactor(node, ctx);
        }

        protected override void ExitNode(TSqlOpenDataSourceTableFactor node, TContext ctx)
        {
            owner.ExitNodeOpenDataSourceTableFactor(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlOpenRowsetBulkFunctionCall nodes; the provider's OpenRowsetBulkFunctionCall
    /// handlers receive each hook unchanged.
    /// </summary>
    private class OpenRowsetBulkFunctionCallDelegate : AstDelegate<TSqlOpenRowsetBulkFunctionCall, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public OpenRowsetBulkFunctionCallDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlOpenRowsetBulkFunctionCall node, TContext ctx)
        {
            owner.VisitOpenRowsetBulkFunctionCall(node, ctx);
        }

        protected override void BeforeChildren(TSqlOpenRowsetBulkFunctionCall node, TContext ctx)
        {
            owner.BeforeChildrenOpenRowsetBulkFunctionCall(node, ctx);
        }

        protected override void AfterChildren(TSqlOpenRowsetBulkFunctionCall node, TContext ctx)
        {
            owner.AfterChildrenOpenRowsetBulkFunctionCall(node, ctx);
        }

        protected override void EnterNode(TSqlOpenRowsetBulkFunctionCall node, TContext ctx)
        {
            owner.EnterNodeOpenRowsetBulkFunctionCall(node, ctx);
        }

        protected override void ExitNode(TSqlOpenRowsetBulkFunctionCall node, TContext ctx)
        {
            owner.ExitNodeOpenRowsetBulkFunctionCall(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlOptionClause nodes, forwarding all five hooks to the provider's OptionClause
    /// handlers.
    /// </summary>
    private class OptionClauseDelegate : AstDelegate<TSqlOptionClause, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public OptionClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlOptionClause node, TContext ctx)
        {
            owner.VisitOptionClause(node, ctx);
        }

        protected override void BeforeChildren(TSqlOptionClause node, TContext ctx)
        {
            owner.BeforeChildrenOptionClause(node, ctx);
        }

        protected override void AfterChildren(TSqlOptionClause node, TContext ctx)
        {
            owner.AfterChildrenOptionClause(node, ctx);
        }

        protected override void EnterNode(TSqlOptionClause node, TContext ctx)
        {
            owner.EnterNodeOptionClause(node, ctx);
        }

        protected override void ExitNode(TSqlOptionClause node, TContext ctx)
        {
            owner.ExitNodeOptionClause(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlOrderBy nodes. Each hook casts to SqlOrderBy first, so the OrderBy handlers
    /// reached are those for the ANSI node type; this is the last of the five casting adapters
    /// here.
    /// </summary>
    private class OrderByDelegate : AstDelegate<TSqlOrderBy, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public OrderByDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlOrderBy node, TContext ctx)
        {
            // The cast binds to the SqlOrderBy handler, so T-SQL ORDER BY nodes share whatever
            // handling the provider has for the ANSI type.
            owner.VisitOrderBy((SqlOrderBy)node, ctx);
        }

        protected override void BeforeChildren(TSqlOrderBy node, TContext ctx)
        {
            owner.BeforeChildrenOrderBy((SqlOrderBy)node, ctx);
        }

        protected override void AfterChildren(TSqlOrderBy node, TContext ctx)
        {
            owner.AfterChildrenOrderBy((SqlOrderBy)node, ctx);
        }

        protected override void EnterNode(TSqlOrderBy node, TContext ctx)
        {
            owner.EnterNodeOrderBy((SqlOrderBy)node, ctx);
        }

        protected override void ExitNode(TSqlOrderBy node, TContext ctx)
        {
            owner.ExitNodeOrderBy((SqlOrderBy)node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlOutOrOutput nodes; hooks go to the provider's OutOrOutput handlers with no
    /// cast.
    /// </summary>
    private class OutOrOutputDelegate : AstDelegate<TSqlOutOrOutput, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public OutOrOutputDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlOutOrOutput node, TContext ctx)
        {
            owner.VisitOutOrOutput(node, ctx);
        }

        protected override void BeforeChildren(TSqlOutOrOutput node, TContext ctx)
        {
            owner.BeforeChildrenOutOrOutput(node, ctx);
        }

        protected override void AfterChildren(TSqlOutOrOutput node, TContext ctx)
        {
            owner.AfterChildrenOutOrOutput(node, ctx);
        }

        protected override void EnterNode(TSqlOutOrOutput node, TContext ctx)
        {
            owner.EnterNodeOutOrOutput(node, ctx);
        }

        protected override void ExitNode(TSqlOutOrOutput node, TContext ctx)
        {
            owner.ExitNodeOutOrOutput(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlOverClause nodes, forwarding each hook to the provider's OverClause handler.
    /// </summary>
    private class OverClauseDelegate : AstDelegate<TSqlOverClause, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public OverClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlOverClause node, TContext ctx)
        {
            owner.VisitOverClause(node, ctx);
        }

        protected override void BeforeChildren(TSqlOverClause node, TContext ctx)
        {
            owner.BeforeChildrenOverClause(node, ctx);
        }

        protected override void AfterChildren(TSqlOverClause node, TContext ctx)
        {
            owner.AfterChildrenOverClause(node, ctx);
        }

        protected override void EnterNode(TSqlOverClause node, TContext ctx)
        {
            owner.EnterNodeOverClause(node, ctx);
        }

        protected override void ExitNode(TSqlOverClause node, TContext ctx)
        {
            owner.ExitNodeOverClause(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlParenthesizedSelect nodes; all hooks reach the provider's
    /// ParenthesizedSelect handlers with the node's T-SQL type.
    /// </summary>
    private class ParenthesizedSelectDelegate : AstDelegate<TSqlParenthesizedSelect, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public ParenthesizedSelectDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlParenthesizedSelect node, TContext ctx)
        {
            owner.VisitParenthesizedSelect(node, ctx);
        }

        protected override void BeforeChildren(TSqlParenthesizedSelect node, TContext ctx)
        {
            owner.BeforeChildrenParenthesizedSelect(node, ctx);
        }

        protected override void AfterChildren(TSqlParenthesizedSelect node, TContext ctx)
        {
            owner.AfterChildrenParenthesizedSelect(node, ctx);
        }

        protected override void EnterNode(TSqlParenthesizedSelect node, TContext ctx)
        {
            owner.EnterNodeParenthesizedSelect(node, ctx);
        }

        protected override void ExitNode(TSqlParenthesizedSelect node, TContext ctx)
        {
            owner.ExitNodeParenthesizedSelect(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlPartitionAll nodes, forwarded uncast to the provider's PartitionAll
    /// handlers.
    /// </summary>
    private class PartitionAllDelegate : AstDelegate<TSqlPartitionAll, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public PartitionAllDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlPartitionAll node, TContext ctx)
        {
            owner.VisitPartitionAll(node, ctx);
        }

        protected override void BeforeChildren(TSqlPartitionAll node, TContext ctx)
        {
            owner.BeforeChildrenPartitionAll(node, ctx);
        }

        protected override void AfterChildren(TSqlPartitionAll node, TContext ctx)
        {
            owner.AfterChildrenPartitionAll(node, ctx);
        }

        protected override void EnterNode(TSqlPartitionAll node, TContext ctx)
        {
            owner.EnterNodePartitionAll(node, ctx);
        }

        protected override void ExitNode(TSqlPartitionAll node, TContext ctx)
        {
            owner.ExitNodePartitionAll(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlPrint nodes; each hook is a direct call to the provider's Print handler of
    /// the same name.
    /// </summary>
    private class PrintDelegate : AstDelegate<TSqlPrint, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public PrintDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlPrint node, TContext ctx)
        {
            owner.VisitPrint(node, ctx);
        }

        protected override void BeforeChildren(TSqlPrint node, TContext ctx)
        {
            owner.BeforeChildrenPrint(node, ctx);
        }

        protected override void AfterChildren(TSqlPrint node, TContext ctx)
        {
            owner.AfterChildrenPrint(node, ctx);
        }

        protected override void EnterNode(TSqlPrint node, TContext ctx)
        {
            owner.EnterNodePrint(node, ctx);
        }

        protected override void ExitNode(TSqlPrint node, TContext ctx)
        {
            owner.ExitNodePrint(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlProcedureCall nodes, forwarding its five hooks to the provider's
    /// ProcedureCall handlers without a cast.
    /// </summary>
    private class ProcedureCallDelegate : AstDelegate<TSqlProcedureCall, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public ProcedureCallDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlProcedureCall node, TContext ctx)
        {
            owner.VisitProcedureCall(node, ctx);
        }

        protected override void BeforeChildren(TSqlProcedureCall node, TContext ctx)
        {
            owner.BeforeChildrenProcedureCall(node, ctx);
        }

        protected override void AfterChildren(TSqlProcedureCall node, TContext ctx)
        {
            owner.AfterChildrenProcedureCall(node, ctx);
        }

        protected override void EnterNode(TSqlProcedureCall node, TContext ctx)
        {
            owner.EnterNodeProcedureCall(node, ctx);
        }

        protected override void ExitNode(TSqlProcedureCall node, TContext ctx)
        {
            owner.ExitNodeProcedureCall(node, ctx);
        }
    }

    private partial class RangeOptionStatementDelegate : AstDelegate<TSqlRangeOptionStatement, TContext>
    {
        /// <summary>
        /// Owner reference for the TSqlRangeOptionStatement adapter, set in the constructor below
        /// like the owners of the other adapters.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        /// <summary>
        /// Hands the request to the AstDelegate base and binds the adapter to its provider.
        /// </summary>
        public RangeOptionStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the visit of a TSqlRangeOptionStatement, uncast, to the provider's
        /// VisitRangeOptionStatement.
        /// </summary>
        protected override void Visit(TSqlRangeOptionStatement node, TContext ctx)
        {
            owner.VisitRangeOptionStatement(node, ctx);
        }

        /// <summary>
        /// Forwards the before-children hook to BeforeChildrenRangeOptionStatement; like every hook
        /// in this region it adds no logic around the call.
        /// </summary>
        protected override void BeforeChildren(TSqlRangeOptionStatement node, TContext ctx)
        {
            owner.BeforeChildrenRangeOptionStatement(node, ctx);
        }

    }
    #endregion DELEGATES
}
