using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
namespace Miberia.Ora.Sql.Ast
{
  public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
  {
    /// <summary>
    /// The number in DelegateRequest identifies the node kind. The visit, before-children,
    /// after-children, enter and exit hooks of one kind must all carry the same number, and no
    /// other kind may reuse it, so that each hook is registered against the right node. This kind
    /// uses 787, and each later kind takes the next number.
    /// </summary>
    [DelegateRequest(1, 787, VisitorRequest.Visit)]
    protected virtual void VisitByDefault(OraByDefault node, TContext ctx)
    {
      // The base qualifier is required here. An unqualified call with an OraByDefault argument
      // would bind to this same overload and recurse until the stack overflows. With the
      // qualifier, the call reaches the handler that the ANSI SQL provider declares under the same
      // name.
      base.VisitByDefault(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraByDefault" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 787, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenByDefault(OraByDefault node, TContext ctx)
    {
      // The base qualifier keeps this from calling itself. An unqualified call would resolve to
      // this overload, because its parameter type matches the node exactly, and would recurse
      // without end.
      base.BeforeChildrenByDefault(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraByDefault" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 787, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenByDefault(OraByDefault node, TContext ctx)
    {
      // Uses base so that the ANSI SQL handler runs, not this overload. Dropping the qualifier
      // turns the call into infinite recursion.
      base.AfterChildrenByDefault(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraByDefault" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 787, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeByDefault(OraByDefault node, TContext ctx)
    {
      // Uses base so that control reaches the ANSI SQL enter handler. An unqualified call would
      // pick this more specific overload again.
      base.EnterNodeByDefault(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraByDefault" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 787, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeByDefault(OraByDefault node, TContext ctx)
    {
      // Uses base so that the ANSI SQL exit handler receives the node. Without it, overload
      // resolution would pick this method and recurse.
      base.ExitNodeByDefault(node, ctx);
    }
    /// <summary>
    /// Number 788 belongs to OraByReference. All five hooks below repeat it. Changing one of them
    /// without the others would attach that hook to a different node kind.
    /// </summary>
    [DelegateRequest(1, 788, VisitorRequest.Visit)]
    protected virtual void VisitByReference(OraByReference node, TContext ctx)
    {
      // OraByReference has no kind-specific default, so its visit falls back to the generic
      // compound-node handler. Overriding VisitCompound therefore also changes how these nodes are
      // handled.
      VisitCompound(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraByReference" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 788, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenByReference(OraByReference node, TContext ctx)
    {
      // The before-children hook passes to the compound handler, just like the visit hook. Each of
      // the five hooks only passes the node and context along and keeps no state of its own.
      BeforeChildrenCompound(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraByReference" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 788, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenByReference(OraByReference node, TContext ctx)
    {
      // After-children processing passes to the compound handler. Any work done there runs once
      // the children of the node have been processed.
      AfterChildrenCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraByReference" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 788, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeByReference(OraByReference node, TContext ctx)
    {
      // Enter passes to the compound handler. A subclass that pushes state here should pop it in
      // the matching exit override.
      EnterNodeCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraByReference" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 788, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeByReference(OraByReference node, TContext ctx)
    {
      // Exit passes to the compound handler, paired with the enter hook above.
      ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Number 789 is used by all five OraCheckOption hooks.
    /// </summary>
    [DelegateRequest(1, 789, VisitorRequest.Visit)]
    protected virtual void VisitCheckOption(OraCheckOption node, TContext ctx)
    {
      // With no specific default, check options are treated as plain compound nodes.
      VisitCompound(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraCheckOption" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 789, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCheckOption(OraCheckOption node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraCheckOption" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 789, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCheckOption(OraCheckOption node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCheckOption" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 789, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCheckOption(OraCheckOption node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCheckOption" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 789, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCheckOption(OraCheckOption node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Number 790 is used by all five OraCollate hooks. It is distinct from OraCollation's 791 even
    /// though the names are close.
    /// </summary>
    [DelegateRequest(1, 790, VisitorRequest.Visit)]
    protected virtual void VisitCollate(OraCollate node, TContext ctx)
    {
      // OraCollate falls back to the compound handler.
      VisitCompound(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraCollate" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 790, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollate(OraCollate node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraCollate" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 790, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollate(OraCollate node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCollate" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 790, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCollate(OraCollate node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCollate" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 790, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCollate(OraCollate node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Number 791 belongs to OraCollation. Keep it separate from OraCollate's number.
    /// </summary>
    [DelegateRequest(1, 791, VisitorRequest.Visit)]
    protected virtual void VisitCollation(OraCollation node, TContext ctx)
    {
      // OraCollation falls back to the compound handler, as OraCollate does, so overriding
      // VisitCompound affects both.
      VisitCompound(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraCollation" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 791, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollation(OraCollation node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraCollation" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 791, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollation(OraCollation node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCollation" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 791, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCollation(OraCollation node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCollation" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 791, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCollation(OraCollation node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Number 792 belongs to OraColumnCompressForType.
    /// </summary>
    [DelegateRequest(1, 792, VisitorRequest.Visit)]
    protected virtual void VisitColumnCompressForType(OraColumnCompressForType node, TContext ctx)
    {
      // The compression nodes defer to the table-compression-option handler, not straight to the
      // compound handler. An override of VisitTableCompressionOption therefore covers this kind as
      // well as the row-level-locking variant.
      VisitTableCompressionOption(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraColumnCompressForType" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 792, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnCompressForType(OraColumnCompressForType node, TContext ctx)
    {
      BeforeChildrenTableCompressionOption(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraColumnCompressForType" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 792, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnCompressForType(OraColumnCompressForType node, TContext ctx)
    {
      AfterChildrenTableCompressionOption(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraColumnCompressForType" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 792, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnCompressForType(OraColumnCompressForType node, TContext ctx)
    {
      EnterNodeTableCompressionOption(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraColumnCompressForType" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 792, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnCompressForType(OraColumnCompressForType node, TContext ctx)
    {
      ExitNodeTableCompressionOption(node, ctx);
    }
    /// <summary>
    /// Number 793 belongs to OraColumnCompressRowLevelLocking.
    /// </summary>
    [DelegateRequest(1, 793, VisitorRequest.Visit)]
    protected virtual void VisitColumnCompressRowLevelLocking(OraColumnCompressRowLevelLocking node, TContext ctx)
    {
      // Shares the table-compression-option handler with OraColumnCompressForType. Overriding
      // either of these per-kind hooks separates the two kinds, while overriding the shared
      // handler changes both.
      VisitTableCompressionOption(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraColumnCompressRowLevelLocking" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 793, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnCompressRowLevelLocking(OraColumnCompressRowLevelLocking node, TContext ctx)
    {
      BeforeChildrenTableCompressionOption(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraColumnCompressRowLevelLocking" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 793, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnCompressRowLevelLocking(OraColumnCompressRowLevelLocking node, TContext ctx)
    {
      AfterChildrenTableCompressionOption(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraColumnCompressRowLevelLocking" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 793, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnCompressRowLevelLocking(OraColumnCompressRowLevelLocking node, TContext ctx)
    {
      EnterNodeTableCompressionOption(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraColumnCompressRowLevelLocking" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 793, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnCompressRowLevelLocking(OraColumnCompressRowLevelLocking node, TContext ctx)
    {
      ExitNodeTableCompressionOption(node, ctx);
    }
    /// <summary>
    /// Number 794 belongs to OraCommentClause.
    /// </summary>
    [DelegateRequest(1, 794, VisitorRequest.Visit)]
    protected virtual void VisitCommentClause(OraCommentClause node, TContext ctx)
    {
      // Comment clauses use the generic compound handler by default.
      VisitCompound(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraCommentClause" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 794, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommentClause(OraCommentClause node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraCommentClause" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 794, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommentClause(OraCommentClause node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCommentClause" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 794, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommentClause(OraCommentClause node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCommentClause" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 794, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommentClause(OraCommentClause node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Number 795 belongs to OraCommit. Unlike most kinds here, its default goes to the ANSI SQL
    /// commit handler rather than to a generic parent handler.
    /// </summary>
    [DelegateRequest(1, 795, VisitorRequest.Visit)]
    protected virtual void VisitCommit(OraCommit node, TContext ctx)
    {
      // The base qualifier is needed. OraCommit binds most closely to this overload, so an
      // unqualified call would call itself forever instead of reaching the ANSI SQL commit
      // handler.
      base.VisitCommit(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraCommit" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 795, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommit(OraCommit node, TContext ctx)
    {
      // Uses base for the same reason as the visit hook: an unqualified call would bind to this
      // overload and never return.
      base.BeforeChildrenCommit(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraCommit" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 795, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommit(OraCommit node, TContext ctx)
    {
      // Uses base so that the ANSI SQL after-children handler for commits runs, not this method
      // again.
      base.AfterChildrenCommit(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCommit" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 795, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommit(OraCommit node, TContext ctx)
    {
      // Uses base so that the enter hook falls through to the ANSI SQL commit handler rather than
      // recursing.
      base.EnterNodeCommit(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCommit" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 795, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommit(OraCommit node, TContext ctx)
    {
      // Uses base so that the exit hook falls through to the ANSI SQL commit handler rather than
      // recursing.
      base.ExitNodeCommit(node, ctx);
    }
    /// <summary>
    /// Number 796 belongs to OraCommitBody. It is a separate kind from OraCommit and does not reach
    /// the ANSI SQL commit handler.
    /// </summary>
    [DelegateRequest(1, 796, VisitorRequest.Visit)]
    protected virtual void VisitCommitBody(OraCommitBody node, TContext ctx)
    {
      // The commit body falls back to the compound handler, not to the commit handler above. An
      // override of VisitCommit will not see it.
      VisitCompound(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraCommitBody" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 796, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommitBody(OraCommitBody node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraCommitBody" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 796, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommitBody(OraCommitBody node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCommitBody" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 796, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommitBody(OraCommitBody node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCommitBody" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 796, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommitBody(OraCommitBody node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Number 797 belongs to OraCommitCommentWriteClause.
    /// </summary>
    [DelegateRequest(1, 797, VisitorRequest.Visit)]
    protected virtual void VisitCommitCommentWriteClause(OraCommitCommentWriteClause node, TContext ctx)
    {
      // Defaults to the compound handler.
      VisitCompound(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraCommitCommentWriteClause" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 797, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommitCommentWriteClause(OraCommitCommentWriteClause node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraCommitCommentWriteClause" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 797, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommitCommentWriteClause(OraCommitCommentWriteClause node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCommitCommentWriteClause" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 797, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommitCommentWriteClause(OraCommitCommentWriteClause node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCommitCommentWriteClause" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 797, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommitCommentWriteClause(OraCommitCommentWriteClause node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Number 798 belongs to OraCommitForceClause.
    /// </summary>
    [DelegateRequest(1, 798, VisitorRequest.Visit)]
    protected virtual void VisitCommitForceClause(OraCommitForceClause node, TContext ctx)
    {
      // Defaults to the compound handler.
      VisitCompound(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraCommitForceClause" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 798, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommitForceClause(OraCommitForceClause node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraCommitForceClause" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 798, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommitForceClause(OraCommitForceClause node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCommitForceClause" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 798, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommitForceClause(OraCommitForceClause node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCommitForceClause" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 798, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommitForceClause(OraCommitForceClause node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Number 799 belongs to OraCommonSequence.
    /// </summary>
    [DelegateRequest(1, 799, VisitorRequest.Visit)]
    protected virtual void VisitCommonSequence(OraCommonSequence node, TContext ctx)
    {
      // Defaults to the compound handler.
      VisitCompound(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraCommonSequence" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 799, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommonSequence(OraCommonSequence node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraCommonSequence" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 799, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommonSequence(OraCommonSequence node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCommonSequence" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 799, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommonSequence(OraCommonSequence node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCommonSequence" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 799, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommonSequence(OraCommonSequence node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Number 800 belongs to OraCommonSequenceScaleShardOption.
    /// </summary>
    [DelegateRequest(1, 800, VisitorRequest.Visit)]
    protected virtual void VisitCommonSequenceScaleShardOption(OraCommonSequenceScaleShardOption node, TContext ctx)
    {
      // This option node is not routed through the OraCommonSequence handler. Overriding
      // VisitCommonSequence does not reach it, but overriding VisitCompound does.
      VisitCompound(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraCommonSequenceScaleShardOption" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 800, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommonSequenceScaleShardOption(OraCommonSequenceScaleShardOption node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraCommonSequenceScaleShardOption" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 800, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommonSequenceScaleShardOption(OraCommonSequenceScaleShardOption node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCommonSequenceScaleShardOption" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 800, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommonSequenceScaleShardOption(OraCommonSequenceScaleShardOption node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraCommonSequenceScaleShardOption" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 800, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommonSequenceScaleShardOption(OraCommonSequenceScaleShardOption node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Number 801 belongs to OraConditionalExpression.
    /// </summary>
    [DelegateRequest(1, 801, VisitorRequest.Visit)]
    protected virtual void VisitConditionalExpression(OraConditionalExpression node, TContext ctx)
    {
      // Despite its name, this node goes to the compound handler, not the expression handler.
      // Expression-only overrides will not see it.
      VisitCompound(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraConditionalExpression" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 801, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConditionalExpression(OraConditionalExpression node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraConditionalExpression" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 801, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConditionalExpression(OraConditionalExpression node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraConditionalExpression" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 801, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConditionalExpression(OraConditionalExpression node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraConditionalExpression" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 801, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConditionalExpression(OraConditionalExpression node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Number 802 belongs to OraConnectByRoot.
    /// </summary>
    [DelegateRequest(1, 802, VisitorRequest.Visit)]
    protected virtual void VisitConnectByRoot(OraConnectByRoot node, TContext ctx)
    {
      // OraConnectByRoot is routed to the expression handler, not the compound one. Code that
      // collects expressions through VisitExpr will therefore see these nodes too.
      VisitExpr(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraConnectByRoot" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 802, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConnectByRoot(OraConnectByRoot node, TContext ctx)
    {
      // This before-children hook follows the same routing as the visit hook and goes to the
      // expression handler. Keep the two in step, or a subclass would see the node as an
      // expression on one hook and as something else on another.
      BeforeChildrenExpr(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraConnectByRoot" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 802, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConnectByRoot(OraConnectByRoot node, TContext ctx)
    {
      // The after-children hook also goes to the expression handler, to match the visit routing.
      AfterChildrenExpr(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraConnectByRoot" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 802, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConnectByRoot(OraConnectByRoot node, TContext ctx)
    {
      // The enter hook goes to the expression handler, paired with the exit hook below. An
      // override of one usually needs the matching other.
      EnterNodeExpr(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraConnectByRoot" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 802, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConnectByRoot(OraConnectByRoot node, TContext ctx)
    {
      // The exit hook goes to the expression handler, mirroring the enter hook above.
      ExitNodeExpr(node, ctx);
    }
    /// <summary>
    /// Number 803 belongs to OraConnectToClause.
    /// </summary>
    [DelegateRequest(1, 803, VisitorRequest.Visit)]
    protected virtual void VisitConnectToClause(OraConnectToClause node, TContext ctx)
    {
      // Defaults to the compound handler.
      VisitCompound(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraConnectToClause" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 803, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConnectToClause(OraConnectToClause node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraConnectToClause" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 803, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConnectToClause(OraConnectToClause node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraConnectToClause" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 803, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConnectToClause(OraConnectToClause node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraConnectToClause" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 803, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConnectToClause(OraConnectToClause node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Number 804 belongs to OraConstraintsOptions.
    /// </summary>
    [DelegateRequest(1, 804, VisitorRequest.Visit)]
    protected virtual void VisitConstraintsOptions(OraConstraintsOptions node, TContext ctx)
    {
      // Defaults to the compound handler.
      VisitCompound(node, ctx);
    }
     /// <summary>Triggered before children of <see cref="OraConstraintsOptions" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 804, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConstraintsOptions(OraConstraintsOptions node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
     /// <summary>Triggered after children of <see cref="OraConstraintsOptions" /> node is visited.</summary>
     /// <param name="node">The node being visited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 804, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConstraintsOptions(OraConstraintsOptions node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraConstraintsOptions" /> node is entered.</summary>
     /// <param name="node">The node being entered.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 804, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConstraintsOptions(OraConstraintsOptions node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
     /// <summary>Triggered when <see cref="OraConstraintsOptions" /> node is exited.</summary>
     /// <param name="node">The node being exited.</param>
     /// <param name="ctx">The visitor context.</param>
    [DelegateRequest(1, 804, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConstraintsOptions(OraConstraintsOptions node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Number 805 belongs to OraCreateDatabaseLink. Its remaining hooks must reuse this same
    /// number.
    /// </summary>
    [DelegateRequest(1, 805, VisitorRequest.Visit)]
    protected virtual void VisitCreateDatabaseLink(OraCreateDatabaseLink node, TContext ctx)
    {
      // Database-link creation is handled as a data-definition statement by default, so overrides
      // of VisitDataDefinitionLanguage also receive these nodes.
      VisitDataDefinitionLanguage(node, ctx);
    }
  }
}
