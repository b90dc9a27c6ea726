/*
 * Supplies default visitor hooks for a run of Pg AST node types, nearly all of them COPY options,
 * and each hook passes its node and context unchanged to the Compound hook for the same stage on
 * this provider. Each node type has up to five hooks, one per VisitorRequest stage (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode), and each hook carries a DelegateRequest
 * attribute naming that stage. PgCopyWithHeaderExpr is the one type that forwards to the
 * PgCopyWithHeader hooks instead, so by default it behaves as that type does. Every hook is
 * protected virtual, so a subclass can change one node at one stage by overriding a single method
 * while the rest stay on the Compound path. The hooks return void and keep no state, so whatever a
 * traversal builds lives in TContext or in the Compound overrides. Warning CS8618, about
 * non-nullable members left unset by a constructor, is switched off across the class and switched
 * back on after it.
 */
#pragma warning disable CS8618
namespace Miberia.Pg.Sql.Ast
{
  using static Zenletia.Common.Tools.DelegateProviderBase;
  using Zenletia.Common.Visitor;
  public abstract partial class PgDelegateProvider<TContext> : global::Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
  {
    /// <summary>
    /// The PgCommentOnTransform hooks here cover the AfterChildren, EnterNode and ExitNode stages
    /// and share the attribute pair 1 and 82, with only the VisitorRequest value differing between
    /// them.
    /// </summary>
    [DelegateRequest(1, 82, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommentOnTransform(global::Miberia.Pg.Sql.Ast.PgCommentOnTransform node, TContext ctx)
    {
      // Nothing runs around the forward, so the work done after this node's children is decided
      // entirely by AfterChildrenCompound or by an override of this method.
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 82, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommentOnTransform(global::Miberia.Pg.Sql.Ast.PgCommentOnTransform node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// An override of this exit hook replaces the forward completely; it must call the base method
    /// if ExitNodeCompound should still run for PgCommentOnTransform nodes.
    /// </summary>
    [DelegateRequest(1, 82, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommentOnTransform(global::Miberia.Pg.Sql.Ast.PgCommentOnTransform node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// PgCopyCsvForceNotNull hooks use the second attribute value 83. Every hook of one node type
    /// repeats its type's value, and that value rises by one from type to type, ending at 100.
    /// </summary>
    [DelegateRequest(1, 83, VisitorRequest.Visit)]
    protected virtual void VisitCopyCsvForceNotNull(global::Miberia.Pg.Sql.Ast.PgCopyCsvForceNotNull node, TContext ctx)
    {
      // The same node and ctx go on unchanged, and the hook returns void, so any result can only
      // come from side effects of VisitCompound or of an override.
      this.VisitCompound(node, ctx);
      return;
    }

    /// <summary>
    /// A null node is passed on as it stands: this hook makes no check of its own and leaves any
    /// check to BeforeChildrenCompound.
    /// </summary>
    [DelegateRequest(1, 83, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyCsvForceNotNull(global::Miberia.Pg.Sql.Ast.PgCopyCsvForceNotNull node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 83, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyCsvForceNotNull(global::Miberia.Pg.Sql.Ast.PgCopyCsvForceNotNull node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 83, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyCsvForceNotNull(global::Miberia.Pg.Sql.Ast.PgCopyCsvForceNotNull node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// Each stage is its own virtual method, so overriding this exit hook for PgCopyCsvForceNotNull
    /// leaves that node's other four stages on the Compound path.
    /// </summary>
    [DelegateRequest(1, 83, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyCsvForceNotNull(global::Miberia.Pg.Sql.Ast.PgCopyCsvForceNotNull node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// PgCopyCsvForceQuote follows the same five-stage pattern under value 84. Custom handling for
    /// it means overriding only the stage methods that need to differ.
    /// </summary>
    [DelegateRequest(1, 84, VisitorRequest.Visit)]
    protected virtual void VisitCopyCsvForceQuote(global::Miberia.Pg.Sql.Ast.PgCopyCsvForceQuote node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 84, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyCsvForceQuote(global::Miberia.Pg.Sql.Ast.PgCopyCsvForceQuote node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
      return;
    }

    /// <summary>
    /// This hook and AfterChildrenCopyCsvForceNotNull have identical bodies and differ only in the
    /// node type they accept, so an override of one never reaches the other.
    /// </summary>
    [DelegateRequest(1, 84, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyCsvForceQuote(global::Miberia.Pg.Sql.Ast.PgCopyCsvForceQuote node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 84, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyCsvForceQuote(global::Miberia.Pg.Sql.Ast.PgCopyCsvForceQuote node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 84, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyCsvForceQuote(global::Miberia.Pg.Sql.Ast.PgCopyCsvForceQuote node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// By default the Visit stage of PgCopyFromProgram does only what VisitCompound does, so a
    /// change to VisitCompound changes this node as well.
    /// </summary>
    [DelegateRequest(1, 85, VisitorRequest.Visit)]
    protected virtual void VisitCopyFromProgram(global::Miberia.Pg.Sql.Ast.PgCopyFromProgram node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 85, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyFromProgram(global::Miberia.Pg.Sql.Ast.PgCopyFromProgram node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 85, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyFromProgram(global::Miberia.Pg.Sql.Ast.PgCopyFromProgram node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    /// <summary>
    /// For example, a subclass that overrides EnterNodeCopyFromProgram to write into ctx changes
    /// only calls that arrive here. ExitNodeCopyFromProgram still goes to ExitNodeCompound unless
    /// it is overridden too.
    /// </summary>
    [DelegateRequest(1, 85, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyFromProgram(global::Miberia.Pg.Sql.Ast.PgCopyFromProgram node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 85, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyFromProgram(global::Miberia.Pg.Sql.Ast.PgCopyFromProgram node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// PgCopyFromStdin uses value 86 in all five of its attributes, and the VisitorRequest stage is
    /// the only attribute argument that varies between them.
    /// </summary>
    [DelegateRequest(1, 86, VisitorRequest.Visit)]
    protected virtual void VisitCopyFromStdin(global::Miberia.Pg.Sql.Ast.PgCopyFromStdin node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
      return;
    }

    /// <summary>
    /// The hook does no work of its own before or after the call, so the default result matches
    /// calling BeforeChildrenCompound directly. Any subclass that overrides BeforeChildrenCompound
    /// therefore changes this node along with every other type here that forwards to it.
    /// </summary>
    [DelegateRequest(1, 86, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyFromStdin(global::Miberia.Pg.Sql.Ast.PgCopyFromStdin node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 86, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyFromStdin(global::Miberia.Pg.Sql.Ast.PgCopyFromStdin node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 86, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyFromStdin(global::Miberia.Pg.Sql.Ast.PgCopyFromStdin node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 86, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyFromStdin(global::Miberia.Pg.Sql.Ast.PgCopyFromStdin node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// PgCopyFromStdout, under value 87, has the same shape as PgCopyFromStdin but shares no hook
    /// with it, so an override for one type leaves the other untouched.
    /// </summary>
    [DelegateRequest(1, 87, VisitorRequest.Visit)]
    protected virtual void VisitCopyFromStdout(global::Miberia.Pg.Sql.Ast.PgCopyFromStdout node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
      return;
    }

    /// <summary>
    /// ctx is passed by value as TContext. If TContext is a struct, changes that
    /// BeforeChildrenCompound makes to its copy are not seen by this hook's caller.
    /// </summary>
    [DelegateRequest(1, 87, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyFromStdout(global::Miberia.Pg.Sql.Ast.PgCopyFromStdout node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 87, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyFromStdout(global::Miberia.Pg.Sql.Ast.PgCopyFromStdout node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 87, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyFromStdout(global::Miberia.Pg.Sql.Ast.PgCopyFromStdout node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 87, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyFromStdout(global::Miberia.Pg.Sql.Ast.PgCopyFromStdout node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// PgCopyWithDelimiter uses value 88. From here through PgCopyWithQuote, every type except
    /// PgCopyWithHeaderExpr forwards each stage straight to Compound.
    /// </summary>
    [DelegateRequest(1, 88, VisitorRequest.Visit)]
    protected virtual void VisitCopyWithDelimiter(global::Miberia.Pg.Sql.Ast.PgCopyWithDelimiter node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 88, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyWithDelimiter(global::Miberia.Pg.Sql.Ast.PgCopyWithDelimiter node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
      return;
    }

    /// <summary>
    /// The explicit return adds no behaviour: the method ends once AfterChildrenCompound returns,
    /// and any exception thrown by that call passes straight out of this hook.
    /// </summary>
    [DelegateRequest(1, 88, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyWithDelimiter(global::Miberia.Pg.Sql.Ast.PgCopyWithDelimiter node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 88, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyWithDelimiter(global::Miberia.Pg.Sql.Ast.PgCopyWithDelimiter node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 88, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyWithDelimiter(global::Miberia.Pg.Sql.Ast.PgCopyWithDelimiter node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// PgCopyWithEncoding hooks carry value 89. Like all hooks here they are protected, so only
    /// this provider and its subclasses can call or override them.
    /// </summary>
    [DelegateRequest(1, 89, VisitorRequest.Visit)]
    protected virtual void VisitCopyWithEncoding(global::Miberia.Pg.Sql.Ast.PgCopyWithEncoding node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 89, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyWithEncoding(global::Miberia.Pg.Sql.Ast.PgCopyWithEncoding node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 89, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyWithEncoding(global::Miberia.Pg.Sql.Ast.PgCopyWithEncoding node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    /// <summary>
    /// Enter and exit go to separate Compound hooks. Paired work split across EnterNodeCompound and
    /// ExitNodeCompound stays paired for this node only if neither hook is overridden without
    /// calling base.
    /// </summary>
    [DelegateRequest(1, 89, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyWithEncoding(global::Miberia.Pg.Sql.Ast.PgCopyWithEncoding node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 89, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyWithEncoding(global::Miberia.Pg.Sql.Ast.PgCopyWithEncoding node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// PgCopyWithEscape takes value 90 and the standard five forwards to Compound.
    /// </summary>
    [DelegateRequest(1, 90, VisitorRequest.Visit)]
    protected virtual void VisitCopyWithEscape(global::Miberia.Pg.Sql.Ast.PgCopyWithEscape node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 90, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyWithEscape(global::Miberia.Pg.Sql.Ast.PgCopyWithEscape node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 90, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyWithEscape(global::Miberia.Pg.Sql.Ast.PgCopyWithEscape node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    /// <summary>
    /// An override here gives PgCopyWithEscape its own entry step without affecting how any other
    /// node type is entered.
    /// </summary>
    [DelegateRequest(1, 90, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyWithEscape(global::Miberia.Pg.Sql.Ast.PgCopyWithEscape node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 90, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyWithEscape(global::Miberia.Pg.Sql.Ast.PgCopyWithEscape node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// PgCopyWithForceNotNull, under value 91, is a different node type from PgCopyCsvForceNotNull
    /// under 83. Each has its own hooks, so overriding one set leaves the other forwarding to
    /// Compound.
    /// </summary>
    [DelegateRequest(1, 91, VisitorRequest.Visit)]
    protected virtual void VisitCopyWithForceNotNull(global::Miberia.Pg.Sql.Ast.PgCopyWithForceNotNull node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 91, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyWithForceNotNull(global::Miberia.Pg.Sql.Ast.PgCopyWithForceNotNull node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 91, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyWithForceNotNull(global::Miberia.Pg.Sql.Ast.PgCopyWithForceNotNull node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    /// <summary>
    /// As elsewhere, EnterNodeCompound receives exactly the arguments this hook got and does all of
    /// the default entry work.
    /// </summary>
    [DelegateRequest(1, 91, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyWithForceNotNull(global::Miberia.Pg.Sql.Ast.PgCopyWithForceNotNull node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 91, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyWithForceNotNull(global::Miberia.Pg.Sql.Ast.PgCopyWithForceNotNull node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// PgCopyWithForceNull hooks use value 92 and add nothing beyond the Compound forwards.
    /// </summary>
    [DelegateRequest(1, 92, VisitorRequest.Visit)]
    protected virtual void VisitCopyWithForceNull(global::Miberia.Pg.Sql.Ast.PgCopyWithForceNull node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 92, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyWithForceNull(global::Miberia.Pg.Sql.Ast.PgCopyWithForceNull node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
      return;
    }

    /// <summary>
    /// Overriding AfterChildrenCompound instead of this method is the way to change the
    /// after-children step for every forwarding type at once.
    /// </summary>
    [DelegateRequest(1, 92, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyWithForceNull(global::Miberia.Pg.Sql.Ast.PgCopyWithForceNull node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 92, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyWithForceNull(global::Miberia.Pg.Sql.Ast.PgCopyWithForceNull node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 92, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyWithForceNull(global::Miberia.Pg.Sql.Ast.PgCopyWithForceNull node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// PgCopyWithForceQuote, under value 93, is independent of PgCopyCsvForceQuote under 84, even
    /// though the two have identical default behaviour.
    /// </summary>
    [DelegateRequest(1, 93, VisitorRequest.Visit)]
    protected virtual void VisitCopyWithForceQuote(global::Miberia.Pg.Sql.Ast.PgCopyWithForceQuote node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
      return;
    }

    /// <summary>
    /// Like every before-children hook here, this only forwards; any ordering between the stages
    /// comes from whatever calls these methods, not from this class.
    /// </summary>
    [DelegateRequest(1, 93, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyWithForceQuote(global::Miberia.Pg.Sql.Ast.PgCopyWithForceQuote node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 93, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyWithForceQuote(global::Miberia.Pg.Sql.Ast.PgCopyWithForceQuote node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 93, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyWithForceQuote(global::Miberia.Pg.Sql.Ast.PgCopyWithForceQuote node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 93, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyWithForceQuote(global::Miberia.Pg.Sql.Ast.PgCopyWithForceQuote node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// PgCopyWithFormat hooks use value 94.
    /// </summary>
    [DelegateRequest(1, 94, VisitorRequest.Visit)]
    protected virtual void VisitCopyWithFormat(global::Miberia.Pg.Sql.Ast.PgCopyWithFormat node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 94, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyWithFormat(global::Miberia.Pg.Sql.Ast.PgCopyWithFormat node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 94, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyWithFormat(global::Miberia.Pg.Sql.Ast.PgCopyWithFormat node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    /// <summary>
    /// For example, with no overrides an EnterNode call for a PgCopyWithFormat runs this method and
    /// then EnterNodeCompound. With an override that skips base, EnterNodeCompound is not run for
    /// that node.
    /// </summary>
    [DelegateRequest(1, 94, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyWithFormat(global::Miberia.Pg.Sql.Ast.PgCopyWithFormat node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 94, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyWithFormat(global::Miberia.Pg.Sql.Ast.PgCopyWithFormat node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// PgCopyWithFreeze hooks use value 95 and follow the standard pattern.
    /// </summary>
    [DelegateRequest(1, 95, VisitorRequest.Visit)]
    protected virtual void VisitCopyWithFreeze(global::Miberia.Pg.Sql.Ast.PgCopyWithFreeze node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 95, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyWithFreeze(global::Miberia.Pg.Sql.Ast.PgCopyWithFreeze node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 95, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyWithFreeze(global::Miberia.Pg.Sql.Ast.PgCopyWithFreeze node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 95, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyWithFreeze(global::Miberia.Pg.Sql.Ast.PgCopyWithFreeze node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// The exit hook for PgCopyWithFreeze forwards to ExitNodeCompound and nothing else.
    /// </summary>
    [DelegateRequest(1, 95, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyWithFreeze(global::Miberia.Pg.Sql.Ast.PgCopyWithFreeze node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// The PgCopyWithHeader hooks, under value 96, matter beyond their own type, because the
    /// PgCopyWithHeaderExpr hooks call these methods. An override here also runs for
    /// header-expression nodes.
    /// </summary>
    [DelegateRequest(1, 96, VisitorRequest.Visit)]
    protected virtual void VisitCopyWithHeader(global::Miberia.Pg.Sql.Ast.PgCopyWithHeader node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
      return;
    }

    /// <summary>
    /// This method is also called from BeforeChildrenCopyWithHeaderExpr, so a change made to it
    /// affects both node types.
    /// </summary>
    [DelegateRequest(1, 96, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyWithHeader(global::Miberia.Pg.Sql.Ast.PgCopyWithHeader node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 96, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyWithHeader(global::Miberia.Pg.Sql.Ast.PgCopyWithHeader node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 96, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyWithHeader(global::Miberia.Pg.Sql.Ast.PgCopyWithHeader node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 96, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyWithHeader(global::Miberia.Pg.Sql.Ast.PgCopyWithHeader node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// PgCopyWithHeaderExpr, under value 97, is the only type here whose hooks do not call Compound
    /// directly. Each stage goes through the PgCopyWithHeader hook for the same stage, which by
    /// default calls Compound.
    /// </summary>
    [DelegateRequest(1, 97, VisitorRequest.Visit)]
    protected virtual void VisitCopyWithHeaderExpr(global::Miberia.Pg.Sql.Ast.PgCopyWithHeaderExpr node, TContext ctx)
    {
      // Trace with no overrides: VisitCopyWithHeaderExpr calls VisitCopyWithHeader, which calls
      // VisitCompound. Overriding VisitCopyWithHeader inserts its code at that middle step. The
      // node is handed on typed as PgCopyWithHeader.
      this.VisitCopyWithHeader(((global::Miberia.Pg.Sql.Ast.PgCopyWithHeader)(node)), ctx);
      return;
    }

    [DelegateRequest(1, 97, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyWithHeaderExpr(global::Miberia.Pg.Sql.Ast.PgCopyWithHeaderExpr node, TContext ctx)
    {
      // Here the node goes to the header hook without an explicit cast, unlike the Visit stage,
      // yet it reaches the same PgCopyWithHeader-typed parameter.
      this.BeforeChildrenCopyWithHeader(node, ctx);
      return;
    }

    [DelegateRequest(1, 97, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyWithHeaderExpr(global::Miberia.Pg.Sql.Ast.PgCopyWithHeaderExpr node, TContext ctx)
    {
      this.AfterChildrenCopyWithHeader(node, ctx);
      return;
    }

    [DelegateRequest(1, 97, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyWithHeaderExpr(global::Miberia.Pg.Sql.Ast.PgCopyWithHeaderExpr node, TContext ctx)
    {
      this.EnterNodeCopyWithHeader(node, ctx);
      return;
    }

    /// <summary>
    /// To give PgCopyWithHeaderExpr an exit step that differs from PgCopyWithHeader, override this
    /// method; overriding ExitNodeCopyWithHeader alone changes both types.
    /// </summary>
    [DelegateRequest(1, 97, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyWithHeaderExpr(global::Miberia.Pg.Sql.Ast.PgCopyWithHeaderExpr node, TContext ctx)
    {
      this.ExitNodeCopyWithHeader(node, ctx);
      return;
    }

    /// <summary>
    /// PgCopyWithNull hooks use value 98 and return to the direct Compound forwards.
    /// </summary>
    [DelegateRequest(1, 98, VisitorRequest.Visit)]
    protected virtual void VisitCopyWithNull(global::Miberia.Pg.Sql.Ast.PgCopyWithNull node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 98, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyWithNull(global::Miberia.Pg.Sql.Ast.PgCopyWithNull node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 98, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyWithNull(global::Miberia.Pg.Sql.Ast.PgCopyWithNull node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    /// <summary>
    /// An override of this entry hook affects only PgCopyWithNull nodes, because no other hook in
    /// the class calls it.
    /// </summary>
    [DelegateRequest(1, 98, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyWithNull(global::Miberia.Pg.Sql.Ast.PgCopyWithNull node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 98, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyWithNull(global::Miberia.Pg.Sql.Ast.PgCopyWithNull node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// PgCopyWithQuote hooks use value 99.
    /// </summary>
    [DelegateRequest(1, 99, VisitorRequest.Visit)]
    protected virtual void VisitCopyWithQuote(global::Miberia.Pg.Sql.Ast.PgCopyWithQuote node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 99, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyWithQuote(global::Miberia.Pg.Sql.Ast.PgCopyWithQuote node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 99, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyWithQuote(global::Miberia.Pg.Sql.Ast.PgCopyWithQuote node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    /// <summary>
    /// Forwarding to EnterNodeCompound keeps PgCopyWithQuote on the same entry path as the other
    /// COPY option types unless this method is overridden.
    /// </summary>
    [DelegateRequest(1, 99, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyWithQuote(global::Miberia.Pg.Sql.Ast.PgCopyWithQuote node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 99, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyWithQuote(global::Miberia.Pg.Sql.Ast.PgCopyWithQuote node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// PgCopyBinaryOption takes the last value, 100, with the same five Compound forwards.
    /// </summary>
    [DelegateRequest(1, 100, VisitorRequest.Visit)]
    protected virtual void VisitCopyBinaryOption(global::Miberia.Pg.Sql.Ast.PgCopyBinaryOption node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 100, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyBinaryOption(global::Miberia.Pg.Sql.Ast.PgCopyBinaryOption node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
      return;
    }

    [DelegateRequest(1, 100, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyBinaryOption(global::Miberia.Pg.Sql.Ast.PgCopyBinaryOption node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
      return;
    }

    /// <summary>
    /// Its entry step is EnterNodeCompound alone, with the node and ctx passed through unchanged.
    /// </summary>
    [DelegateRequest(1, 100, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyBinaryOption(global::Miberia.Pg.Sql.Ast.PgCopyBinaryOption node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
      return;
    }

    /// <summary>
    /// Like every exit hook in the class, this one does no work of its own, so the exit behaviour
    /// for PgCopyBinaryOption is ExitNodeCompound or an override of this method.
    /// </summary>
    [DelegateRequest(1, 100, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyBinaryOption(global::Miberia.Pg.Sql.Ast.PgCopyBinaryOption node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
      return;
    }
  }
}
#pragma warning restore CS8618
