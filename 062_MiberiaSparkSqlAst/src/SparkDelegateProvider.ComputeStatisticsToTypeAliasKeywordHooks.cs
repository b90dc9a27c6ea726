/*
 * Routes visitor callbacks for a set of Spark SQL syntax node types to more general handlers, so
 * that each node kind falls back to the handling of a broader category. Every method here carries
 * a DelegateRequest attribute with a pair of numbers and a VisitorRequest kind, and does no work
 * of its own: it passes the same node and context on to a wider handler. Compound nodes go to the
 * Compound hooks, most keyword nodes to the Keyword hooks, operators to the Operator hooks and
 * identifiers to the Ident hooks, while the generic keyword, operator and punctuator hooks go on
 * to the Atom hooks. All methods are protected virtual, so a subclass can override one narrow hook
 * or a shared wider one, and the context is handed along unchanged at every step.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;

namespace Miberia.Spark.Sql.Ast
{
  public abstract partial class SparkDelegateProvider<TContext> : HvDelegateProvider<TContext>
  {
    /// <summary>
    /// All hooks for one node type share the same two attribute numbers, and the numbers change
    /// from one node type to the next; the VisitorRequest value is what tells these four
    /// ComputeStatistics callbacks apart. Each one hands the node to the matching Compound hook, so
    /// overriding BeforeChildrenCompound also changes this step unless this method is overridden
    /// too.
    /// </summary>
    [DelegateRequest(2, 28, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenComputeStatistics(SparkComputeStatistics node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 28, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenComputeStatistics(SparkComputeStatistics node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 28, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeComputeStatistics(SparkComputeStatistics node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(2, 28, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeComputeStatistics(SparkComputeStatistics node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// The options node gets the full set of Visit, BeforeChildren, AfterChildren, EnterNode and
    /// ExitNode hooks under its own number pair. Each hook forwards to the Compound hook of the
    /// same kind, so the options node is treated exactly like any other compound node until a
    /// subclass overrides one of these methods.
    /// </summary>
    [DelegateRequest(2, 29, VisitorRequest.Visit)]
    protected virtual void VisitComputeStatisticsOptions(SparkComputeStatisticsOptions node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(2, 29, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenComputeStatisticsOptions(SparkComputeStatisticsOptions node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 29, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenComputeStatisticsOptions(SparkComputeStatisticsOptions node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 29, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeComputeStatisticsOptions(SparkComputeStatisticsOptions node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(2, 29, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeComputeStatisticsOptions(SparkComputeStatisticsOptions node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// The FOR clause node follows the same pattern: each of its five callback kinds falls through
    /// to the matching Compound hook, with the node and context passed on untouched.
    /// </summary>
    [DelegateRequest(2, 30, VisitorRequest.Visit)]
    protected virtual void VisitForClause(SparkForClause node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(2, 30, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForClause(SparkForClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 30, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForClause(SparkForClause node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 30, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForClause(SparkForClause node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(2, 30, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForClause(SparkForClause node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Keyword-shaped nodes such as this one forward to the Keyword hook of the same callback kind
    /// rather than straight to the Atom hooks. That extra layer lets a subclass change handling for
    /// many keyword types at once by overriding one Keyword method, while an override here affects
    /// only this node type.
    /// </summary>
    [DelegateRequest(2, 85, VisitorRequest.Visit)]
    protected virtual void VisitAlterChangeKeyword(SparkAlterChangeKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(2, 85, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterChangeKeyword(SparkAlterChangeKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(2, 85, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterChangeKeyword(SparkAlterChangeKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(2, 85, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterChangeKeyword(SparkAlterChangeKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    [DelegateRequest(2, 85, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterChangeKeyword(SparkAlterChangeKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// The binary operator node forwards to the Operator hooks, which are themselves shown below
    /// forwarding a SparkOperator to the Atom hooks. If the call binds to that SparkOperator
    /// overload, a Visit on a binary operator runs VisitBinaryOperator, then VisitOperator, then
    /// VisitAtom.
    /// </summary>
    [DelegateRequest(2, 86, VisitorRequest.Visit)]
    protected virtual void VisitBinaryOperator(SparkBinaryOperator node, TContext ctx) => VisitOperator(node, ctx);

    [DelegateRequest(2, 86, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBinaryOperator(SparkBinaryOperator node, TContext ctx) => BeforeChildrenOperator(node, ctx);

    [DelegateRequest(2, 86, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBinaryOperator(SparkBinaryOperator node, TContext ctx) => AfterChildrenOperator(node, ctx);

    [DelegateRequest(2, 86, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBinaryOperator(SparkBinaryOperator node, TContext ctx) => EnterNodeOperator(node, ctx);

    [DelegateRequest(2, 86, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBinaryOperator(SparkBinaryOperator node, TContext ctx) => ExitNodeOperator(node, ctx);

    /// <summary>
    /// Like the other keyword nodes, every callback kind here goes one level up to the matching
    /// Keyword hook.
    /// </summary>
    [DelegateRequest(2, 87, VisitorRequest.Visit)]
    protected virtual void VisitDatabaseSchemaKeyword(SparkDatabaseSchemaKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(2, 87, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDatabaseSchemaKeyword(SparkDatabaseSchemaKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(2, 87, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDatabaseSchemaKeyword(SparkDatabaseSchemaKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(2, 87, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDatabaseSchemaKeyword(SparkDatabaseSchemaKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    [DelegateRequest(2, 87, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDatabaseSchemaKeyword(SparkDatabaseSchemaKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// The delimited identifier forwards to VisitIdent and its sibling Ident hooks, so overriding
    /// the Ident level can change its handling without touching these five methods.
    /// </summary>
    [DelegateRequest(2, 88, VisitorRequest.Visit)]
    protected virtual void VisitDelimitedIdent(SparkDelimitedIdent node, TContext ctx) => VisitIdent(node, ctx);

    [DelegateRequest(2, 88, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelimitedIdent(SparkDelimitedIdent node, TContext ctx) => BeforeChildrenIdent(node, ctx);

    [DelegateRequest(2, 88, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelimitedIdent(SparkDelimitedIdent node, TContext ctx) => AfterChildrenIdent(node, ctx);

    [DelegateRequest(2, 88, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelimitedIdent(SparkDelimitedIdent node, TContext ctx) => EnterNodeIdent(node, ctx);

    [DelegateRequest(2, 88, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelimitedIdent(SparkDelimitedIdent node, TContext ctx) => ExitNodeIdent(node, ctx);

    /// <summary>
    /// Forwards each callback kind to the matching Keyword hook; only the node type and the
    /// attribute number pair differ from the other keyword entries.
    /// </summary>
    [DelegateRequest(2, 89, VisitorRequest.Visit)]
    protected virtual void VisitDescOrDescribeKeyword(SparkDescOrDescribeKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(2, 89, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDescOrDescribeKeyword(SparkDescOrDescribeKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(2, 89, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDescOrDescribeKeyword(SparkDescOrDescribeKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(2, 89, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDescOrDescribeKeyword(SparkDescOrDescribeKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    [DelegateRequest(2, 89, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDescOrDescribeKeyword(SparkDescOrDescribeKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// Same keyword forwarding as the entries above, under its own number pair.
    /// </summary>
    [DelegateRequest(2, 90, VisitorRequest.Visit)]
    protected virtual void VisitFileFormatKeyword(SparkFileFormatKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(2, 90, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFileFormatKeyword(SparkFileFormatKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(2, 90, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFileFormatKeyword(SparkFileFormatKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(2, 90, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFileFormatKeyword(SparkFileFormatKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    [DelegateRequest(2, 90, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFileFormatKeyword(SparkFileFormatKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    [DelegateRequest(2, 91, VisitorRequest.Visit)]
    protected virtual void VisitFunctionKindKeyword(SparkFunctionKindKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(2, 91, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFunctionKindKeyword(SparkFunctionKindKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(2, 91, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFunctionKindKeyword(SparkFunctionKindKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(2, 91, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFunctionKindKeyword(SparkFunctionKindKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    [DelegateRequest(2, 91, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFunctionKindKeyword(SparkFunctionKindKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// The cast to SqlIdent is what keeps this from calling itself: with a SparkIdent argument,
    /// overload resolution would pick this same method, since its parameter type is an exact match,
    /// and the call would recurse until the stack overflows. Casting makes the compiler bind to the
    /// SqlIdent overload of the same name instead.
    /// </summary>
    [DelegateRequest(2, 92, VisitorRequest.Visit)]
    protected virtual void VisitIdent(SparkIdent node, TContext ctx) => VisitIdent((SqlIdent)node, ctx);

    /// <summary>
    /// The same cast is needed in each of the Ident hooks below; removing it from any one of them
    /// makes that hook call itself without end.
    /// </summary>
    [DelegateRequest(2, 92, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIdent(SparkIdent node, TContext ctx) => BeforeChildrenIdent((SqlIdent)node, ctx);

    [DelegateRequest(2, 92, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIdent(SparkIdent node, TContext ctx) => AfterChildrenIdent((SqlIdent)node, ctx);

    [DelegateRequest(2, 92, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIdent(SparkIdent node, TContext ctx) => EnterNodeIdent((SqlIdent)node, ctx);

    [DelegateRequest(2, 92, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIdent(SparkIdent node, TContext ctx) => ExitNodeIdent((SqlIdent)node, ctx);

    /// <summary>
    /// The general keyword hooks end the keyword chain by forwarding to the Atom hooks. Overriding
    /// one of these methods in a subclass changes behaviour for every keyword node whose own hook
    /// forwards here and is not itself overridden.
    /// </summary>
    [DelegateRequest(2, 93, VisitorRequest.Visit)]
    protected virtual void VisitKeyword(SparkKeyword node, TContext ctx) => VisitAtom(node, ctx);

    [DelegateRequest(2, 93, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKeyword(SparkKeyword node, TContext ctx) => BeforeChildrenAtom(node, ctx);

    [DelegateRequest(2, 93, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKeyword(SparkKeyword node, TContext ctx) => AfterChildrenAtom(node, ctx);

    [DelegateRequest(2, 93, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKeyword(SparkKeyword node, TContext ctx) => EnterNodeAtom(node, ctx);

    [DelegateRequest(2, 93, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKeyword(SparkKeyword node, TContext ctx) => ExitNodeAtom(node, ctx);

    /// <summary>
    /// The general operator hooks likewise hand the node on to the Atom hooks, so operator nodes
    /// and keyword nodes reach the same Atom handling by default.
    /// </summary>
    [DelegateRequest(2, 94, VisitorRequest.Visit)]
    protected virtual void VisitOperator(SparkOperator node, TContext ctx) => VisitAtom(node, ctx);

    [DelegateRequest(2, 94, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOperator(SparkOperator node, TContext ctx) => BeforeChildrenAtom(node, ctx);

    [DelegateRequest(2, 94, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOperator(SparkOperator node, TContext ctx) => AfterChildrenAtom(node, ctx);

    [DelegateRequest(2, 94, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOperator(SparkOperator node, TContext ctx) => EnterNodeAtom(node, ctx);

    [DelegateRequest(2, 94, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOperator(SparkOperator node, TContext ctx) => ExitNodeAtom(node, ctx);

    /// <summary>
    /// Punctuators skip any middle layer: each callback kind goes straight to the matching Atom
    /// hook, so only an override here or on the Atom method changes how they are handled.
    /// </summary>
    [DelegateRequest(2, 95, VisitorRequest.Visit)]
    protected virtual void VisitPunctuator(SparkPunctuator node, TContext ctx) => VisitAtom(node, ctx);

    [DelegateRequest(2, 95, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPunctuator(SparkPunctuator node, TContext ctx) => BeforeChildrenAtom(node, ctx);

    [DelegateRequest(2, 95, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPunctuator(SparkPunctuator node, TContext ctx) => AfterChildrenAtom(node, ctx);

    [DelegateRequest(2, 95, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePunctuator(SparkPunctuator node, TContext ctx) => EnterNodeAtom(node, ctx);

    [DelegateRequest(2, 95, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePunctuator(SparkPunctuator node, TContext ctx) => ExitNodeAtom(node, ctx);

    /// <summary>
    /// Another keyword node that passes each callback kind up to the matching Keyword hook.
    /// </summary>
    [DelegateRequest(2, 96, VisitorRequest.Visit)]
    protected virtual void VisitSetDropKeyword(SparkSetDropKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(2, 96, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetDropKeyword(SparkSetDropKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(2, 96, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetDropKeyword(SparkSetDropKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(2, 96, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetDropKeyword(SparkSetDropKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    [DelegateRequest(2, 96, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetDropKeyword(SparkSetDropKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// Forwards all five callback kinds to the Keyword hooks in the same way as the entries above.
    /// </summary>
    [DelegateRequest(2, 97, VisitorRequest.Visit)]
    protected virtual void VisitShallowDeepKeyword(SparkShallowDeepKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(2, 97, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenShallowDeepKeyword(SparkShallowDeepKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(2, 97, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenShallowDeepKeyword(SparkShallowDeepKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(2, 97, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeShallowDeepKeyword(SparkShallowDeepKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    [DelegateRequest(2, 97, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeShallowDeepKeyword(SparkShallowDeepKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// Forwards all five callback kinds to the Keyword hooks, the last node type in this file to
    /// use that route.
    /// </summary>
    [DelegateRequest(2, 98, VisitorRequest.Visit)]
    protected virtual void VisitTablesViewsKeyword(SparkTablesViewsKeyword node, TContext ctx) => VisitKeyword(node, ctx);

    [DelegateRequest(2, 98, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTablesViewsKeyword(SparkTablesViewsKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(2, 98, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTablesViewsKeyword(SparkTablesViewsKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(2, 98, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTablesViewsKeyword(SparkTablesViewsKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

    [DelegateRequest(2, 98, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTablesViewsKeyword(SparkTablesViewsKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// Unlike the other keyword nodes here, the type alias keyword forwards to the
    /// TypeAliasKeywordBase hooks rather than to the Keyword hooks. So overriding VisitKeyword or
    /// another Keyword method does not reach this node by this route; the TypeAliasKeywordBase
    /// methods or these hooks must be overridden instead.
    /// </summary>
    [DelegateRequest(2, 99, VisitorRequest.Visit)]
    protected virtual void VisitTypeAliasKeyword(SparkTypeAliasKeyword node, TContext ctx) => VisitTypeAliasKeywordBase(node, ctx);

    [DelegateRequest(2, 99, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTypeAliasKeyword(SparkTypeAliasKeyword node, TContext ctx) => BeforeChildrenTypeAliasKeywordBase(node, ctx);

    [DelegateRequest(2, 99, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTypeAliasKeyword(SparkTypeAliasKeyword node, TContext ctx) => AfterChildrenTypeAliasKeywordBase(node, ctx);

    [DelegateRequest(2, 99, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTypeAliasKeyword(SparkTypeAliasKeyword node, TContext ctx) => EnterNodeTypeAliasKeywordBase(node, ctx);

    /// <summary>
    /// Closes the type alias set; as with the other four callback kinds, the exit step hands the
    /// node and context unchanged to its TypeAliasKeywordBase counterpart.
    /// </summary>
    [DelegateRequest(2, 99, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTypeAliasKeyword(SparkTypeAliasKeyword node, TContext ctx) => ExitNodeTypeAliasKeywordBase(node, ctx);
  }
}
