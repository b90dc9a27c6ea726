/*
 * Routes a set of Td node types to the handlers of broader SQL categories, so each of these nodes
 * is handled exactly as its category is unless a subclass overrides the specific method. Every
 * method carries a DelegateRequest attribute naming a VisitorRequest kind, and forwards its node
 * and context to the handler of the same kind for a category: binary operation, compound,
 * insert-into-values or data-definition-language. The methods keep no state of their own; whatever
 * a traversal carries travels in the TContext argument. Where a call would otherwise bind to the
 * wrong overload, or to the method itself, the node is cast to the base AST type first.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public abstract partial class
    TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 904, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEvaluationOperation(TdEvaluationOperation node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => AfterChildrenBinaryOperation(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// Adds no work before or after the delegated call, so an override that calls the base method
    /// keeps the binary-operation enter behaviour and can place its own steps on either side of it.
    /// </summary>
    [DelegateRequest(1, 904, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEvaluationOperation(TdEvaluationOperation node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => EnterNodeBinaryOperation(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// Exit is routed to the same category as enter, so a subclass that overrides only one of the
    /// two for evaluation operations must keep them matching itself.
    /// </summary>
    [DelegateRequest(1, 904, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEvaluationOperation(TdEvaluationOperation node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => ExitNodeBinaryOperation(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// All five TdOptionOnNull handlers reuse the compound handlers, one for each VisitorRequest
    /// kind. They share the same first two attribute arguments, and only the request kind differs
    /// between them.
    /// </summary>
    [DelegateRequest(1, 905, VisitorRequest.Visit)]
    protected virtual void VisitOptionOnNull(TdOptionOnNull node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => this.VisitCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// The this qualifier used throughout this group does not change binding; it is the same
    /// instance call that other groups make without the qualifier.
    /// </summary>
    [DelegateRequest(1, 905, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOptionOnNull(TdOptionOnNull node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => this.BeforeChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// Compound handling runs unchanged after the node's children; anything specific to
    /// TdOptionOnNull belongs in an override of this method, not in the compound handler, which
    /// other node types share.
    /// </summary>
    [DelegateRequest(1, 905, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOptionOnNull(TdOptionOnNull node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => this.AfterChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// A null node is passed on as null; the implicit conversion to the compound parameter does not
    /// check it, so the compound handler decides what null means.
    /// </summary>
    [DelegateRequest(1, 905, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOptionOnNull(TdOptionOnNull node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => this.EnterNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// Unlike its four siblings, this call casts node to SqlCompound explicitly. The cast fixes the
    /// argument's compile-time type, so overload resolution picks among ExitNodeCompound overloads
    /// that accept SqlCompound. A null node passes through the cast without error.
    /// </summary>
    [DelegateRequest(1, 905, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOptionOnNull(TdOptionOnNull node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => this.ExitNodeCompound(((global::Miberia.AnsiSql.AST.SqlCompound)node), ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// Any instance of TdCaseSpecificKeywordAbstract, including instances of its subclasses,
    /// reaches the compound handlers here. A subclass-specific handler that calls one of these
    /// methods gets compound behaviour in the end.
    /// </summary>
    [DelegateRequest(1, 906, VisitorRequest.Visit)]
    protected virtual void VisitCaseSpecificKeywordAbstract(TdCaseSpecificKeywordAbstract node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => VisitCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 906, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCaseSpecificKeywordAbstract(TdCaseSpecificKeywordAbstract node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => BeforeChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// Exceptions thrown by the compound handler propagate unchanged, because nothing here catches
    /// them.
    /// </summary>
    [DelegateRequest(1, 906, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCaseSpecificKeywordAbstract(TdCaseSpecificKeywordAbstract node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => AfterChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 906, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCaseSpecificKeywordAbstract(TdCaseSpecificKeywordAbstract node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => EnterNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// Overriding this method changes exit handling for this node type alone, while overriding the
    /// compound exit handler would change it for every group in this file that forwards there.
    /// </summary>
    [DelegateRequest(1, 906, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCaseSpecificKeywordAbstract(TdCaseSpecificKeywordAbstract node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => ExitNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// The TdAbstractCharacterDataType handlers treat the node purely as a compound, so no
    /// character-type-specific handling happens at this level.
    /// </summary>
    [DelegateRequest(1, 907, VisitorRequest.Visit)]
    protected virtual void VisitAbstractCharacterDataType(TdAbstractCharacterDataType node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => VisitCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 907, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAbstractCharacterDataType(TdAbstractCharacterDataType node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => BeforeChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// ctx is passed through as the same reference, so anything the compound handler stores in it
    /// is visible to later handlers of the same traversal.
    /// </summary>
    [DelegateRequest(1, 907, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAbstractCharacterDataType(TdAbstractCharacterDataType node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => AfterChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 907, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAbstractCharacterDataType(TdAbstractCharacterDataType node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => EnterNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// Kept in step with the enter handler: both use the compound category, so paired enter and
    /// exit work stays symmetric for this type.
    /// </summary>
    [DelegateRequest(1, 907, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAbstractCharacterDataType(TdAbstractCharacterDataType node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => ExitNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// TdUppercaseKeywordAbstract nodes are also handled as compounds in every request kind, with
    /// no extra step before or after the forwarded call.
    /// </summary>
    [DelegateRequest(1, 908, VisitorRequest.Visit)]
    protected virtual void VisitUppercaseKeywordAbstract(TdUppercaseKeywordAbstract node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => VisitCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 908, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUppercaseKeywordAbstract(TdUppercaseKeywordAbstract node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => BeforeChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 908, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUppercaseKeywordAbstract(TdUppercaseKeywordAbstract node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => AfterChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// To add behaviour on entry, override this method and call the base method, which keeps the
    /// compound enter step for this node type.
    /// </summary>
    [DelegateRequest(1, 908, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUppercaseKeywordAbstract(TdUppercaseKeywordAbstract node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => EnterNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 908, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUppercaseKeywordAbstract(TdUppercaseKeywordAbstract node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => ExitNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// TdProcedureParameterAttribute gets plain compound handling in all five request kinds
    /// registered here.
    /// </summary>
    [DelegateRequest(1, 909, VisitorRequest.Visit)]
    protected virtual void VisitProcedureParameterAttribute(TdProcedureParameterAttribute node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => VisitCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 909, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenProcedureParameterAttribute(TdProcedureParameterAttribute node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => BeforeChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// The result of this handler is only the side effect of the compound call, because the method
    /// returns nothing and computes nothing itself.
    /// </summary>
    [DelegateRequest(1, 909, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenProcedureParameterAttribute(TdProcedureParameterAttribute node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => AfterChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 909, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeProcedureParameterAttribute(TdProcedureParameterAttribute node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => EnterNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 909, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeProcedureParameterAttribute(TdProcedureParameterAttribute node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => ExitNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// The TdAlterOption handlers follow the same compound forwarding; the attribute arguments set
    /// this group apart from its neighbours, while the handler bodies are identical.
    /// </summary>
    [DelegateRequest(1, 910, VisitorRequest.Visit)]
    protected virtual void VisitAlterOption(TdAlterOption node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => VisitCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 910, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterOption(TdAlterOption node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => BeforeChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 910, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterOption(TdAlterOption node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => AfterChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 910, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterOption(TdAlterOption node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => EnterNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// A null node reaches the compound exit handler as null, since no check is made here.
    /// </summary>
    [DelegateRequest(1, 910, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterOption(TdAlterOption node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => ExitNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// TdForSetQueryBand is routed to the compound handlers for every request kind, so its children
    /// are handled the way any compound's children are.
    /// </summary>
    [DelegateRequest(1, 911, VisitorRequest.Visit)]
    protected virtual void VisitForSetQueryBand(TdForSetQueryBand node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => VisitCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 911, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForSetQueryBand(TdForSetQueryBand node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => BeforeChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 911, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForSetQueryBand(TdForSetQueryBand node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => AfterChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// The enter step is the compound one; an override here affects only TdForSetQueryBand nodes.
    /// </summary>
    [DelegateRequest(1, 911, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForSetQueryBand(TdForSetQueryBand node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => EnterNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 911, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForSetQueryBand(TdForSetQueryBand node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => ExitNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// TdFunctionTraceOption handlers likewise forward to the compound handlers with the node and
    /// context untouched.
    /// </summary>
    [DelegateRequest(1, 912, VisitorRequest.Visit)]
    protected virtual void VisitFunctionTraceOption(TdFunctionTraceOption node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => VisitCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 912, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFunctionTraceOption(TdFunctionTraceOption node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => BeforeChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 912, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFunctionTraceOption(TdFunctionTraceOption node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => AfterChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// Forwarding keeps default behaviour identical to the compound handler, which is what an
    /// override that calls the base method still gets.
    /// </summary>
    [DelegateRequest(1, 912, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFunctionTraceOption(TdFunctionTraceOption node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => EnterNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 912, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFunctionTraceOption(TdFunctionTraceOption node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => ExitNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// Like the OptionOnNull group, these TdSessionOrRequestKeyword handlers use the this
    /// qualifier, which has no effect on which compound handler is called.
    /// </summary>
    [DelegateRequest(1, 913, VisitorRequest.Visit)]
    protected virtual void VisitSessionOrRequestKeyword(TdSessionOrRequestKeyword node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => this.VisitCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 913, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSessionOrRequestKeyword(TdSessionOrRequestKeyword node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => this.BeforeChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 913, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSessionOrRequestKeyword(TdSessionOrRequestKeyword node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => this.AfterChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 913, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSessionOrRequestKeyword(TdSessionOrRequestKeyword node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => this.EnterNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// Exit handling here adds nothing to the compound exit handler, so the two are interchangeable
    /// until a subclass overrides one of them.
    /// </summary>
    [DelegateRequest(1, 913, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSessionOrRequestKeyword(TdSessionOrRequestKeyword node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => this.ExitNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// TdSetTimeZoneValue nodes get compound handling in every request kind registered below.
    /// </summary>
    [DelegateRequest(1, 914, VisitorRequest.Visit)]
    protected virtual void VisitSetTimeZoneValue(TdSetTimeZoneValue node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => VisitCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 914, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetTimeZoneValue(TdSetTimeZoneValue node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => BeforeChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 914, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetTimeZoneValue(TdSetTimeZoneValue node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => AfterChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// Overriding this method is the narrowest place to change how TdSetTimeZoneValue is entered
    /// without touching other compounds.
    /// </summary>
    [DelegateRequest(1, 914, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetTimeZoneValue(TdSetTimeZoneValue node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => EnterNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 914, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetTimeZoneValue(TdSetTimeZoneValue node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => ExitNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// Each handler in this group calls a method of its own name, so the cast to
    /// SqlInsertIntoValues is what picks the base overload. For a TdInsertIntoValues node n,
    /// VisitInsertIntoValues(n, ctx) without the cast would bind to this very method and call
    /// itself until the stack overflows; with the cast it binds to the SqlInsertIntoValues
    /// overload.
    /// </summary>
    [DelegateRequest(1, 915, VisitorRequest.Visit)]
    protected virtual void VisitInsertIntoValues(TdInsertIntoValues node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => this.VisitInsertIntoValues(((global::Miberia.AnsiSql.AST.SqlInsertIntoValues)node), ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// The same cast guards BeforeChildren against calling itself. Removing it from any of the five
    /// calls in this group turns that handler into endless recursion.
    /// </summary>
    [DelegateRequest(1, 915, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInsertIntoValues(TdInsertIntoValues node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => this.BeforeChildrenInsertIntoValues(((global::Miberia.AnsiSql.AST.SqlInsertIntoValues)node), ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// After the children, TdInsertIntoValues gets exactly the base insert-into-values handling,
    /// not compound handling, because the target is the SqlInsertIntoValues overload.
    /// </summary>
    [DelegateRequest(1, 915, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInsertIntoValues(TdInsertIntoValues node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => this.AfterChildrenInsertIntoValues(((global::Miberia.AnsiSql.AST.SqlInsertIntoValues)node), ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// A null node survives the cast as null and reaches the SqlInsertIntoValues overload, which
    /// then decides how to treat it.
    /// </summary>
    [DelegateRequest(1, 915, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInsertIntoValues(TdInsertIntoValues node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => this.EnterNodeInsertIntoValues(((global::Miberia.AnsiSql.AST.SqlInsertIntoValues)node), ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// An override of this method in a subclass still needs the cast when it calls the base
    /// insert-into-values exit handler by name, or it will call itself.
    /// </summary>
    [DelegateRequest(1, 915, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInsertIntoValues(TdInsertIntoValues node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => this.ExitNodeInsertIntoValues(((global::Miberia.AnsiSql.AST.SqlInsertIntoValues)node), ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// The TdAlterTableToCurrentWithValue handlers return to plain compound forwarding with no
    /// casts.
    /// </summary>
    [DelegateRequest(1, 916, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableToCurrentWithValue(TdAlterTableToCurrentWithValue node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => VisitCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// The parameter list is only wrapped across two lines; the signature and forwarding match
    /// those of the other handlers in this group.
    /// </summary>
    [DelegateRequest(1, 916, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableToCurrentWithValue(
        TdAlterTableToCurrentWithValue node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => BeforeChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 916, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableToCurrentWithValue(TdAlterTableToCurrentWithValue node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => AfterChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 916, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableToCurrentWithValue(TdAlterTableToCurrentWithValue node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => EnterNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// Exit runs the compound exit step with the same ctx that the enter step received.
    /// </summary>
    [DelegateRequest(1, 916, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableToCurrentWithValue(TdAlterTableToCurrentWithValue node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => ExitNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// TdBaseHelpIndex is routed to the data-definition-language handlers instead of the compound
    /// ones. The cast to SqlDataDefinitionLanguage fixes the argument's compile-time type for
    /// overload resolution.
    /// </summary>
    [DelegateRequest(1, 917, VisitorRequest.Visit)]
    protected virtual void VisitBaseHelpIndex(TdBaseHelpIndex node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => VisitDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// The cast succeeds for any TdBaseHelpIndex because the call compiles against the
    /// SqlDataDefinitionLanguage parameter; a null node passes through as null.
    /// </summary>
    [DelegateRequest(1, 917, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBaseHelpIndex(TdBaseHelpIndex node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => BeforeChildrenDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 917, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBaseHelpIndex(TdBaseHelpIndex node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => AfterChildrenDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// Entry uses the data-definition-language enter step, so state kept in ctx for statements of
    /// that kind also applies to this node type.
    /// </summary>
    [DelegateRequest(1, 917, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBaseHelpIndex(TdBaseHelpIndex node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => EnterNodeDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// This call passes node without a cast, unlike the other four handlers in the group, so the
    /// compiler picks the ExitNodeDataDefinitionLanguage overload from the TdBaseHelpIndex type
    /// itself.
    /// </summary>
    [DelegateRequest(1, 917, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBaseHelpIndex(TdBaseHelpIndex node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => ExitNodeDataDefinitionLanguage(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// TdCollectColumnOptions nodes are handled as compounds in every request kind registered here.
    /// </summary>
    [DelegateRequest(1, 918, VisitorRequest.Visit)]
    protected virtual void VisitCollectColumnOptions(TdCollectColumnOptions node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => VisitCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 918, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollectColumnOptions(TdCollectColumnOptions node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => BeforeChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 918, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollectColumnOptions(TdCollectColumnOptions node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => AfterChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 918, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCollectColumnOptions(TdCollectColumnOptions node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => EnterNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// The exit step is the compound one; nothing is done after it returns.
    /// </summary>
    [DelegateRequest(1, 918, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCollectColumnOptions(TdCollectColumnOptions node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => ExitNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// The TdCollectExpr handlers forward the same way, so their children are visited the way any
    /// compound's children are.
    /// </summary>
    [DelegateRequest(1, 919, VisitorRequest.Visit)]
    protected virtual void VisitCollectExpr(TdCollectExpr node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => VisitCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 919, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollectExpr(TdCollectExpr node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => BeforeChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 919, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollectExpr(TdCollectExpr node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => AfterChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// Override this method and call the base method to add entry steps for TdCollectExpr alone.
    /// </summary>
    [DelegateRequest(1, 919, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCollectExpr(TdCollectExpr node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => EnterNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 919, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCollectExpr(TdCollectExpr node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => ExitNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// TdCollectUsingOptions follows the same compound forwarding for all five request kinds.
    /// </summary>
    [DelegateRequest(1, 920, VisitorRequest.Visit)]
    protected virtual void VisitCollectUsingOptions(TdCollectUsingOptions node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => VisitCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 920, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollectUsingOptions(TdCollectUsingOptions node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => BeforeChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 920, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollectUsingOptions(TdCollectUsingOptions node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => AfterChildrenCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    [DelegateRequest(1, 920, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCollectUsingOptions(TdCollectUsingOptions node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => EnterNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// Exceptions from the compound exit handler pass straight through to the caller of this
    /// method.
    /// </summary>
    [DelegateRequest(1, 920, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCollectUsingOptions(TdCollectUsingOptions node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => ExitNodeCompound(node, ctx);

#pragma warning disable SA1600 // Document methods.
    /// <summary>
    /// TdDaysOrPercent registers a Visit handler that forwards to VisitCompound; a subclass can
    /// override it to treat this node type differently from other compounds.
    /// </summary>
    [DelegateRequest(1, 921, VisitorRequest.Visit)]
    protected virtual void VisitDaysOrPercent(TdDaysOrPercent node, TContext ctx)
#pragma warning restore SA1600 // Document methods.
        => VisitCompound(node, ctx);
}
