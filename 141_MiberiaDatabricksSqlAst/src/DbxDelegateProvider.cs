/*
 * Routes visitor callbacks for the Dbx node types to overridable hooks, which by default fall back
 * to the hooks of a more general Spark or SQL node. For language extent 3, CreateDelegate builds a
 * small nested delegate for each AST type and request. Each delegate keeps a reference to its
 * provider and calls the matching virtual method, so a subclass changes behaviour only by
 * overriding that method. Each of the five requests (Visit, BeforeChildren, AfterChildren,
 * EnterNode, ExitNode) has its own hook for each node type, and every hook forwards along a fixed
 * chain, for example from DbxAtom to SparkAtom. Other extents, and AST types this switch does not
 * list, are built by the Spark base provider.
 */
namespace Miberia.Databricks.Sql.Ast;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

[DelegateProviderBase.DelegateProviderRootAttribute(3, 7)]
[ExcludeFromCodeCoverage]
public abstract class DbxDelegateProvider<TContext> : Spark.Sql.Ast.SparkDelegateProvider<TContext> where TContext : class
{
		/// <summary>
		/// Binds the provider to the shared DbxLanguageServices instance, which is then handed to
		/// the Spark base constructor.
		/// </summary>
		protected DbxDelegateProvider() : base(DbxLanguageServices.Instance) { }

		/// <summary>
		/// Lets a derived provider supply different language services while keeping every Dbx hook
		/// and delegate defined here.
		/// </summary>
		protected DbxDelegateProvider(LanguageServices language) : base(language) { }

	/// <summary>
	/// Each DelegateRequest tags a hook with a language extent, an AST type and a request. The
	/// extent and type pair matches a case in CreateDelegate, here (3, 2) for DbxOperator, so keep
	/// the attributes and the switch in step when adding a node type.
	/// </summary>
	[DelegateRequest(3, 2, VisitorRequest.Visit)]
    protected virtual void VisitOperator(DbxOperator node, TContext ctx)
    {
        // An operator has no handling of its own. It goes to whichever VisitAtom overload best
        // fits DbxOperator, so overriding that atom hook also changes operators unless this method
        // is overridden as well.
        VisitAtom(node, ctx);
    }

    [DelegateRequest(3, 2, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOperator(DbxOperator node, TContext ctx)
    {
        BeforeChildrenAtom(node, ctx);
    }

    [DelegateRequest(3, 2, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOperator(DbxOperator node, TContext ctx)
    {
        AfterChildrenAtom(node, ctx);
    }

    [DelegateRequest(3, 2, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOperator(DbxOperator node, TContext ctx)
    {
        EnterNodeAtom(node, ctx);
    }

    [DelegateRequest(3, 2, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOperator(DbxOperator node, TContext ctx)
    {
        ExitNodeAtom(node, ctx);
    }
    [DelegateRequest(3, 3, VisitorRequest.Visit)]
    protected virtual void VisitPunctuator(DbxPunctuator node, TContext ctx)
    {
        // Punctuators fall back to the atom hooks in the same way as operators. These two types
        // are also the ones DbxTemplateReader lists under "Atom".
        VisitAtom(node, ctx);
    }

    [DelegateRequest(3, 3, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPunctuator(DbxPunctuator node, TContext ctx)
    {
        BeforeChildrenAtom(node, ctx);
    }

    [DelegateRequest(3, 3, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPunctuator(DbxPunctuator node, TContext ctx)
    {
        AfterChildrenAtom(node, ctx);
    }

    [DelegateRequest(3, 3, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePunctuator(DbxPunctuator node, TContext ctx)
    {
        EnterNodeAtom(node, ctx);
    }

    [DelegateRequest(3, 3, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePunctuator(DbxPunctuator node, TContext ctx)
    {
        ExitNodeAtom(node, ctx);
    }
    [DelegateRequest(3, 4, VisitorRequest.Visit)]
    protected virtual void VisitTypeAliasKeyword(DbxTypeAliasKeyword node, TContext ctx)
    {
        // Unlike the other keyword types here, this goes to the inherited
        // VisitTypeAliasKeywordBase hook rather than calling VisitKeyword directly.
        VisitTypeAliasKeywordBase(node, ctx);
    }

    [DelegateRequest(3, 4, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTypeAliasKeyword(DbxTypeAliasKeyword node, TContext ctx)
    {
        BeforeChildrenTypeAliasKeywordBase(node, ctx);
    }

    [DelegateRequest(3, 4, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTypeAliasKeyword(DbxTypeAliasKeyword node, TContext ctx)
    {
        AfterChildrenTypeAliasKeywordBase(node, ctx);
    }

    [DelegateRequest(3, 4, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTypeAliasKeyword(DbxTypeAliasKeyword node, TContext ctx)
    {
        EnterNodeTypeAliasKeywordBase(node, ctx);
    }

    [DelegateRequest(3, 4, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTypeAliasKeyword(DbxTypeAliasKeyword node, TContext ctx)
    {
        ExitNodeTypeAliasKeywordBase(node, ctx);
    }
    [DelegateRequest(3, 5, VisitorRequest.Visit)]
    protected virtual void VisitVersionOrTimestampKeyword(DbxVersionOrTimestampKeyword node, TContext ctx)
    {
        // Treated as a keyword. A Visit request therefore runs VisitVersionOrTimestampKeyword,
        // then VisitKeyword, then the SqlAtom visit reached through the cast in VisitKeyword.
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(3, 5, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenVersionOrTimestampKeyword(DbxVersionOrTimestampKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(3, 5, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenVersionOrTimestampKeyword(DbxVersionOrTimestampKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(3, 5, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeVersionOrTimestampKeyword(DbxVersionOrTimestampKeyword node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(3, 5, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeVersionOrTimestampKeyword(DbxVersionOrTimestampKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }
    [DelegateRequest(3, 0, VisitorRequest.Visit)]
    protected virtual void VisitStat(DbxStat node, TContext ctx)
    {
        // The cast to SparkStat is required. With a DbxStat argument, the call would bind back to
        // this same method and recurse until the stack overflows.
        VisitStat((Spark.Sql.Ast.SparkStat)node, ctx);
    }

    [DelegateRequest(3, 0, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStat(DbxStat node, TContext ctx)
    {
        // Each sibling Stat hook repeats the cast for the same reason. Dropping it from any one of
        // them makes that request recurse.
        BeforeChildrenStat((Spark.Sql.Ast.SparkStat)node, ctx);
    }

    [DelegateRequest(3, 0, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStat(DbxStat node, TContext ctx)
    {
        AfterChildrenStat((Spark.Sql.Ast.SparkStat)node, ctx);
    }

    [DelegateRequest(3, 0, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStat(DbxStat node, TContext ctx)
    {
        EnterNodeStat((Spark.Sql.Ast.SparkStat)node, ctx);
    }

    [DelegateRequest(3, 0, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStat(DbxStat node, TContext ctx)
    {
        ExitNodeStat((Spark.Sql.Ast.SparkStat)node, ctx);
    }
    [DelegateRequest(3, 1, VisitorRequest.Visit)]
    protected virtual void VisitDeltaTableReference(DbxDeltaTableReference node, TContext ctx)
    {
        // Delta table references reuse the TableOrQueryFactor hooks, so they reach the same
        // handling as other table factors unless this method is overridden.
        VisitTableOrQueryFactor(node, ctx);
    }

    [DelegateRequest(3, 1, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDeltaTableReference(DbxDeltaTableReference node, TContext ctx)
    {
        BeforeChildrenTableOrQueryFactor(node, ctx);
    }

    [DelegateRequest(3, 1, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDeltaTableReference(DbxDeltaTableReference node, TContext ctx)
    {
        AfterChildrenTableOrQueryFactor(node, ctx);
    }

    [DelegateRequest(3, 1, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDeltaTableReference(DbxDeltaTableReference node, TContext ctx)
    {
        EnterNodeTableOrQueryFactor(node, ctx);
    }

    [DelegateRequest(3, 1, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDeltaTableReference(DbxDeltaTableReference node, TContext ctx)
    {
        ExitNodeTableOrQueryFactor(node, ctx);
    }
    [DelegateRequest(3, 6, VisitorRequest.Visit)]
    protected virtual void VisitKeyword(DbxKeyword node, TContext ctx)
    {
        // Casting to SqlAtom makes the compiler bind an overload that accepts SqlAtom. Keyword
        // nodes therefore never reach VisitAtom(DbxAtom), and an override of the Dbx atom hook
        // does not change how keywords are handled.
        VisitAtom((AnsiSql.AST.SqlAtom)node, ctx);
    }

    [DelegateRequest(3, 6, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKeyword(DbxKeyword node, TContext ctx)
    {
        // The remaining Keyword hooks use the same SqlAtom cast, so all five requests for keywords
        // skip the Dbx atom hooks consistently.
        BeforeChildrenAtom((AnsiSql.AST.SqlAtom)node, ctx);
    }

    [DelegateRequest(3, 6, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKeyword(DbxKeyword node, TContext ctx)
    {
        AfterChildrenAtom((AnsiSql.AST.SqlAtom)node, ctx);
    }

    [DelegateRequest(3, 6, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKeyword(DbxKeyword node, TContext ctx)
    {
        EnterNodeAtom((AnsiSql.AST.SqlAtom)node, ctx);
    }

    [DelegateRequest(3, 6, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKeyword(DbxKeyword node, TContext ctx)
    {
        ExitNodeAtom((AnsiSql.AST.SqlAtom)node, ctx);
    }
    [DelegateRequest(3, 7, VisitorRequest.Visit)]
    protected virtual void VisitAtom(DbxAtom node, TContext ctx)
    {
        // The cast to SparkAtom hands the node to the Spark provider's atom hook. Without it, the
        // call would bind to this method again and recurse.
        VisitAtom((Spark.Sql.Ast.SparkAtom)node, ctx);
    }

    [DelegateRequest(3, 7, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtom(DbxAtom node, TContext ctx)
    {
        BeforeChildrenAtom((Spark.Sql.Ast.SparkAtom)node, ctx);
    }

    [DelegateRequest(3, 7, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtom(DbxAtom node, TContext ctx)
    {
        AfterChildrenAtom((Spark.Sql.Ast.SparkAtom)node, ctx);
    }

    [DelegateRequest(3, 7, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtom(DbxAtom node, TContext ctx)
    {
        EnterNodeAtom((Spark.Sql.Ast.SparkAtom)node, ctx);
    }

    [DelegateRequest(3, 7, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtom(DbxAtom node, TContext ctx)
    {
        ExitNodeAtom((Spark.Sql.Ast.SparkAtom)node, ctx);
    }
    [DelegateRequest(3, 8, VisitorRequest.Visit)]
    protected virtual void VisitCompound(DbxCompound node, TContext ctx)
    {
        // As with atoms, the cast to SparkCompound selects the Spark overload and prevents
        // self-recursion.
        VisitCompound((Spark.Sql.Ast.SparkCompound)node, ctx);
    }

    [DelegateRequest(3, 8, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCompound(DbxCompound node, TContext ctx)
    {
        BeforeChildrenCompound((Spark.Sql.Ast.SparkCompound)node, ctx);
    }

    [DelegateRequest(3, 8, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCompound(DbxCompound node, TContext ctx)
    {
        AfterChildrenCompound((Spark.Sql.Ast.SparkCompound)node, ctx);
    }

    [DelegateRequest(3, 8, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCompound(DbxCompound node, TContext ctx)
    {
        EnterNodeCompound((Spark.Sql.Ast.SparkCompound)node, ctx);
    }

    [DelegateRequest(3, 8, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompound(DbxCompound node, TContext ctx)
    {
        ExitNodeCompound((Spark.Sql.Ast.SparkCompound)node, ctx);
    }
    /// <summary>
    /// Builds the delegate for one extent, AST type and request, returning a new object on every
    /// call. For example, (3, 5, VisitorRequest.Visit) yields a VersionOrTimestampKeywordDelegate
    /// whose Visit runs VisitVersionOrTimestampKeyword on this provider.
    /// </summary>
    protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
    {
        if (languageExtent == 3)
        {
            switch (astType)
            {
                // The case numbers 0 to 6 must equal the AST type values in the DelegateRequest
                // attributes of the matching hooks. Their order in the switch has no effect.
                case 2: return new OperatorDelegate(this, request);
                case 3: return new PunctuatorDelegate(this, request);
                case 4: return new TypeAliasKeywordDelegate(this, request);
                case 5: return new VersionOrTimestampKeywordDelegate(this, request);
                case 0: return new StatDelegate(this, request);
                case 1: return new DeltaTableReferenceDelegate(this, request);
                case 6: return new KeywordDelegate(this, request);
            }
        }
        // Everything else, including AST types 7 and 8 at extent 3 and every other extent, is
        // created by the Spark provider with the same arguments unchanged.
        return base.CreateDelegate(languageExtent, astType, request);
    }
    /// <summary>
    /// Adapts the generic AstDelegate callbacks for DbxOperator onto the provider's virtual
    /// operator hooks. It holds nothing but the owner and the request passed to the base.
    /// </summary>
    private sealed class OperatorDelegate : AstDelegate<DbxOperator, TContext>
    {
        private readonly DbxDelegateProvider<TContext> owner;
        /// <summary>
        /// The owner is set once and never changes. Its overrides are the ones that run for every
        /// callback of this delegate.
        /// </summary>
        public OperatorDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(DbxOperator node, TContext ctx) { owner.VisitOperator(node, ctx); }
        protected override void BeforeChildren(DbxOperator node, TContext ctx) { owner.BeforeChildrenOperator(node, ctx); }
        protected override void AfterChildren(DbxOperator node, TContext ctx) { owner.AfterChildrenOperator(node, ctx); }
        protected override void EnterNode(DbxOperator node, TContext ctx) { owner.EnterNodeOperator(node, ctx); }
        protected override void ExitNode(DbxOperator node, TContext ctx) { owner.ExitNodeOperator(node, ctx); }
    }
    /// <summary>
    /// Same adapter shape as for operators, bound to the punctuator hooks.
    /// </summary>
    private sealed class PunctuatorDelegate : AstDelegate<DbxPunctuator, TContext>
    {
        private readonly DbxDelegateProvider<TContext> owner;
        public PunctuatorDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(DbxPunctuator node, TContext ctx) { owner.VisitPunctuator(node, ctx); }
        protected override void BeforeChildren(DbxPunctuator node, TContext ctx) { owner.BeforeChildrenPunctuator(node, ctx); }
        protected override void AfterChildren(DbxPunctuator node, TContext ctx) { owner.AfterChildrenPunctuator(node, ctx); }
        protected override void EnterNode(DbxPunctuator node, TContext ctx) { owner.EnterNodePunctuator(node, ctx); }
        protected override void ExitNode(DbxPunctuator node, TContext ctx) { owner.ExitNodePunctuator(node, ctx); }
    }
    /// <summary>
    /// Forwards to the TypeAliasKeyword hooks, which lead to the inherited Base-suffixed methods.
    /// </summary>
    private sealed class TypeAliasKeywordDelegate : AstDelegate<DbxTypeAliasKeyword, TContext>
    {
        private readonly DbxDelegateProvider<TContext> owner;
        public TypeAliasKeywordDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(DbxTypeAliasKeyword node, TContext ctx) { owner.VisitTypeAliasKeyword(node, ctx); }
        protected override void BeforeChildren(DbxTypeAliasKeyword node, TContext ctx) { owner.BeforeChildrenTypeAliasKeyword(node, ctx); }
        protected override void AfterChildren(DbxTypeAliasKeyword node, TContext ctx) { owner.AfterChildrenTypeAliasKeyword(node, ctx); }
        protected override void EnterNode(DbxTypeAliasKeyword node, TContext ctx) { owner.EnterNodeTypeAliasKeyword(node, ctx); }
        protected override void ExitNode(DbxTypeAliasKeyword node, TContext ctx) { owner.ExitNodeTypeAliasKeyword(node, ctx); }
    }
    /// <summary>
    /// Forwards to the VersionOrTimestampKeyword hooks, which continue into the keyword chain.
    /// </summary>
    private sealed class VersionOrTimestampKeywordDelegate : AstDelegate<DbxVersionOrTimestampKeyword, TContext>
    {
        private readonly DbxDelegateProvider<TContext> owner;
        public VersionOrTimestampKeywordDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(DbxVersionOrTimestampKeyword node, TContext ctx) { owner.VisitVersionOrTimestampKeyword(node, ctx); }
        protected override void BeforeChildren(DbxVersionOrTimestampKeyword node, TContext ctx) { owner.BeforeChildrenVersionOrTimestampKeyword(node, ctx); }
        protected override void AfterChildren(DbxVersionOrTimestampKeyword node, TContext ctx) { owner.AfterChildrenVersionOrTimestampKeyword(node, ctx); }
        protected override void EnterNode(DbxVersionOrTimestampKeyword node, TContext ctx) { owner.EnterNodeVersionOrTimestampKeyword(node, ctx); }
        protected override void ExitNode(DbxVersionOrTimestampKeyword node, TContext ctx) { owner.ExitNodeVersionOrTimestampKeyword(node, ctx); }
    }
    private sealed class StatDelegate : AstDelegate<DbxStat, TContext>
    {
        private readonly DbxDelegateProvider<TContext> owner;
        public StatDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// These calls go to the Dbx Stat hooks on owner, which in turn pick the Spark overloads.
        /// An override of VisitStat(DbxStat) and its siblings is reached through this delegate.
        /// </summary>
        protected override void Visit(DbxStat node, TContext ctx) { owner.VisitStat(node, ctx); }
        protected override void BeforeChildren(DbxStat node, TContext ctx) { owner.BeforeChildrenStat(node, ctx); }
        protected override void AfterChildren(DbxStat node, TContext ctx) { owner.AfterChildrenStat(node, ctx); }
        protected override void EnterNode(DbxStat node, TContext ctx) { owner.EnterNodeStat(node, ctx); }
        protected override void ExitNode(DbxStat node, TContext ctx) { owner.ExitNodeStat(node, ctx); }
    }
    /// <summary>
    /// Forwards to the DeltaTableReference hooks, which end in the TableOrQueryFactor hooks.
    /// </summary>
    private sealed class DeltaTableReferenceDelegate : AstDelegate<DbxDeltaTableReference, TContext>
    {
        private readonly DbxDelegateProvider<TContext> owner;
        public DeltaTableReferenceDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(DbxDeltaTableReference node, TContext ctx) { owner.VisitDeltaTableReference(node, ctx); }
        protected override void BeforeChildren(DbxDeltaTableReference node, TContext ctx) { owner.BeforeChildrenDeltaTableReference(node, ctx); }
        protected override void AfterChildren(DbxDeltaTableReference node, TContext ctx) { owner.AfterChildrenDeltaTableReference(node, ctx); }
        protected override void EnterNode(DbxDeltaTableReference node, TContext ctx) { owner.EnterNodeDeltaTableReference(node, ctx); }
        protected override void ExitNode(DbxDeltaTableReference node, TContext ctx) { owner.ExitNodeDeltaTableReference(node, ctx); }
    }
    /// <summary>
    /// Forwards to the DbxKeyword hooks, whose SqlAtom cast decides which atom overload finally
    /// runs.
    /// </summary>
    private sealed class KeywordDelegate : AstDelegate<DbxKeyword, TContext>
    {
        private readonly DbxDelegateProvider<TContext> owner;
        public KeywordDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(DbxKeyword node, TContext ctx) { owner.VisitKeyword(node, ctx); }
        protected override void BeforeChildren(DbxKeyword node, TContext ctx) { owner.BeforeChildrenKeyword(node, ctx); }
        protected override void AfterChildren(DbxKeyword node, TContext ctx) { owner.AfterChildrenKeyword(node, ctx); }
        protected override void EnterNode(DbxKeyword node, TContext ctx) { owner.EnterNodeKeyword(node, ctx); }
        protected override void ExitNode(DbxKeyword node, TContext ctx) { owner.ExitNodeKeyword(node, ctx); }
    }
}
