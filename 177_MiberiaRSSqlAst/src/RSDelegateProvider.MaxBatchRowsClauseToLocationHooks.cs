/*
 * Declares one protected virtual hook per RS syntax-tree node type and visitor phase. Each hook
 * carries a DelegateRequest: its first argument is 2 throughout, its second is shared by one node
 * type's hooks and rises by one per type (33 to 49), and its third names the phase in the method's
 * prefix. No hook does work of its own; each forwards the same node and context to a general
 * handler of the same phase, mostly the Compound ones. Because every hook is virtual, a subclass
 * can override one type's phase and leave every other type on its fallback. The context is only
 * passed along, never read here.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast;

public abstract partial class RSDelegateProvider<TContext> : PgDelegateProvider<TContext>
{
    /// <summary>
    /// The only hook in this file tagged 33 is this ExitNode phase for RSLambdaClause. It defers to
    /// ExitNodeCompound, so a lambda clause leaves the tree through the same code as any compound
    /// node unless a subclass overrides this method.
    /// </summary>
    [DelegateRequest(2, 33, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLambdaClause(RSLambdaClause node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// All five hooks tagged 34 send an RSMaxBatchRowsClause to the matching Compound handler. A
    /// subclass that overrides VisitCompound also changes how this clause is visited. Overriding
    /// only VisitMaxBatchRowsClause changes this clause alone. An override that never calls
    /// base.VisitMaxBatchRowsClause drops the compound behaviour for this type.
    /// </summary>
    [DelegateRequest(2, 34, VisitorRequest.Visit)]
    protected virtual void VisitMaxBatchRowsClause(RSMaxBatchRowsClause node, TContext ctx)
        => VisitCompound(node, ctx);

    /// <summary>
    /// Each phase has its own hook and its own attribute. Overriding this BeforeChildren hook
    /// therefore leaves the Visit, AfterChildren, EnterNode and ExitNode paths of the same node
    /// type untouched.
    /// </summary>
    [DelegateRequest(2, 34, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMaxBatchRowsClause(RSMaxBatchRowsClause node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren pairs with the BeforeChildren hook above by tag 34 and node type, not by any
    /// shared state. Anything an override of one of them needs from the other has to travel in the
    /// context.
    /// </summary>
    [DelegateRequest(2, 34, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMaxBatchRowsClause(RSMaxBatchRowsClause node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// The phase enum value in the attribute, not the method name, is the part the attribute
    /// exposes. Keep the two in step when renaming or adding a hook; a prefix that disagrees with
    /// its VisitorRequest value would be confusing to trace.
    /// </summary>
    [DelegateRequest(2, 34, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMaxBatchRowsClause(RSMaxBatchRowsClause node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(2, 34, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMaxBatchRowsClause(RSMaxBatchRowsClause node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// RSMaxBatchSizeClause hooks share tag 35, one above the previous type. Like tag 34, every
    /// phase falls through to the Compound handler with the node unchanged.
    /// </summary>
    [DelegateRequest(2, 35, VisitorRequest.Visit)]
    protected virtual void VisitMaxBatchSizeClause(RSMaxBatchSizeClause node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(2, 35, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMaxBatchSizeClause(RSMaxBatchSizeClause node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 35, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMaxBatchSizeClause(RSMaxBatchSizeClause node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 35, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMaxBatchSizeClause(RSMaxBatchSizeClause node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(2, 35, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMaxBatchSizeClause(RSMaxBatchSizeClause node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Tag 36 covers RSRetryTimeoutClause. Its five phases forward to the Compound handlers in the
    /// same one-to-one way: Visit to VisitCompound, BeforeChildren to BeforeChildrenCompound, and
    /// so on.
    /// </summary>
    [DelegateRequest(2, 36, VisitorRequest.Visit)]
    protected virtual void VisitRetryTimeoutClause(RSRetryTimeoutClause node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(2, 36, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRetryTimeoutClause(RSRetryTimeoutClause node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 36, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRetryTimeoutClause(RSRetryTimeoutClause node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 36, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRetryTimeoutClause(RSRetryTimeoutClause node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(2, 36, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRetryTimeoutClause(RSRetryTimeoutClause node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// RSSageMakerClause hooks use tag 37. They have no handling of their own, so a change to the
    /// shared Compound handlers reaches this clause too unless one of these methods is overridden.
    /// </summary>
    [DelegateRequest(2, 37, VisitorRequest.Visit)]
    protected virtual void VisitSageMakerClause(RSSageMakerClause node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(2, 37, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSageMakerClause(RSSageMakerClause node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 37, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSageMakerClause(RSSageMakerClause node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 37, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSageMakerClause(RSSageMakerClause node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(2, 37, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSageMakerClause(RSSageMakerClause node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Tag 38 is the first type here whose fallback is not Compound: each RSMlFuncLanguageName
    /// phase goes to the LanguageName handler of the same phase. For example, a subclass that
    /// overrides only VisitCompound sees no change when an RSMlFuncLanguageName is visited. To
    /// affect it, override VisitLanguageName or this hook.
    /// </summary>
    [DelegateRequest(2, 38, VisitorRequest.Visit)]
    protected virtual void VisitMlFuncLanguageName(RSMlFuncLanguageName node, TContext ctx)
        => VisitLanguageName(node, ctx);

    [DelegateRequest(2, 38, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMlFuncLanguageName(RSMlFuncLanguageName node, TContext ctx)
        => BeforeChildrenLanguageName(node, ctx);

    [DelegateRequest(2, 38, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMlFuncLanguageName(RSMlFuncLanguageName node, TContext ctx)
        => AfterChildrenLanguageName(node, ctx);

    /// <summary>
    /// EnterNode and ExitNode for this type also route through the LanguageName pair. A subclass
    /// overriding EnterNodeCompound and ExitNodeCompound alone will not bracket this node.
    /// </summary>
    [DelegateRequest(2, 38, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMlFuncLanguageName(RSMlFuncLanguageName node, TContext ctx)
        => EnterNodeLanguageName(node, ctx);

    [DelegateRequest(2, 38, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMlFuncLanguageName(RSMlFuncLanguageName node, TContext ctx)
        => ExitNodeLanguageName(node, ctx);

    /// <summary>
    /// RSModelBindingProperty, tag 39, returns to the Compound fallbacks for every phase.
    /// </summary>
    [DelegateRequest(2, 39, VisitorRequest.Visit)]
    protected virtual void VisitModelBindingProperty(RSModelBindingProperty node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(2, 39, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenModelBindingProperty(RSModelBindingProperty node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 39, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenModelBindingProperty(RSModelBindingProperty node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 39, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeModelBindingProperty(RSModelBindingProperty node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(2, 39, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeModelBindingProperty(RSModelBindingProperty node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Tag 40 routes RSModelBindingRoutineBody to the RoutineBodyOptions handlers rather than
    /// Compound. Overrides aimed at routine body options in general therefore also apply here, and
    /// Compound overrides do not.
    /// </summary>
    [DelegateRequest(2, 40, VisitorRequest.Visit)]
    protected virtual void VisitModelBindingRoutineBody(RSModelBindingRoutineBody node, TContext ctx)
        => VisitRoutineBodyOptions(node, ctx);

    [DelegateRequest(2, 40, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenModelBindingRoutineBody(RSModelBindingRoutineBody node, TContext ctx)
        => BeforeChildrenRoutineBodyOptions(node, ctx);

    [DelegateRequest(2, 40, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenModelBindingRoutineBody(RSModelBindingRoutineBody node, TContext ctx)
        => AfterChildrenRoutineBodyOptions(node, ctx);

    [DelegateRequest(2, 40, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeModelBindingRoutineBody(RSModelBindingRoutineBody node, TContext ctx)
        => EnterNodeRoutineBodyOptions(node, ctx);

    [DelegateRequest(2, 40, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeModelBindingRoutineBody(RSModelBindingRoutineBody node, TContext ctx)
        => ExitNodeRoutineBodyOptions(node, ctx);

    /// <summary>
    /// RSDistkeyColumnAttribute hooks carry tag 41 and forward every phase to the Compound
    /// handlers.
    /// </summary>
    [DelegateRequest(2, 41, VisitorRequest.Visit)]
    protected virtual void VisitDistkeyColumnAttribute(RSDistkeyColumnAttribute node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(2, 41, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDistkeyColumnAttribute(RSDistkeyColumnAttribute node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 41, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDistkeyColumnAttribute(RSDistkeyColumnAttribute node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 41, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDistkeyColumnAttribute(RSDistkeyColumnAttribute node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(2, 41, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDistkeyColumnAttribute(RSDistkeyColumnAttribute node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Tag 42 belongs to RSEncodeColumnAttribute. It shares the Compound fallbacks with the other
    /// column attribute types in this file, so one Compound override affects all of them together.
    /// </summary>
    [DelegateRequest(2, 42, VisitorRequest.Visit)]
    protected virtual void VisitEncodeColumnAttribute(RSEncodeColumnAttribute node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(2, 42, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEncodeColumnAttribute(RSEncodeColumnAttribute node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 42, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEncodeColumnAttribute(RSEncodeColumnAttribute node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 42, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEncodeColumnAttribute(RSEncodeColumnAttribute node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(2, 42, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEncodeColumnAttribute(RSEncodeColumnAttribute node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// RSGeneratedAsIdentityBody, tag 43, is handled exactly like a compound node in every phase.
    /// </summary>
    [DelegateRequest(2, 43, VisitorRequest.Visit)]
    protected virtual void VisitGeneratedAsIdentityBody(RSGeneratedAsIdentityBody node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(2, 43, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGeneratedAsIdentityBody(RSGeneratedAsIdentityBody node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 43, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGeneratedAsIdentityBody(RSGeneratedAsIdentityBody node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 43, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGeneratedAsIdentityBody(RSGeneratedAsIdentityBody node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(2, 43, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGeneratedAsIdentityBody(RSGeneratedAsIdentityBody node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Tag 44 holds the RSSortkeyColumnAttribute hooks. It is the last column attribute type here,
    /// again forwarding each phase to the Compound handler.
    /// </summary>
    [DelegateRequest(2, 44, VisitorRequest.Visit)]
    protected virtual void VisitSortkeyColumnAttribute(RSSortkeyColumnAttribute node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(2, 44, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSortkeyColumnAttribute(RSSortkeyColumnAttribute node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 44, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSortkeyColumnAttribute(RSSortkeyColumnAttribute node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 44, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSortkeyColumnAttribute(RSSortkeyColumnAttribute node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(2, 44, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSortkeyColumnAttribute(RSSortkeyColumnAttribute node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// RSRowFormat, tag 45, forwards to Compound. The two row format variants that follow take the
    /// RowFormatOption handlers instead, so overriding one fallback family reaches either
    /// RSRowFormat or its variants, not both.
    /// </summary>
    [DelegateRequest(2, 45, VisitorRequest.Visit)]
    protected virtual void VisitRowFormat(RSRowFormat node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(2, 45, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRowFormat(RSRowFormat node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 45, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRowFormat(RSRowFormat node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 45, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRowFormat(RSRowFormat node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(2, 45, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRowFormat(RSRowFormat node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Tag 46 sends each RSRowFormatDelimited phase to the RowFormatOption handler of the same
    /// phase.
    /// </summary>
    [DelegateRequest(2, 46, VisitorRequest.Visit)]
    protected virtual void VisitRowFormatDelimited(RSRowFormatDelimited node, TContext ctx)
        => VisitRowFormatOption(node, ctx);

    [DelegateRequest(2, 46, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRowFormatDelimited(RSRowFormatDelimited node, TContext ctx)
        => BeforeChildrenRowFormatOption(node, ctx);

    [DelegateRequest(2, 46, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRowFormatDelimited(RSRowFormatDelimited node, TContext ctx)
        => AfterChildrenRowFormatOption(node, ctx);

    [DelegateRequest(2, 46, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRowFormatDelimited(RSRowFormatDelimited node, TContext ctx)
        => EnterNodeRowFormatOption(node, ctx);

    [DelegateRequest(2, 46, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRowFormatDelimited(RSRowFormatDelimited node, TContext ctx)
        => ExitNodeRowFormatOption(node, ctx);

    /// <summary>
    /// RSRowFormatSerde, tag 47, shares the RowFormatOption fallbacks with RSRowFormatDelimited. An
    /// override of, say, EnterNodeRowFormatOption changes both types at once, while overriding
    /// EnterNodeRowFormatSerde changes only this one.
    /// </summary>
    [DelegateRequest(2, 47, VisitorRequest.Visit)]
    protected virtual void VisitRowFormatSerde(RSRowFormatSerde node, TContext ctx)
        => VisitRowFormatOption(node, ctx);

    [DelegateRequest(2, 47, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRowFormatSerde(RSRowFormatSerde node, TContext ctx)
        => BeforeChildrenRowFormatOption(node, ctx);

    [DelegateRequest(2, 47, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRowFormatSerde(RSRowFormatSerde node, TContext ctx)
        => AfterChildrenRowFormatOption(node, ctx);

    [DelegateRequest(2, 47, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRowFormatSerde(RSRowFormatSerde node, TContext ctx)
        => EnterNodeRowFormatOption(node, ctx);

    [DelegateRequest(2, 47, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRowFormatSerde(RSRowFormatSerde node, TContext ctx)
        => ExitNodeRowFormatOption(node, ctx);

    /// <summary>
    /// Tag 48 covers RSWithSerdeProperties. Unlike the serde row format above, these hooks go to
    /// the Compound handlers.
    /// </summary>
    [DelegateRequest(2, 48, VisitorRequest.Visit)]
    protected virtual void VisitWithSerdeProperties(RSWithSerdeProperties node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(2, 48, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithSerdeProperties(RSWithSerdeProperties node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(2, 48, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithSerdeProperties(RSWithSerdeProperties node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(2, 48, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithSerdeProperties(RSWithSerdeProperties node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(2, 48, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithSerdeProperties(RSWithSerdeProperties node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// RSLocation hooks carry tag 49, the highest in this file. Its Visit, BeforeChildren and
    /// AfterChildren phases forward to the Compound handlers.
    /// </summary>
    [DelegateRequest(2, 49, VisitorRequest.Visit)]
    protected virtual void VisitLocation(RSLocation node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(2, 49, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLocation(RSLocation node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// Overriding this hook is the narrowest way to change what happens after an RSLocation's
    /// children are handled. Calling base keeps the AfterChildrenCompound step.
    /// </summary>
    [DelegateRequest(2, 49, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLocation(RSLocation node, TContext ctx)
        => AfterChildrenCompound(node, ctx);
}
