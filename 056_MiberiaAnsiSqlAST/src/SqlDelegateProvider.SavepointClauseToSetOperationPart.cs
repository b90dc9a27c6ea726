/*
 * Routes the traversal hooks for a run of SQL syntax node classes, from savepoint clauses to
 * set-operation parts, to the hooks of broader node categories. Each protected virtual method
 * carries a DelegateRequestAttribute with two integers and a VisitorRequest kind. Its body passes
 * the same node and context, unchanged, to the hook of the same kind for a more general category:
 * compound nodes, keywords, punctuators, expressions, set queries and a few others. No method here
 * keeps state of its own, and ctx is the only thing threaded through. Some routes take two hops
 * within this file: a schema-name authorization clause passes through the schema-name clause hooks
 * before it reaches the compound hooks.
 */
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;

public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// A savepoint clause is handled like any compound node on entry. An override here replaces
    /// that handling only for nodes typed SqlSavepointClause, and it must call EnterNodeCompound
    /// itself if the shared compound behaviour is still wanted.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 718, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSavepointClause(SqlSavepointClause node, TContext ctx)
    {
        // The node instance and ctx go through as received, with no cast or copy, so the compound
        // hook works on exactly what the caller supplied.
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Exit mirrors entry, so the compound entry and exit hooks see each savepoint clause as a
    /// matched pair. Overriding only one of the two breaks that symmetry for this node class.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 718, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSavepointClause(SqlSavepointClause node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// SqlSavepointLevelIndication is tagged for all five request kinds, and each one routes to the
    /// compound hook of that same kind. The five methods share the second attribute argument and
    /// differ only in the VisitorRequest value.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 719, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSavepointLevelIndication(SqlSavepointLevelIndication node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    /// <summary>
    /// The kind is kept across the forward: BeforeChildren goes to BeforeChildrenCompound, never to
    /// AfterChildrenCompound. Whatever order the caller imposes between the kinds therefore reaches
    /// the general hooks unchanged.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 719, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSavepointLevelIndication(SqlSavepointLevelIndication node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// This is the after-children counterpart of the hook above. Code that pushes onto ctx before
    /// the children and pops after them has to override both methods, or neither.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 719, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSavepointLevelIndication(SqlSavepointLevelIndication node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Entry and exit for level indications also go straight to the compound hooks, with no
    /// intermediate category between them.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 719, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSavepointLevelIndication(SqlSavepointLevelIndication node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 719, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSavepointLevelIndication(SqlSavepointLevelIndication node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Savepoint statements go to the transaction-control-language hooks rather than straight to
    /// the compound ones. Any handling a subclass gives transaction control in general therefore
    /// applies to savepoints too. For this call to compile, the node must be accepted where that
    /// broader type is expected.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 720, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSavepointStatement(SqlSavepointStatement node, TContext ctx)
    {
        this.VisitTransactionControlLanguage(node, ctx);
    }

    /// <summary>
    /// The before-children step follows the same transaction-control route as Visit. A savepoint
    /// statement thus never reaches BeforeChildrenCompound directly from this method.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 720, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSavepointStatement(SqlSavepointStatement node, TContext ctx)
    {
        this.BeforeChildrenTransactionControlLanguage(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 720, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSavepointStatement(SqlSavepointStatement node, TContext ctx)
    {
        this.AfterChildrenTransactionControlLanguage(node, ctx);
    }

    /// <summary>
    /// Entry and exit keep the transaction-control route, so all five hooks of a savepoint
    /// statement land in one category. An override of just one of them makes that one kind diverge.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 720, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSavepointStatement(SqlSavepointStatement node, TContext ctx)
    {
        this.EnterNodeTransactionControlLanguage(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 720, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSavepointStatement(SqlSavepointStatement node, TContext ctx)
    {
        this.ExitNodeTransactionControlLanguage(node, ctx);
    }

    /// <summary>
    /// SqlSchemaCharacterPath and SqlSchemaPathCharacter, further down, both lead into the
    /// SchemaCharacterSetOrPath hooks. Code that must tell them apart has to override here, or test
    /// the runtime type of node inside the shared hook.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 721, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSchemaCharacterPath(SqlSchemaCharacterPath node, TContext ctx)
    {
        this.VisitSchemaCharacterSetOrPath(node, ctx);
    }

    /// <summary>
    /// The same shared target is used for every kind, so the shared hook is reached for both node
    /// classes at each stage.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 721, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSchemaCharacterPath(SqlSchemaCharacterPath node, TContext ctx)
    {
        this.BeforeChildrenSchemaCharacterSetOrPath(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 721, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSchemaCharacterPath(SqlSchemaCharacterPath node, TContext ctx)
    {
        this.AfterChildrenSchemaCharacterSetOrPath(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 721, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSchemaCharacterPath(SqlSchemaCharacterPath node, TContext ctx)
    {
        this.EnterNodeSchemaCharacterSetOrPath(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 721, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSchemaCharacterPath(SqlSchemaCharacterPath node, TContext ctx)
    {
        this.ExitNodeSchemaCharacterSetOrPath(node, ctx);
    }

    /// <summary>
    /// A character-set specification goes to the compound hooks directly, not through
    /// SchemaCharacterSetOrPath. An override of VisitSchemaCharacterSetOrPath therefore does not
    /// see these nodes by this route.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 722, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSchemaCharacterSetSpecification(SqlSchemaCharacterSetSpecification node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 722, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSchemaCharacterSetSpecification(SqlSchemaCharacterSetSpecification node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 722, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSchemaCharacterSetSpecification(SqlSchemaCharacterSetSpecification node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 722, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSchemaCharacterSetSpecification(SqlSchemaCharacterSetSpecification node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 722, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSchemaCharacterSetSpecification(SqlSchemaCharacterSetSpecification node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Two hops: VisitSchemaNameAuthorizationClause calls VisitSchemaNameClause, which calls
    /// VisitCompound. VisitSchemaNameClause is virtual and is called through this, so a subclass
    /// override of it also runs for every authorization clause that this method is not itself
    /// overridden for.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 723, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSchemaNameAuthorizationClause(SqlSchemaNameAuthorizationClause node, TContext ctx)
    {
        this.VisitSchemaNameClause(node, ctx);
    }

    /// <summary>
    /// Each kind follows the same two-hop chain. For example, BeforeChildren goes to
    /// BeforeChildrenSchemaNameClause and then to BeforeChildrenCompound, unless a subclass cuts
    /// the chain at either step.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 723, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSchemaNameAuthorizationClause(SqlSchemaNameAuthorizationClause node, TContext ctx)
    {
        this.BeforeChildrenSchemaNameClause(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 723, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSchemaNameAuthorizationClause(SqlSchemaNameAuthorizationClause node, TContext ctx)
    {
        this.AfterChildrenSchemaNameClause(node, ctx);
    }

    /// <summary>
    /// Entry and exit chain the same way. A change to EnterNodeSchemaNameClause affects
    /// authorization clauses on entry as well as plain schema-name clauses.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 723, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSchemaNameAuthorizationClause(SqlSchemaNameAuthorizationClause node, TContext ctx)
    {
        this.EnterNodeSchemaNameClause(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 723, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSchemaNameAuthorizationClause(SqlSchemaNameAuthorizationClause node, TContext ctx)
    {
        this.ExitNodeSchemaNameClause(node, ctx);
    }

    /// <summary>
    /// These schema-name clause hooks serve two node classes, their own and the authorization
    /// clauses routed to them above. Editing them therefore changes the behaviour of both.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 724, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSchemaNameClause(SqlSchemaNameClause node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 724, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSchemaNameClause(SqlSchemaNameClause node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 724, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSchemaNameClause(SqlSchemaNameClause node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 724, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSchemaNameClause(SqlSchemaNameClause node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 724, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSchemaNameClause(SqlSchemaNameClause node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// This has the same target category as SqlSchemaCharacterPath, so the two node classes are
    /// indistinguishable once they reach the SchemaCharacterSetOrPath hooks. Only node's runtime
    /// type still separates them there.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 725, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSchemaPathCharacter(SqlSchemaPathCharacter node, TContext ctx)
    {
        this.VisitSchemaCharacterSetOrPath(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 725, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSchemaPathCharacter(SqlSchemaPathCharacter node, TContext ctx)
    {
        this.BeforeChildrenSchemaCharacterSetOrPath(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 725, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSchemaPathCharacter(SqlSchemaPathCharacter node, TContext ctx)
    {
        this.AfterChildrenSchemaCharacterSetOrPath(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 725, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSchemaPathCharacter(SqlSchemaPathCharacter node, TContext ctx)
    {
        this.EnterNodeSchemaCharacterSetOrPath(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 725, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSchemaPathCharacter(SqlSchemaPathCharacter node, TContext ctx)
    {
        this.ExitNodeSchemaCharacterSetOrPath(node, ctx);
    }

    /// <summary>
    /// Path specifications go directly to compound handling in every kind, just like character-set
    /// specifications. Neither passes through the set-or-path hooks used by the two path-character
    /// node classes.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 726, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSchemaPathSpecification(SqlSchemaPathSpecification node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 726, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSchemaPathSpecification(SqlSchemaPathSpecification node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 726, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSchemaPathSpecification(SqlSchemaPathSpecification node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 726, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSchemaPathSpecification(SqlSchemaPathSpecification node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 726, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSchemaPathSpecification(SqlSchemaPathSpecification node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Scope option keywords are treated as ordinary keywords for every request kind. Only this
    /// group and the semicolon group route to token-like categories, keyword and punctuator, rather
    /// than to compound, expression or query hooks.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 983, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitScopeOptionKeyword(SqlScopeOptionKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }

    /// <summary>
    /// Even a keyword gets BeforeChildren and AfterChildren hooks forwarded. If the node has no
    /// children, the forwarding still happens whenever the request is made.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 983, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenScopeOptionKeyword(SqlScopeOptionKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 983, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenScopeOptionKeyword(SqlScopeOptionKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 983, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeScopeOptionKeyword(SqlScopeOptionKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 983, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeScopeOptionKeyword(SqlScopeOptionKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// A search clause is handled as a plain compound node in every request kind, with no
    /// intermediate category.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 727, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSearchClause(SqlSearchClause node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 727, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSearchClause(SqlSearchClause node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 727, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSearchClause(SqlSearchClause node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 727, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSearchClause(SqlSearchClause node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 727, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSearchClause(SqlSearchClause node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Search conditions are routed to the compound hooks, not to the Expr hooks used by
    /// SqlSetFunction below. Expression-wide handling placed in VisitExpr is not reached for them
    /// through this method.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 728, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSearchCondition(SqlSearchCondition node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 728, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSearchCondition(SqlSearchCondition node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 728, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSearchCondition(SqlSearchCondition node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 728, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSearchCondition(SqlSearchCondition node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 728, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSearchCondition(SqlSearchCondition node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// A semicolon is handled by the generic punctuator hooks, so punctuation-wide handling covers
    /// it unless this method is overridden.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 984, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSemiColon(SqlSemiColon node, TContext ctx)
    {
        this.VisitPunctuator(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 984, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSemiColon(SqlSemiColon node, TContext ctx)
    {
        this.BeforeChildrenPunctuator(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 984, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSemiColon(SqlSemiColon node, TContext ctx)
    {
        this.AfterChildrenPunctuator(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 984, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSemiColon(SqlSemiColon node, TContext ctx)
    {
        this.EnterNodePunctuator(node, ctx);
    }

    /// <summary>
    /// Exit also goes to the punctuator, keeping all five semicolon hooks inside one category.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 984, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSemiColon(SqlSemiColon node, TContext ctx)
    {
        this.ExitNodePunctuator(node, ctx);
    }

    /// <summary>
    /// The data-type option of a sequence generator goes straight to the compound hooks. This
    /// differs from SqlSetBasicSequenceGeneratorOption below, which passes through an
    /// alter-identity category first.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 729, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSequenceGeneratorDataTypeOption(SqlSequenceGeneratorDataTypeOption node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 729, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSequenceGeneratorDataTypeOption(SqlSequenceGeneratorDataTypeOption node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 729, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSequenceGeneratorDataTypeOption(SqlSequenceGeneratorDataTypeOption node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 729, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSequenceGeneratorDataTypeOption(SqlSequenceGeneratorDataTypeOption node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 729, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSequenceGeneratorDataTypeOption(SqlSequenceGeneratorDataTypeOption node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Basic sequence-generator options are routed to the AlterIdentityColumnOption hooks. Whatever
    /// a subclass does for alter-identity column options in general also applies to these nodes.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 730, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSetBasicSequenceGeneratorOption(SqlSetBasicSequenceGeneratorOption node, TContext ctx)
    {
        this.VisitAlterIdentityColumnOption(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 730, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetBasicSequenceGeneratorOption(SqlSetBasicSequenceGeneratorOption node, TContext ctx)
    {
        this.BeforeChildrenAlterIdentityColumnOption(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 730, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetBasicSequenceGeneratorOption(SqlSetBasicSequenceGeneratorOption node, TContext ctx)
    {
        this.AfterChildrenAlterIdentityColumnOption(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 730, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetBasicSequenceGeneratorOption(SqlSetBasicSequenceGeneratorOption node, TContext ctx)
    {
        this.EnterNodeAlterIdentityColumnOption(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 730, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetBasicSequenceGeneratorOption(SqlSetBasicSequenceGeneratorOption node, TContext ctx)
    {
        this.ExitNodeAlterIdentityColumnOption(node, ctx);
    }

    /// <summary>
    /// A set function is treated as an expression in every kind. It is the only node class in this
    /// run that reaches the Expr hooks.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 731, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSetFunction(SqlSetFunction node, TContext ctx)
    {
        this.VisitExpr(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 731, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetFunction(SqlSetFunction node, TContext ctx)
    {
        this.BeforeChildrenExpr(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 731, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetFunction(SqlSetFunction node, TContext ctx)
    {
        this.AfterChildrenExpr(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 731, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetFunction(SqlSetFunction node, TContext ctx)
    {
        this.EnterNodeExpr(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 731, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetFunction(SqlSetFunction node, TContext ctx)
    {
        this.ExitNodeExpr(node, ctx);
    }

    /// <summary>
    /// The set-identity-column generation clause goes to compound handling directly, not through
    /// the alter-identity category used two groups above, even though both relate to identity
    /// columns.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 732, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSetIdentityColumnGenerationClause(SqlSetIdentityColumnGenerationClause node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 732, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetIdentityColumnGenerationClause(SqlSetIdentityColumnGenerationClause node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 732, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetIdentityColumnGenerationClause(SqlSetIdentityColumnGenerationClause node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 732, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetIdentityColumnGenerationClause(SqlSetIdentityColumnGenerationClause node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 732, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetIdentityColumnGenerationClause(SqlSetIdentityColumnGenerationClause node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// A set operation reaches the SetQuery hooks, while each SqlSetOperationPart below reaches the
    /// compound hooks. For a query combining two parts, VisitSetQuery sees the whole once, and
    /// VisitCompound sees each of the two parts.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 733, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSetOperation(SqlSetOperation node, TContext ctx)
    {
        this.VisitSetQuery(node, ctx);
    }

    /// <summary>
    /// The before-children stage of the whole set operation is forwarded before any part is
    /// handled, assuming the caller issues BeforeChildren ahead of visiting children, as the
    /// request names indicate.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 733, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetOperation(SqlSetOperation node, TContext ctx)
    {
        this.BeforeChildrenSetQuery(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 733, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetOperation(SqlSetOperation node, TContext ctx)
    {
        this.AfterChildrenSetQuery(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 733, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetOperation(SqlSetOperation node, TContext ctx)
    {
        this.EnterNodeSetQuery(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 733, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetOperation(SqlSetOperation node, TContext ctx)
    {
        this.ExitNodeSetQuery(node, ctx);
    }

    /// <summary>
    /// A set-operation part is treated as a generic compound node. Logic that needs to know which
    /// operation the part belongs to cannot get it from this forward, and would have to come from
    /// ctx or from node itself.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 734, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSetOperationPart(SqlSetOperationPart node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequestAttribute(0, 734, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetOperationPart(SqlSetOperationPart node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// After-children for a part goes to AfterChildrenCompound, matching the before-children step
    /// above, so compound code sees a balanced pair for each part.
    /// </summary>
    [DelegateProviderBase.DelegateRequestAttribute(0, 734, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetOperationPart(SqlSetOperationPart node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
}
