/*
 * Connects each syntax-tree node type of this SQL dialect to its own group of hook methods on the
 * enclosing provider. Each nested class derives from AstDelegate for one node type. Its primary
 * constructor takes the provider and a visitor request, passes the request to the base class, and
 * keeps the provider in a read-only field. Every override is a one-line forward that passes the
 * node and the caller's context through unchanged, so the provider's matching method decides what
 * happens to each node. Most delegates forward five hooks: Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode. The identifier delegate forwards only entry and exit, and the
 * merge-update delegate forwards only Visit.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Spark.Sql.Ast
{
    public abstract partial class SparkDelegateProvider<TContext> : Miberia.Hv.Sql.Ast.HvDelegateProvider<TContext>
    {
        #region "Terminal specialized delegates"

        private partial class IdentDelegate : AstDelegate<SparkIdent, TContext>
        {
            /// <summary>
            /// Entry for an identifier node goes to EnterNodeIdent with the context untouched. This
            /// declaration routes only entry and exit for identifiers; it overrides none of Visit,
            /// BeforeChildren or AfterChildren.
            /// </summary>
            protected override void EnterNode(SparkIdent node, TContext ctx) => owner.EnterNodeIdent(node, ctx);
            /// <summary>
            /// Exit gets the same node and context arguments that the base class supplies, and
            /// hands them to ExitNodeIdent without change, like the entry forward above.
            /// </summary>
            protected override void ExitNode(SparkIdent node, TContext ctx) => owner.ExitNodeIdent(node, ctx);
        }

        /// <summary>
        /// Binds SparkKeyword nodes to the provider's five keyword hooks. The request parameter
        /// goes only to the AstDelegate base constructor; this class never reads it again.
        /// </summary>
        private class KeywordDelegate(SparkDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkKeyword, TContext>(request)
        {
            /// <summary>
            /// The field has the same name as the constructor parameter, and only this initializer
            /// reads the parameter. The method bodies below therefore read the field, and the
            /// provider is stored once per delegate.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner = owner;

            /// <summary>
            /// Hook names follow one rule across this class: the base method name plus the node
            /// type name without its Spark prefix. For example, Visit on a SparkKeyword calls
            /// VisitKeyword, and ExitNode calls ExitNodeKeyword.
            /// </summary>
            protected override void Visit(SparkKeyword node, TContext ctx) => owner.VisitKeyword(node, ctx);
            protected override void BeforeChildren(SparkKeyword node, TContext ctx) => owner.BeforeChildrenKeyword(node, ctx);
            protected override void AfterChildren(SparkKeyword node, TContext ctx) => owner.AfterChildrenKeyword(node, ctx);
            protected override void EnterNode(SparkKeyword node, TContext ctx) => owner.EnterNodeKeyword(node, ctx);
            protected override void ExitNode(SparkKeyword node, TContext ctx) => owner.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Applies the same five-hook forward to SparkOperator nodes. Apart from the owner
        /// reference, this class declares no state of its own, so each call depends only on its
        /// arguments and on the provider.
        /// </summary>
        private class OperatorDelegate(SparkDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkOperator, TContext>(request)
        {
            /// <summary>
            /// Set once when the delegate is built and never reassigned, so each operator hook call
            /// reaches the provider given at construction.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner = owner;

            /// <summary>
            /// The operator node and context are handed over as received. Any result of visiting
            /// comes from VisitOperator's side effects, because this override returns nothing of
            /// its own.
            /// </summary>
            protected override void Visit(SparkOperator node, TContext ctx) => owner.VisitOperator(node, ctx);
            protected override void BeforeChildren(SparkOperator node, TContext ctx) => owner.BeforeChildrenOperator(node, ctx);
            protected override void AfterChildren(SparkOperator node, TContext ctx) => owner.AfterChildrenOperator(node, ctx);
            protected override void EnterNode(SparkOperator node, TContext ctx) => owner.EnterNodeOperator(node, ctx);
            protected override void ExitNode(SparkOperator node, TContext ctx) => owner.ExitNodeOperator(node, ctx);
        }

        /// <summary>
        /// Forwards all five hooks for SparkPunctuator nodes. The context object is the caller's
        /// and is never replaced here, so state that a hook records must live in ctx or in the
        /// provider.
        /// </summary>
        private class PunctuatorDelegate(SparkDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkPunctuator, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;

            protected override void Visit(SparkPunctuator node, TContext ctx) => owner.VisitPunctuator(node, ctx);
            /// <summary>
            /// BeforeChildren and AfterChildren are separate forwards, so the provider can respond
            /// to each of these two calls on one punctuator node with its own method.
            /// </summary>
            protected override void BeforeChildren(SparkPunctuator node, TContext ctx) => owner.BeforeChildrenPunctuator(node, ctx);
            protected override void AfterChildren(SparkPunctuator node, TContext ctx) => owner.AfterChildrenPunctuator(node, ctx);
            protected override void EnterNode(SparkPunctuator node, TContext ctx) => owner.EnterNodePunctuator(node, ctx);
            protected override void ExitNode(SparkPunctuator node, TContext ctx) => owner.ExitNodePunctuator(node, ctx);
        }

        /// <summary>
        /// Routes SparkSetDropKeyword nodes to the provider's SetDropKeyword hooks. The structure
        /// is the same as the keyword delegate, with only the node type and hook suffix changed.
        /// </summary>
        private class SetDropKeywordDelegate(SparkDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkSetDropKeyword, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;

            /// <summary>
            /// Following the naming rule, SparkSetDropKeyword becomes the SetDropKeyword suffix on
            /// each of the five hooks.
            /// </summary>
            protected override void Visit(SparkSetDropKeyword node, TContext ctx) => owner.VisitSetDropKeyword(node, ctx);
            protected override void BeforeChildren(SparkSetDropKeyword node, TContext ctx) => owner.BeforeChildrenSetDropKeyword(node, ctx);
            protected override void AfterChildren(SparkSetDropKeyword node, TContext ctx) => owner.AfterChildrenSetDropKeyword(node, ctx);
            protected override void EnterNode(SparkSetDropKeyword node, TContext ctx) => owner.EnterNodeSetDropKeyword(node, ctx);
            protected override void ExitNode(SparkSetDropKeyword node, TContext ctx) => owner.ExitNodeSetDropKeyword(node, ctx);
        }

        /// <summary>
        /// Routes SparkShallowDeepKeyword nodes to the provider's ShallowDeepKeyword hooks. It has
        /// no branching, so every call reaches its hook whatever the node holds.
        /// </summary>
        private class ShallowDeepKeywordDelegate(SparkDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkShallowDeepKeyword, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;

            /// <summary>
            /// The node is passed without a type check or null check of its own; any checks on its
            /// contents belong to VisitShallowDeepKeyword.
            /// </summary>
            protected override void Visit(SparkShallowDeepKeyword node, TContext ctx) => owner.VisitShallowDeepKeyword(node, ctx);
            protected override void BeforeChildren(SparkShallowDeepKeyword node, TContext ctx) => owner.BeforeChildrenShallowDeepKeyword(node, ctx);
            protected override void AfterChildren(SparkShallowDeepKeyword node, TContext ctx) => owner.AfterChildrenShallowDeepKeyword(node, ctx);
            protected override void EnterNode(SparkShallowDeepKeyword node, TContext ctx) => owner.EnterNodeShallowDeepKeyword(node, ctx);
            protected override void ExitNode(SparkShallowDeepKeyword node, TContext ctx) => owner.ExitNodeShallowDeepKeyword(node, ctx);
        }

        /// <summary>
        /// Routes SparkTablesViewsKeyword nodes to the provider's TablesViewsKeyword hooks, with
        /// the same five one-to-one forwards.
        /// </summary>
        private class TablesViewsKeywordDelegate(SparkDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkTablesViewsKeyword, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;

            protected override void Visit(SparkTablesViewsKeyword node, TContext ctx) => owner.VisitTablesViewsKeyword(node, ctx);
            protected override void BeforeChildren(SparkTablesViewsKeyword node, TContext ctx) => owner.BeforeChildrenTablesViewsKeyword(node, ctx);
            protected override void AfterChildren(SparkTablesViewsKeyword node, TContext ctx) => owner.AfterChildrenTablesViewsKeyword(node, ctx);
            /// <summary>
            /// Entry and exit are forwarded separately from Visit, so a provider can override
            /// EnterNodeTablesViewsKeyword without touching the Visit hook for the same node type.
            /// </summary>
            protected override void EnterNode(SparkTablesViewsKeyword node, TContext ctx) => owner.EnterNodeTablesViewsKeyword(node, ctx);
            protected override void ExitNode(SparkTablesViewsKeyword node, TContext ctx) => owner.ExitNodeTablesViewsKeyword(node, ctx);
        }

        /// <summary>
        /// Routes SparkTypeAliasKeyword nodes to the provider's TypeAliasKeyword hooks. It is the
        /// last of the terminal-node delegates in this region.
        /// </summary>
        private class TypeAliasKeywordDelegate(SparkDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkTypeAliasKeyword, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;

            /// <summary>
            /// Like the other forwards, this override only calls the provider. To change what
            /// happens for type-alias keywords, change or override the provider hook rather than
            /// this delegate.
            /// </summary>
            protected override void Visit(SparkTypeAliasKeyword node, TContext ctx) => owner.VisitTypeAliasKeyword(node, ctx);
            protected override void BeforeChildren(SparkTypeAliasKeyword node, TContext ctx) => owner.BeforeChildrenTypeAliasKeyword(node, ctx);
            protected override void AfterChildren(SparkTypeAliasKeyword node, TContext ctx) => owner.AfterChildrenTypeAliasKeyword(node, ctx);
            protected override void EnterNode(SparkTypeAliasKeyword node, TContext ctx) => owner.EnterNodeTypeAliasKeyword(node, ctx);
            protected override void ExitNode(SparkTypeAliasKeyword node, TContext ctx) => owner.ExitNodeTypeAliasKeyword(node, ctx);
        }

        #endregion

        #region "NonTerminal specialized delegates"

        /// <summary>
        /// Starts the non-terminal delegates, beginning with SparkCreateDbSchemaComment. It
        /// forwards the same five hooks, and its constructor parameters are split over two lines
        /// only for length.
        /// </summary>
        private class CreateDbSchemaCommentDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkCreateDbSchemaComment, TContext>(request)
        {
            /// <summary>
            /// This class keeps its own copy of the owner reference, the same way as every other
            /// delegate in this region.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner = owner;
            /// <summary>
            /// For this node type, Visit maps to VisitCreateDbSchemaComment: the Spark prefix is
            /// dropped and the rest of the type name is kept as it is.
            /// </summary>
            protected override void Visit(SparkCreateDbSchemaComment node, TContext ctx)
                => owner.VisitCreateDbSchemaComment(node, ctx);

            protected override void BeforeChildren(SparkCreateDbSchemaComment node, TContext ctx)
                => owner.BeforeChildrenCreateDbSchemaComment(node, ctx);

            protected override void AfterChildren(SparkCreateDbSchemaComment node, TContext ctx)
                => owner.AfterChildrenCreateDbSchemaComment(node, ctx);

            protected override void EnterNode(SparkCreateDbSchemaComment node, TContext ctx)
                => owner.EnterNodeCreateDbSchemaComment(node, ctx);

            protected override void ExitNode(SparkCreateDbSchemaComment node, TContext ctx)
                => owner.ExitNodeCreateDbSchemaComment(node, ctx);
        }

        /// <summary>
        /// Routes SparkWithDatabaseProperties nodes to the provider's WithDatabaseProperties hooks.
        /// </summary>
        private class WithDatabasePropertiesDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkWithDatabaseProperties, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;
            /// <summary>
            /// The context passes straight through, so whatever VisitWithDatabaseProperties writes
            /// into ctx is visible to later hook calls that get the same context object.
            /// </summary>
            protected override void Visit(SparkWithDatabaseProperties node, TContext ctx)
                => owner.VisitWithDatabaseProperties(node, ctx);

            protected override void BeforeChildren(SparkWithDatabaseProperties node, TContext ctx)
                => owner.BeforeChildrenWithDatabaseProperties(node, ctx);

            protected override void AfterChildren(SparkWithDatabaseProperties node, TContext ctx)
                => owner.AfterChildrenWithDatabaseProperties(node, ctx);

            protected override void EnterNode(SparkWithDatabaseProperties node, TContext ctx)
                => owner.EnterNodeWithDatabaseProperties(node, ctx);

            protected override void ExitNode(SparkWithDatabaseProperties node, TContext ctx)
                => owner.ExitNodeWithDatabaseProperties(node, ctx);
        }

        /// <summary>
        /// Routes SparkCreateDatabaseSchema nodes to the provider's CreateDatabaseSchema hooks. The
        /// hook suffix differs from that of the schema-comment delegate above, so the two node
        /// types reach different provider methods.
        /// </summary>
        private class CreateDatabaseSchemaDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkCreateDatabaseSchema, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;
            protected override void Visit(SparkCreateDatabaseSchema node, TContext ctx)
                => owner.VisitCreateDatabaseSchema(node, ctx);

            protected override void BeforeChildren(SparkCreateDatabaseSchema node, TContext ctx)
                => owner.BeforeChildrenCreateDatabaseSchema(node, ctx);

            /// <summary>
            /// The AfterChildren forward is independent of BeforeChildren. A provider that pairs
            /// work across the two calls has to keep that pairing in its own state or in ctx.
            /// </summary>
            protected override void AfterChildren(SparkCreateDatabaseSchema node, TContext ctx)
                => owner.AfterChildrenCreateDatabaseSchema(node, ctx);

            protected override void EnterNode(SparkCreateDatabaseSchema node, TContext ctx)
                => owner.EnterNodeCreateDatabaseSchema(node, ctx);

            protected override void ExitNode(SparkCreateDatabaseSchema node, TContext ctx)
                => owner.ExitNodeCreateDatabaseSchema(node, ctx);
        }

        /// <summary>
        /// Routes SparkTableCloneClause nodes to the provider's TableCloneClause hooks.
        /// </summary>
        private class TableCloneClauseDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkTableCloneClause, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;
            /// <summary>
            /// For example, a SparkTableCloneClause node reaches VisitTableCloneClause,
            /// BeforeChildrenTableCloneClause, AfterChildrenTableCloneClause,
            /// EnterNodeTableCloneClause and ExitNodeTableCloneClause, one hook per override.
            /// </summary>
            protected override void Visit(SparkTableCloneClause node, TContext ctx)
                => owner.VisitTableCloneClause(node, ctx);

            protected override void BeforeChildren(SparkTableCloneClause node, TContext ctx)
                => owner.BeforeChildrenTableCloneClause(node, ctx);

            protected override void AfterChildren(SparkTableCloneClause node, TContext ctx)
                => owner.AfterChildrenTableCloneClause(node, ctx);

            protected override void EnterNode(SparkTableCloneClause node, TContext ctx)
                => owner.EnterNodeTableCloneClause(node, ctx);

            protected override void ExitNode(SparkTableCloneClause node, TContext ctx)
                => owner.ExitNodeTableCloneClause(node, ctx);
        }

        /// <summary>
        /// Routes SparkTableContentsSourceOption nodes to the provider's TableContentsSourceOption
        /// hooks.
        /// </summary>
        private class TableContentsSourceOptionDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkTableContentsSourceOption, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;
            protected override void Visit(SparkTableContentsSourceOption node, TContext ctx)
                => owner.VisitTableContentsSourceOption(node, ctx);

            protected override void BeforeChildren(SparkTableContentsSourceOption node, TContext ctx)
                => owner.BeforeChildrenTableContentsSourceOption(node, ctx);

            protected override void AfterChildren(SparkTableContentsSourceOption node, TContext ctx)
                => owner.AfterChildrenTableContentsSourceOption(node, ctx);

            /// <summary>
            /// The entry forward adds no work of its own, so it costs no more than the provider
            /// hook it calls.
            /// </summary>
            protected override void EnterNode(SparkTableContentsSourceOption node, TContext ctx)
                => owner.EnterNodeTableContentsSourceOption(node, ctx);

            protected override void ExitNode(SparkTableContentsSourceOption node, TContext ctx)
                => owner.ExitNodeTableContentsSourceOption(node, ctx);
        }

        /// <summary>
        /// Routes SparkDataSourceOptions nodes to the provider's DataSourceOptions hooks, with the
        /// usual five forwards.
        /// </summary>
        private class DataSourceOptionsDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkDataSourceOptions, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;
            protected override void Visit(SparkDataSourceOptions node, TContext ctx)
                => owner.VisitDataSourceOptions(node, ctx);

            protected override void BeforeChildren(SparkDataSourceOptions node, TContext ctx)
                => owner.BeforeChildrenDataSourceOptions(node, ctx);

            protected override void AfterChildren(SparkDataSourceOptions node, TContext ctx)
                => owner.AfterChildrenDataSourceOptions(node, ctx);

            protected override void EnterNode(SparkDataSourceOptions node, TContext ctx)
                => owner.EnterNodeDataSourceOptions(node, ctx);

            protected override void ExitNode(SparkDataSourceOptions node, TContext ctx)
                => owner.ExitNodeDataSourceOptions(node, ctx);
        }

        /// <summary>
        /// Routes SparkDescribeTable nodes to the provider's DescribeTable hooks.
        /// </summary>
        private class DescribeTableDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkDescribeTable, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;
            /// <summary>
            /// The provider's VisitDescribeTable receives the exact node instance that the base
            /// class hands to this override.
            /// </summary>
            protected override void Visit(SparkDescribeTable node, TContext ctx)
                => owner.VisitDescribeTable(node, ctx);

            protected override void BeforeChildren(SparkDescribeTable node, TContext ctx)
                => owner.BeforeChildrenDescribeTable(node, ctx);

            protected override void AfterChildren(SparkDescribeTable node, TContext ctx)
                => owner.AfterChildrenDescribeTable(node, ctx);

            protected override void EnterNode(SparkDescribeTable node, TContext ctx)
                => owner.EnterNodeDescribeTable(node, ctx);

            protected override void ExitNode(SparkDescribeTable node, TContext ctx)
                => owner.ExitNodeDescribeTable(node, ctx);
        }

        /// <summary>
        /// Routes SparkFromOrInKeyword nodes to the provider's FromOrInKeyword hooks. It is
        /// declared among the non-terminal delegates even though its name ends in Keyword.
        /// </summary>
        private class FromOrInKeywordDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkFromOrInKeyword, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;
            protected override void Visit(SparkFromOrInKeyword node, TContext ctx)
                => owner.VisitFromOrInKeyword(node, ctx);

            protected override void BeforeChildren(SparkFromOrInKeyword node, TContext ctx)
                => owner.BeforeChildrenFromOrInKeyword(node, ctx);

            protected override void AfterChildren(SparkFromOrInKeyword node, TContext ctx)
                => owner.AfterChildrenFromOrInKeyword(node, ctx);

            protected override void EnterNode(SparkFromOrInKeyword node, TContext ctx)
                => owner.EnterNodeFromOrInKeyword(node, ctx);

            protected override void ExitNode(SparkFromOrInKeyword node, TContext ctx)
                => owner.ExitNodeFromOrInKeyword(node, ctx);
        }

        /// <summary>
        /// Routes SparkBinaryArgumentExpr nodes to the provider's BinaryArgumentExpr hooks. This is
        /// a separate delegate from the one for SparkBinaryExpr below, so each of the two node
        /// types has its own hooks.
        /// </summary>
        private class BinaryArgumentExprDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkBinaryArgumentExpr, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;
            protected override void Visit(SparkBinaryArgumentExpr node, TContext ctx)
                => owner.VisitBinaryArgumentExpr(node, ctx);

            protected override void BeforeChildren(SparkBinaryArgumentExpr node, TContext ctx)
                => owner.BeforeChildrenBinaryArgumentExpr(node, ctx);

            protected override void AfterChildren(SparkBinaryArgumentExpr node, TContext ctx)
                => owner.AfterChildrenBinaryArgumentExpr(node, ctx);

            protected override void EnterNode(SparkBinaryArgumentExpr node, TContext ctx)
                => owner.EnterNodeBinaryArgumentExpr(node, ctx);

            protected override void ExitNode(SparkBinaryArgumentExpr node, TContext ctx)
                => owner.ExitNodeBinaryArgumentExpr(node, ctx);
        }

        /// <summary>
        /// Routes SparkBinaryExpr nodes to the provider's BinaryExpr hooks.
        /// </summary>
        private class BinaryExprDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkBinaryExpr, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;
            protected override void Visit(SparkBinaryExpr node, TContext ctx)
                => owner.VisitBinaryExpr(node, ctx);

            /// <summary>
            /// Only the node and context are forwarded, so the provider hook must get any operand
            /// details it needs from the node itself.
            /// </summary>
            protected override void BeforeChildren(SparkBinaryExpr node, TContext ctx)
                => owner.BeforeChildrenBinaryExpr(node, ctx);

            protected override void AfterChildren(SparkBinaryExpr node, TContext ctx)
                => owner.AfterChildrenBinaryExpr(node, ctx);

            protected override void EnterNode(SparkBinaryExpr node, TContext ctx)
                => owner.EnterNodeBinaryExpr(node, ctx);

            protected override void ExitNode(SparkBinaryExpr node, TContext ctx)
                => owner.ExitNodeBinaryExpr(node, ctx);
        }

        /// <summary>
        /// Routes SparkIntervalUnitValue nodes to the provider's IntervalUnitValue hooks.
        /// </summary>
        private class IntervalUnitValueDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkIntervalUnitValue, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;
            protected override void Visit(SparkIntervalUnitValue node, TContext ctx)
                => owner.VisitIntervalUnitValue(node, ctx);

            protected override void BeforeChildren(SparkIntervalUnitValue node, TContext ctx)
                => owner.BeforeChildrenIntervalUnitValue(node, ctx);

            protected override void AfterChildren(SparkIntervalUnitValue node, TContext ctx)
                => owner.AfterChildrenIntervalUnitValue(node, ctx);

            protected override void EnterNode(SparkIntervalUnitValue node, TContext ctx)
                => owner.EnterNodeIntervalUnitValue(node, ctx);

            protected override void ExitNode(SparkIntervalUnitValue node, TContext ctx)
                => owner.ExitNodeIntervalUnitValue(node, ctx);
        }

        /// <summary>
        /// Routes SparkMultiUnitsIntervalExpr nodes to the provider's MultiUnitsIntervalExpr hooks.
        /// It is separate from the single interval-unit delegate above, so the two node types do
        /// not share hooks.
        /// </summary>
        private class MultiUnitsIntervalExprDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkMultiUnitsIntervalExpr, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;
            protected override void Visit(SparkMultiUnitsIntervalExpr node, TContext ctx)
                => owner.VisitMultiUnitsIntervalExpr(node, ctx);

            protected override void BeforeChildren(SparkMultiUnitsIntervalExpr node, TContext ctx)
                => owner.BeforeChildrenMultiUnitsIntervalExpr(node, ctx);

            protected override void AfterChildren(SparkMultiUnitsIntervalExpr node, TContext ctx)
                => owner.AfterChildrenMultiUnitsIntervalExpr(node, ctx);

            protected override void EnterNode(SparkMultiUnitsIntervalExpr node, TContext ctx)
                => owner.EnterNodeMultiUnitsIntervalExpr(node, ctx);

            protected override void ExitNode(SparkMultiUnitsIntervalExpr node, TContext ctx)
                => owner.ExitNodeMultiUnitsIntervalExpr(node, ctx);
        }

        /// <summary>
        /// Routes SparkFileFromElement nodes to the provider's FileFromElement hooks.
        /// </summary>
        private class FileFromElementDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkFileFromElement, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;
            protected override void Visit(SparkFileFromElement node, TContext ctx)
                => owner.VisitFileFromElement(node, ctx);

            protected override void BeforeChildren(SparkFileFromElement node, TContext ctx)
                => owner.BeforeChildrenFileFromElement(node, ctx);

            protected override void AfterChildren(SparkFileFromElement node, TContext ctx)
                => owner.AfterChildrenFileFromElement(node, ctx);

            protected override void EnterNode(SparkFileFromElement node, TContext ctx)
                => owner.EnterNodeFileFromElement(node, ctx);

            protected override void ExitNode(SparkFileFromElement node, TContext ctx)
                => owner.ExitNodeFileFromElement(node, ctx);
        }

        /// <summary>
        /// Routes SparkLateralTableFactor nodes to the provider's LateralTableFactor hooks.
        /// </summary>
        private class LateralTableFactorDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkLateralTableFactor, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;
            protected override void Visit(SparkLateralTableFactor node, TContext ctx)
                => owner.VisitLateralTableFactor(node, ctx);

            protected override void BeforeChildren(SparkLateralTableFactor node, TContext ctx)
                => owner.BeforeChildrenLateralTableFactor(node, ctx);

            protected override void AfterChildren(SparkLateralTableFactor node, TContext ctx)
                => owner.AfterChildrenLateralTableFactor(node, ctx);

            protected override void EnterNode(SparkLateralTableFactor node, TContext ctx)
                => owner.EnterNodeLateralTableFactor(node, ctx);

            protected override void ExitNode(SparkLateralTableFactor node, TContext ctx)
                => owner.ExitNodeLateralTableFactor(node, ctx);
        }

        /// <summary>
        /// Routes SparkInsertIntoBody nodes to the provider's InsertIntoBody hooks.
        /// </summary>
        private class InsertIntoBodyDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkInsertIntoBody, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;
            protected override void Visit(SparkInsertIntoBody node, TContext ctx)
                => owner.VisitInsertIntoBody(node, ctx);

            protected override void BeforeChildren(SparkInsertIntoBody node, TContext ctx)
                => owner.BeforeChildrenInsertIntoBody(node, ctx);

            protected override void AfterChildren(SparkInsertIntoBody node, TContext ctx)
                => owner.AfterChildrenInsertIntoBody(node, ctx);

            protected override void EnterNode(SparkInsertIntoBody node, TContext ctx)
                => owner.EnterNodeInsertIntoBody(node, ctx);

            protected override void ExitNode(SparkInsertIntoBody node, TContext ctx)
                => owner.ExitNodeInsertIntoBody(node, ctx);
        }

        /// <summary>
        /// Routes SparkInsertStatementBody nodes to the provider's InsertStatementBody hooks. It is
        /// distinct from the insert-into-body delegate above, so a change to one leaves the other
        /// node type's hooks unaffected.
        /// </summary>
        private class InsertStatementBodyDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkInsertStatementBody, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;
            protected override void Visit(SparkInsertStatementBody node, TContext ctx)
                => owner.VisitInsertStatementBody(node, ctx);

            protected override void BeforeChildren(SparkInsertStatementBody node, TContext ctx)
                => owner.BeforeChildrenInsertStatementBody(node, ctx);

            protected override void AfterChildren(SparkInsertStatementBody node, TContext ctx)
                => owner.AfterChildrenInsertStatementBody(node, ctx);

            protected override void EnterNode(SparkInsertStatementBody node, TContext ctx)
                => owner.EnterNodeInsertStatementBody(node, ctx);

            protected override void ExitNode(SparkInsertStatementBody node, TContext ctx)
                => owner.ExitNodeInsertStatementBody(node, ctx);
        }

        /// <summary>
        /// Routes SparkReplaceWhereClause nodes to the provider's ReplaceWhereClause hooks.
        /// </summary>
        private class ReplaceWhereClauseDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkReplaceWhereClause, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;
            protected override void Visit(SparkReplaceWhereClause node, TContext ctx)
                => owner.VisitReplaceWhereClause(node, ctx);

            protected override void BeforeChildren(SparkReplaceWhereClause node, TContext ctx)
                => owner.BeforeChildrenReplaceWhereClause(node, ctx);

            protected override void AfterChildren(SparkReplaceWhereClause node, TContext ctx)
                => owner.AfterChildrenReplaceWhereClause(node, ctx);

            protected override void EnterNode(SparkReplaceWhereClause node, TContext ctx)
                => owner.EnterNodeReplaceWhereClause(node, ctx);

            protected override void ExitNode(SparkReplaceWhereClause node, TContext ctx)
                => owner.ExitNodeReplaceWhereClause(node, ctx);
        }

        /// <summary>
        /// Routes SparkMergeInsertSpecification nodes to all five MergeInsertSpecification hooks on
        /// the provider. Compare it with the merge-update delegate below, which forwards only one
        /// hook.
        /// </summary>
        private class MergeInsertSpecificationDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkMergeInsertSpecification, TContext>(request)
        {
            private readonly SparkDelegateProvider<TContext> owner = owner;
            protected override void Visit(SparkMergeInsertSpecification node, TContext ctx)
                => owner.VisitMergeInsertSpecification(node, ctx);

            protected override void BeforeChildren(SparkMergeInsertSpecification node, TContext ctx)
                => owner.BeforeChildrenMergeInsertSpecification(node, ctx);

            protected override void AfterChildren(SparkMergeInsertSpecification node, TContext ctx)
                => owner.AfterChildrenMergeInsertSpecification(node, ctx);

            protected override void EnterNode(SparkMergeInsertSpecification node, TContext ctx)
                => owner.EnterNodeMergeInsertSpecification(node, ctx);

            /// <summary>
            /// Exit is the last of the five forwards for merge-insert nodes, and like the others it
            /// adds no work around the provider call.
            /// </summary>
            protected override void ExitNode(SparkMergeInsertSpecification node, TContext ctx)
                => owner.ExitNodeMergeInsertSpecification(node, ctx);
        }

        private partial class MergeUpdateSpecificationDelegate(SparkDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : AstDelegate<SparkMergeUpdateSpecification, TContext>(request)
        {
            /// <summary>
            /// The owner reference is held the same way as in the other delegates, although this
            /// declaration uses it only for Visit.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner = owner;
            /// <summary>
            /// For merge-update nodes, this declaration routes only Visit, to
            /// VisitMergeUpdateSpecification; it does not override BeforeChildren, AfterChildren,
            /// EnterNode or ExitNode.
            /// </summary>
            protected override void Visit(SparkMergeUpdateSpecification node, TContext ctx)
                => owner.VisitMergeUpdateSpecification(node, ctx);
        }

        #endregion
    }
}
