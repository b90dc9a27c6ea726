using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
 public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
 {
  /// <summary>
  /// Part of the implementation of the <see cref="SfNameExprPutOption"/>
  /// </summary>
  [DelegateRequest(1, 293, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenNameExprPutOption(SfNameExprPutOption node, TContext ctx)
  {
   // A name-expression PUT option is handled as a plain PUT option unless this hook is overridden.
   // The same holds for the enter and exit hooks below, so an override of the general PutOption
   // handlers also covers this node kind.
   this.AfterChildrenPutOption(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfNameExprPutOption"/>
  /// </summary>
  [DelegateRequest(1, 293, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeNameExprPutOption(SfNameExprPutOption node, TContext ctx)
  {
   // Entering this node runs whatever EnterNodePutOption does. An override here replaces that
   // behaviour for this node kind only.
   this.EnterNodePutOption(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfNameExprPutOption"/>
  /// </summary>
  [DelegateRequest(1, 293, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeNameExprPutOption(SfNameExprPutOption node, TContext ctx)
  {
   // Exiting falls back to the general PUT option handler. Keep it paired with the enter hook
   // above if either one is overridden.
   this.ExitNodePutOption(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfObjectConstruct"/>
  /// </summary>
  [DelegateRequest(1, 294, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitObjectConstruct(SfObjectConstruct node, TContext ctx)
  {
   // An object construct is visited as an ordinary expression. The upcast only widens the
   // argument, because the handler name differs from this method's name. Each of the five hooks
   // for a node kind shares the same request number in its DelegateRequest attribute.
   this.VisitExpr((SqlExpr)node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfObjectConstruct"/>
  /// </summary>
  [DelegateRequest(1, 294, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenObjectConstruct(SfObjectConstruct node, TContext ctx)
  {
   // Before-children for an object construct runs the expression handler. Every hook in this file
   // forwards the same node and context unchanged, so state in ctx is shared with the general
   // handler.
   this.BeforeChildrenExpr(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfObjectConstruct"/>
  /// </summary>
  [DelegateRequest(1, 294, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenObjectConstruct(SfObjectConstruct node, TContext ctx)
  {
   this.AfterChildrenExpr(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfObjectConstruct"/>
  /// </summary>
  [DelegateRequest(1, 294, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeObjectConstruct(SfObjectConstruct node, TContext ctx)
  {
   this.EnterNodeExpr(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfObjectConstruct"/>
  /// </summary>
  [DelegateRequest(1, 294, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeObjectConstruct(SfObjectConstruct node, TContext ctx)
  {
   this.ExitNodeExpr(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfObjectConstructEntry"/>
  /// </summary>
  [DelegateRequest(1, 295, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitObjectConstructEntry(SfObjectConstructEntry node, TContext ctx)
  {
   // The handler name differs from this method's name, so no cast is needed to reach the compound
   // handler. Object construct entries therefore behave like any other compound node unless
   // overridden.
   this.VisitCompound(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfObjectConstructEntry"/>
  /// </summary>
  [DelegateRequest(1, 295, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenObjectConstructEntry(SfObjectConstructEntry node, TContext ctx)
  {
   this.BeforeChildrenCompound(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfObjectConstructEntry"/>
  /// </summary>
  [DelegateRequest(1, 295, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenObjectConstructEntry(SfObjectConstructEntry node, TContext ctx)
  {
   this.AfterChildrenCompound(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfObjectConstructEntry"/>
  /// </summary>
  [DelegateRequest(1, 295, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeObjectConstructEntry(SfObjectConstructEntry node, TContext ctx)
  {
   this.EnterNodeCompound(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfObjectConstructEntry"/>
  /// </summary>
  [DelegateRequest(1, 295, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeObjectConstructEntry(SfObjectConstructEntry node, TContext ctx)
  {
   this.ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfParameterDeclaration"/>
  /// </summary>
  [DelegateRequest(1, 296, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitParameterDeclaration(SfParameterDeclaration node, TContext ctx)
  {
   // The cast to SqlParameterDeclaration is required because this method shares its name with the
   // base handler. Without the cast the call binds back to this SfParameterDeclaration overload
   // and recurses without end. Keep the cast even if it looks redundant.
   this.VisitParameterDeclaration((SqlParameterDeclaration)node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfParameterDeclaration"/>
  /// </summary>
  [DelegateRequest(1, 296, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenParameterDeclaration(SfParameterDeclaration node, TContext ctx)
  {
   // As with the visit hook above, the cast sends the call to the base
   // BeforeChildrenParameterDeclaration. Dropping it would make this method call itself forever.
   this.BeforeChildrenParameterDeclaration((SqlParameterDeclaration)node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfParameterDeclaration"/>
  /// </summary>
  [DelegateRequest(1, 296, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenParameterDeclaration(SfParameterDeclaration node, TContext ctx)
  {
   // The cast must stay, because the name matches the base AfterChildren handler. Without it the
   // call resolves to this overload and never returns.
   this.AfterChildrenParameterDeclaration((SqlParameterDeclaration)node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfParameterDeclaration"/>
  /// </summary>
  [DelegateRequest(1, 296, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeParameterDeclaration(SfParameterDeclaration node, TContext ctx)
  {
   // The cast picks the SqlParameterDeclaration overload of EnterNodeParameterDeclaration. Without
   // it the call picks this overload again and recurses.
   this.EnterNodeParameterDeclaration((SqlParameterDeclaration)node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfParameterDeclaration"/>
  /// </summary>
  [DelegateRequest(1, 296, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeParameterDeclaration(SfParameterDeclaration node, TContext ctx)
  {
   // The cast picks the SqlParameterDeclaration overload of ExitNodeParameterDeclaration. Without
   // it the call picks this overload again and recurses.
   this.ExitNodeParameterDeclaration((SqlParameterDeclaration)node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfPipeStatement"/>
  /// </summary>
  [DelegateRequest(1, 297, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitPipeStatement(SfPipeStatement node, TContext ctx)
  {
   // A pipe statement falls back to the generic statement handler. An override of VisitStat in a
   // subclass also applies here unless this hook is overridden too.
   this.VisitStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfPipeStatement"/>
  /// </summary>
  [DelegateRequest(1, 297, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenPipeStatement(SfPipeStatement node, TContext ctx)
  {
   this.BeforeChildrenStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfPipeStatement"/>
  /// </summary>
  [DelegateRequest(1, 297, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenPipeStatement(SfPipeStatement node, TContext ctx)
  {
   this.AfterChildrenStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfPipeStatement"/>
  /// </summary>
  [DelegateRequest(1, 297, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodePipeStatement(SfPipeStatement node, TContext ctx)
  {
   this.EnterNodeStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfPipeStatement"/>
  /// </summary>
  [DelegateRequest(1, 297, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodePipeStatement(SfPipeStatement node, TContext ctx)
  {
   this.ExitNodeStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfProcedureJsBody"/>
  /// </summary>
  [DelegateRequest(1, 298, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitProcedureJsBody(SfProcedureJsBody node, TContext ctx)
  {
   // A procedure body is treated as a routine body. Code that inspects routine bodies in general
   // will also see these nodes through this fallback.
   this.VisitRoutineBody(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfProcedureJsBody"/>
  /// </summary>
  [DelegateRequest(1, 298, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenProcedureJsBody(SfProcedureJsBody node, TContext ctx)
  {
   this.BeforeChildrenRoutineBody(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfProcedureJsBody"/>
  /// </summary>
  [DelegateRequest(1, 298, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenProcedureJsBody(SfProcedureJsBody node, TContext ctx)
  {
   this.AfterChildrenRoutineBody(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfProcedureJsBody"/>
  /// </summary>
  [DelegateRequest(1, 298, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeProcedureJsBody(SfProcedureJsBody node, TContext ctx)
  {
   this.EnterNodeRoutineBody(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfProcedureJsBody"/>
  /// </summary>
  [DelegateRequest(1, 298, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeProcedureJsBody(SfProcedureJsBody node, TContext ctx)
  {
   this.ExitNodeRoutineBody(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfPut"/>
  /// </summary>
  [DelegateRequest(1, 299, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitPut(SfPut node, TContext ctx)
  {
   // PUT is dispatched as a generic statement. The enter, exit and child hooks below follow the
   // same pattern.
   this.VisitStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfPut"/>
  /// </summary>
  [DelegateRequest(1, 299, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenPut(SfPut node, TContext ctx)
  {
   this.BeforeChildrenStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfPut"/>
  /// </summary>
  [DelegateRequest(1, 299, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenPut(SfPut node, TContext ctx)
  {
   this.AfterChildrenStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfPut"/>
  /// </summary>
  [DelegateRequest(1, 299, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodePut(SfPut node, TContext ctx)
  {
   this.EnterNodeStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfPut"/>
  /// </summary>
  [DelegateRequest(1, 299, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodePut(SfPut node, TContext ctx)
  {
   this.ExitNodeStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfQuery"/>
  /// </summary>
  [DelegateRequest(1, 300, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitQuery(SfQuery node, TContext ctx)
  {
   // A query falls back to the sentence handler rather than the statement handler. This differs
   // from the other statement-like kinds in this file, which fall back to the Stat handlers.
   this.VisitSentence(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfQuery"/>
  /// </summary>
  [DelegateRequest(1, 300, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenQuery(SfQuery node, TContext ctx)
  {
   // Before-children for a query forwards to the sentence handler.
   this.BeforeChildrenSentence(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfQuery"/>
  /// </summary>
  [DelegateRequest(1, 300, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenQuery(SfQuery node, TContext ctx)
  {
   this.AfterChildrenSentence(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfQuery"/>
  /// </summary>
  [DelegateRequest(1, 300, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeQuery(SfQuery node, TContext ctx)
  {
   this.EnterNodeSentence(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfQuery"/>
  /// </summary>
  [DelegateRequest(1, 300, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeQuery(SfQuery node, TContext ctx)
  {
   this.ExitNodeSentence(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfRaise"/>
  /// </summary>
  [DelegateRequest(1, 301, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitRaise(SfRaise node, TContext ctx)
  {
   // RAISE is dispatched as a generic statement.
   this.VisitStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfRaise"/>
  /// </summary>
  [DelegateRequest(1, 301, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenRaise(SfRaise node, TContext ctx)
  {
   this.BeforeChildrenStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfRaise"/>
  /// </summary>
  [DelegateRequest(1, 301, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenRaise(SfRaise node, TContext ctx)
  {
   this.AfterChildrenStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfRaise"/>
  /// </summary>
  [DelegateRequest(1, 301, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeRaise(SfRaise node, TContext ctx)
  {
   this.EnterNodeStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfRaise"/>
  /// </summary>
  [DelegateRequest(1, 301, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeRaise(SfRaise node, TContext ctx)
  {
   this.ExitNodeStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfResultsetDeclaration"/>
  /// </summary>
  [DelegateRequest(1, 302, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitResultsetDeclaration(SfResultsetDeclaration node, TContext ctx)
  {
   // A result set declaration is handled as a compound node. The cast only widens the argument,
   // because the names differ.
   this.VisitCompound((SqlCompound)node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfResultsetDeclaration"/>
  /// </summary>
  [DelegateRequest(1, 302, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenResultsetDeclaration(SfResultsetDeclaration node, TContext ctx)
  {
   this.BeforeChildrenCompound((SqlCompound)node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfResultsetDeclaration"/>
  /// </summary>
  [DelegateRequest(1, 302, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenResultsetDeclaration(SfResultsetDeclaration node, TContext ctx)
  {
   this.AfterChildrenCompound((SqlCompound)node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfResultsetDeclaration"/>
  /// </summary>
  [DelegateRequest(1, 302, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeResultsetDeclaration(SfResultsetDeclaration node, TContext ctx)
  {
   this.EnterNodeCompound((SqlCompound)node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfResultsetDeclaration"/>
  /// </summary>
  [DelegateRequest(1, 302, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeResultsetDeclaration(SfResultsetDeclaration node, TContext ctx)
  {
   this.ExitNodeCompound((SqlCompound)node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfRowAccessPolicy"/>
  /// </summary>
  [DelegateRequest(1, 303, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitRowAccessPolicy(SfRowAccessPolicy node, TContext ctx)
  {
   // A row access policy is handled as a compound node.
   this.VisitCompound(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfRowAccessPolicy"/>
  /// </summary>
  [DelegateRequest(1, 303, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenRowAccessPolicy(SfRowAccessPolicy node, TContext ctx)
  {
   this.BeforeChildrenCompound(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfRowAccessPolicy"/>
  /// </summary>
  [DelegateRequest(1, 303, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenRowAccessPolicy(SfRowAccessPolicy node, TContext ctx)
  {
   this.AfterChildrenCompound(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfRowAccessPolicy"/>
  /// </summary>
  [DelegateRequest(1, 303, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeRowAccessPolicy(SfRowAccessPolicy node, TContext ctx)
  {
   this.EnterNodeCompound(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfRowAccessPolicy"/>
  /// </summary>
  [DelegateRequest(1, 303, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeRowAccessPolicy(SfRowAccessPolicy node, TContext ctx)
  {
   this.ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfShowObjectKindKeyword"/>
  /// </summary>
  [DelegateRequest(1, 333, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitShowObjectKindKeyword(SfShowObjectKindKeyword node, TContext ctx)
  {
   // A show object kind keyword falls back to the keyword handler. Its request number sits outside
   // the run used by its neighbours, so order in this file does not follow request numbers.
   this.VisitKeyword(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfShowObjectKindKeyword"/>
  /// </summary>
  [DelegateRequest(1, 333, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenShowObjectKindKeyword(SfShowObjectKindKeyword node, TContext ctx)
  {
   this.BeforeChildrenKeyword(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfShowObjectKindKeyword"/>
  /// </summary>
  [DelegateRequest(1, 333, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenShowObjectKindKeyword(SfShowObjectKindKeyword node, TContext ctx)
  {
   this.AfterChildrenKeyword(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfShowObjectKindKeyword"/>
  /// </summary>
  [DelegateRequest(1, 333, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeShowObjectKindKeyword(SfShowObjectKindKeyword node, TContext ctx)
  {
   this.EnterNodeKeyword(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfShowObjectKindKeyword"/>
  /// </summary>
  [DelegateRequest(1, 333, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeShowObjectKindKeyword(SfShowObjectKindKeyword node, TContext ctx)
  {
   this.ExitNodeKeyword(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfShowPrimaryKeysStatement"/>
  /// </summary>
  [DelegateRequest(1, 304, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitShowPrimaryKeysStatement(SfShowPrimaryKeysStatement node, TContext ctx)
  {
   // The show-primary-keys statement is dispatched as a generic statement.
   this.VisitStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfShowPrimaryKeysStatement"/>
  /// </summary>
  [DelegateRequest(1, 304, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenShowPrimaryKeysStatement(SfShowPrimaryKeysStatement node, TContext ctx)
  {
   this.BeforeChildrenStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfShowPrimaryKeysStatement"/>
  /// </summary>
  [DelegateRequest(1, 304, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenShowPrimaryKeysStatement(SfShowPrimaryKeysStatement node, TContext ctx)
  {
   this.AfterChildrenStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfShowPrimaryKeysStatement"/>
  /// </summary>
  [DelegateRequest(1, 304, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeShowPrimaryKeysStatement(SfShowPrimaryKeysStatement node, TContext ctx)
  {
   this.EnterNodeStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfShowPrimaryKeysStatement"/>
  /// </summary>
  [DelegateRequest(1, 304, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeShowPrimaryKeysStatement(SfShowPrimaryKeysStatement node, TContext ctx)
  {
   this.ExitNodeStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfShowStatement"/>
  /// </summary>
  [DelegateRequest(1, 305, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitShowStatement(SfShowStatement node, TContext ctx)
  {
   // The show statement is dispatched as a generic statement.
   this.VisitStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfShowStatement"/>
  /// </summary>
  [DelegateRequest(1, 305, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenShowStatement(SfShowStatement node, TContext ctx)
  {
   this.BeforeChildrenStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfShowStatement"/>
  /// </summary>
  [DelegateRequest(1, 305, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenShowStatement(SfShowStatement node, TContext ctx)
  {
   this.AfterChildrenStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfShowStatement"/>
  /// </summary>
  [DelegateRequest(1, 305, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeShowStatement(SfShowStatement node, TContext ctx)
  {
   this.EnterNodeStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfShowStatement"/>
  /// </summary>
  [DelegateRequest(1, 305, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeShowStatement(SfShowStatement node, TContext ctx)
  {
   this.ExitNodeStat(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfSpecificLanguague"/>
  /// </summary>
  [DelegateRequest(1, 306, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitSpecificLanguague(SfSpecificLanguague node, TContext ctx)
  {
   // The language name node falls back to the general language name handler. The type name is used
   // exactly as declared.
   this.VisitLanguageName(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfSpecificLanguague"/>
  /// </summary>
  [DelegateRequest(1, 306, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenSpecificLanguague(SfSpecificLanguague node, TContext ctx)
  {
   this.BeforeChildrenLanguageName(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfSpecificLanguague"/>
  /// </summary>
  [DelegateRequest(1, 306, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenSpecificLanguague(SfSpecificLanguague node, TContext ctx)
  {
   this.AfterChildrenLanguageName(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfSpecificLanguague"/>
  /// </summary>
  [DelegateRequest(1, 306, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeSpecificLanguague(SfSpecificLanguague node, TContext ctx)
  {
   this.EnterNodeLanguageName(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfSpecificLanguague"/>
  /// </summary>
  [DelegateRequest(1, 306, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeSpecificLanguague(SfSpecificLanguague node, TContext ctx)
  {
   this.ExitNodeLanguageName(node, ctx);
  }

  /// <summary>
  /// Part of the implementation of the <see cref="SfStat"/>
  /// </summary>
  [DelegateRequest(1, 307, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitStat(SfStat node, TContext ctx)
  {
   // The cast to SqlStat is what stops this call from selecting this same overload again. Overload
   // resolution picks the most specific VisitStat, which for an SfStat argument is this method, so
   // removing the cast would recurse until the stack overflows. Anything overriding this hook gets
   // every SfStat visit unless it calls back down.
   this.VisitStat((SqlStat)node, ctx);
  }
 }
}
