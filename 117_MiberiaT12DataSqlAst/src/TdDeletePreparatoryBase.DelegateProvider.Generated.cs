/*
 * Forwards visitor hooks for a run of Td node types to the hooks of the more general node types
 * they are passed as, so that, for example, the TdSampleClause hooks end in the
 * SqlSelectBodyClause hooks. Every method here is a protected virtual hook tagged with
 * DelegateRequest; all hooks of one node type share the attribute's second value, and its third
 * names the step: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Each hook does
 * nothing but pass its node and ctx to the general hook for the same step. Because both levels are
 * virtual, a subclass may override either: an override of a specific hook that skips base stops
 * the general one from running for that node type, while an override of a general hook reaches
 * every type forwarded to it.
 */
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
  [DelegateProviderRoot(1, 0x0367)]
  public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
  {
    /// <summary>
    /// AfterChildren hook for TdRenameTable. The cast to SqlDataDefinitionLanguage picks the
    /// general data-definition overload explicitly; node and ctx are passed on unchanged and
    /// nothing is checked or returned, so all real work happens in that handler or in an override
    /// of this hook.
    /// </summary>
    [DelegateRequest(1, 0x02B5, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRenameTable(
      TdRenameTable node,
      TContext ctx)
    {
      AfterChildrenDataDefinitionLanguage(
        (SqlDataDefinitionLanguage)node,
        ctx);
    }
    
    /// <summary>
    /// EnterNode step for TdRenameTable; the TdRenameTable hooks share the tag value 0x02B5, and
    /// each pairs with the SqlDataDefinitionLanguage hook of the same step.
    /// </summary>
    [DelegateRequest(1, 0x02B5, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRenameTable(
      TdRenameTable node,
      TContext ctx)
    {
      EnterNodeDataDefinitionLanguage(
        (SqlDataDefinitionLanguage)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B5, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRenameTable(
      TdRenameTable node,
      TContext ctx)
    {
      // No null check is made on node; whatever arrives is forwarded as given.
      ExitNodeDataDefinitionLanguage(
        (SqlDataDefinitionLanguage)node,
        ctx);
    }
    
    /// <summary>
    /// TdRenameView hooks, tagged 0x02B6, follow the TdRenameTable pattern: for every step they
    /// reach the same SqlDataDefinitionLanguage handler, so both rename node types get one shared
    /// treatment unless one of them is overridden on its own.
    /// </summary>
    [DelegateRequest(1, 0x02B6, VisitorRequest.Visit)]
    protected virtual void VisitRenameView(
      TdRenameView node,
      TContext ctx)
    {
      VisitDataDefinitionLanguage(
        (SqlDataDefinitionLanguage)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B6, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRenameView(
      TdRenameView node,
      TContext ctx)
    {
      // BeforeChildren here maps to BeforeChildren there; forwarding to a different step would run
      // the general logic at the wrong point of the walk.
      BeforeChildrenDataDefinitionLanguage(
        (SqlDataDefinitionLanguage)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B6, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRenameView(
      TdRenameView node,
      TContext ctx)
    {
      AfterChildrenDataDefinitionLanguage(
        (SqlDataDefinitionLanguage)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B6, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRenameView(
      TdRenameView node,
      TContext ctx)
    {
      EnterNodeDataDefinitionLanguage(
        (SqlDataDefinitionLanguage)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B6, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRenameView(
      TdRenameView node,
      TContext ctx)
    {
      ExitNodeDataDefinitionLanguage(
        (SqlDataDefinitionLanguage)node,
        ctx);
    }
    
    /// <summary>
    /// TdReplaceMacroStart hooks pass the node with no cast, so the MacroStart overload is chosen
    /// by overload resolution from the node's declared type, which therefore has to convert
    /// implicitly to that overload's parameter.
    /// </summary>
    [DelegateRequest(1, 0x02B7, VisitorRequest.Visit)]
    protected virtual void VisitReplaceMacroStart(
      TdReplaceMacroStart node,
      TContext ctx)
    {
      VisitMacroStart(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B7, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReplaceMacroStart(
      TdReplaceMacroStart node,
      TContext ctx)
    {
      BeforeChildrenMacroStart(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B7, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReplaceMacroStart(
      TdReplaceMacroStart node,
      TContext ctx)
    {
      AfterChildrenMacroStart(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B7, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReplaceMacroStart(
      TdReplaceMacroStart node,
      TContext ctx)
    {
      EnterNodeMacroStart(
        node,
        ctx);
    }
    
    /// <summary>
    /// ExitNode pairs with ExitNodeMacroStart; overriding this hook without calling base keeps the
    /// general exit logic from running for these nodes.
    /// </summary>
    [DelegateRequest(1, 0x02B7, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReplaceMacroStart(
      TdReplaceMacroStart node,
      TContext ctx)
    {
      ExitNodeMacroStart(
        node,
        ctx);
    }
    
    /// <summary>
    /// TdReplaceProcedureStart is forwarded as SqlProcedureStart at every step, so a subclass that
    /// handles procedure starts generally also sees these nodes.
    /// </summary>
    [DelegateRequest(1, 0x02B8, VisitorRequest.Visit)]
    protected virtual void VisitReplaceProcedureStart(
      TdReplaceProcedureStart node,
      TContext ctx)
    {
      VisitProcedureStart(
        (SqlProcedureStart)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B8, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReplaceProcedureStart(
      TdReplaceProcedureStart node,
      TContext ctx)
    {
      BeforeChildrenProcedureStart(
        (SqlProcedureStart)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B8, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReplaceProcedureStart(
      TdReplaceProcedureStart node,
      TContext ctx)
    {
      AfterChildrenProcedureStart(
        (SqlProcedureStart)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B8, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReplaceProcedureStart(
      TdReplaceProcedureStart node,
      TContext ctx)
    {
      EnterNodeProcedureStart(
        (SqlProcedureStart)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B8, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReplaceProcedureStart(
      TdReplaceProcedureStart node,
      TContext ctx)
    {
      ExitNodeProcedureStart(
        (SqlProcedureStart)node,
        ctx);
    }
    
    /// <summary>
    /// TdReturningSequence nodes reach the SqlReturning handlers; the explicit cast keeps the
    /// target fixed to the overload for that type.
    /// </summary>
    [DelegateRequest(1, 0x02B9, VisitorRequest.Visit)]
    protected virtual void VisitReturningSequence(
      TdReturningSequence node,
      TContext ctx)
    {
      VisitReturning(
        (SqlReturning)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B9, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReturningSequence(
      TdReturningSequence node,
      TContext ctx)
    {
      BeforeChildrenReturning(
        (SqlReturning)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B9, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReturningSequence(
      TdReturningSequence node,
      TContext ctx)
    {
      AfterChildrenReturning(
        (SqlReturning)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B9, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReturningSequence(
      TdReturningSequence node,
      TContext ctx)
    {
      EnterNodeReturning(
        (SqlReturning)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B9, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReturningSequence(
      TdReturningSequence node,
      TContext ctx)
    {
      ExitNodeReturning(
        (SqlReturning)node,
        ctx);
    }
    
    /// <summary>
    /// VisitReturnsDataType calls a method of its own name. The cast to SqlReturnsDataType is what
    /// keeps it from calling itself: with the argument typed as TdReturnsDataType, overload
    /// resolution would prefer this more specific overload and the call would recurse until the
    /// stack overflows.
    /// </summary>
    [DelegateRequest(1, 0x02BA, VisitorRequest.Visit)]
    protected virtual void VisitReturnsDataType(
      TdReturnsDataType node,
      TContext ctx)
    {
      this.VisitReturnsDataType(
        (SqlReturnsDataType)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BA, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReturnsDataType(
      TdReturnsDataType node,
      TContext ctx)
    {
      // Same reasoning for BeforeChildren: the cast selects the SqlReturnsDataType overload, and
      // the this qualifier still lets an override of that overload in a subclass run.
      this.BeforeChildrenReturnsDataType(
        (SqlReturnsDataType)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BA, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReturnsDataType(
      TdReturnsDataType node,
      TContext ctx)
    {
      this.AfterChildrenReturnsDataType(
        (SqlReturnsDataType)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BA, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReturnsDataType(
      TdReturnsDataType node,
      TContext ctx)
    {
      this.EnterNodeReturnsDataType(
        (SqlReturnsDataType)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BA, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReturnsDataType(
      TdReturnsDataType node,
      TContext ctx)
    {
      // The ExitNode forward, like the other four, must keep its cast for the same self-call
      // reason.
      this.ExitNodeReturnsDataType(
        (SqlReturnsDataType)node,
        ctx);
    }
    
    /// <summary>
    /// TdReturnsStyleClause goes straight to the Compound hooks without a cast, leaving overload
    /// resolution to pick the Compound overload from the node's declared type.
    /// </summary>
    [DelegateRequest(1, 0x02BB, VisitorRequest.Visit)]
    protected virtual void VisitReturnsStyleClause(
      TdReturnsStyleClause node,
      TContext ctx)
    {
      VisitCompound(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BB, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReturnsStyleClause(
      TdReturnsStyleClause node,
      TContext ctx)
    {
      BeforeChildrenCompound(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BB, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReturnsStyleClause(
      TdReturnsStyleClause node,
      TContext ctx)
    {
      AfterChildrenCompound(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BB, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReturnsStyleClause(
      TdReturnsStyleClause node,
      TContext ctx)
    {
      EnterNodeCompound(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BB, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReturnsStyleClause(
      TdReturnsStyleClause node,
      TContext ctx)
    {
      ExitNodeCompound(
        node,
        ctx);
    }
    
    /// <summary>
    /// TdRollBackLiteral is handled exactly like TdReturnsStyleClause: each step ends in the
    /// matching Compound hook, uncast.
    /// </summary>
    [DelegateRequest(1, 0x02BC, VisitorRequest.Visit)]
    protected virtual void VisitRollBackLiteral(
      TdRollBackLiteral node,
      TContext ctx)
    {
      VisitCompound(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BC, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRollBackLiteral(
      TdRollBackLiteral node,
      TContext ctx)
    {
      BeforeChildrenCompound(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BC, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRollBackLiteral(
      TdRollBackLiteral node,
      TContext ctx)
    {
      AfterChildrenCompound(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BC, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRollBackLiteral(
      TdRollBackLiteral node,
      TContext ctx)
    {
      EnterNodeCompound(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BC, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRollBackLiteral(
      TdRollBackLiteral node,
      TContext ctx)
    {
      ExitNodeCompound(
        node,
        ctx);
    }
    
    /// <summary>
    /// TdRowKeyword hooks forward, uncast, to the ColumnOrRowKeyword handlers, so logic placed
    /// there applies to row keywords at every step unless one of these hooks is overridden.
    /// </summary>
    [DelegateRequest(1, 0x02BD, VisitorRequest.Visit)]
    protected virtual void VisitRowKeyword(
      TdRowKeyword node,
      TContext ctx)
    {
      VisitColumnOrRowKeyword(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BD, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRowKeyword(
      TdRowKeyword node,
      TContext ctx)
    {
      BeforeChildrenColumnOrRowKeyword(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BD, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRowKeyword(
      TdRowKeyword node,
      TContext ctx)
    {
      AfterChildrenColumnOrRowKeyword(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BD, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRowKeyword(
      TdRowKeyword node,
      TContext ctx)
    {
      EnterNodeColumnOrRowKeyword(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BD, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRowKeyword(
      TdRowKeyword node,
      TContext ctx)
    {
      ExitNodeColumnOrRowKeyword(
        node,
        ctx);
    }
    
    /// <summary>
    /// TdSampleClause is treated as an SqlSelectBodyClause at every step, so it takes part in
    /// whatever the general select-body-clause handlers do.
    /// </summary>
    [DelegateRequest(1, 0x02BE, VisitorRequest.Visit)]
    protected virtual void VisitSampleClause(
      TdSampleClause node,
      TContext ctx)
    {
      VisitSelectBodyClause(
        (SqlSelectBodyClause)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BE, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSampleClause(
      TdSampleClause node,
      TContext ctx)
    {
      BeforeChildrenSelectBodyClause(
        (SqlSelectBodyClause)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BE, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSampleClause(
      TdSampleClause node,
      TContext ctx)
    {
      AfterChildrenSelectBodyClause(
        (SqlSelectBodyClause)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BE, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSampleClause(
      TdSampleClause node,
      TContext ctx)
    {
      EnterNodeSelectBodyClause(
        (SqlSelectBodyClause)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BE, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSampleClause(
      TdSampleClause node,
      TContext ctx)
    {
      ExitNodeSelectBodyClause(
        (SqlSelectBodyClause)node,
        ctx);
    }
    
    /// <summary>
    /// From here the Compound forwards use an explicit SqlCompound cast and a this qualifier. The
    /// qualifier does not bypass virtual dispatch, so an override of VisitCompound in a subclass
    /// still runs; the cast names the SqlCompound overload explicitly.
    /// </summary>
    [DelegateRequest(1, 0x02BF, VisitorRequest.Visit)]
    protected virtual void VisitSampleSequence(
      TdSampleSequence node,
      TContext ctx)
    {
      this.VisitCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BF, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSampleSequence(
      TdSampleSequence node,
      TContext ctx)
    {
      this.BeforeChildrenCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BF, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSampleSequence(
      TdSampleSequence node,
      TContext ctx)
    {
      this.AfterChildrenCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BF, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSampleSequence(
      TdSampleSequence node,
      TContext ctx)
    {
      this.EnterNodeCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BF, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSampleSequence(
      TdSampleSequence node,
      TContext ctx)
    {
      this.ExitNodeCompound(
        (SqlCompound)node,
        ctx);
    }
    
    /// <summary>
    /// TdSampleWhen, like TdSampleSequence, is passed on as an SqlCompound at every step.
    /// </summary>
    [DelegateRequest(1, 0x02C0, VisitorRequest.Visit)]
    protected virtual void VisitSampleWhen(
      TdSampleWhen node,
      TContext ctx)
    {
      this.VisitCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C0, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSampleWhen(
      TdSampleWhen node,
      TContext ctx)
    {
      this.BeforeChildrenCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C0, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSampleWhen(
      TdSampleWhen node,
      TContext ctx)
    {
      this.AfterChildrenCompound(
        (SqlCompound)node,
        ctx);
    }
    
    /// <summary>
    /// Example: a subclass overriding only EnterNodeCompound receives TdReturnsStyleClause,
    /// TdRollBackLiteral, TdSampleSequence, TdSampleWhen, TdSchemaProperty and TdSchemaWith nodes
    /// at EnterNode through these forwards, but not TdRowKeyword, which goes to
    /// EnterNodeColumnOrRowKeyword.
    /// </summary>
    [DelegateRequest(1, 0x02C0, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSampleWhen(
      TdSampleWhen node,
      TContext ctx)
    {
      this.EnterNodeCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C0, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSampleWhen(
      TdSampleWhen node,
      TContext ctx)
    {
      this.ExitNodeCompound(
        (SqlCompound)node,
        ctx);
    }
    
    /// <summary>
    /// TdSchemaProperty hooks, tagged 0x02C1, forward to the SqlCompound handlers for the same
    /// step.
    /// </summary>
    [DelegateRequest(1, 0x02C1, VisitorRequest.Visit)]
    protected virtual void VisitSchemaProperty(
      TdSchemaProperty node,
      TContext ctx)
    {
      this.VisitCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C1, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSchemaProperty(
      TdSchemaProperty node,
      TContext ctx)
    {
      // No work is done before or after the forward, so an override of
      // BeforeChildrenSchemaProperty that calls base gets exactly the Compound behaviour plus its
      // own.
      this.BeforeChildrenCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C1, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSchemaProperty(
      TdSchemaProperty node,
      TContext ctx)
    {
      this.AfterChildrenCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C1, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSchemaProperty(
      TdSchemaProperty node,
      TContext ctx)
    {
      this.EnterNodeCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C1, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSchemaProperty(
      TdSchemaProperty node,
      TContext ctx)
    {
      this.ExitNodeCompound(
        (SqlCompound)node,
        ctx);
    }
    
    /// <summary>
    /// TdSchemaWith hooks, tagged 0x02C2, do the same; overriding one of them replaces the Compound
    /// behaviour for this node type only if base is not called.
    /// </summary>
    [DelegateRequest(1, 0x02C2, VisitorRequest.Visit)]
    protected virtual void VisitSchemaWith(
      TdSchemaWith node,
      TContext ctx)
    {
      this.VisitCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C2, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSchemaWith(
      TdSchemaWith node,
      TContext ctx)
    {
      this.BeforeChildrenCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C2, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSchemaWith(
      TdSchemaWith node,
      TContext ctx)
    {
      this.AfterChildrenCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C2, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSchemaWith(
      TdSchemaWith node,
      TContext ctx)
    {
      this.EnterNodeCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C2, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSchemaWith(
      TdSchemaWith node,
      TContext ctx)
    {
      this.ExitNodeCompound(
        (SqlCompound)node,
        ctx);
    }
    
    /// <summary>
    /// VisitSelectBody calls an overload of its own name, so as with ReturnsDataType the cast to
    /// SqlSelectBody is required: without it the call would resolve to this TdSelectBody overload
    /// and recurse without end.
    /// </summary>
    [DelegateRequest(1, 0x02C3, VisitorRequest.Visit)]
    protected virtual void VisitSelectBody(
      TdSelectBody node,
      TContext ctx)
    {
      this.VisitSelectBody(
        (SqlSelectBody)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C3, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSelectBody(
      TdSelectBody node,
      TContext ctx)
    {
      this.BeforeChildrenSelectBody(
        (SqlSelectBody)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C3, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSelectBody(
      TdSelectBody node,
      TContext ctx)
    {
      this.AfterChildrenSelectBody(
        (SqlSelectBody)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C3, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSelectBody(
      TdSelectBody node,
      TContext ctx)
    {
      this.EnterNodeSelectBody(
        (SqlSelectBody)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C3, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSelectBody(
      TdSelectBody node,
      TContext ctx)
    {
      // ExitNodeSelectBody keeps the cast for the same reason.
      this.ExitNodeSelectBody(
        (SqlSelectBody)node,
        ctx);
    }
    
    /// <summary>
    /// TdSelectConsume nodes are forwarded as SqlSelect, so the general SqlSelect handlers also
    /// process them.
    /// </summary>
    [DelegateRequest(1, 0x02C4, VisitorRequest.Visit)]
    protected virtual void VisitSelectConsume(
      TdSelectConsume node,
      TContext ctx)
    {
      VisitSelect(
        (SqlSelect)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C4, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSelectConsume(
      TdSelectConsume node,
      TContext ctx)
    {
      BeforeChildrenSelect(
        (SqlSelect)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C4, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSelectConsume(
      TdSelectConsume node,
      TContext ctx)
    {
      AfterChildrenSelect(
        (SqlSelect)node,
        ctx);
    }
    
    /// <summary>
    /// EnterNode for TdSelectConsume runs the SqlSelect EnterNode hook; ctx travels through
    /// unchanged, so any state a traversal keeps in it is shared between this hook and the general
    /// one.
    /// </summary>
    [DelegateRequest(1, 0x02C4, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSelectConsume(
      TdSelectConsume node,
      TContext ctx)
    {
      EnterNodeSelect(
        (SqlSelect)node,
        ctx);
    }
  }
}
