/*
 * Routes visitor callbacks for a set of Td-prefixed SQL AST node types to the handlers of broader
 * node kinds, so each specific node gets the behaviour of its general category unless a subclass
 * overrides it. Every method is a protected virtual one-line forwarder with a DelegateRequest
 * attribute. The attribute names one visitor request (Visit, BeforeChildren, AfterChildren,
 * EnterNode or ExitNode) and two numbers. Handlers for one node type share the second number,
 * which runs from 58 to 75 here. Each forwarder passes the node and the context unchanged to the
 * general handler for the same request and returns nothing, so any state a pass builds lives in
 * ctx or in those general handlers.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// This ends a TdCompressUsing node with the generic compound exit step. Overriding this method
    /// changes the exit only for TdCompressUsing. Overriding ExitNodeCompound instead reaches every
    /// node type below that forwards to it, unless that type's own ExitNode forwarder is also
    /// overridden.
    /// </summary>
    [DelegateRequest(1, 58, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompressUsing(TdCompressUsing node,TContext ctx) 
    { 
        // The context is handed on as received. Whatever the compound handler records in it is
        // visible to handlers that later receive the same ctx.
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// All five handlers tagged 59 take a TdDecompressUsing and send it to the compound handler for
    /// the same request, so the node behaves like a generic compound node. Overriding only
    /// VisitDecompressUsing leaves its BeforeChildren, AfterChildren, EnterNode and ExitNode steps
    /// on the compound path.
    /// </summary>
    [DelegateRequest(1, 59, VisitorRequest.Visit)]
    protected virtual void VisitDecompressUsing(TdDecompressUsing node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    
    /// <summary>
    /// Matching each request to its compound counterpart one to one keeps a subclass's
    /// compound-level pairs consistent for this node. A BeforeChildrenCompound that sets something
    /// up in ctx still sees its AfterChildrenCompound partner run for the same node.
    /// </summary>
    [DelegateRequest(1, 59, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDecompressUsing(TdDecompressUsing node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 59, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDecompressUsing(TdDecompressUsing node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 59, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDecompressUsing(TdDecompressUsing node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// If a subclass overrides this without calling base, the compound exit step is skipped for
    /// decompress nodes only. Other node types that forward to ExitNodeCompound still reach it.
    /// </summary>
    [DelegateRequest(1, 59, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDecompressUsing(TdDecompressUsing node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// Condition handlers take the compound path, not the ConditionHandlerStatement path used by
    /// the node types tagged 61 and 62. Overriding those ConditionHandlerStatement methods does not
    /// by itself change how these five forwarders handle a TdConditionHandler.
    /// </summary>
    [DelegateRequest(1, 60, VisitorRequest.Visit)]
    protected virtual void VisitConditionHandler(TdConditionHandler node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    
    [DelegateRequest(1, 60, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConditionHandler(TdConditionHandler node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 60, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConditionHandler(TdConditionHandler node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 60, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConditionHandler(TdConditionHandler node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    
    [DelegateRequest(1, 60, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConditionHandler(TdConditionHandler node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// TdHandlerMultipleStatements and TdHandlerSingleStatement (tag 62) share the
    /// ConditionHandlerStatement family. A subclass can treat both alike by overriding the five
    /// ConditionHandlerStatement methods once, or tell them apart by overriding the forwarders for
    /// one type.
    /// </summary>
    [DelegateRequest(1, 61, VisitorRequest.Visit)]
    protected virtual void VisitHandlerMultipleStatements(TdHandlerMultipleStatements node, TContext ctx)
    {
        VisitConditionHandlerStatement(node, ctx);
    }
    
    [DelegateRequest(1, 61, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHandlerMultipleStatements(TdHandlerMultipleStatements node, TContext ctx)
    {
        BeforeChildrenConditionHandlerStatement(node, ctx);
    }
    
    [DelegateRequest(1, 61, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHandlerMultipleStatements(TdHandlerMultipleStatements node, TContext ctx)
    {
        AfterChildrenConditionHandlerStatement(node, ctx);
    }
    
    [DelegateRequest(1, 61, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHandlerMultipleStatements(TdHandlerMultipleStatements node, TContext ctx)
    {
        EnterNodeConditionHandlerStatement(node, ctx);
    }
    
    [DelegateRequest(1, 61, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHandlerMultipleStatements(TdHandlerMultipleStatements node, TContext ctx)
    {
        ExitNodeConditionHandlerStatement(node, ctx);
    }
    
    /// <summary>
    /// This mirrors the tag-61 group request for request. A change made to one of the two statement
    /// variants here usually has a counterpart in the other if both are meant to stay in step.
    /// </summary>
    [DelegateRequest(1, 62, VisitorRequest.Visit)]
    protected virtual void VisitHandlerSingleStatement(TdHandlerSingleStatement node, TContext ctx)
    {
        VisitConditionHandlerStatement(node, ctx);
    }
    
    [DelegateRequest(1, 62, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHandlerSingleStatement(TdHandlerSingleStatement node, TContext ctx)
    {
        BeforeChildrenConditionHandlerStatement(node, ctx);
    }
    
    [DelegateRequest(1, 62, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHandlerSingleStatement(TdHandlerSingleStatement node, TContext ctx)
    {
        AfterChildrenConditionHandlerStatement(node, ctx);
    }
    
    [DelegateRequest(1, 62, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHandlerSingleStatement(TdHandlerSingleStatement node, TContext ctx)
    {
        EnterNodeConditionHandlerStatement(node, ctx);
    }
    
    [DelegateRequest(1, 62, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHandlerSingleStatement(TdHandlerSingleStatement node, TContext ctx)
    {
        ExitNodeConditionHandlerStatement(node, ctx);
    }
    
    /// <summary>
    /// TdCollationInvoker is treated as a plain compound node for all five requests. Custom
    /// handling belongs in an override of one of these forwarders, so the other compound node types
    /// are not affected.
    /// </summary>
    [DelegateRequest(1, 63, VisitorRequest.Visit)]
    protected virtual void VisitCollationInvoker(TdCollationInvoker node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    
    [DelegateRequest(1, 63, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollationInvoker(TdCollationInvoker node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 63, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollationInvoker(TdCollationInvoker node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 63, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCollationInvoker(TdCollationInvoker node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    
    [DelegateRequest(1, 63, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCollationInvoker(TdCollationInvoker node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// The five handlers tagged 64 route TdExternalDataAccess to the compound handlers. For
    /// example, a subclass that overrides VisitCompound to count compound nodes counts each
    /// external data access node once per Visit request, through this forwarder.
    /// </summary>
    [DelegateRequest(1, 64, VisitorRequest.Visit)]
    protected virtual void VisitExternalDataAccess(TdExternalDataAccess node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    
    [DelegateRequest(1, 64, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExternalDataAccess(TdExternalDataAccess node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 64, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExternalDataAccess(TdExternalDataAccess node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 64, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExternalDataAccess(TdExternalDataAccess node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    
    [DelegateRequest(1, 64, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExternalDataAccess(TdExternalDataAccess node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// TdExternalName goes to the RoutineBody family, which TdReturnExpr (tag 69) also uses. An
    /// override of VisitRoutineBody therefore affects both node types, while an override here
    /// affects external names alone.
    /// </summary>
    [DelegateRequest(1, 65, VisitorRequest.Visit)]
    protected virtual void VisitExternalName(TdExternalName node, TContext ctx)
    {
        VisitRoutineBody(node, ctx);
    }
    
    [DelegateRequest(1, 65, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExternalName(TdExternalName node, TContext ctx)
    {
        BeforeChildrenRoutineBody(node, ctx);
    }
    
    [DelegateRequest(1, 65, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExternalName(TdExternalName node, TContext ctx)
    {
        AfterChildrenRoutineBody(node, ctx);
    }
    
    [DelegateRequest(1, 65, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExternalName(TdExternalName node, TContext ctx)
    {
        EnterNodeRoutineBody(node, ctx);
    }
    
    [DelegateRequest(1, 65, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExternalName(TdExternalName node, TContext ctx)
    {
        ExitNodeRoutineBody(node, ctx);
    }
    
    /// <summary>
    /// TdParameterStyleKeywords is the only node type here that forwards to the StyleKeyword
    /// handlers. Overriding those handlers still affects any other callers of them, whereas
    /// overriding these five affects this node type alone.
    /// </summary>
    [DelegateRequest(1, 66, VisitorRequest.Visit)]
    protected virtual void VisitParameterStyleKeywords(TdParameterStyleKeywords node, TContext ctx)
    {
        VisitStyleKeyword(node, ctx);
    }
    
    [DelegateRequest(1, 66, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParameterStyleKeywords(TdParameterStyleKeywords node, TContext ctx)
    {
        BeforeChildrenStyleKeyword(node, ctx);
    }
    
    [DelegateRequest(1, 66, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParameterStyleKeywords(TdParameterStyleKeywords node, TContext ctx)
    {
        AfterChildrenStyleKeyword(node, ctx);
    }
    
    [DelegateRequest(1, 66, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParameterStyleKeywords(TdParameterStyleKeywords node, TContext ctx)
    {
        EnterNodeStyleKeyword(node, ctx);
    }
    
    [DelegateRequest(1, 66, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParameterStyleKeywords(TdParameterStyleKeywords node, TContext ctx)
    {
        ExitNodeStyleKeyword(node, ctx);
    }
    
    /// <summary>
    /// TdReferencesClause uses the compound handlers for every request. Replacing this Visit step
    /// without calling base removes the compound visit only for references clauses.
    /// </summary>
    [DelegateRequest(1, 67, VisitorRequest.Visit)]
    protected virtual void VisitReferencesClause(TdReferencesClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    
    [DelegateRequest(1, 67, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReferencesClause(TdReferencesClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 67, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReferencesClause(TdReferencesClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 67, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReferencesClause(TdReferencesClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    
    [DelegateRequest(1, 67, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReferencesClause(TdReferencesClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// TdReplaceFunctionStart is handled as a FunctionDefinitionStart for all five requests. Code
    /// that reacts to the start of a function definition also runs for this node unless one of
    /// these forwarders is overridden.
    /// </summary>
    [DelegateRequest(1, 68, VisitorRequest.Visit)]
    protected virtual void VisitReplaceFunctionStart(TdReplaceFunctionStart node, TContext ctx)
    {
        VisitFunctionDefinitionStart(node, ctx);
    }
    
    [DelegateRequest(1, 68, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReplaceFunctionStart(TdReplaceFunctionStart node, TContext ctx)
    {
        BeforeChildrenFunctionDefinitionStart(node, ctx);
    }
    
    [DelegateRequest(1, 68, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReplaceFunctionStart(TdReplaceFunctionStart node, TContext ctx)
    {
        AfterChildrenFunctionDefinitionStart(node, ctx);
    }
    
    [DelegateRequest(1, 68, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReplaceFunctionStart(TdReplaceFunctionStart node, TContext ctx)
    {
        EnterNodeFunctionDefinitionStart(node, ctx);
    }
    
    [DelegateRequest(1, 68, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReplaceFunctionStart(TdReplaceFunctionStart node, TContext ctx)
    {
        ExitNodeFunctionDefinitionStart(node, ctx);
    }
    
    /// <summary>
    /// Like the tag-65 group, TdReturnExpr reaches the RoutineBody handlers. A subclass that needs
    /// to tell the two apart must override at least one forwarder in either group, because the
    /// shared handlers receive both types through the same call.
    /// </summary>
    [DelegateRequest(1, 69, VisitorRequest.Visit)]
    protected virtual void VisitReturnExpr(TdReturnExpr node, TContext ctx)
    {
        VisitRoutineBody(node, ctx);
    }
    
    [DelegateRequest(1, 69, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReturnExpr(TdReturnExpr node, TContext ctx)
    {
        BeforeChildrenRoutineBody(node, ctx);
    }
    
    [DelegateRequest(1, 69, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReturnExpr(TdReturnExpr node, TContext ctx)
    {
        AfterChildrenRoutineBody(node, ctx);
    }
    
    [DelegateRequest(1, 69, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReturnExpr(TdReturnExpr node, TContext ctx)
    {
        EnterNodeRoutineBody(node, ctx);
    }
    
    /// <summary>
    /// If both ExitNodeReturnExpr and ExitNodeRoutineBody are overridden, only this override runs
    /// for a return expression unless it calls base. The RoutineBody override is reached only
    /// through that base call.
    /// </summary>
    [DelegateRequest(1, 69, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReturnExpr(TdReturnExpr node, TContext ctx)
    {
        ExitNodeRoutineBody(node, ctx);
    }
    
    /// <summary>
    /// TdSpecificLanguage forwards to the LanguageName handlers, so language-name handling covers
    /// it by default.
    /// </summary>
    [DelegateRequest(1, 70, VisitorRequest.Visit)]
    protected virtual void VisitSpecificLanguage(TdSpecificLanguage node, TContext ctx)
    {
        VisitLanguageName(node, ctx);
    }
    
    [DelegateRequest(1, 70, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSpecificLanguage(TdSpecificLanguage node, TContext ctx)
    {
        BeforeChildrenLanguageName(node, ctx);
    }
    
    [DelegateRequest(1, 70, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSpecificLanguage(TdSpecificLanguage node, TContext ctx)
    {
        AfterChildrenLanguageName(node, ctx);
    }
    
    [DelegateRequest(1, 70, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSpecificLanguage(TdSpecificLanguage node, TContext ctx)
    {
        EnterNodeLanguageName(node, ctx);
    }
    
    [DelegateRequest(1, 70, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSpecificLanguage(TdSpecificLanguage node, TContext ctx)
    {
        ExitNodeLanguageName(node, ctx);
    }
    
    /// <summary>
    /// Tags 71, 72 and 73 (varying clause, varying columns option, varying using function option)
    /// all fall through to the compound handlers. Worked case: a subclass overrides VisitCompound
    /// and also VisitVaryingClause without calling base. The compound override then still runs for
    /// the column and function options but no longer for the clause itself.
    /// </summary>
    [DelegateRequest(1, 71, VisitorRequest.Visit)]
    protected virtual void VisitVaryingClause(TdVaryingClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    
    [DelegateRequest(1, 71, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenVaryingClause(TdVaryingClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 71, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenVaryingClause(TdVaryingClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 71, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeVaryingClause(TdVaryingClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    
    [DelegateRequest(1, 71, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeVaryingClause(TdVaryingClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// Kept separate from the varying clause so a subclass can change how a columns option is
    /// handled without touching the enclosing clause or the function option.
    /// </summary>
    [DelegateRequest(1, 72, VisitorRequest.Visit)]
    protected virtual void VisitVaryingColumnsOption(TdVaryingColumnsOption node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    
    [DelegateRequest(1, 72, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenVaryingColumnsOption(TdVaryingColumnsOption node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 72, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenVaryingColumnsOption(TdVaryingColumnsOption node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 72, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeVaryingColumnsOption(TdVaryingColumnsOption node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    
    [DelegateRequest(1, 72, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeVaryingColumnsOption(TdVaryingColumnsOption node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// A function option reaches the compound handlers exactly as the other two varying nodes do,
    /// one request for one request.
    /// </summary>
    [DelegateRequest(1, 73, VisitorRequest.Visit)]
    protected virtual void VisitVaryingUsingFunctionOption(TdVaryingUsingFunctionOption node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    
    [DelegateRequest(1, 73, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenVaryingUsingFunctionOption(TdVaryingUsingFunctionOption node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 73, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenVaryingUsingFunctionOption(TdVaryingUsingFunctionOption node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 73, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeVaryingUsingFunctionOption(TdVaryingUsingFunctionOption node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    
    [DelegateRequest(1, 73, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeVaryingUsingFunctionOption(TdVaryingUsingFunctionOption node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// TdCreateForeignTableStart is handled as a compound node for all five requests. Overriding
    /// these forwarders is the way to give the start of a foreign-table definition its own
    /// behaviour.
    /// </summary>
    [DelegateRequest(1, 74, VisitorRequest.Visit)]
    protected virtual void VisitCreateForeignTableStart(TdCreateForeignTableStart node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    
    [DelegateRequest(1, 74, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateForeignTableStart(TdCreateForeignTableStart node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 74, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateForeignTableStart(TdCreateForeignTableStart node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    
    [DelegateRequest(1, 74, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateForeignTableStart(TdCreateForeignTableStart node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    
    [DelegateRequest(1, 74, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateForeignTableStart(TdCreateForeignTableStart node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// TdUsingExternalTable is visited through VisitCompound in the same way as the other
    /// compound-family nodes in this class, with its tag-75 request passed through unchanged.
    /// </summary>
    [DelegateRequest(1, 75, VisitorRequest.Visit)]
    protected virtual void VisitUsingExternalTable(TdUsingExternalTable node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
}
