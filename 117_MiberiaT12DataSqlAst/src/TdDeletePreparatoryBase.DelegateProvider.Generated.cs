using Zenletia.Common.Visitor;
using Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  [DelegateProviderRoot(1, 0x0367)]
  public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
  {
    /// <summary>
    /// Every hook of one node kind carries the same id, here 0x02B5, and differs only in the
    /// VisitorRequest value. A new hook for this kind has to reuse the id, or it is tied to a
    /// different node kind.
    /// </summary>
    [DelegateRequest(1, 0x02B5, VisitorRequest.After)]
    protected virtual void AfterChildrenRenameTable(
      TdRenameTable node,
      TContext ctx)
    {
      // The cast to SqlDataDefinitionLanguage sets the static type used to choose the overload.
      // The call therefore lands on the general DDL hook, whatever more specific overloads exist.
      AfterChildrenDataDefinitionLanguage(
        (SqlDataDefinitionLanguage)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B5, VisitorRequest.Enter)]
    protected virtual void EnterNodeRenameTable(
      TdRenameTable node,
      TContext ctx)
    {
      EnterNodeDataDefinitionLanguage(
        (SqlDataDefinitionLanguage)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B5, VisitorRequest.Leave)]
    protected virtual void ExitNodeRenameTable(
      TdRenameTable node,
      TContext ctx)
    {
      ExitNodeDataDefinitionLanguage(
        (SqlDataDefinitionLanguage)node,
        ctx);
    }
    
    /// <summary>
    /// Renaming a view uses the same general DDL hooks as renaming a table. Overriding only
    /// VisitDataDefinitionLanguage therefore affects both kinds and every other DDL node.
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
    
    [DelegateRequest(1, 0x02B6, VisitorRequest.Before)]
    protected virtual void BeforeChildrenRenameView(
      TdRenameView node,
      TContext ctx)
    {
      BeforeChildrenDataDefinitionLanguage(
        (SqlDataDefinitionLanguage)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B6, VisitorRequest.After)]
    protected virtual void AfterChildrenRenameView(
      TdRenameView node,
      TContext ctx)
    {
      AfterChildrenDataDefinitionLanguage(
        (SqlDataDefinitionLanguage)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B6, VisitorRequest.Enter)]
    protected virtual void EnterNodeRenameView(
      TdRenameView node,
      TContext ctx)
    {
      EnterNodeDataDefinitionLanguage(
        (SqlDataDefinitionLanguage)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B6, VisitorRequest.Leave)]
    protected virtual void ExitNodeRenameView(
      TdRenameView node,
      TContext ctx)
    {
      ExitNodeDataDefinitionLanguage(
        (SqlDataDefinitionLanguage)node,
        ctx);
    }
    
    /// <summary>
    /// No cast is needed here because the node converts to the macro start hook's parameter
    /// implicitly. The general macro start hooks also run for replace-macro nodes unless these
    /// hooks are overridden.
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
    
    [DelegateRequest(1, 0x02B7, VisitorRequest.Before)]
    protected virtual void BeforeChildrenReplaceMacroStart(
      TdReplaceMacroStart node,
      TContext ctx)
    {
      BeforeChildrenMacroStart(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B7, VisitorRequest.After)]
    protected virtual void AfterChildrenReplaceMacroStart(
      TdReplaceMacroStart node,
      TContext ctx)
    {
      AfterChildrenMacroStart(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B7, VisitorRequest.Enter)]
    protected virtual void EnterNodeReplaceMacroStart(
      TdReplaceMacroStart node,
      TContext ctx)
    {
      EnterNodeMacroStart(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B7, VisitorRequest.Leave)]
    protected virtual void ExitNodeReplaceMacroStart(
      TdReplaceMacroStart node,
      TContext ctx)
    {
      ExitNodeMacroStart(
        node,
        ctx);
    }
    
    /// <summary>
    /// Replace-procedure nodes are upcast to SqlProcedureStart. A visitor that handles procedure
    /// starts sees both the create and replace forms unless it overrides these hooks.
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
    
    [DelegateRequest(1, 0x02B8, VisitorRequest.Before)]
    protected virtual void BeforeChildrenReplaceProcedureStart(
      TdReplaceProcedureStart node,
      TContext ctx)
    {
      BeforeChildrenProcedureStart(
        (SqlProcedureStart)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B8, VisitorRequest.After)]
    protected virtual void AfterChildrenReplaceProcedureStart(
      TdReplaceProcedureStart node,
      TContext ctx)
    {
      AfterChildrenProcedureStart(
        (SqlProcedureStart)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B8, VisitorRequest.Enter)]
    protected virtual void EnterNodeReplaceProcedureStart(
      TdReplaceProcedureStart node,
      TContext ctx)
    {
      EnterNodeProcedureStart(
        (SqlProcedureStart)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B8, VisitorRequest.Leave)]
    protected virtual void ExitNodeReplaceProcedureStart(
      TdReplaceProcedureStart node,
      TContext ctx)
    {
      ExitNodeProcedureStart(
        (SqlProcedureStart)node,
        ctx);
    }
    
    /// <summary>
    /// Returning-sequence nodes fall back to the general RETURNING hooks through an upcast to
    /// SqlReturning.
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
    
    [DelegateRequest(1, 0x02B9, VisitorRequest.Before)]
    protected virtual void BeforeChildrenReturningSequence(
      TdReturningSequence node,
      TContext ctx)
    {
      BeforeChildrenReturning(
        (SqlReturning)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B9, VisitorRequest.After)]
    protected virtual void AfterChildrenReturningSequence(
      TdReturningSequence node,
      TContext ctx)
    {
      AfterChildrenReturning(
        (SqlReturning)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B9, VisitorRequest.Enter)]
    protected virtual void EnterNodeReturningSequence(
      TdReturningSequence node,
      TContext ctx)
    {
      EnterNodeReturning(
        (SqlReturning)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02B9, VisitorRequest.Leave)]
    protected virtual void ExitNodeReturningSequence(
      TdReturningSequence node,
      TContext ctx)
    {
      ExitNodeReturning(
        (SqlReturning)node,
        ctx);
    }
    
    /// <summary>
    /// The call is cast to the base provider type because this class declares a hook with the same
    /// name. The cast keeps the Td hook from being picked again and makes it plain that the node
    /// goes to the general SqlReturnsDataType hook. Virtual dispatch still applies, so an override
    /// of the base hook in a subclass still runs.
    /// </summary>
    [DelegateRequest(1, 0x02BA, VisitorRequest.Visit)]
    protected virtual void VisitReturnsDataType(
      TdReturnsDataType node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).VisitReturnsDataType(
        (SqlReturnsDataType)node,
        ctx);
    }
    
    /// <summary>
    /// Same name as the base hook, so the explicit cast to the base provider keeps the call pointed
    /// at the SqlReturnsDataType overload and not back at this method.
    /// </summary>
    [DelegateRequest(1, 0x02BA, VisitorRequest.Before)]
    protected virtual void BeforeChildrenReturnsDataType(
      TdReturnsDataType node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).BeforeChildrenReturnsDataType(
        (SqlReturnsDataType)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BA, VisitorRequest.After)]
    protected virtual void AfterChildrenReturnsDataType(
      TdReturnsDataType node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).AfterChildrenReturnsDataType(
        (SqlReturnsDataType)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BA, VisitorRequest.Enter)]
    protected virtual void EnterNodeReturnsDataType(
      TdReturnsDataType node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).EnterNodeReturnsDataType(
        (SqlReturnsDataType)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BA, VisitorRequest.Leave)]
    protected virtual void ExitNodeReturnsDataType(
      TdReturnsDataType node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).ExitNodeReturnsDataType(
        (SqlReturnsDataType)node,
        ctx);
    }
    
    /// <summary>
    /// The returns-style clause has no closer general kind than compound. Overriding VisitCompound
    /// therefore also catches this clause.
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
    
    [DelegateRequest(1, 0x02BB, VisitorRequest.Before)]
    protected virtual void BeforeChildrenReturnsStyleClause(
      TdReturnsStyleClause node,
      TContext ctx)
    {
      BeforeChildrenCompound(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BB, VisitorRequest.After)]
    protected virtual void AfterChildrenReturnsStyleClause(
      TdReturnsStyleClause node,
      TContext ctx)
    {
      AfterChildrenCompound(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BB, VisitorRequest.Enter)]
    protected virtual void EnterNodeReturnsStyleClause(
      TdReturnsStyleClause node,
      TContext ctx)
    {
      EnterNodeCompound(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BB, VisitorRequest.Leave)]
    protected virtual void ExitNodeReturnsStyleClause(
      TdReturnsStyleClause node,
      TContext ctx)
    {
      ExitNodeCompound(
        node,
        ctx);
    }
    
    /// <summary>
    /// Rollback literals go straight to the compound hooks. Code that treats compounds as generic
    /// containers also receives these nodes.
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
    
    [DelegateRequest(1, 0x02BC, VisitorRequest.Before)]
    protected virtual void BeforeChildrenRollBackLiteral(
      TdRollBackLiteral node,
      TContext ctx)
    {
      BeforeChildrenCompound(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BC, VisitorRequest.After)]
    protected virtual void AfterChildrenRollBackLiteral(
      TdRollBackLiteral node,
      TContext ctx)
    {
      AfterChildrenCompound(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BC, VisitorRequest.Enter)]
    protected virtual void EnterNodeRollBackLiteral(
      TdRollBackLiteral node,
      TContext ctx)
    {
      EnterNodeCompound(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BC, VisitorRequest.Leave)]
    protected virtual void ExitNodeRollBackLiteral(
      TdRollBackLiteral node,
      TContext ctx)
    {
      ExitNodeCompound(
        node,
        ctx);
    }
    
    /// <summary>
    /// Row keyword nodes share the column-or-row keyword hooks. A visitor has to check the node
    /// type there if rows and columns need different handling.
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
    
    [DelegateRequest(1, 0x02BD, VisitorRequest.Before)]
    protected virtual void BeforeChildrenRowKeyword(
      TdRowKeyword node,
      TContext ctx)
    {
      BeforeChildrenColumnOrRowKeyword(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BD, VisitorRequest.After)]
    protected virtual void AfterChildrenRowKeyword(
      TdRowKeyword node,
      TContext ctx)
    {
      AfterChildrenColumnOrRowKeyword(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BD, VisitorRequest.Enter)]
    protected virtual void EnterNodeRowKeyword(
      TdRowKeyword node,
      TContext ctx)
    {
      EnterNodeColumnOrRowKeyword(
        node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BD, VisitorRequest.Leave)]
    protected virtual void ExitNodeRowKeyword(
      TdRowKeyword node,
      TContext ctx)
    {
      ExitNodeColumnOrRowKeyword(
        node,
        ctx);
    }
    
    /// <summary>
    /// The sample clause is handled as a select body clause, so general select-body-clause logic
    /// also runs for it by default.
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
    
    [DelegateRequest(1, 0x02BE, VisitorRequest.Before)]
    protected virtual void BeforeChildrenSampleClause(
      TdSampleClause node,
      TContext ctx)
    {
      BeforeChildrenSelectBodyClause(
        (SqlSelectBodyClause)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BE, VisitorRequest.After)]
    protected virtual void AfterChildrenSampleClause(
      TdSampleClause node,
      TContext ctx)
    {
      AfterChildrenSelectBodyClause(
        (SqlSelectBodyClause)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BE, VisitorRequest.Enter)]
    protected virtual void EnterNodeSampleClause(
      TdSampleClause node,
      TContext ctx)
    {
      EnterNodeSelectBodyClause(
        (SqlSelectBodyClause)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BE, VisitorRequest.Leave)]
    protected virtual void ExitNodeSampleClause(
      TdSampleClause node,
      TContext ctx)
    {
      ExitNodeSelectBodyClause(
        (SqlSelectBodyClause)node,
        ctx);
    }
    
    /// <summary>
    /// The explicit base cast makes this forward to the general compound hook by name. An override
    /// of VisitCompound in a derived visitor still receives sample sequence nodes unless this hook
    /// is overridden too.
    /// </summary>
    [DelegateRequest(1, 0x02BF, VisitorRequest.Visit)]
    protected virtual void VisitSampleSequence(
      TdSampleSequence node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).VisitCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BF, VisitorRequest.Before)]
    protected virtual void BeforeChildrenSampleSequence(
      TdSampleSequence node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).BeforeChildrenCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BF, VisitorRequest.After)]
    protected virtual void AfterChildrenSampleSequence(
      TdSampleSequence node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).AfterChildrenCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BF, VisitorRequest.Enter)]
    protected virtual void EnterNodeSampleSequence(
      TdSampleSequence node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).EnterNodeCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02BF, VisitorRequest.Leave)]
    protected virtual void ExitNodeSampleSequence(
      TdSampleSequence node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).ExitNodeCompound(
        (SqlCompound)node,
        ctx);
    }
    
    /// <summary>
    /// Sample-when nodes fall back to the compound hooks the same way as sample sequences. A
    /// derived visitor that wants them on their own has to override all five hooks that share id
    /// 0x02C0.
    /// </summary>
    [DelegateRequest(1, 0x02C0, VisitorRequest.Visit)]
    protected virtual void VisitSampleWhen(
      TdSampleWhen node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).VisitCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C0, VisitorRequest.Before)]
    protected virtual void BeforeChildrenSampleWhen(
      TdSampleWhen node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).BeforeChildrenCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C0, VisitorRequest.After)]
    protected virtual void AfterChildrenSampleWhen(
      TdSampleWhen node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).AfterChildrenCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C0, VisitorRequest.Enter)]
    protected virtual void EnterNodeSampleWhen(
      TdSampleWhen node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).EnterNodeCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C0, VisitorRequest.Leave)]
    protected virtual void ExitNodeSampleWhen(
      TdSampleWhen node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).ExitNodeCompound(
        (SqlCompound)node,
        ctx);
    }
    
    /// <summary>
    /// Schema property nodes default to the compound hooks through the base provider.
    /// </summary>
    [DelegateRequest(1, 0x02C1, VisitorRequest.Visit)]
    protected virtual void VisitSchemaProperty(
      TdSchemaProperty node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).VisitCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C1, VisitorRequest.Before)]
    protected virtual void BeforeChildrenSchemaProperty(
      TdSchemaProperty node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).BeforeChildrenCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C1, VisitorRequest.After)]
    protected virtual void AfterChildrenSchemaProperty(
      TdSchemaProperty node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).AfterChildrenCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C1, VisitorRequest.Enter)]
    protected virtual void EnterNodeSchemaProperty(
      TdSchemaProperty node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).EnterNodeCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C1, VisitorRequest.Leave)]
    protected virtual void ExitNodeSchemaProperty(
      TdSchemaProperty node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).ExitNodeCompound(
        (SqlCompound)node,
        ctx);
    }
    
    /// <summary>
    /// Schema-with nodes default to the compound hooks through the base provider.
    /// </summary>
    [DelegateRequest(1, 0x02C2, VisitorRequest.Visit)]
    protected virtual void VisitSchemaWith(
      TdSchemaWith node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).VisitCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C2, VisitorRequest.Before)]
    protected virtual void BeforeChildrenSchemaWith(
      TdSchemaWith node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).BeforeChildrenCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C2, VisitorRequest.After)]
    protected virtual void AfterChildrenSchemaWith(
      TdSchemaWith node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).AfterChildrenCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C2, VisitorRequest.Enter)]
    protected virtual void EnterNodeSchemaWith(
      TdSchemaWith node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).EnterNodeCompound(
        (SqlCompound)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C2, VisitorRequest.Leave)]
    protected virtual void ExitNodeSchemaWith(
      TdSchemaWith node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).ExitNodeCompound(
        (SqlCompound)node,
        ctx);
    }
    
    /// <summary>
    /// The Td select body shares its hook names with the base select body. Without the cast and the
    /// SqlSelectBody argument, the call would have to be resolved by overload rules alone.
    /// </summary>
    [DelegateRequest(1, 0x02C3, VisitorRequest.Visit)]
    protected virtual void VisitSelectBody(
      TdSelectBody node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).VisitSelectBody(
        (SqlSelectBody)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C3, VisitorRequest.Before)]
    protected virtual void BeforeChildrenSelectBody(
      TdSelectBody node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).BeforeChildrenSelectBody(
        (SqlSelectBody)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C3, VisitorRequest.After)]
    protected virtual void AfterChildrenSelectBody(
      TdSelectBody node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).AfterChildrenSelectBody(
        (SqlSelectBody)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C3, VisitorRequest.Enter)]
    protected virtual void EnterNodeSelectBody(
      TdSelectBody node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).EnterNodeSelectBody(
        (SqlSelectBody)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C3, VisitorRequest.Leave)]
    protected virtual void ExitNodeSelectBody(
      TdSelectBody node,
      TContext ctx)
    {
      ((SqlDelegateProvider<TContext>)this).ExitNodeSelectBody(
        (SqlSelectBody)node,
        ctx);
    }
    
    /// <summary>
    /// The consume form of select is upcast to SqlSelect, so every general select hook also fires
    /// for it by default.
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
    
    [DelegateRequest(1, 0x02C4, VisitorRequest.Before)]
    protected virtual void BeforeChildrenSelectConsume(
      TdSelectConsume node,
      TContext ctx)
    {
      BeforeChildrenSelect(
        (SqlSelect)node,
        ctx);
    }
    
    [DelegateRequest(1, 0x02C4, VisitorRequest.After)]
    protected virtual void AfterChildrenSelectConsume(
      TdSelectConsume node,
      TContext ctx)
    {
      AfterChildrenSelect(
        (SqlSelect)node,
        ctx);
    }
    
    /// <summary>
    /// Enter and leave hooks bracket the before-children and after-children hooks of a node. State
    /// pushed on enter should be popped on the matching leave.
    /// </summary>
    [DelegateRequest(1, 0x02C4, VisitorRequest.Enter)]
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
