/*
 * Routes visitor callbacks for a set of Spark SQL syntax-tree node types to the enclosing generic
 * provider. Each nested class derives from AstDelegate, bound to one node type and the provider's
 * TContext. It keeps a reference to the provider and overrides the traversal hooks so that each
 * call passes the same node and context to the provider method named after the hook and the node
 * type. For example, a SparkOptions node reaching ExitNode ends in owner.ExitNodeOptions(node,
 * ctx). The delegates keep no per-node state, so behaviour and anything shared across a traversal
 * live in the provider and in the TContext value passed along.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
namespace Miberia.Spark.Sql.Ast;
public abstract partial class SparkDelegateProvider<TContext> : HvDelegateProvider<TContext>
{
     private partial class MergeUpdateSpecificationDelegate : AstDelegate<SparkMergeUpdateSpecification, TContext> {
        /// <summary>
        /// Forwards the SparkMergeUpdateSpecification node and context unchanged to the provider
        /// method with the MergeUpdateSpecification suffix, reached through the delegate's owner
        /// reference, with no logic of its own.
        /// </summary>
        protected override void BeforeChildren(SparkMergeUpdateSpecification node, TContext ctx) {
            owner.BeforeChildrenMergeUpdateSpecification(node, ctx);
        }
        protected override void AfterChildren(SparkMergeUpdateSpecification node, TContext ctx) {
            owner.AfterChildrenMergeUpdateSpecification(node, ctx);
        }
        /// <summary>
        /// EnterNode and ExitNode are forwarded in the same way as the before/after pair. To change
        /// what happens for this node type, change the provider's EnterNodeMergeUpdateSpecification
        /// or ExitNodeMergeUpdateSpecification, not this class.
        /// </summary>
        protected override void EnterNode(SparkMergeUpdateSpecification node, TContext ctx) {
            owner.EnterNodeMergeUpdateSpecification(node, ctx);
        }
        protected override void ExitNode(SparkMergeUpdateSpecification node, TContext ctx) {
            owner.ExitNodeMergeUpdateSpecification(node, ctx);
        }
    }

    /// <summary>
    /// Connects SparkSelectExceptClause nodes to the provider. The base class is closed over the
    /// same TContext as the outer class, so the ctx each hook receives is exactly the type the
    /// provider methods expect, and no cast is needed.
    /// </summary>
    private class SelectExceptClauseDelegate : AstDelegate<SparkSelectExceptClause,TContext>
    {
        /// <summary>
        /// The provider that receives every forwarded call. It is readonly and assigned once in the
        /// constructor, so a delegate stays tied for its whole life to the provider instance that
        /// created it.
        /// </summary>
        private readonly SparkDelegateProvider<TContext> owner;
        
        /// <summary>
        /// The request is passed to AstDelegate's constructor unchanged, and this class does not
        /// inspect it. The owner is stored without a null check, so a null owner shows up only as a
        /// NullReferenceException when the first hook runs.
        /// </summary>
        public SelectExceptClauseDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Visit forwards to VisitSelectExceptClause. Because the delegate is nested inside the
        /// provider, it can call the provider's per-type methods even if they are not public.
        /// </summary>
        protected override void Visit(SparkSelectExceptClause node, TContext ctx) {
            owner.VisitSelectExceptClause(node, ctx);
        }
        /// <summary>
        /// The before/after-children pair is forwarded in the same way, to the provider's
        /// BeforeChildrenSelectExceptClause and AfterChildrenSelectExceptClause methods. When these
        /// run relative to the children is set by the base class, not here.
        /// </summary>
        protected override void BeforeChildren(SparkSelectExceptClause node, TContext ctx) {
            owner.BeforeChildrenSelectExceptClause(node, ctx);
        }
        protected override void AfterChildren(SparkSelectExceptClause node, TContext ctx) {
            owner.AfterChildrenSelectExceptClause(node, ctx);
        }
        protected override void EnterNode(SparkSelectExceptClause node, TContext ctx) {
            owner.EnterNodeSelectExceptClause(node, ctx);
        }
        protected override void ExitNode(SparkSelectExceptClause node, TContext ctx) {
            owner.ExitNodeSelectExceptClause(node, ctx);
        }
    }

    /// <summary>
    /// Same forwarding shape for SparkFromInSchema. Each of the five hooks maps to the provider
    /// method named as the hook followed by FromInSchema; for example, BeforeChildren calls
    /// BeforeChildrenFromInSchema.
    /// </summary>
    private class FromInSchemaDelegate : AstDelegate<SparkFromInSchema,TContext>
    {
        /// <summary>
        /// Same role as the owner field in every other delegate here: the only state the instance
        /// holds.
        /// </summary>
        private readonly SparkDelegateProvider<TContext> owner;
        
        public FromInSchemaDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkFromInSchema node, TContext ctx) {
            owner.VisitFromInSchema(node, ctx);
        }
        protected override void BeforeChildren(SparkFromInSchema node, TContext ctx) {
            owner.BeforeChildrenFromInSchema(node, ctx);
        }
        protected override void AfterChildren(SparkFromInSchema node, TContext ctx) {
            owner.AfterChildrenFromInSchema(node, ctx);
        }
        protected override void EnterNode(SparkFromInSchema node, TContext ctx) {
            owner.EnterNodeFromInSchema(node, ctx);
        }
        protected override void ExitNode(SparkFromInSchema node, TContext ctx) {
            owner.ExitNodeFromInSchema(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SparkLikeSqlNameOrRegex nodes. The provider method names drop the Spark prefix
    /// of the node type, so the five targets are VisitLikeSqlNameOrRegex,
    /// BeforeChildrenLikeSqlNameOrRegex, AfterChildrenLikeSqlNameOrRegex,
    /// EnterNodeLikeSqlNameOrRegex and ExitNodeLikeSqlNameOrRegex.
    /// </summary>
    private class LikeSqlNameOrRegexDelegate : AstDelegate<SparkLikeSqlNameOrRegex,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public LikeSqlNameOrRegexDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkLikeSqlNameOrRegex node, TContext ctx) {
            owner.VisitLikeSqlNameOrRegex(node, ctx);
        }
        protected override void BeforeChildren(SparkLikeSqlNameOrRegex node, TContext ctx) {
            owner.BeforeChildrenLikeSqlNameOrRegex(node, ctx);
        }
        protected override void AfterChildren(SparkLikeSqlNameOrRegex node, TContext ctx) {
            owner.AfterChildrenLikeSqlNameOrRegex(node, ctx);
        }
        protected override void EnterNode(SparkLikeSqlNameOrRegex node, TContext ctx) {
            owner.EnterNodeLikeSqlNameOrRegex(node, ctx);
        }
        protected override void ExitNode(SparkLikeSqlNameOrRegex node, TContext ctx) {
            owner.ExitNodeLikeSqlNameOrRegex(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SparkShowFunctions nodes. Adding a hook here requires a matching
    /// ShowFunctions-suffixed method on the provider, because each override calls the provider
    /// directly by name.
    /// </summary>
    private class ShowFunctionsDelegate : AstDelegate<SparkShowFunctions,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public ShowFunctionsDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkShowFunctions node, TContext ctx) {
            owner.VisitShowFunctions(node, ctx);
        }
        protected override void BeforeChildren(SparkShowFunctions node, TContext ctx) {
            owner.BeforeChildrenShowFunctions(node, ctx);
        }
        protected override void AfterChildren(SparkShowFunctions node, TContext ctx) {
            owner.AfterChildrenShowFunctions(node, ctx);
        }
        protected override void EnterNode(SparkShowFunctions node, TContext ctx) {
            owner.EnterNodeShowFunctions(node, ctx);
        }
        protected override void ExitNode(SparkShowFunctions node, TContext ctx) {
            owner.ExitNodeShowFunctions(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SparkShowTablesViews nodes. For example, an ExitNode call with some node n and
    /// context c becomes owner.ExitNodeShowTablesViews(n, c), with both arguments passed through as
    /// the same references.
    /// </summary>
    private class ShowTablesViewsDelegate : AstDelegate<SparkShowTablesViews,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public ShowTablesViewsDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkShowTablesViews node, TContext ctx) {
            owner.VisitShowTablesViews(node, ctx);
        }
        protected override void BeforeChildren(SparkShowTablesViews node, TContext ctx) {
            owner.BeforeChildrenShowTablesViews(node, ctx);
        }
        protected override void AfterChildren(SparkShowTablesViews node, TContext ctx) {
            owner.AfterChildrenShowTablesViews(node, ctx);
        }
        protected override void EnterNode(SparkShowTablesViews node, TContext ctx) {
            owner.EnterNodeShowTablesViews(node, ctx);
        }
        protected override void ExitNode(SparkShowTablesViews node, TContext ctx) {
            owner.ExitNodeShowTablesViews(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SparkAsColumnNameTypes nodes. The typed parameter means each provider method
    /// receives the node already as SparkAsColumnNameTypes, so no runtime type test happens at this
    /// level.
    /// </summary>
    private class AsColumnNameTypesDelegate : AstDelegate<SparkAsColumnNameTypes,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public AsColumnNameTypesDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkAsColumnNameTypes node, TContext ctx) {
            owner.VisitAsColumnNameTypes(node, ctx);
        }
        protected override void BeforeChildren(SparkAsColumnNameTypes node, TContext ctx) {
            owner.BeforeChildrenAsColumnNameTypes(node, ctx);
        }
        protected override void AfterChildren(SparkAsColumnNameTypes node, TContext ctx) {
            owner.AfterChildrenAsColumnNameTypes(node, ctx);
        }
        protected override void EnterNode(SparkAsColumnNameTypes node, TContext ctx) {
            owner.EnterNodeAsColumnNameTypes(node, ctx);
        }
        protected override void ExitNode(SparkAsColumnNameTypes node, TContext ctx) {
            owner.ExitNodeAsColumnNameTypes(node, ctx);
        }
    }

    /// <summary>
    /// SparkComment is handled like any other node type here: its five hooks go to VisitComment,
    /// BeforeChildrenComment, AfterChildrenComment, EnterNodeComment and ExitNodeComment on the
    /// provider.
    /// </summary>
    private class CommentDelegate : AstDelegate<SparkComment,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public CommentDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkComment node, TContext ctx) {
            owner.VisitComment(node, ctx);
        }
        protected override void BeforeChildren(SparkComment node, TContext ctx) {
            owner.BeforeChildrenComment(node, ctx);
        }
        protected override void AfterChildren(SparkComment node, TContext ctx) {
            owner.AfterChildrenComment(node, ctx);
        }
        protected override void EnterNode(SparkComment node, TContext ctx) {
            owner.EnterNodeComment(node, ctx);
        }
        protected override void ExitNode(SparkComment node, TContext ctx) {
            owner.ExitNodeComment(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SparkConcatStat nodes. None of the overrides catches exceptions, so anything
    /// thrown by a ConcatStat provider method propagates back to whatever invoked the hook.
    /// </summary>
    private class ConcatStatDelegate : AstDelegate<SparkConcatStat,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public ConcatStatDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkConcatStat node, TContext ctx) {
            owner.VisitConcatStat(node, ctx);
        }
        protected override void BeforeChildren(SparkConcatStat node, TContext ctx) {
            owner.BeforeChildrenConcatStat(node, ctx);
        }
        protected override void AfterChildren(SparkConcatStat node, TContext ctx) {
            owner.AfterChildrenConcatStat(node, ctx);
        }
        protected override void EnterNode(SparkConcatStat node, TContext ctx) {
            owner.EnterNodeConcatStat(node, ctx);
        }
        protected override void ExitNode(SparkConcatStat node, TContext ctx) {
            owner.ExitNodeConcatStat(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SparkDatabaseProperties nodes. The return type is void throughout, so any
    /// result a provider method produces must be recorded in ctx or in the provider itself.
    /// </summary>
    private class DatabasePropertiesDelegate : AstDelegate<SparkDatabaseProperties,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public DatabasePropertiesDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkDatabaseProperties node, TContext ctx) {
            owner.VisitDatabaseProperties(node, ctx);
        }
        protected override void BeforeChildren(SparkDatabaseProperties node, TContext ctx) {
            owner.BeforeChildrenDatabaseProperties(node, ctx);
        }
        protected override void AfterChildren(SparkDatabaseProperties node, TContext ctx) {
            owner.AfterChildrenDatabaseProperties(node, ctx);
        }
        protected override void EnterNode(SparkDatabaseProperties node, TContext ctx) {
            owner.EnterNodeDatabaseProperties(node, ctx);
        }
        protected override void ExitNode(SparkDatabaseProperties node, TContext ctx) {
            owner.ExitNodeDatabaseProperties(node, ctx);
        }
    }


    /// <summary>
    /// Delegate for SparkDeleteStatement nodes. It is forwarding-only like its neighbours: the node
    /// and ctx are never replaced or checked for null before reaching the provider.
    /// </summary>
    private class DeleteStatementDelegate : AstDelegate<SparkDeleteStatement,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public DeleteStatementDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkDeleteStatement node, TContext ctx) {
            owner.VisitDeleteStatement(node, ctx);
        }
        protected override void BeforeChildren(SparkDeleteStatement node, TContext ctx) {
            owner.BeforeChildrenDeleteStatement(node, ctx);
        }
        protected override void AfterChildren(SparkDeleteStatement node, TContext ctx) {
            owner.AfterChildrenDeleteStatement(node, ctx);
        }
        protected override void EnterNode(SparkDeleteStatement node, TContext ctx) {
            owner.EnterNodeDeleteStatement(node, ctx);
        }
        protected override void ExitNode(SparkDeleteStatement node, TContext ctx) {
            owner.ExitNodeDeleteStatement(node, ctx);
        }
    }


    /// <summary>
    /// Delegate for SparkLateralView nodes. Each of its five hooks maps one-to-one onto a
    /// LateralView-suffixed provider method.
    /// </summary>
    private class LateralViewDelegate : AstDelegate<SparkLateralView,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public LateralViewDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkLateralView node, TContext ctx) {
            owner.VisitLateralView(node, ctx);
        }
        protected override void BeforeChildren(SparkLateralView node, TContext ctx) {
            owner.BeforeChildrenLateralView(node, ctx);
        }
        protected override void AfterChildren(SparkLateralView node, TContext ctx) {
            owner.AfterChildrenLateralView(node, ctx);
        }
        protected override void EnterNode(SparkLateralView node, TContext ctx) {
            owner.EnterNodeLateralView(node, ctx);
        }
        protected override void ExitNode(SparkLateralView node, TContext ctx) {
            owner.ExitNodeLateralView(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SparkLocalVariableSet nodes. Its targets are the LocalVariableSet-suffixed
    /// provider methods.
    /// </summary>
    private class LocalVariableSetDelegate : AstDelegate<SparkLocalVariableSet,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public LocalVariableSetDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkLocalVariableSet node, TContext ctx) {
            owner.VisitLocalVariableSet(node, ctx);
        }
        protected override void BeforeChildren(SparkLocalVariableSet node, TContext ctx) {
            owner.BeforeChildrenLocalVariableSet(node, ctx);
        }
        protected override void AfterChildren(SparkLocalVariableSet node, TContext ctx) {
            owner.AfterChildrenLocalVariableSet(node, ctx);
        }
        protected override void EnterNode(SparkLocalVariableSet node, TContext ctx) {
            owner.EnterNodeLocalVariableSet(node, ctx);
        }
        protected override void ExitNode(SparkLocalVariableSet node, TContext ctx) {
            owner.ExitNodeLocalVariableSet(node, ctx);
        }
    }

    /// <summary>
    /// Separate from LocalVariableSetDelegate: SparkLocalVariableSetParen nodes have their own
    /// delegate and their own provider methods. This lets the two variants be handled differently
    /// by changing only the Paren-suffixed set.
    /// </summary>
    private class LocalVariableSetParenDelegate : AstDelegate<SparkLocalVariableSetParen,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public LocalVariableSetParenDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkLocalVariableSetParen node, TContext ctx) {
            owner.VisitLocalVariableSetParen(node, ctx);
        }
        protected override void BeforeChildren(SparkLocalVariableSetParen node, TContext ctx) {
            owner.BeforeChildrenLocalVariableSetParen(node, ctx);
        }
        protected override void AfterChildren(SparkLocalVariableSetParen node, TContext ctx) {
            owner.AfterChildrenLocalVariableSetParen(node, ctx);
        }
        protected override void EnterNode(SparkLocalVariableSetParen node, TContext ctx) {
            owner.EnterNodeLocalVariableSetParen(node, ctx);
        }
        protected override void ExitNode(SparkLocalVariableSetParen node, TContext ctx) {
            owner.ExitNodeLocalVariableSetParen(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SparkMaskClause nodes. Each of its five hooks forwards to the provider method
    /// of the same hook name followed by MaskClause.
    /// </summary>
    private class MaskClauseDelegate : AstDelegate<SparkMaskClause,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public MaskClauseDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkMaskClause node, TContext ctx) {
            owner.VisitMaskClause(node, ctx);
        }
        protected override void BeforeChildren(SparkMaskClause node, TContext ctx) {
            owner.BeforeChildrenMaskClause(node, ctx);
        }
        protected override void AfterChildren(SparkMaskClause node, TContext ctx) {
            owner.AfterChildrenMaskClause(node, ctx);
        }
        protected override void EnterNode(SparkMaskClause node, TContext ctx) {
            owner.EnterNodeMaskClause(node, ctx);
        }
        protected override void ExitNode(SparkMaskClause node, TContext ctx) {
            owner.ExitNodeMaskClause(node, ctx);
        }
    }


    /// <summary>
    /// Delegate for SparkName nodes. The provider methods are simply VisitName, BeforeChildrenName,
    /// AfterChildrenName, EnterNodeName and ExitNodeName; keep this in mind when searching, because
    /// these names are short and generic.
    /// </summary>
    private class NameDelegate : AstDelegate<SparkName,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public NameDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkName node, TContext ctx) {
            owner.VisitName(node, ctx);
        }
        protected override void BeforeChildren(SparkName node, TContext ctx) {
            owner.BeforeChildrenName(node, ctx);
        }
        protected override void AfterChildren(SparkName node, TContext ctx) {
            owner.AfterChildrenName(node, ctx);
        }
        protected override void EnterNode(SparkName node, TContext ctx) {
            owner.EnterNodeName(node, ctx);
        }
        protected override void ExitNode(SparkName node, TContext ctx) {
            owner.ExitNodeName(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SparkOptimize nodes. Its hooks call the Optimize-suffixed provider methods,
    /// passing the node and context through unchanged.
    /// </summary>
    private class OptimizeDelegate : AstDelegate<SparkOptimize,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public OptimizeDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkOptimize node, TContext ctx) {
            owner.VisitOptimize(node, ctx);
        }
        protected override void BeforeChildren(SparkOptimize node, TContext ctx) {
            owner.BeforeChildrenOptimize(node, ctx);
        }
        protected override void AfterChildren(SparkOptimize node, TContext ctx) {
            owner.AfterChildrenOptimize(node, ctx);
        }
        protected override void EnterNode(SparkOptimize node, TContext ctx) {
            owner.EnterNodeOptimize(node, ctx);
        }
        protected override void ExitNode(SparkOptimize node, TContext ctx) {
            owner.ExitNodeOptimize(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SparkOptions nodes, the example traced in the opening comment. Every override
    /// has the same one-line body, differing only in the target method name.
    /// </summary>
    private class OptionsDelegate : AstDelegate<SparkOptions,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public OptionsDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkOptions node, TContext ctx) {
            owner.VisitOptions(node, ctx);
        }
        protected override void BeforeChildren(SparkOptions node, TContext ctx) {
            owner.BeforeChildrenOptions(node, ctx);
        }
        protected override void AfterChildren(SparkOptions node, TContext ctx) {
            owner.AfterChildrenOptions(node, ctx);
        }
        protected override void EnterNode(SparkOptions node, TContext ctx) {
            owner.EnterNodeOptions(node, ctx);
        }
        protected override void ExitNode(SparkOptions node, TContext ctx) {
            owner.ExitNodeOptions(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SparkParameterDeclarationValue nodes. Its targets carry the full
    /// ParameterDeclarationValue suffix.
    /// </summary>
    private class ParameterDeclarationValueDelegate : AstDelegate<SparkParameterDeclarationValue,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public ParameterDeclarationValueDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkParameterDeclarationValue node, TContext ctx) {
            owner.VisitParameterDeclarationValue(node, ctx);
        }
        protected override void BeforeChildren(SparkParameterDeclarationValue node, TContext ctx) {
            owner.BeforeChildrenParameterDeclarationValue(node, ctx);
        }
        protected override void AfterChildren(SparkParameterDeclarationValue node, TContext ctx) {
            owner.AfterChildrenParameterDeclarationValue(node, ctx);
        }
        protected override void EnterNode(SparkParameterDeclarationValue node, TContext ctx) {
            owner.EnterNodeParameterDeclarationValue(node, ctx);
        }
        protected override void ExitNode(SparkParameterDeclarationValue node, TContext ctx) {
            owner.ExitNodeParameterDeclarationValue(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SparkPartitionLocation nodes. Each of its five hooks calls the provider method
    /// whose name is that hook followed by PartitionLocation.
    /// </summary>
    private class PartitionLocationDelegate : AstDelegate<SparkPartitionLocation,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public PartitionLocationDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkPartitionLocation node, TContext ctx) {
            owner.VisitPartitionLocation(node, ctx);
        }
        protected override void BeforeChildren(SparkPartitionLocation node, TContext ctx) {
            owner.BeforeChildrenPartitionLocation(node, ctx);
        }
        protected override void AfterChildren(SparkPartitionLocation node, TContext ctx) {
            owner.AfterChildrenPartitionLocation(node, ctx);
        }
        protected override void EnterNode(SparkPartitionLocation node, TContext ctx) {
            owner.EnterNodePartitionLocation(node, ctx);
        }
        protected override void ExitNode(SparkPartitionLocation node, TContext ctx) {
            owner.ExitNodePartitionLocation(node, ctx);
        }
    }

    /// <summary>
    /// SparkPositionIdentifierAfter and SparkPositionIdentifierFirst, the next delegate, are
    /// distinct node types, each with its own delegate and its own provider methods. Neither
    /// delegate routes through the other.
    /// </summary>
    private class PositionIdentifierAfterDelegate : AstDelegate<SparkPositionIdentifierAfter,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public PositionIdentifierAfterDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkPositionIdentifierAfter node, TContext ctx) {
            owner.VisitPositionIdentifierAfter(node, ctx);
        }
        protected override void BeforeChildren(SparkPositionIdentifierAfter node, TContext ctx) {
            owner.BeforeChildrenPositionIdentifierAfter(node, ctx);
        }
        protected override void AfterChildren(SparkPositionIdentifierAfter node, TContext ctx) {
            owner.AfterChildrenPositionIdentifierAfter(node, ctx);
        }
        protected override void EnterNode(SparkPositionIdentifierAfter node, TContext ctx) {
            owner.EnterNodePositionIdentifierAfter(node, ctx);
        }
        protected override void ExitNode(SparkPositionIdentifierAfter node, TContext ctx) {
            owner.ExitNodePositionIdentifierAfter(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SparkPositionIdentifierFirst. Its targets use the PositionIdentifierFirst
    /// suffix and must not be confused with the PositionIdentifierAfter methods above.
    /// </summary>
    private class PositionIdentifierFirstDelegate : AstDelegate<SparkPositionIdentifierFirst,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public PositionIdentifierFirstDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkPositionIdentifierFirst node, TContext ctx) {
            owner.VisitPositionIdentifierFirst(node, ctx);
        }
        protected override void BeforeChildren(SparkPositionIdentifierFirst node, TContext ctx) {
            owner.BeforeChildrenPositionIdentifierFirst(node, ctx);
        }
        protected override void AfterChildren(SparkPositionIdentifierFirst node, TContext ctx) {
            owner.AfterChildrenPositionIdentifierFirst(node, ctx);
        }
        protected override void EnterNode(SparkPositionIdentifierFirst node, TContext ctx) {
            owner.EnterNodePositionIdentifierFirst(node, ctx);
        }
        protected override void ExitNode(SparkPositionIdentifierFirst node, TContext ctx) {
            owner.ExitNodePositionIdentifierFirst(node, ctx);
        }
    }

    /// <summary>
    /// The next three delegates cover three separate node types: SparkQueryParameter,
    /// SparkQueryParameterName and SparkQueryParameterNameExpr. Each maps to its own suffixed
    /// provider methods; this one maps to those ending in QueryParameter.
    /// </summary>
    private class QueryParameterDelegate : AstDelegate<SparkQueryParameter,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public QueryParameterDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkQueryParameter node, TContext ctx) {
            owner.VisitQueryParameter(node, ctx);
        }
        protected override void BeforeChildren(SparkQueryParameter node, TContext ctx) {
            owner.BeforeChildrenQueryParameter(node, ctx);
        }
        protected override void AfterChildren(SparkQueryParameter node, TContext ctx) {
            owner.AfterChildrenQueryParameter(node, ctx);
        }
        protected override void EnterNode(SparkQueryParameter node, TContext ctx) {
            owner.EnterNodeQueryParameter(node, ctx);
        }
        protected override void ExitNode(SparkQueryParameter node, TContext ctx) {
            owner.ExitNodeQueryParameter(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SparkQueryParameterName. The QueryParameterName suffix keeps its provider
    /// methods apart from both the QueryParameter and the QueryParameterNameExpr sets.
    /// </summary>
    private class QueryParameterNameDelegate : AstDelegate<SparkQueryParameterName,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public QueryParameterNameDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkQueryParameterName node, TContext ctx) {
            owner.VisitQueryParameterName(node, ctx);
        }
        protected override void BeforeChildren(SparkQueryParameterName node, TContext ctx) {
            owner.BeforeChildrenQueryParameterName(node, ctx);
        }
        protected override void AfterChildren(SparkQueryParameterName node, TContext ctx) {
            owner.AfterChildrenQueryParameterName(node, ctx);
        }
        protected override void EnterNode(SparkQueryParameterName node, TContext ctx) {
            owner.EnterNodeQueryParameterName(node, ctx);
        }
        protected override void ExitNode(SparkQueryParameterName node, TContext ctx) {
            owner.ExitNodeQueryParameterName(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SparkQueryParameterNameExpr nodes, forwarding to the
    /// QueryParameterNameExpr-suffixed provider methods.
    /// </summary>
    private class QueryParameterNameExprDelegate : AstDelegate<SparkQueryParameterNameExpr,TContext>
    {
        private readonly SparkDelegateProvider<TContext> owner;
        
        public QueryParameterNameExprDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SparkQueryParameterNameExpr node, TContext ctx) {
            owner.VisitQueryParameterNameExpr(node, ctx);
        }
        protected override void BeforeChildren(SparkQueryParameterNameExpr node, TContext ctx) {
            owner.BeforeChildrenQueryParameterNameExpr(node, ctx);
        }
        protected override void AfterChildren(SparkQueryParameterNameExpr node, TContext ctx) {
            owner.AfterChildrenQueryParameterNameExpr(node, ctx);
        }
        protected override void EnterNode(SparkQueryParameterNameExpr node, TContext ctx) {
            owner.EnterNodeQueryParameterNameExpr(node, ctx);
        }
        protected override void ExitNode(SparkQueryParameterNameExpr node, TContext ctx) {
            owner.ExitNodeQueryParameterNameExpr(node, ctx);
        }
    }


    private partial class RefreshDelegate : AstDelegate<SparkRefresh,TContext>
    {
        /// <summary>
        /// The provider reference for the SparkRefresh delegate. It is set once and read by each
        /// hook below.
        /// </summary>
        private readonly SparkDelegateProvider<TContext> owner;
        
        /// <summary>
        /// The request goes to the AstDelegate base constructor, and the owner is stored as given,
        /// exactly as in the other delegates.
        /// </summary>
        public RefreshDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Visit hands the SparkRefresh node and context to the provider's VisitRefresh.
        /// </summary>
        protected override void Visit(SparkRefresh node, TContext ctx) {
            owner.VisitRefresh(node, ctx);
        }
        /// <summary>
        /// BeforeChildren calls the provider's BeforeChildrenRefresh with the same node and
        /// context.
        /// </summary>
        protected override void BeforeChildren(SparkRefresh node, TContext ctx) {
            owner.BeforeChildrenRefresh(node, ctx);
        }
        /// <summary>
        /// The after-children callback for SparkRefresh calls the provider's AfterChildrenRefresh.
        /// Like the others, it returns nothing, so any effect must go through ctx or the provider.
        /// </summary>
        protected override void AfterChildren(SparkRefresh node, TContext ctx) {
            owner.AfterChildrenRefresh(node, ctx);
        }
    }


}
