/*
 * Connects a visitor walk over Spark SQL AST nodes to per-node hook methods on the enclosing
 * provider. Each nested class is tied by AstDelegate's generic argument to one Spark node type. It
 * overrides the traversal hooks Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode, or
 * just three of them for the SetDropKeyword delegate. Each override passes the same node and
 * context to the owner method named after that hook and node. Control runs from the AstDelegate
 * base into an override and then into the owner. The delegates hold only their readonly owner; the
 * AstDelegate base decides which hooks fire and when.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.CodeModeling.Spark.Sql.AST;

public abstract partial class SparkDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    #region Nested Types
    private partial class SetDropKeywordDelegate : AstDelegate<SparkSetDropKeyword, TContext>
    {
        /// <summary>
        /// Hands the after-children step for a SparkSetDropKeyword node to the owner, with node and
        /// ctx unchanged. Any state built up across hooks must therefore live in ctx or in the
        /// owner, since this delegate keeps none of its own.
        /// </summary>
        protected override void AfterChildren(SparkSetDropKeyword node, TContext ctx)
        {
            this.owner.AfterChildrenSetDropKeyword(node, ctx);
        }

        /// <summary>
        /// EnterNodeSetDropKeyword gets the node exactly as the traversal supplied it; no check or
        /// conversion happens here, so a null node would reach the owner hook as is.
        /// </summary>
        protected override void EnterNode(SparkSetDropKeyword node, TContext ctx)
        {
            this.owner.EnterNodeSetDropKeyword(node, ctx);
        }

        /// <summary>
        /// Pairs with EnterNode above. What runs between the two calls, and whether both always
        /// run, is up to the AstDelegate base, not this override.
        /// </summary>
        protected override void ExitNode(SparkSetDropKeyword node, TContext ctx)
        {
            this.owner.ExitNodeSetDropKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkShallowDeepKeyword nodes to the owner's ShallowDeepKeyword hooks. Because the
    /// generic argument fixes the node type, each override receives an already typed node and calls
    /// the owner without a cast.
    /// </summary>
    private class ShallowDeepKeywordDelegate : AstDelegate<SparkShallowDeepKeyword, TContext>
    {
        /// <summary>
        /// The provider that receives every forwarded call. It is readonly and set only in the
        /// constructor, so a delegate stays bound to one provider for its whole life.
        /// </summary>
        private readonly SparkDelegateProvider<TContext> owner;

        /// <summary>
        /// The VisitorRequest is handed straight to the AstDelegate base and is not stored here;
        /// only the owner is kept. A null owner is not rejected here, but the first hook call would
        /// then throw NullReferenceException.
        /// </summary>
        public ShallowDeepKeywordDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards with no filtering, so every call the base makes to Visit for this node type
        /// lands in VisitShallowDeepKeyword.
        /// </summary>
        protected override void Visit(SparkShallowDeepKeyword node, TContext ctx)
        {
            this.owner.VisitShallowDeepKeyword(node, ctx);
        }

        protected override void BeforeChildren(SparkShallowDeepKeyword node, TContext ctx)
        {
            this.owner.BeforeChildrenShallowDeepKeyword(node, ctx);
        }

        protected override void AfterChildren(SparkShallowDeepKeyword node, TContext ctx)
        {
            this.owner.AfterChildrenShallowDeepKeyword(node, ctx);
        }

        protected override void EnterNode(SparkShallowDeepKeyword node, TContext ctx)
        {
            this.owner.EnterNodeShallowDeepKeyword(node, ctx);
        }

        protected override void ExitNode(SparkShallowDeepKeyword node, TContext ctx)
        {
            this.owner.ExitNodeShallowDeepKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkTablesViewsKeyword nodes to the owner's TablesViewsKeyword hooks. Hook names
    /// follow the pattern step plus node name, for example EnterNodeTablesViewsKeyword. Renaming
    /// one side breaks the build rather than silently dropping a call.
    /// </summary>
    private class TablesViewsKeywordDelegate : AstDelegate<SparkTablesViewsKeyword, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        /// <summary>
        /// The owner and request play the same roles as in every other delegate in this class:
        /// owner is kept, request goes to the base.
        /// </summary>
        public TablesViewsKeywordDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkTablesViewsKeyword node, TContext ctx)
        {
            this.owner.VisitTablesViewsKeyword(node, ctx);
        }

        protected override void BeforeChildren(SparkTablesViewsKeyword node, TContext ctx)
        {
            this.owner.BeforeChildrenTablesViewsKeyword(node, ctx);
        }

        protected override void AfterChildren(SparkTablesViewsKeyword node, TContext ctx)
        {
            this.owner.AfterChildrenTablesViewsKeyword(node, ctx);
        }

        protected override void EnterNode(SparkTablesViewsKeyword node, TContext ctx)
        {
            this.owner.EnterNodeTablesViewsKeyword(node, ctx);
        }

        protected override void ExitNode(SparkTablesViewsKeyword node, TContext ctx)
        {
            this.owner.ExitNodeTablesViewsKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkTypeAliasKeyword nodes to the owner's TypeAliasKeyword hooks. All five overrides
    /// pass the caller's ctx object through, so a hook can read what an earlier hook on the same or
    /// a parent node stored there.
    /// </summary>
    private class TypeAliasKeywordDelegate : AstDelegate<SparkTypeAliasKeyword, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public TypeAliasKeywordDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkTypeAliasKeyword node, TContext ctx)
        {
            this.owner.VisitTypeAliasKeyword(node, ctx);
        }

        protected override void BeforeChildren(SparkTypeAliasKeyword node, TContext ctx)
        {
            this.owner.BeforeChildrenTypeAliasKeyword(node, ctx);
        }

        protected override void AfterChildren(SparkTypeAliasKeyword node, TContext ctx)
        {
            this.owner.AfterChildrenTypeAliasKeyword(node, ctx);
        }

        protected override void EnterNode(SparkTypeAliasKeyword node, TContext ctx)
        {
            this.owner.EnterNodeTypeAliasKeyword(node, ctx);
        }

        protected override void ExitNode(SparkTypeAliasKeyword node, TContext ctx)
        {
            this.owner.ExitNodeTypeAliasKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkCreateDbSchemaComment nodes to the owner's CreateDbSchemaComment hooks. The
    /// delegate adds no logic, so changes in how this node is handled belong in those owner
    /// methods.
    /// </summary>
    private class CreateDbSchemaCommentDelegate : AstDelegate<SparkCreateDbSchemaComment, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public CreateDbSchemaCommentDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// VisitCreateDbSchemaComment is called with the typed node; the return value, if the owner
        /// method has one, is discarded because Visit returns void.
        /// </summary>
        protected override void Visit(SparkCreateDbSchemaComment node, TContext ctx)
        {
            this.owner.VisitCreateDbSchemaComment(node, ctx);
        }

        protected override void BeforeChildren(SparkCreateDbSchemaComment node, TContext ctx)
        {
            this.owner.BeforeChildrenCreateDbSchemaComment(node, ctx);
        }

        protected override void AfterChildren(SparkCreateDbSchemaComment node, TContext ctx)
        {
            this.owner.AfterChildrenCreateDbSchemaComment(node, ctx);
        }

        protected override void EnterNode(SparkCreateDbSchemaComment node, TContext ctx)
        {
            this.owner.EnterNodeCreateDbSchemaComment(node, ctx);
        }

        protected override void ExitNode(SparkCreateDbSchemaComment node, TContext ctx)
        {
            this.owner.ExitNodeCreateDbSchemaComment(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkWithDatabaseProperties nodes to the owner's WithDatabaseProperties hooks. As
    /// with every delegate here, the owner reference cannot change after construction.
    /// </summary>
    private class WithDatabasePropertiesDelegate : AstDelegate<SparkWithDatabaseProperties, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public WithDatabasePropertiesDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkWithDatabaseProperties node, TContext ctx)
        {
            this.owner.VisitWithDatabaseProperties(node, ctx);
        }

        protected override void BeforeChildren(SparkWithDatabaseProperties node, TContext ctx)
        {
            this.owner.BeforeChildrenWithDatabaseProperties(node, ctx);
        }

        protected override void AfterChildren(SparkWithDatabaseProperties node, TContext ctx)
        {
            this.owner.AfterChildrenWithDatabaseProperties(node, ctx);
        }

        protected override void EnterNode(SparkWithDatabaseProperties node, TContext ctx)
        {
            this.owner.EnterNodeWithDatabaseProperties(node, ctx);
        }

        protected override void ExitNode(SparkWithDatabaseProperties node, TContext ctx)
        {
            this.owner.ExitNodeWithDatabaseProperties(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkCreateDatabaseSchema nodes to the owner's CreateDatabaseSchema hooks. The five
    /// overrides map one to one onto five owner methods, with no hook merged or skipped.
    /// </summary>
    private class CreateDatabaseSchemaDelegate : AstDelegate<SparkCreateDatabaseSchema, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public CreateDatabaseSchemaDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkCreateDatabaseSchema node, TContext ctx)
        {
            this.owner.VisitCreateDatabaseSchema(node, ctx);
        }

        /// <summary>
        /// BeforeChildrenCreateDatabaseSchema is only reached through this override. Any work that
        /// must happen before the node's children are handled therefore goes in that owner method.
        /// </summary>
        protected override void BeforeChildren(SparkCreateDatabaseSchema node, TContext ctx)
        {
            this.owner.BeforeChildrenCreateDatabaseSchema(node, ctx);
        }

        protected override void AfterChildren(SparkCreateDatabaseSchema node, TContext ctx)
        {
            this.owner.AfterChildrenCreateDatabaseSchema(node, ctx);
        }

        protected override void EnterNode(SparkCreateDatabaseSchema node, TContext ctx)
        {
            this.owner.EnterNodeCreateDatabaseSchema(node, ctx);
        }

        protected override void ExitNode(SparkCreateDatabaseSchema node, TContext ctx)
        {
            this.owner.ExitNodeCreateDatabaseSchema(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkTableCloneClause nodes to the owner's TableCloneClause hooks, passing node and
    /// ctx unchanged through each of the five overrides.
    /// </summary>
    private class TableCloneClauseDelegate : AstDelegate<SparkTableCloneClause, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public TableCloneClauseDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkTableCloneClause node, TContext ctx)
        {
            this.owner.VisitTableCloneClause(node, ctx);
        }

        protected override void BeforeChildren(SparkTableCloneClause node, TContext ctx)
        {
            this.owner.BeforeChildrenTableCloneClause(node, ctx);
        }

        protected override void AfterChildren(SparkTableCloneClause node, TContext ctx)
        {
            this.owner.AfterChildrenTableCloneClause(node, ctx);
        }

        protected override void EnterNode(SparkTableCloneClause node, TContext ctx)
        {
            this.owner.EnterNodeTableCloneClause(node, ctx);
        }

        protected override void ExitNode(SparkTableCloneClause node, TContext ctx)
        {
            this.owner.ExitNodeTableCloneClause(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkLocation nodes to the owner's Location hooks. Like the other forwarding
    /// overrides, each call is a single statement, so an exception from an owner hook propagates
    /// straight back to the traversal.
    /// </summary>
    private class LocationDelegate : AstDelegate<SparkLocation, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public LocationDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkLocation node, TContext ctx)
        {
            this.owner.VisitLocation(node, ctx);
        }

        protected override void BeforeChildren(SparkLocation node, TContext ctx)
        {
            this.owner.BeforeChildrenLocation(node, ctx);
        }

        protected override void AfterChildren(SparkLocation node, TContext ctx)
        {
            this.owner.AfterChildrenLocation(node, ctx);
        }

        protected override void EnterNode(SparkLocation node, TContext ctx)
        {
            this.owner.EnterNodeLocation(node, ctx);
        }

        protected override void ExitNode(SparkLocation node, TContext ctx)
        {
            this.owner.ExitNodeLocation(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkTableContentsSourceOption nodes to the owner's TableContentsSourceOption hooks,
    /// keeping the same five-hook shape as the other delegates.
    /// </summary>
    private class TableContentsSourceOptionDelegate : AstDelegate<SparkTableContentsSourceOption, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public TableContentsSourceOptionDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkTableContentsSourceOption node, TContext ctx)
        {
            this.owner.VisitTableContentsSourceOption(node, ctx);
        }

        protected override void BeforeChildren(SparkTableContentsSourceOption node, TContext ctx)
        {
            this.owner.BeforeChildrenTableContentsSourceOption(node, ctx);
        }

        protected override void AfterChildren(SparkTableContentsSourceOption node, TContext ctx)
        {
            this.owner.AfterChildrenTableContentsSourceOption(node, ctx);
        }

        protected override void EnterNode(SparkTableContentsSourceOption node, TContext ctx)
        {
            this.owner.EnterNodeTableContentsSourceOption(node, ctx);
        }

        protected override void ExitNode(SparkTableContentsSourceOption node, TContext ctx)
        {
            this.owner.ExitNodeTableContentsSourceOption(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkDataSourceOptions nodes to the owner's DataSourceOptions hooks. The node type
    /// here is fixed by the generic argument, so a node of another type is never passed to these
    /// overrides as this type.
    /// </summary>
    private class DataSourceOptionsDelegate : AstDelegate<SparkDataSourceOptions, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public DataSourceOptionsDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkDataSourceOptions node, TContext ctx)
        {
            this.owner.VisitDataSourceOptions(node, ctx);
        }

        protected override void BeforeChildren(SparkDataSourceOptions node, TContext ctx)
        {
            this.owner.BeforeChildrenDataSourceOptions(node, ctx);
        }

        protected override void AfterChildren(SparkDataSourceOptions node, TContext ctx)
        {
            this.owner.AfterChildrenDataSourceOptions(node, ctx);
        }

        protected override void EnterNode(SparkDataSourceOptions node, TContext ctx)
        {
            this.owner.EnterNodeDataSourceOptions(node, ctx);
        }

        protected override void ExitNode(SparkDataSourceOptions node, TContext ctx)
        {
            this.owner.ExitNodeDataSourceOptions(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkDescribeTable nodes to the owner's DescribeTable hooks. No state is kept between
    /// calls, so one instance can serve many SparkDescribeTable nodes in turn.
    /// </summary>
    private class DescribeTableDelegate : AstDelegate<SparkDescribeTable, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public DescribeTableDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkDescribeTable node, TContext ctx)
        {
            this.owner.VisitDescribeTable(node, ctx);
        }

        protected override void BeforeChildren(SparkDescribeTable node, TContext ctx)
        {
            this.owner.BeforeChildrenDescribeTable(node, ctx);
        }

        protected override void AfterChildren(SparkDescribeTable node, TContext ctx)
        {
            this.owner.AfterChildrenDescribeTable(node, ctx);
        }

        protected override void EnterNode(SparkDescribeTable node, TContext ctx)
        {
            this.owner.EnterNodeDescribeTable(node, ctx);
        }

        protected override void ExitNode(SparkDescribeTable node, TContext ctx)
        {
            this.owner.ExitNodeDescribeTable(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkFromOrInKeyword nodes to the owner's FromOrInKeyword hooks. Each override is a
    /// direct pass-through, so behaviour for this node depends entirely on the owner.
    /// </summary>
    private class FromOrInKeywordDelegate : AstDelegate<SparkFromOrInKeyword, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public FromOrInKeywordDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkFromOrInKeyword node, TContext ctx)
        {
            this.owner.VisitFromOrInKeyword(node, ctx);
        }

        protected override void BeforeChildren(SparkFromOrInKeyword node, TContext ctx)
        {
            this.owner.BeforeChildrenFromOrInKeyword(node, ctx);
        }

        protected override void AfterChildren(SparkFromOrInKeyword node, TContext ctx)
        {
            this.owner.AfterChildrenFromOrInKeyword(node, ctx);
        }

        protected override void EnterNode(SparkFromOrInKeyword node, TContext ctx)
        {
            this.owner.EnterNodeFromOrInKeyword(node, ctx);
        }

        protected override void ExitNode(SparkFromOrInKeyword node, TContext ctx)
        {
            this.owner.ExitNodeFromOrInKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkBinaryArgumentExpr nodes to the owner's BinaryArgumentExpr hooks. These are
    /// separate from the BinaryExpr hooks below, so handling one node type does not cover the
    /// other.
    /// </summary>
    private class BinaryArgumentExprDelegate : AstDelegate<SparkBinaryArgumentExpr, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public BinaryArgumentExprDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkBinaryArgumentExpr node, TContext ctx)
        {
            this.owner.VisitBinaryArgumentExpr(node, ctx);
        }

        protected override void BeforeChildren(SparkBinaryArgumentExpr node, TContext ctx)
        {
            this.owner.BeforeChildrenBinaryArgumentExpr(node, ctx);
        }

        protected override void AfterChildren(SparkBinaryArgumentExpr node, TContext ctx)
        {
            this.owner.AfterChildrenBinaryArgumentExpr(node, ctx);
        }

        protected override void EnterNode(SparkBinaryArgumentExpr node, TContext ctx)
        {
            this.owner.EnterNodeBinaryArgumentExpr(node, ctx);
        }

        protected override void ExitNode(SparkBinaryArgumentExpr node, TContext ctx)
        {
            this.owner.ExitNodeBinaryArgumentExpr(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkBinaryExpr nodes to the owner's BinaryExpr hooks. A SparkBinaryExpr found inside
    /// another node still reaches these hooks through this delegate, with the same ctx object the
    /// outer node's hooks saw.
    /// </summary>
    private class BinaryExprDelegate : AstDelegate<SparkBinaryExpr, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public BinaryExprDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkBinaryExpr node, TContext ctx)
        {
            this.owner.VisitBinaryExpr(node, ctx);
        }

        protected override void BeforeChildren(SparkBinaryExpr node, TContext ctx)
        {
            this.owner.BeforeChildrenBinaryExpr(node, ctx);
        }

        protected override void AfterChildren(SparkBinaryExpr node, TContext ctx)
        {
            this.owner.AfterChildrenBinaryExpr(node, ctx);
        }

        protected override void EnterNode(SparkBinaryExpr node, TContext ctx)
        {
            this.owner.EnterNodeBinaryExpr(node, ctx);
        }

        protected override void ExitNode(SparkBinaryExpr node, TContext ctx)
        {
            this.owner.ExitNodeBinaryExpr(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkLateralTableFactor nodes to the owner's LateralTableFactor hooks, passing node
    /// and ctx straight through.
    /// </summary>
    private class LateralTableFactorDelegate : AstDelegate<SparkLateralTableFactor, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public LateralTableFactorDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkLateralTableFactor node, TContext ctx)
        {
            this.owner.VisitLateralTableFactor(node, ctx);
        }

        protected override void BeforeChildren(SparkLateralTableFactor node, TContext ctx)
        {
            this.owner.BeforeChildrenLateralTableFactor(node, ctx);
        }

        protected override void AfterChildren(SparkLateralTableFactor node, TContext ctx)
        {
            this.owner.AfterChildrenLateralTableFactor(node, ctx);
        }

        protected override void EnterNode(SparkLateralTableFactor node, TContext ctx)
        {
            this.owner.EnterNodeLateralTableFactor(node, ctx);
        }

        protected override void ExitNode(SparkLateralTableFactor node, TContext ctx)
        {
            this.owner.ExitNodeLateralTableFactor(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkInsertIntoBody nodes to the InsertIntoBody hooks. Unlike most delegates here,
    /// every override first converts the node to the ANSI SQL node type from Miberia.AnsiSql.AST.
    /// </summary>
    private class InsertIntoBodyDelegate : AstDelegate<SparkInsertIntoBody, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public InsertIntoBodyDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkInsertIntoBody node, TContext ctx)
        {
            // The conversion to SqlInsertIntoBody makes the call bind to a hook whose parameter is
            // the ANSI SQL type. For example, Visit on a SparkInsertIntoBody n calls
            // VisitInsertIntoBody with n typed as SqlInsertIntoBody, so the owner's handling for
            // the ANSI node also applies to Spark insert bodies.
            owner.VisitInsertIntoBody((Miberia.AnsiSql.AST.SqlInsertIntoBody)node, ctx);
        }

        protected override void BeforeChildren(SparkInsertIntoBody node, TContext ctx)
        {
            owner.BeforeChildrenInsertIntoBody((Miberia.AnsiSql.AST.SqlInsertIntoBody)node, ctx);
        }

        protected override void AfterChildren(SparkInsertIntoBody node, TContext ctx)
        {
            owner.AfterChildrenInsertIntoBody((Miberia.AnsiSql.AST.SqlInsertIntoBody)node, ctx);
        }

        protected override void EnterNode(SparkInsertIntoBody node, TContext ctx)
        {
            owner.EnterNodeInsertIntoBody((Miberia.AnsiSql.AST.SqlInsertIntoBody)node, ctx);
        }

        protected override void ExitNode(SparkInsertIntoBody node, TContext ctx)
        {
            owner.ExitNodeInsertIntoBody((Miberia.AnsiSql.AST.SqlInsertIntoBody)node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkInsertStatementBody nodes to the InsertStatementBody hooks. As with
    /// InsertIntoBody, each override converts the node to
    /// Miberia.AnsiSql.AST.SqlInsertStatementBody before the call.
    /// </summary>
    private class InsertStatementBodyDelegate : AstDelegate<SparkInsertStatementBody, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public InsertStatementBodyDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkInsertStatementBody node, TContext ctx)
        {
            // The conversion selects the owner hook taking SqlInsertStatementBody. If it were
            // removed, the call would bind against the Spark type instead, and could pick a
            // different method or fail to compile.
            owner.VisitInsertStatementBody((Miberia.AnsiSql.AST.SqlInsertStatementBody)node, ctx);
        }

        protected override void BeforeChildren(SparkInsertStatementBody node, TContext ctx)
        {
            owner.BeforeChildrenInsertStatementBody((Miberia.AnsiSql.AST.SqlInsertStatementBody)node, ctx);
        }

        protected override void AfterChildren(SparkInsertStatementBody node, TContext ctx)
        {
            owner.AfterChildrenInsertStatementBody((Miberia.AnsiSql.AST.SqlInsertStatementBody)node, ctx);
        }

        protected override void EnterNode(SparkInsertStatementBody node, TContext ctx)
        {
            owner.EnterNodeInsertStatementBody((Miberia.AnsiSql.AST.SqlInsertStatementBody)node, ctx);
        }

        protected override void ExitNode(SparkInsertStatementBody node, TContext ctx)
        {
            owner.ExitNodeInsertStatementBody((Miberia.AnsiSql.AST.SqlInsertStatementBody)node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkMergeInsertSpecification nodes to the owner's MergeInsertSpecification hooks.
    /// This delegate passes the node without converting it, unlike the MergeUpdateSpecification
    /// delegate below.
    /// </summary>
    private class MergeInsertSpecificationDelegate : AstDelegate<SparkMergeInsertSpecification, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public MergeInsertSpecificationDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkMergeInsertSpecification node, TContext ctx)
        {
            // The node keeps its Spark type in this call, so the method chosen is the one whose
            // parameter accepts SparkMergeInsertSpecification.
            this.owner.VisitMergeInsertSpecification(node, ctx);
        }

        protected override void BeforeChildren(SparkMergeInsertSpecification node, TContext ctx)
        {
            this.owner.BeforeChildrenMergeInsertSpecification(node, ctx);
        }

        protected override void AfterChildren(SparkMergeInsertSpecification node, TContext ctx)
        {
            this.owner.AfterChildrenMergeInsertSpecification(node, ctx);
        }

        protected override void EnterNode(SparkMergeInsertSpecification node, TContext ctx)
        {
            this.owner.EnterNodeMergeInsertSpecification(node, ctx);
        }

        protected override void ExitNode(SparkMergeInsertSpecification node, TContext ctx)
        {
            this.owner.ExitNodeMergeInsertSpecification(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkMergeUpdateSpecification nodes to the MergeUpdateSpecification hooks, converting
    /// each node to Miberia.AnsiSql.AST.SqlMergeUpdateSpecification first.
    /// </summary>
    private class MergeUpdateSpecificationDelegate : AstDelegate<SparkMergeUpdateSpecification, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public MergeUpdateSpecificationDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkMergeUpdateSpecification node, TContext ctx)
        {
            // Because of the conversion, a Spark merge update reaches the same owner method that
            // the ANSI SQL node type binds to. Changing the handling there affects both.
            owner.VisitMergeUpdateSpecification((Miberia.AnsiSql.AST.SqlMergeUpdateSpecification)node, ctx);
        }

        protected override void BeforeChildren(SparkMergeUpdateSpecification node, TContext ctx)
        {
            owner.BeforeChildrenMergeUpdateSpecification((Miberia.AnsiSql.AST.SqlMergeUpdateSpecification)node, ctx);
        }

        protected override void AfterChildren(SparkMergeUpdateSpecification node, TContext ctx)
        {
            owner.AfterChildrenMergeUpdateSpecification((Miberia.AnsiSql.AST.SqlMergeUpdateSpecification)node, ctx);
        }

        protected override void EnterNode(SparkMergeUpdateSpecification node, TContext ctx)
        {
            owner.EnterNodeMergeUpdateSpecification((Miberia.AnsiSql.AST.SqlMergeUpdateSpecification)node, ctx);
        }

        protected override void ExitNode(SparkMergeUpdateSpecification node, TContext ctx)
        {
            owner.ExitNodeMergeUpdateSpecification((Miberia.AnsiSql.AST.SqlMergeUpdateSpecification)node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkIntegerDivision nodes to the owner's IntegerDivision hooks, passing node and ctx
    /// through unchanged.
    /// </summary>
    private class IntegerDivisionDelegate : AstDelegate<SparkIntegerDivision, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public IntegerDivisionDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkIntegerDivision node, TContext ctx)
        {
            this.owner.VisitIntegerDivision(node, ctx);
        }

        protected override void BeforeChildren(SparkIntegerDivision node, TContext ctx)
        {
            this.owner.BeforeChildrenIntegerDivision(node, ctx);
        }

        protected override void AfterChildren(SparkIntegerDivision node, TContext ctx)
        {
            this.owner.AfterChildrenIntegerDivision(node, ctx);
        }

        protected override void EnterNode(SparkIntegerDivision node, TContext ctx)
        {
            this.owner.EnterNodeIntegerDivision(node, ctx);
        }

        protected override void ExitNode(SparkIntegerDivision node, TContext ctx)
        {
            this.owner.ExitNodeIntegerDivision(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkPivot nodes to the owner's Pivot hooks. The column-name, column-name-list and
    /// IN-clause node types that follow each have their own delegate, so a pivot's parts are
    /// handled by separate hooks.
    /// </summary>
    private class PivotDelegate : AstDelegate<SparkPivot, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public PivotDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkPivot node, TContext ctx)
        {
            // VisitPivot receives the whole SparkPivot node. Any separate hook calls for its child
            // nodes come through their own delegates, not from here.
            this.owner.VisitPivot(node, ctx);
        }

        protected override void BeforeChildren(SparkPivot node, TContext ctx)
        {
            this.owner.BeforeChildrenPivot(node, ctx);
        }

        protected override void AfterChildren(SparkPivot node, TContext ctx)
        {
            this.owner.AfterChildrenPivot(node, ctx);
        }

        protected override void EnterNode(SparkPivot node, TContext ctx)
        {
            this.owner.EnterNodePivot(node, ctx);
        }

        protected override void ExitNode(SparkPivot node, TContext ctx)
        {
            this.owner.ExitNodePivot(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkPivotColumnName nodes to the owner's PivotColumnName hooks, one owner method per
    /// overridden step.
    /// </summary>
    private class PivotColumnNameDelegate : AstDelegate<SparkPivotColumnName, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public PivotColumnNameDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkPivotColumnName node, TContext ctx)
        {
            this.owner.VisitPivotColumnName(node, ctx);
        }

        protected override void BeforeChildren(SparkPivotColumnName node, TContext ctx)
        {
            this.owner.BeforeChildrenPivotColumnName(node, ctx);
        }

        protected override void AfterChildren(SparkPivotColumnName node, TContext ctx)
        {
            this.owner.AfterChildrenPivotColumnName(node, ctx);
        }

        protected override void EnterNode(SparkPivotColumnName node, TContext ctx)
        {
            this.owner.EnterNodePivotColumnName(node, ctx);
        }

        protected override void ExitNode(SparkPivotColumnName node, TContext ctx)
        {
            this.owner.ExitNodePivotColumnName(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkPivotColumnNameList nodes to the owner's PivotColumnNameList hooks. These are
    /// separate from the hooks for single column names, so list-level work and per-name work stay
    /// in different methods.
    /// </summary>
    private class PivotColumnNameListDelegate : AstDelegate<SparkPivotColumnNameList, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public PivotColumnNameListDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkPivotColumnNameList node, TContext ctx)
        {
            this.owner.VisitPivotColumnNameList(node, ctx);
        }

        protected override void BeforeChildren(SparkPivotColumnNameList node, TContext ctx)
        {
            this.owner.BeforeChildrenPivotColumnNameList(node, ctx);
        }

        protected override void AfterChildren(SparkPivotColumnNameList node, TContext ctx)
        {
            this.owner.AfterChildrenPivotColumnNameList(node, ctx);
        }

        protected override void EnterNode(SparkPivotColumnNameList node, TContext ctx)
        {
            this.owner.EnterNodePivotColumnNameList(node, ctx);
        }

        protected override void ExitNode(SparkPivotColumnNameList node, TContext ctx)
        {
            this.owner.ExitNodePivotColumnNameList(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkPivotInClause nodes to the owner's PivotInClause hooks with the node and ctx
    /// unchanged.
    /// </summary>
    private class PivotInClauseDelegate : AstDelegate<SparkPivotInClause, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public PivotInClauseDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkPivotInClause node, TContext ctx)
        {
            this.owner.VisitPivotInClause(node, ctx);
        }

        protected override void BeforeChildren(SparkPivotInClause node, TContext ctx)
        {
            this.owner.BeforeChildrenPivotInClause(node, ctx);
        }

        protected override void AfterChildren(SparkPivotInClause node, TContext ctx)
        {
            this.owner.AfterChildrenPivotInClause(node, ctx);
        }

        protected override void EnterNode(SparkPivotInClause node, TContext ctx)
        {
            this.owner.EnterNodePivotInClause(node, ctx);
        }

        protected override void ExitNode(SparkPivotInClause node, TContext ctx)
        {
            this.owner.ExitNodePivotInClause(node, ctx);
        }
    }

    /// <summary>
    /// Routes SparkSelectExceptClause nodes to the owner's SelectExceptClause hooks. To support
    /// another node type, add a delegate of the same shape and the five owner methods it calls.
    /// </summary>
    private class SelectExceptClauseDelegate : AstDelegate<SparkSelectExceptClause, TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;

        public SelectExceptClauseDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkSelectExceptClause node, TContext ctx)
        {
            this.owner.VisitSelectExceptClause(node, ctx);
        }

        protected override void BeforeChildren(SparkSelectExceptClause node, TContext ctx)
        {
            this.owner.BeforeChildrenSelectExceptClause(node, ctx);
        }

        protected override void AfterChildren(SparkSelectExceptClause node, TContext ctx)
        {
            this.owner.AfterChildrenSelectExceptClause(node, ctx);
        }

        protected override void EnterNode(SparkSelectExceptClause node, TContext ctx)
        {
            this.owner.EnterNodeSelectExceptClause(node, ctx);
        }

        /// <summary>
        /// ExitNodeSelectExceptClause, like every forwarded hook, gets the same ctx instance passed
        /// to the other hooks, so it can read values the earlier hooks stored there.
        /// </summary>
        protected override void ExitNode(SparkSelectExceptClause node, TContext ctx)
        {
            this.owner.ExitNodeSelectExceptClause(node, ctx);
        }
    }
    #endregion
}
