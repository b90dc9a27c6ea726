/*
 * Routes visitor callbacks for a run of Pl-prefixed Ora AST node types to the handlers of more
 * general node kinds, so each node type gets the behavior of its general category unless a
 * subclass overrides it. Each handler is protected virtual and carries a DelegateRequest attribute
 * naming one VisitorRequest phase (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode)
 * and a number that all handlers of one node type share. Every handler passes the node and the
 * shared context object on unchanged to the handler of the same phase, so phases are never
 * crossed. Some forward through base., which binds to the inherited implementation, and others use
 * an unqualified call that goes through normal dispatch.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
/// <summary>
/// The attribute ties this method to the EnterNode phase for node number 925. The body sends Java
/// declaration nodes to the call-specification handler for the same phase. Because the call is
/// unqualified, a subclass override of EnterNodePlCallSpecification, if that handler is virtual,
/// also runs for Java declarations. The node must convert implicitly to that handler's parameter
/// type, so changing the node's inheritance can break this call at compile time.
/// </summary>
[DelegateRequest(1, 925, VisitorRequest.EnterNode)]
            protected virtual void EnterNodePlJavaDeclaration(OraPlJavaDeclaration node, TContext ctx)
            {
                // The node and ctx go through untouched, so whatever the general handler records
                // in the context is recorded for this node as well.
                EnterNodePlCallSpecification(node, ctx);
            }

/// <summary>
/// Keep this pointing at the same general kind as the EnterNode handler above. If the two targets
/// differed, the general handler would see an exit with no matching enter, and another handler
/// would see an enter with no exit.
/// </summary>
[DelegateRequest(1, 925, VisitorRequest.ExitNode)]
            protected virtual void ExitNodePlJavaDeclaration(OraPlJavaDeclaration node, TContext ctx)
            {
                ExitNodePlCallSpecification(node, ctx);
            }

/// <summary>
/// Close-statement host nodes reuse all five phases of the CloseStatementValue handlers under
/// number 926. To treat host close statements differently from other close statements, override
/// these methods rather than the CloseStatementValue ones; overriding the latter changes both.
/// </summary>
[DelegateRequest(1, 926, VisitorRequest.Visit)]
            protected virtual void VisitPlCloseStatementHost(OraPlCloseStatementHost node, TContext ctx)
            {
                VisitCloseStatementValue(node, ctx);
            }

/// <summary>
/// BeforeChildren must keep the same phase in the call it makes. Forwarding to a handler of another
/// phase would run that logic at the wrong point in the walk.
/// </summary>
[DelegateRequest(1, 926, VisitorRequest.BeforeChildren)]
            protected virtual void BeforeChildrenPlCloseStatementHost(OraPlCloseStatementHost node, TContext ctx)
            {
                BeforeChildrenCloseStatementValue(node, ctx);
            }

/// <summary>
/// AfterChildren pairs with the BeforeChildren handler above, and both go to the same general kind.
/// </summary>
[DelegateRequest(1, 926, VisitorRequest.AfterChildren)]
            protected virtual void AfterChildrenPlCloseStatementHost(OraPlCloseStatementHost node, TContext ctx)
            {
                AfterChildrenCloseStatementValue(node, ctx);
            }

/// <summary>
/// EnterNode and ExitNode for 926 also target CloseStatementValue, so all five phases of this node
/// stay on one general kind.
/// </summary>
[DelegateRequest(1, 926, VisitorRequest.EnterNode)]
            protected virtual void EnterNodePlCloseStatementHost(OraPlCloseStatementHost node, TContext ctx)
            {
                EnterNodeCloseStatementValue(node, ctx);
            }

[DelegateRequest(1, 926, VisitorRequest.ExitNode)]
            protected virtual void ExitNodePlCloseStatementHost(OraPlCloseStatementHost node, TContext ctx)
            {
                ExitNodeCloseStatementValue(node, ctx);
            }

/// <summary>
/// Collection-method index nodes use base.*Compound for every phase. A base. call binds to the
/// implementation inherited through SqlDelegateProvider, so an override of VisitCompound and the
/// other Compound handlers in this class or a derived provider is skipped for this node type. The
/// unqualified form used for constraints further down does reach such overrides.
/// </summary>
[DelegateRequest(1, 927, VisitorRequest.Visit)]
            protected virtual void VisitPlCollectionMethodIndex(OraPlCollectionMethodIndex node, TContext ctx)
            {
                // If this is changed to an unqualified VisitCompound call, it still compiles.
                // However, the behavior for derived providers that override VisitCompound then
                // changes.
                base.VisitCompound(node, ctx);
            }

[DelegateRequest(1, 927, VisitorRequest.BeforeChildren)]
            protected virtual void BeforeChildrenPlCollectionMethodIndex(OraPlCollectionMethodIndex node, TContext ctx)
            {
                base.BeforeChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 927, VisitorRequest.AfterChildren)]
            protected virtual void AfterChildrenPlCollectionMethodIndex(OraPlCollectionMethodIndex node, TContext ctx)
            {
                base.AfterChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 927, VisitorRequest.EnterNode)]
            protected virtual void EnterNodePlCollectionMethodIndex(OraPlCollectionMethodIndex node, TContext ctx)
            {
                base.EnterNodeCompound(node, ctx);
            }

[DelegateRequest(1, 927, VisitorRequest.ExitNode)]
            protected virtual void ExitNodePlCollectionMethodIndex(OraPlCollectionMethodIndex node, TContext ctx)
            {
                base.ExitNodeCompound(node, ctx);
            }

/// <summary>
/// The no-parameter, optional-parameter and parameter collection-method nodes (928, 929 and 930)
/// all forward to the same PlCollectionMethodCall handlers. Overriding a PlCollectionMethodCall
/// handler affects all three. Overriding VisitPlCollectionMethodNoParam affects only nodes of that
/// variant.
/// </summary>
[DelegateRequest(1, 928, VisitorRequest.Visit)]
            protected virtual void VisitPlCollectionMethodNoParam(OraPlCollectionMethodNoParam node, TContext ctx)
            {
                VisitPlCollectionMethodCall(node, ctx);
            }

[DelegateRequest(1, 928, VisitorRequest.BeforeChildren)]
            protected virtual void BeforeChildrenPlCollectionMethodNoParam(OraPlCollectionMethodNoParam node, TContext ctx)
            {
                BeforeChildrenPlCollectionMethodCall(node, ctx);
            }

[DelegateRequest(1, 928, VisitorRequest.AfterChildren)]
            protected virtual void AfterChildrenPlCollectionMethodNoParam(OraPlCollectionMethodNoParam node, TContext ctx)
            {
                AfterChildrenPlCollectionMethodCall(node, ctx);
            }

[DelegateRequest(1, 928, VisitorRequest.EnterNode)]
            protected virtual void EnterNodePlCollectionMethodNoParam(OraPlCollectionMethodNoParam node, TContext ctx)
            {
                EnterNodePlCollectionMethodCall(node, ctx);
            }

[DelegateRequest(1, 928, VisitorRequest.ExitNode)]
            protected virtual void ExitNodePlCollectionMethodNoParam(OraPlCollectionMethodNoParam node, TContext ctx)
            {
                ExitNodePlCollectionMethodCall(node, ctx);
            }

/// <summary>
/// This is the optional-parameter variant. It follows the same unqualified forwarding as its
/// siblings, so the three variants stay consistent unless one of them is overridden on its own.
/// </summary>
[DelegateRequest(1, 929, VisitorRequest.Visit)]
            protected virtual void VisitPlCollectionMethodOptionalParam(OraPlCollectionMethodOptionalParam node, TContext ctx)
            {
                VisitPlCollectionMethodCall(node, ctx);
            }

[DelegateRequest(1, 929, VisitorRequest.BeforeChildren)]
            protected virtual void BeforeChildrenPlCollectionMethodOptionalParam(OraPlCollectionMethodOptionalParam node, TContext ctx)
            {
                BeforeChildrenPlCollectionMethodCall(node, ctx);
            }

[DelegateRequest(1, 929, VisitorRequest.AfterChildren)]
            protected virtual void AfterChildrenPlCollectionMethodOptionalParam(OraPlCollectionMethodOptionalParam node, TContext ctx)
            {
                AfterChildrenPlCollectionMethodCall(node, ctx);
            }

[DelegateRequest(1, 929, VisitorRequest.EnterNode)]
            protected virtual void EnterNodePlCollectionMethodOptionalParam(OraPlCollectionMethodOptionalParam node, TContext ctx)
            {
                EnterNodePlCollectionMethodCall(node, ctx);
            }

[DelegateRequest(1, 929, VisitorRequest.ExitNode)]
            protected virtual void ExitNodePlCollectionMethodOptionalParam(OraPlCollectionMethodOptionalParam node, TContext ctx)
            {
                ExitNodePlCollectionMethodCall(node, ctx);
            }

/// <summary>
/// This is the variant with a parameter, number 930. Its five phases mirror the other two
/// collection-method forms one for one.
/// </summary>
[DelegateRequest(1, 930, VisitorRequest.Visit)]
            protected virtual void VisitPlCollectionMethodParam(OraPlCollectionMethodParam node, TContext ctx)
            {
                VisitPlCollectionMethodCall(node, ctx);
            }

[DelegateRequest(1, 930, VisitorRequest.BeforeChildren)]
            protected virtual void BeforeChildrenPlCollectionMethodParam(OraPlCollectionMethodParam node, TContext ctx)
            {
                BeforeChildrenPlCollectionMethodCall(node, ctx);
            }

[DelegateRequest(1, 930, VisitorRequest.AfterChildren)]
            protected virtual void AfterChildrenPlCollectionMethodParam(OraPlCollectionMethodParam node, TContext ctx)
            {
                AfterChildrenPlCollectionMethodCall(node, ctx);
            }

[DelegateRequest(1, 930, VisitorRequest.EnterNode)]
            protected virtual void EnterNodePlCollectionMethodParam(OraPlCollectionMethodParam node, TContext ctx)
            {
                EnterNodePlCollectionMethodCall(node, ctx);
            }

[DelegateRequest(1, 930, VisitorRequest.ExitNode)]
            protected virtual void ExitNodePlCollectionMethodParam(OraPlCollectionMethodParam node, TContext ctx)
            {
                ExitNodePlCollectionMethodCall(node, ctx);
            }

/// <summary>
/// Constant declarations take the base.*Compound route. As with the collection-method index,
/// overrides of the Compound handlers in this class or below do not apply here.
/// </summary>
[DelegateRequest(1, 931, VisitorRequest.Visit)]
            protected virtual void VisitPlConstantDeclaration(OraPlConstantDeclaration node, TContext ctx)
            {
                base.VisitCompound(node, ctx);
            }

[DelegateRequest(1, 931, VisitorRequest.BeforeChildren)]
            protected virtual void BeforeChildrenPlConstantDeclaration(OraPlConstantDeclaration node, TContext ctx)
            {
                base.BeforeChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 931, VisitorRequest.AfterChildren)]
            protected virtual void AfterChildrenPlConstantDeclaration(OraPlConstantDeclaration node, TContext ctx)
            {
                base.AfterChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 931, VisitorRequest.EnterNode)]
            protected virtual void EnterNodePlConstantDeclaration(OraPlConstantDeclaration node, TContext ctx)
            {
                base.EnterNodeCompound(node, ctx);
            }

[DelegateRequest(1, 931, VisitorRequest.ExitNode)]
            protected virtual void ExitNodePlConstantDeclaration(OraPlConstantDeclaration node, TContext ctx)
            {
                base.ExitNodeCompound(node, ctx);
            }

/// <summary>
/// Constraint nodes call the Compound handlers without base., so normal method dispatch applies. If
/// VisitCompound or its sibling phases are overridden in OraDelegateProvider or a derived provider,
/// that override runs for constraints. That differs from the base. routes used for constant and
/// cursor declarations.
/// </summary>
[DelegateRequest(1, 932, VisitorRequest.Visit)]
            protected virtual void VisitPlConstraint(OraPlConstraint node, TContext ctx)
            {
                VisitCompound(node, ctx);
            }

[DelegateRequest(1, 932, VisitorRequest.BeforeChildren)]
            protected virtual void BeforeChildrenPlConstraint(OraPlConstraint node, TContext ctx)
            {
                BeforeChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 932, VisitorRequest.AfterChildren)]
            protected virtual void AfterChildrenPlConstraint(OraPlConstraint node, TContext ctx)
            {
                AfterChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 932, VisitorRequest.EnterNode)]
            protected virtual void EnterNodePlConstraint(OraPlConstraint node, TContext ctx)
            {
                EnterNodeCompound(node, ctx);
            }

[DelegateRequest(1, 932, VisitorRequest.ExitNode)]
            protected virtual void ExitNodePlConstraint(OraPlConstraint node, TContext ctx)
            {
                ExitNodeCompound(node, ctx);
            }

/// <summary>
/// Constraint-or-character-set nodes (933) follow the constraint pattern: unqualified calls to the
/// Compound handlers for all five phases.
/// </summary>
[DelegateRequest(1, 933, VisitorRequest.Visit)]
            protected virtual void VisitPlConstraintOrCharacterSet(OraPlConstraintOrCharacterSet node, TContext ctx)
            {
                VisitCompound(node, ctx);
            }

[DelegateRequest(1, 933, VisitorRequest.BeforeChildren)]
            protected virtual void BeforeChildrenPlConstraintOrCharacterSet(OraPlConstraintOrCharacterSet node, TContext ctx)
            {
                BeforeChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 933, VisitorRequest.AfterChildren)]
            protected virtual void AfterChildrenPlConstraintOrCharacterSet(OraPlConstraintOrCharacterSet node, TContext ctx)
            {
                AfterChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 933, VisitorRequest.EnterNode)]
            protected virtual void EnterNodePlConstraintOrCharacterSet(OraPlConstraintOrCharacterSet node, TContext ctx)
            {
                EnterNodeCompound(node, ctx);
            }

[DelegateRequest(1, 933, VisitorRequest.ExitNode)]
            protected virtual void ExitNodePlConstraintOrCharacterSet(OraPlConstraintOrCharacterSet node, TContext ctx)
            {
                ExitNodeCompound(node, ctx);
            }

/// <summary>
/// Cursor declarations (934) forward with base. for every phase, which binds them to the inherited
/// Compound implementation.
/// </summary>
[DelegateRequest(1, 934, VisitorRequest.Visit)]
            protected virtual void VisitPlCursorDeclaration(OraPlCursorDeclaration node, TContext ctx)
            {
                base.VisitCompound(node, ctx);
            }

[DelegateRequest(1, 934, VisitorRequest.BeforeChildren)]
            protected virtual void BeforeChildrenPlCursorDeclaration(OraPlCursorDeclaration node, TContext ctx)
            {
                base.BeforeChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 934, VisitorRequest.AfterChildren)]
            protected virtual void AfterChildrenPlCursorDeclaration(OraPlCursorDeclaration node, TContext ctx)
            {
                base.AfterChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 934, VisitorRequest.EnterNode)]
            protected virtual void EnterNodePlCursorDeclaration(OraPlCursorDeclaration node, TContext ctx)
            {
                base.EnterNodeCompound(node, ctx);
            }

[DelegateRequest(1, 934, VisitorRequest.ExitNode)]
            protected virtual void ExitNodePlCursorDeclaration(OraPlCursorDeclaration node, TContext ctx)
            {
                base.ExitNodeCompound(node, ctx);
            }

/// <summary>
/// Cursor definitions (935) use the same base.*Compound forwarding as cursor declarations, so both
/// behave alike whatever overrides exist.
/// </summary>
[DelegateRequest(1, 935, VisitorRequest.Visit)]
            protected virtual void VisitPlCursorDefinition(OraPlCursorDefinition node, TContext ctx)
            {
                base.VisitCompound(node, ctx);
            }

[DelegateRequest(1, 935, VisitorRequest.BeforeChildren)]
            protected virtual void BeforeChildrenPlCursorDefinition(OraPlCursorDefinition node, TContext ctx)
            {
                base.BeforeChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 935, VisitorRequest.AfterChildren)]
            protected virtual void AfterChildrenPlCursorDefinition(OraPlCursorDefinition node, TContext ctx)
            {
                base.AfterChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 935, VisitorRequest.EnterNode)]
            protected virtual void EnterNodePlCursorDefinition(OraPlCursorDefinition node, TContext ctx)
            {
                base.EnterNodeCompound(node, ctx);
            }

[DelegateRequest(1, 935, VisitorRequest.ExitNode)]
            protected virtual void ExitNodePlCursorDefinition(OraPlCursorDefinition node, TContext ctx)
            {
                base.ExitNodeCompound(node, ctx);
            }

/// <summary>
/// Cursor FOR loops are the only node type in this group that forward to the Stat handlers instead
/// of Compound. Generic statement processing therefore sees them as statements. The calls use
/// base., so overrides of VisitStat and the other Stat handlers in this class or below are skipped.
/// </summary>
[DelegateRequest(1, 936, VisitorRequest.Visit)]
            protected virtual void VisitPlCursorForLoop(OraPlCursorForLoop node, TContext ctx)
            {
                // Changing Stat to Compound here would still compile if the node converts to both
                // parameter types. It would, however, move cursor loops out of statement handling
                // for every phase.
                base.VisitStat(node, ctx);
            }

[DelegateRequest(1, 936, VisitorRequest.BeforeChildren)]
            protected virtual void BeforeChildrenPlCursorForLoop(OraPlCursorForLoop node, TContext ctx)
            {
                base.BeforeChildrenStat(node, ctx);
            }

[DelegateRequest(1, 936, VisitorRequest.AfterChildren)]
            protected virtual void AfterChildrenPlCursorForLoop(OraPlCursorForLoop node, TContext ctx)
            {
                base.AfterChildrenStat(node, ctx);
            }

[DelegateRequest(1, 936, VisitorRequest.EnterNode)]
            protected virtual void EnterNodePlCursorForLoop(OraPlCursorForLoop node, TContext ctx)
            {
                base.EnterNodeStat(node, ctx);
            }

[DelegateRequest(1, 936, VisitorRequest.ExitNode)]
            protected virtual void ExitNodePlCursorForLoop(OraPlCursorForLoop node, TContext ctx)
            {
                base.ExitNodeStat(node, ctx);
            }

/// <summary>
/// Cursor name-parameter nodes (937) use unqualified Compound calls, so Compound overrides apply to
/// them.
/// </summary>
[DelegateRequest(1, 937, VisitorRequest.Visit)]
            protected virtual void VisitPlCursorNameParameters(OraPlCursorNameParameters node, TContext ctx)
            {
                VisitCompound(node, ctx);
            }

[DelegateRequest(1, 937, VisitorRequest.BeforeChildren)]
            protected virtual void BeforeChildrenPlCursorNameParameters(OraPlCursorNameParameters node, TContext ctx)
            {
                BeforeChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 937, VisitorRequest.AfterChildren)]
            protected virtual void AfterChildrenPlCursorNameParameters(OraPlCursorNameParameters node, TContext ctx)
            {
                AfterChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 937, VisitorRequest.EnterNode)]
            protected virtual void EnterNodePlCursorNameParameters(OraPlCursorNameParameters node, TContext ctx)
            {
                EnterNodeCompound(node, ctx);
            }

[DelegateRequest(1, 937, VisitorRequest.ExitNode)]
            protected virtual void ExitNodePlCursorNameParameters(OraPlCursorNameParameters node, TContext ctx)
            {
                ExitNodeCompound(node, ctx);
            }

/// <summary>
/// Cursor parameter sequences (938) use the same unqualified Compound forwarding for all five
/// phases.
/// </summary>
[DelegateRequest(1, 938, VisitorRequest.Visit)]
            protected virtual void VisitPlCursorParameterSeq(OraPlCursorParameterSeq node, TContext ctx)
            {
                VisitCompound(node, ctx);
            }

[DelegateRequest(1, 938, VisitorRequest.BeforeChildren)]
            protected virtual void BeforeChildrenPlCursorParameterSeq(OraPlCursorParameterSeq node, TContext ctx)
            {
                BeforeChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 938, VisitorRequest.AfterChildren)]
            protected virtual void AfterChildrenPlCursorParameterSeq(OraPlCursorParameterSeq node, TContext ctx)
            {
                AfterChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 938, VisitorRequest.EnterNode)]
            protected virtual void EnterNodePlCursorParameterSeq(OraPlCursorParameterSeq node, TContext ctx)
            {
                EnterNodeCompound(node, ctx);
            }

[DelegateRequest(1, 938, VisitorRequest.ExitNode)]
            protected virtual void ExitNodePlCursorParameterSeq(OraPlCursorParameterSeq node, TContext ctx)
            {
                ExitNodeCompound(node, ctx);
            }

/// <summary>
/// Cursor return clauses (939) also go to the Compound handlers through normal dispatch.
/// </summary>
[DelegateRequest(1, 939, VisitorRequest.Visit)]
            protected virtual void VisitPlCursorReturn(OraPlCursorReturn node, TContext ctx)
            {
                VisitCompound(node, ctx);
            }

[DelegateRequest(1, 939, VisitorRequest.BeforeChildren)]
            protected virtual void BeforeChildrenPlCursorReturn(OraPlCursorReturn node, TContext ctx)
            {
                BeforeChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 939, VisitorRequest.AfterChildren)]
            protected virtual void AfterChildrenPlCursorReturn(OraPlCursorReturn node, TContext ctx)
            {
                AfterChildrenCompound(node, ctx);
            }

[DelegateRequest(1, 939, VisitorRequest.EnterNode)]
            protected virtual void EnterNodePlCursorReturn(OraPlCursorReturn node, TContext ctx)
            {
                EnterNodeCompound(node, ctx);
            }

[DelegateRequest(1, 939, VisitorRequest.ExitNode)]
            protected virtual void ExitNodePlCursorReturn(OraPlCursorReturn node, TContext ctx)
            {
                ExitNodeCompound(node, ctx);
            }

/// <summary>
/// DBMS SQL parse-call nodes (940) are handled as ordinary procedure calls in every phase. The
/// calls are unqualified, so overrides of the PlProcedureCall handlers reach them. To single out
/// this node, override these methods instead.
/// </summary>
[DelegateRequest(1, 940, VisitorRequest.Visit)]
            protected virtual void VisitPlDbmsSqlParseCall(OraPlDbmsSqlParseCall node, TContext ctx)
            {
                VisitPlProcedureCall(node, ctx);
            }

/// <summary>
/// BeforeChildren, AfterChildren, EnterNode and ExitNode each go to the PlProcedureCall handler of
/// the same name, matching the Visit route above.
/// </summary>
[DelegateRequest(1, 940, VisitorRequest.BeforeChildren)]
            protected virtual void BeforeChildrenPlDbmsSqlParseCall(OraPlDbmsSqlParseCall node, TContext ctx)
            {
                BeforeChildrenPlProcedureCall(node, ctx);
            }

[DelegateRequest(1, 940, VisitorRequest.AfterChildren)]
            protected virtual void AfterChildrenPlDbmsSqlParseCall(OraPlDbmsSqlParseCall node, TContext ctx)
            {
                AfterChildrenPlProcedureCall(node, ctx);
            }

[DelegateRequest(1, 940, VisitorRequest.EnterNode)]
            protected virtual void EnterNodePlDbmsSqlParseCall(OraPlDbmsSqlParseCall node, TContext ctx)
            {
                EnterNodePlProcedureCall(node, ctx);
            }

[DelegateRequest(1, 940, VisitorRequest.ExitNode)]
            protected virtual void ExitNodePlDbmsSqlParseCall(OraPlDbmsSqlParseCall node, TContext ctx)
            {
                ExitNodePlProcedureCall(node, ctx);
            }

/// <summary>
/// Default-expression assignments (941) forward Visit to the Compound handler without base., so a
/// Compound override applies.
/// </summary>
[DelegateRequest(1, 941, VisitorRequest.Visit)]
            protected virtual void VisitPlDefaultExprAssign(OraPlDefaultExprAssign node, TContext ctx)
            {
                VisitCompound(node, ctx);
            }

/// <summary>
/// BeforeChildren for 941 matches the Visit handler above and also goes to the Compound handler
/// through normal dispatch.
/// </summary>
[DelegateRequest(1, 941, VisitorRequest.BeforeChildren)]
            protected virtual void BeforeChildrenPlDefaultExprAssign(OraPlDefaultExprAssign node, TContext ctx)
            {
                BeforeChildrenCompound(node, ctx);
            }
}
